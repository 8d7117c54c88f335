/*
 * Declares PaddingHelpers, an internal static class with no members.
 */
namespace Internal
{
	internal static class PaddingHelpers
	{
	}
}
