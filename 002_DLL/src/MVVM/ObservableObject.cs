/*
 * Base for objects the views watch: subclasses call RaisePropertyChanged after changing a property
 * and RaiseObjectDeleted when the object goes away, and subscribers to PropertyChanged and
 * OnObjectDeleted receive this object as the sender.
 */
using System;
using System.ComponentModel;

namespace Elsalix.VelveTia.MVVM
{
    /// <summary>
    /// Base of the objects the views observe: property change notification and a deleted event
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        #region Public Delegates

        public delegate void ObjectDeletedHandler(object sender);
        public event ObjectDeletedHandler OnObjectDeleted;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Members

        private readonly bool _throwOnInvalidPropertyName;

        #endregion

        protected ObservableObject(bool throwOnInvalidPropertyName)
        {
            _throwOnInvalidPropertyName = throwOnInvalidPropertyName;
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With the check on, a name that TypeDescriptor cannot find on this instance throws
            // before any subscriber hears of it.
            if (_throwOnInvalidPropertyName && TypeDescriptor.GetProperties(this)[propertyName] == null)
                throw new ArgumentException("Invalid property name: " + propertyName);
            // Copying the delegate first means a last subscriber leaving between the null test and
            // the call cannot cause a call on null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaiseObjectDeleted()
        {
            ObjectDeletedHandler handler = OnObjectDeleted;
            if (handler != null)
                handler(this);
        }
    }
}
