/*
 * Defines a map of control parameter positions and the priority selector property view model that
 * reads through it. The view model wraps the default input selection in a node selector and the
 * detector threshold, low and high cut, hold time and ramp-back time as level view models. It
 * creates one priority view model for each position in PriIndexList, numbered from 1 in list
 * order, and each of them shares the auto-selected parameter. DetectorSettingsVisible is a view
 * flag that raises a change notification only when its value actually changes.
 */
using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Selectors;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public struct PrioritySelectorPropertyIndexMap
    {
        public int DefaultSelect;
        public int DetectThreshold;
        public int DetectLowCut;
        public int DetectHighCut;
        public int DetectRampTime;
        public int DetectHoldTime;
        public int AutoSelected;
        /// <summary>
        /// Array order sets the priority numbers. An empty array gives no priorities, and a null
        /// array makes the view model constructor throw in its foreach.
        /// </summary>
        public int[] PriIndexList;
        /// <summary>
        /// The parameter order differs from the field order: detectRampTime comes before
        /// detectHoldTime, and priIndexList comes before autoSelected.
        /// </summary>
        public PrioritySelectorPropertyIndexMap(int defaultSelect, int detectThreshold,
            int detectLowCut, int detectHighCut, int detectRampTime, int detectHoldTime, 
            int [] priIndexList, int autoSelected) 
        {
            DefaultSelect = defaultSelect;
            DetectThreshold = detectThreshold;
            DetectLowCut = detectLowCut;
            DetectHighCut = detectHighCut;
            DetectRampTime = detectRampTime;
            DetectHoldTime = detectHoldTime;
            AutoSelected = autoSelected;
            PriIndexList = priIndexList;
        }

    }

    class PrioritySelectorProperty_VM : BaseDSPBlockProperty_VM
    {
        /// <summary>
        /// The detector settings start hidden.
        /// </summary>
        private bool _detectorSettingsVisible = false;

        /// <summary>
        /// Default map: default select 0, threshold 1, low cut 2, high cut 3, ramp time 4, hold
        /// time 5, priorities at 6 and 7, auto-selected 8.
        /// </summary>
        public PrioritySelectorProperty_VM(Block_VM blockVM): this(blockVM, 
            new PrioritySelectorPropertyIndexMap(0, 1, 2, 3, 4, 5, new int [] {6, 7}, 8))

        {
        }

        public PrioritySelectorProperty_VM(Block_VM blockVM, PrioritySelectorPropertyIndexMap indexMap)
            : base(blockVM)
        {
            InputSelectorVM = new NodeSelector_VM(blockVM, _paramGroupECM[indexMap.DefaultSelect], true);

            DetectorThreshold = new SystemLevel_VM(_paramGroupECM[indexMap.DetectThreshold],
                SYSTEMLEVEL_UNITS.DBFS, 0);
            DetectorLowCut = new SystemLevel_VM(_paramGroupECM[indexMap.DetectLowCut],
                SYSTEMLEVEL_UNITS.HZ, 0);
            DetectorHighCut = new SystemLevel_VM(_paramGroupECM[indexMap.DetectHighCut],
                SYSTEMLEVEL_UNITS.HZ, 0);
            // Hold time reads DetectHoldTime, and ramp-back reads DetectRampTime, with 1 passed
            // where the others pass 0.
            DetectorHoldTime = new SystemLevel_VM(_paramGroupECM[indexMap.DetectHoldTime],
                SYSTEMLEVEL_UNITS.SEC, 0);
            DetectorRampBack = new SystemLevel_VM(_paramGroupECM[indexMap.DetectRampTime],
                SYSTEMLEVEL_UNITS.SEC, 1);

            PriorityVMs = new ObservableCollection<SelectionPriority_VM>();
            int prioritySelection = 1; //Priority starts at 1
            // With {6, 7}, priority 1 wraps parameter 6 and priority 2 wraps parameter 7, and both
            // also get the AutoSelected parameter.
            foreach(int index in indexMap.PriIndexList)
            {
                PriorityVMs.Add(new SelectionPriority_VM(prioritySelection, blockVM,
                    _paramGroupECM[index], _paramGroupECM[indexMap.AutoSelected]));
                prioritySelection++;
            }



        }

        public NodeSelector_VM InputSelectorVM { get; private set; }
        public SystemLevel_VM DetectorThreshold { get; private set; }
        public SystemLevel_VM DetectorLowCut { get; private set; }
        public SystemLevel_VM DetectorHighCut { get; private set; }
        public SystemLevel_VM DetectorHoldTime { get; private set; }
        public SystemLevel_VM DetectorRampBack { get; private set; }
        public ObservableCollection<SelectionPriority_VM> PriorityVMs { get; private set; }
        public bool DetectorSettingsVisible
        {
            get { return _detectorSettingsVisible; }
            set
            {
                if (value != _detectorSettingsVisible)
                {
                    _detectorSettingsVisible = value;
                    RaisePropertyChanged("DetectorSettingsVisible");
                }
            }
        }

    }
}
