/*
 * Cut and parametric filters as observable collections, so bound lists see additions and removals,
 * each with a settable selected index.
 */
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.ViewModel.Interfaces
{
	public interface IBasePEQ
	{
		System.Collections.ObjectModel.ObservableCollection<BaseCutFilterProperty_VM> CutFilters { get; }
		System.Collections.ObjectModel.ObservableCollection<BasePEQFilterProperty_VM> PEQFilters { get; }
		int SelectedCutIndex { get; set; }
		int SelectedPEQIndex { get; set; }
	}
}
