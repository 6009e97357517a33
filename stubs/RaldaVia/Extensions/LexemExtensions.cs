// Stands in for the framework's extension methods of namespace RaldaVia.Extensions.Lexem.
namespace RaldaVia.Extensions.Lexem
{
	public static partial class LexemExtensions
	{
	}
}
