/*
 * Property view model for an emergency paging zone block. It wraps the page gain control parameter
 * as a dB level, the first block meter as a meter view model, and the block's zone list as a
 * collection of zone info view models built by a factory method.
 */
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Paging;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging;


namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class EmergencyPagingZoneProperty_VM:BaseDSPBlockProperty_VM
    {
        private const int _pageSourceIndexECMIndex = 0;
        private const int _pageActiveECMIndex = 1;
        private const int _pageGainECMIndex = 2;

        private const int _meterIndex = 0;

        BlockPagingZone _block;

        public SystemLevel_VM PageGain { get; private set; }
        public StandardMeter_VM Meter { get; private set; }
        public Collection_VM<PagingZone> ZoneInfoVMs { get; private set; }

        public EmergencyPagingZoneProperty_VM(Block_VM blockVM): base(blockVM)
        {
            // The block must be a BlockPagingZone, or this cast throws.
            _block = (BlockPagingZone) blockVM.Block;

            // Reads position 2 of the control parameter group, as set by _pageGainECMIndex.
            PageGain = new SystemLevel_VM(_paramGroupECM[_pageGainECMIndex],
                SYSTEMLEVEL_UNITS.DB, 0);

            Meter = new StandardMeter_VM(_meterGroup[_meterIndex]);

            // createZoneInfoVM is passed as the factory that wraps each PagingZone model object.
            ZoneInfoVMs = new Collection_VM<PagingZone>(_block.Zones, createZoneInfoVM);

        }

        private IMatchable createZoneInfoVM(object modelObject)
        {
            return new PagingZoneInfo_VM((PagingZone)modelObject);
        }

        /// <summary>
        /// Only changes the meter's visibility.
        /// </summary>
        public void EnableMeters(bool enabled)
        {
            Meter.IsVisible = enabled;
        }

    }
}
