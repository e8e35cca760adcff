using System.Windows;
using System.Windows.Controls;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class NotifyWindow : Inherited from [BaseWindow].
    /// </summary>
    public class NotifyWindow : BaseWindow
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public NotifyWindow()
        {
            // Set before any markup of a derived window runs, so the window is a Notification from
            // the start.
            this.WindowType = WINDOW_TYPE.Notification;
        }
    }
}
