using System.Windows;
using System.Windows.Controls;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class SimpleWindow : Inherited from [BaseWindow].
    /// </summary>
    public class SimpleWindow : BaseWindow
    {
        #region	Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public SimpleWindow()
        {
            // Fixed here before any derived markup runs, so the window starts as Simple.
            this.WindowType = WINDOW_TYPE.Simple;
        }

        #endregion
    }
}
