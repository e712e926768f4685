using System;

namespace MultiDiePlugin.Common {
    /// <summary>
    /// Tells which die was clicked.
    /// </summary>
    public class DieEventArgs : EventArgs {

        public DieEventArgs(int dieId, string label) {
            DieId = dieId;
            Label = label;
        }

        public int DieId { get; }

        public string Label { get; }
    }
}
