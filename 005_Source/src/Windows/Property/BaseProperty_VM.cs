/*
 * Base view model for property windows. It holds the window title and details, a help topic id and
 * the owning window kind, and IsMatch compares by reference.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;


namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class BaseProperty_VM : ViewModelBase
    {
        private string _propertyWindowTitle = string.Empty;
        private string _propertyWindowDetails = string.Empty;
        private WINDOW_OWNER _windowOwner;

        public BaseProperty_VM(WINDOW_OWNER windowOwner)
        {
            WindowOwner = windowOwner;
            // Every property view model starts with this help topic id unless a subclass changes
            // it.
            HelpTopicID = 1018;
        }

        public string PropertyWindowTitle
        {
            get { return _propertyWindowTitle; }
            // The title and details setters raise change notifications even when the value is
            // unchanged.
            set
            {
                _propertyWindowTitle = value;
                RaisePropertyChanged("PropertyWindowTitle");
            }
        }

        public string PropertyWindowDetails
        {
            get { return _propertyWindowDetails; }
            set
            {
                _propertyWindowDetails = value;
                RaisePropertyChanged("PropertyWindowDetails");
            }
        }

        public int HelpTopicID { get; set; }

        public WINDOW_OWNER WindowOwner
        {
            get { return _windowOwner; }
            // Changing the owner raises no notification, so bindings do not see later changes.
            set { _windowOwner = value; }
        }

        /// <summary>
        /// Virtual so subclasses can match by other criteria; the base version is true only for the
        /// same instance.
        /// </summary>
        public virtual bool IsMatch(BaseProperty_VM basePropertyVM)
        {
            if (this != basePropertyVM) return false;
            return true;
        }
    }
}
