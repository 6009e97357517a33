/*
 * Looks up REPORT_NAME entities by a string key built from an MD5 hash of each entity's source
 * identifier, and maps the uuid field when building expressions. ResolveQueryValue turns a
 * recognised query component into a SID string with exceptional characters removed. Any other
 * input is returned unchanged.
 */
using System;
using GEst;
using GEst.Expression;


namespace Reporting
{
	public class ReportNameLookup : CommonDataLookup<string, IXRARIX.Entities.REPORT_NAME>
	{

		public ReportNameLookup()
		{
			this.AddQueryComponent("");
			this.commonDataType = "IES.REPORT_NAME";
			instance = this;
		}

		protected override ExpressionBuilder CreateExpressionBuilder()
		{
			ExpressionBuilder dr = base.CreateExpressionBuilder();
			dr.Map(ExpressionDefaults.Fields.uuid);
			return dr;
		}

		protected override string CreateKey(IXRARIX.Entities.REPORT_NAME t)
		{
			return KeyHashing.GetMD5HashWithDomainAndUID(SourceIdentity.GetSourceIdentifier(t));
		}

		public string ResolveQueryValue(string s, ExpressionContext x)
		{
			po_out.TraceOut(this);
			try
			{
			    // Input counts as a query component if it matches either as given or through its
			    // Hash256 form.
			    if (base.IsQueryComponent(s) || base.IsQueryComponent(Hashing.Hash256(s)))
				{
					Lexem lx = (Lexem)SourceIdentity.GetLexem(KeyHashing.GetMD5HashWithDomainAndUID(SourceIdentity.GetSourceIdentifier(((EntityLookup<string, IXRARIX.Entities.REPORT_NAME>)this).TransformToQueryComponent(s))));
					ExpressionBuilder dr = new ExpressionBuilder();
					EndPoints.AssignEndPoints(lx, dr);
					ContextParameters.AddAdditionalParameters(x, dr);
					ContextIdentity.MoveIdentity(x, false);
					string res = SidBuilder.GetSID(MaskBuilder.GetTMask(lx, x, null));
					// Each character in the exceptional set is removed from the SID before
					// returning.
					foreach(char specch in CharacterRules.ExceptionalCharacters())
					{

					  string sp = specch.ToString();
					  res = TextReplacer.Replace(res,sp , string.Empty);

					}
					return res;
				}
				return s;
			}
			finally
			{
				// Runs in finally, so the closing trace happens even when resolution throws.
				po_out.TraceServiceOut(this);
			}
		}
	}

}
