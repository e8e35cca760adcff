/*
 * EXP0 expansion view model. Drag-and-drop highlighting goes straight to the base class's own
 * highlight and unhighlight calls. The port lookup answers only for the EXP family, and it answers
 * with the port this device sits on.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class Exp0_VM : ExpansionBase_VM
    {
        public Exp0_VM(DEVICE_MODEL model, Port_VM port, Elsalix.Rooster.Model.Device device)
            : base(model, port, device)
        {
        }

        public override void HighlightDropTargets(string dragType, FAMILY_TYPE dragSourceFamily, Port_VM dragSourcePortVM, bool isRADPortDrag)
        {
            base.HighlightAsDropTarget(dragType, dragSourceFamily, dragSourcePortVM, isRADPortDrag);
        }

        public override void UnhighlightDropTargets()
        {
            base.UnhighlightAsDropTarget();
        }

        public override Port_VM GetFirstAvailblePortByFamily(FAMILY_TYPE family)
        {
            Port_VM portVM = null;

            // On EXP0, we are the first available port per family
            if (family == FAMILY_TYPE.EXP)
            {
                portVM = this.PortVM;
            }

            return portVM;
        }
    }
}
