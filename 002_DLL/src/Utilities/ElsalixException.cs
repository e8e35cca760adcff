/*
 * An exception that carries a severity, a cause code and the component, class and method it came
 * from, and that logs itself as soon as it is built. Every constructor stores these fields and
 * then calls Logger.log(this), so an instance is recorded even if it is never thrown. Message
 * returns the locally stored text when there is one, and the base Exception message otherwise.
 */
using System;

namespace Elsalix.VelveTia.Utilities
{
	public class ElsalixException : Exception
	{
		public enum Cause
		{
			Unknown,
			CouldNotConnect,
			CouldNotConnectToPcops,
			ErrorSendingFile,
			ErrorSavingFile,
			HalCouldNotLoad,
			FirmwareUpdateAborted,
			RebootFailed,
			CompilerError,
			PagingBusCapacityExceeded,
			IllegalRoomCombination,
			CantAddPresetToSelector,
			ConfigUpdateFailed,
			DSPResourcesExceeded,
			ConnectLicenseOwned,
			ApplyLicenseMissing,
			ConfigIsUnaccessible,
			DSPInitFailed,
			DSPCompileCFGFailed,
			DeviceNotConnected,
			RebootHALFailed,
			ResetHALFailed
		}

		public enum Severity
		{
			Info,
			Minor,
			Major,
			Fatal,
			/// <summary>
			/// These aliases share the values of the four main members, so Logger's severity &gt;=
			/// minimum test treats ERROR exactly like Major and CRITITCAL exactly like Fatal.
			/// </summary>
			Information = Info,
			INFORMATION = Info,
			WARNING = Minor,
			MINOR = Minor,
			Error = Major,
			ERROR = Major,
			Critical = Fatal,
			CRITITCAL = Fatal
		}

		/// <summary>
		/// Stays Unknown, the enum's zero value, when a constructor takes no Cause.
		/// </summary>
		private Cause _cause;
		private Severity _severity = Severity.Minor;
		private string _component = "";
		private string _class = "";
		private string _method = "";
		private string _message = "";

		#region Constructors
		public ElsalixException (Severity severity, string Component, string Class, string Method)
		{
			_severity = severity;
			_component = Component;
			_class = Class;
			_method = Method;
			// The instance has not been thrown yet, so its StackTrace is null here and the logged
			// row gets only the message text.
			Logger.log (this);

		}

		public ElsalixException (Severity severity, string Component, string Class, string Method, string Message)
			: base (Message)
		{
			_severity = severity;
			_component = Component;
			_class = Class;
			_method = Method;
			_message = Message;
			Logger.log (this);

		}

		public ElsalixException (Severity severity, string Component, string Class, string Method, Cause cause)
		{
			_severity = severity;
			_component = Component;
			_class = Class;
			_method = Method;
			_cause = cause;
			Logger.log (this);
		}

		public ElsalixException (Severity severity, string Component, string Class, string Method, string Message, Cause cause)
			: base (Message)
		{
			_severity = severity;
			_component = Component;
			_class = Class;
			_method = Method;
			_message = Message;
			_cause = cause;
			Logger.log (this);
		}

		/// <summary>
		/// InnerException is read before the body runs, so it must not be null; its message becomes
		/// the base message.
		/// </summary>
		public ElsalixException (Severity severity, string Component, string Class, string Method, Exception InnerException)
			: base (InnerException.Message, InnerException)
		{
			_severity = severity;
			_component = Component;
			_class = Class;
			_method = Method;
			Logger.log (this);
		}

		public ElsalixException (Severity severity, string Component, string Class, string Method, Exception InnerException, Cause cause)
			: base (InnerException.Message, InnerException)
		{
			_severity = severity;
			_component = Component;
			_class = Class;
			_method = Method;
			_cause = cause;
			Logger.log (this);
		}
		#endregion

		public Cause cause { get { return _cause; } }

		public Severity severity 
		{
			get { return _severity; }
		}

		public string Component
		{
			get { return _component; }
		}

		public string Class
		{
			get { return _class; }
		}

		public string Method
		{
			get { return _method; }
		}

		/// <summary>
		/// Hides Exception.Message rather than overriding it, so code that holds this object typed
		/// as Exception sees base.Message and never the value set here.
		/// </summary>
		public new string Message
		{
			get
			{
				if (_message.Length > 0)
					return _message;
				else
					return base.Message;
			}
			set
			{
				_message = value;
			}
		}

	}
}
