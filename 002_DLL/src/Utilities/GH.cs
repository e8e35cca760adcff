/*
 * Central error reporting: Oops hands a location, optional text, an optional exception and a set
 * of OOPS flags to handleOops. handleOops acts on the flags in a fixed order: it logs as Fatal,
 * shows a message box, raises OopsCalled, and then shuts the application down. The OOPS_* presets
 * combine these flags, and StartProcess reports launch failures through the same path.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Diagnostics;
using ProtoBuf;

namespace Elsalix.VelveTia.Utilities
{
	public class GH
	{
		public const string OOPS_COMP_M = "Model";
		public const string OOPS_COMP_VM = "ViewModel";
		public const string OOPS_COMP_RF = "VelveTia";
		public const string OOPS_COMP_RFUI = "BridaNix";
		public const string OOPS_COMP_V = "Halogen";

		// oops options
		public const OOPS OOPS_SILENT = OOPS.Log | OOPS.Output | OOPS.Break | OOPS.Event;
		/// <summary>
		/// This preset and the next two add Show to OOPS_SILENT; the last two also add NewConfig or
		/// Close, so every preset includes Log, Output, Break and Event.
		/// </summary>
		public const OOPS OOPS_SHOW = OOPS.Show | OOPS.Log | OOPS.Output | OOPS.Break | OOPS.Event;
		public const OOPS OOPS_SHOWANDNEW = OOPS.Show | OOPS.Log | OOPS.Output | OOPS.Break | OOPS.Event | OOPS.NewConfig;
		public const OOPS OOPS_SHOWANDCLOSE = OOPS.Show | OOPS.Log | OOPS.Output | OOPS.Break | OOPS.Event | OOPS.Close;
		// oops options of the reflection helpers (together: OOPS_SILENT) and of argument checks
		public const OOPS BF_SystemNET = OOPS.Log;
		public const OOPS BF_SystemPublic = OOPS.Output;
		public const OOPS BF_Instance = OOPS.Break;
		public const OOPS BF_DeclaredOnly = OOPS.Event;
		public const OOPS ARG_ERROR = OOPS_SILENT;
		public const OOPS ARG_EXCEPTION = OOPS_SHOW;

		public delegate void OopsCalledHandler(OOPS oops);
		/// <summary>
		/// A static event that is raised only when the Event flag is set; handlers stay attached
		/// for the life of the process unless they are removed.
		/// </summary>
		public static event OopsCalledHandler OopsCalled;

		#region Oops!
		public static void Oops(string Component, string Class, string Method,
								string info, Exception exception = null, OOPS oops = OOPS_SHOW)
		{
			handleOops(oops, Component, Class, Method, info, exception);
		}

		private static void handleOops(OOPS oops, string Component, string Class, string Method,
										string information, Exception exception)
		{
			string title = @"Unhandled Exception";
			string comp_class_method = Component + "." + Class + "." + Method + "()";
			string info = "";
			if (!String.IsNullOrEmpty(information))
				info = "Info : " + information;

			string exceptionMsg = getExceptionMessage(exception);
			string exceptionStackTrace = getExceptionStackTrace(exception);
			if ((oops & OOPS.Log) == OOPS.Log)
			{
				// Logger failures are swallowed here, so a logging problem never stops the message
				// box and shutdown steps below.
				try
				{
					string infoToLog = string.Empty;
					infoToLog = SH.AppendOnNewLine(infoToLog, exceptionMsg);
					infoToLog = SH.AppendOnNewLine(infoToLog, " ");
					infoToLog = SH.AppendOnNewLine(infoToLog, exceptionStackTrace);
					// Always logged as Fatal, whatever the flags say, with the info line as the
					// tag and the exception text plus stack trace as the message.
					Logger.log(ElsalixException.Severity.Fatal, Component, Class, Method, info, infoToLog);
				}
				catch (Exception) {}
			}
			if ((oops & OOPS.Show) == OOPS.Show)
			{
				string msg = comp_class_method;
				msg = SH.AppendOnNewLine(msg, info);
				msg = SH.AppendOnNewLine(msg, " ");
				msg = SH.AppendOnNewLine(msg, exceptionMsg);
				if ((oops & OOPS.Close) == OOPS.Close)
				{
					msg = SH.AppendOnNewLine(msg, " ");
					msg = SH.AppendOnNewLine(msg, @"The device configuration may be corrupted. If changes have been made to the configuration you will have the opportunity to save before Halogen closes. However, saving the configuration does not guarantee the configuration can be successfully opened later.");
				}
				msg = SH.AppendOnNewLine(msg, " ");
				msg = SH.AppendOnNewLine(msg, exceptionStackTrace);
				MessageBox.Show(msg, title, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			// Handlers run before the shutdown step below, while the application is still up.
			if (((oops & OOPS.Event) == OOPS.Event) && (OopsCalled != null))
			{
				OopsCalled(oops);
			}
			// CloseNoSave is tested first and wins when both it and Close are set; it shuts down
			// directly, while Close first closes the main window.
			if ((oops & OOPS.CloseNoSave) == OOPS.CloseNoSave)
			{
				WPFThreadingHelper.InvokeIfRequired ( ( ) => 
					Application.Current.Shutdown ( ) );
			}
			else if ((oops & OOPS.Close) == OOPS.Close)
			{
				WPFThreadingHelper.InvokeIfRequired ( ( ) => 
				{
					Application.Current.MainWindow.Close ( );
					Application.Current.Shutdown ( );
				} );
			}
		}

		/// <summary>
		/// Flattens AggregateException recursively, giving one "Exception : " line per
		/// non-aggregate leaf; for example, an aggregate of errors "a" and "b" yields "Exception :
		/// a" and then "Exception : b". A null exception gives an empty string.
		/// </summary>
		private static string getExceptionMessage(Exception exception)
		{
			string message = string.Empty;
			if (exception != null)
			{
				if (exception is AggregateException)
				{
					foreach (Exception innerExcep in (exception as AggregateException).InnerExceptions)
						message = SH.AppendOnNewLine(message, getExceptionMessage(innerExcep));
				}
				else
					message = @"Exception : " + exception.Message;
			}
			return message;
		}

		private static string getExceptionStackTrace(Exception exception)
		{
			string info = string.Empty;
			if (exception != null)
			{
				if (exception is AggregateException)
				{
					AggregateException aggExcep = exception as AggregateException;
					// Only the first inner exception's stack trace is reported; an aggregate with
					// no inner exceptions gives an empty string.
					if (aggExcep.InnerExceptions.Count > 0)
						info = "StackTrace : \n" + aggExcep.InnerExceptions[0].StackTrace;
				}
				else
					info = "StackTrace : \n" + exception.StackTrace;
			}
			return info;
		}
		#endregion Oops!

		#region Timer
		static long _startTime = 0;
		public static void OutputTimeStamp(string text)
		{
			// The first call fixes the start time, so every later call measures from it.
			if (_startTime == 0L)
				_startTime = DateTime.Now.Ticks;

			// Ticks are 100 ns, so dividing by 10000 gives milliseconds; 25,000,000 elapsed ticks
			// give 2500.
			long time = (DateTime.Now.Ticks - _startTime) / 10000;
		}
		#endregion Timer

		#region Process
		public static bool StartProcess(string filename, bool showError = true)
		{
			return StartProcess(filename, null, showError);
		}

		/// <summary>
		/// Returns true when Process.Start does not throw. When it does throw, the exception is
		/// reported through Oops with OOPS_SHOW unless showError is false, and false is returned.
		/// </summary>
		public static bool StartProcess(string filename, string arguments, bool showError = true)
		{
			bool success = false;
			ProcessStartInfo procInfo = new ProcessStartInfo();
			procInfo.FileName = filename;
			procInfo.Arguments = arguments;

			try
			{
				Process.Start(procInfo);
				success = true;
			}
			catch (Exception e)
			{
				if (showError)
				{
					GH.Oops(GH.OOPS_COMP_RF, "GH", "StartProcess", "Process.Start threw an exception", e, GH.OOPS_SHOW);
				}
			}

			return success;
		}
		#endregion Process
	}
}
