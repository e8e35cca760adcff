/*
 * Adds no members to OperationViewModelBase; it only inherits the window title, the details text
 * and the help topic ID, which starts at 1018.
 */
using GalaSoft.MvvmLight;

using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.BridaNix.Controls;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.ViewModel.Windows
{
    public class HelpWindow_VM : OperationViewModelBase
    {
        public HelpWindow_VM()
        {
        }
    }
}
