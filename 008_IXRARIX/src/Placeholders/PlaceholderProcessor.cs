/*
 * Declares a process handler whose only member is a constructor calling the base one.
 */
namespace Placeholders
{
	internal class PlaceholderProcessor : ProcessHandler
	{
		public PlaceholderProcessor() : base()
		{
		}
	}
}
