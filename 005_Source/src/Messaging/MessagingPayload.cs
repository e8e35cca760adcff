using System;
using GalaSoft.MvvmLight;
using System.Windows.Controls;
using System.Windows;

namespace Elsalix.Rooster.ViewModel.Messaging
{
  /// <summary>
  /// General payload sent with messages. Every member is optional, and the receiver decides which
  /// ones it reads.
  /// </summary>
  public class MessagingPayload
  {  
    /// <summary>
    /// All members start null, so receivers must check each one before using it. This includes
    /// Callback before invoking it.
    /// </summary>
    public MessagingPayload()
    {
      PayloadDescriptor = null;
      Parameter = null;
      DataContext = null;
      Exception = null;
      Callback = null;
    }
    
    /// <summary>
    /// Describes the payload.  This entry is optional.  The contents of the entry are not required nor mandated, it is just the value that the sender passes along.
    /// It might describe the contents of the PayloadObject or it can be a value that further clarifies the motivation for the message.
    /// </summary>
    public Object PayloadDescriptor { get; set; }

    /// <summary>
    /// gets and sets the Parameter passed in the message
    /// </summary>
    public Object Parameter { get; set; }

    /// <summary>
    /// Contains a view model of the sender
    /// </summary>
    public ViewModelBase DataContext { get; set; }

    /// <summary>
    /// Contains the fail status of the message and if it failed the exception that is responsible for the failure
    /// </summary>
    public Exception Exception { get; set; }

    /// <summary>
    /// Holds the function that is called at the completion of the action of the called object
    /// </summary>
    public Action<Object> Callback { get; set; }
  }
}
