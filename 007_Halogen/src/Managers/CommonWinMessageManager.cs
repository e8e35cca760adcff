/*
 * Opens WinForms open and save file dialogs in answer to messages on the common-window messenger
 * and hands the chosen path back to the sender. The constructor registers one handler per message
 * name. Each handler maps its message to a FILEOP_TYPE, which openDialog or saveAsDialog passes to
 * setupDialog for the title and filter. After OK, the last config or label location in user
 * preferences is updated before the payload callback runs. Any exception becomes a FileOpenFailed
 * or FileSaveFailed message on the prompt messenger.
 */
using System;
using System.Windows;
using System.IO;
using System.Windows.Forms;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.View.Windows;
using Elsalix.VelveTia.Utilities;
using ViewModelLocator = Elsalix.Rooster.ViewModel.VMLocator;

namespace Elsalix.Rooster.View.Managers
{
	public class CommonWinMessageManager
	{
		private enum FILEOP_TYPE
		{
			HAL_OpenConfig = 1,
			HAL_LoadConfig,
			HAL_SaveConfigAs,
			HAL_BackupConfig,
			Label_SavePDFAs
		}

		// ----------------------------
		#region Construction

		public CommonWinMessageManager()
		{
			// Register Messages
			ViewModelLocator.MainStatic.CommonWinMessenger.Register<MessagingPayload>(this, "Open Configuration Window", commonDialogOpen_Config);
			ViewModelLocator.MainStatic.CommonWinMessenger.Register<MessagingPayload>(this, "Load Configuration Window", commonDialogLoad_Config);
			ViewModelLocator.MainStatic.CommonWinMessenger.Register<MessagingPayload>(this, "Save Configuration As Window", commonDialogSaveAs_Config);
			ViewModelLocator.MainStatic.CommonWinMessenger.Register<MessagingPayload>(this, "Backup Configuration Window", commonDialogBackup_Config);
			ViewModelLocator.MainStatic.CommonWinMessenger.Register<MessagingPayload>(this, "Browse For File Window", commonDialogBrowse);
			ViewModelLocator.MainStatic.CommonWinMessenger.Register<MessagingPayload>(this, "Open Device Label Window", commonDialogSaveAs_Label);
		}

		#endregion Construction
		// ----------------------------
		#region Misc Private Helper Methods

		private void commonDialogOpen_Config(MessagingPayload payload)
		{
			openDialog(payload, FILEOP_TYPE.HAL_OpenConfig);
		}

		/// <summary>
		/// Open and load differ only in the title key that setupDialog picks for their FILEOP_TYPE.
		/// </summary>
		private void commonDialogLoad_Config(MessagingPayload payload)
		{
			openDialog(payload, FILEOP_TYPE.HAL_LoadConfig);
		}

		private void commonDialogSaveAs_Config(MessagingPayload payload)
		{
			saveAsDialog(payload, FILEOP_TYPE.HAL_SaveConfigAs);
		}

		private void commonDialogBackup_Config(MessagingPayload payload)
		{
			saveAsDialog(payload, FILEOP_TYPE.HAL_BackupConfig);
		}

		private void commonDialogBrowse(MessagingPayload payload)
		{
		}

		private void commonDialogSaveAs_Label(MessagingPayload payload)
		{
			saveAsDialog(payload, FILEOP_TYPE.Label_SavePDFAs);
		}

