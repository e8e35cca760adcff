using System.Windows;
using System.Windows.Controls;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.BridaNix.Controls.Windows
{
    /// <summary>
    /// Public Class ApplicationWindow : Inherited from [BaseWindow].
    /// </summary>
    public class ApplicationWindow : BaseWindow
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ApplicationWindow()
        {
            // Set before derived markup runs, so the window starts as Application.
            this.WindowType = WINDOW_TYPE.Application;
        }
    }
}
