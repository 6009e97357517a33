/*
 * Resolves report names through entity lookups keyed by normalized serialized text. When the input
 * or its formatted form passes IsFormattedString, ResolveReportName fetches the matching item and
 * parses its serialized value into a lexem. It then feeds the lexem's inspection results into the
 * request's parameters and reduces the expression against that request. Otherwise the input is
 * returned unchanged.
 */
using GEst.Expression;
using IXRARIX.Entities;
using Utilities;
using RaldaVia.Entities;

namespace ReportLookup
{
    public class ReportNameLookup : aa4a5f11ceef4279addc219c10b1c1b1.__n15e0006ecada1632a749ab88<string, REPORT_NAME>
	{
		public ReportNameLookup()
		{
			ConnectionUtil.UpdateConnectionString(this, "");
			EntityName = "IES.REPORT_NAME";
			// The instance supplies its own ConvertToKey.
			Converter = this;
		}
		protected override __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be CreateCriteria()
		{
            __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be dictionary = base.CreateCriteria();
            CriteriaUtil.Append(dictionary, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
            return dictionary;
		}

		protected override string ConvertToKey(REPORT_NAME obj)
		{
			// Entities with identical serialized text map to the same key.
			return StringUtil.Normalize(SerializationUtil.Serialize(obj));
		}

        public string ResolveReportName(string s, e7b510d6781a47119c9fdc21411677c6.__n2d8b7265e868fcb755a56868 parentReq)
        {
			ExecutionUtil.BeginEventLog(this);
			try
			{
				if (IsFormattedString(s) || IsFormattedString(ItemNameUtil.FormatItemName(s)))
				{
					// The raw input is used when it already passes IsFormattedString; otherwise
					// its formatted name is used.
					Lexem lexem = (Lexem)LexemFactory.GetLexem(StringUtil.Normalize(SerializationUtil.SerializeValue(((__nde15977f2387e2a78361c152.__n1b667f05851f2c335a0cdd44<string, REPORT_NAME>)this).GetItem(IsFormattedString(s) ? s : ItemNameUtil.FormatItemName(s)))));
					__nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be dictionary = new __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be();
					LexemUtil.DoInspect(lexem, dictionary);
					// Parameters are overridden before filtering, so the filter sees the
					// overridden values.
					ParamUtil.OverrideParams(parentReq, dictionary);
					ParamFilterUtil.FilterParams(parentReq, false);
					string expr = BufferUtil.ToString(ExpressionUtil.ReduceExpression(lexem, parentReq, null));
					// Each symbol is replaced with an empty string in turn.
					foreach (char c in SymbolUtil.UnformatSymbols())
					{
						string sAdd = c.ToString();
						expr = FormatUtil.UnformatSymbol(expr, sAdd, string.Empty);
					}
                    return expr;
				}
                return s;
			}
			finally
			{
				// Runs even when resolution throws, pairing with BeginEventLog.
				ExecutionUtil.EndEventLog(this);
			}
		}
	}
}
