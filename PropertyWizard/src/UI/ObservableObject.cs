using System.ComponentModel;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Base of the view models: tells WPF bindings that a property changed.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null name tells WPF that every property changed.
        /// </summary>
        protected void RaisePropertyChangedEvent(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
