/*
 * Draws one round die as a WPF control whose colors, label, description and size are dependency
 * properties bound from its own XAML, because the control is its own DataContext. The fill brush
 * comes from two colors: a highlight wins unless it is Transparent, otherwise the background is
 * used, and a change to either rebuilds the brush. Setting ColorKey first raises
 * DieColorKeyChanged with the previous and new key, then shows or hides the key text. Edits in the
 * description text box are forwarded as DieDescriptionChanged.
 */
using System.Windows;
using System.Windows.Media;
using MultiDiePlugin.Common;

namespace MultiDiePlugin.Dalmevia16 {
    /// <summary>
    /// Carries the key before and after a ColorKey change plus the die itself, so a listener can
    /// update per-key bookkeeping and recolor that die.
    /// </summary>
    internal delegate void DieColorKeyChangedHandler(string oldKey, string newKey, DieControl dieCtrl);

    /// <summary>
    /// Interaction logic for DieControl.xaml
    /// </summary>
    public partial class DieControl : System.Windows.Controls.UserControl, IDieUnit {

        /// <summary>
        /// Metadata default for DieDiameter; half of it equals DieCenter's default of 40, so the
        /// two agree before DieDiameter is ever set.
        /// </summary>
        const double diam = 80d;

        /// <summary>
        /// Explicit interface member that routes IDieUnit callers to the inherited FrameworkElement
        /// ToolTip.
        /// </summary>
        object IDieUnit.ToolTip {
            get { return ToolTip; }
            set { ToolTip = value; }
        }

        internal event DieColorKeyChangedHandler DieColorKeyChanged;

        internal event DieDescriptionChangedHandler DieDescriptionChanged;

        /// <summary>
        /// Fill brush of the die; UpdateDieColor replaces it whenever HighlightColor or
        /// DieBackground changes.
        /// </summary>
        public static readonly DependencyProperty DieColorProperty =
            DependencyProperty.RegisterAttached(
                "DieColor",
                typeof(Brush),
                typeof(DieControl),
                new PropertyMetadata(
                    new SolidColorBrush(Color.FromArgb(255, 184, 216, 230))));//LightBlue

        public Brush DieColor {
            get { return (Brush)GetValue(DieColorProperty); }
            set { SetValue(DieColorProperty, value); }
        }

        public static readonly DependencyProperty DieLabelColorProperty
            = DependencyProperty.RegisterAttached(
                "DieLabelColor",
                typeof(Brush),
                typeof(DieControl),
                new PropertyMetadata(
                    new SolidColorBrush(Colors.White)));

        public Brush DieLabelColor {
            get { return (Brush)GetValue(DieLabelColorProperty); }
            set { SetValue(DieLabelColorProperty, value); }
        }

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.RegisterAttached(
                "Label",
                typeof(string),
                typeof(DieControl),
                new PropertyMetadata(""));

