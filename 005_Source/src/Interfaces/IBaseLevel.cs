/*
 * A spinner that also exposes its minimum and maximum as view models.
 */
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.ViewModel.Interfaces
{
	public interface IBaseLevel : IBaseSpinner
	{
		LevelMinMax_VM MinValueVM { get; }
		LevelMinMax_VM MaxValueVM { get; }
	}
}
