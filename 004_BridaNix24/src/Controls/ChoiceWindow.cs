using System.Windows;
using System.Windows.Controls;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Public Class ChoiceWindow : Inherited from [BaseWindow].
    /// Note: using ChoiceWindow will block user to interact with other windows of the same application (in VelveTia) as well as interacting with child windows.
    /// Be sure to call Close() when exiting an operation, otherwise the UI of the application will be blocked unconditionally.
    /// </summary>
    public class ChoiceWindow : BaseWindow
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChoiceWindow()
        {
            // Set in the base constructor. A derived XAML window runs InitializeComponent
            // afterwards, so its markup sees Choice already in place.
            this.WindowType = WINDOW_TYPE.Choice;
        }
    }
}
