namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum NODE_GROUP_TYPE
	{
		NormalChannels = 0,
		DistributedProgramBusChannels,
		PagingChannels,
		InternalChannles,
        CascadeAutoMixer,
        None
	}
}
