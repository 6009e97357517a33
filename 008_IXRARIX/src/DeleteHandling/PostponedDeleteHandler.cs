/*
 * Marks rows in other tables as deleted when an entity they reference is deleted. The marking is
 * split over the two delete steps. PrepareDelete builds one batched SQL command that sets the
 * delete-flag column to 1 in every referencing table and stores it under the
 * "UpdateIsDeleteCommand" output. ExecuteDelete reads that output back and runs it, so both steps
 * must run on the same process object. GetEntries registers the handler for KERNEL_DELETE on each
 * loaded entity description.
 */
using System;

namespace DeleteHandling;

using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using RaldaVia.Common;
using GEst.Expression;

internal class PostponedDeleteHandler : ValidationCore.ProcessBase
{
	public override IList<ProcessDependency> GetDependencies()
	{
		var namesList = base.GetDependencies();
		namesList.Add(new("IES", "PostponedDeleteHandler"));
		namesList.Add(new("IES", "PostponedDeleteEntityHolder"));

		return namesList;
	}

	public override List<ActionDescriptor> GetEntries()
	{
		var namesList = base.GetEntries();
		foreach (var item in LoadEntity.LoadEntityDescriptions) namesList.Add(new("KERNEL_DELETE", LoadEntity.EntityName(item)));

		return namesList;
	}

	public override void PrepareDelete(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput params_)
	{
		p.SetOutput(true);

		if (p.Arguments is CalcContext entity)
		{
			// The three parameters are created once and referenced by name in every generated
			// statement, so one parameter set serves the whole batch.
			System.Data.IDbDataParameter p_parameter = Tools.Tools.DefaultDatabase.CreateDataParameter(entity.EntityDescription.PrimaryKey, "pkSetDeleteParam", entity.PK());
			System.Data.IDbDataParameter type_parameter = Tools.Tools.DefaultDatabase.CreateDataParameter("typeSetDeleteParam", entity.EntityType(), QueryCondition.visDeletedHasReferences);
			System.Data.IDbDataParameter flag_parameter = Tools.Tools.DefaultDatabase.CreateDataParameter("flagSetDeleteParam", false, QueryCondition.visParam);
			StringBuilder sb = new();
			// Only tables that list the deleted entity among their referenced entities get a
			// statement.
			foreach (TableInfo structure in LoadEntity.TableInfos.Where(table => table.ReferencedEntities.Any(item => item.IsSameAs(entity.EntityDescription, false))))
			{
				foreach (Path fromparam in structure.DeleteFromParams)
				{
					Column flagColumn = new(structure.DeleteFlag.Name);
					ConditionGroup conditions = new();
					// The rows selected are those whose referenced key and type match the deleted
					// entity and whose flag still equals false, so rows that are already flagged
					// are left alone.
					conditions.Add(new FieldCondition(new Path(new PathSegment[] { fromparam, new Column(entity.EntityDescription.PrimaryKey.Name) }), new ParameterReference(p_parameter.ParameterName)));
					conditions.Add(new FieldCondition(new Path(new PathSegment[] { fromparam, CalcContext.TypeSegment }), new ParameterReference(type_parameter.ParameterName)));
					conditions.Add(new FieldCondition(new Column(structure.DeleteFlag.Name), new ParameterReference(flag_parameter.ParameterName)));
					QueryRequest query = new(LoadEntity.EntityName(structure.Entity), conditions) { SelectColumn = flagColumn };
					CompiledQuery compiled;
					using (QueryScope.Begin())
					{
						compiled = (CompiledQuery)query.Compile();
					}

					// The compiled SELECT text is kept from "FROM" onward and prefixed with an
					// UPDATE of alias t0, so the compiled query must contain "FROM" and alias its
					// main table t0. If "FROM" is missing, IndexOf returns -1 and Substring
					// throws.
					sb.AppendLine("UPDATE t0\r\nSET " + SqlSyntax.QuoteName(structure.DeleteFlag.ColumnName) + " = 1\r\n" + compiled.Command.CommandText.Substring(compiled.Command.CommandText.IndexOf("FROM")));
				}
			}
			// When no table references the entity, no command is stored and ExecuteDelete does
			// nothing, although the output was already set to true.
			if (sb.Length == 0) return;
			System.Data.IDbCommand command = Tools.Tools.DefaultDatabase.CreateCommand();
			command.CommandText = sb.ToString();
			command.CommandTimeout = Tools.Tools.CommandTimeout;
			command.Parameters.Add(p_parameter);
			command.Parameters.Add(type_parameter);
			command.Parameters.Add(flag_parameter);
			// The command is stored only when at least one table references the entity.
			p.SetOutput("UpdateIsDeleteCommand", command);
		}
	}
	
	public override void ExecuteDelete(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput params_)
	{
		CancellationToken cancellationToken = default;
		// The command is disposed after it runs. It is attached to a transaction created with a
		// default cancellation token.
		if (p.Output<object>("UpdateIsDeleteCommand") is System.Data.IDbCommand updateCommand)
		{
			var transaction = Tools.Tools.CreateTransaction(ref cancellationToken);

			using (updateCommand)
			{
				updateCommand.Transaction = transaction;
				updateCommand.Connection = transaction.Connection;
				updateCommand.Execute(CommandBehavior2.NonQuery, cancellationToken, null);
			}
		}
	}
}
