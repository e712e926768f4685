namespace MultiDiePlugin.Common {
    /// <summary>
    /// One die of a plate, as a host sees it.
    /// </summary>
    public interface IDieUnit {
        object ToolTip { get; set; }

        int DieId { get; }

        string Description { get; set; }

        /// <summary>
        /// A legend key; the plate colours the die by it.
        /// </summary>
        string ColorKey { get; set; }
    }
}
