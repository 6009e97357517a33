/*
 * Caches REPORT_NAME entities keyed by their NAME and turns a report name into a file name.
 * ResolveName looks the name up as given and then in upper case. On a hit, the cached entity's
 * NAME text is parsed as an expression, expanded against the caller's entity and stripped of
 * restricted characters. On a miss, the input comes back unchanged.
 */
using System;
using RaldaVia.Entities;

using GEst.Base.Expressions;
using GEst.Expression;
using GEst.Entities;

using RaldaVia.Reporting;
using Contracts.SD.Reporting.Model;
using RaldaVia.Common;
using GEst.Report.RaldaVia;
using RaldaVia.Server;
using IXRARIX.Entities;
using Evaluation;

namespace FileNameRule
{
	public class ReportNameHolder : EntityCacheHolder<string, REPORT_NAME>
	{
		public ReportNameHolder()
		{
			SetDescription("");

			EntityClassName = "IES.REPORT_NAME";

			CurrentHolder = this;
		}


        /// <summary>
        /// NAME must be in the loaded structure, since ToKey reads it to build each cache key.
        /// </summary>
        protected override AttributeList CreateQuery()
        {
            AttributeList result = base.CreateQuery();

            result.Add(REPORT_NAME.siaNAME);

            return result;
        }

        protected override string ToKey(REPORT_NAME value)
        {
            return Convert.ToString(value.NAME);
        }

        /// <summary>
        /// Returns the name untouched when neither form is cached. Because the cache key is the
        /// NAME itself, the expression parsed on a hit is the same text as the key that matched.
        /// </summary>
        public string ResolveName(string RepName, EntityItem WorkExpression)
        {
            EnterReadLock();

            try
            {
                // The uppercase form is also checked, and GetValue below uses whichever form is
                // present.
                if (this.ContainsKey(RepName) || this.ContainsKey(RepName.ToUpper()))
                    {
					Lexem aDictName = (Lexem)LexemParser.ParseExpression(GetValue(this.ContainsKey(RepName) ? RepName : RepName.ToUpper()).NAME);

                    ExpressionContext aContext = new ExpressionContext();

                    LexemProcessor.ApplyContextToLexem(aDictName, aContext);

                    ExpressionValuesHolder aValues = new ExpressionValuesHolder(aDictName);

                    // The lexem is expanded in place with values taken from WorkExpression, so the
                    // ToString call below yields the filled-in text.
                    ExpressionProcessor.ExpandExpression(aDictName, aValues, WorkExpression);

                    string ret = aDictName.ToString();
                    // Each character listed in RestrictedSymbols is removed wherever it appears;
                    // for instance, if '/' were listed, "A/B" would become "AB".
                    foreach (char charToRemove in RestrictedSymbols)
                    {
                        string strToRemove = charToRemove.ToString();
                        ret = ret.Replace(strToRemove, string.Empty);
                    }
                   
					return ret;
                }
                return RepName;
            }
            finally
            {
                ExitReadLock();
            }
		}


    }
}
