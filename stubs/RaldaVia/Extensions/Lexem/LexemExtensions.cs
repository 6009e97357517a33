// Stands in for the framework's expression helpers (RaldaVia.Extensions.Lexem): extension methods on
// paths and conditions that the program's handlers call.
namespace RaldaVia.Extensions.Lexem
{
	public static partial class LexemExtensions
	{
	}
}
