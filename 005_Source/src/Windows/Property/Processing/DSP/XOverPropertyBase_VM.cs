/*
 * Shared crossover logic for the two-band and four-band property view models. It owns the
 * simple-mode and table-visibility flags from the GUI group, the filter-type choices, the selected
 * band index, and the band list, which derived constructors fill from low to high. It keeps the
 * block-level mute-all checkbox and the per-band mute flags in step in both directions. The
 * _muteIgnore flag stops each direction's write from echoing back to the other.
 * ReevaluatePhaseCompensation sets the PhaseCompensation flag from band count, cutoffs and filter
 * types, so derived classes must assign that flag before calling it.
 */
using System;
using System.Collections.ObjectModel;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;


namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class XOverPropertyBase_VM : BaseDSPBlockProperty_VM
    {
        /// <summary>
        /// GUI slot 0 holds the simple-mode flag and slot 1 holds the table-visibility flag.
        /// </summary>
        private const int _simpleModeGUIIndex = 0;
        private const int _tableGUIIndex = 1;

        /// <summary>
        /// True while one side of the mute sync is being written, so that the reaction on the other
        /// side returns early instead of writing back.
        /// </summary>
        private bool _muteIgnore;
        private int _selectedBandIndex;

        public XOverPropertyBase_VM(Block_VM blockVM, bool isStereo)
            : base(blockVM)
        {
            IsStereo = isStereo;

            // SimpleMode is created here so that derived constructors can subscribe to it before
            // they add their bands.
            SimpleMode = new Bool_VM(_paramGroupGUI[_simpleModeGUIIndex]);
            IsTableVisible = new Bool_VM(_paramGroupGUI[_tableGUIIndex]);

            XOverBands = new ObservableCollection<XOverBandProperty_VM>();

            // After the checkbox is set up as mute-all, its changes are routed to
            // BlockStateCheckBoxValue_OnValueChanged, which pushes them to every band.
            SetupBlockStateCheckbox(null, BLOCK_STATE_CHECKBOX_TYPE.MUTEALL);
            BlockStateCheckBoxValue.OnValueChanged += BlockStateCheckBoxValue_OnValueChanged;
            // The filter-type choices are the same list for every band and every cut.
            FilterTypes = new ObservableCollection<FILTER_TYPE_ORDER>();
            FilterTypes.Add(FILTER_TYPE_ORDER.FIRST_ORDER);
            FilterTypes.Add(FILTER_TYPE_ORDER.LR_12);
            FilterTypes.Add(FILTER_TYPE_ORDER.LR_24);
            FilterTypes.Add(FILTER_TYPE_ORDER.LR_48);
            FilterTypes.Add(FILTER_TYPE_ORDER.BW_12);
            FilterTypes.Add(FILTER_TYPE_ORDER.BW_18);
            FilterTypes.Add(FILTER_TYPE_ORDER.BW_24);
            FilterTypes.Add(FILTER_TYPE_ORDER.BES_12);
            FilterTypes.Add(FILTER_TYPE_ORDER.BES_18);
            FilterTypes.Add(FILTER_TYPE_ORDER.BES_24);
            // XOverBands is still empty at this point, so no unmuted band is found and the
            // checkbox is set to true, with _muteIgnore guarding the write.
            ReevaluateMuteAll();
        }

        /// <summary>
        /// A null band is ignored. A band that is not in the list gives an index of -1, as IndexOf
        /// returns.
        /// </summary>
        public void SelectMe(XOverBandProperty_VM me)
        {
            if (me != null)
            {
                SelectedBandIndex = XOverBands.IndexOf(me);
            }
        }

        /// <summary>
        /// Only acts in simple mode. It sets every cut that a band has to the given order and skips
        /// the side that a band lacks, such as the low band's low cut.
        /// </summary>
        public void SyncAllFilterTypes(FILTER_TYPE_ORDER newFilterTypeOrder)
        {
            if (SimpleMode.Value)
            {
                foreach (var xOverBand in XOverBands)
                {
                    if (xOverBand.LowCutAvailable)
                    {
                        xOverBand.LowCutFilterType.Value = newFilterTypeOrder;
                    }

                    if (xOverBand.HighCutAvailable)
                    {
                        xOverBand.HighCutFilterType.Value = newFilterTypeOrder;
                    }
                }
            }
        }

        /// <summary>
        /// Two or fewer bands always give false. In simple mode, the first band's high-cut type
        /// decides on its own. Otherwise the neighbouring cutoffs must match exactly, every
        /// available cut must use the first band's high-cut type, and that type must not be
        /// FIRST_ORDER.
        /// </summary>
        public void ReevaluatePhaseCompensation()
        {
            if (XOverBands.Count <= 2)
            {
                PhaseCompensation.Value = false;
                return;
            }

            if (SimpleMode.Value)
            {
                // Only the first band's high cut is checked, because in simple mode the filter
                // types are expected to be kept equal by SyncAllFilterTypes.
                if (XOverBands[0].HighCutFilterType.Value != FILTER_TYPE_ORDER.FIRST_ORDER)
                {
                    PhaseCompensation.Value = true;
                }
                else
                {
                    PhaseCompensation.Value = false;
                }

                return;
            }

            // Example with four bands: high/low cut pairs of 200/200, 1000/1000 and 5000/4000 fail
            // on the third pair, so the result is false.
            var match = true;

            // reject unless cutoff frequencies match
            for (int i = 0; i < XOverBands.Count; i++)
            {
                // Each band is compared with the next one up, which relies on XOverBands being
                // ordered from low to high; the last band has no next band and is skipped.
                if (i + 1 < XOverBands.Count)
                {
                    var band = XOverBands[i];
                    var nextBand = XOverBands[i + 1];

                    // Exact equality of RealValue, so even a tiny difference between facing
                    // cutoffs disables compensation.
                    if (band.HighCutFrequency.RealValue != nextBand.LowCutFrequency.RealValue)
                    {
                        match = false;
                        break;
                    }
                }
            }

            // if still believe they are matched, do additional checks
            if (match)
            {
                // use first band for filter type
                var sampleFilterType = XOverBands[0].HighCutFilterType.Value;

                // reject unless all filter types are the same
                for (int i = 1; i < XOverBands.Count; i++)
                {
                    // The loop starts at 1 because the first band's only cut is the high cut used
                    // as the sample, and the low band has no low cut to check.
                    var band = XOverBands[i];

                    if (band.LowCutAvailable)
                    {
                        if (sampleFilterType != band.LowCutFilterType.Value)
                        {
                            match = false;
                            break;
                        }
                    }

                    if (band.HighCutAvailable)
                    {
                        if (sampleFilterType != band.HighCutFilterType.Value)
                        {
                            match = false;
                            break;
                        }
                    }
                }

                if (sampleFilterType == FILTER_TYPE_ORDER.FIRST_ORDER)
                {
                    // 6dB slopes match at cutoff, so no phase difference
                    match = false;
                }
            }

            // Any single mismatch in frequency or type, or a first-order sample, leaves match
            // false.
            PhaseCompensation.Value = match;
        }

        /// <summary>
        /// Writes each band's mute while _muteIgnore is set, so ReevaluateMuteAll returns at once
        /// if it is reached during these writes.
        /// </summary>
        public void ResetMuteOnAllFilters(bool value)
        {
            _muteIgnore = true;
            foreach (var xOverBand in XOverBands)
            {
                xOverBand.Mute.Value = value;
            }
            _muteIgnore = false;
        }

        /// <summary>
        /// The checkbox becomes true only when every band is muted, and an empty list counts as all
        /// muted. For example, mutes of true, false, true give false.
        /// </summary>
        public void ReevaluateMuteAll()
        {
            if (_muteIgnore)
            {
                return;
            }

            var newValue = true;
            foreach (var xOverBand in XOverBands)
            {
                if (xOverBand.Mute.Value == false)
                {
                    newValue = false;
                    break;
                }
            }

            // The guard keeps BlockStateCheckBoxValue_OnValueChanged from treating this write as a
            // user action. Without it, a false here would unmute every band.
            _muteIgnore = true;
            BlockStateCheckBoxValue.Value = newValue;
            _muteIgnore = false;
        }

        #region Properties
        public Bool_VM SimpleMode { get; private set; }
        
        public Bool_VM PhaseCompensation { get; protected set; }

        public Bool_VM IsTableVisible { get; private set; }

        public bool IsStereo { get; private set; }

        public ObservableCollection<XOverBandProperty_VM> XOverBands { get; private set; }

        public ObservableCollection<FILTER_TYPE_ORDER> FilterTypes { get; private set; }

        /// <summary>
        /// Raises a change only when the index actually changes, so setting the same band again
        /// does not notify the view.
        /// </summary>
        public int SelectedBandIndex
        {
            get
            {
                return _selectedBandIndex;
            }
            set
            {
                if (value != _selectedBandIndex)
                {
                    _selectedBandIndex = value;
                    RaisePropertyChanged("SelectedBandIndex");
                }
            }
        }
        #endregion

        /// <summary>
        /// A change of the mute-all checkbox is pushed to every band, unless ReevaluateMuteAll is
        /// the one writing the checkbox.
        /// </summary>
        private void BlockStateCheckBoxValue_OnValueChanged(bool newValue)
        {
            if (!_muteIgnore)
            {
                ResetMuteOnAllFilters(newValue);
            }
        }
    }
}
