/*
 * Contract for a numeric spinner: a real value with its scaled, formatted and ratio forms,
 * settable limits with get-only scaled and display forms, units, display precision, an enabled
 * flag, and increment and decrement commands, plus a text update method that reports success.
 */
using Elsalix.Rooster.ViewModel.Enums;
using System.Windows.Input;

namespace Elsalix.Rooster.ViewModel.Interfaces
{
	public interface IBaseSpinner
	{
		float RealValue { get; set; }
		float ScaledValue { get; set; }
		string ScaledDisplayValue { get; set; }
		float RatioValue { get; set; }
		SYSTEMLEVEL_UNITS Units { get; }
		SYSTEMLEVEL_UNITS BaseUnits { get; }
		uint DisplayPrecision { get; set; }
		ICommand Decrement { get; }
		ICommand Increment { get; }

		float MinValue { get; set; }
		float ScaledMinValue { get; }
		string ScaledMinDisplayValue { get; }

		float MaxValue { get; set; }
		float ScaledMaxValue { get; }
		string ScaledMaxDisplayValue { get; }

		bool IsEnabled { get; set; }

		bool UpdateScaledValue(string newValue);
	}
}
