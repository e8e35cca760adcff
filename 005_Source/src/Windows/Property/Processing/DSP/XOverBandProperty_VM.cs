/*
 * Holds the editable settings of one crossover band, each wrapping a model Parameter: optional low
 * and high cut filters, plus gain, delay, polarity invert and mute. A cut side exists only when
 * both its frequency and filter type parameters are supplied, which also sets LowCutAvailable or
 * HighCutAvailable. Changes are reported to the parent XOverPropertyBase_VM. Frequency changes
 * trigger a phase compensation reevaluation and, in simple mode, are copied into the linked
 * opposite-cut parameter. Filter type changes are synced through the parent, and mute changes
 * update the parent's mute-all state and the associated nodes.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class XOverBandProperty_VM : ViewModelBase
    {
        /// <summary>
        /// The crossover band type
        /// </summary>
        private CROSSOVER_BAND _crossoverBand;

        /// <summary>
        /// True if the low cut is available
        /// </summary>
        private bool _lowCutAvailable;

        /// <summary>
        /// True if the high cut is available
        /// </summary>
        private bool _highCutAvailable;

        /// <summary>
        /// The parent XOver properties VM
        /// </summary>
        private XOverPropertyBase_VM _xOverPropertyBaseVM;

        /// <summary>
        /// Node VMs associated with this band
        /// </summary>
        private Node_VM[] _associatedBlockStateNodeVMs;

        /// <summary>
        /// The ECM-linked High Cut Frequency parameter
        /// </summary>
        private Parameter _parameterLinkedHighCutFrequency;

        /// <summary>
        /// The ECM-linked Low Cut Frequency parameter
        /// </summary>
        private Parameter _parameterLinkedLowCutFrequency;

        /// <summary>
        /// The Low Cut PropertyObserver
        /// </summary>
        private PropertyObserver<SystemLevel_VM> _observerLowCutFrequency;

        /// <summary>
        /// The High Cut PropertyObserver
        /// </summary>
        private PropertyObserver<SystemLevel_VM> _observerHighCutFrequency;

        #region Constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        public XOverBandProperty_VM(CROSSOVER_BAND crossoverBand, XOverPropertyBase_VM xOVerPropertyBaseVM,
            Node_VM[] associatedBlockStateNodeVMs, Parameter parameterLowCutFrequency,
            Parameter parameterLowCutFilterType, Parameter parameterHighCutFrequency, Parameter parameterHighCutFilterType,
            Parameter parameterGain, Parameter parameterDelay, Parameter parameterInvert, Parameter parameterMute,
            Parameter parameterLinkedHighCutFrequency, Parameter parameterLinkedLowCutFrequency)
        {
            CrossoverBand = crossoverBand;
            _xOverPropertyBaseVM = xOVerPropertyBaseVM;
            // This array may be null; Mute_OnValueChanged checks for that before setting node mute
            // states.
            _associatedBlockStateNodeVMs = associatedBlockStateNodeVMs;
            // Either linked parameter may be null; in that case simple-mode mirroring is skipped
            // for that side, but phase compensation is still reevaluated.
            _parameterLinkedHighCutFrequency = parameterLinkedHighCutFrequency;
            _parameterLinkedLowCutFrequency = parameterLinkedLowCutFrequency;

            // If either parameter is null, LowCutFrequency and LowCutFilterType stay null,
            // LowCutAvailable stays false, and no observer or handler is attached. Code that uses
            // these properties must check LowCutAvailable or null first.
            if (parameterLowCutFrequency != null && parameterLowCutFilterType != null)
            {
                LowCutFrequency = new SystemLevel_VM(parameterLowCutFrequency, SYSTEMLEVEL_UNITS.HZ, 0,
                    SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);

                LowCutFilterType = new FilterType_VM(parameterLowCutFilterType);

                LowCutAvailable = true;

                // The observer is kept in a field, so it stays referenced as long as this band. It
                // calls lowCutFrequencyChanged with each new RealValue of the frequency view
                // model.
                _observerLowCutFrequency = new PropertyObserver<SystemLevel_VM>(LowCutFrequency)
                    .RegisterHandler(n => n.RealValue, n => { lowCutFrequencyChanged(n.RealValue); });

                // FilterType_VM raises OnValueChanged for user edits and also when its own
                // observer follows a model change. Either way, the parent sync and phase
                // reevaluation run.
                LowCutFilterType.OnValueChanged += LowCutFilterType_OnValueChanged;
            }

            // Same pattern as the low cut side. It is independent, so a band can have a low cut, a
            // high cut, both or neither.
            if (parameterHighCutFrequency != null && parameterHighCutFilterType != null)
            {
                HighCutFrequency = new SystemLevel_VM(parameterHighCutFrequency, SYSTEMLEVEL_UNITS.HZ, 0,
                    SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);

                HighCutFilterType = new FilterType_VM(parameterHighCutFilterType);

                HighCutAvailable = true;

                _observerHighCutFrequency = new PropertyObserver<SystemLevel_VM>(HighCutFrequency)
                    .RegisterHandler(n => n.RealValue, n => { highCutFrequencyChanged(n.RealValue); });

                HighCutFilterType.OnValueChanged += HighCutFilterType_OnValueChanged;
            }

            // Gain, delay, invert and mute are created on every band, whether or not it has cut
            // filters.
            Gain = new SystemLevel_VM(parameterGain, SYSTEMLEVEL_UNITS.DB, 1, SYSTEMLEVEL_UNITS.DEFAULT,
                SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL);

            Delay = new SystemLevel_VM(parameterDelay, SYSTEMLEVEL_UNITS.SEC, 6, SYSTEMLEVEL_UNITS.MSEC,
                SYSTEMLEVEL_UNITS.SEC, SystemLevelOffsetMode.NORMAL);
            
            Invert = new Bool_VM(parameterInvert);

            Mute = new Bool_VM(parameterMute);
            // Running the handler once before subscribing pushes the initial mute state onto the
            // associated nodes and has the parent reevaluate mute-all. The subscription that
            // follows handles later changes.
            Mute_OnValueChanged(Mute.Value);
            Mute.OnValueChanged += Mute_OnValueChanged;

            // The ten filter type orders offered for selection, in the order they are added.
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
        }

        #endregion

        #region Commands Methods

        /// <summary>
        /// Select Me
        /// </summary>
        public void SelectMe()
        {
            // Selection is managed by the parent, which receives this band.
            _xOverPropertyBaseVM.SelectMe(this);
        }
        
        #endregion

        #region Bindable Properties

        /// <summary>
        /// XOver Properties ViewModel
        /// </summary>
        public XOverPropertyBase_VM XOverPropertyBaseVM
        {
            get { return _xOverPropertyBaseVM; }
        }

        /// <summary>
        /// The Low Cut Frequency
        /// </summary>
        public SystemLevel_VM LowCutFrequency { get; private set; }

        /// <summary>
        /// The Low Cut Filter Type
        /// </summary>
        public FilterType_VM LowCutFilterType { get; private set; }

        /// <summary>
        /// The High Cut Frequency
        /// </summary>
        public SystemLevel_VM HighCutFrequency { get; private set; }

        /// <summary>
        /// The High Cut Filter Type
        /// </summary>
        public FilterType_VM HighCutFilterType { get; private set; }
        
        /// <summary>
        /// The Gain
        /// </summary>
        public SystemLevel_VM Gain { get; private set; }

        /// <summary>
        /// The Delay
        /// </summary>
        public SystemLevel_VM Delay { get; private set; }

        /// <summary>
        /// The Mute
        /// </summary>
        public Bool_VM Mute { get; private set; }

        /// <summary>
        /// The Invert
        /// </summary>
        public Bool_VM Invert { get; private set; }

        /// <summary>
        /// A collection of the XOver filter type orders
        /// </summary>
        public ObservableCollection<FILTER_TYPE_ORDER> FilterTypes { get; private set; }

        /// <summary>
        /// The crossover band
        /// </summary>
        public CROSSOVER_BAND CrossoverBand
        {
            get { return _crossoverBand; }
            set
            {
                if (value != _crossoverBand)
                {
                    _crossoverBand = value;
                    RaisePropertyChanged("CrossoverBand");
                }
            }
        }

        /// <summary>
        /// True if the low cut is available
        /// </summary>
        public bool LowCutAvailable
        {
            get { return _lowCutAvailable; }
            set
            {
                if (value != _lowCutAvailable)
                {
                    _lowCutAvailable = value;
                    RaisePropertyChanged("LowCutAvailable");
                }
            }
        }

        /// <summary>
        /// True if the high cut is available
        /// </summary>
        public bool HighCutAvailable
        {
            get { return _highCutAvailable; }
            set
            {
                if (value != _highCutAvailable)
                {
                    _highCutAvailable = value;
                    RaisePropertyChanged("HighCutAvailable");
                }
            }
        }

        #endregion

        #region ECM Parameter Changed Events

        /// <summary>
        /// Low Cut Frequency Changed
        /// </summary>
        private void lowCutFrequencyChanged(float newValue)
        {
            // For example, with SimpleMode on and a linked parameter present, a low cut RealValue
            // of 250 is converted with Float_ToECM and written to the linked high cut parameter.
            // With SimpleMode off, only the phase compensation step runs.
            if (_xOverPropertyBaseVM.SimpleMode.Value && _parameterLinkedHighCutFrequency != null)
            {
                _parameterLinkedHighCutFrequency.RealValue = Model_ParamConverters.Float_ToECM(newValue);
            }
            _xOverPropertyBaseVM.ReevaluatePhaseCompensation();
        }

        /// <summary>
        /// Low Cut Filter Type Changed
        /// </summary>
        private void LowCutFilterType_OnValueChanged(FILTER_TYPE_ORDER newValue)
        {
            // The parent sync is called before the phase compensation reevaluation, so the
            // reevaluation runs after the sync has returned.
            _xOverPropertyBaseVM.SyncAllFilterTypes(newValue);
            _xOverPropertyBaseVM.ReevaluatePhaseCompensation();
        }

        /// <summary>
        /// High Cut Frequency Changed
        /// </summary>
        private void highCutFrequencyChanged(float newValue)
        {
            // Mirror of lowCutFrequencyChanged: in simple mode the high cut value is copied to the
            // linked low cut parameter, and phase compensation is reevaluated in every mode.
            if (_xOverPropertyBaseVM.SimpleMode.Value && _parameterLinkedLowCutFrequency != null)
            {
                _parameterLinkedLowCutFrequency.RealValue = Model_ParamConverters.Float_ToECM(newValue);
            }
            _xOverPropertyBaseVM.ReevaluatePhaseCompensation();
        }

        /// <summary>
        /// High Cut Filter Type Changed
        /// </summary>
        private void HighCutFilterType_OnValueChanged(FILTER_TYPE_ORDER newValue)
        {
            // Same sequence as for the low cut type: sync through the parent first, then
            // reevaluate phase compensation.
            _xOverPropertyBaseVM.SyncAllFilterTypes(newValue);
            _xOverPropertyBaseVM.ReevaluatePhaseCompensation();
        }

        /// <summary>
        /// Mute On Value Changed
        /// </summary>
        private void Mute_OnValueChanged(bool newValue)
        {
            // The parent's mute-all state is reevaluated before the node states are set.
            _xOverPropertyBaseVM.ReevaluateMuteAll();
            if (_associatedBlockStateNodeVMs != null)
            {
                // Each associated node takes this band's mute value directly, so muting the band
                // mutes every node in the array.
                foreach (Node_VM nodeVM in _associatedBlockStateNodeVMs)
                {
                    nodeVM.IsMuted = newValue;
                }
            }
        }

        #endregion
    }
}
