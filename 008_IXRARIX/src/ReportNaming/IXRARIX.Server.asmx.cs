/*
 * Turns a report-name key into display text by looking up a REPORT_NAME record, either by the
 * exact key or by its upper-case form, and evaluating the expression stored in that record against
 * the caller's EvaluationContext. Keys with no matching record are returned unchanged, and
 * evaluation calls on one instance run one at a time under a lock.
 */
using System;
using System.Threading;
using FOMS.Expressions;
using GEst.Expression;
using IXRARIX.Entities;
using VC;
using VC.Common;
using VC.PM.Expression;
using VC.Tools;

namespace ReportNaming
{
	/// <summary>
	/// Контроллер REPORT_NAME
	/// </summary>
	public class ReportNameResolver : ObjectEntityController<string, REPORT_NAME>
	{
		/// <summary>
		/// Конструктор ReportNameResolver
		/// </summary>
		public ReportNameResolver()
		{
			PermissionIdPrefix = "";
			DAOFullClassName = "IES.REPORT_NAME";
			controller = this;
		}

		protected override QueryParameters BuildParameters()
		{
			QueryParameters dao = base.BuildParameters();
			dao.defineFinalClass(typeof(REPORT_NAME));
			return dao;
		}

		protected override string SerializeEntity(REPORT_NAME entity)
		{
			// An entity is serialized as the string form of its UID.
			return entity.UID.ToString();
		}

		/* 
		 * Раскрывает выражение rexpression относительно контекста ctx
		 */
		public string EvaluateReportName(string rexpression, EvaluationContext ctx)
		{
			// Locks this instance for the whole evaluation; the finally block releases the lock
			// even when parsing or evaluation throws.
			Monitor.Enter(this);
			try
			{
				// The exact key wins over its upper-case form. For example, "sales" resolves to a
				// stored "SALES" only when "sales" itself is absent.
				if (Contains(rexpression) || Contains(rexpression.ToUpper()))
				{
					Lexem y = (Lexem)FExpression.Parse(((KeyLookupBase<string, REPORT_NAME>)this).GetObject(Contains(rexpression) ? rexpression : rexpression.ToUpper()).EXPRESSION.ToString());
					QueryParameters c = new QueryParameters();
					// Exec fills a fresh QueryParameters, which is copied into ctx before
					// evaluation.
					y.Exec(c);
					ctx.copy(c);
					ctx.setObservingValues(false);
					string r = WebApiApplication.ProcessString(y.RPN(ctx, null));
					// Removes every observable-link character from the evaluated text.
					foreach (char ch in EvaluationContext.ObservableLinkChars())
					{
						string s = ch.ToString();
						r = r.Replace(s, string.Empty);
					}
					return r;
				}
				// Keys with no matching record are returned as given.
				return rexpression;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
	}
}
