/*
 * Sizes a processing-workspace drop target from its TargetType. Each size is a number of grid
 * units multiplied by ProcessingUtil.GetGridUnits(). Setting TargetType runs OnTargetTypeChanged,
 * which reads the DataContext. For audio I/O blocks it caches the target AudioPort_VM and measures
 * the text the block will show (title, port name and channel names) to get a grid-unit width and a
 * height based on the channel count. updateWidth and updateHeight then look up fixed sizes per
 * block type, or use those cached I/O sizes. A target set back to DEFAULT is collapsed to zero
 * size.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Globalization;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.BridaNix.Controls;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using System.ComponentModel;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// Interaction logic for ProcessingDropTarget.xaml
    /// </summary>
    public partial class ProcessingDropTarget : UserControl
    {
        #region Constants
        /// <summary>
        /// Fallback width used by updateWidth for any block type not listed in its switch.
        /// </summary>
        const double _defaultWidth_GU = 7;
        /// <summary>
        /// Fallback height used by updateHeight for unlisted block types and for many listed ones
        /// that share this value.
        /// </summary>
        const double _defaultHeight_GU = 4.5;

        #endregion Constants

        #region Static Data

        #region DependencyProperties

        /// <summary>
        /// Indicates the type of drop target represented by this UI element.
        /// </summary>
        public static readonly DependencyProperty TargetTypeProperty =
            DependencyProperty.Register("TargetType",
                                        typeof(BLOCK_TYPE),
                                        typeof(ProcessingDropTarget),
                                        new FrameworkPropertyMetadata(BLOCK_TYPE.DEFAULT,
                                                                      new PropertyChangedCallback(OnTargetTypeChanged)));

        #endregion DependencyProperties

        #endregion Static Data

        #region Data

        /// <summary>
        /// Width in grid units for an IO block.
        /// </summary>
        private double _ioBlockWidth_GU, _ioBlockHeight_GU;
        /// <summary>
        /// Port cached by OnTargetTypeChanged when the DataContext's TargetVM is an AudioPort_VM.
        /// It is cleared on every non-DEFAULT type change, so a port from an earlier type is never
        /// reused.
        /// </summary>
        private Elsalix.Rooster.ViewModel.HardwareWorkspace.AudioPort_VM _audioPortVM;
        #endregion Data

        #region Constructor

        public ProcessingDropTarget()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Dependency Properties

        /// <summary>
        /// DependencyProperty property for TargetType.
        /// </summary>
        [Category("Elsalix"), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BLOCK_TYPE TargetType
        {
            get { return (BLOCK_TYPE)GetValue(TargetTypeProperty); }
            set { SetValue(TargetTypeProperty, value); }
        }

        #endregion Dependency Properties

        #region Event Methods

        /// <summary>
        /// Runs only when TargetType actually changes, because WPF does not call the callback for
        /// an unchanged or initial default value. A control whose TargetType stays DEFAULT from
        /// creation is never zeroed here. The non-DEFAULT branch reads DataContext as a
        /// ProcessingDropTarget_VM, so the DataContext must already be set when TargetType changes.
        /// </summary>
        private static void OnTargetTypeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ProcessingDropTarget target = o as ProcessingDropTarget;
            if (target != null)
            {
                if (target.TargetType != BLOCK_TYPE.DEFAULT)
                {
                    // Only IO blocks have a different width than the default. 
                    // Cache the AudioPort_VM if we're an IO block.
                    target._audioPortVM = null;
                    // The TargetVM is inspected twice: once to test its type and once to cast it.
                    // Only an AudioPort_VM gives text-based I/O sizes; any other TargetVM leaves
                    // _audioPortVM null.
                    if ((target.DataContext as ProcessingDropTarget_VM).TargetVM is AudioPort_VM)
                    {
                        target._audioPortVM = (target.DataContext as ProcessingDropTarget_VM).TargetVM as AudioPort_VM;
                    }

                    // If no port was found, _ioBlockWidth_GU and _ioBlockHeight_GU keep their
                    // previous values, which are zero until a port has been measured once. An
                    // AUDIO_IO type without a port therefore sizes from those old values.
                    if (target._audioPortVM != null)
                    {
                        // The I/O sizes must be computed before updateWidth and updateHeight run,
                        // because both read these cached fields for the
                        // AUDIO_IO_ZONE_GROUP_CHAIN_* types.
                        target._ioBlockWidth_GU = target.calculateIOBlockWidth_GU(target._audioPortVM);
                        target._ioBlockHeight_GU = target.calculateIOBlockHeight_GU(target._audioPortVM);
                    }

                    target.updateWidth();
                    target.updateHeight();
                }
                else
                {
                    // Not laid out, so hide it.
                    target.Width = 0;
                    target.Height = 0;
                }
            }
        }
        #endregion Event Methods

        #region Private Methods

        /// <summary>
        /// Maps TargetType to a width in grid units, then converts it to pixels. The ten AUDIO_IO
        /// chain types, including the paged ones, use the measured _ioBlockWidth_GU. Other listed
        /// types use fixed widths from 7 to 12, and unlisted types get 7. For example,
        /// CONTROL_ZONE_GROUP_MODULE_MATRIX_MIXER is 12 units, so with a grid unit of 10 pixels it
        /// becomes 120 pixels.
        /// </summary>
        private void updateWidth()
        {
            double widthInGridUnits;
            switch (TargetType)
            {
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_INPUT:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_OUTPUT:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_INPUT_PAGE_1:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_INPUT_PAGE_2:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_INPUT_PAGE_3:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_INPUT_PAGE_4:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_OUTPUT_PAGE_1:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_OUTPUT_PAGE_2:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_OUTPUT_PAGE_3:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_OUTPUT_PAGE_4:
                    widthInGridUnits = _ioBlockWidth_GU;
                    break;
                case BLOCK_TYPE.CHAIN_ZONE_GROUP:
                    widthInGridUnits = 8;
                    break;

                case BLOCK_TYPE.CHAIN_BLOCK_ZONE_GROUP:
                    widthInGridUnits = 8;
                    break;

                case BLOCK_TYPE.CHAIN_BLOCKS:
                    widthInGridUnits = 8;
                    break;

                case BLOCK_TYPE.CHAIN_ZONE_GROUP_MODULE_CASCADE:
                    widthInGridUnits = 8;
                    break;
                case BLOCK_TYPE.CHAIN_ZONE_GROUP_DEVICE_CONTROLLER:
                    widthInGridUnits = 8;
                    break;
                case BLOCK_TYPE.CHAIN_INPUT_ZONE_GROUP_VOLUME_LIMITER:
                    widthInGridUnits = 8;
                    break;
                case BLOCK_TYPE.CHAIN_INPUT_ZONE_GROUP_PORTS_INPUT:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CHAIN_INPUT_ZONE_GROUP_PORTS_SIDECHAIN:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CHAIN_OUTPUT_ZONE_GROUP_NODES_OUTPUT:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CHAIN_OUTPUT_ZONE_GROUP_PORTS_OUTPUT:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.DSP_HOST_ZONE_GROUP_DEVICE_CONTROLLER:
                    widthInGridUnits = 8;
                    break;
                case BLOCK_TYPE.DSP_HOST_ZONE_GROUP_CASCADE:
                    widthInGridUnits = 8;
                    break;
                case BLOCK_TYPE.DSP_INPUT_ZONE_GROUP_PORTS_INPUT:
                    widthInGridUnits = 8;
                    break;
                case BLOCK_TYPE.AUDIO_CPU_ZONE_GROUP_NODES:
                    widthInGridUnits = 9;
                    break;
                case BLOCK_TYPE.AUDIO_CPU_ZONE_GROUP_PORTS_INPUTS:
                    widthInGridUnits = 9;
                    break;
                case BLOCK_TYPE.AUDIO_CPU_ZONE_GROUP_PORTS_OUTPUTS:
                    widthInGridUnits = 11;
                    break;
                case BLOCK_TYPE.MULTITRACK_INPUT_ZONE_GROUP_PORTS_INPUT:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.AUDIO_CPU_ZONE_PORTS_OUTPUT_CASCADE:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.DSP_OUTPUT_ZONE_GROUP_PORTS_OUTPUT:
                    widthInGridUnits = 8;
                    break;
                case BLOCK_TYPE.AUDIO_CPU_ZONE_PORTS_INPUT_CASCADE:
                    widthInGridUnits = 8;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_DEVICE_CONTROLLER:
                    widthInGridUnits = 8;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_RMZ:
                    widthInGridUnits = 8;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_BGM:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_CONNECT:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_CONFERENCE:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_CUE_PLAYBACK:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_SAMR:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_STREAM:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_LOSC:
                    widthInGridUnits = 8;
                    break;
                case BLOCK_TYPE.MULTITRACK_OUTPUT_ZONE_GROUP_PORTS_OUTPUT:
                    widthInGridUnits = 10;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_PARAMETRIC_EQ:
                    widthInGridUnits = 11;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_EVENT_SCHEDULER:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_VARIABLE_LOGIC:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_GENERIC_LOGIC:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_ZONE_PARAMETRIC_EQ:
                    widthInGridUnits = 11;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_MATRIX_MIXER:
                    widthInGridUnits = 12;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_MATH_COMPUTE:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_MUTE_LOGIC:
                    widthInGridUnits = 7;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_FADER:
                    widthInGridUnits = 7;
                    break;
                default:
                    widthInGridUnits = _defaultWidth_GU;
                    break;
            }
            // Width is set in pixels, so if the grid-unit size from ProcessingUtil changes, sizes
            // only follow on the next TargetType change.
            Width = widthInGridUnits * ProcessingUtil.GetGridUnits();
        }

        /// <summary>
        /// Same mapping as updateWidth, but for height. The AUDIO_IO chain types use the
        /// channel-based _ioBlockHeight_GU. Fixed heights range from 3.5 up to 31.5 for the matrix
        /// mixer. Unlisted types get 4.5.
        /// </summary>
        private void updateHeight()
        {
            double heightInGridUnits;
            switch (TargetType)
            {
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_INPUT:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_OUTPUT:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_INPUT_PAGE_1:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_INPUT_PAGE_2:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_INPUT_PAGE_3:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_INPUT_PAGE_4:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_OUTPUT_PAGE_1:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_OUTPUT_PAGE_2:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_OUTPUT_PAGE_3:
                case BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_OUTPUT_PAGE_4:
                    heightInGridUnits = _ioBlockHeight_GU;
                    break;
                case BLOCK_TYPE.CHAIN_ZONE_GROUP:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.CHAIN_BLOCK_ZONE_GROUP:
                    heightInGridUnits = _defaultHeight_GU;
                    break;

                case BLOCK_TYPE.CHAIN_BLOCKS:
                    heightInGridUnits = _defaultHeight_GU;
                    break;

                case BLOCK_TYPE.CHAIN_ZONE_GROUP_MODULE_CASCADE:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.CHAIN_ZONE_GROUP_DEVICE_CONTROLLER:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.CHAIN_INPUT_ZONE_GROUP_VOLUME_LIMITER:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.CHAIN_INPUT_ZONE_GROUP_PORTS_INPUT:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.CHAIN_INPUT_ZONE_GROUP_PORTS_SIDECHAIN:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.CHAIN_OUTPUT_ZONE_GROUP_NODES_OUTPUT:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.CHAIN_OUTPUT_ZONE_GROUP_PORTS_OUTPUT:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.DSP_HOST_ZONE_GROUP_DEVICE_CONTROLLER:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.DSP_HOST_ZONE_GROUP_CASCADE:
                    heightInGridUnits = 5.5;
                    break;
                case BLOCK_TYPE.DSP_INPUT_ZONE_GROUP_PORTS_INPUT:
                    heightInGridUnits = 6.5;
                    break;
                case BLOCK_TYPE.AUDIO_CPU_ZONE_GROUP_NODES:
                    heightInGridUnits = 6.5;
                    break;
                case BLOCK_TYPE.AUDIO_CPU_ZONE_GROUP_PORTS_INPUTS:
                    heightInGridUnits = 8.5;
                    break;
                case BLOCK_TYPE.AUDIO_CPU_ZONE_GROUP_PORTS_OUTPUTS:
                    heightInGridUnits = 10.5;
                    break;
                case BLOCK_TYPE.MULTITRACK_INPUT_ZONE_GROUP_PORTS_INPUT:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.AUDIO_CPU_ZONE_PORTS_OUTPUT_CASCADE:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.DSP_OUTPUT_ZONE_GROUP_PORTS_OUTPUT:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.AUDIO_CPU_ZONE_PORTS_INPUT_CASCADE:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_DEVICE_CONTROLLER:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_RMZ:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_BGM:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_CONNECT:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_CONFERENCE:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_CUE_PLAYBACK:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_SAMR:
                    heightInGridUnits = 5.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_STREAM:
                    heightInGridUnits = 5.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_LOSC:
                    heightInGridUnits = 6.5;
                    break;
                case BLOCK_TYPE.MULTITRACK_OUTPUT_ZONE_GROUP_PORTS_OUTPUT:
                    heightInGridUnits = 5.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_PARAMETRIC_EQ:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_EVENT_SCHEDULER:
                    heightInGridUnits = 3.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_VARIABLE_LOGIC:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_GENERIC_LOGIC:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_ZONE_PARAMETRIC_EQ:
                    heightInGridUnits = 6.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_MATRIX_MIXER:
                    heightInGridUnits = 31.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_MATH_COMPUTE:
                    heightInGridUnits = 5.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_MUTE_LOGIC:
                    heightInGridUnits = 5.5;
                    break;
                case BLOCK_TYPE.CONTROL_ZONE_GROUP_MODULE_FADER:
                    heightInGridUnits = 5.5;
                    break;
                default:
                    heightInGridUnits = _defaultHeight_GU;
                    break;
            }
            Height = heightInGridUnits * ProcessingUtil.GetGridUnits();
        }

        /// <summary>
        /// Builds the block title as "device : port". The two unpaged AUDIO_IO chain types use the
        /// name of a fixed DEVICE_MODEL enum value. Every other type, including the paged AUDIO_IO
        /// types, uses AudioDeviceName from the DataContext's ProcessingDropTarget_VM, so the
        /// DataContext must be that view model.
        /// </summary>
        private string getAudioPortTitle()
        {
            string deviceModelName = string.Empty;
            string audioPortName = string.Empty;

            if (TargetType == BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_INPUT ||
                TargetType == BLOCK_TYPE.AUDIO_IO_ZONE_GROUP_CHAIN_OUTPUT)
            {
                deviceModelName = DEVICE_MODEL.FORTE.ToString();
            }
            else
            {
                deviceModelName = (DataContext as ProcessingDropTarget_VM).AudioDeviceName;
            }

            // Audio Port Name = System Model Number + AudioPort Type (Input/Output) + AudioPort Number (Port 1, Port 2 etc..)
            audioPortName = SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), TargetType.ToString()));
            // This string is only measured by calculateIOBlockWidth_GU to size the block; it is
            // not shown by this control.
            return SH.Format("{0} : {1}", deviceModelName, audioPortName);
        }

        /// <summary>
        /// Measures the rendered width of name in Segoe UI at fontSize, in WPF device-independent
        /// units, and adds fudge as padding. The en-us culture is fixed, so the measurement does
        /// not depend on the user's locale. name must not be null, because FormattedText rejects
        /// null text.
        /// </summary>
        private double calculateNameWidth(string name, double fontSize, double fudge)
        {
            FormattedText calcText = new FormattedText(name,
                                                       CultureInfo.GetCultureInfo("en-us"),
                                                       FlowDirection.LeftToRight,
                                                       new Typeface("Segoe UI"),
                                                       fontSize,
                                                       Brushes.Black);
            return calcText.Width + fudge;
        }

        /// <summary>
        /// Width is the widest of several pixel candidates. The floor is 7 grid units. The others
        /// are the title at 12pt plus 20, the port name at 9pt plus 10, and each channel name at
        /// 10pt plus 21 plus the width of the "Output" or "Input" label. The widest is converted
        /// back to grid units by ProcessingUtil.PixelsToGridUnits_Ceiling.
        /// </summary>
        private double calculateIOBlockWidth_GU(AudioPort_VM audioPortVM)
        {
            double widthPixels = 7 * ProcessingUtil.GetGridUnits();

            // The name of the output block is probably the widest, so account for that first.
            widthPixels = Math.Max(widthPixels, calculateNameWidth(getAudioPortTitle(), 12, 20));
            widthPixels = Math.Max(widthPixels, calculateNameWidth(audioPortVM.PortNameVM.Name, 9, 10));

            // Now account for the names of the channels..both name, and width of that buttons.
            if (audioPortVM.Direction == CHANNEL_DIRECTION.OUTPUT)
            {
                // The fudge is the measured width of the direction label plus padding. Each
                // channel row needs room for its name plus this label, so the label width is added
                // to every channel name before comparing.
                double fudge = calculateNameWidth("Output", 10, 22);

                foreach (Elsalix.Rooster.ViewModel.HardwareWorkspace.AudioChannel_VM audioChannelVM in audioPortVM.AudioChannelVMs)
                {
                    widthPixels = Math.Max(widthPixels,
                                           calculateNameWidth(audioChannelVM.NameVM.Name, 10, 21) + fudge);
                }
            }
            else
            {
                // Any direction other than OUTPUT is measured with the "Input" label and 21 of
                // padding, while OUTPUT uses 22.
                double fudge = calculateNameWidth("Input", 10, 21);

                foreach (Elsalix.Rooster.ViewModel.HardwareWorkspace.AudioChannel_VM audioChannelVM in audioPortVM.AudioChannelVMs)
                {
                    widthPixels = Math.Max(widthPixels,
                                           calculateNameWidth(audioChannelVM.NameVM.Name, 10, 21) + fudge);
                }
            }
            return ProcessingUtil.PixelsToGridUnits_Ceiling(widthPixels);
        }

        /// <summary>
        /// Height is 2.5 units plus one unit per channel: for example, 4 channels give 6.5 grid
        /// units. If the channel collection is null it falls back to 3.5, the same as a
        /// single-channel port.
        /// </summary>
        private double calculateIOBlockHeight_GU(AudioPort_VM audioPortVM)
        {
            double minHeight =  3.5;
            if (audioPortVM.AudioChannelVMs != null)
            {
                minHeight = 2.5 + audioPortVM.AudioChannelVMs.Count;

            }
            return minHeight;
        }
        #endregion Private Methods
  }
}
