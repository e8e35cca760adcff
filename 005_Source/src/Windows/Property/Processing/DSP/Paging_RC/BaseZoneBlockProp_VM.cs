/*
 * Property view model for a paging zone block that opens its own properties on request. On the
 * "Show Paging Zone Properties" message, it looks for the payload's zone among the block's zones
 * and, on a match, runs ShowBlockProperties with itself as the argument. If the parent block view
 * model is a RoomProcessorBlock_VM, the parent's InUse flag must also be true; any other parent
 * type counts as in use. Both registrations are undone when the block model reports its deletion.
 */
using System;
using Elsalix.VelveTia.Enums;
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.Paging_RC
{
    public class BaseZoneBlockProp_VM : BaseDSPBlockProperty_VM
    {
        #region Constructors

        public BaseZoneBlockProp_VM(Elsalix.Rooster.ViewModel.ProcessingWorkspace.Block_VM blockVM,Block_VM parentBlockVM)
            : base(blockVM)
        {
            _parentBlockVM = parentBlockVM;
            _zones = (blockVM.Block as IPagingZoneBlock).Zones;

            VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this as Object, "Show Paging Zone Properties", handleShowZoneProperty);
            // Deletion is watched on the block model itself, not on any zone in it.
            BlockVM.Block.OnObjectDeleted += new Elsalix.VelveTia.MVVM.ObservableObject.ObjectDeletedHandler(Block_OnObjectDeleted);
        }
        #endregion
        #region Events and Associated Event Handlers
        void Block_OnObjectDeleted(object sender)
        {
            BlockVM.Block.OnObjectDeleted -= new Elsalix.VelveTia.MVVM.ObservableObject.ObjectDeletedHandler(Block_OnObjectDeleted);
            VMLocator.MainStatic.UIMessenger.Unregister<MessagingPayload>(this, handleShowZoneProperty);
        }
        #endregion
        #region Methods

        private void handleShowZoneProperty(MessagingPayload payload)
        {
            PagingZone zone = payload.Parameter as PagingZone;
            Boolean inUse;

            // The loop does not stop at a match, so a zone listed twice in _zones runs the command
            // twice.
            foreach (PagingZone z in _zones)
            {
                if (zone == z)
                {
                    inUse = true;
                    if ((object)_parentBlockVM is RoomProcessorBlock_VM)
                    {
                        inUse = ((object)_parentBlockVM as RoomProcessorBlock_VM).InUse;
                    }

                    if (inUse)
                    {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowBlockProperties.Execute(this);
                    }
                }
            }
        }
        #endregion

        #region Member Variables
        Block_VM _parentBlockVM;
        private PagingZoneList _zones;
        #endregion
    }
}
