/*
 * Drives a dialog that writes a device-label PDF to a chosen path in a chosen label color.
 * NameAndLocation holds the raw text. Each change is normalized by addPathAndExtension, which
 * fills a missing directory from the last label path and appends the extension. checkEnableStates
 * then sets the flags behind the Create and View commands. Browsing, overwrite confirmation,
 * missing-reader notices and failures go through the main messengers. Creating a file stores the
 * path and color into the user preferences that the constructor reads back next time.
 */
#region StandardUsings
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia.MVVM;
using System.IO;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.BridaNix.Prompts;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Enums;
#endregion //StandardUsings

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    public class GenerateLabelsWindow_VM : BaseProperty_VM
    {
    #region Construction

        /// <summary>
        /// Assigning NameAndLocation here runs the enable-state check, so both commands reflect the
        /// remembered path as soon as the window opens.
        /// </summary>
        public GenerateLabelsWindow_VM()
            : base(WINDOW_OWNER.HARDWARE)
        {
            //Pop up the user's last color
            this.LabelColor = VMLocator.UserPrefsStatic.LastLabelColor;

            //Pop up the user's last name and location
            this.NameAndLocation = VMLocator.UserPrefsStatic.LastLabelFileDirectory;

            this.HelpTopicID = 1282;
        }

        #endregion //Construction

    #region Data

        /// <summary>
        /// Stored without a dot; addPathAndExtension adds the dot itself when comparing and
        /// appending.
        /// </summary>
        private string _labelsExtenstion = "pdf";
        private int _maxPathLength = 250;

        #endregion //Data

    #region Properties

        /// <summary>
        /// No change notification is raised for these. The commands read them through canCreate and
        /// canView.
        /// </summary>
        public bool IsCreateEnabled { get; private set; }
        public bool IsViewEnabled { get; private set; }

        private string _nameAndLocation = string.Empty;
        public string NameAndLocation
        {
            get
            {
                return _nameAndLocation;
            }
            set
            {
                if (value != _nameAndLocation)
                {
                    _nameAndLocation = value;

                    // Checks the normalized path rather than the raw text. For example, a bare
                    // "rack1" is judged as the last directory combined with "rack1.pdf".
                    this.checkEnableStates(this.addPathAndExtension(_nameAndLocation));

                    base.RaisePropertyChanged("NameAndLocation");
                }
            }
        }

        private LABEL_COLOR _labelColor;
        public LABEL_COLOR LabelColor
        {
            get
            {
                return _labelColor;
            }
            set
            {
                if (value != _labelColor)
                {
                    _labelColor = value;
                    base.RaisePropertyChanged("LabelColor");
                }
            }
        }

        #endregion //Properties

    #region Commands

        #region Browse Command

        RelayCommand _browseCommand;
        /// <summary>
        /// Returns a command that calls the system file dialog to file name and location from the user
        /// </summary>
        public ICommand Browse
        {
            get
            {
                if (_browseCommand == null)
                {
                    _browseCommand = new RelayCommand
                    (
                        this.doBrowse,
                        this.canBrowse
                    );
                }

                return _browseCommand;
            }
        }
        private void doBrowse()
        {
            this.browseForLabelFile();
        }

        private bool canBrowse()
        {
            return true;
        }
        #endregion

        #region Create Command
        RelayCommand _createCommand;
        public ICommand Create
        {
            get
            {
                if (_createCommand == null)
                {
                    _createCommand = new RelayCommand
                    (
                        this.doCreate,
                        this.canCreate
                    );
                }

                return _createCommand;
            }
        }
        private void doCreate()
        {
            this.createLabelFile();
        }
        private bool canCreate()
        {
            return this.IsCreateEnabled;
        }
        #endregion //Create Command

        #region View Command
        RelayCommand _viewCommand;
        public ICommand View
        {
            get
            {
                if (_viewCommand == null)
                {
                    _viewCommand = new RelayCommand
                    (
                        this.doView,
                        this.canView
                    );
                }

                return _viewCommand;
            }
        }
        private void doView()
        {
            this.viewExistingLabelFile();
        }
        private bool canView()
        {
            return this.IsViewEnabled;
        }
        #endregion //View Command

        #endregion //Commands

    #region Logic

        private void checkEnableStates(string fileNameAndLocation)
        {
            // The same path is checked twice, differing only in the last flag. Create needs OK
            // with false, and View needs OK with true.
            PATH_CHECK_RESULT quickCheckRes = fileNameAndLocation.IsValidFilePath(_maxPathLength, _labelsExtenstion, false);
            this.IsCreateEnabled = quickCheckRes == PATH_CHECK_RESULT.OK;

            quickCheckRes = fileNameAndLocation.IsValidFilePath(_maxPathLength, _labelsExtenstion, true);
            this.IsViewEnabled = quickCheckRes == PATH_CHECK_RESULT.OK;
        }

        private string addPathAndExtension(string fileNameAndLocation)
        {
            // Starts as the raw input, so if any Path call below throws, the catch returns the
            // input unchanged.
            string filePathName = fileNameAndLocation;
        
            try
            {
                string lastLabelFileDirectory = Path.GetDirectoryName(fileNameAndLocation);
                string fileName = Path.GetFileName(fileNameAndLocation);
                string labelFileExt = Path.GetExtension(fileNameAndLocation);

                // The directory is empty when only a file name was typed, so the directory of the
                // last saved label file from the preferences is used.
                if (string.IsNullOrEmpty(lastLabelFileDirectory))
                {
                    lastLabelFileDirectory = Path.GetDirectoryName(VMLocator.UserPrefsStatic.LastLabelFileDirectory);
                }

                // string.Compare is case-sensitive here. "C:\Labels\rack1" becomes
                // "C:\Labels\rack1.pdf", while "rack1.PDF" becomes "rack1.PDF.pdf". An empty file
                // name gets no extension.
                if (!string.IsNullOrEmpty(fileName) &&
                    string.Compare(labelFileExt, ("." + this._labelsExtenstion)) != 0)
                {
                    fileName = fileName + "." + this._labelsExtenstion;
                }

                // If the fallback directory is also null, Path.Combine throws and the raw input is
                // returned.
                filePathName = Path.Combine(lastLabelFileDirectory, fileName);
            }
            catch { }
        
            return filePathName;
        }
        private void browseForLabelFile()
        {
            // The dialog starts from the normalized path. The callback writes the choice through
            // the NameAndLocation setter, so the enable states are recomputed.
            MessagingPayload payload = new MessagingPayload
            {
                Parameter = addPathAndExtension(this.NameAndLocation),
                Callback = obj =>
                {
                    this.NameAndLocation = obj as String;
                }
            };

            VMLocator.MainStatic.CommonWinMessenger.Send(payload, "Open Device Label Window");
        }

        private void createLabelFile()
        {
            string pdfFileNameAndLocation = addPathAndExtension(this.NameAndLocation);
            
            //Warn user if we are overwriting a file
            bool bSaveFile = true;
            if (File.Exists(pdfFileNameAndLocation))
            {
                MessagingPayload mPayload = new MessagingPayload();
                mPayload.Parameter = Path.GetFileName(pdfFileNameAndLocation);
                // Any answer other than YES_OR_USERYES clears bSaveFile. That flag is read right
                // after Send, so a refusal only blocks the save if the callback has run by then.
                mPayload.Callback = obj =>
                {
                    PROMPT_RESULT res = (PROMPT_RESULT)obj;
                    if (res != PROMPT_RESULT.YES_OR_USERYES)
                    {
                        bSaveFile = false;
                    }
                };

                VMLocator.MainStatic.PromptWinMessenger.Send
                (
                    mPayload,
                    "OverwriteDeviceLabelFile"
                );
            }

            if(bSaveFile)
            {
                try
                {
                    DeviceLabelGenerator deviceLabelGenerator = new DeviceLabelGenerator(this.LabelColor);
                    deviceLabelGenerator.Create(pdfFileNameAndLocation);

                    // Re-checks the written path so the View flag reflects the file that now
                    // exists.
                    this.checkEnableStates(pdfFileNameAndLocation);
                }
                catch (Exception ex)
                {
                    MessagingPayload mPayload = new MessagingPayload
                    {
                        Exception = ex
                    };

                    VMLocator.MainStatic.PromptWinMessenger.Send
                    (
                        mPayload,
                        "CreateDeviceLabelsFailed"
                    );
                }
            }

            // Stores the full normalized file path, whose directory part later serves as the
            // fallback in addPathAndExtension. This runs even when overwrite was declined or
            // creation failed.
            VMLocator.UserPrefsStatic.LastLabelFileDirectory = pdfFileNameAndLocation;
            VMLocator.UserPrefsStatic.LastLabelColor = this.LabelColor;
        }

        private void viewExistingLabelFile()
        {
            try
            {
                // If a reader is registered but the file is missing, nothing happens and no
                // message is shown.
                if (PH.IsExtensionRegisterd(_labelsExtenstion))
                {
                    string pdfFileNameAndLocation = addPathAndExtension(this.NameAndLocation);
                    if (File.Exists(pdfFileNameAndLocation))
                    {
                        //show the pdf file
                        GH.StartProcess(pdfFileNameAndLocation, true);
                    }
                }
                else
                {
                    // The missing-reader prompt is sent with a null payload.
                    MessagingPayload mPayload = null;
                    VMLocator.MainStatic.PromptWinMessenger.Send
                    (
                        mPayload,
                        "NoPDFReaderInsalled"
                    );
                }
            }
            catch (Exception ex)
            {
                // Any exception from the reader check, the path handling or starting the process
                // is reported as FileSaveFailed.
                MessagingPayload mPayload = new MessagingPayload
                {
                    Exception = ex
                };

                VMLocator.MainStatic.PromptWinMessenger.Send
                (
                    mPayload,
                    "FileSaveFailed"
                );
            }
        }

    #endregion //Logic
    }
}
