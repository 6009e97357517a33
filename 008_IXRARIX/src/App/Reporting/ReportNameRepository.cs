/*
 * Stores REPORT_NAME entities keyed by the JSON-serialized file name and turns a report name into
 * a concrete file name. ResolveExpression looks up the stored value, evaluates it as a
 * parametrized expression against the caller's CalcContext, and strips the characters that file
 * names do not support.
 */
using System;
using IXRARIX.Server;
using IXRARIX.Server.Entities;
using RaldaVia.Expressions;
using IXRARIX.Entities;
using FOMS.Common.ExpressionClassesForRules;
using ExpressionParser;

namespace App.Reporting
{
    public partial class ReportNameRepository : CommonEntityDataServices<string, REPORT_NAME>
    {
        public ReportNameRepository()
        {
            this.Code = "";
            // ReportKeyName identifies this repository's data source by name.
            ReportKeyName = "IES.REPORT_NAME";
            Instance = this;
        }

        protected override ColumnSet CreateQueryParameters()
        {
            ColumnSet result = base.CreateQueryParameters();
            // FieldReference.Generate is added to the base query columns.
            result.Add(FieldReference.Generate);
            return result;
        }

        protected override string ToKeyString(REPORT_NAME e)
        {
            // Keys are the JSON form of file_name, so a string key includes JSON quoting and
            // escaping.
            return RaldaVia.Tools.JsonHelper.Serialize(e.file_name);
        }

        public string ResolveExpression(string report_name, CalcContext c)
        {
            EnterReadLock();
            try
            {
                // The name matches if it is present either as given or in its
                // ParametrizedValue-serialized form; a name that matches neither is returned
                // unchanged.
                if (IsValuePresent(report_name) || IsValuePresent(Validators.Utils.ParametrizedValue.Serialize(report_name)))
                {
                    GEst.Expression.Lexem pvLexem = (GEst.Expression.Lexem)ParametrizedValueParser.Parse(ParametrizedValueParser.Serialize(Get(report_name)));
                    ColumnSet pve = new ColumnSet();
                    ParametrizedValueResolver.FillParametrizedValueEnvironment(pvLexem, pve);
                    ParametrizedValueResolver.FillParametrizedValueEnvironment(c, pve);
                    // Names are loaded into the context after both environment fills and before
                    // the expression is resolved.
                    c.LoadNames(false);
                    var s = ParametrizedValueResolver.AsString(ParametrizedValueResolver.Resolve(pvLexem, c, null));
                    // For example, if "/" is an unsupported character, a resolved "Q1/Sales"
                    // becomes "Q1Sales".
                    foreach (var ch in STRINGSMEA.GetFileNameUnsuppotedChars())
                    {
                        string ch_string = ch.ToString();
                        s = s.Replace(ch_string, string.Empty);
                    }
                    return s;
                }

                return report_name;
            }
            finally { ExitReadLock(); }
        }
    }
}
