/*
 * Renders a report name from a formula key. If the key or its upper-case form is stored, that
 * entity's expression is compiled, its operations are copied into the caller's evaluator, the
 * expression is calculated, and separator characters are stripped. Otherwise the key comes back
 * unchanged.
 */
namespace ReportNames {
	public class ReportNameLookup : RaldaVia.Entities.EntityCollection<string, IXRARIX.Entities.REPORT_NAME> {
		public ReportNameLookup() : base() {
			SystemName = "";
			EntityName = "IES.REPORT_NAME";
			OwnerCollection = this;
		}

		#region Protected
		protected override ReportCriteria CreateCriteria() {
			var loader = base.CreateCriteria();
			loader.Expressions.Add(ReportFields.REPORT_NAME.Expression);
			return loader;
		}

		/// <summary>
		/// Keys are the entity ID converted to a 64-bit integer and written as text.
		/// </summary>
		protected override string FormatKey(IXRARIX.Entities.REPORT_NAME entity) {
			return RaldaVia.VMath.ToInt64(entity.ID).ToString();
		}
		#endregion Protected

		#region Public
		public string RenderReportName(string Formula, ExpressionContext Evaluator) {
			LockOperation();

			try {
				if (ContainsKey(Formula) || ContainsKey(RaldaVia.VString.ToUpper(Formula))) {
					// The key check accepts the upper-case form, and the entry is fetched with
					// the form that matched.
					var _formula = (GEst.Expression.Lexem)GEst.Parser.Compile((((EntityLookup<string, IXRARIX.Entities.REPORT_NAME>)this).GetListByKey(ContainsKey(Formula) ? Formula : RaldaVia.VString.ToUpper(Formula)).Entity as IXRARIX.Entities.REPORT_NAME).EXPRESSION);
					var _ops = new ReportCriteria();
					_formula.Visit(_ops);
					Evaluator.CopyFrom(_ops);
					Evaluator.AddExec(false);
					var _res = RaldaVia.Conversions.ToString(GEst.Interpreter.Interpreter.Calculate(_formula, Evaluator, null));
					// Each separator character is removed from the calculated text.
					foreach (var _c in RaldaVia.DSpace.Separators) {
						var C = _c.ToString();
						_res = RaldaVia.VString.Replace(_res, C, string.Empty);
					}
					return _res;
				}
				else return Formula;
			}
			finally {
				// This runs even when compiling or calculating throws, so the lock taken above is
				// released.
				UnLockOperation();
			}
		}
		#endregion Public
	}
}
