/*
 * Builds the property view model for a delay block whose delay is shown with distance and
 * temperature fields. It wraps parameters from the ECM, GUI and DSP parameter groups of the base
 * class in SystemLevel_VM and Bool_VM objects. It switches the display units of the distance and
 * temperature fields, and of their limits, between metric and imperial to follow the Metric flag.
 * The constructor must create Distance and Temperature before the first UpdateUnits call, which
 * applies the stored Metric value. The observer then re-applies units on every later toggle.
 */
using System.Linq.Expressions;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    class DelayDistanceProperty_VM : BaseDSPBlockProperty_VM
    {
        /// <summary>
        /// Slot numbers within each parameter group: the delay is ECM slot 0, the maximum delay is
        /// DSP slot 1, and distance, temperature and the metric flag take GUI slots 0 to 2.
        /// </summary>
        const int _maxDelayDSPIndex = 1;
        const int _delayECMIndex = 0;
        const int _distanceGUIIndex = 0;
        const int _temperatureGUIIndex = 1;
        const int _metricGUIIndex = 2;

        /// <summary>
        /// Holds the observer created in the constructor that calls UpdateUnits whenever
        /// Metric.Value changes.
        /// </summary>
        PropertyObserver<Bool_VM> _metricObserver;

        public DelayDistanceProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            // Delay comes from the ECM group, while Distance, Temperature and Metric come from the
            // GUI group.
            Delay = new SystemLevel_VM(_paramGroupECM[_delayECMIndex], SYSTEMLEVEL_UNITS.SEC, 6U, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT);
            // These imperial units are only the starting state; UpdateUnits replaces them right
            // away when the stored Metric value is true.
            Distance = new SystemLevel_VM(_paramGroupGUI[_distanceGUIIndex], SYSTEMLEVEL_UNITS.DIST_IN, 1U, SYSTEMLEVEL_UNITS.DIST_FT, SYSTEMLEVEL_UNITS.DIST_FT);
            Temperature = new SystemLevel_VM(_paramGroupGUI[_temperatureGUIIndex], SYSTEMLEVEL_UNITS.TEMP_F);
            Metric = new Bool_VM(_paramGroupGUI[_metricGUIIndex]);
            // Applies the stored setting once before any change event. Without this call, a block
            // saved as metric would still show inches and feet.
            UpdateUnits(Metric.Value);
            // Watches only Metric.Value, so each toggle after construction re-runs UpdateUnits
            // with the new flag.
            _metricObserver = new PropertyObserver<Bool_VM>(Metric)
                .RegisterHandler(n => n.Value, n => 
                {
                    UpdateUnits(n.Value);
                });
            // MaxDelay comes from DSP slot 1 rather than from the ECM or GUI groups.
            MaxDelay = new SystemLevel_VM(_paramGroupDSP[_maxDelayDSPIndex], SYSTEMLEVEL_UNITS.SEC, 6U, SYSTEMLEVEL_UNITS.MSEC, SYSTEMLEVEL_UNITS.SEC);
        }

        #region Properties
        public SystemLevel_VM Delay { get; private set; }
        public SystemLevel_VM Distance { get; private set; }
        public SystemLevel_VM Temperature { get; private set; }
        public SystemLevel_VM MaxDelay { get; private set; }
        public Bool_VM Metric { get; private set; }
        #endregion

        /// <summary>
        /// Sets the same four units on each value and on its MinValueVM and MaxValueVM, so the
        /// limits are shown in the same units as the value. For example, isMetric true gives
        /// Distance DIST_CM followed by three DIST_M, and Temperature four TEMP_C. False gives
        /// DIST_IN followed by three DIST_FT, and four TEMP_F.
        /// </summary>
        private void UpdateUnits(bool isMetric)
        {
            if (isMetric)
            {
                Distance.ChangeUnits(SYSTEMLEVEL_UNITS.DIST_CM, SYSTEMLEVEL_UNITS.DIST_M, SYSTEMLEVEL_UNITS.DIST_M, SYSTEMLEVEL_UNITS.DIST_M);
                Distance.MinValueVM.ChangeUnits(SYSTEMLEVEL_UNITS.DIST_CM, SYSTEMLEVEL_UNITS.DIST_M, SYSTEMLEVEL_UNITS.DIST_M, SYSTEMLEVEL_UNITS.DIST_M);
                Distance.MaxValueVM.ChangeUnits(SYSTEMLEVEL_UNITS.DIST_CM, SYSTEMLEVEL_UNITS.DIST_M, SYSTEMLEVEL_UNITS.DIST_M, SYSTEMLEVEL_UNITS.DIST_M);

                Temperature.ChangeUnits(SYSTEMLEVEL_UNITS.TEMP_C, SYSTEMLEVEL_UNITS.TEMP_C, SYSTEMLEVEL_UNITS.TEMP_C, SYSTEMLEVEL_UNITS.TEMP_C);
                Temperature.MinValueVM.ChangeUnits(SYSTEMLEVEL_UNITS.TEMP_C, SYSTEMLEVEL_UNITS.TEMP_C, SYSTEMLEVEL_UNITS.TEMP_C, SYSTEMLEVEL_UNITS.TEMP_C);
                Temperature.MaxValueVM.ChangeUnits(SYSTEMLEVEL_UNITS.TEMP_C, SYSTEMLEVEL_UNITS.TEMP_C, SYSTEMLEVEL_UNITS.TEMP_C, SYSTEMLEVEL_UNITS.TEMP_C);
            }
            else
            {
                Distance.ChangeUnits(SYSTEMLEVEL_UNITS.DIST_IN, SYSTEMLEVEL_UNITS.DIST_FT, SYSTEMLEVEL_UNITS.DIST_FT, SYSTEMLEVEL_UNITS.DIST_FT);
                Distance.MinValueVM.ChangeUnits(SYSTEMLEVEL_UNITS.DIST_IN, SYSTEMLEVEL_UNITS.DIST_FT, SYSTEMLEVEL_UNITS.DIST_FT, SYSTEMLEVEL_UNITS.DIST_FT);
                Distance.MaxValueVM.ChangeUnits(SYSTEMLEVEL_UNITS.DIST_IN, SYSTEMLEVEL_UNITS.DIST_FT, SYSTEMLEVEL_UNITS.DIST_FT, SYSTEMLEVEL_UNITS.DIST_FT);

                Temperature.ChangeUnits(SYSTEMLEVEL_UNITS.TEMP_F, SYSTEMLEVEL_UNITS.TEMP_F, SYSTEMLEVEL_UNITS.TEMP_F, SYSTEMLEVEL_UNITS.TEMP_F);
                Temperature.MinValueVM.ChangeUnits(SYSTEMLEVEL_UNITS.TEMP_F, SYSTEMLEVEL_UNITS.TEMP_F, SYSTEMLEVEL_UNITS.TEMP_F, SYSTEMLEVEL_UNITS.TEMP_F);
                Temperature.MaxValueVM.ChangeUnits(SYSTEMLEVEL_UNITS.TEMP_F, SYSTEMLEVEL_UNITS.TEMP_F, SYSTEMLEVEL_UNITS.TEMP_F, SYSTEMLEVEL_UNITS.TEMP_F);
            }
        }
    }
}
