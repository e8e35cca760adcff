/*
 * WPF value converters that turn a firmware-button state, a connection status and version objects
 * into button labels, tooltips and Visibility values for a connect window. Each class derives from
 * a generic converter base and overrides DoConvert. Single-value converters cast the bound value
 * directly. Multi-value converters index a value array, so the binding must supply its values in
 * the order each one reads them. Display text comes from keyed lookups through SH.Get, with
 * version strings filled in by SH.Format.
 */
using System;
using System.Windows;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters {
	/// <summary>
	/// Only REBOOT_UPDATE gets the reboot label; UPDATE_FIRMWARE and every other state get the
	/// update label.
	/// </summary>
	public class FirmwareButtonStateToText:ValueConverterBase<FirmwareButtonStateToText> {
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string text = string.Empty;
			// This is a direct unboxing cast, so a null or differently typed bound value throws
			// here instead of reaching the default case.
			Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE state_value = (Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE)value;
			switch(state_value) {
				case Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE.REBOOT_UPDATE: {
						text = VelveTia.Utilities.SH.Get("String.ConnectWindow.FirmwareButton_Reboot");
						break;
					}
				case Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE.UPDATE_FIRMWARE: {
						text = VelveTia.Utilities.SH.Get("String.ConnectWindow.FirmwareButton_Update");
						break;
					}
				// Falls back to the update label so that states without their own case still show
				// text.
				default: {
						text = VelveTia.Utilities.SH.Get("String.ConnectWindow.FirmwareButton_Update");
						break;
					}
			}
			return text;
		}
	}
	/// <summary>
	/// Expects three bound values in this order: button state, firmware version, application
	/// version.
	/// </summary>
	internal class FirmwareButtonStateToToolTip : BridaNix.Converters.MultiValueConverterBase<FirmwareButtonStateToToolTip> {
		public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string text = string.Empty;
			Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE state_value = (Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE)value[0];
			// The as casts give null for a missing or wrongly typed value. The cases below call
			// ToString on these values, so REBOOT_UPDATE needs value[2] and UPDATE_FIRMWARE needs
			// both value[1] and value[2].
			VelveTia.Utilities.ElsalixVersion fw_version = value[1] as VelveTia.Utilities.ElsalixVersion;
			VelveTia.Utilities.ElsalixVersion as_version = value[2] as VelveTia.Utilities.ElsalixVersion;
			switch(state_value) {
				case Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE.REBOOT_UPDATE: {
						text = VelveTia.Utilities.SH.Format(
							VelveTia.Utilities.SH.Get("String.ConnectWindow.FirmwareButton_Reboot_ToolTip"),
							as_version.ToString()
						);
						break;
					}
				case Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE.UPDATE_FIRMWARE: {
						// The application version is passed first and the firmware version second,
						// so the template's placeholders must follow that order.
						text = VelveTia.Utilities.SH.Format(
							VelveTia.Utilities.SH.Get("String.ConnectWindow.FirmwareButton_Update_ToolTip"),
							as_version.ToString(),
							fw_version.ToString()
						);
						break;
					}
				// States other than the two update states get an empty tooltip.
				default: {
						text = string.Empty;
						break;
					}
			}
			return text;
		}
	}
	/// <summary>
	/// Expects the button state and then the connection status. For example, UPDATE_FIRMWARE with
	/// any status other than UPDATE_NETWORK stays Visible.
	/// </summary>
	public class FirmwareButtonStateToButtonVisbility:BridaNix.Converters.MultiValueConverterBase<FirmwareButtonStateToButtonVisbility> {
		public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			Visibility visibility = Visibility.Visible;
			Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE state_value = (Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE)value[0];
			Rooster.ViewModel.Windows.CONNECTION_STATUS connection_status = (Rooster.ViewModel.Windows.CONNECTION_STATUS)value[1];
			// Collapsed while the network update runs or when the state is CLOSE_WINDOW.
			if(connection_status == Rooster.ViewModel.Windows.CONNECTION_STATUS.UPDATE_NETWORK
				|| state_value == Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE.CLOSE_WINDOW) {
				visibility = Visibility.Collapsed;
			}
			//.If.End
			return visibility;
		}
	}
	/// <summary>
	/// Hides the popup button in both update states, so in CLOSE_WINDOW it shows while the main
	/// button is collapsed. During UPDATE_NETWORK, both buttons are hidden.
	/// </summary>
	public class FirmwareButtonStateToPopupButtonVisbility:
		BridaNix.Converters.MultiValueConverterBase<FirmwareButtonStateToPopupButtonVisbility> {
		public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			Visibility visibility = Visibility.Visible;
			Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE state_value = (Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE)value[0];
			Rooster.ViewModel.Windows.CONNECTION_STATUS connection_status = (Rooster.ViewModel.Windows.CONNECTION_STATUS)value[1];
			if(connection_status == Rooster.ViewModel.Windows.CONNECTION_STATUS.UPDATE_NETWORK
				|| state_value == Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE.UPDATE_FIRMWARE
				|| state_value == Rooster.ViewModel.Windows.FIRMWARE_BUTTON_STATE.REBOOT_UPDATE) {
				visibility = Visibility.Collapsed;
			}
			//.If.End
			return visibility;
		}
	}
	public class ConnectionStatusToProgressVisbility:BridaNix.Converters.ValueConverterBase<ConnectionStatusToProgressVisbility> {
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			Visibility visibility = Visibility.Collapsed;
			Rooster.ViewModel.Windows.CONNECTION_STATUS state_value = (Rooster.ViewModel.Windows.CONNECTION_STATUS)value;
			// The progress indicator appears only in UPDATE_NETWORK, the same status that
			// collapses both buttons.
			if(state_value == Rooster.ViewModel.Windows.CONNECTION_STATUS.UPDATE_NETWORK) {
				visibility = Visibility.Visible;
			}
			//.If.End
			return visibility;
		}
	}
	public class GetNewSoftwareButtonToolTip:BridaNix.Converters.ValueConverterBase<GetNewSoftwareButtonToolTip> {
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string text = string.Empty;
			// The bound value is never read. The version comes from the static main view model
			// instead.
			VelveTia.Utilities.ElsalixVersion as_version = Rooster.ViewModel.VMLocator.MainStatic.ApplicationVersion;
			text = VelveTia.Utilities.SH.Format(
				VelveTia.Utilities.SH.Get("String.ConnectWindow.FirmwarePicker_GetSoftware_ToolTip"),
				as_version.ToString()
			);
			return text;
		}
	}
	public class RollbackFirmwareButtonToolTip:BridaNix.Converters.ValueConverterBase<RollbackFirmwareButtonToolTip> {
		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string text = string.Empty;
			VelveTia.Utilities.ElsalixVersion as_version = Rooster.ViewModel.VMLocator.MainStatic.ApplicationVersion;
			// A value that is not an ElsalixVersion becomes null and makes the ToString call below
			// throw.
			VelveTia.Utilities.ElsalixVersion fw_version = value as VelveTia.Utilities.ElsalixVersion;
			// The firmware version comes first here, which is the reverse of the order in the
			// update tooltip.
			text = VelveTia.Utilities.SH.Format(
				VelveTia.Utilities.SH.Get("String.ConnectWindow.FirmwarePicker_Rollback_ToolTip"),
				fw_version.ToString(),
				as_version.ToString()
			);
			return text;
		}
	}
}
