/*
 * Property view model for a paging station block that opens itself on request. It listens on the
 * UI messenger for the "Show Paging Station Properties" message. If the payload names its own
 * station, it runs the workspace's ShowBlockProperties command with itself as the argument. When
 * the station model reports its deletion, both the deletion handler and the messenger registration
 * are removed.
 */
using System;
using Elsalix.VelveTia.Enums;
using GalaSoft.MvvmLight;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.Paging_RC
{
    public class BaseStationBlockProp_VM : BaseDSPBlockProperty_VM
    {
        #region Constructors

        public BaseStationBlockProp_VM(Elsalix.Rooster.ViewModel.ProcessingWorkspace.Block_VM blockVM)
            : base(blockVM)
        {
            _station = (blockVM.Block as IPagingStationBlock).Station;

            VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this as Object, "Show Paging Station Properties", handleShowStationProperty);
            _station.OnObjectDeleted += new Elsalix.VelveTia.MVVM.ObservableObject.ObjectDeletedHandler(station_OnObjectDeleted);
        }
        #endregion

        #region Events and Associated Event Handlers
        void station_OnObjectDeleted(object sender)
        {
            // Removing a newly built delegate works because delegates compare equal by target and
            // method.
            _station.OnObjectDeleted -= new Elsalix.VelveTia.MVVM.ObservableObject.ObjectDeletedHandler(station_OnObjectDeleted);
            VMLocator.MainStatic.UIMessenger.Unregister<MessagingPayload>(this, handleShowStationProperty);
        }
        #endregion
        #region Methods

        private void handleShowStationProperty(MessagingPayload payload)
        {
            PagingStation station = payload.Parameter as PagingStation;

            // Reference comparison. A payload parameter that is not a PagingStation becomes null
            // and never matches, since _station was already dereferenced in the constructor.
            if (station == _station)
            {
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowBlockProperties.Execute(this);
            }
        }
        #endregion

        #region Member Variables

        private PagingStation _station;
        #endregion
    }
}
