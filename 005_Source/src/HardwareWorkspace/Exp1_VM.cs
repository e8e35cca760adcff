/*
 * Presents an expansion unit that holds a row of RAD ports and leads, through ExpansionPortVM, to
 * a further expansion unit. Each query (drop-target highlighting, free-port search, device lookup
 * and audio-port lookup) is answered from its own Rads first and then passed down to the child
 * expansion, so one call on the first unit walks the chain. The lookups stop at a child whose
 * model is EXP0.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
	public class Exp1_VM : ExpansionBase_VM
	{
		#region Properties

		public ObservableCollection<Port_VM> Rads { get; set; }

		#endregion

		#region Construction

		public Exp1_VM(DEVICE_MODEL model, Port_VM port, Device device)
			: base(model, port, device)
		{
			Rads = new ObservableCollection<Port_VM>();

			// Runs after Rads is created so the RAD port group is given that collection rather
			// than null.
			setupPalettePortGroups();
		}

		#endregion

		#region Methods

		public override void HighlightDropTargets(string dragType, FAMILY_TYPE dragSourceFamily, Port_VM dragSourcePortVM, bool isRADPortDrag)
		{
			// Highlights this unit itself, then each device sitting in a RAD port, then recurses
			// into whatever is configured on the expansion port.
			HighlightAsDropTarget(dragType, dragSourceFamily, dragSourcePortVM, isRADPortDrag);

			// Highlight dropable items.
			foreach (Port_VM port in Rads)
				(port.ConfiguredDeviceVM as Device_VM).HighlightAsDropTarget(dragType, dragSourceFamily, dragSourcePortVM, isRADPortDrag);

			if (ExpansionPortVM.ConfiguredDeviceVM != null)
				(ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).HighlightDropTargets(dragType, dragSourceFamily, dragSourcePortVM, isRADPortDrag);
		}

		public override void UnhighlightDropTargets()
		{
			UnhighlightAsDropTarget();

			// Unhighlight dropable items.
			foreach (Port_VM port in Rads)
				(port.ConfiguredDeviceVM as Device_VM).UnhighlightAsDropTarget();

			if (ExpansionPortVM.ConfiguredDeviceVM != null)
				(ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).UnhighlightDropTargets();
		}

		public override Port_VM GetFirstAvailblePortByFamily(FAMILY_TYPE family)
		{
			Port_VM portVM = null;

			if (family == FAMILY_TYPE.RAD || family == FAMILY_TYPE.DR)
			{
				// Look for an available port in our child devices.
				foreach (Port_VM port in Rads)
				{
					// A port counts as free when its configured device has model NONE, and RAD and
					// DR requests share the RAD ports here. The cast result is used without a null
					// check, so every port must carry a Device_VM.
					if ((port.ConfiguredDeviceVM as Device_VM).Model == DEVICE_MODEL.NONE)
					{
						portVM = port;
						break;
					}
				}

				// Next look in the child EXP device.
				if (portVM == null)
					portVM = (ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstAvailblePortByFamily(family);
			}
			else if (family == FAMILY_TYPE.EXP)
			{
				// This Exp device does not have EXP port type.

				// Next look in the child EXP device.
				if ((ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).Model == DEVICE_MODEL.EXP0)
					portVM = ExpansionPortVM;
				else
					portVM = (ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstAvailblePortByFamily(FAMILY_TYPE.EXP);
			}

			// Null when no port is free along the chain or the family is not RAD, DR or EXP. For
			// EXP, a child of model EXP0 makes this unit's own expansion port the answer;
			// otherwise the child is asked.
			return portVM;
		}

		public override Device_VM GetFirstMatchingDeviceVM(Device device)
		{
			Device_VM deviceVM = null;

			// Search for the device in the child device ports.
			foreach (Port_VM port in Rads)
			{
				if ((port.ConfiguredDeviceVM as Device_VM).IsMatch(device))
				{
					deviceVM = port.ConfiguredDeviceVM as Device_VM;
					break;
				}
			}

			if (deviceVM != null)
				return deviceVM;
			else
			{
				// An EXP0 child ends the chain, so the search goes further only into a real
				// expansion.
				if ((ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).Model != DEVICE_MODEL.EXP0)
					deviceVM = (ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstMatchingDeviceVM(device);
			}

			return deviceVM;
		}

		public override AudioPort_VM GetFirstMatchingAudioPortVM(AudioPort audioPort)
		{
			AudioPort_VM audioPortVM = null;

			foreach (PortGroup_VM portGroup in PortGroups)
			{
				foreach (Port_VM port in portGroup.Ports)
				{
					// Only ports holding a Rad_VM are searched, and each Rad_VM checks its own
					// audio ports. The first non-null match stops the scan.
					if (port.ConfiguredDeviceVM is Rad_VM)
					{
						audioPortVM = (port.ConfiguredDeviceVM as Rad_VM).GetFirstMatchingAudioPortVM(audioPort);

						if (audioPortVM != null)
							break;
					}
				}
			}

			if (audioPortVM != null)
				return audioPortVM;
			else
			{
				// Next look in the child EXP device.
				if ((ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).Model != DEVICE_MODEL.EXP0)
					audioPortVM = (ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstMatchingAudioPortVM(audioPort);
			}

			return audioPortVM;
		}

		/// <summary>
		/// Creates the port palette port groups, which are bindings for each port pin list.
		/// These are used for drag and drop ports.
		/// </summary>
		void setupPalettePortGroups()
		{
			PortGroups = new ObservableCollection<PortGroup_VM>();
			PortGroups.Add(new PortGroup_VM(FAMILY_TYPE.RAD, Rads));
		}

		#endregion
	}
}
