using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Memory4Fun.Utility
{
    /// <summary>
    /// Shows an element while the bound value is true and collapses it otherwise; the parameter
    /// "Invert" shows it while the value is false.
    /// </summary>
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((value is bool && (bool)value) != Invert(parameter)) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is Visibility && (Visibility)value == Visibility.Visible) != Invert(parameter);
        }

        static bool Invert(object parameter)
        {
            return parameter as string == "Invert";
        }
    }
}
