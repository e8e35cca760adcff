/*
 * Base view model with plain auto-properties for a property window's title, its details text and a
 * help topic ID. None of them raise change notifications, and HelpTopicID starts at 1018.
 */
using GalaSoft.MvvmLight;

using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.BridaNix.Controls;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Messaging;
namespace Elsalix.Rooster.ViewModel.Windows
{
    public class OperationViewModelBase : ViewModelBase
    {
        public OperationViewModelBase()
        {
            this.HelpTopicID = 1018;
        }

        public string PropertyWindowTitle { get; set; }
        public string PropertyWindowDetails { get; set; }

        public int HelpTopicID { get; set; }
    }
}
