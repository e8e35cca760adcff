/*
 * How a preset acts: toggle, selector or command; Toggle is 0.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum PRESET_TYPE
	{
		Toggle=0,
		Selector,
		Command
	}
}
