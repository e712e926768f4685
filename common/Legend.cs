using System.Collections.Generic;
using System.Windows.Media;

namespace MultiDiePlugin.Common {
    /// <summary>
    /// The colour of each legend key.
    /// </summary>
    public class Legend {

        public Dictionary<string, Color> LegendPair { get; } = new Dictionary<string, Color>();

        /// <summary>
        /// A key given twice throws, as Dictionary.Add does.
        /// </summary>
        public void AddLegend(string text, Color color) {
            LegendPair.Add(text, color);
        }
    }
}
