/*
 * Holds string identifiers for five modal windows on a BaseMessenger subclass, and each value is
 * the window's name followed by Window.
 */
namespace Elsalix.Rooster.ViewModel.Messaging
{
  public class OperationWinMessenger : BaseMessenger
  {
    // modal dialogs
    public const string MSG_WIN_OPERATION_CONNECT = "Connect Window";
    public const string MSG_WIN_OPERATION_APPLY = "Apply Window";
    public const string MSG_WIN_OPERATION_ABOUT = "About Window";
    public const string MSG_WIN_OPERATION_MODELPICKER = "ModelPicker Window";
    public const string MSG_WIN_OPERATION_CREATELINK = "Create Link Window";
  }
}
