/*
 * Converts view-model enum values into what WPF bindings show: selector indexes, control
 * templates, images, arrow geometry, text and help topic numbers. Each class derives from
 * ValueConverterBase or MultiValueConverterBase and overrides DoConvert, and sometimes
 * DoConvertBack. The classes keep no fields and share no state. Most map with a switch and fall
 * back to a fixed value for unlisted inputs. The two device status converters read DEVICE_STATUS
 * as bit flags: one joins a line for every flag that is set, the other picks one headline by
 * priority.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters {
	/// <summary>
	/// Maps a LABEL_COLOR to its underlying integer and back by plain casts. The enum's numeric
	/// values therefore act directly as list positions, so reordering or renumbering LABEL_COLOR
	/// changes which item is selected.
	/// </summary>
	public class LabelColorToIndex: ValueConverterBase<LabelColorToIndex> {
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return (int)value;
		}
		public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return (LABEL_COLOR)value;
		}
		#endregion
	}
	/// <summary>
	/// Picks a FAMILY_TYPE member to stand for a bar colour. INPUT gives ANALOG_INPUT and OUTPUT
	/// gives ANALOG_OUTPUT. Any other direction keeps DEFAULT.
	/// </summary>
	public class ChannelDirectionToBarColor: ValueConverterBase<ChannelDirectionToBarColor> {
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			FAMILY_TYPE color = FAMILY_TYPE.DEFAULT;
			switch((CHANNEL_DIRECTION)value) {
				case CHANNEL_DIRECTION.INPUT:
					color = FAMILY_TYPE.ANALOG_INPUT;
					break;
				case CHANNEL_DIRECTION.OUTPUT:
					color = FAMILY_TYPE.ANALOG_OUTPUT;
					break;
			}
			return color;
		}
		#endregion
	}
	/// <summary>
	/// Turns a CONNECTOR_TYPE into the ControlTemplate that RH.Get returns for a matching key. A
	/// connector type with no case here yields null.
	/// </summary>
	public class ConnectorTypeToTemplate:ValueConverterBase<ConnectorTypeToTemplate> {
		#region Constructors
		public ConnectorTypeToTemplate() {
		}
		#endregion
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			ControlTemplate template = null;
			switch((CONNECTOR_TYPE)value) {
				case CONNECTOR_TYPE.XLR_IN:
					template = (ControlTemplate)RH.Get("Template.Image.XLRIn_Low");
					break;
				case CONNECTOR_TYPE.XLR_OUT:
					template = (ControlTemplate)RH.Get("Template.Image.XLROut_Low");
					break;
				case CONNECTOR_TYPE.EURO_IN:
					template = (ControlTemplate)RH.Get("Template.Image.EuroIn_Low");
					break;
				case CONNECTOR_TYPE.EURO_OUT:
					template = (ControlTemplate)RH.Get("Template.Image.EuroOut_Low");
					break;
				case CONNECTOR_TYPE.TRS:
					template = (ControlTemplate)RH.Get("Template.Image.TRS_Low");
					break;
				case CONNECTOR_TYPE.TRS_MINI:
					template = (ControlTemplate)RH.Get("Template.Image.TRSMini_Low");
					break;
				case CONNECTOR_TYPE.RCA_MONO:
					template = (ControlTemplate)RH.Get("Template.Image.RCAMono_Low");
					break;
				case CONNECTOR_TYPE.RCA_MONO_TRS:
					template = (ControlTemplate)RH.Get("Template.Image.RCAMonoWithTRS_Low");
					break;
				case CONNECTOR_TYPE.RCA_WHITE_TRS:
					template = (ControlTemplate)RH.Get("Template.Image.RCAWhiteWithTRS_Low");
					break;
				case CONNECTOR_TYPE.RCA_RED_TRS:
					template = (ControlTemplate)RH.Get("Template.Image.RCARedWithTRS_Low");
					break;
				case CONNECTOR_TYPE.USB_B:
					template = (ControlTemplate)RH.Get("Template.Image.USB_Low");
					break;
			}
			return template;
		}
		#endregion
	}
	/// <summary>
	/// Turns a CONTROL_TYPE into the ImageSource that RH.Get returns for one of four keys. Types
	/// outside BOOLEAN, COMMAND, SELECT and LEVEL give null.
	/// </summary>
	public class ControlTypeToImage:ValueConverterBase<ControlTypeToImage> {
		#region Constructors
		public ControlTypeToImage() {
		}
		#endregion
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			ImageSource template = null;
			switch((CONTROL_TYPE)value) {
				case CONTROL_TYPE.BOOLEAN:
					template = (ImageSource)RH.Get("Image.Linking.Type_Boolean");
					break;
				case CONTROL_TYPE.COMMAND:
					template = (ImageSource)RH.Get("Image.Linking.Type_Command");
					break;
				case CONTROL_TYPE.SELECT:
					template = (ImageSource)RH.Get("Image.Linking.Type_Select");
					break;
				case CONTROL_TYPE.LEVEL:
					template = (ImageSource)RH.Get("Image.Linking.Type_Level");
					break;
			}
			return template;
		}
		#endregion
	}
	/// <summary>
	/// Gives the text that SH.Get returns for the control type. Note that SELECT reads the
	/// "Selector" key. Unlisted types produce an empty string rather than null.
	/// </summary>
	public class ControlTypeToText:ValueConverterBase<ControlTypeToText> {
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string text = string.Empty;
			switch((CONTROL_TYPE)value) {
				case CONTROL_TYPE.BOOLEAN:
					text = SH.Get("String.Linking.Type.Boolean");
					break;
				case CONTROL_TYPE.COMMAND:
					text = SH.Get("String.Linking.Type.Command");
					break;
				case CONTROL_TYPE.SELECT:
					text = SH.Get("String.Linking.Type.Selector");
					break;
				case CONTROL_TYPE.LEVEL:
					text = SH.Get("String.Linking.Type.Level");
					break;
			}
			return text;
		}
		#endregion
	}
	/// <summary>
	/// Shows the stored IP address, or a fixed substitute text when there is none.
	/// </summary>
	public class IPEmptyCheck:ValueConverterBase<IPEmptyCheck> {
		#region Constructors
		public IPEmptyCheck() {
			// Sets the inherited ValidateValues flag to false for this converter.
			ValidateValues = false;
		}
		#endregion
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The "as" cast turns a non-string value into null, so a null, empty or non-string
			// input all take the substitute branch.
			string _ip = value as string;
			if(string.IsNullOrEmpty(_ip)) {
				_ip = SH.Get("String.HWPropWin.HAL.LBL.Network_IPAddressEmtpy");
			}
			//.If.End
			return _ip;
		}
		#endregion

	}
	public class DR2ControlModeToIndex:ValueConverterBase<DR2ControlModeToIndex> {
		#region Overrides
		/// <summary>
		/// Maps DR2_CONTROL_MODE to a selector position: Static is 0, Toggle is 1, and anything
		/// else is -1.
		/// </summary>
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			int index = -1; //Default để bỏ selector không hiển thị
			switch((ViewModel.Windows.Property.Hardware.DR2_CONTROL_MODE)value) {
				case ViewModel.Windows.Property.Hardware.DR2_CONTROL_MODE.Static: {
						index = 0;
						break;
					}
				case ViewModel.Windows.Property.Hardware.DR2_CONTROL_MODE.Toggle: {
						index = 1;
						break;
					}
			}
			return index;
		}
		/// <summary>
		/// Reverses the index mapping. Any index other than 0 or 1, for example the -1 that
		/// DoConvert produces, becomes the enum value whose number is 0.
		/// </summary>
		public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			ViewModel.Windows.Property.Hardware.DR2_CONTROL_MODE _mode = (ViewModel.Windows.Property.Hardware.DR2_CONTROL_MODE)0;
			if((int)value == 0) {
                _mode = ViewModel.Windows.Property.Hardware.DR2_CONTROL_MODE.Static;
			}else if((int)value == 1) {
				_mode = ViewModel.Windows.Property.Hardware.DR2_CONTROL_MODE.Toggle;
			}
			return _mode;
		}
		#endregion
	}
	/// <summary>
	/// Same scheme as the DR2 converter, with a third mode: Opto is 0, Toggle is 1, Pulse is 2, and
	/// every other mode is -1.
	/// </summary>
	public class DR3ControlModeToIndex:ValueConverterBase<DR3ControlModeToIndex> {
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			int index = -1; //Default để bỏ selector không hiển thị
			switch((ViewModel.Windows.Property.Hardware.DR3_CONTROL_MODE)value) {
				case ViewModel.Windows.Property.Hardware.DR3_CONTROL_MODE.Opto: {
						index = 0;
						break;
					}
				case ViewModel.Windows.Property.Hardware.DR3_CONTROL_MODE.Toggle: {
						index = 1;
						break;
					}
                case ViewModel.Windows.Property.Hardware.DR3_CONTROL_MODE.Pulse:
                {
                    index = 2;
                    break;
                }
			}
			return index;
		}
		/// <summary>
		/// Indexes 0, 1 and 2 map back to Opto, Toggle and Pulse. Any other integer falls back to
		/// the enum value numbered 0.
		/// </summary>
		public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			ViewModel.Windows.Property.Hardware.DR3_CONTROL_MODE _mode = (ViewModel.Windows.Property.Hardware.DR3_CONTROL_MODE)0;
			if((int)value == 0) {
				_mode = ViewModel.Windows.Property.Hardware.DR3_CONTROL_MODE.Opto;
			}else if((int)value == 1) {
				_mode = ViewModel.Windows.Property.Hardware.DR3_CONTROL_MODE.Toggle;
            }else if ((int)value == 2)
            {
                _mode = ViewModel.Windows.Property.Hardware.DR3_CONTROL_MODE.Pulse;
            }
			return _mode;
		}
		#endregion
	}
	/// <summary>
	/// Plain cast in both directions. The selector order must match LOGICIN_CONTROL_MODE's numeric
	/// values.
	/// </summary>
	public class LogicInControlModeToIndex: ValueConverterBase<LogicInControlModeToIndex> {
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return (int)value;
		}
		public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return (ViewModel.Windows.Property.Hardware.LOGICIN_CONTROL_MODE)value;
		}
		#endregion
	}
	/// <summary>
	/// Plain cast in both directions. The selector order must match RELAYOUT_CONTROL_MODE's numeric
	/// values.
	/// </summary>
	public class RelayOutControlModeToIndex: ValueConverterBase<RelayOutControlModeToIndex> {
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return (int)value;
		}
		public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return (ViewModel.Windows.Property.Hardware.RELAYOUT_CONTROL_MODE)value;
		}
		#endregion
	}
	/// <summary>
	/// Maps a control type onto a two-item list: BOOLEAN is 0 and COMMAND is 1. SELECT and LEVEL
	/// also give 0, so they come back from DoConvertBack as BOOLEAN.
	/// </summary>
	public class ControlTypeToListOfBoolsTypeIndex:ValueConverterBase<ControlTypeToListOfBoolsTypeIndex> {
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			int _index = 0;
			switch((CONTROL_TYPE)value) {
				case CONTROL_TYPE.BOOLEAN:
					_index = 0;
					break;
				case CONTROL_TYPE.COMMAND:
					_index = 1;
					break;
			}
			return _index;
		}
		/// <summary>
		/// Index 1 gives COMMAND. Index 0 and every other integer give BOOLEAN.
		/// </summary>
		public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			CONTROL_TYPE _type = CONTROL_TYPE.BOOLEAN; ;
			switch((int)value){
			case 0:
				_type = CONTROL_TYPE.BOOLEAN;
				break;
			case 1:
				_type = CONTROL_TYPE.COMMAND;
				break;
			}
			return _type;
		}
		#endregion
	}
	/// <summary>
	/// Chooses a help topic number from two bound values: value[0] is a DEVICE_MODEL and value[1]
	/// is a FAMILY_TYPE.
	/// </summary>
	internal class RADPortToHelpTopicID: BridaNix.Converters.MultiValueConverterBase<RADPortToHelpTopicID> {
		#region Enums
		#endregion
		#region Constructors
		public RADPortToHelpTopicID() {
			// Sets the inherited ValidateValues flag to false. DoConvert below substitutes DEFAULT
			// for DependencyProperty.UnsetValue itself.
			ValidateValues = false;
		}
		#endregion
		#region Overrides
		public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			int topicId = 1288;
			// Either binding may still be unset, for example while the data context is loading. An
			// unset slot is read as the DEFAULT member instead of being cast.
			DEVICE_MODEL deviceModel = value[0] !=
				DependencyProperty.UnsetValue ? (DEVICE_MODEL)value[0] : DEVICE_MODEL.DEFAULT;
			FAMILY_TYPE iface = value[1] !=
				DependencyProperty.UnsetValue ? (FAMILY_TYPE)value[1] : FAMILY_TYPE.DEFAULT;
			// The family only matters once a device model is known. Model DEFAULT with family RD9
			// still gives 1288, while a known model with RD9 gives 1301.
			if(deviceModel == DEVICE_MODEL.DEFAULT) {
				topicId = 1288;
			} else {
				switch(iface) {
					case FAMILY_TYPE.RD3: {
							topicId = 1283;
						}
						break;
					case FAMILY_TYPE.RD9: {
							topicId = 1301;
						}
						break;
					default: {
							topicId = 1288;
						}
						break;
				}
				//.Switch.End
			}
			return topicId;
		}
		#endregion  
	}
	/// <summary>
	/// Single-value version keyed only on the device model. DEFAULT, or an unset binding, gives
	/// 1288, and any other model gives 1283.
	/// </summary>
	public class DRPortToHelpTopicID: ValueConverterBase<DRPortToHelpTopicID> {
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			int topicId = 1288;
			DEVICE_MODEL deviceModel = value !=
				DependencyProperty.UnsetValue ? (DEVICE_MODEL)value : DEVICE_MODEL.DEFAULT;
			if(deviceModel == DEVICE_MODEL.DEFAULT) {
				topicId = 1288;
			} else {
				topicId = 1283;
			}
			//.If.End
			return topicId;
		}
		#endregion  
	}
	/// <summary>
	/// Chooses a help topic by family alone: RD6 gives 1291, RD8 gives 1480, and any other family
	/// or an unset binding gives 1288.
	/// </summary>
	internal class LogicPortToHelpTopicID: BridaNix.Converters.ValueConverterBase<LogicPortToHelpTopicID> {
		#region Constructors
		public LogicPortToHelpTopicID() {
			ValidateValues = false;
		}
		#endregion
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			int topicId;
			FAMILY_TYPE iface = value !=
				DependencyProperty.UnsetValue ? (FAMILY_TYPE)value : FAMILY_TYPE.DEFAULT;
			switch(iface) {
				case FAMILY_TYPE.RD6: {
						topicId = 1291;
					}
					break;
				case FAMILY_TYPE.RD8: {
						topicId = 1480;
					}
					break;
				default: {
						topicId = 1288;
					}
					break;
			}
			//.Switch.End
			return topicId;
		}
		#endregion
	}

	/// <summary>
	/// Starts from the geometry RH.Get returns for the down-arrow key and swaps to the up-arrow key
	/// only when the bound bool is false. A true value, or visible, shows the down arrow.
	/// </summary>
	public class BirdsEyeVisibiltyToArrowDirection:ValueConverterBase<BirdsEyeVisibiltyToArrowDirection> {
		#region Constructors
		public BirdsEyeVisibiltyToArrowDirection() : base() {
		}
		#endregion
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			Geometry arrowPath = (Geometry)RH.Get("RFUI.Path.DownArrow");
			bool visible = (bool)value;
			if(!visible) {
				arrowPath = (Geometry)RH.Get("RFUI.Path.UpArrow");
			}
			return arrowPath;
		}
		#endregion
	}

	/// <summary>
	/// Builds a multi-line tooltip from value[0], a DEVICE_STATUS, and value[1], a DEVICE_MODEL.
	/// Each status bit adds its own line.
	/// </summary>
	public class DeviceStatusToolTipConverter : BridaNix.Converters.MultiValueConverterBase<DeviceStatusToolTipConverter> {
		#region Fields
		#endregion
		#region Constructors
		public DeviceStatusToolTipConverter() {
			ValidateValues = false;
		}
		#endregion
		#region Methods
		#region Overrides
		public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string text = string.Empty;
			// When both inputs are null, the tooltip stays an empty string.
			if(value[0] != null || value[1] != null) {
				DEVICE_STATUS status = value[0] !=
					DependencyProperty.UnsetValue ? (DEVICE_STATUS)value[0] : DEVICE_STATUS.DEFAULT;
				DEVICE_MODEL deviceModel = value[1] !=
					DependencyProperty.UnsetValue ? (DEVICE_MODEL)value[1] : DEVICE_MODEL.DEFAULT;
				// A status equal to DEFAULT gets the single OK detail line. Otherwise every set
				// flag appends a line through SH.AppendOnNewLine_Dash, starting from the empty
				// text, in the fixed order of the checks below. For example, a status holding both
				// REMOTE_POWER_LOW and FIRMWARE_UPDATING yields two lines, with power first.
				if(status == DEVICE_STATUS.DEFAULT) {
					text = SH.Get("String.Hardware.Status.OK_Detail");
				}else{
					if((status & DEVICE_STATUS.FAILURE) == DEVICE_STATUS.FAILURE) {
						text = SH.AppendOnNewLine_Dash(text, SH.Get("String.Hardware.Status.Failure_Detail"));
					}
					if((status & DEVICE_STATUS.REMOTE_POWER_LOW) == DEVICE_STATUS.REMOTE_POWER_LOW) {
						text = SH.AppendOnNewLine_Dash(text, SH.Get("String.Hardware.Status.RemotePowerLow_Detail"));
					}
					if((status & DEVICE_STATUS.REMOTE_PORT_POWER_LOW) == DEVICE_STATUS.REMOTE_PORT_POWER_LOW) {
						text = SH.AppendOnNewLine_Dash(text, SH.Get("String.Hardware.Status.RemotePortPowerLow_Detail"));
					}
					if((status & DEVICE_STATUS.RAD_RX_LOCK_FAIL) == DEVICE_STATUS.RAD_RX_LOCK_FAIL) {
						text = SH.AppendOnNewLine_Dash(text, SH.Get("String.Hardware.Status.RADRxFail_Detail"));
					}
					if((status & DEVICE_STATUS.RAD_TX_LOCK_FAIL) == DEVICE_STATUS.RAD_TX_LOCK_FAIL) {
						text = SH.AppendOnNewLine_Dash(text, SH.Get("String.Hardware.Status.RADTxFail_Detail"));
					}
					if((status & DEVICE_STATUS.FIRMWARE_UPDATING) == DEVICE_STATUS.FIRMWARE_UPDATING) {
						text = SH.AppendOnNewLine_Dash(text, SH.Get("String.Hardware.Status.FirmwareUpdate_Detail"));
					}
					// For a mismatch, the detail line formats the known device model into the
					// text. When the model is DEFAULT, a separate key without a model is used
					// instead.
					if((status & DEVICE_STATUS.MISMATCH) == DEVICE_STATUS.MISMATCH) {
						if(deviceModel == DEVICE_MODEL.DEFAULT) {
							text = SH.AppendOnNewLine_Dash(text, SH.Get("String.Hardware.Status.DeviceMismatch_None"));
						} else {
							text = SH.AppendOnNewLine_Dash(text, SH.Format(SH.Get("String.Hardware.Status.DeviceMismatch_Detail"), deviceModel));
						}
					}
					// Unlike the mismatch case, these two messages format deviceModel even when it
					// is DEFAULT.
					if((status & DEVICE_STATUS.INCOMPATIBLE) == DEVICE_STATUS.INCOMPATIBLE) {
						text = SH.AppendOnNewLine_Dash(text, SH.Format(SH.Get("String.Hardware.Status.DeviceIncompatible_Detail"), deviceModel));
					}
					if((status & DEVICE_STATUS.UNSUPPORTED) == DEVICE_STATUS.UNSUPPORTED) {
						text = SH.AppendOnNewLine_Dash(text, SH.Format(SH.Get("String.Hardware.Status.DeviceUnsupported_Detail"), deviceModel));
					}
				}
			}
			return text;
		}
		#endregion
		#endregion
		#region Event_Handlers 
		#endregion
	}

	/// <summary>
	/// Produces one short status headline from a DEVICE_STATUS.
	/// </summary>
	public class DeviceStatusTitleTextConverter : BridaNix.Converters.ValueConverterBase<DeviceStatusTitleTextConverter> {
		#region Fields
		#endregion
		#region Constructors
		public DeviceStatusTitleTextConverter() {
		}
		#endregion
		#region Methods
		#region Overrides
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string text = string.Empty;
			// A null value gives an empty string. DependencyProperty.UnsetValue is read as
			// DEFAULT, so an unset binding shows the OK text.
			if(value != null) {
				DEVICE_STATUS status = value !=
					DependencyProperty.UnsetValue ? (DEVICE_STATUS)value : DEVICE_STATUS.DEFAULT;
				// The else-if chain sets a priority, so only the first flag found names the
				// headline. The order here differs from the tooltip: UNSUPPORTED and INCOMPATIBLE
				// come before the power flags and MISMATCH comes last. For example, FAILURE plus
				// MISMATCH shows only the failure text. A non-DEFAULT status with none of these
				// bits leaves the text empty.
				if(status == DEVICE_STATUS.DEFAULT) {
					text = SH.Get("String.Hardware.Status.OK");
				} else if((status & DEVICE_STATUS.FAILURE) == DEVICE_STATUS.FAILURE) {
					text = SH.Get("String.Hardware.Status.Failure");
				} else if((status & DEVICE_STATUS.UNSUPPORTED) == DEVICE_STATUS.UNSUPPORTED) {
					text = SH.Get("String.Hardware.Status.DeviceUnsupported");
				} else if((status & DEVICE_STATUS.INCOMPATIBLE) == DEVICE_STATUS.INCOMPATIBLE) {
					text = SH.Get("String.Hardware.Status.DeviceIncompatible");
				} else if((status & DEVICE_STATUS.REMOTE_POWER_LOW) == DEVICE_STATUS.REMOTE_POWER_LOW) {
					text = SH.Get("String.Hardware.Status.RemotePowerLow");
				} else if((status & DEVICE_STATUS.REMOTE_PORT_POWER_LOW) == DEVICE_STATUS.REMOTE_PORT_POWER_LOW) {
					text = SH.Get("String.Hardware.Status.RemotePortPowerLow");
				}else if((status & DEVICE_STATUS.RAD_RX_LOCK_FAIL) == DEVICE_STATUS.RAD_RX_LOCK_FAIL) {
					text = SH.Get("String.Hardware.Status.RADRxFail");
				} else if((status & DEVICE_STATUS.RAD_TX_LOCK_FAIL) == DEVICE_STATUS.RAD_TX_LOCK_FAIL) {
					text = SH.Get("String.Hardware.Status.RADTxFail");
				} else if((status & DEVICE_STATUS.FIRMWARE_UPDATING) == DEVICE_STATUS.FIRMWARE_UPDATING) {
					text = SH.Get("String.Hardware.Status.FirmwareUpdate");
				} else if((status & DEVICE_STATUS.MISMATCH) == DEVICE_STATUS.MISMATCH) {
					text = SH.Get("String.Hardware.Status.DeviceMismatch");
				}
			}
			return text;
		}
		#endregion
		#endregion
		#region Event_Handlers 
		#endregion
	}
}
