/*
 * Exposes compressor threshold, ratio and gain as get-only level view models.
 */
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.ViewModel.Interfaces
{
	public interface IBaseCompressor
	{
		SystemLevel_VM Threshold { get; }
		SystemLevel_VM Ratio { get; }
		SystemLevel_VM Gain { get; }
	}
}
