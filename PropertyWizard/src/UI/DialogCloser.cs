using System.Windows;

namespace PropertyWizard.UI
{
    //This class allows the View Model to close a dialog window that it doesn't normally have access to.
    public static class DialogCloser
    {
        /// <summary>
        /// Attached in XAML and bound to the view model's DialogResult; the callback runs only when
        /// the value changes.
        /// </summary>
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached(
            "DialogResult",
            typeof(bool?),
            typeof(DialogCloser),
            new PropertyMetadata(DialogResultChanged));

        /// <summary>
        /// Setting Window.DialogResult closes a window opened with ShowDialog; WPF throws if the
        /// window was opened with Show.
        /// </summary>
        private static void DialogResultChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window)
                window.DialogResult = e.NewValue as bool?;
        }

        public static void SetDialogResult(Window target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }
    }
}
