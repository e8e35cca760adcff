using System;
using System.IO;
using System.Windows;

using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel
{
	/// <summary>
	/// Exposes the user preferences that are persisted between sessions
	/// </summary>
	public class UserPreferences_VM : ViewModelBase
	{
		//-------------------------
		// Public Methods
		//-------------------------

		#region Ctor

		public UserPreferences_VM()
		{
		}
		#endregion // Ctor

		#region Save
		
		/// <summary>
		/// Every property in this class reads and writes UserPrefs.Default directly, and there is
		/// no per-instance state. Two instances of this view model therefore always see the same
		/// values, and a set through one is visible through the other at once.
		/// </summary>
		public void Save()
		{
			// The setters only change the values held by UserPrefs.Default. Nothing in this class
			// writes them out except this call, so changes made after the last Save are not
			// written by this class.
			Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.Save();
		}
		#endregion // Save
		
		#region MainWindowState

		/// <summary>
		/// Gets/sets the size/state of the MainWindow windows to be persisted between each session
		/// </summary>
		public WindowState MainWindowState
		{
			// WindowState values are passed through without checks. None of the window state or
			// bounds setters raise PropertyChanged, so bindings are not refreshed when these
			// values change.
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.MainWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.MainWindowState = value; }
		}
		#endregion // MainWindowState

		#region MainWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the MainWindow windows to be persisted between each session
		/// </summary>
		public Rect MainWindowBounds
		{
			// Rect is a struct, so the getter returns a copy. Changing X, Y, Width or Height on
			// the returned value does not change the stored bounds; the whole Rect must be
			// assigned back through the setter. No check is made that the bounds are non-empty or
			// on screen.
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.MainWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.MainWindowBounds = value; }
		}
		#endregion // MainWindowBounds

		#region OnlineHelpWindowState

		/// <summary>
		/// Gets/sets the size/state of the Help windows to be persisted between each session
		/// </summary>
		public WindowState OnlineHelpWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.OnlineHelpWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.OnlineHelpWindowState = value; }
		}
		#endregion // OnlineHelpWindowState

		#region OnlineHelpWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the Help windows to be persisted between each session
		/// </summary>
		public Rect OnlineHelpWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.OnlineHelpWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.OnlineHelpWindowBounds = value; }
		}
		#endregion // OnlineHelpWindowBounds

		#region ConnectWindowState

		/// <summary>
		/// Gets/sets the size/state of the Connect window to be persisted between each session
		/// </summary>
		public WindowState ConnectWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ConnectWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ConnectWindowState = value; }
		}
		#endregion // ConnectWindowState

		#region ConnectWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the Connect windows to be persisted between each session
		/// </summary>
		public Rect ConnectWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ConnectWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ConnectWindowBounds = value; }
		}
		#endregion // ConnectWindowBounds

		#region AllPresetsWindowState

		/// <summary>
		/// Gets/sets the size/state of the AllPresets window to be persisted between each session
		/// </summary>
		public WindowState AllPresetsWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.AllPresetsWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.AllPresetsWindowState = value; }
		}
		#endregion // AllPresetsWindowState

		#region AllPresetsWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the AllPresets windows to be persisted between each session
		/// </summary>
		public Rect AllPresetsWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.AllPresetsWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.AllPresetsWindowBounds = value; }
		}
		#endregion // AllPresetsWindowBounds

		#region PresetWindowState

		/// <summary>
		/// Gets/sets the size/state of the Preset window to be persisted between each session
		/// </summary>
		public WindowState PresetWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PresetWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PresetWindowState = value; }
		}
		#endregion // PresetWindowState

		#region PresetWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the Preset windows to be persisted between each session
		/// </summary>
		public Rect PresetWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PresetWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PresetWindowBounds = value; }
		}
		#endregion // PresetWindowBounds

		#region PresetRefWindowState

		/// <summary>
		/// Gets/sets the size/state of the PresetRef window to be persisted between each session
		/// </summary>
		public WindowState PresetRefWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PresetRefWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PresetRefWindowState = value; }
		}
		#endregion // PresetRefWindowState

		#region PresetRefWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the PresetRef windows to be persisted between each session
		/// </summary>
		public Rect PresetRefWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PresetRefWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PresetRefWindowBounds = value; }
		}
		#endregion // PresetRefWindowBounds

		#region AllLinksWindowState

		/// <summary>
		/// Gets/sets the size/state of the AllLinks window to be persisted between each session
		/// </summary>
		public WindowState AllLinksWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.AllLinksWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.AllLinksWindowState = value; }
		}
		#endregion // AllLinksWindowState

		#region AllLinksWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the AllLinks windows to be persisted between each session
		/// </summary>
		public Rect AllLinksWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.AllLinksWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.AllLinksWindowBounds = value; }
		}
		#endregion // AllLinksWindowBounds

		#region LinkRefWindowState

		/// <summary>
		/// Gets/sets the size/state of the LinkRef window to be persisted between each session
		/// </summary>
		public WindowState LinkRefWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkRefWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkRefWindowState = value; }
		}
		#endregion // LinkRefWindowState

		#region LinkRefWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the LinkRef windows to be persisted between each session
		/// </summary>
		public Rect LinkRefWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkRefWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkRefWindowBounds = value; }
		}
		#endregion // LinkRefWindowBounds

		#region LinkLevelWindowState

		/// <summary>
		/// Gets/sets the size/state of the LinkLevel window to be persisted between each session
		/// </summary>
		public WindowState LinkLevelWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkLevelWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkLevelWindowState = value; }
		}
		#endregion // LinkLevelWindowState

		#region LinkLevelWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the LinkLevel windows to be persisted between each session
		/// </summary>
		public Rect LinkLevelWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkLevelWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkLevelWindowBounds = value; }
		}
		#endregion // LinkLevelWindowBounds

		#region LinkBooleanWindowState

		/// <summary>
		/// Gets/sets the size/state of the LinkBoolean window to be persisted between each session
		/// </summary>
		public WindowState LinkBooleanWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkBooleanWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkBooleanWindowState = value; }
		}
		#endregion // LinkBooleanWindowState

		#region LinkBooleanWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the LinkBoolean windows to be persisted between each session
		/// </summary>
		public Rect LinkBooleanWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkBooleanWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkBooleanWindowBounds = value; }
		}
		#endregion // LinkBooleanWindowBounds

		#region LinkCommandWindowState

		/// <summary>
		/// Gets/sets the size/state of the LinkCommand window to be persisted between each session
		/// </summary>
		public WindowState LinkCommandWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkCommandWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkCommandWindowState = value; }
		}
		#endregion // LinkCommandWindowState

		#region LinkCommandWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the LinkCommand windows to be persisted between each session
		/// </summary>
		public Rect LinkCommandWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkCommandWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkCommandWindowBounds = value; }
		}
		#endregion // LinkCommandWindowBounds

		#region LinkSelectWindowState

		/// <summary>
		/// Gets/sets the size/state of the LinkSelect window to be persisted between each session
		/// </summary>
		public WindowState LinkSelectWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkSelectWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkSelectWindowState = value; }
		}
		#endregion // LinkSelectWindowState

		#region LinkSelectWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the LinkSelect windows to be persisted between each session
		/// </summary>
		public Rect LinkSelectWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkSelectWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LinkSelectWindowBounds = value; }
		}
		#endregion // LinkSelectWindowBounds

		#region PagingManagerWindowState

		/// <summary>
		/// Gets/sets the size/state of the PagingManager window to be persisted between each session
		/// </summary>
		public WindowState PagingManagerWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PagingManagerWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PagingManagerWindowState = value; }
		}
		#endregion // PagingManagerWindowState

		#region PagingManagerWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the PagingManager windows to be persisted between each session
		/// </summary>
		public Rect PagingManagerWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PagingManagerWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PagingManagerWindowBounds = value; }
		}
		#endregion // PagingManagerWindowBounds

		#region RoomCombineWindowState

		/// <summary>
		/// Gets/sets the size/state of the RoomCombine window to be persisted between each session
		/// </summary>
		public WindowState RoomCombineWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.RoomCombineWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.RoomCombineWindowState = value; }
		}
		#endregion // RoomCombineWindowState

		#region RoomCombineWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the RoomCombine windows to be persisted between each session
		/// </summary>
		public Rect RoomCombineWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.RoomCombineWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.RoomCombineWindowBounds = value; }
		}
		#endregion // RoomCombineWindowBounds

		#region ConfigNotesWindowState

		/// <summary>
		/// Gets/sets the size/state of the ConfigNotes window to be persisted between each session
		/// </summary>
		public WindowState ConfigNotesWindowState
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ConfigNotesWindowState; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ConfigNotesWindowState = value; }
		}
		#endregion // ConfigNotesWindowState

		#region ConfigNotesWindowBounds

		/// <summary>
		/// Gets/sets the size/state of the ConfigNotes windows to be persisted between each session
		/// </summary>
		public Rect ConfigNotesWindowBounds
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ConfigNotesWindowBounds; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ConfigNotesWindowBounds = value; }
		}
		#endregion // ConfigNotesWindowBounds



		#region PaletteWidth

		/// <summary>
		/// Gets/sets the width of the Palette
		/// </summary>
		public double PaletteWidth
		{
			// The width is stored as given. Zero, negative or NaN values are not rejected here and
			// are not raised as changes.
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PaletteWidth; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PaletteWidth = value; }
		}
		#endregion // PaletteWidth

		#region BirdsEyeHeight

		/// <summary>
		/// Gets/sets the height of the BirdsEye panel
		/// </summary>
		public double BirdsEyeHeight
		{
			// The height is stored as given with no range check, the same as PaletteWidth.
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.BirdsEyeHeight; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.BirdsEyeHeight = value; }
		}
		#endregion // BirdsEyeHeight

		#region SearchForIPTimeout

		/// <summary>
		/// Gets/sets the how long to wait when searching for associated IP address
		/// </summary>
		public uint SearchForIPTimeout
		{
			// The value is an unsigned integer, so it can never be negative. Zero is accepted and
			// passed on unchanged, and the unit is set wherever the value is read.
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.SearchForIPTimeout; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.SearchForIPTimeout = value; }
		}
		#endregion // SearchForIPTimeout

		#region LastConfigFileDirectory

		/// <summary>
		/// Gets/sets the last config file directory used and provides a default if
		/// it gets accessed before actually being set.
		/// </summary>
		public string LastConfigFileDirectory
		{
			get
			{
				// The default below is never written back to UserPrefs.Default. While nothing is
				// stored, every read recomputes it and repeats the directory check.
				String lastPath = Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LastConfigFileDirectory;

				// If nothing has been set, use the My Documents folder
				if (String.IsNullOrEmpty(lastPath))
				{
					// Get the final file path
					lastPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Halogen Configs");

					// Create the directory if it doesn't exist
					if (!Directory.Exists(lastPath))
					{
						// A read can create a folder on disk, and it throws if
						// Directory.CreateDirectory fails, for example on a permission or IO
						// error. Callers that only want the value should be ready for that.
						Directory.CreateDirectory(lastPath);
					}
				}

				// Only null or empty counts as unset. A stored whitespace or stale path is
				// returned as it is, without checking that it exists.
				return lastPath;
			}
			// Assigning null or an empty string makes the getter fall back to the Halogen Configs
			// default again.
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LastConfigFileDirectory = value; }
		}
		#endregion // LastConfigFileDirectory

		#region LastLabelFileDirectory

		/// <summary>
		/// Gets/sets the last label file directory used and provides a default if
		/// it gets accessed before actually being set.
		/// </summary>
		public string LastLabelFileDirectory
		{
			get
			{
				String lastFile = Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LastLabelFileDirectory;

				// If nothing is stored for this user, use a default file in the My Documents folder
				if (String.IsNullOrEmpty(lastFile))
				{
					// Get the base directory
					lastFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Halogen Labels");

					// Append the directory separating character
					lastFile += Path.DirectorySeparatorChar;

					// Create the directory if it doesn't exist
					if (!Directory.Exists(lastFile))
					{
						// This runs before the file name is appended, so the path passed to
						// CreateDirectory is only the folder. Swapping the order would create a
						// folder named DeviceLabels.pdf. The trailing separator added above does
						// not change which folder is created.
						Directory.CreateDirectory(lastFile);
					}

					// Append the file name
					lastFile += "DeviceLabels";
					// The name and extension are joined here, giving DeviceLabels.pdf. This
					// default is recomputed on every read and not stored, the same as
					// LastConfigFileDirectory.
					lastFile += ".";
					lastFile += "pdf";
				}

				// Like the config getter, this read can create a folder and can throw if that
				// fails.
				return lastFile;
			}
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LastLabelFileDirectory = value; }
		}
		#endregion // LastLabelFileDirectory

		#region LastLabelColor

		/// <summary>
		/// Gets/sets the last label color used
		/// </summary>
		public LABEL_COLOR LastLabelColor
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LastLabelColor; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LastLabelColor = value; }
		}
		#endregion // LastLabelColor

		#region RecentConfigurations

		/// <summary>
		/// Gets/sets the list of configuration files opened most recently
		/// </summary>
		public String RecentConfigs
		{
			// The list is held as one string. This class does not split, trim or limit it, so its
			// format is set entirely by the code that writes it.
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.RecentConfigs; }
			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.RecentConfigs = value; }
		}
		#endregion // RecentConfigurations

		#region LastPropertyWindowTop

		/// <summary>
		/// This is a position of the property window, stored and returned without a range check and
		/// without change notification. It is kept apart from the Rect bounds used by the other
		/// windows.
		/// </summary>
		public Double LastPropertyWindowTop
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LastPropertyWindowTop; }

			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LastPropertyWindowTop = value; }
		}
		#endregion // LastPropertyWindowTop

		#region LastPropertyWindowLeft

		/// <summary>
		/// This is paired with LastPropertyWindowTop and likewise has no range check or change
		/// notification.
		/// </summary>
		public Double LastPropertyWindowLeft
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LastPropertyWindowLeft; }

			set { Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.LastPropertyWindowLeft = value; }
		}
		#endregion // LastPropertyWindowLeft


		#region PromptForBackups

		/// <summary>
		/// Gets/sets the setting for whether or not to prompt the user about saving backups
		/// when closing the application.  Notifies when being changed.
		/// </summary>
		public bool PromptForBackups
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PromptForBackups; }
			set
			{
				// The store is written before the event is raised, so handlers reading
				// PromptForBackups see the new value. PropertyChanged is raised even when the
				// value is unchanged.
				Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.PromptForBackups = value;
				// The name passed here must match the property name exactly, or bound views will
				// not update.
				RaisePropertyChanged("PromptForBackups");
			}
		}
		#endregion // PromptForBackups

		#region CheckForUpdates

		/// <summary>
		/// Gets/sets the setting for whether or not to check for updates.
		/// Notifies when being changed.
		/// </summary>
		public bool CheckForUpdates
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.CheckForUpdates; }
			set
			{
				// The store is written first, then PropertyChanged is raised. It is raised even if
				// the value did not change.
				Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.CheckForUpdates = value;
				RaisePropertyChanged("CheckForUpdates");
			}
		}
		#endregion // CheckForUpdates

		#region ShowBirdsEye

		/// <summary>
		/// Gets/sets the setting for whether or not to show the Bird's Eye palette
		/// Notifies when being changed.
		/// </summary>
		public bool ShowBirdsEye
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ShowBirdsEye; }
			set
			{
				// This is the same write-then-notify order as the other flags. Views bound to
				// ShowBirdsEye depend on this event to show or hide the palette.
				Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ShowBirdsEye = value;
				RaisePropertyChanged("ShowBirdsEye");
			}
		}
		#endregion // ShowBirdsEye

		#region HighlightNetworks

		/// <summary>
		/// Gets/sets the setting for whether or not to highlight the networks
		/// when hovering over a link.  Notifies when being changed.
		/// </summary>
		public bool HighlightNetworks
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.HighlightNetworks; }
			set
			{
				// The store is written before the event is raised, so handlers see the new value.
				Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.HighlightNetworks = value;
				RaisePropertyChanged("HighlightNetworks");
			}
		}
		#endregion // HighlightNetworks

		#region ShowNewUserPrompts

		/// <summary>
		/// Gets/sets the setting for whether or not it's the user's first time using
		/// the application or not.  Notifies when being changed.
		/// </summary>
		public bool ShowNewUserPrompts
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ShowNewUserPrompts; }
			set
			{
				// The store is written before the event is raised. The event is raised even if the
				// value did not change.
				Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ShowNewUserPrompts = value;
				RaisePropertyChanged("ShowNewUserPrompts");
			}
		}
		#endregion // ShowNewUserPrompts

		#region ShowDisconnectForRecompilePrompt

		/// <summary>
		/// Gets/sets the setting for whether or not to prompt the user about
		/// disconnecting before compiling has finished.  Notifies when changed.
		/// </summary>
		public bool ShowDisconnectForRecompilePrompt
		{
			get { return Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ShowDisconnectForRecompilePrompt; }
			set
			{
				// The store is written before the event is raised. None of these flag setters call
				// Save, so the change is held only in UserPrefs.Default until Save runs.
				Elsalix.Rooster.ViewModel.Properties.UserPrefs.Default.ShowDisconnectForRecompilePrompt = value;
				RaisePropertyChanged("ShowDisconnectForRecompilePrompt");
			}
		}
		#endregion // ShowDisconnectForRecompilePrompt

	}
}
