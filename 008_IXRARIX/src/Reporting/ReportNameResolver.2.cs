/*
 * Resolves a report name by fetching a stored REPORT_NAME entity by key, turning it into a Lexem
 * through an XML round trip, interpreting it with the caller's parameters, and stripping listed
 * characters from the formatted result. A show-permit check runs first, and the after-check
 * actions in finally run even when interpretation throws.
 */
using System;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;
using GEst.Expression;
namespace Reporting
{
    public class ReportNameResolver : GEntity<string, IXRARIX.Entities.REPORT_NAME>
    {
        public ReportNameResolver()
        {
            this.SetServiceActivityName("");
            entityName = "IES.REPORT_NAME";
            this.GetOrganization = this;
        }

        protected override CreatingResult CreateDefinition()
        {
            var result = base.CreateDefinition();
            this.SetContextResult(result, FOMSSettings.ProjectInitializationTimeout);
            return result;
        }

        protected override string ToKeyString(IXRARIX.Entities.REPORT_NAME entity) {
            return Serializer.SerializeToXmlData(IXRARIX.Entities.REPORT_NAME.NewRow(entity));
        }

        public string ResolveName(string expression, ParameterValues parameters)
        {
            CheckPermitsHelper.CheckBaseShowPermit(this);
            try
            {
                // Interpretation runs only when IsNullOrEmpty holds for the expression or for its
                // ServerSettings.ValidateExpression result; otherwise the input is returned
                // unchanged.
                if (IsNullOrEmpty(expression) || IsNullOrEmpty(ServerSettings.ValidateExpression(expression)))
                {
                    // The expression itself is the lookup key; a deserialized object that is not a
                    // Lexem makes the cast throw InvalidCastException.
                    var valueToTest = Serializer.SerializeToXmlData(IXRARIX.Entities.REPORT_NAME.GetExpressionRow(((IEntityStore<string, IXRARIX.Entities.REPORT_NAME>)this).GetEntity(expression)));
                    var lexem = (Lexem)Serializer.DeserializeFromXmlData(valueToTest);
                    var procET = new CreatingResult();

                    // Cache and parameters attach to the same fresh CreatingResult.
                    CacheManager.SetCache(lexem, procET);

                    CacheManager.AddParameters(parameters, procET);
                    parameters.setInformative = false;
                    var result = VersionFormatter.Format(InterpreterExpression.Interpret(lexem, parameters, null));
                    
                    // Every occurrence of each InvalidXmlTags entry is removed, one pass per
                    // entry.
                    foreach (var ch in XHelper.InvalidXmlTags())
                    {
                        var invalidEntryTag = ch.ToString();
                        result = StringExpressions.Replace(result, invalidEntryTag, string.Empty);
                    }
                    
                    return result;
                }

                return expression;
            }
            finally
            {
                CheckPermitsHelper.CheckAfterCheckPermitActions(this);
            }
        }
    }
}
