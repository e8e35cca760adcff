/*
 * Builds the property view model for a distributed program bus block: one channel view model per
 * block meter, paired with the input node at the same position. Added and removed meters in the
 * meter group keep the channel list in sync. A four-slot proxy shows a window of channels starting
 * at the scroll offset. Each change to the channel list or the offset first recomputes the maximum
 * offset, pulling the offset back if it is now too large, and then gives the proxy a new core for
 * the current window. The constructor builds the channels before the proxy, so the first core
 * already holds them.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Selectors;

using System.Collections.Specialized;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class DistributedProgramBusProperty_VM : BaseDSPBlockProperty_VM
    {
        /// <summary>
        /// Number of channel slots in each proxy core, and the window width subtracted from the
        /// channel count when the maximum offset is computed.
        /// </summary>
        private const int NUM_PROXY_INPUTS = 4;

        private BlockDistributedProgramBus _dpbBlock;
        private double _horizontalOffset;
        private double _maxHorizontalOffset;

        /// <summary>Constructor for DistributedProgramBusProperty_VM. </summary>
        /// <param name="blockVM">Target block</param>
        public DistributedProgramBusProperty_VM(Block_VM blockVM):base(blockVM)
        {
            // The block must be a BlockDistributedProgramBus, or this cast throws
            // InvalidCastException.
            _dpbBlock = (Model.BlockDistributedProgramBus) blockVM.Block;
            DpbChannelVMs = new ObservableCollection<DpbChannelProperty_VM>();
            // Existing meters are turned into channels before the handler is attached, so each
            // meter is added once; meters added later arrive through the handler.
            populateChannels();
            _meterGroup.CollectionChanged += new NotifyCollectionChangedEventHandler(_meterGroup_CollectionChanged);

            // The offset is still 0 here, so the first core shows the first four channels.
            DpbProxyVM = new DpbProxy_VM(getDpbCore());

            // Called after the proxy exists because moving the offset refreshes the proxy; with
            // offset 0 and a maximum of at least 0, no clamp happens here.
            updateMaxOffsets();
        }

        /// <summary>Gets the proxy meter view model. </summary>
        public DpbProxy_VM DpbProxyVM { get; private set; }

        /// <summary>Gets the collection of meter view models. </summary>
        public ObservableCollection<DpbChannelProperty_VM> DpbChannelVMs { get; private set; }

        /// <summary>Gets and sets the scroll offset in terms of number of channels. </summary>
        public double HorizontalOffset
        {
            get
            {
                return _horizontalOffset;
            }
            set
            {
                // The value is rounded to a whole channel before it is compared, so a scroll to
                // 2.4 stores 2 and raises no change if 2 is already stored. The setter does not
                // clamp; updateDpbProxy clamps it afterwards.
                if (Math.Round(value) != _horizontalOffset)
                {
                    _horizontalOffset = Math.Round(value);
                    RaisePropertyChanged("HorizontalOffset");
                    updateDpbProxy();
                }
            }
        }

        /// <summary>Gets and sets the maximum scroll offset in terms of number of channels. </summary>
        public double MaxHorizontalOffset
        {
            get
            {
                return _maxHorizontalOffset;
            }
            set
            {
                if (value != _maxHorizontalOffset)
                {
                    _maxHorizontalOffset = value;
                    RaisePropertyChanged("MaxHorizontalOffset");
                }
            }
        }

        /// <summary>
        /// Only Add and Remove change the channel list; other actions leave it as is but still
        /// refresh the proxy below.
        /// </summary>
        private void _meterGroup_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                foreach (Meter addedMeter in e.NewItems)
                {
                    // Each new meter's channel is appended at the end, whatever its position in
                    // the notification.
                    addInputChannel(addedMeter);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                foreach (Meter removedMeter in e.OldItems)
                {
                    // Removes each channel whose IsMatch returns true for the removed meter.
                    for (int index = 0; index < DpbChannelVMs.Count; index++)
                    {
                        if (DpbChannelVMs[index].IsMatch(removedMeter))
                        {
                            DpbChannelVMs.RemoveAt(index);
                        }
                    }
                }
            }
            // Recomputes the maximum offset and rebuilds the proxy core after every notification.
            updateDpbProxy();
        }

        /// <summary>Enable or disable all child meters. </summary>
        public void EnableMeters(bool enabled)
        {
            foreach (DpbChannelProperty_VM channel in DpbChannelVMs)
            {
                channel.EnableMeters(enabled);
            }
        }

        private void populateChannels()
        {
            foreach (Meter m in _dpbBlock.BlockMeters)
            {
                addInputChannel(m);
            }
        }

        /// <summary>
        /// Looks up the meter's position in BlockMeters to pair it with the input node at the same
        /// position, so the meter must be in BlockMeters and InputNodes must reach that position.
        /// </summary>
        private void addInputChannel(Meter meter)
        {
            int index = _dpbBlock.BlockMeters.IndexOf(meter);
            DpbChannelVMs.Add(new DpbChannelProperty_VM(base.BlockVM.InputNodes[index], new StandardMeter_VM(meter)));
        }

        /// <summary>
        /// Fills the four slots from the offset onward, repeating the last channel when fewer
        /// remain. With 3 channels and offset 0, the slots are 0, 1, 2, 2. With 6 channels and
        /// offset 2, they are 2, 3, 4, 5. With no channels, all slots stay null and the count is 0.
        /// </summary>
        private DpbCore getDpbCore()
        {
            DpbChannelProperty_VM[] channels = new DpbChannelProperty_VM[NUM_PROXY_INPUTS];
            int i = 0;
            // The setter stores only whole numbers, so this cast loses nothing.
            int channelIndex = (int)HorizontalOffset;

            if (DpbChannelVMs.Count > 0)
            {
                while (i < NUM_PROXY_INPUTS)
                {
                    channels[i] = DpbChannelVMs[channelIndex];
                    i++;
                    // Caps the next index at the last channel, which gives the repeated tail for
                    // short lists.
                    channelIndex = Math.Min(channelIndex + 1, DpbChannelVMs.Count - 1);
                }
            }
            return new DpbCore(DpbChannelVMs.Count, channels);
        }

        /// <summary>Updates the proxy ports to be replaced with a core that matches the current scroll offset. </summary>
        private void updateDpbProxy()
        {
            // The maximum is updated first, so the core is built from an offset that has already
            // been clamped.
            updateMaxOffsets();
            DpbProxyVM.ReplaceCoreVM(getDpbCore());
        }

        /// <summary>Updates the scroll position and maximum scroll offset based upon the current number of channels. </summary>
        private void updateMaxOffsets()
        {
            // For example, 6 channels give a maximum of 2, and 3 channels give 0.
            MaxHorizontalOffset = Math.Max(0, DpbChannelVMs.Count - NUM_PROXY_INPUTS);
            if (HorizontalOffset > MaxHorizontalOffset)
            {
                // This assignment goes through the setter, which refreshes the proxy itself.
                HorizontalOffset = MaxHorizontalOffset;
            }
        }
    } 
}
