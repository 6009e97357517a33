/*
 * Customizes the thin-client report menu: report unloads gather their user query operands through
 * REPORT_UNLOAD, with the process marked as coming from the web API and any client operand table
 * passed as a parameter. Other objects use the base behavior.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.WebApi.Scoped;
using GEst.Expression;
namespace IXRARIX.Server.Holders.WebApiHolders
{
    public class ReportMenuHolder : RaldaVia.WebApi.Scoped.Holders.ReportMenuHolder
	{
		public ReportMenuHolder() : base()
		{
			Description = "Холдер меню отчётов тонкого клиента";
		}

		protected override  IEnumerable<UserQueryOperand> CollectOrResolveUqos(Process process, Dictionary<string, ILexem?>? uqoTable = null)
        {
			if (process.Object is Entities.REPORT_UNLOAD ru)
			{
				process.SetParameterValue("FromWebApi", true);
				Entities.REPORT_UNLOAD.CollectUserQueryOperands(process, out var uqos, true, ru);
				if (uqoTable != null)
				{
					process.SetParameterValue("ClientParameters", uqoTable);
				}
				return uqos;
			}
			return base.CollectOrResolveUqos(process, uqoTable);
		}

    }
}
