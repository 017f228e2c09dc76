// Stand-in for the host table control's base of its view models.
using System.ComponentModel;

namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// Base of objects that report changes of their properties.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reports that the named property changed.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
