/*
 * Writes the stored files of OMS accounts not yet sent to ISZL into the unload directory from the
 * company settings, marks each such account as sent and saves it, then pushes the number of files
 * written as the process output.
 */
using System;
using System.Security.Cryptography;

using RaldaVia.Common;
using RaldaVia.Tools;
using RaldaVia.Entities;
using RaldaVia.WebApi;
using RaldaVia.Smev;
using GEst.Expression;
using GEst.Utils;
using IXRARIX.Entities;

namespace IszlCommunication
{
    internal class IszlCommunicationProcess : ProcessCore.ProcessHandlerBase
    {
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (process.Name.Equals("IszlCommunicationProcess"))
            {
                // The first company settings entry supplies both the optional extra filter and the
                // target directory.
                COMPANY_SETTINGS cc = CompanySettingsHolder.CurrentHolder.GetCompanySettings()[0];

                EntityQueries.EntityQuery s = new EntityQueries.EntityQuery();
                s.AllowRemove = true;
                s.EntityName = "IES.SCHET";
                ConditionGroups.ConditionGroup where = new ConditionGroups.ConditionGroup();
                // An account counts as not unloaded when its flag is false or has never been set.
                ConditionGroups.ConditionGroup notUnloaded = new ConditionGroups.ConditionGroup(LogicalOperators.LogicalOperator.Or);
                notUnloaded.Add(new FieldConditions.BinaryCondition(SCHET.siaUnloadToIszl, new ConstantValues.ConstantValue(false)));
                notUnloaded.Add(new FieldConditions.BinaryCondition(SCHET.siaUnloadToIszl, new ConstantValues.ConstantValue(null)));
                where.Add(notUnloaded);
                where.Add(new FieldConditions.BinaryCondition(SCHET.silReestrCloseInfo, new ConstantValues.ConstantValue(null), true));
                if (!cc.sia_current_exchange.Empty())
                {
                    // When settings hold an exchange expression, its text is parsed and added to
                    // the conditions, narrowing which accounts are read.
                    Lexem exchange = (Lexem)ExpressionParser.Parse(Convert.ToString(cc.sia_current_exchange));
                    where.Add(exchange);
                }
                s.Selector = new SortSpecifications.PathSelector();
                // The query's selector holds paths to the name and content of each account's file,
                // the two values that are written out.
                s.Selector.Add(new GEst.Expression.Path(new EntityModel.EntityField[] { SCHET.silSchetFile, FILE.siaName }));
                s.Selector.Add(new GEst.Expression.Path(new EntityModel.EntityField[] { SCHET.silSchetFile, FILE.siaContent }));
                int count = 0;
                s.WhereExp = where;
                #region unload
                foreach (SCHET schet in s.Records)
                {
                    // Only OMS accounts are unloaded, and MTR accounts are skipped among them.
                    if (schet is MTR_SCHET || !(schet is OMS_SCHET))
                        continue;
                    FILE f = schet.FILE;
                    // Accounts without a file or with empty content are neither written nor
                    // marked, so a later run picks them up again.
                    if (f != null && ((byte[])f.FILE_CONTENT.sia_content) != null && ((byte[])f.FILE_CONTENT.sia_content).Length > 0)
                    {
                        Foms.AddFile(System.IO.Path.Combine(Convert.ToString(cc.sia_unload_dir), Convert.ToString(f.Name)), (byte[])f.FILE_CONTENT.sia_content);
                        // Each account is saved right after its file is added, so that the next
                        // run's not-unloaded filter excludes it.
                        schet.UnloadToIszl = true;
                        IDataProvider.SaveObject(schet);
                        count++;
                    }
                }
                #endregion
                output.PushObject(process, count);
            }
        }
    }
}
