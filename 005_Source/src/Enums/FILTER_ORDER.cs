/*
 * Filter order whose value equals the order, FIRST_6 = 1 through EIGHTH_48 = 8.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum FILTER_ORDER
	{
		NONE = 0,
		FIRST_6,
		SECOND_12,
		THIRD_18,
		FOURTH_24,
		FIFTH_30,
		SIXTH_36,
		SEVENTH_42,
		EIGHTH_48
	}
}
