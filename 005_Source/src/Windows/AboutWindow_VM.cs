/*
 * Extends OperationViewModelBase only to expose a settable HelpTopicID, which the constructor
 * presets to 1276.
 */
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows
{
    public class AboutWindow_VM : OperationViewModelBase
    {
        public AboutWindow_VM() : base()
        {
            HelpTopicID = 1276;
        }

        public int HelpTopicID { get; set; }
    }
}
