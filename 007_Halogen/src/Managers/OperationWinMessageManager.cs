/*
 * Opens the application's modal operation windows in response to messenger messages. The
 * constructor subscribes one handler per window token on the shared operation-window messenger.
 * Each handler checks the type of the payload's data context and fills in display text on that
 * view model where needed. It then shows the window modally, with the view model as the window's
 * context.
 */
#region Using Directives

using System;

using Elsalix.Rooster.View.Windows;
using Elsalix.Rooster.View.Windows.Property.Processing.Linking;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows;
using Elsalix.VelveTia.Utilities;
using System.Windows;

#endregion // Using Directives

namespace Elsalix.Rooster.View.Managers
{
  public class OperationWinMessageManager
  {
    public OperationWinMessageManager()
    {
      // Registration happens in the constructor, so these handlers exist only once an instance has
      // been created; each token string is paired with exactly one handler below.
      VMLocator.MainStatic.OperationWinMessenger.Register<MessagingPayload>(this, "Connect Window", showConnectDialog);
      VMLocator.MainStatic.OperationWinMessenger.Register<MessagingPayload>(this, "Apply Window", showApplyDialog);
      VMLocator.MainStatic.OperationWinMessenger.Register<MessagingPayload>(this, "About Window", showAboutDialog);
      VMLocator.MainStatic.OperationWinMessenger.Register<MessagingPayload>(this, "ModelPicker Window", showModelPickerDialog);
      VMLocator.MainStatic.OperationWinMessenger.Register<MessagingPayload>(this, "Create Link Window", showCreateLinkDialog);
    }

    private void showConnectDialog(MessagingPayload payload)
    {
      OperationViewModelBase opVM = payload.DataContext as OperationViewModelBase;

      // A payload whose data context is null or not an OperationViewModelBase is ignored, and no
      // window opens.
      if (opVM == null)
        return;

      opVM.PropertyWindowTitle = SH.Get("String.ConnectWindow.Title_Connect");
      opVM.PropertyWindowDetails = SH.Get("String.ConnectWindow.TitleDetails_Connect");
      // Title, details and help topic are written to the view model before the window is built, so
      // its bindings see the connect values; the apply handler overwrites the same fields.
      opVM.HelpTopicID = 1281;

      var propertiesWin = new ConnectWindow { DataContext = opVM };
      propertiesWin.ShowDialog();
    }

    private void showApplyDialog(MessagingPayload payload)
    {
      OperationViewModelBase opVM = payload.DataContext as OperationViewModelBase;

      if (opVM == null)
        return;

      opVM.PropertyWindowTitle = SH.Get("String.ConnectWindow.Title_Apply");
      opVM.PropertyWindowDetails = SH.Get("String.ConnectWindow.TitleDetails_Apply");
      opVM.HelpTopicID = 1478;

      var propertiesWin = new ConnectWindow { DataContext = opVM };
      // The apply dialog reuses ConnectWindow, and the state must be set before ShowDialog because
      // ShowDialog blocks until the window closes.
      propertiesWin.ConnectWindowState = CONNECT_WINDOW_STATE.APPLY_CHANGES_WINDOW;
      propertiesWin.ShowDialog();
    }

    private void showAboutDialog(MessagingPayload payload)
    {
      OperationViewModelBase opVM = payload.DataContext as OperationViewModelBase;

      if (opVM == null)
        return;

      // No HelpTopicID is set here, so the view model keeps whatever value an earlier handler
      // assigned.
      opVM.PropertyWindowTitle = SH.Get("String.AboutWindow.Title");
      opVM.PropertyWindowDetails = SH.Get("String.AboutWindow.TitleDetails");

      var propertiesWin = new AboutWindow { DataContext = opVM };
      propertiesWin.ShowDialog();
    }

    private void showModelPickerDialog(MessagingPayload payload)
    {
      Port_VM portVM = payload.DataContext as Port_VM;

      if (portVM == null)
        return;

      // Unlike the other handlers, this one passes the port view model to the window's constructor
      // rather than assigning DataContext.
      var propertiesWin = new ModelPickerWindow(portVM);
      propertiesWin.ShowDialog();
    }

    private void showCreateLinkDialog(MessagingPayload payload)
    {
      OperationViewModelBase opVM = payload.DataContext as OperationViewModelBase;

      if (opVM == null)
        return;

      // Only the details text is set, so PropertyWindowTitle keeps its previous value.
      opVM.PropertyWindowDetails = SH.Get("String.ProcPropWin.Linking.Create.TitleDetails");

      var propertiesWin = new CreateLinkWindow { DataContext = opVM };
      propertiesWin.ShowDialog();
    }
  }
}
