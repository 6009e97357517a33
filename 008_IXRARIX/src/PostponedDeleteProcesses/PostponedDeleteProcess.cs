/*
 * Specializes the postponed flag update for deletes. It registers extra entity holders and one
 * kernel delete entry per kernel context of the delete holder. It matches only rows whose flag is
 * still false, and it rewrites each generated query into an UPDATE that sets the flag to 1.
 */
using PostponedDeleteHolders;
using System;
using System.Linq;
using RaldaVia.Common;

namespace PostponedDeleteProcesses
{
    class PostponedDeleteProcess : PostponedProcesses.PostponedProcess
    {
        public override System.Collections.Generic.IList<HandlerKey> GetEntityHolders()
        {
            System.Collections.Generic.IList<HandlerKey> list = base.GetEntityHolders();

            list.Add(InvokerHolder.Key);
            list.Add(new HandlerKey("IES", "PostponedDeleteEntityHolder"));

            return list;
        }

        public override System.Collections.Generic.List<ProcessDescriptor> GetKernelDeleteEntries()
        {
            System.Collections.Generic.List<ProcessDescriptor> list = base.GetKernelDeleteEntries();

            // One KERNEL_DELETE entry per context, named after that context, is appended to the
            // base entries.
            foreach (var dependency in PostponedDeleteHolder.instance.KernelContexts)
                list.Add(new ProcessDescriptor("KERNEL_DELETE", dependency.Name));

            return list;
        }

        protected override ConditionGroup BuildPrimaryKeyExpression(GEst.Expression.Path path, EntityItem entity, PorgRegister porg, 
                                                                    out System.Collections.Generic.List<System.Data.IDbDataParameter> parameters)
		{
            var qb = base.BuildPrimaryKeyExpression(path, entity, porg, out parameters);
            var flagParam = DBHelper.GetProvider().AddTypedParameter("flagParam", false, DbParamType.Boolean);
            parameters.Add(flagParam);
            // Adds flag column = false, so rows that are already flagged are not matched a second
            // time.
            qb.Add(new FilterCondition(new GEst.Expression.PathIdentifier(porg.FlagColumn.Name), new GEst.Expression.Parameter(flagParam.ParameterName)));
            return qb;
        }

        protected override string BuildDistinctCommandText(System.Collections.Generic.List<(int, string)> commands)
        {
            // Only the SQL text is used and the order value is dropped; identical statements built
            // from several paths are kept once.
            return String.Join(Environment.NewLine, commands.Select(oc => oc.Item2).Distinct());
        }

        protected override string BuildUpdateFlagSql(string sqlInserts, PorgRegister porg)
        {
            // Keeps everything from the first FROM and puts the SET clause in front, so the built
            // query must alias its target as t0; for example SELECT ... FROM T t0 WHERE ...
            // becomes UPDATE t0 SET flag = 1 FROM T t0 WHERE .... If there is no FROM, IndexOf
            // returns -1 and Substring throws.
            return "UPDATE t0\r\nSET " + DBHelper.QuoteName(porg.FlagColumn.ColumnName) + " = 1\r\n" + sqlInserts.Substring(sqlInserts.IndexOf("FROM"));
		}

        static PostponedDeleteProcess()
        {
            // Runs once, before the type is first used.
            PostponedDeleteSdHolderRef = new HandlerKey("IES", "PostponedSetDeleteHandler");
        }
    }
}
