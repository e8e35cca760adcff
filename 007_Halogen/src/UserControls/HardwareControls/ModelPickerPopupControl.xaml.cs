/*
 * Drives a popup in which the user picks a device model for one hardware port. It shows details of
 * the highlighted model and whether that model matches the device detected on the port. The owner
 * first supplies the port family and path, then the detected family and model, then the configured
 * family and model. That last call selects the matching row in one of four list views and fills
 * the bound Hover properties. Moving the mouse over any list selects the row under the pointer and
 * makes it the configured model, so GetConfiguredModel returns the last row hovered. Every detail
 * refresh ends by recomputing the match banner.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class ModelPickerPopupControl : UserControl, INotifyPropertyChanged
    {
        // Constants
        private const double _hoverImageHeightNormal = 200;
        /// <summary>
        /// Used only for the PAGER1 image; every other detail fill, including the none fill, resets
        /// the height to the normal value of 200.
        /// </summary>
        private const double _hoverImageHeightLarge = 292;


        // Data
        private FAMILY_TYPE _detectedDeviceFamily;
        /// <summary>
        /// Detected values are only stored by SetDetectedFamilyAndModel and only read by
        /// updateMatchStatus. Storing them does not refresh the banner, so they should be set
        /// before the configured model is applied.
        /// </summary>
        private DEVICE_MODEL _detectedDeviceModel = DEVICE_MODEL.NONE;
        private FAMILY_TYPE _configuredDeviceFamily;
        /// <summary>
        /// Starts at NONE. Both SetConfiguredFamilyAndModel and hover selection in
        /// listviewDevices_MouseMove overwrite it, and GetConfiguredModel returns whichever wrote
        /// last.
        /// </summary>
        private DEVICE_MODEL _configuredDeviceModel = DEVICE_MODEL.NONE;
        /// <summary>
        /// The list view that currently owns the visible selection, null until a first selection is
        /// made. The mouse handler clears this list's selection when the pointer moves into a
        /// different list.
        /// </summary>
        private ListView _selectedDeviceList;

        /// <summary>
        /// Backing value for PortFamily. It also picks the placeholder image in setNoneDetailValues
        /// and drives the incompatibility test in updateMatchStatus.
        /// </summary>
        private FAMILY_TYPE _portFamily;
        private string _portPath;
        private string _hoverModel;
        private ImageSource _hoverImage;
        /// <summary>
        /// Starts at the normal height, so the first layout matches what every fill except PAGER1
        /// sets.
        /// </summary>
        private double _hoverImageHeight = _hoverImageHeightNormal;
        private string _hoverInputs;
        private string _hoverOutputs;
        private string _hoverControls;
        private string _hoverFunctionality;
        private string _hoverFormFactor;


        // Ctor
        public ModelPickerPopupControl()
        {
            // The collection is created and filled before InitializeComponent because NOModelItems
            // is a plain auto-property that raises no change notice. Bindings set up while the
            // XAML loads see only the instance present at that moment.
            NOModelItems = new ObservableCollection<NOModelItem>();
            populateModelPickerNOCollection();

            InitializeComponent();

            // Registered with handledEventsToo set to true, so the resize handler still runs when
            // the column header has already marked DragDelta as handled. The same handler serves
            // all four lists.
            _listviewRADDevices.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(ListView_Thumb_DragDelta), true);
            _listviewDRDevices.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(ListView_Thumb_DragDelta), true);
            _listviewEXPDevices.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(ListView_Thumb_DragDelta), true);
            _listviewNODevice.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(ListView_Thumb_DragDelta), true);
        }


        // Public Functions
        public void SetPortFamilyAndPath(FAMILY_TYPE portFamily, string portPath)
        {
            // Set through the property so that a changed family switches the visual state and
            // notifies bindings. Call this before SetConfiguredFamilyAndModel, because the none
            // placeholder image is chosen from the port family.
            PortFamily = portFamily;
            // The raw path is passed with a format key rather than stored as is, so PortPath holds
            // display text that can differ from the argument.
            PortPath = SH.Format(SH.Get("String.Hardware.ModelPicker.PortPath"), portPath);
        }

        /// <summary>
        /// Stores both values without touching the UI. The banner reflects them only at the next
        /// detail refresh, for example the next SetConfiguredFamilyAndModel call or hover change.
        /// </summary>
        public void SetDetectedFamilyAndModel(FAMILY_TYPE familyType, DEVICE_MODEL deviceModel)
        {
            _detectedDeviceFamily = familyType;
            _detectedDeviceModel = deviceModel;
        }

        public void SetConfiguredFamilyAndModel(FAMILY_TYPE deviceFamily, DEVICE_MODEL deviceModel)
        {
            _configuredDeviceFamily = deviceFamily;
            _configuredDeviceModel = deviceModel;

            // NONE and DEFAULT are both treated as no model: the first row of the none list is
            // selected and the details are cleared. Any other model is looked up in the list for
            // its family.
            if ((deviceModel == DEVICE_MODEL.NONE) || (deviceModel == DEVICE_MODEL.DEFAULT))
            {
                setSelectedNone();
                setNoneDetailValues();
            }
            else
            {
                // A family other than EXP, RAD or DR falls to the default case. Neither the row
                // nor the details change, and the banner is not refreshed.
                switch (_configuredDeviceFamily)
                {
                    case FAMILY_TYPE.EXP:
                        setSelectedItem(_listviewEXPDevices, _configuredDeviceModel);
                        setEXPDetailValues(_configuredDeviceModel);
                        break;

                    case FAMILY_TYPE.RAD:
                        setSelectedItem(_listviewRADDevices, _configuredDeviceModel);
                        setRADDetailValues(_configuredDeviceModel);
                        break;

                    case FAMILY_TYPE.DR:
                        setSelectedItem(_listviewDRDevices, _configuredDeviceModel);
                        setDRDetailValues(_configuredDeviceModel);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the family last stored, either by SetConfiguredFamilyAndModel or by hovering a
        /// device row.
        /// </summary>
        public FAMILY_TYPE GetConfiguredFamily()
        {
            return _configuredDeviceFamily;
        }

        public DEVICE_MODEL GetConfiguredModel()
        {
            return _configuredDeviceModel;
        }


        #region Handlers

        /// <summary>
        /// Selects the row under the pointer on mouse move rather than on click, so hovering alone
        /// changes the configured model. Each generated container is hit-tested in its own
        /// coordinates, and the loop stops at the first row that contains the pointer.
        /// </summary>
        private void listviewDevices_MouseMove(Object sender, MouseEventArgs e)
        {
            ListView listView = sender as ListView;

            if (listView != null)
            {
                for (int i = 0; i < listView.Items.Count; i++)
                {
                    // ContainerFromIndex returns null for rows whose containers have not been
                    // generated, such as rows scrolled out of view under virtualization, so those
                    // rows are skipped.
                    ListBoxItem listBoxItem = listView.ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem;
                    if (listBoxItem != null)
                    {
                        Point mousePosition = e.GetPosition(listBoxItem);

                        // Bounds are half-open: a point exactly at ActualWidth or ActualHeight
                        // falls outside this row. For a row 120 wide, X from 0 up to just under
                        // 120 counts as inside.
                        if ((mousePosition.X >= 0) && (mousePosition.Y >= 0) && (mousePosition.X < listBoxItem.ActualWidth) && (mousePosition.Y < listBoxItem.ActualHeight))
                        {
                            // Work happens only when the row changes, so moving within the same
                            // row does not re-fetch images and text on every mouse event.
                            if (listView.SelectedIndex != i)
                            {
                                listView.SelectedIndex = i;

                                // Clearing the previous list's selection keeps the highlight in
                                // one list at a time across the four lists.
                                if ((_selectedDeviceList != null) && (_selectedDeviceList != listView))
                                {
                                    _selectedDeviceList.SelectedIndex = -1;
                                }

                                // Device rows carry a HardwarePaletteDevice_VM. Any other content,
                                // such as the none row, is treated as choosing no model.
                                if (listBoxItem.Content is HardwarePaletteDevice_VM)
                                {
                                    HardwarePaletteDevice_VM pickerDevice = listBoxItem.Content as HardwarePaletteDevice_VM;

                                    _configuredDeviceModel = pickerDevice.Model;
                                    _configuredDeviceFamily = pickerDevice.Family;
                                    // A family with no case here leaves the previous row's details
                                    // in place and skips the banner refresh.
                                    switch (_configuredDeviceFamily)
                                    {
                                        case FAMILY_TYPE.EXP:
                                            setEXPDetailValues(_configuredDeviceModel);
                                            break;

                                        case FAMILY_TYPE.RAD:
                                            setRADDetailValues(_configuredDeviceModel);
                                            break;

                                        case FAMILY_TYPE.DR:
                                            setDRDetailValues(_configuredDeviceModel);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Only the model is reset here; the configured family keeps
                                    // its last value.
                                    _configuredDeviceModel = DEVICE_MODEL.NONE;
                                    setNoneDetailValues();
                                }
                            }

                            // Recorded even when the index did not change, so that the next move
                            // into another list knows which list to clear.
                            _selectedDeviceList = listView;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps any dragged GridView column at least 10 wide. If a drag shrinks a column to 4, its
        /// width is set back to 10.
        /// </summary>
        private void ListView_Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            Thumb originalThumb = e.OriginalSource as Thumb;
            // The thumb that raised the event belongs to a column header through its template, so
            // TemplatedParent yields that header. Any other thumb gives null and is ignored.
            GridViewColumnHeader viewColumnHeader = (originalThumb == null) ? null : originalThumb.TemplatedParent as GridViewColumnHeader;

            if ((viewColumnHeader != null) && (viewColumnHeader.Column.ActualWidth < 10))
            {
                viewColumnHeader.Column.Width = 10;
            }  
        }

        #endregion


        // Properties
        public ObservableCollection<NOModelItem> NOModelItems { get; set; }

        /// <summary>
        /// Changing the family moves the control, with transitions, to the visual state named after
        /// the enum value. A value with no matching state in the template leaves the visual state
        /// unchanged.
        /// </summary>
        public FAMILY_TYPE PortFamily
        {
            get { return _portFamily; }
            set
            {
                // Each setter raises PropertyChanged only when the value actually changes, so
                // assigning the same value again does not trigger binding updates.
                if (_portFamily != value)
                {
                    _portFamily = value;
                    VisualStateManager.GoToState(this, _portFamily.ToString(), true);
                    RaisePropertyChanged("PortFamily");
                }
            }
        }

        public string PortPath
        {
            get { return _portPath; }
            set
            {
                if (_portPath != value)
                {
                    _portPath = value;
                    RaisePropertyChanged("PortPath");
                }
            }
        }

        public string HoverModel
        {
            get { return _hoverModel; }
            set
            {
                if (_hoverModel != value)
                {
                    _hoverModel = value;
                    RaisePropertyChanged("HoverModel");
                }
            }
        }

        public ImageSource HoverImage
        {
            get { return _hoverImage; }
            set
            {
                if (_hoverImage != value)
                {
                    _hoverImage = value;
                    RaisePropertyChanged("HoverImage");
                }
            }
        }

        public double HoverImageHeight
        {
            get { return _hoverImageHeight; }
            set
            {
                if (_hoverImageHeight != value)
                {
                    _hoverImageHeight = value;
                    RaisePropertyChanged("HoverImageHeight");
                }
            }
        }

        public string HoverInputs
        {
            get { return _hoverInputs; }
            set
            {
                if (_hoverInputs != value)
                {
                    _hoverInputs = value;
                    RaisePropertyChanged("HoverInputs");
                }
            }
        }

        public string HoverOutputs
        {
            get { return _hoverOutputs; }
            set
            {
                if (_hoverOutputs != value)
                {
                    _hoverOutputs = value;
                    RaisePropertyChanged("HoverOutputs");
                }
            }
        }

        public string HoverControls
        {
            get { return _hoverControls; }
            set
            {
                if (_hoverControls != value)
                {
                    _hoverControls = value;
                    RaisePropertyChanged("HoverControls");
                }
            }
        }

        public string HoverFunctionality
        {
            get { return _hoverFunctionality; }
            set
            {
                if (_hoverFunctionality != value)
                {
                    _hoverFunctionality = value;
                    RaisePropertyChanged("HoverFunctionality");
                }
            }
        }

        public string HoverFormFactor
        {
            get { return _hoverFormFactor; }
            set
            {
                if (_hoverFormFactor != value)
                {
                    _hoverFormFactor = value;
                    RaisePropertyChanged("HoverFormFactor");
                }
            }
        }


        #region Private Functions

        private void populateModelPickerNOCollection()
        {
            // Clearing before adding keeps the collection at exactly one none row, even if this is
            // called more than once.
            NOModelItems.Clear();
            NOModelItems.Add(new NOModelItem() { Name = SH.Get("String.Hardware.ModelPicker.None_PickerModel"), Description = SH.Get("String.Hardware.ModelPicker.None_PickerDescription") });
        }

        /// <summary>
        /// Finds the row by a linear search on model. If no row matches, the selection index is
        /// left as it was, but the list is still recorded as the owner of the selection. Other
        /// lists' selections are not cleared here.
        /// </summary>
        private void setSelectedItem(ListView listView, DEVICE_MODEL deviceModel)
        {
            for (int i = 0; i < listView.Items.Count; i++)
            {
                HardwarePaletteDevice_VM pickerDevice = listView.Items[i] as HardwarePaletteDevice_VM;

                if ((pickerDevice != null) && (pickerDevice.Model == deviceModel))
                {
                    listView.SelectedIndex = i;
                    break;
                }
            }

            _selectedDeviceList = listView;
        }

        /// <summary>
        /// Fills the detail properties for a RAD-family model. Shared defaults are set first: a
        /// two-gang form factor, normal image height, and empty controls and functionality. Each
        /// case then overrides what differs, and a model without a case keeps the image, inputs and
        /// outputs from the previous fill.
        /// </summary>
        private void setRADDetailValues(DEVICE_MODEL model)
        {
            HoverModel = model.ToString();
            HoverImageHeight = _hoverImageHeightNormal;
            HoverControls = string.Empty;
            HoverFunctionality = string.Empty;
            HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_2GangSB");

            // Example: RAD12 starts with the two-gang default set above, and its case then
            // replaces it with four-gang. RAD1 has no form factor line, so it keeps the two-gang
            // default.
            switch (model)
            {
                case DEVICE_MODEL.RAD1:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD1_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD1_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD1_HoverOutputs");
                    break;

                case DEVICE_MODEL.RAD2:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD2_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD2_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD2_HoverOutputs");
                    break;

                case DEVICE_MODEL.RAD3:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD3_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD3_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD3_HoverOutputs");
                    break;

                case DEVICE_MODEL.RAD4:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD4_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD4_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD4_HoverOutputs");
                    break;

                case DEVICE_MODEL.RAD5:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD5_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD5_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD5_HoverOutputs");
                    break;

                case DEVICE_MODEL.RAD6:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD6_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD6_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD6_HoverOutputs");
                    break;

                case DEVICE_MODEL.RAD7:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD7_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD7_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD7_HoverOutputs");
                    break;

                case DEVICE_MODEL.RAD8:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD8_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD8_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD8_HoverOutputs");
                    break;

                case DEVICE_MODEL.RAD9:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD9_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD9_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD9_HoverOutputs");
                    break;

                case DEVICE_MODEL.RAD11:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD11_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD11_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD11_HoverOutputs");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_3GangSB");
                    break;

                case DEVICE_MODEL.RAD12:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD12_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD12_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD12_HoverOutputs");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_4GangSB");
                    break;

                case DEVICE_MODEL.RAD14:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD14_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD14_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD14_HoverOutputs");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_4GangSB");
                    break;

                case DEVICE_MODEL.RAD15:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD15_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD15_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD15_HoverOutputs");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_4GangSB");
                    break;

                case DEVICE_MODEL.RAD16:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD16_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD16_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD16_HoverOutputs");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_RuggedBox");
                    break;

                case DEVICE_MODEL.RAD18:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD18_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD18_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD18_HoverOutputs");
                    break;

                case DEVICE_MODEL.RAD23:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.RAD23_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.RAD23_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.RAD23_HoverOutputs");
                    break;

                case DEVICE_MODEL.AM1:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.AM1_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.AM1_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.AM1_HoverOutputs");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_1URackMount");
                    break;

                case DEVICE_MODEL.AM2:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.AM2_Real");
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.AM2_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.AM2_HoverOutputs");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_1URackMount");
                    break;

                // The only case that uses the large image height and the only RAD case that fills
                // in controls.
                case DEVICE_MODEL.PAGER1:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.PAGER1_Real");
                    HoverImageHeight = _hoverImageHeightLarge;
                    HoverInputs = SH.Get("String.Hardware.ModelPicker.PAGER1_HoverInputs");
                    HoverOutputs = SH.Get("String.Hardware.ModelPicker.PAGER1_HoverOutputs");
                    HoverControls = SH.Get("String.Hardware.ModelPicker.PAGER1_HoverControls");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_Tabletop");
                    break;
            }

            // Called last, so the banner compares the detected model against the configured model
            // as the caller has already updated it.
            updateMatchStatus();
        }

        /// <summary>
        /// DR models describe only controls and form factor, so inputs, outputs and functionality
        /// are cleared first. Image, controls and form factor come only from the cases.
        /// </summary>
        private void setDRDetailValues(DEVICE_MODEL model)
        {
            HoverModel = model.ToString();
            HoverImageHeight = _hoverImageHeightNormal;
            HoverInputs = string.Empty;
            HoverOutputs = string.Empty;
            HoverFunctionality = string.Empty;

            switch (model)
            {
                case DEVICE_MODEL.DR1:
                    HoverImage = (ImageSource)RH.Get("Image.DR.DR1_Real");
                    HoverControls = SH.Get("String.Hardware.ModelPicker.DR1_HoverControls");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_1GangSB");
                    break;

                case DEVICE_MODEL.DR2:
                    HoverImage = (ImageSource)RH.Get("Image.DR.DR2_Real");
                    HoverControls = SH.Get("String.Hardware.ModelPicker.DR2_HoverControls");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_2GangSB");
                    break;

                case DEVICE_MODEL.DR3:
                    HoverImage = (ImageSource)RH.Get("Image.DR.DR3_Real");
                    HoverControls = SH.Get("String.Hardware.ModelPicker.DR3_HoverControls");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_2GangSB");
                    break;
            }

            updateMatchStatus();
        }

        /// <summary>
        /// Inputs, outputs and controls are cleared for every EXP model. The single EXP1 case
        /// supplies the image, functionality and form factor.
        /// </summary>
        private void setEXPDetailValues(DEVICE_MODEL model)
        {
            HoverModel = model.ToString();
            HoverImageHeight = _hoverImageHeightNormal;
            HoverInputs = string.Empty;
            HoverOutputs = string.Empty;
            HoverControls = string.Empty;

            switch (model)
            {
                case DEVICE_MODEL.EXP1:
                    HoverImage = (ImageSource)RH.Get("Image.EXP.EXP1_Real");
                    HoverFunctionality = SH.Get("String.Hardware.ModelPicker.EXP1_HoverFunctionality");
                    HoverFormFactor = SH.Get("String.Hardware.ModelPicker.HoverFormFactor_1URackMount");
                    break;
            }

            updateMatchStatus();
        }

        private void setSelectedNone()
        {
            // Index 0 is the first row of the none list. Selections in the other lists are not
            // cleared here.
            _listviewNODevice.SelectedIndex = 0;
            _selectedDeviceList = _listviewNODevice;
        }

        /// <summary>
        /// Clears every text field and shows a placeholder image chosen by the port family, not the
        /// configured family. A port family outside the three cases leaves no image.
        /// </summary>
        private void setNoneDetailValues()
        {
            HoverImageHeight = _hoverImageHeightNormal;
            HoverInputs = string.Empty;
            HoverOutputs = string.Empty;
            HoverControls = string.Empty;
            HoverFunctionality = string.Empty;
            HoverFormFactor = string.Empty;
            HoverModel = SH.Get("String.Hardware.ModelPicker.None_PickerModel");

            switch (_portFamily)
            {
                case FAMILY_TYPE.RAD:
                    HoverImage = (ImageSource)RH.Get("Image.RAD.NoRAD_Real");
                    break;

                case FAMILY_TYPE.DR:
                    HoverImage = (ImageSource)RH.Get("Image.DR.NoDR_Real");
                    break;

                case FAMILY_TYPE.EXP:
                    HoverImage = (ImageSource)RH.Get("Image.EXP.NoEXP_Real");
                    break;

                default:
                    HoverImage = null;
                    break;
            }

            updateMatchStatus();
        }

        private void updateMatchStatus()
        {
            // Updates the banner only while VMLocator.MainStatic reports a host connection;
            // otherwise the text and background keep their previous values. Cases are checked in
            // order. A RAD device detected on a DR port is incompatible even if its model equals
            // the configured one. Equal detected and configured models are a match, and anything
            // else is a warning.
            if (VMLocator.MainStatic.IsHostConnected)
            {
                if ((PortFamily == FAMILY_TYPE.DR) && (_detectedDeviceFamily == FAMILY_TYPE.RAD))
                {
                    _textblockMatchStatus.Text = SH.Format(SH.Get("String.Hardware.Status.DeviceIncompatible_Detail"), _detectedDeviceModel);
                    _borderMatchStatus.Background = (System.Windows.Media.Brush)RH.Get("Brush.Hardware.PortStatus_Error");
                }
                else if (_detectedDeviceModel == _configuredDeviceModel)
                {
                    _textblockMatchStatus.Text = SH.Get("String.Hardware.Status.DeviceMatch_Detail");
                    _borderMatchStatus.Background = (System.Windows.Media.Brush)RH.Get("Brush.Hardware.PortStatus_OK");
                }
                else
                {
                    // Example: with NONE detected and RAD3 configured, the shorter mismatch text
                    // is used. With RAD2 detected, the detected model is passed along with the
                    // detail text. NONE detected with NONE configured has already matched above.
                    if (_detectedDeviceModel == DEVICE_MODEL.NONE)
                    {
                        _textblockMatchStatus.Text = SH.Get("String.Hardware.Status.DeviceMismatch_None");
                    }
                    else
                    {
                        _textblockMatchStatus.Text = SH.Format(SH.Get("String.Hardware.Status.DeviceMismatch_Detail"), _detectedDeviceModel);
                    }

                    _borderMatchStatus.Background = (System.Windows.Media.Brush)RH.Get("Brush.Hardware.PortStatus_Warning");
                }
            }
        }

        #endregion


        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copies the event to a local first, so that a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;

            if (propertyChanged != null)
            {
                PropertyChangedEventArgs propertyChangedArgs = new PropertyChangedEventArgs(propertyName);
                propertyChanged(this, propertyChangedArgs);
            }
        }

        #endregion
    }
}