        public string Label {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public static readonly DependencyProperty DieDescriptionProperty =
            DependencyProperty.RegisterAttached(
                "Description",
                typeof(string),
                typeof(DieControl),
                new PropertyMetadata(""));

        /// <summary>
        /// Writes borderedLabel as well as the property, so the text is already in place when
        /// UseLabelForDescription switches to that label.
        /// </summary>
        public string Description {
            get { return (string)GetValue(DieDescriptionProperty); }
            set {
                SetValue(DieDescriptionProperty, value);
                borderedLabel.Text = value;
            }
        }

        public static readonly DependencyProperty DieDiameterProperty =
            DependencyProperty.RegisterAttached(
                "DieDiameter",
                typeof(double),
                typeof(DieControl),
                new PropertyMetadata(diam));

        public double DieDiameter {
            get { return (double)GetValue(DieDiameterProperty); }
            set {
                SetValue(DieDiameterProperty, value);
                // Keeps DieCenter at half the diameter, e.g. 80 gives 40; DieCenter's setter is
                // protected, so outside code changes it only through here.
                DieCenter = value / 2;
            }
        }

        public static readonly DependencyProperty DieCenterProperty =
            DependencyProperty.RegisterAttached(
                "DieCenter",
                typeof(double),
                typeof(DieControl),
                new PropertyMetadata(40d));

        public double DieCenter {
            get { return (double)GetValue(DieCenterProperty); }
            protected set { SetValue(DieCenterProperty, value); }
        }

        /// <summary>
        /// Assigned by the selection control as 100 plus the die's position, e.g. 101 to 116 for
        /// the default 16 dies.
        /// </summary>
        public int DieId {
            get; internal set;
        }

        string _colorKey;

        [System.ComponentModel.Description("Specifies color key with which tooth image is colored")]
        public string ColorKey {
            get {
                return _colorKey;
            }
            // The event fires before _colorKey is overwritten, so handlers get the real previous
            // key, which is null on the first set. A null or empty key hides tbKey with Hidden,
            // which still keeps its layout space.
            set {
                OnDieColorKeyChanged(_colorKey, value);
                _colorKey = value;
                if (!string.IsNullOrEmpty(_colorKey)) {
                    tbKey.Text = _colorKey;
                    tbKey.Visibility = System.Windows.Visibility.Visible;
                } else {
                    tbKey.Text = "";
                    tbKey.Visibility = System.Windows.Visibility.Hidden;
                }

            }
        }

        Color _highlightColor = Colors.Transparent;
        public Color HighlightColor {
            get { return _highlightColor; }
            set {
                _highlightColor = value;
                UpdateDieColor();
            }
        }

        /// <summary>
        /// Builds a new SolidColorBrush each time rather than changing the current one, so DieColor
        /// itself changes value.
        /// </summary>
        void UpdateDieColor() {
            if (HighlightColor == Colors.Transparent) {
                DieColor = new SolidColorBrush(DieBackground);
            } else {
                DieColor = new SolidColorBrush(HighlightColor);
            }
        }

        Color _dieBackground = Color.FromArgb(255, 184, 216, 230);
        public Color DieBackground {
            get { return _dieBackground; }
            set {
                _dieBackground = value;
                UpdateDieColor();
            }
        }

        protected void OnDieColorKeyChanged(string oldKey, string newKey) {
            // checks if any of subscribers exist before raising event
            DieColorKeyChanged?.Invoke(oldKey, newKey, this);
        }

        /// <summary>
        /// DataContext is set before InitializeComponent so the XAML bindings resolve against this
        /// control; UseLabelForDescription is set afterwards because its setter uses elements that
        /// InitializeComponent creates.
        /// </summary>
        public DieControl() {
            this.DataContext = this;
            InitializeComponent();
            UseLabelForDescription = false;
        }

        internal void ResetControl() {
            // Clearing the key still raises DieColorKeyChanged with the old key, which lets the
            // listener drop its count and remove the highlight.
            ColorKey = "";
            //Supress event handler 
            tbDieDescription.TextChanged -= tbDieDescription_TextChanged;
            //Set
            Description = "";
            //Restore event handler
            tbDieDescription.TextChanged += tbDieDescription_TextChanged;
            //Reset
            ToolTip = null;
        }
        
        /// <summary>
        /// Sends the text box's current text to DieDescriptionChanged; ResetControl detaches this
        /// handler while it clears Description, so the reset is not reported as an edit.
        /// </summary>
        void tbDieDescription_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            DieDescriptionChanged?.Invoke(tbDieDescription.Text, this);
        }

        bool _useLabelForDescription;
        /// <summary>
        /// Shows exactly one of the two description displays: true collapses the text box container
        /// and shows borderedLabel, false does the reverse.
        /// </summary>
        public bool UseLabelForDescription {
            get { return _useLabelForDescription; }
            set {
                _useLabelForDescription = value;
                textBlockDescriptionContainer.Visibility = value ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                borderedLabel.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
    }
}
