using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using MultiDiePlugin.Common;
using MultiDiePlugin.Dalmevia16;

namespace MultiDiePlugin.Example {
    /// <summary>
    /// Does a host program's part: shows the plate and tells its events in the window's title.
    /// </summary>
    static class Program {

        [STAThread]
        static void Main() {
            Application app = new Application();
            Window window = new Window { Title = "Click a die", Width = 600, Height = 600 };
            IMultiDie plate = new DieSelectionControl();
            plate.AddLegendBunch(new Dictionary<string, Color> {
                { "A", Colors.Orange },
                { "B", Colors.LightGreen }
            });
            // "A" is in the legend; "Z" is not, so die 9 is shown in yellow.
            plate[101].ColorKey = "A";
            plate[109].ColorKey = "Z";
            plate[105].Description = "Checked";
            plate[105].ToolTip = "Die 105";
            plate.DieClicked += e => window.Title = string.Format("Die {0} ({1}) clicked", e.DieId, e.Label);
            plate.DieDescriptionChanged += (newText, die) => window.Title = string.Format("Die {0}: {1}", die.DieId, newText);
            window.Content = plate.VisualElement;
            app.Run(window);
        }
    }
}
