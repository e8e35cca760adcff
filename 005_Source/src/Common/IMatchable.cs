/*
 * Lets an object decide whether it matches any given object.
 */
namespace Elsalix.Rooster.ViewModel.Common
{
	public interface IMatchable
	{
		bool IsMatch(object compareTo);
	}
}
