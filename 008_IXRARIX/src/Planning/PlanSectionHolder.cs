/*
 * Keeps an in-memory dictionary of plan section records that are active on the current date, keyed
 * by the unique local ID of each record's classification entity. On save, it builds a map from
 * classification ID to the link attribute that ties that classification to its planning setting
 * classification. On restore, it takes that map into the holder and starts the
 * UpdatePlanClassificationStructure server process. That process runs only during Update or
 * Refresh with a non-empty dictionary. It composes a T-SQL script and stores it as a process
 * parameter, and ExecutePostProcess later runs a stored procedure and then that script. Other
 * process handlers report holder state, resolve setting links and single sections, and schedule
 * refreshes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;

using FOMS.ExpVar;
using FOMS.Holders.Xml;
using FOMS.Kernel;

using IXRARIX.Processes.PlanFact;
using IXRARIX.Processes.ProcessPlan;
using IXRARIX.Server;

using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Server;
using RaldaVia.SDProcessing;

namespace Planning
{
    public partial class PlanSectionHolder : LinkedSimpleDataClassificationHolder<string, IXRARIX.Entities.PLAN_SECTION>
    {
        /// <summary>
        /// Starts with an empty dictionary, so lookups made before the first load find no sections.
        /// It also registers this holder for the structure update and state check processes, and
        /// RunProcess answers both.
        /// </summary>
        public PlanSectionHolder()
        {
            SetCommentary("Холдер классификаторов планирования");
            alsoHolderUid = "IES.PLAN_SECTION";
            loadOrder = 0;
            hdr = this;

            innerHashtable = new Dictionary<string, IXRARIX.Entities.PLAN_SECTION>();

            Kernel.RegisterProcessHandler("UpdatePlanClassificationStructure", null, this);
            Kernel.RegisterProcessHandler("CheckPlanClassificationHoldersState", null, this);
        }

        public override void ApplyContext(HolderContext context)
        {
            base.ApplyContext(context);

            // When the context carries no plan refresh settings, PlanRefreshSettings.Default is
            // used instead; RefreshPlanClassificationSettings reads this value when it schedules a
            // refresh.
            refreshSettings = HolderSettingsUtils.Find(context.GetSettings(), PlanRefreshSettings.Default);
        }

        /// <summary>
        /// Loads only sections that are active today: begin date not after the current date AND
        /// (end date not before it OR end date null). A section whose end date has passed is
        /// excluded; one with no end date stays loaded once its begin date is reached.
        /// </summary>
        protected override IdbExpressionTable CreateLocalTable()
        {
            IdbExpressionTable localTable = base.CreateLocalTable();
            localTable.Add(new DBCSortedColumn(IXRARIX.Entities.PLAN_SECTION.siaDateBegin, new DBCValue(DbcConstants.CurrentDate), CompareKind.LessOrEqual));

            IdbExpressionTable table2 = new IdbExpressionTable(ExpressionJoinKind.Or);
            table2.Add(new DBCSortedColumn(IXRARIX.Entities.PLAN_SECTION.siaDateEnd, new DBCValue(DbcConstants.CurrentDate), CompareKind.GreaterOrEqual));
            table2.Add(new DBCSortedColumn(IXRARIX.Entities.PLAN_SECTION.siaDateEnd, new DBCNullValue(null)));
            localTable.Add(table2);

            return localTable;
        }

        /// <summary>
        /// Besides defining the loaded columns, this set is rebuilt by ResolvePlanSectionProcess to
        /// choose the fields returned for a resolved section.
        /// </summary>
        protected override FSiaTable CreateColumnSet()
        {
            FSiaTable table = new FSiaTable();

            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.siaDateBegin);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.siaDateEnd);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.siaName);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.siaSectionLevel);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.siaSectionAlias);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.sipEntities);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.sipClassificationSettingEntity);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.siaClassificationEntityCondition);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.sichClassificationType);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.siaSluchApplicationCondition);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.siaClassificationAttributes);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.siaHasValueControlParameters);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.siaIsRequired);
            table.Titles.Add(IXRARIX.Entities.PLAN_SECTION.siaPlaceholderValue);

            return table;
        }

        /// <summary>
        /// Sections that point at the same classification entity get the same key, so only one of
        /// them can stay in the dictionary; ResolvePlanSectionProcess looks sections up by this
        /// key.
        /// </summary>
        protected override string GetEntityKey(IXRARIX.Entities.PLAN_SECTION asObject)
        {
            return SfLinkedObjectUtils.GetUniqueLocalID(asObject.siaClassificationEntity);
        }

        protected override void AddOrReplaceEntry(SiObject currentAsObj, SiObject sourceAsObj, string localID)
        {
            // The entry is replaced only when both objects have equal SiOwner values; otherwise
            // the dictionary keeps the current entry unchanged.
            if (IXRARIX.Entities.PLAN_SECTION.Equals(currentAsObj.SiOwner, sourceAsObj.SiOwner))
                innerHashtable[localID] = (IXRARIX.Entities.PLAN_SECTION)sourceAsObj;
        }

        protected override void SaveSettingLinks(Dictionary<string, object> additionalData)
        {
            base.SaveSettingLinks(additionalData);

            IDictionary<string, IXRARIX.Entities.PLAN_SECTION> objects = GetObjects(additionalData, false);

            // A fresh map is built on each save and stored under "_settingLinks" after the try
            // block, so RestoreSettingLinks finds the entry even when the loop fails, although the
            // map may then be partial.
            ConcurrentDictionary<string, IXRARIX.Entities.EntityLink> settingLinks = new ConcurrentDictionary<string, IXRARIX.Entities.EntityLink>();

            try
            {
                foreach (IXRARIX.Entities.PLAN_SECTION sg in objects.Values)
                {
                    // Both the section's classification entity and its setting classification are
                    // fetched by link from the entity store.
                    SystematicClassification classificationEntity = SystematicClassification.FromEntity(IesEntities.FetchByID(SfLinkedObjectUtils.GetLink(sg.siaClassificationEntity)));
                    SystematicClassification settingClassification = SystematicClassification.FromEntity(IesEntities.FetchByID(SfLinkedObjectUtils.GetLink(sg.siaClassificationSettingEntity)));

                    // Picks the first EntityLink attribute of the classification whose Classifier
                    // is the very same object as the setting classification; equal but distinct
                    // instances do not match.
                    IXRARIX.Entities.EntityLink settingAttribute = classificationEntity.GetClassificationAttributes().OfType<IXRARIX.Entities.EntityLink>().FirstOrDefault(x => ReferenceEquals(x.Classifier, settingClassification));

                    // TryAdd keeps the first link for a classification ID and ignores later
                    // duplicates. A missing attribute throws, which stops the loop, so sections
                    // after that one get no link.
                    if (settingAttribute != null)
                        settingLinks.TryAdd(SfLinkedObjectUtils.GetUniqueLocalID(classificationEntity), settingAttribute);
                    else
                        throw new Exception("Не найден атрибут связки справочника с настройкой планирования");
                }
            }
            catch (Exception ex)
            {
                // The error is logged and reported to the holder but not rethrown, so saving
                // continues with whatever links were collected.
                Logger.Write($"Не удалось загрузить холдер настроек планирования: {ex}", GetKernel().GetSettings().LoggerName, LogLevel.Error);
                ReportHolderError();
            }

            additionalData["_settingLinks"] = settingLinks;
        }

        protected override void RestoreSettingLinks(Dictionary<string, object> additionalData)
        {
            base.RestoreSettingLinks(additionalData);

            // Replaces the field with the map built in SaveSettingLinks;
            // ResolveClassificationSettingLink reads it.
            settingLinks = (ConcurrentDictionary<string, IXRARIX.Entities.EntityLink>)additionalData["_settingLinks"];

            try
            {
                // On success errorMsg is cleared; on failure it holds the message that
                // CheckPlanClassificationHoldersState returns.
                ProcessUtils.StartServerProcess(new Process("UpdatePlanClassificationStructure"));
                errorMsg = null;
            }
            catch (Exception ex)
            {
                errorMsg = $"Не удалось привести структуру БД в соответствие с настройками планирования: {ex}";
                Logger.Write(errorMsg, GetKernel().GetSettings().LoggerName, LogLevel.Fatal);
                ReportHolderError();
            }
        }

        protected override void ResetState()
        {
            base.ResetState();

            // A new dictionary is assigned instead of clearing the old one.
            innerHashtable = new Dictionary<string, IXRARIX.Entities.PLAN_SECTION>();

            // The null-conditional call covers a reset that happens before any restore has
            // assigned settingLinks.
            settingLinks?.Clear();
        }

        /// <summary>
        /// Adds three process names to the base list; the two names registered in the constructor
        /// are handled by RunProcess as well.
        /// </summary>
        public override List<FactoryProcessItem> GetProcessDefinitions()
        {
            List<FactoryProcessItem> processes = base.GetProcessDefinitions();

            processes.Add(new FactoryProcessItem("ResolveClassificationSettingLink", null));
            processes.Add(new FactoryProcessItem("ResolvePlanSectionProcess", null));
            processes.Add(new FactoryProcessItem("RefreshPlanClassificationSettings", null));

            return processes;
        }

        public override void RunProcess(Process proc, ProcessOutput output)
        {
            // Dispatches on process name; any name not matched below falls through to the base
            // implementation.
            string processName = proc.GetProcessName();

            switch (processName)
            {
                // Checks run in order, and the first failing check writes its message: Refresh
                // task, any task other than Run, a stored error, then an empty holder. For
                // example, in the Run task with no error and three sections, nothing is written to
                // the output.
                case "CheckPlanClassificationHoldersState":

                    if (GetKernel().GetCurrentKernelTask() == ApplicationTask.Refresh)
                    {
                        ProcessUtils.OutResults(output, proc, "Refresh");
                        return;
                    }

                    if (GetKernel().GetCurrentKernelTask() != ApplicationTask.Run)
                    {
                        ProcessUtils.OutResults(output, proc, "Холдер разделов планирования не запущен");
                        return;
                    }

                    if (!SfStringUtils.IsNullOrEmpty(errorMsg))
                    {
                        ProcessUtils.OutResults(output, proc, errorMsg);
                        return;
                    }

                    if (GetCount() == 0)
                    {
                        ProcessUtils.OutResults(output, proc, "Отсутствуют записи в холдере разделов планирования");
                        return;
                    }

                    break;

                case "ResolveClassificationSettingLink":
                {
                    // The process object is the classification ID; a null or unknown ID produces
                    // no output.
                    string objectID = proc.GetObject() as string;

                    // если не указан идентификатор классификатора планирования или он отсутствует в холдере настроек
                    if (objectID == null || !settingLinks.TryGetValue(objectID, out IXRARIX.Entities.EntityLink settingLink))
                        break;

                    // Returns the link's owner UID together with its owning attribute as a
                    // LinkAttributeKey.
                    ProcessUtils.OutResults(output, proc, new LinkAttributeKey(settingLink.SiOwner.SiUid, settingLink.SiAttrOwner));

                    break;
                }

                case "ResolvePlanSectionProcess":

                    // The dictionary is read under the holder's read lock, and EndRead sits in
                    // finally so that an exception still releases it.
                    BeginRead();

                    try
                    {
                        string objectId = proc.GetObject() as string;

                        if (objectId != null && innerHashtable.TryGetValue(objectId, out IXRARIX.Entities.PLAN_SECTION factObject))
                            ProcessUtils.OutResults(output, proc, HolderResolveUtils.ResolveObject<IXRARIX.Entities.PLAN_SECTION>(factObject, CreateColumnSet(), null));
                    }
                    finally
                    {
                        EndRead();
                    }

                    break;

                case "RefreshPlanClassificationSettings":

                    // Schedules a refresh with a five-second delay, using the settings captured in
                    // ApplyContext.
                    HolderRefreshUtils.ScheduleRefresh(refreshSettings.GetValue<PlanRefreshSettings>(), this, TimeSpan.FromSeconds(5d));

                    break;

                case "UpdatePlanClassificationStructure":
                {
                    ApplicationTask currentTask = GetKernel().GetCurrentKernelTask();
                    // When this check skips the work, no script parameter is set for
                    // ExecutePostProcess.
                    if ((currentTask != ApplicationTask.Update && currentTask != ApplicationTask.Refresh) || innerHashtable.Count == 0)
                        break;

                    // Marks the process as running before the script is built.
                    ProcessUtils.MarkServerProcessRunning(proc, markAsRunning: true);

                    // Placeholders: {0} table name, {1} column name used in ALTER, {2} short
                    // column name checked against sys.columns, {3} SQL type. For table T, column
                    // C, short name c and type int, the result is "if not exists(...
                    // OBJECT_ID('T') and c.name = 'c') ALTER TABLE T ADD C int DEFAULT 0;".
                    const string notExistColumnConditionTemplate = "if not exists(select * from sys.columns c where c.object_id = OBJECT_ID('{0}') and c.name = '{2}')\r\n    ALTER TABLE {0} ADD {1} {3} DEFAULT 0;";

                    StringBuilder preparedProccessCommand = new StringBuilder();

                    // One guarded ADD COLUMN is emitted for each period attribute of the fact item
                    // classification; the next loop does the same for the plan item
                    // classification.
                    foreach (IESAttr factAttribute in IesEntities.SystematicClassification.FetchByID("IES.ITEM_FACT").GetClassificationAttributes().OfType<IESAttr>().Where(x => IesAttrUtils.IsPeriodAttr(x)))
                    {
                        // The SQL type is derived from the attribute's data type, length,
                        // precision, scale and unicode flag for the current database.
                        string columnType = IesEntityUtils.GetVariableType(DbKernel.GetDB(), factAttribute.DataType, factAttribute.Length, factAttribute.Precision, factAttribute.Scale, factAttribute.IsUnicode);

                        SiaAttribut factColumn = factAttribute.GetSiaAttribut();

                        preparedProccessCommand.AppendLine(string.Format(notExistColumnConditionTemplate, factColumn.GetOwnerTable().GetTableName(), factColumn.GetColumnName(), factColumn.GetShortColumnName(), columnType));
                    }

                    foreach (IESAttr planAttribute in IesEntities.SystematicClassification.FetchByID("IES.ITEM_PLAN").GetClassificationAttributes().OfType<IESAttr>().Where(x => IesAttrUtils.IsPeriodAttr(x)))
                    {
                        string columnType = IesEntityUtils.GetVariableType(DbKernel.GetDB(), planAttribute.DataType, planAttribute.Length, planAttribute.Precision, planAttribute.Scale, planAttribute.IsUnicode);

                        SiaAttribut planColumn = planAttribute.GetSiaAttribut();

                        preparedProccessCommand.AppendLine(string.Format(notExistColumnConditionTemplate, planColumn.GetOwnerTable().GetTableName(), planColumn.GetColumnName(), planColumn.GetShortColumnName(), columnType));
                    }

                    // Collects one "column ASC," entry per matched section for the unique index
                    // built after the loop.
                    StringBuilder plcClassificationAttributesBuilder = new StringBuilder();

                    SystematicClassification planClassificationDef = IesEntities.SystematicClassification.FetchByID("IES.PLAN_CLASSIFICATION");

                    // Passed by ref to FindClsAttr and reused across iterations.
                    Sia.SiField classificationField = null;

                    foreach (IXRARIX.Entities.PLAN_SECTION section in innerHashtable.Values)
                    {
                        // Sections whose owner has no matching attribute on the plan
                        // classification are skipped, as are matches that are not
                        // SIA_CLS_ATTR_FOR_ACT fields.
                        if (!ClsAttrUtils.FindClsAttr(planClassificationDef.GetClassificationAttributes(), SfLinkedObjectUtils.GetLink(section.SiOwner), ref classificationField))
                            continue;

                        if (classificationField is IXRARIX.Entities.SIA_CLS_ATTR_FOR_ACT sia_cls_attr)
                        {
                            SiaAttribut sectionColumn = sia_cls_attr.GetSiaAttribut();

                            plcClassificationAttributesBuilder.AppendLine();
                            // Each entry starts on a new line and ends with a comma. Sections on
                            // columns A and B give "\n    A ASC,\n    B ASC,", and the trailing
                            // comma is removed before the index is created.
                            plcClassificationAttributesBuilder.Append($"    {sectionColumn.GetColumnName()} ASC,");

                            // The referenced table, its key column and the required column type
                            // all come from the attribute inherited by the section's classifier.
                            IESAttr todoLink = IesAttrUtils.GetInherited(sia_cls_attr.Classifier);

                            string whereTableName = todoLink.GetSiaAttribut().GetOwnerTable().GetTableName();
                            string wherePKColumn  = todoLink.GetSiaAttribut().GetColumnName();

                            string requiredType = IesEntityUtils.GetVariableType(DbKernel.GetDB(), todoLink.DataType, todoLink.Length, todoLink.Precision, todoLink.Scale, todoLink.IsUnicode);

                            // string.Equals compares ordinally, so only the exact "MSSQL2000"
                            // value is handled. Any other database type throws
                            // NotSupportedException and ends the process.
                            if (string.Equals(DbKernel.GetDbType(), "MSSQL2000"))
                            {
                                // The section column is retyped to the referenced key's type and
                                // made NOT NULL.
                                preparedProccessCommand.AppendLine(string.Format("ALTER TABLE {0} ALTER COLUMN {1} {2} not null;", sectionColumn.GetOwnerTable().GetTableName(), sectionColumn.GetColumnName(), requiredType));

                                // Required sections get a foreign key named FK_<short
                                // table>_<short column>. Otherwise a non-empty placeholder becomes
                                // a default value, and with neither, only the NOT NULL change is
                                // emitted.
                                if (SfObjectUtils.IsTrue(section.siaIsRequired))
                                {
                                    preparedProccessCommand.AppendLine(string.Format(
"ALTER TABLE {0} WITH CHECK ADD CONSTRAINT FK_{1}_{2} FOREIGN KEY ({3})\r\n    REFERENCES {4} ({5});", sectionColumn.GetOwnerTable().GetTableName(), sectionColumn.GetOwnerTable().GetShortTableName(), sectionColumn.GetShortColumnName(), sectionColumn.GetColumnName(), whereTableName, wherePKColumn));
                                }
                                else if (!SfObjectUtils.IsNullOrEmpty(section.siaPlaceholderValue))
                                {
                                    // The placeholder is turned into an SQL literal according to
                                    // the value type of the referenced attribute.
                                    string defaultValue = section.GetPlaceholderSqlValue(todoLink.GetValueType());
                                    preparedProccessCommand.AppendLine(string.Format("ALTER TABLE {0} ADD DEFAULT ({1}) FOR {2};", sectionColumn.GetOwnerTable().GetTableName(), defaultValue, sectionColumn.GetColumnName()));
                                }
                            }
                            else
                                throw new NotSupportedException();
                        }
                    }

                    // The index spans all collected section columns and is added only when at
                    // least one column was found; Remove drops the final comma from the list.
                    string indexPlanClsAttrsTemplate = @"CREATE UNIQUE INDEX UIX_{0}_ActiveSections ON {1} ({2});";

                    SiaTable planClassificationTable = planClassificationDef.GetSiaClass().GetTable();

                    // Убираем последний разделитель
                    if (plcClassificationAttributesBuilder.Length > 0)
                        preparedProccessCommand.AppendFormat(indexPlanClsAttrsTemplate, planClassificationTable.GetShortTableName(), planClassificationTable.GetTableName(), plcClassificationAttributesBuilder.Remove(plcClassificationAttributesBuilder.Length - 1, 1));

                    // ExecutePostProcess reads the finished script from this parameter.
                    ProcessUtils.SetParameterValue(proc, "PREPARED_PLAN_STRUCTURE_COMMAND", preparedProccessCommand.ToString());
                    break;
                }

                default:
                    base.RunProcess(proc, output);
                    break;
            }
        }

        /// <summary>
        /// For the structure update, sp_PlanClassificationPrepare runs before the prepared script;
        /// other processes go to the base implementation.
        /// </summary>
        public override void ExecutePostProcess(Process proc, ProcessOutput output)
        {
            if (string.Equals(proc.GetProcessName(), "UpdatePlanClassificationStructure"))
            {
                DbProvider.ExecuteStoredProcedure("sp_PlanClassificationPrepare", null);

                ScriptExecutor.RunT((string)proc.GetParameterValue("PREPARED_PLAN_STRUCTURE_COMMAND"), null);
            }
            else
                base.ExecutePostProcess(proc, output);
        }

        public override void OnProcessStageChanged(IESKernel.DataEventType eventType, Process proc, ProcessOutput output)
        {
            // After a plan section is deleted, the prepare procedure runs again; the base handler
            // is called for every event.
            if(eventType == IESKernel.DataEventType.DataChanged && string.Equals(proc.GetProcessName(), "KERNEL_DELETE") && proc.GetObject() is IXRARIX.Entities.PLAN_SECTION)
            {
                DbProvider.ExecuteStoredProcedure("sp_PlanClassificationPrepare", null);
            }

            base.OnProcessStageChanged(eventType, proc, output);
        }

        /// <summary>
        /// Does nothing for null or empty SQL. Otherwise it runs a non-query command inside the
        /// current transaction, using that transaction's maximum execution time and cancellation
        /// token, and adds any parameters given.
        /// </summary>
        internal static void ExecuteSqlCommand(string sql, IEnumerable<IDbDataParameter> parameters)
        {
            IDbTransaction transaction;
            CancellationToken cancelToken = default;

            if (!SfStringUtils.IsNullOrEmpty(sql))
            {
                transaction = DbTransactionUtils.GetCurrentTransaction(ref cancelToken);

                using (IDbCommand dbCommand = DbKernel.GetDB().CreateCommand())
                {
                    dbCommand.SetMaxExecTime(transaction.GetMaxExecTime());
                    dbCommand.SetTransaction(transaction);
                    dbCommand.SetSQL(sql);
                    dbCommand.SetType(CommandType.Text);
                    dbCommand.SetLogger(ApplicationInfo.GetLogger());

                    if (parameters != null)
                    {
                        foreach (IDbDataParameter parameter in parameters)
                            dbCommand.Parameters().Add(parameter);
                    }

                    dbCommand.Execute(DbExecuteKind.NonQuery, cancelToken, null);
                }
            }
        }

        public bool IsMonthPeriodType()
        {
            // Returns false when the holder has no IsMonthPeriodType setting.
            return this.GetSettingValue("IsMonthPeriodType", false);
        }
    }
}
