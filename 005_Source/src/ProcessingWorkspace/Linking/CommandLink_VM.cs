/*
 * Exposes a CommandLink model as a view-model whose IssueCommand triggers the link by setting the
 * model's Value to true. The constructor builds the property-panel view-model and titles it with
 * the link's name. The command is created on first access and the same instance is returned
 * afterwards.
 */
using System;
using System.Windows.Input;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
using GalaSoft.MvvmLight.Command;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    public class CommandLink_VM : Link_VM
    {
        private CommandLink _commandLink;
        protected VelveTia.MVVM.PropertyObserver<CommandLink> _observerCommandLink;
        
        private GalaSoft.MvvmLight.Command.RelayCommand _issueCommand;

        public CommandLink_VM(CommandLink commandLink)
            :base(commandLink)
        {
            
            _commandLink = commandLink;
            PropertyVM = new CommandLinkProperty_VM(this);
            PropertyVM.PropertyWindowTitle = LinkName.Name;
        }

        public ICommand IssueCommand
        {
            get { return this._issueCommand ?? (this._issueCommand = new RelayCommand(doIssueCommand, canIssueCommand)); }
        }

        private void doIssueCommand()
        {
            try
            {
                // Any exception from the model setter is passed to GH.Oops here instead of
                // reaching the UI.
                _commandLink.Value = true;              
            }
            catch (Exception ex)
            {
                VelveTia.Utilities.GH.Oops("Model", "CommandLink", "Value", "", ex, VelveTia.Utilities.OOPS.INVALIDATA_TCLPARAM);
            }
        }

        private bool canIssueCommand()
        {
            // Returning true keeps a bound control enabled at all times.
            return true;
        }
    }
}
