using System;

namespace Elsalix.Rooster.ViewModel.Messaging
{
  public static class WindowMessenger
  {
    /// <summary>
    /// Tokens of the messages about windows (sent on the UIMessenger)
    /// </summary>
    public static class WindowMessengerMessageTypes
    {
      /// <summary>
      /// Alias of the UIMessenger token, so both always hold the same string.
      /// </summary>
      public const string DragDropStateChange = UIMessenger.MSG_UI_DND_DRAGDROPSTATECHANGE;
    }
  }
}
