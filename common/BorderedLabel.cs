/*
 * Wraps a TextBlock as the Border's only child and draws it with a black half-unit outline.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MultiDiePlugin.Common {
    /// <summary>
    /// One line of text in a thin border.
    /// </summary>
    public class BorderedLabel : Border {

        readonly TextBlock textBlock = new TextBlock();

        public BorderedLabel() {
            BorderBrush = Brushes.Black;
            BorderThickness = new Thickness(0.5);
            Child = textBlock;
        }

        /// <summary>
        /// Passes straight through to the TextBlock and keeps no separate copy of the text.
        /// </summary>
        public string Text {
            get { return textBlock.Text; }
            set { textBlock.Text = value; }
        }
    }
}
