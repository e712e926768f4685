/*
 * Hosts a set of DieControl elements named bDie1 to bDieN in XAML and looks each one up by name
 * instead of keeping a list. The constructor numbers every die as 100 plus its position, wires its
 * click, color-key and description events, and creates the Legend. Clicks on a die surface become
 * DieClicked events, description edits are relayed as DieDescriptionChanged, and color-key changes
 * update per-key usage counts and recolor the die from the Legend. Size changes scale the whole
 * layout uniformly against a 511-unit design size.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Input;
using System.Collections.Generic;
using MultiDiePlugin.Common;

namespace MultiDiePlugin.Dalmevia16 {
    /// <summary>
    /// Interaction logic for DieSelectionControl.xaml
    /// </summary>
    public partial class DieSelectionControl : UserControl, IMultiDie {

        /// <summary>
        /// Design size that AdjustMultiDieSize measures the available space against.
        /// </summary>
        const double WIDTH = 511;
        const double HEIGHT = 511;

        public event DieClickedHandler DieClicked;

        public event DieDescriptionChangedHandler DieDescriptionChanged;

        /// <summary>
        /// Every loop from 1 to DieCount expects a bDieN element to exist for each N, so this count
        /// must match the dies laid out in XAML.
        /// </summary>
        public static readonly DependencyProperty DieCountProperty =
            DependencyProperty.RegisterAttached(
                "DieCount",
                typeof(int),
                typeof(DieSelectionControl),
                new PropertyMetadata(16));

        public int DieCount {
            get { return (int)GetValue(DieCountProperty); }
            set {
                SetValue(DieCountProperty, value);
                UpdateDieLayout();
            }
        }

        public static readonly DependencyProperty MultiDieBackgroundProperty =
            DependencyProperty.RegisterAttached(
                "MultiDieBackground",
                typeof(Brush), typeof(DieSelectionControl),
                new PropertyMetadata(
                    new SolidColorBrush(Colors.LightGray)));

        public Brush MultiDieBackground {
            get { return (Brush)GetValue(MultiDieBackgroundProperty); }
            set { SetValue(MultiDieBackgroundProperty, value); }
        }

        public static readonly DependencyProperty MultiDieBorderColorProperty =
            DependencyProperty.RegisterAttached(
                "MultiDieBorderColor",
                typeof(Brush), typeof(DieSelectionControl),
                new PropertyMetadata(
                    new SolidColorBrush(Colors.Black)));

        public Brush MultiDieBorderColor {
            get { return (Brush)GetValue(MultiDieBorderColorProperty); }
            set { SetValue(MultiDieBorderColorProperty, value); }
        }

        public static readonly DependencyProperty DieColorProperty =
            DependencyProperty.RegisterAttached("DieColor", typeof(Color), typeof(DieSelectionControl));

        /// <summary>
        /// Pushes the color into every die's DieBackground, which rebuilds each die's brush unless
        /// that die currently has a highlight.
        /// </summary>
        public Color DieColor {
            get { return (Color)GetValue(DieColorProperty); }
            set {
                SetValue(DieColorProperty, value);
                for (int i = 1; i <= DieCount; i++) {
                    DieControl die = GetDieById(i);
                    die.DieBackground = value;
                }
            }
        }

        /// <summary>
        /// Stored as a diameter in the ButtonDiameter resource, so a radius of 40 writes 80 and
        /// reading divides by 2; the getter's cast needs that resource to hold a double.
        /// </summary>
        public double DieRadius {
            get {
                return (double)Resources["ButtonDiameter"] / 2;
            }
            set {
                Resources["ButtonDiameter"] = value * 2;
            }
        }

        /// <summary>
        /// Counts how many dies currently carry each color key; a key leaves the map when its count
        /// would reach zero, and empty keys are never added.
        /// </summary>
        Dictionary<string, int> _usedColorKeys = new Dictionary<string, int>();

        public DieSelectionControl() {
            this.DataContext = this;
            InitializeComponent();
            //Default Color
            DieColor = Color.FromArgb(255, 184, 216, 230);
            for (int i = 1; i <= DieCount; i++) {
                DieControl die = GetDieById(i);
                //Default Font Color
                die.DieLabelColor = new SolidColorBrush(Colors.Black);
                //DieId
                die.DieId = i + 100;
                // A tunneling Preview event, so the die sees the press before its child elements,
                // such as the description text box, handle it.
                die.PreviewMouseLeftButtonDown += Die_PreviewMouseLeftButtonDown;
                //events to track legend key change
                die.DieColorKeyChanged += DieColorKeyChanged;
                //event to track description change
                die.DieDescriptionChanged += Die_DescriptionChanged;
            }
            //Legend
            Legend = new Legend();
        }

        /// <summary>
        /// Counts are cleared before the dies reset, so the DieColorKeyChanged raised by each
        /// ResetControl finds no old key to decrement and only clears the highlight.
        /// </summary>
        public void ResetToDefault() {
            _usedColorKeys.Clear();
            for (int i = 1; i <= DieCount; i++) {
                DieControl die = GetDieById(i);
                die.ResetControl();
            }
        }

        /// <summary>
        /// Moves one use from the old key to the new one. For example, with two dies on key A,
        /// switching one to B leaves A at 1 and adds B at 1; clearing the other die then removes A
        /// entirely.
        /// </summary>
        private void DieColorKeyChanged(string oldKey, string newKey, DieControl dieCtrl) {
            //key changd or cleared
            if (oldKey != null && _usedColorKeys.ContainsKey(oldKey)) {
                //decrement by 1
                if (_usedColorKeys[oldKey] == 1) {
                    _usedColorKeys.Remove(oldKey);
                } else {
                    _usedColorKeys[oldKey] -= 1;
                }
            }

            //new key is added or duplicated
            if (newKey != null && _usedColorKeys.ContainsKey(newKey)) {
                _usedColorKeys[newKey] += 1;
            } else {
                if (newKey != null && newKey != string.Empty) {
                    _usedColorKeys.Add(newKey, 1);
                }
            }

            if (newKey == null || newKey == string.Empty) {
                dieCtrl.HighlightColor = Colors.Transparent;
                return;
            }

            // Legend colors take priority; a key with no legend entry falls back to yellow so the
            // die still stands out.
            dieCtrl.HighlightColor = Legend.LegendPair.ContainsKey(newKey) ? Legend.LegendPair[newKey] : Colors.Yellow;
        }

        void UpdateDieLayout() {
            dieContainer.Children.Clear();
        }

        protected void OnDieClicked(DieEventArgs e) {
            DieClicked?.Invoke(e);
        }

        /// <summary>
        /// Walks from the element actually clicked up through its visual parents. A TextBox
        /// anywhere on the path, or a non-visual element such as a text run, ends the handler
        /// without an event, so typing in a description does not select the die. Only a walk that
        /// reaches the top raises DieClicked with the die's id and label.
        /// </summary>
        private void Die_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            DieControl die = sender as DieControl;
            //Source of Mouse Click
            DependencyObject currentObject = e.OriginalSource as DependencyObject;
            // start from child iterate up to check if clicked element is by chance textblock
            //  so that, we don't launch panorex die selection
            while (currentObject != null) {
                if (currentObject is TextBox) {
                    return;
                }
                if (!(currentObject is Visual3D || currentObject is Visual)) {
                    return;
                }
                currentObject = VisualTreeHelper.GetParent(currentObject);
            }

            if (die != null) {
                OnDieClicked(new DieEventArgs(die.DieId, die.Label));
            }
        }

        void Die_DescriptionChanged(string newText, IDieUnit dieCntrl) {
            // checks if any of subscribers exist before raising event
            DieDescriptionChanged?.Invoke(newText, dieCntrl);
        }

        public IDieUnit this[int dieNumber] {
            get {
                // Only the last two digits count, so both 105 and 5 give die 5, while 117 gives
                // null when DieCount is 16.
                int idx = dieNumber % 100;
                //If no die with range of [1, DieCount]
                if (idx < 1 || idx > DieCount) {
                    return null;
                } else {
                    return GetDieById(idx);
                }
            }
        }

        /// <summary>
        /// Keys are positions 1 to DieCount, not the 101-based DieId values.
        /// </summary>
        public IDictionary<int, string> GetDiesDescriptions() {
            Dictionary<int, string> descriptions = new Dictionary<int, string>();
            for (int i = 1; i <= DieCount; i++) {
                DieControl die = GetDieById(i);
                descriptions.Add(i, die.Description);
            }
            return descriptions;
        }

        DieControl GetDieById(int id) {
            // FindName searches this control's XAML name scope; the as cast gives null when the
            // name is absent or is not a DieControl.
            return (FindName(string.Concat("bDie", id)) as DieControl);
        }


        //Gets Legend for DieSelectionControl
        Legend Legend { get; set; }

        public void AddLegendBunch(IDictionary<string, Color> legendBunch) {
            foreach (KeyValuePair<string, Color> legend in legendBunch) {
                Legend.AddLegend(legend.Key, legend.Value);
            }
        }

        public void AddLegend(string text, Color color) {
            try {
                Legend.AddLegend(text, color);
            } catch (Exception ex) {
                throw ex;
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e) {
            AdjustMultiDieSize(e.NewSize);
        }

        /// <summary>
        /// Uses the smaller side so the square layout always fits, e.g. a 1022 by 800 area gives
        /// 800 / 511, about 1.57. A LayoutTransform makes the parent lay out the scaled size,
        /// unlike a RenderTransform.
        /// </summary>
        void AdjustMultiDieSize(System.Windows.Size newSize) {
            double minSize = Math.Min(newSize.Height, newSize.Width);
            double scale = minSize / WIDTH;
            multiDieContainer.LayoutTransform = new ScaleTransform(scale, scale);
        }

        public System.Windows.FrameworkElement VisualElement {
            get { return this; }
        }

        public IList<int> GetInvalidDieIds(IList<int> ids) {
            // Valid ids run from 101 to 100 + DieCount, 101 to 116 by default; everything outside,
            // bare positions such as 5 included, is returned.
            return ids.Where(id => id < 100 + 1 || id > 100 + DieCount).ToList();
        }


        bool _useLabelForDescription;
        /// <summary>
        /// Stores the flag and copies it to every die, so all dies switch display mode together.
        /// </summary>
        public bool UseLabelForDescription {
            get { return _useLabelForDescription; }
            set {
                _useLabelForDescription = value;
                for (int i = 1; i <= DieCount; i++) {
                    DieControl die = GetDieById(i);
                    die.UseLabelForDescription = value;
                }
            }
        }
    }
}
