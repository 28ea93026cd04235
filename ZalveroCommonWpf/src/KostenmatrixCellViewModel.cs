/*
 * View model for one cost-matrix cell, holding a nullable decimal, its display format, row and
 * validity flags and the two brushes a view binds to. Each setter raises PropertyChanged only when
 * the value really changes. The OnPropertyChanged override then raises notifications for dependent
 * names, so ValueText is re-read after Value or DisplayFormatString changes, and both brushes
 * after IsValidModul changes.
 */
using System;
using System.Windows.Media;

namespace Zalvero.Common.Wpf
{
    public class KostenmatrixCellViewModel : ViewModelBase
    {
        /// <summary>
        /// Grouping with two decimals: 1234.5 formats as "1,234.50", with separators taken from the
        /// current culture.
        /// </summary>
        string _DisplayFormatString = "#,##0.00";
        decimal? _Value;
        bool _IsValidModul;
        bool _EvenRow;
        Brush foregroundBrush;
        Brush backgroundBrush;

        /// <summary>
        /// Defaults go through the setters, so each brush's first assignment raises a notification.
        /// </summary>
        public KostenmatrixCellViewModel()
        {
            BackgroundBrush = Brushes.White;
            ForegroundBrush = Brushes.Black;
        }

        public decimal? Value
        {
            get { return _Value; }
            set
            {
                if (_Value == value) return;
                _Value = value;
                OnPropertyChanged("Value");
            }
        }

        public string DisplayFormatString
        {
            get { return _DisplayFormatString; }
            set
            {
                if (_DisplayFormatString == value) return;
                _DisplayFormatString = value;
                OnPropertyChanged("DisplayFormatString");
            }
        }

        public string ValueText
        {
            get
            {
                // A null Value shows as an empty cell, not as a formatted zero.
                if (Value == null) return String.Empty;
                return ((decimal)Value).ToString(DisplayFormatString);
            }
        }

        public bool IsValidModul
        {
            get { return _IsValidModul; }
            set
            {
                if (_IsValidModul == value) return;
                _IsValidModul = value;
                OnPropertyChanged("IsValidModul");
            }
        }

        public bool EvenRow
        {
            get { return _EvenRow; }
            set
            {
                if (_EvenRow == value) return;
                _EvenRow = value;
                OnPropertyChanged("EvenRow");
            }
        }

        public Brush ForegroundBrush
        {
            get { return foregroundBrush; }
            set
            {
                if (foregroundBrush == value) return;
                foregroundBrush = value;
                OnPropertyChanged("ForegroundBrush");
            }
        }

        public Brush BackgroundBrush
        {
            get { return backgroundBrush; }
            set
            {
                if (backgroundBrush == value) return;
                backgroundBrush = value;
                OnPropertyChanged("BackgroundBrush");
            }
        }

        /// <summary>
        /// Cascades notifications to derived names; those names match none of the checks, so the
        /// cascade stops after one level.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The base runs first, so the changed property is announced before the properties
            // derived from it.
            base.OnPropertyChanged(e);
            if (e.PropertyName == "Value" || e.PropertyName == "DisplayFormatString")
                OnPropertyChanged("ValueText");
            if (e.PropertyName == "IsValidModul")
            {
                // The brushes themselves stay as last set; this only makes bindings read them
                // again.
                OnPropertyChanged("ForegroundBrush");
                OnPropertyChanged("BackgroundBrush");
            }
        }
    }
}
