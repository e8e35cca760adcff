namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum FILTER_TYPE_ORDER
	{
		OFF = 0,
		FIRST_ORDER,
		LR_12,
		LR_24,
		LR_36,
		LR_48,
		BW_12,
		BW_18,
		BW_24,
		BW_30,
		BW_36,
		BW_42,
		BW_48,
		BES_12,
		BES_18,
		BES_24,
		BES_30,
		BES_36,
		BES_42,
		BES_48
	}
}
