/*
 * Runs an action between two busy-state messages sent on the main UI messenger under the token
 * "Set Busy Action". StartBusy goes out before the action and StopBusy in a finally block, so the
 * stop message is sent even when the action throws, and the exception still reaches the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.ViewModel.Utility
{
    public static class PresentationHelper
    {
        public static void ShowBusyCursor(Action method)
        {
            MessagingPayload messagingPayload = new MessagingPayload();

            messagingPayload.Parameter = BUSY_ACTION.StartBusy;
            VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(messagingPayload, "Set Busy Action");

            try
            {
                method.Invoke();
            }
            finally
            {
                messagingPayload.Parameter = BUSY_ACTION.StopBusy;
                VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(messagingPayload, "Set Busy Action");
            }
        }
    }
}
