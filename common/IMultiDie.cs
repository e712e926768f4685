using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MultiDiePlugin.Common {
    /// <summary>
    /// A plate of dies, as a host program loads and uses it.
    /// </summary>
    public interface IMultiDie {
        event DieClickedHandler DieClicked;

        event DieDescriptionChangedHandler DieDescriptionChanged;

        IDieUnit this[int dieNumber] { get; }

        void ResetToDefault();

        IDictionary<int, string> GetDiesDescriptions();

        void AddLegend(string text, Color color);

        void AddLegendBunch(IDictionary<string, Color> legendBunch);

        /// <summary>
        /// The element that the host puts into its window.
        /// </summary>
        FrameworkElement VisualElement { get; }

        IList<int> GetInvalidDieIds(IList<int> ids);

        bool UseLabelForDescription { get; set; }
    }
}
