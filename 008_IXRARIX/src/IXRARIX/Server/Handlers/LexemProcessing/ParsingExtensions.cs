/*
 * Parses text as a lexem and evaluates it against an optional request attribute. Any parse or
 * evaluation exception is caught and returned as an error-text value, so the caller never sees a
 * throw from here.
 */
using GEst;
using GEst.Expression;
using JetBrains.Annotations;
using System;
using System.Collections;

namespace IXRARIX.Server.Handlers.LexemProcessing
{
	internal static class ParsingExtensions
	{
		/// <summary>
		/// Преобразует строку в лексему для расчета
		/// </summary>
		/// <param name="lexemText">текст лексемы</param>
		/// <returns>объект лексемы</returns>
		public static object EvaluateAsLexem(this string lexemText, [CanBeNull]IRequestAttribute reportResult = null)
		{
			try
			{
				Lexem lexem = LexemProcessor.Parse(lexemText);
				object result = lexem.Evaluate(reportResult, (Hashtable)null);
				return result;
			}
			catch(Exception ex)
			{
				return "_Ошибка в лексеме " + ex.Message + "_";
			}
		}
	}
}
