/*
 * Declares the callback shapes for die clicks and for die description edits.
 */
namespace MultiDiePlugin.Common {
    public delegate void DieClickedHandler(DieEventArgs e);

    public delegate void DieDescriptionChangedHandler(string newText, IDieUnit dieUnit);
}
