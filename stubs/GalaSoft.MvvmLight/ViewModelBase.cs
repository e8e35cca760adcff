// Stand-in for MvvmLight's GalaSoft.MvvmLight.ViewModelBase (MvvmLight is served by no registry),
// written from its callers: property change notification, Cleanup, Dispose and IsInDesignModeStatic.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace GalaSoft.MvvmLight
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Design Mode

        public static bool IsInDesignModeStatic
        {
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }

        #endregion

        #region Methods

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }

        /// <summary>
        /// The empty body differs from MvvmLight, whose Cleanup unregisters the view model from its
        /// messenger; here Dispose unregisters nothing.
        /// </summary>
        public virtual void Cleanup()
        {
        }

        public void Dispose()
        {
            Cleanup();
        }

        #endregion
    }
}
