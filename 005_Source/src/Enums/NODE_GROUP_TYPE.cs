/*
 * Node group kinds numbered 0 to 5; CASCADE and CASCADE_INPUT_AUDIO_CPU both equal
 * CascadeAutoMixer (4), so a switch may use only one.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum NODE_GROUP_TYPE
	{
		NormalChannels = 0,
		DistributedProgramBusChannels,
		PagingChannels,
		InternalChannles,
        CascadeAutoMixer,
        None,
		// Halogen (007)'s spellings of the values above
		DISTRIBUTED_PROGRAMBUS = DistributedProgramBusChannels,
		PAGE_GROUP = PagingChannels,
		CASCADE = CascadeAutoMixer,
		CASCADE_INPUT_AUDIO_CPU = CascadeAutoMixer,
	}
}
