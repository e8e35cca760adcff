using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// A class responsible for the paging station peq parameters, specifically the cut filters
    /// </summary>
    public class PagingStationCutFilterProperty_VM : BaseCutFilterProperty_VM
    {
        private BaseDSPBlockProperty_VM _baseDSPBlockPropertyVM;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cutType">Cut type</param>
        /// <param name="baseDSPBlockPropertyVM">Peq equalizer property view model</param>	
		/// <param name="parameterFrequency">Model parameter EQ frequency</param>
        /// <param name="bypassed">Is this filter bypassed</param>
        public PagingStationCutFilterProperty_VM(CUT_TYPE cutType, BaseDSPBlockProperty_VM baseDSPBlockPropertyVM, Parameter parameterFrequency, bool bypassed)
            : base(cutType, baseDSPBlockPropertyVM, parameterFrequency)
        {
            // Must be assigned before UpdateGraphVisibility runs. While this field is null, the
            // type check there fails and visibility is left unchanged.
            this._baseDSPBlockPropertyVM = baseDSPBlockPropertyVM;

            Bypass = bypassed;

            // Runs after Bypass is set because handle visibility depends on it.
            UpdateGraphVisibility();
        }

        /// <summary>
        /// Sets Bypass and visibility together. Changing Bypass alone would leave IsHandleVisible
        /// out of step.
        /// </summary>
        public void SetBypassState(bool bypassed)
        {
            Bypass = bypassed;
            UpdateGraphVisibility();
        }

        public override void UpdateGraphVisibility()
        {
            // Only a PEQ parent supplies the view toggles. For any other block type, visibility
            // keeps its current values.
            if (_baseDSPBlockPropertyVM is PagingStationPEQProperty_VM)
            {
                PagingStationPEQProperty_VM peqProperty = _baseDSPBlockPropertyVM as PagingStationPEQProperty_VM;
                updateGraphVisibility(peqProperty.Magnitude.Value, peqProperty.Phase.Value, peqProperty.Composite.Value, peqProperty.Individual.Value);
            }
        }

        /// <summary>
        /// Curves show only when their toggle is on, the filter is selected and individual view is
        /// on. The handle shows when the filter is not bypassed and either composite view is on or
        /// it is selected in individual view. For example, composite on, unselected and not
        /// bypassed shows the handle but no curves.
        /// </summary>
        private void updateGraphVisibility(bool magnitude, bool phase, bool composite, bool individual)
        {
            if (magnitude)
                IsMagnitudeVisible = IsSelected && individual;
            else
                IsMagnitudeVisible = false;

            if (phase)
                IsPhaseVisible = IsSelected && individual;
            else
                IsPhaseVisible = false;

            if ((composite || (individual && IsSelected)) && !Bypass)
                IsHandleVisible = true;
            else
                IsHandleVisible = false;
        }

        /// <summary>
        /// Tells if this filter is bypassed
        /// </summary>
        public bool Bypass { get; private set; }
    }
}
