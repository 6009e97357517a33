/*
 * Prepares and runs a SQL script that reshapes plan classification storage. When building the
 * structure command, it reads the plan section settings cached at initialization and stops early
 * unless the structure is Unchanged or Added and has sections. Otherwise it adds missing columns
 * for valid item and plan entities, retypes each section's classification column, adds a foreign
 * key or a default, and builds a unique index over those columns. The script is stored as a
 * process parameter, and inside the transaction a preparation stored procedure runs before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXRARIX.Entities;
using PlanningHolders;
using RaldaVia.Common;
using RaldaVia.Reporting;

namespace PlanClassification
{
	
	internal class UpdatePlanClassificationStructureHandler : ProcessCore.ProcessHandlerBase
	{
		public override void Initialize(ProcessContext data)
		{
			base.Initialize(data);
			
			// Cached because BuildStructureCommand reads the section holder from this field, so
			// Initialize must run before it.
			sectionSettings = data.Settings.GetRuntime(PlanSectionHolder.holderName);
		}
		
		public override List<ProcessModel.ProcessDescriptor> GetProcessSteps()
		{
			List<ProcessModel.ProcessDescriptor> items = base.GetProcessSteps();
			
			// Appends this handler's own step after the steps supplied by the base class.
			items.Add(new ProcessModel.ProcessDescriptor("UpdatePlanClassificationStructure", null));
			return items;
		}
		
		public override void BuildStructureCommand(Process processobj, ProcessOutput processoutput)
		{
			PlanSectionHolder holder = sectionSettings.Get<PlanSectionHolder>();
			var DefaultStructureType = holder.Structure.State;
			
			// Any state other than Unchanged or Added returns before the command parameter is
			// added.
			if (DefaultStructureType != SectionState.Unchanged && DefaultStructureType != SectionState.Added) return;
			if (holder.Count() == 0) return;

			processobj.WriteStatus(true);

			var sb = new StringBuilder();

			//Make sure new items and plans have all the columns needed
			string AddColumnTemplate =
				"if not exists(select * from sys.columns c where c.object_id = OBJECT_ID('{0}') and c.name = '{2}')\r\n" +
				"    ALTER TABLE {0} ADD {1} {3} DEFAULT 0;";
			
			// Template arguments are {0} the bracketed table, {1} the bracketed column for ALTER,
			// {2} the plain column name matched against sys.columns, and {3} the SQL type. The
			// existence check means a rerun adds only absent columns.
			foreach (EntityMetadata item in ImportContext.Get("IES.ITEM_FACT").Items.OfType<EntityMetadata>().Where(a => a.Valid))
			{
				string sqlType = Reporting.GetSqlType(DatabasePlatform.Current, item.DataType, item.Length, item.Precision, item.Scale, item.Nullable);
				
				sb.AppendLine(string.Format(AddColumnTemplate,
				                        item.Column.Table.DbNameWithBrackets,
				                        item.Column.DbNameWithBrackets,
				                        item.Column.DbName,
				                        sqlType
				                       ));
			}
			
			// Runs the same column check for plan entities, considering only metadata marked
			// Valid.
			foreach (EntityMetadata item in ImportContext.Get("IES.ITEM_PLAN").Items.OfType<EntityMetadata>().OfType<EntityMetadata>().Where(a => a.Valid))
			{
				string sqlType = Reporting.GetSqlType(DatabasePlatform.Current, item.DataType, item.Length, item.Precision, item.Scale, item.Nullable);
				
				sb.AppendLine(string.Format(AddColumnTemplate,
				                        item.Column.Table.DbNameWithBrackets,
				                        item.Column.DbNameWithBrackets,
				                        item.Column.DbName,
				                        sqlType
				                       ));
			}

			//Convert the structure itself!
			var sbFields = new StringBuilder();
			ImportContext PLANCLASSIFICATION = ImportContext.Get("IES.PLAN_CLASSIFICATION");
			FieldKey FindItem = default(FieldKey);
			
			foreach (PLAN_SECTION item in sectionSettings.Get<PlanSectionHolder>().GetAllItems())
			{
				// A section contributes no column and no index field if no classification entry
				// has its ID, compared as a string, or if that entry is not a ClassificationItem.
				if (!PLANCLASSIFICATION.Items.Find(item.ID.ToString(), ref FindItem))
					continue;
				
				ClassificationItem Attr = FindItem as ClassificationItem;
				if (Attr == null)
					continue;
				
				sbFields.Append(string.Concat("    ", Attr.Column.DbNameWithBrackets, " ASC,"));
				string FactTable = Attr.Reference.Target.Column.Table.DbNameWithBrackets;
				string FactColumn = Attr.Reference.Target.Column.DbNameWithBrackets;
				EntityMetadata RefColumn = Attr.Reference.Target;
				// The classification column takes the SQL type of the column it references, so the
				// two match.
				string FactType = Reporting.GetSqlType(DatabasePlatform.Current, RefColumn.DataType, RefColumn.Length, RefColumn.Precision, RefColumn.Scale, RefColumn.Nullable);
				
				string GlobalDialect = VendorInformation.GetDatabaseSqlDialect();
				
				// A null dialect is handled like MSSQL2000. Any other dialect throws, which aborts
				// the whole command build.
				if (GlobalDialect == null || GlobalDialect == "MSSQL2000")
				{
					sb.AppendLine(string.Concat("ALTER TABLE ", Attr.Column.Table.DbNameWithBrackets, " ALTER COLUMN ", Attr.Column.DbNameWithBrackets, " ", FactType, " not null;"));
					
					// A valid foreign key gets a checked constraint named FK_ plus the table and
					// column names. Otherwise, a non-section entry gets a default of the zero
					// value for the target's value type. A section entry gets neither.
					if (item.ForeignKeyInfo.IsValid)
					{
						sb.AppendLine(string.Concat("ALTER TABLE ", Attr.Column.Table.DbNameWithBrackets, " WITH CHECK ADD CONSTRAINT FK_", Attr.Column.Table.DbName, "_", Attr.Column.DbName, " FOREIGN KEY (", Attr.Column.DbNameWithBrackets, ")\r\n    REFERENCES ", FactTable, " (", FactColumn, ");"));
					}
					else if (!Convert.ToBoolean(item.IS_SECTION))
					{
						string Zero = item.CreateZero(Attr.Reference.Target.ValueType);
						sb.AppendLine(string.Concat("ALTER TABLE ", Attr.Column.Table.DbNameWithBrackets, " ADD DEFAULT (", Zero, ") FOR ", Attr.Column.DbNameWithBrackets, ";"));
					}
				}
				else
				{
					throw new NotSupportedException("Unsupported SQL dialect: " + GlobalDialect);
				}
			}

			// sbFields holds the column of each section that has a classification item. The
			// final character, the trailing comma, is cut off; with no matching section
			// sbFields is empty and no index is created.
			if (sbFields.Length > 0)
			sb.AppendFormat("CREATE UNIQUE INDEX UIX_{0}_ActiveSections ON {1} ({2});",
			                PLANCLASSIFICATION.Meta.Table.DbName,
			                PLANCLASSIFICATION.Meta.Table.DbNameWithBrackets,
			                sbFields.ToString(0, sbFields.Length - 1)
			               );

			// Stored as a parameter so that the transaction step executes exactly the script built
			// here.
			processobj.AddParameter("PREPARED_PLAN_STRUCTURE_COMMAND", sb.ToString());
		}
		
		public override void ExecuteInTheTransaction(Process processobj, ProcessOutput processoutput)
		{
			// The preparation procedure runs first, then the prepared script, both inside the same
			// transaction.
			StoredProcedures.Execute("sp_PlanClassificationPrepare", null);
			
			DataAccess.ExecuteNonQuery((string)processobj.GetParameter("PREPARED_PLAN_STRUCTURE_COMMAND"), null);
		}

		private SettingsRuntime sectionSettings;
		private static readonly HandlerKey handlerKey = new HandlerKey("IES", "UpdatePlanClassificationStructureProcessHandler");
	}
}
