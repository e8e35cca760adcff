/*
 * Turns prompt requests that view models send over VMLocator.MainStatic.PromptWinMessenger into
 * dialogs. The constructor registers one handler per string token. Each handler reads the
 * MessagingPayload's Parameter, Callback, PayloadDescriptor or Exception and builds a descriptor
 * for PromptManager. Notices use NotifyPromptDescriptor with prompt and detail text, while
 * questions use ChoicePromptDescriptor, which also carries the payload's Callback and per-answer
 * texts. File-failure handlers grow their detail through addDescriptorDetails and then
 * addExceptionDetails, each of which either appends a paragraph after a blank line or returns the
 * text unchanged. Some handlers wrap their body in WPFThreadingHelper.InvokeIfRequired, and the
 * rest build and show the prompt directly inside the handler.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Prompts;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows;
using System.Windows.Controls.Primitives;

namespace Elsalix.Rooster.View.Managers
{
	// This class handles calls to display prompt dialogs from the view model
	// No ViewModel code should ever instantiate a PromptDescriptor

	public class PromptWinMessageManager
	{
		/// <summary>
		/// Each Register call ties one token to one handler, with this instance as the recipient. A
		/// message reaches a handler only when the sender uses the MessagingPayload type and the
		/// same token string character for character, for example "NoPDFReaderInsalled" or
		/// "IsItOkToRoolbackFirmware". Several tokens differ from their handler names, so search by
		/// token when tracing a sender. Prompts can appear only after this constructor has run,
		/// because messages sent before that find no registered recipient.
		/// </summary>
		public PromptWinMessageManager()
		{
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "Operation NYI", promptOperationNYI);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "Operation NFI", promptOperationNFI);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "SearchForIPFailed", promptSearchForIPFailed);

			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "SaveBeforeOperation", promptSaveBeforeOperation);

			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "FileOpenFailed", promptFileOpenFailed);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "FileLoadFailed", promptFileLoadFailed);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "FileSaveFailed", promptFileSaveFailed);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "FileBrowseFailed", promptFileBrowseFailed);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "FileBackupFailed", promptFileBackupFailed);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "OpenUpdateConfigAndBackup", promptOpenUpdateConfigAndBackup);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "LoadUpdateConfigAndBackup", promptLoadUpdateConfigAndBackup);

			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "OverwriteDeviceLabelFile", promptOverwriteDeviceLabelsFile);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "CreateDeviceLabelsFailed", promptCreateDeviceLabelsFailed);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "NoPDFReaderInsalled", promptNoPDFReaderInstalled);

			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "FailedToAddStaticIP", promptFailedToAddStaticIP);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "FailedToRemoveStaticIP", promptFailedToRemoveStaticIP);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "FailedToEnableDHCP", promptFailedToEnableDHCP);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "FailedToDisableDHCP", promptFailedToDisableDHCP);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "IsItOkDisableDHCP", promptOkToDisableDHCP);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "CannotDeleteStaticIP", promptCannontDeleteStaticIP);

			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "ConfigLoadFailed", promptConfigLoadFailed);

			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "DisconnectOnConnectionLost", promptDisconnectOnConnectionLost);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "DisconnectForRecompile", promptDisconnectForRecompile);

			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "HALConnectFailed", promptHALConnectFailed);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "ConfigDSPResourcesExceeded", promptDSPResourcesExceeded);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "CompileError", promptCompileError);

			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "PCOpsConnectFailed", promptPCOpsConnectFailed);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "HALCouldNotLoad", promptHALCouldNotLoad);

			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "HALRebootFailed", promptHALRebootFailed);

			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "IsItOkToUpdateFirmware", promptIsFirmwareUpdateOK);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "IsItOkToRoolbackFirmware", promptIsFirmwareRollbackOK);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "IsItOkToRebootHAL", promptIsHALRebootOK);
			VMLocator.MainStatic.PromptWinMessenger.Register<MessagingPayload>(this, "FirmwareUpdateFailed", promptFirmwareUpdateFailed);
		}

		/// <summary>
		/// When the payload carries a Parameter, the format variant of the detail is used and the
		/// Parameter is inserted into it. A null Parameter selects the fixed detail, so the format
		/// call never receives null.
		/// </summary>
		void promptOperationNYI(MessagingPayload payload)
		{
			string prompt = SH.Get("String.PromptWin.OperationNYI_Prompt");

			string promptDetail;
			if(payload.Parameter != null)
			{
				promptDetail = SH.Format(SH.Get("String.PromptWin.OperationNYI_PromptDetail_Format"), payload.Parameter);
			}
			else
			{
				promptDetail = SH.Get("String.PromptWin.OperationNYI_PromptDetail");
			}

			PromptManager.ShowPrompt(new NotifyPromptDescriptor(prompt, promptDetail));
		}

		/// <summary>
		/// Same shape as promptOperationNYI but with the NFI keys: a non-null Parameter goes into
		/// the formatted detail, otherwise the fixed detail is shown.
		/// </summary>
		void promptOperationNFI(MessagingPayload payload)
		{
			string prompt = SH.Get("String.PromptWin.OperationNFI_Prompt");

			string promptDetail;
			if(payload.Parameter != null)
			{
				promptDetail = SH.Format(SH.Get("String.PromptWin.OperationNFI_PromptDetail_Format"), payload.Parameter);
			}
			else
			{
				promptDetail = SH.Get("String.PromptWin.OperationNFI_PromptDetail");
			}

			PromptManager.ShowPrompt(new NotifyPromptDescriptor(prompt, promptDetail));
		}

		void promptSearchForIPFailed(MessagingPayload payload)
		{
			// The Parameter is formatted into the prompt itself and the detail is passed as null,
			// so this notice shows only one block of text.
			string prompt = SH.Format(SH.Get("String.PromptWin.DeviceAtIPNotFound_Prompt"), payload.Parameter);
			PromptManager.ShowPrompt(new NotifyPromptDescriptor(prompt, null));
		}

		void promptSaveBeforeOperation(MessagingPayload payload)
		{
			// Parameter must be a boxed bool; the direct cast throws for null or for any other
			// type.
			bool wasSaved = (bool)payload.Parameter;

			// Prompt, No and Cancel texts are the same in both cases; only the detail and Yes
			// texts depend on whether the document was saved before.
			ChoicePromptDescriptor descriptor = new ChoicePromptDescriptor()
			{
				Prompt = SH.Get("String.PromptWin.SaveBeforeOperation_Prompt"),
				NoDetail = SH.Get("String.PromptWin.SaveBeforeOperation_NoDetail"),
				CancelDetail = SH.Get("String.PromptWin.SaveBeforeOperation_CancelDetail"),
				Callback = payload.Callback
			};

			if(wasSaved)
			{
				descriptor.PromptDetail = SH.Get("String.PromptWin.SaveBeforeOperation_PromptDetail_Saved");
				descriptor.YesDetail = SH.Get("String.PromptWin.SaveBeforeOperation_YesDetail_Saved");
			}
			else
			{
				descriptor.PromptDetail = SH.Get("String.PromptWin.SaveBeforeOperation_PromptDetail_NeverSaved");
				descriptor.YesDetail = SH.Get("String.PromptWin.SaveBeforeOperation_YesDetail_NeverSaved");
			}

			PromptManager.ShowPrompt(descriptor);
		}

		void promptFileOpenFailed(MessagingPayload payload)
		{
			string prompt = SH.Get("String.PromptWin.FileOps_FileOpenFailed_Prompt");

			string promptDetail = string.Empty;
			// The as cast leaves filename null when the Parameter is not a string, so the detail
			// then starts empty instead of throwing.
			string filename = payload.Parameter as string;
			if(!string.IsNullOrEmpty(filename))
			{
				// For "C:\Configs\main.cfg" the format receives "main.cfg" and "C:\Configs" as its
				// two arguments.
				promptDetail = SH.Format(SH.Get("String.PromptWin.FileOps_FileOpenFailed_PromptDetail"), Path.GetFileName(filename), Path.GetDirectoryName(filename));
			}

			// Order matters: the path-check or open-result paragraph is appended first and the
			// exception message last, each after "\n\n". When the detail started empty, the final
			// text therefore begins with a blank line.
			promptDetail = addDescriptorDetails(promptDetail, payload.PayloadDescriptor);
			promptDetail = addExceptionDetails(promptDetail, payload.Exception);

			PromptManager.ShowPrompt(new NotifyPromptDescriptor(prompt, promptDetail));
		}

		/// <summary>
		/// Same steps as promptFileOpenFailed, using the load keys.
		/// </summary>
		void promptFileLoadFailed(MessagingPayload payload)
		{
			string prompt = SH.Get("String.PromptWin.FileOps_FileLoadFailed_Prompt");

			string promptDetail = string.Empty;
			string filename = payload.Parameter as string;
			if(!string.IsNullOrEmpty(filename))
			{
				promptDetail = SH.Format(SH.Get("String.PromptWin.FileOps_FileLoadFailed_PromptDetail"), Path.GetFileName(filename), Path.GetDirectoryName(filename));
			}

			promptDetail = addDescriptorDetails(promptDetail, payload.PayloadDescriptor);
			promptDetail = addExceptionDetails(promptDetail, payload.Exception);

			PromptManager.ShowPrompt(new NotifyPromptDescriptor(prompt, promptDetail));
		}

		/// <summary>
		/// Same steps as promptFileOpenFailed, using the save keys.
		/// </summary>
		void promptFileSaveFailed(MessagingPayload payload)
		{
			string prompt = SH.Get("String.PromptWin.FileOps_FileSaveFailed_Prompt");

			string promptDetail = string.Empty;
			string filename = payload.Parameter as string;
			if(!string.IsNullOrEmpty(filename))
			{
				promptDetail = SH.Format(SH.Get("String.PromptWin.FileOps_FileSaveFailed_PromptDetail"), Path.GetFileName(filename), Path.GetDirectoryName(filename));
			}

			promptDetail = addDescriptorDetails(promptDetail, payload.PayloadDescriptor);
			promptDetail = addExceptionDetails(promptDetail, payload.Exception);

			PromptManager.ShowPrompt(new NotifyPromptDescriptor(prompt, promptDetail));
		}

		void promptFileBrowseFailed(MessagingPayload payload)
		{
		}

		void promptFileBackupFailed(MessagingPayload payload)
		{
			string prompt = SH.Get("String.PromptWin.BackupFailure_Prompt");

			string promptDetail;
			// Unlike the open, load and save handlers, this uses a direct cast, so a non-string
			// Parameter throws. Null or "" selects the no-file-name detail. No descriptor or
			// exception text is appended here.
			string filename = (string)payload.Parameter;
			if(!string.IsNullOrEmpty(filename))
			{
				promptDetail = SH.Format(SH.Get("String.PromptWin.BackupFailure_PromptDetail"), Path.GetFileName(filename), Path.GetDirectoryName(filename));
			}
			else
			{
				promptDetail = SH.Get("String.PromptWin.BackupFailure_NoFileName_PromptDetail");
			}

			PromptManager.ShowPrompt(new NotifyPromptDescriptor(prompt, promptDetail));
		}

		void promptOpenUpdateConfigAndBackup(MessagingPayload payload)
		{
			// This payload always includes a version number...
			string appVerStr = VMLocator.MainStatic.ApplicationVersion.ToString();
			// Parameter must be an ElsalixVersion: the as cast yields null for anything else, and
			// ToString then throws a NullReferenceException.
			string fileVerStr = (payload.Parameter as ElsalixVersion).ToString();

			// The prompt shows the application version, and the detail receives the file's version
			// first and then the application's, in that argument order.
			ChoicePromptDescriptor descriptor = new ChoicePromptDescriptor()
			{
				Prompt = SH.Format(SH.Get("String.PromptWin.UpdateAndBackupOpen_Prompt"), appVerStr),
				PromptDetail = SH.Format(SH.Get("String.PromptWin.UpdateAndBackupOpen_PromptDetail"), fileVerStr, appVerStr),
				YesDetail = SH.Get("String.PromptWin.UpdateAndBackup_Yes_WithBackup"),
				NoDetail = SH.Get("String.PromptWin.UpdateAndBackup_Yes_NoBackup"),
				CancelDetail = SH.Get("String.PromptWin.UpdateAndBackup_Cancel"),
				Callback = payload.Callback
			};

			PromptManager.ShowPrompt(descriptor);
		}

		/// <summary>
		/// Same as promptOpenUpdateConfigAndBackup except that the prompt and detail come from the
		/// Load keys; the Yes, No and Cancel texts are shared between the two.
		/// </summary>
		void promptLoadUpdateConfigAndBackup(MessagingPayload payload)
		{
			// This payload always includes a version number...
			string appVerStr = VMLocator.MainStatic.ApplicationVersion.ToString();
			string fileVerStr = (payload.Parameter as ElsalixVersion).ToString();

			ChoicePromptDescriptor descriptor = new ChoicePromptDescriptor()
			{
				Prompt = SH.Format(SH.Get("String.PromptWin.UpdateAndBackupLoad_Prompt"), appVerStr),
				PromptDetail = SH.Format(SH.Get("String.PromptWin.UpdateAndBackupLoad_PromptDetail"), fileVerStr, appVerStr),
				YesDetail = SH.Get("String.PromptWin.UpdateAndBackup_Yes_WithBackup"),
				NoDetail = SH.Get("String.PromptWin.UpdateAndBackup_Yes_NoBackup"),
				CancelDetail = SH.Get("String.PromptWin.UpdateAndBackup_Cancel"),
				Callback = payload.Callback
			};

			PromptManager.ShowPrompt(descriptor);
		}

		void promptOverwriteDeviceLabelsFile(MessagingPayload payload)
		{
			// The Parameter is formatted into the prompt. Only the Yes and No details are set
			// here, so CancelDetail keeps whatever default ChoicePromptDescriptor gives it.
			ChoicePromptDescriptor descriptor = new ChoicePromptDescriptor()
			{
				Prompt = SH.Format(SH.Get("String.PromptWin.GenerateLabels.Overwrite_Prompt"), payload.Parameter),
				PromptDetail = SH.Get("String.PromptWin.GenerateLabels.Overwrite_PromptDetail"),
				YesDetail = SH.Get("String.PromptWin.GenerateLabels.Overwrite_YesDetail"),
				NoDetail = SH.Get("String.PromptWin.GenerateLabels.Overwrite_NoDetail"),
				Callback = payload.Callback
			};

			PromptManager.ShowPrompt(descriptor);
		}

		void promptCreateDeviceLabelsFailed(MessagingPayload payload)
		{
			NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
			{
				Prompt = SH.Get("String.PromptWin.GenerateLabels.CreationFailed_Prompt")
			};

			// The detail starts from the descriptor's default PromptDetail and gains the exception
			// message only when one is attached. addExceptionDetails also logs any exception
			// passed in, even one whose message it leaves out.
			descriptor.PromptDetail = addExceptionDetails(descriptor.PromptDetail, payload.Exception);

			PromptManager.ShowPrompt(descriptor);
		}

		void promptNoPDFReaderInstalled(MessagingPayload payload)
		{
			NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
			{
				Prompt = SH.Get("String.PromptWin.GenerateLabels.NoPDFReaderInstalled_Prompt"),
				PromptDetail = SH.Get("String.PromptWin.GenerateLabels.NoPDFReaderInstalled_PromptDetail")
			};

			// The same key supplies both DisplayName and URL, so the shown link text is the URL
			// that is set on the control.
			var link = new HyperlinkControl();
			link.DisplayName = SH.Get("String.PromptWin.GenerateLabels.NoPDFReaderInstalled_WebLink");
			link.URL = SH.Get("String.PromptWin.GenerateLabels.NoPDFReaderInstalled_WebLink");
			// The link goes into SpecialContent, the same slot that promptDisconnectForRecompile
			// uses for its check box.
			descriptor.SpecialContent = link;

			PromptManager.ShowPrompt(descriptor);
		}

		void promptFailedToAddStaticIP(MessagingPayload payload)
		{
			// The Parameter fills the detail's format; this handler and
			// promptFailedToRemoveStaticIP read nothing else from the payload.
			NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
			{
				Prompt = SH.Get("String.PromptWin.HostError.FailedToAddStaticIP_Prompt"),
				PromptDetail = SH.Format(SH.Get("String.PromptWin.HostError.FailedToAddStaticIP_PromptDetail"), payload.Parameter)
			};

			PromptManager.ShowPrompt(descriptor);
		}

		void promptFailedToRemoveStaticIP(MessagingPayload payload)
		{
			NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
			{
				Prompt = SH.Get("String.PromptWin.HostError.FailedToRemoveStaticIP_Prompt"),
				PromptDetail = SH.Format(SH.Get("String.PromptWin.HostError.FailedToRemoveStaticIP_PromptDetail"), payload.Parameter)
			};

			PromptManager.ShowPrompt(descriptor);
		}

		void promptFailedToEnableDHCP(MessagingPayload payload)
		{
			// The DHCP failure notices use fixed text only, and nothing from the payload is read.
			NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
			{
				Prompt = SH.Get("String.PromptWin.HostError.FailedToEnableDHCP_Prompt"),
				PromptDetail = SH.Get("String.PromptWin.HostError.FailedToEnableDHCP_PromptDetail")
			};

			PromptManager.ShowPrompt(descriptor);
		}

		void promptFailedToDisableDHCP(MessagingPayload payload)
		{
			NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
			{
				Prompt = SH.Get("String.PromptWin.HostError.FailedToDisableDHCP_Prompt"),
				PromptDetail = SH.Get("String.PromptWin.HostError.FailedToDisableDHCP_PromptDetail")
			};

			PromptManager.ShowPrompt(descriptor);
		}

		void promptOkToDisableDHCP(MessagingPayload payload)
		{
			// The Parameter goes into the prompt text and the detail is fixed; the result is a
			// notice built with NotifyPromptDescriptor.
			NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
			{
				Prompt = SH.Format(SH.Get("String.PromptWin.StaticIP.OkToDisableDHCP_Prompt"), payload.Parameter),
				PromptDetail = SH.Get("String.PromptWin.StaticIP.OkToDisableDHCP_PromptDetail")
			};

			PromptManager.ShowPrompt(descriptor);
		}

		void promptCannontDeleteStaticIP(MessagingPayload payload)
		{
			// The Parameter goes into the prompt text and the detail is fixed.
			NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
			{
				Prompt = SH.Format(SH.Get("String.PromptWin.StaticIP.CannotDeleteIP_Prompt"), payload.Parameter),
				PromptDetail = SH.Get("String.PromptWin.StaticIP.CannotDeleteIP_PromptDetail")
			};

			PromptManager.ShowPrompt(descriptor);
		}

		void promptConfigLoadFailed(MessagingPayload payload)
		{
			// The descriptor is both built and shown inside the InvokeIfRequired delegate, so
			// every prompt call in this handler goes through that helper.
			WPFThreadingHelper.InvokeIfRequired(() => {
				NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
				{
					Prompt = SH.Get("String.PromptWin.ConfigLoad.Failed_Prompt"),
					PromptDetail = SH.Get("String.PromptWin.ConfigLoad.Failed_PromptDetail")
				};

				PromptManager.ShowPrompt(descriptor);
			});
		}

		void promptDisconnectOnConnectionLost(MessagingPayload payload)
		{
			// Fixed prompt and detail, built and shown inside InvokeIfRequired.
			WPFThreadingHelper.InvokeIfRequired(() => {
				NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
				{
					Prompt = SH.Get("String.PromptWin.Disconnect.HALLost_Prompt"),
					PromptDetail = SH.Get("String.PromptWin.Disconnect.HALLost_PromptDetail")
				};

				PromptManager.ShowPrompt(descriptor);
			});
		}

		void promptDisconnectForRecompile(MessagingPayload payload)
		{
			// The preference is read before dispatching. When the user has turned this prompt off,
			// nothing is built or shown, and the handler returns at once.
			if(VMLocator.UserPrefsStatic.ShowDisconnectForRecompilePrompt)
			{
				WPFThreadingHelper.InvokeIfRequired(() => {
					NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
					{
						Prompt = SH.Get("String.PromptWin.Disconnect.Recompile_Prompt"),
						PromptDetail = SH.Get("String.PromptWin.Disconnect.Recompile_PromptDetail")
					};

					// The check box is the "don't show me again" control shown under the detail
					// text.
					CheckBox checkBox = new CheckBox();
					checkBox.Content = SH.Get("String.PromptWin.DontShowMeAgain");
					// The binding is two-way through InvertBoolConverter. While
					// ShowDisconnectForRecompilePrompt is true the box shows unchecked; ticking it
					// writes false back, and the check above then skips this prompt on later
					// messages.
					Binding b = new Binding()
					{
						Source = VMLocator.UserPrefsStatic,
						Path = new PropertyPath("ShowDisconnectForRecompilePrompt"),
						Mode = BindingMode.TwoWay,
						Converter = new InvertBoolConverter()
					};

					// CheckBox derives from ToggleButton, so ToggleButton.IsCheckedProperty is the
					// checked state this box displays and edits.
					BindingOperations.SetBinding(checkBox, ToggleButton.IsCheckedProperty, b);

					descriptor.SpecialContent = checkBox;

					PromptManager.ShowPrompt(descriptor);
				});
			}
		}

		void promptHALConnectFailed(MessagingPayload payload)
		{
			WPFThreadingHelper.InvokeIfRequired(() => {
				// The cast runs inside the delegate, so Parameter must be a boxed
				// CONNECT_WINDOW_STATE or the delegate throws. HAL_CONNECT picks the connect
				// texts, and every other state picks the apply texts.
				CONNECT_WINDOW_STATE promptType = (CONNECT_WINDOW_STATE)payload.Parameter;
				NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor();

				if(promptType == CONNECT_WINDOW_STATE.HAL_CONNECT)
				{
					descriptor.Prompt = SH.Get("String.PromptWin.ConnectToHAL.Failed_Prompt");
					descriptor.PromptDetail = SH.Get("String.PromptWin.ConnectToHAL.Failed_PromptDetail");
				}
				else
				{
					descriptor.Prompt = SH.Get("String.PromptWin.ApplyToHAL.Failed_Prompt");
					descriptor.PromptDetail = SH.Get("String.PromptWin.ApplyToHAL.Failed_PromptDetail");
				}
				PromptManager.ShowPrompt(descriptor);
			});
		}

		void promptDSPResourcesExceeded(MessagingPayload payload)
		{
			// Fixed prompt and detail, built and shown inside InvokeIfRequired.
			WPFThreadingHelper.InvokeIfRequired(() => {
				NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
				{
					Prompt = SH.Get("String.PromptWin.DSPResourcesExceeded_Prompt"),
					PromptDetail = SH.Get("String.PromptWin.DSPResourcesExceeded_PromptDetail"),
				};

				PromptManager.ShowPrompt(descriptor);
			});
		}

		void promptCompileError(MessagingPayload payload)
		{
			// Fixed prompt and detail, built and shown inside InvokeIfRequired.
			WPFThreadingHelper.InvokeIfRequired(() => {
				NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
				{
					Prompt = SH.Get("String.PromptWin.CompileError_Prompt"),
					PromptDetail = SH.Get("String.PromptWin.CompileError_PromptDetail"),
				};

				PromptManager.ShowPrompt(descriptor);
			});
		}

		void promptPCOpsConnectFailed(MessagingPayload payload)
		{
			WPFThreadingHelper.InvokeIfRequired(() => {
				NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
				{
					Prompt = SH.Get("String.PromptWin.ConnectToPCOps.Failed_Prompt"),
					PromptDetail = SH.Get("String.PromptWin.ConnectToPCOps.Failed_PromptDetail")
				};

				// This prompt is placed with ShowPromptUpperLeft rather than ShowPrompt. The
				// Shutdown call follows it unconditionally, so every message on this token ends
				// with the application being asked to close.
				PromptManager.ShowPromptUpperLeft(descriptor);

				// Close Rooster
				Application.Current.Shutdown();
			});
		}

		void promptHALCouldNotLoad(MessagingPayload payload)
		{
			// Fixed prompt and detail, built and shown inside InvokeIfRequired.
			WPFThreadingHelper.InvokeIfRequired(() => {
				NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
				{
					Prompt = SH.Get("String.PromptWin.HALCouldNotLoad_Prompt"),
					PromptDetail = SH.Get("String.PromptWin.HALCouldNotLoad_PromptDetail")
				};

				PromptManager.ShowPrompt(descriptor);
			});
		}

		void promptHALRebootFailed(MessagingPayload payload)
		{
			// Fixed prompt and detail, built and shown inside InvokeIfRequired.
			WPFThreadingHelper.InvokeIfRequired(() => {
				NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor()
				{
					Prompt = SH.Get("String.PromptWin.HALRebootFailed_Prompt"),
					PromptDetail = SH.Get("String.PromptWin.HALRebootFailed_PromptDetail")
				};

				PromptManager.ShowPrompt(descriptor);
			});
		}

		void promptIsFirmwareUpdateOK(MessagingPayload payload)
		{
			// Parameter must be a FirmwareUpdateData. The as cast yields null otherwise, and
			// reading data.HALName then throws. The prompt format receives HAL name, HAL version
			// and application version, in that order.
			FirmwareUpdateData data = payload.Parameter as FirmwareUpdateData;
			ChoicePromptDescriptor descriptor = new ChoicePromptDescriptor()
			{
				Prompt = SH.Format(SH.Get("String.PromptWin.IsOkToUpdateFirmware_Prompt"), data.HALName, data.HALVersion.ToString(), data.AppVersion.ToString()),
				PromptDetail = SH.Get("String.PromptWin.IsOkToUpdateFirmware_PromptDetail"),
				YesDetail = SH.Get("String.PromptWin.IsOkToUpdateFirmware_YesDetail"),
				NoDetail = SH.Get("String.PromptWin.IsOkToUpdateFirmware_NoDetail"),
				CancelDetail = SH.Get("String.PromptWin.IsOkToUpdateFirmware_CancelDetail"),
				Callback = payload.Callback
			};

			PromptManager.ShowPrompt(descriptor);
		}

		void promptIsFirmwareRollbackOK(MessagingPayload payload)
		{
			// Same as promptIsFirmwareUpdateOK with the rollback keys, including the same three
			// format arguments and the same FirmwareUpdateData precondition.
			FirmwareUpdateData data = payload.Parameter as FirmwareUpdateData;
			ChoicePromptDescriptor descriptor = new ChoicePromptDescriptor()
			{
				Prompt = SH.Format(SH.Get("String.PromptWin.IsOkToRollbackFirmware_Prompt"), data.HALName, data.HALVersion.ToString(), data.AppVersion.ToString()),
				PromptDetail = SH.Get("String.PromptWin.IsOkToRollbackFirmware_PromptDetail"),
				YesDetail = SH.Get("String.PromptWin.IsOkToRollbackFirmware_YesDetail"),
				NoDetail = SH.Get("String.PromptWin.IsOkToRollbackFirmware_NoDetail"),
				CancelDetail = SH.Get("String.PromptWin.IsOkToRollbackFirmware_CancelDetail"),
				Callback = payload.Callback
			};

			PromptManager.ShowPrompt(descriptor);
		}

		void promptIsHALRebootOK(MessagingPayload payload)
		{
			// Reuses FirmwareUpdateData but reads only HALName. No CancelDetail is set, so only
			// Yes and No texts are supplied.
			FirmwareUpdateData data = payload.Parameter as FirmwareUpdateData;
			ChoicePromptDescriptor descriptor = new ChoicePromptDescriptor()
			{
				Prompt = SH.Format(SH.Get("String.PromptWin.IsOkToRebootHAL_Prompt"), data.HALName),
				PromptDetail = SH.Get("String.PromptWin.IsOkToRebootHAL_PromptDetail"),
				YesDetail = SH.Get("String.PromptWin.IsOkToRebootHAL_YesDetail"),
				NoDetail = SH.Get("String.PromptWin.IsOkToRebootHAL_NoDetail"),
				Callback = payload.Callback
			};

			PromptManager.ShowPrompt(descriptor);
		}

		void promptFirmwareUpdateFailed(MessagingPayload payload)
		{
			WPFThreadingHelper.InvokeIfRequired(() => {
				NotifyPromptDescriptor descriptor = new NotifyPromptDescriptor();
				// Unlike the update and rollback questions, a null or wrong-typed Parameter is
				// handled here: the literal "---" is formatted into the prompt in place of a HAL
				// name.
				FirmwareUpdateData data = payload.Parameter as FirmwareUpdateData;
				if(data != null)
				{
					descriptor.Prompt = SH.Format(SH.Get("String.PromptWin.FirmwareUpdate.Failed_Prompt"), data.HALName);
				}
				else
				{
					descriptor.Prompt = SH.Format(SH.Get("String.PromptWin.FirmwareUpdate.Failed_Prompt"), "---");
				}
				descriptor.PromptDetail = SH.Get("String.PromptWin.FirmwareUpdate.Failed_PromptDetail");
				PromptManager.ShowPrompt(descriptor);
			});
		}

		/// <summary>
		/// Dispatches on the runtime type of the boxed descriptor. A PATH_CHECK_RESULT or a
		/// ConfigFileReturn adds one paragraph, while null or any other type returns promptDetail
		/// unchanged.
		/// </summary>
		string addDescriptorDetails(string promptDetail, object payloadDescriptor)
		{
			string modifiedPromptDetail = promptDetail;

			if(payloadDescriptor != null)
			{
				// The is test and cast work on the boxed enum value. Only the first matching type
				// is used, so at most one paragraph is added.
				if(payloadDescriptor is PATH_CHECK_RESULT)
				{
					modifiedPromptDetail = addFilePathCheckResult(promptDetail, (PATH_CHECK_RESULT)payloadDescriptor);
				}
				else if(payloadDescriptor is ConfigFileReturn)
				{
					modifiedPromptDetail = addFileOpenResult(promptDetail, (ConfigFileReturn)payloadDescriptor);
				}
			}

			return modifiedPromptDetail;
		}

		/// <summary>
		/// Appends one message after a blank line for each listed PATH_CHECK_RESULT value; any
		/// other value falls to default and returns the text unchanged. For example, "Could not
		/// open" with PATH_TOO_LONG becomes "Could not open", "\n\n", then the too-long message.
		/// </summary>
		string addFilePathCheckResult(string promptDetail, PATH_CHECK_RESULT pathCheckResult)
		{
			// The empty initial value is always replaced, because every case, default included,
			// assigns before break.
			string modifiedPromptDetail = string.Empty;

			switch(pathCheckResult)
			{
				case PATH_CHECK_RESULT.PATH_EMPTY:
					{
						modifiedPromptDetail = promptDetail + "\n\n" + SH.Get("String.PromptWin.FileOps_PathError_Empty");
						break;
					}
				case PATH_CHECK_RESULT.PATH_TOO_LONG:
					{
						modifiedPromptDetail = promptDetail + "\n\n" + SH.Get("String.PromptWin.FileOps_PathError_TooLong");
						break;
					}
				case PATH_CHECK_RESULT.PATH_BAD_EXTENSION:
					{
						modifiedPromptDetail = promptDetail + "\n\n" + SH.Get("String.PromptWin.FileOps_PathError_BadExtension");
						break;
					}
				case PATH_CHECK_RESULT.PATH_INVALID_CHARACTERS:
					{
						modifiedPromptDetail = promptDetail + "\n\n" + SH.Get("String.PromptWin.FileOps_PathError_InvalidChars");
						break;
					}
				case PATH_CHECK_RESULT.PATH_NOT_FOUND:
					{
						modifiedPromptDetail = promptDetail + "\n\n" + SH.Get("String.PromptWin.FileOps_PathError_NotFound");
						break;
					}
				default:
					{
						modifiedPromptDetail = promptDetail;
						break;
					}
			}

			return modifiedPromptDetail;
		}

		/// <summary>
		/// Same pattern as addFilePathCheckResult, applied to ConfigFileReturn. Each of the six
		/// listed outcomes adds its message after a blank line, and any other value leaves the text
		/// as it is.
		/// </summary>
		string addFileOpenResult(string promptDetail, ConfigFileReturn configFileReturn)
		{
			string modifiedPromptDetail = string.Empty;

			switch(configFileReturn)
			{
				case ConfigFileReturn.ConfigReturn_NotARoosterConfiguration:
					{
						modifiedPromptDetail = promptDetail + "\n\n" + SH.Get("String.PromptWin.FileOps_OpenError_NotAConfig");
						break;
					}
				case ConfigFileReturn.ConfigReturn_InvalidRoosterConfiguration:
					{
						modifiedPromptDetail = promptDetail + "\n\n" + SH.Get("String.PromptWin.FileOps_OpenError_InvalidConfig");
						break;
					}
				case ConfigFileReturn.ConfigReturn_TheCodeVersionIsNewer:
					{
						modifiedPromptDetail = promptDetail + "\n\n" + SH.Get("String.PromptWin.FileOps_OpenError_FileVersionNewer");
						break;
					}
				case ConfigFileReturn.ConfigReturn_DelayMemoryExceeded:
					{
						modifiedPromptDetail = promptDetail + "\n\n" + SH.Get("String.PromptWin.FileOps_OpenError_DelayMemExceeded");
						break;
					}
				case ConfigFileReturn.ConfigReturn_ClocksExceeded:
					{
						modifiedPromptDetail = promptDetail + "\n\n" + SH.Get("String.PromptWin.FileOps_OpenError_ClocksExceeded");
						break;
					}
				case ConfigFileReturn.ConfigReturn_ExpOutsExceeded :
					{
						modifiedPromptDetail = promptDetail + "\n\n" + SH.Get("String.PromptWin.FileOps_OpenError_ExpOutExceeded");
						break;
					}
				default:
					{
						modifiedPromptDetail = promptDetail;
						break;
					}
			}

			return modifiedPromptDetail;
		}

		/// <summary>
		/// Negates a bool so the check box can mean "don't show again" while the preference stores
		/// "show". Null or a non-bool value counts as false and converts to true.
		/// </summary>
		private class InvertBoolConverter : IValueConverter
		{
			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				return !(value is bool && (bool)value);
			}

			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				// ConvertBack applies the same negation, which is its own inverse, so the two-way
				// binding round-trips: a checked box (true) writes false, and an unchecked box
				// (false) writes true.
				return !(value is bool && (bool)value);
			}
		}

		/// <summary>
		/// Returns promptDetail with the exception message appended after a blank line, and logs
		/// the exception. In .NET, an exception created without a message reports text beginning
		/// "Exception of type". Such messages are left out of the dialog, but the exception is
		/// still logged.
		/// </summary>
		string addExceptionDetails(string promptDetail, Exception e)
		{
			// Starts from the incoming text, so a null exception, or one whose message is filtered
			// out, returns it unchanged; a null exception is also not logged.
			string modifiedPromptDetail = promptDetail;
			// Add exception information to the detail for display to the user
			if(e != null)
			{
				if(!e.Message.Contains("Exception of type"))
				{
					modifiedPromptDetail = promptDetail + "\n\n" + e.Message;
				}

				// Did a ElsalixException get passed along with other data
				if(e is ElsalixException)
				{
					// An ElsalixException is passed whole to Logger.log.
					Logger.log(e as ElsalixException);
				}
				// This will create a simple exception Logger message
				else
				{
					// Any other exception is logged with Error severity, "View" and this class and
					// method names as its source labels, an empty field, and its message.
					Logger.log(ElsalixException.Severity.Error, "View", "PromptWinMessageManager", "addExceptionDetails", "", e.Message);
				}
			}

			return modifiedPromptDetail;
		}
	}
}
