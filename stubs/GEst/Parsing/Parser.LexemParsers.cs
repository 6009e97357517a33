// Stands in for the framework's registry of lexem parsers (GEst.Parsing.Parser.RegisterLexemParser,
// CompilableLexemParser): the parser that turns a schema's own lexem type into SQL, kept by that type.
using System;
using System.Collections.Generic;

namespace GEst.Parsing
{
	public partial class Parser
	{
		private static readonly Dictionary<Type, CompilableLexemParser> lexemParsers = new Dictionary<Type, CompilableLexemParser>();

		public static void RegisterLexemParser(Type lexemType, CompilableLexemParser parser)
		{
			lock (lexemParsers)
				lexemParsers[lexemType] = parser;
		}
	}

	/// <summary>The parser of lexems that compile themselves to SQL.</summary>
	public partial class CompilableLexemParser
	{
	}
}
