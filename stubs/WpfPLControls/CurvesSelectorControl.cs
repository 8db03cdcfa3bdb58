// Stand-in for the host's plot-wizard controls: a header over one check box per curve.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace WpfPLControls
{
    public class CurvesSelectorControl : UserControl
    {
        private readonly GroupBox _box = new GroupBox();
        private readonly StackPanel _panel = new StackPanel();
        private bool _isCheckAll;

        public CurvesSelectorControl()
        {
            _box.Content = new ScrollViewer { Content = _panel };
            Content = _box;
        }

        public object Header
        {
            get => _box.Header;
            set => _box.Header = value;
        }

        public List<string> Curves { get; } = new List<string>();

        /// <summary>Checking it checks every curve.</summary>
        public bool IsCheckAll
        {
            get => _isCheckAll;
            set
            {
                _isCheckAll = value;
                if (value)
                {
                    SetSelectedCurves(Curves.ToArray());
                }
            }
        }

        public void SetCurves(string[] curves)
        {
            Curves.Clear();
            Curves.AddRange(curves);
            _panel.Children.Clear();
            foreach (string curve in curves)
            {
                _panel.Children.Add(new CheckBox { Content = curve });
            }
        }

        public void SetSelectedCurves(string[] curves)
        {
            foreach (CheckBox box in _panel.Children)
            {
                box.IsChecked = curves.Contains((string)box.Content);
            }
        }

        public string[] GetSelectedCurves()
        {
            return _panel.Children.Cast<CheckBox>().Where(b => b.IsChecked == true).Select(b => (string)b.Content).ToArray();
        }

        /// <summary>Sets IsCheckAll from whether every curve is checked.</summary>
        public void UpdateCurvesStatus()
        {
            _isCheckAll = Curves.Count > 0 && GetSelectedCurves().Length == Curves.Count;
        }
    }
}
