using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Returns Collapsed rather than Hidden, so an error line takes no space until a message
    /// exists.
    /// </summary>
    class ErrorCollectionToVisibility : IValueConverter
    {
        /// <summary>
        /// Used by the Revit UI XAML to convert data into a Visibility
        /// value. This code checks whether the given value is 
        /// empty before deciding the visibility to return.
        /// </summary>
        public object Convert(
              object value
            , Type targetType
            , object parameter
            , CultureInfo culture)
        {
            // Anything but a non-empty validation error collection, including null, collapses the
            // element.
            if (value is ReadOnlyCollection<ValidationError> errcoll && errcoll.Count > 0) {
                return Visibility.Visible;
            } else
                return Visibility.Collapsed;
        }

        /// <summary>
        /// Required, but does nothing.
        /// </summary>
        public object ConvertBack(
              object value
            , Type targetType
            , object parameter
            , CultureInfo culture)
        {
            return new object();
        }
    }
}
