/*
 * Builds, and later runs, SQL that sets a flag column on rows tied to an entity being deleted.
 * ExecutePostponedDeletes finds the registers whose kernel contexts match the entity and builds
 * one flag-update statement per register path. It then stores a single combined command on the
 * process as PostponedSqlCommand. ExecuteDeferred later fetches that command and runs it inside
 * the current transaction. Subclasses shape the match condition, the statement text and how the
 * statements are joined.
 */
using PostponedDeleteHolders;
using System;
using System.Linq;
using RaldaVia.Common;

namespace PostponedProcesses
{
    abstract class PostponedProcess : ProcessHandlerBase
    {
        protected virtual ConditionGroup BuildPrimaryKeyExpression(GEst.Expression.Path path, EntityItem entity, PorgRegister porg,
                                                                   out System.Collections.Generic.List<System.Data.IDbDataParameter> parameters)
        {
            // The match is on key column = entity Id and type field = entity TypeId, with each
            // column prefixed by the register path.
            var pkParam = DBHelper.GetProvider().AddColumnParameter(entity.KernelId.KeyColumn, "pkParam", entity.Id);
            var typeParam = DBHelper.GetProvider().AddTypedParameter("typeParam", entity.TypeId, DbParamType.Int32);
            parameters = new System.Collections.Generic.List<System.Data.IDbDataParameter> { pkParam, typeParam };
            var conditions = new ConditionGroup();
            conditions.Add(new FilterCondition(new GEst.Expression.Path(new PathSegment[] { path, new GEst.Expression.PathIdentifier(entity.KernelId.KeyColumn.Name) }), new GEst.Expression.Parameter(pkParam.ParameterName)));
            conditions.Add(new FilterCondition(new GEst.Expression.Path(new PathSegment[] { path, EntityItem.TypeField }), new GEst.Expression.Parameter(typeParam.ParameterName)));
            return conditions;
        }

        public override void ExecutePostponedDeletes(Process process, ProcessOutput output)
        {
            process.IsPostponed = true;
            EntityItem entity = process.Target as EntityItem;
            if (entity == null)
            {
                // If the target is not an entity, the entity is rebuilt from the kernel id stored
                // as a process parameter, with its value converted to a string.
                var kernelId = (KernelId)process.GetParameter("PostponedDeleteEntityKernelId");
                entity = EntityItem.Create(kernelId.GetEntityClass(), Convert.ToString(kernelId.Value));
            }

            var commands = new System.Collections.Generic.List<(int, string)>();
            var parameters = new System.Collections.Generic.List<System.Data.IDbDataParameter>();

            foreach (PorgRegister porg in PostponedDeleteHolder.instance.Registers.Where(r => r.KernelContexts.Any(context => context.Matches(entity.KernelId, false))))
            {
                foreach (GEst.Expression.Path path in porg.GetPaths(entity.KernelId))
                {
                    var flagColumn = new GEst.Expression.PathIdentifier(porg.FlagColumn.Name);
                    // Each call replaces parameters. Every path uses the same names and the same
                    // entity values, so the list from the last path is the one attached to the
                    // command.
                    ConditionGroup where = BuildPrimaryKeyExpression(path, entity, porg, out parameters);
                    var record = new EntityRecord(porg.Context.Name, where) { UpdateColumn = flagColumn };
                    SqlBuildResult result;
                    // The SQL is built inside a build scope that is disposed as soon as building
                    // ends.
                    using (DBHelper.BeginBuildScope())
                    {
                        result = (SqlBuildResult)record.BuildSql();
                    }
                    // The register's Order travels with each statement into
                    // BuildDistinctCommandText.
                    commands.Add((porg.Order, BuildUpdateFlagSql(result.Query.ToString(), porg)));
                }
            }

            // When no register matches, no command is stored and ExecuteDeferred does nothing.
            if (commands.Count > 0)
            {
                System.Data.IDbCommand command = DBHelper.GetProvider().CreateCommand();
                command.CommandTimeout = DBHelper.GetCommandTimeout();
                command.CommandText = BuildDistinctCommandText(commands);
                foreach (System.Data.IDbDataParameter parameter in parameters)
                    command.Parameters.Add(parameter);
                process.AddParameter("PostponedSqlCommand", command);
            }
        }

        public override void ExecuteDeferred(Process process, ProcessOutput output)
        {
            System.Data.IDbCommand command = process.FindParameter("PostponedSqlCommand") as System.Data.IDbCommand;
            System.Threading.CancellationToken token = default;
            if (command != null)
            {
                // The command joins the current transaction and that transaction's connection, and
                // it is disposed after it runs.
                System.Data.IDbTransaction transaction = DBHelper.GetTransaction(ref token);
                using (command)
                {
                    command.Transaction = transaction;
                    command.Connection = transaction.Connection;
                    command.Execute(CommandBehavior2.NonQuery, token, null);
                }
            }
        }
    }
}
