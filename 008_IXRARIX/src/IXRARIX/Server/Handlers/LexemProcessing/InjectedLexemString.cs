using GEst;
using System;
using System.Text.RegularExpressions;

namespace IXRARIX.Server.Handlers.LexemProcessing
{
	/// <summary>
	/// Строка может со вставленными лексемами вида %%innerlexem%%
	/// </summary>
	class InjectedLexemString
	{
		public const string SEP = "%%";
		readonly string _input;

		/// <summary>
		/// Конструктор принимает строку, которая может содержать вставленные лексемы вида %% _some_lex_ %%
		/// </summary>
		/// <param name="input">строка, в которой может быть объявлена лексема в виде %% _some_lex_ %%</param>
		public InjectedLexemString(string input)
		{
			_input = input;
		}


		/// <summary>
		/// Обработка входящей строки
		/// </summary>
		/// <returns>Возвращает строку, заменнную в случае наличия лексемы на вычисленное значение</returns>
		public string Process(IRequestAttribute reportResult = null)
		{
			// Strings without the separator, and null or blank ones, come back as they are.
			if(!string.IsNullOrWhiteSpace(_input) && _input.Contains(SEP))
			{
				string target = _input;
				string[] res = Regex.Split(target, SEP);
				object calcRes = null;
				for(int i = 1; i < res.Length; i++)
				{
					// After splitting, odd positions are lexems; the last piece is plain text even
					// at an odd index when the separators are unpaired.
					if(!string.IsNullOrEmpty(res[i]) && i % 2 > 0 && i < res.Length - 1)
					{
						calcRes = res[i].EvaluateAsLexem(reportResult);
						res[i] = $"{calcRes}";
					}
				}
				// An even piece count means an unpaired separator, which is put back before the
				// tail.
				if(res.Length % 2 == 0) //для соблюдения порядка в строке
				{
					res[res.Length - 1] = SEP + res[res.Length - 1];
				}
				//если вставленная лексема целиком занимает всю строку, то нужно полученный результат вставить относительно точно в виде строки 
				if(res.Length == 3 && string.IsNullOrEmpty(res[0]) && string.IsNullOrEmpty(res[2]))
				{
					return $"{calcRes}";
				}
				return string.Join("", res);
			}
			return _input;
		}
	}
}
