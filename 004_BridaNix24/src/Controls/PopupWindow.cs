using System.Windows;
using System.Windows.Controls;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class PopupWindow : Inherited from [BaseWindow].
    /// Note: using PopupWindow will block user to interact with other windows of the same application (in VelveTia) as well as interacting with child windows.
    /// Be sure to call Close() when exiting an operation, otherwise the UI of the whole application will be blocked unconditionally.
    /// </summary>
    public class PopupWindow : BaseWindow
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PopupWindow()
        {
            // Set before a derived window's InitializeComponent runs, so its markup already sees
            // the Popup type.
            this.WindowType = WINDOW_TYPE.Popup;
        }
    }
}