		// ------------------------------
		private void openDialog(MessagingPayload payload, FILEOP_TYPE fileOpType)
		{
			OpenFileDialog dialog = new OpenFileDialog();

			setupDialog(dialog, fileOpType);

			try
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					// The directory is saved before the callback runs, so it is kept even if the
					// callback throws. A null callback means the choice only updates this
					// preference.
					ViewModelLocator.UserPrefsStatic.LastConfigFileDirectory = Path.GetDirectoryName(dialog.FileName);
					
					if (payload.Callback != null)
					{
						payload.Callback.Invoke(dialog.FileName);
					}
				}
			}
			catch (Exception ex)
			{
				// The catch covers both the dialog and the callback, and the failure payload
				// carries the dialog's current file name together with the exception.
				MessagingPayload failPayload = new MessagingPayload();
				failPayload.Parameter = dialog.FileName;
				failPayload.Exception = ex;
				ViewModelLocator.MainStatic.PromptWinMessenger.Send(failPayload, "FileOpenFailed");
			}
		}

		private void saveAsDialog(MessagingPayload payload, FILEOP_TYPE fileOpType)
		{
			// A non-string or empty Parameter falls back to the last config directory for config
			// saves and to the last label preference for label saves.
			string userData = payload.Parameter as string;
			if (string.IsNullOrEmpty(userData))
			{
				if ((fileOpType == FILEOP_TYPE.HAL_SaveConfigAs) || (fileOpType == FILEOP_TYPE.HAL_BackupConfig))
				{
					userData = ViewModelLocator.UserPrefsStatic.LastConfigFileDirectory;
				}
				else
				{
					userData = ViewModelLocator.UserPrefsStatic.LastLabelFileDirectory;
				}
			}

			string fileStr = string.Empty;
			string pathStr = string.Empty;

			SaveFileDialog dialog = new SaveFileDialog();
			setupDialog(dialog, fileOpType);

			if (string.IsNullOrEmpty(userData) == false)
			{
				// The value is split into a name and a folder: for C:\Labels\tag.pdf the dialog
				// opens in C:\Labels with tag.pdf filled in.
				fileStr = Path.GetFileName(userData);
				pathStr = Path.GetDirectoryName(userData);
			}

			if (string.IsNullOrEmpty(fileStr) == false)
			{
				dialog.FileName = fileStr;
			}

			// When the value has no folder, the initial directory comes from the same preference
			// used for the fallback above.
			if (string.IsNullOrEmpty(pathStr) == false)
			{
				dialog.InitialDirectory = pathStr;
			}
			else if ((fileOpType == FILEOP_TYPE.HAL_SaveConfigAs) || (fileOpType == FILEOP_TYPE.HAL_BackupConfig))
			{
				dialog.InitialDirectory = ViewModelLocator.UserPrefsStatic.LastConfigFileDirectory;
			}
			else
			{
				dialog.InitialDirectory = ViewModelLocator.UserPrefsStatic.LastLabelFileDirectory;
			}

			try
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					if ((fileOpType == FILEOP_TYPE.HAL_SaveConfigAs) || (fileOpType == FILEOP_TYPE.HAL_BackupConfig))
					{
						ViewModelLocator.UserPrefsStatic.LastConfigFileDirectory = Path.GetDirectoryName(dialog.FileName);
					}
					else
					{
						// Unlike the config branch, this stores the full chosen path, so the next
						// label save given no Parameter prefills that file name in its folder.
						ViewModelLocator.UserPrefsStatic.LastLabelFileDirectory = dialog.FileName;
					}

					if (payload.Callback != null)
					{
						payload.Callback.Invoke(dialog.FileName);
					}
				}
			}
			catch (Exception ex)
			{
				MessagingPayload failPayload = new MessagingPayload();
				failPayload.Parameter = dialog.FileName;
				failPayload.Exception = ex;
				ViewModelLocator.MainStatic.PromptWinMessenger.Send(failPayload, "FileSaveFailed");
			}
		}

		/// <summary>
		/// Open and load set their initial directory here, while the save types leave it to
		/// saveAsDialog, which sets it after this call. A type with no case keeps the dialog's
		/// defaults.
		/// </summary>
		private void setupDialog(FileDialog dialog, FILEOP_TYPE fileOpType)
		{
			switch (fileOpType)
			{
				case FILEOP_TYPE.HAL_OpenConfig:
					{
						dialog.Title = SH.Get("String.CommonDialog_Open_Title");
						dialog.InitialDirectory = ViewModelLocator.UserPrefsStatic.LastConfigFileDirectory;
						setConfigFilter(dialog);
						break;
					}

				case FILEOP_TYPE.HAL_LoadConfig:
					{
						dialog.Title = SH.Get("String.CommonDialog_Load_Title");
						dialog.InitialDirectory = ViewModelLocator.UserPrefsStatic.LastConfigFileDirectory;
						setConfigFilter(dialog);
						break;
					}

				case FILEOP_TYPE.HAL_SaveConfigAs:
					{
						dialog.Title = SH.Get("String.CommonDialog_SaveAs_Title");
						setConfigFilter(dialog);
						break;
					}

				case FILEOP_TYPE.HAL_BackupConfig:
					{
						dialog.Title = SH.Get("String.CommonDialog_Backup_Title");
						setConfigFilter(dialog);
						break;
					}

				case FILEOP_TYPE.Label_SavePDFAs:
					{
						dialog.Title = SH.Get("String.HWPropWin.GenerateLabels.OpenPrompt");
						dialog.CheckFileExists = false;
						setLabelFilter(dialog);
						break;
					}
			}
		}

		private void setConfigFilter(FileDialog dialog)
		{
			string extStr = SH.Get("String.App_ConfigExtPrompt");
			string ext = SH.Get("String.App_ConfigExt");
			// For a prompt P and extension e this yields the filter P (*.e)|*.e, a single entry
			// whose pattern follows the pipe, and a DefaultExt of *.e.
			dialog.Filter = extStr + " (*." + ext + ")|*." + ext;
			dialog.DefaultExt = "*." + ext;
		}

		private void setLabelFilter(FileDialog dialog)
		{
			string extStr = SH.Get("String.HWPropWin.GenerateLabels.ExtPrompt");
			string ext = SH.Get("String.HWPropWin.GenerateLabels.Ext");
			dialog.Filter = extStr + " (*." + ext + ")|*." + ext;
			dialog.DefaultExt = "*." + ext;
		}

		#endregion Misc Private Helper Methods
	}
}
