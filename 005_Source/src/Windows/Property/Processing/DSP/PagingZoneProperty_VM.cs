/*
 * Property view model for a paging zone block, usable alone or inside a room processor. An index
 * map chooses the control parameter and meter positions for page gain, ducker depth, ducker
 * ramp-back time and the meter. The block's zones become a collection of zone info view models.
 * When the parent is a RoomProcessorBlock_VM, InUse follows the parent's InUse through a property
 * observer that copies each change into the meter's IsInUse; otherwise InUse reads the meter's own
 * flag. The short constructors chain down to the full one, using the default map and no parent.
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
    public class PagingZoneProperty_VM: Paging_RC.BaseZoneBlockProp_VM 
    {
        /// <summary>
        /// Keeps a reference to the observer for as long as this view model exists; it stays null
        /// without a room processor parent.
        /// </summary>
        private PropertyObserver<RoomProcessorBlock_VM> _roomProcessorObserver;
        private RoomProcessorBlock_VM _roomProcessorBlockVM;

        private IPagingZoneBlock _block;

        public SystemLevel_VM PageGain { get; private set; }
        public SystemLevel_VM DuckerDepth { get; private set; }
        public SystemLevel_VM DuckerRampBackTime { get; private set; }
        public StandardMeter_VM Meter { get; private set; }
        public Collection_VM<PagingZone> ZoneInfoVMs { get; private set; }
        public bool IsEmergency
        {
            get
            {
                // Reads the first zone only, so Zones must not be empty.
                return _block.Zones[0].IsEmergency;
            }
        }

        public bool InUse
        {
            get
            {
                // With a room processor parent this reads the parent's flag directly; the meter's
                // copy is kept in step by the observer.
                return _roomProcessorBlockVM != null ? _roomProcessorBlockVM.InUse : Meter.IsInUse; 
            }
            // The setter writes only the meter's flag.
            private set
            {
                Meter.IsInUse = value;
            }
        }

        /// <summary>
        /// Default map: page source 0, page active 1, page gain 2, ducker depth 3, ramp-back time
        /// 4, meter 0.
        /// </summary>
        public PagingZoneProperty_VM(Block_VM blockVM) : this(blockVM, new PagingZonePropertyIndexMap(0, 1, 2, 3, 4, 0)) { }

        public PagingZoneProperty_VM(Block_VM blockVM, PagingZonePropertyIndexMap indexMap)
            : this(blockVM, null, indexMap)
        {
        }

        public PagingZoneProperty_VM(Block_VM blockVM, Block_VM parentBlockVM, PagingZonePropertyIndexMap indexMap)
            : base(blockVM, parentBlockVM)
        {
            // The block must implement IPagingZoneBlock, or this cast throws.
            _block = (IPagingZoneBlock)blockVM.Block;

            PageGain = new SystemLevel_VM(_paramGroupECM[indexMap.PageGain],
                SYSTEMLEVEL_UNITS.DB, 0);
            DuckerDepth = new SystemLevel_VM(_paramGroupECM[indexMap.DuckerDepth],
                SYSTEMLEVEL_UNITS.DB, 0);
            // Ramp-back time is shown in seconds, with 1 passed where the other levels pass 0.
            DuckerRampBackTime = new SystemLevel_VM(_paramGroupECM[indexMap.DuckerRampBackTime],
                SYSTEMLEVEL_UNITS.SEC, 1);

            Meter = new StandardMeter_VM(_meterGroup[indexMap.Meter]);

            ZoneInfoVMs = new Collection_VM<PagingZone>(_block.Zones, createZoneInfoVM);

            // An as-cast gives null for a null parent, which is what the shorter constructors
            // pass, and for any parent of another type.
            _roomProcessorBlockVM = parentBlockVM as RoomProcessorBlock_VM;
            if (_roomProcessorBlockVM != null)
            {
                // Copies the parent's current state into the meter before the observer starts
                // pushing later changes.
                InUse = _roomProcessorBlockVM.InUse;
                _roomProcessorObserver = new PropertyObserver<RoomProcessorBlock_VM>(_roomProcessorBlockVM).
                    RegisterHandler(n => n.InUse, n => {InUse = n.InUse;});
            }

        }

        private IMatchable createZoneInfoVM(object modelObject)
        {
            return new PagingZoneInfo_VM((PagingZone)modelObject);
        }

        public void EnableMeters(bool enabled)
        {
            Meter.IsVisible = enabled;
        }
            

    }
   /// <summary>
   /// Positions in the block's control parameter group and meter group that PagingZoneProperty_VM
   /// reads.
   /// </summary>
   public struct PagingZonePropertyIndexMap
    {
        public int PageSourceIndex;
        public int PageActive;
        public int PageGain;
        public int DuckerDepth;
        public int DuckerRampBackTime;
        public int Meter;

        public PagingZonePropertyIndexMap(int pageSourceIndex, int pageActive, int pageGain, 
            int duckerDepth, int duckerRampBackTime, int meter)
        {
            PageSourceIndex = pageSourceIndex;
            PageActive = pageActive;
            PageGain = pageGain;
            DuckerDepth = duckerDepth;
            DuckerRampBackTime = duckerRampBackTime;
            Meter = meter;
        }
    }
}
