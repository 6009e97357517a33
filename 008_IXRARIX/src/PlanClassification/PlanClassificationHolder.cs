/*
 * Keeps PlanClassification entities in a string-keyed dictionary and answers named processes about
 * them. SaveState matches each item to an IDataClassifierAttribute of its setting entity and puts
 * the resulting map into the state dictionary under "_settingLinks". RestoreState reads that map
 * into settingLinks and then starts an "UpdatePlanClassificationStructure" process, keeping any
 * failure text in structureError for the holder-state check. For that same process name,
 * ExecuteProcess builds one SQL script from the attributes of "IES.ITEM_FACT", "IES.ITEM_PLAN" and
 * "IES.PLAN_CLASSIFICATION" plus the loaded items, and hands it over with the key
 * "PREPARED_PLAN_STRUCTURE_COMMAND", which HandlePreProcess reads back. Other process names are
 * answered from settingLinks or innerHashtable, and names not handled here are passed on to
 * AppHost calls with the same arguments.
 */
namespace PlanClassification
{
    using IXRARIX.Entities;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using RaldaVia.Common;
    using RaldaVia.Common.Logging;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;
    using RaldaVia.Tools;

    /// <summary>
    /// Items live in base.innerHashtable, which the constructor and Reset replace with a new
    /// Dictionary rather than clearing the old one.
    /// </summary>
    public class PlanClassificationHolder : EntityHolder<string, PlanClassification>
    {
        /// <summary>
        /// Assigned only in RestoreState from the "_settingLinks" state entry, so it is null until
        /// then; Reset therefore clears it through a null-conditional call.
        /// </summary>
        private ConcurrentDictionary<string, IDataClassifierAttribute> settingLinks;
        /// <summary>
        /// Set to null after a successful structure update in RestoreState and to the exception
        /// text after a failed one; a later success erases an earlier error, and the holder-state
        /// check returns this text as its output.
        /// </summary>
        private string structureError;

        /// <summary>
        /// The two AppHost calls below pass the UPDATE_PLAN_CLASSIFICATION_STRUCTURE action
        /// together with a process name and this holder; both names have their own branches in
        /// ExecuteProcess.
        /// </summary>
        public PlanClassificationHolder()
        {
            AppHost.a9ac7b4dcfe743a89c606ed6dd41e3fe.nsl(this, "");
            __nb3087af9b2a43096c1b06677 = "IES.PLAN_SECTION";
            __nc59c26c1aed6b21063017938 = 0;
            c6afc77728e14c3590a36eebb53d2e2e = this;
            // The default string comparer is ordinal and case-sensitive, so an id looked up by
            // ResolvePlanSectionProcess must match a stored key exactly.
            base.innerHashtable = new Dictionary<string, PlanClassification>();
            AppHost.abe04fc06a5947a1a2d0165bc6b4761f.off(
                AnalyticManagerAction.UPDATE_PLAN_CLASSIFICATION_STRUCTURE,
                "UpdatePlanClassificationStructure",
                null,
                this);
            AppHost.abe04fc06a5947a1a2d0165bc6b4761f.off(
                AnalyticManagerAction.UPDATE_PLAN_CLASSIFICATION_STRUCTURE,
                "CheckPlanClassificationHoldersState",
                null,
                this);
        }
        /// <summary>
        /// Extends the base schema in two ways: a non-nullable join from PLAN_SETTING_ATTRIBUTE_FK
        /// to the setting ID, and a nested schema over Plan.Settings that is added to the main
        /// schema only after both of its PLAN_SETTING_FK joins have been attached.
        /// </summary>
        protected override EntityXmlSchema CreateResultStructure()
        {
            EntityXmlSchema schema = base.CreateResultStructure();
            AppHost.xp.c860aad452d24ea9a049d93b722a7989(
                schema,
                new JoinColumn(
                    PlanClassification.Column.PLAN_SETTING_ATTRIBUTE_FK,
                    new ColumnReference(Setting.Column.ID),
                    NullableType.NOT_NULLABLE));
            EntityXmlSchema settingsSchema = new EntityXmlSchema(Plan.Settings);
            AppHost.xp.c860aad452d24ea9a049d93b722a7989(
                settingsSchema,
                new JoinColumn(
                    PlanClassification.Column.PLAN_SETTING_FK,
                    new ColumnReference(Setting.Column.ID),
                    NullableType.NULLABLE));
            // The cast on null picks the ColumnLink overload of the constructor; without it an
            // untyped null could not select an overload.
            AppHost.xp.c860aad452d24ea9a049d93b722a7989(
                settingsSchema,
                new JoinColumn(
                    PlanClassification.Column.PLAN_SETTING_FK,
                    new ColumnLink((ColumnLink)null)));
            AppHost.xp.c860aad452d24ea9a049d93b722a7989(
                schema,
                settingsSchema);
            return schema;
        }
        /// <summary>
        /// Builds a new list of fourteen columns on every call; ResolvePlanSectionProcess calls it
        /// once per request to convert the item it finds.
        /// </summary>
        protected override RemoteMetainformation CreateFieldList()
        {
            RemoteMetainformation fields = new RemoteMetainformation();
            AppHost.aas.gpn(fields, PlanClassification.Column.PLAN_SETTING_ATTRIBUTE_FK);
            AppHost.aas.gpn(fields, PlanClassification.Column.PLAN_SETTING_FK);
            AppHost.aas.gpn(fields, PlanClassification.Column.HOLDER_ID);
            AppHost.aas.gpn(fields, PlanClassification.Column.LAST_PLAN_YEAR);
            AppHost.aas.gpn(fields, PlanClassification.Column.YEAR_COUNT);
            AppHost.aas.gpn(fields, PlanClassification.Column.MONTH_COUNT);
            AppHost.aas.gpn(fields, PlanClassification.Column.HAS_YEAR_FACT);
            AppHost.aas.gpn(fields, PlanClassification.Column.HAS_MONTH_FACT);
            AppHost.aas.gpn(fields, PlanClassification.Column.HAS_YEAR_VALUE);
            AppHost.aas.gpn(fields, PlanClassification.Column.ORDER_INDEX);
            AppHost.aas.gpn(fields, PlanClassification.Column.DESCRIPTION);
            AppHost.aas.gpn(fields, PlanClassification.Column.ABBR);
            AppHost.aas.gpn(fields, PlanClassification.Column.ALGORITHM_FK);
            AppHost.aas.gpn(fields, PlanClassification.Column.HAS_DATA_VALIDITY);

            return fields;
        }
        protected override string GetKey(PlanClassification item)
            => AppHost.azb.kxj(AppHost.bll.mlo(item));
        /// <summary>
        /// Replaces the stored entry for key with newItem only when the comparison of values taken
        /// from the old and new items returns true; otherwise the dictionary is left unchanged.
        /// Both casts throw InvalidCastException if either argument is not a PlanClassification.
        /// </summary>
        protected override void StoreLink(EntityBase oldItem, EntityBase newItem, string key)
        {
            if (AppHost.zh.dddf66a6b4e24cbf99f3b1b57c58ff55(AppHost.yd.fye(AppHost.bzq.ofh((PlanClassification)oldItem)), AppHost.yd.fye(AppHost.bzq.ofh((PlanClassification)newItem))))
            {
                base.innerHashtable[key] = (PlanClassification)newItem;
            }
        }
        /// <summary>
        /// The base state is saved first, then the items are read back out of the same state
        /// dictionary to build the link map.
        /// </summary>
        protected override void SaveState(Dictionary<string, object> state)
        {
            base.SaveState(state);
            IDictionary<string, PlanClassification> items =
                base.__n300b2b6267e515a33d53e45b(state, false);
            // в линке хранится соответствие сущности планирования классификации и сущность конфигурации атрибута связки с классификатором
            ConcurrentDictionary<string, IDataClassifierAttribute> links = new ConcurrentDictionary<string, IDataClassifierAttribute>();
            // The try covers the whole loop, so the first item without a matching attribute ends
            // the loop. For example, with three items where the second has no match, links keeps
            // only the first item's entry and the third is never looked at.
            try
            {
                foreach (PlanClassification item in items.Values)
                {
                    Entity settingEntity = AppHost.bqp.ec8668eef2604fa3940b26df5952f230(AppHost.e208455577724e9d9b5ae2fc7446c994.gbl(AppHost.ajc.ily(AppHost.bll.mlo(item))));
                    // ищем какой атрибут настроек холдера соответсвует атрибуту планирования
                    Entity linkedEntity = AppHost.bqp.ec8668eef2604fa3940b26df5952f230(AppHost.e208455577724e9d9b5ae2fc7446c994.gbl(AppHost.ajc.ily(AppHost.bll.a899ca6cbdde489eb2933e86fa3b3f0b(item))));
                    // Only attributes that implement IDataClassifierAttribute are considered, and
                    // the match uses ReferenceEquals: the derived value must be the very same
                    // object as linkedEntity, because an equal but separate instance does not
                    // match. The first match wins.
                    IDataClassifierAttribute dataClassifierAttribute =
                        AppHost.aby.gvn(settingEntity)
                            .OfType<IDataClassifierAttribute>()
                            .FirstOrDefault(attr
                                => ReferenceEquals(AppHost.cab.c09bbcb324e3491a80aa76ec58aabb3c(attr), linkedEntity));
                    if (dataClassifierAttribute != null)
                    {
                        // TryAdd ignores a key that is already present, so when two items share a
                        // setting entity key, the attribute of the first one processed is kept
                        // without any error.
                        links.TryAdd(AppHost.aik.bf04a6ef741d441681d025b7fd240e7f(settingEntity), dataClassifierAttribute);
                    }
                    else
                    {
                        // This throw is caught by the catch block of this same method and does not
                        // leave SaveState.
                        throw new Exception("Не найден атрибут связки справочника с настройкой планирования");
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged at ERROR level, whereas RestoreState logs a structure
                // failure at INFORMATION.
                AppHost.te.fdu(
                    AppHost.rb.erj("", ex),
                    AppHost.bxv.nzc(AppHost.bxu.nyz(this)).__n82ad6958729efed2674f2c98,
                    LogLevel.ERROR);
                AppHost.ago.hzu(this);
            }
            // This assignment sits outside the try, so the partial map is still stored after a
            // failure, and RestoreState can read "_settingLinks" whenever SaveState reached this
            // line.
            state["_settingLinks"] = links;
        }
        /// <summary>
        /// The base state is restored first, so the holder's items are in place before the
        /// structure update below is started.
        /// </summary>
        protected override void RestoreState(Dictionary<string, object> state)
        {
            base.RestoreState(state);
            // The Dictionary indexer throws KeyNotFoundException if "_settingLinks" is missing,
            // and the cast throws InvalidCastException if the stored value has another type.
            settingLinks = (ConcurrentDictionary<string, IDataClassifierAttribute>)state["_settingLinks"];
            // нет смысла дожидаться заполнения справочника в целом по всем пакетам, 
            // структура может быть построен только один раз, первым сработавшим пакетом
            // а делать это нужно как только станут доступны данные хотя бы об одном виде планирования
            // теоритически разные пакеты могут работать с разными видами планирования
            try
            {
                // On success structureError is cleared; an exception from this call is caught
                // below and not rethrown.
                AppHost.abq.guh(new Process("UpdatePlanClassificationStructure"));
                structureError = null;
            }
            catch (Exception ex)
            {
                // The same text is kept for the holder-state check and written to the log.
                structureError = AppHost.rb.erj("", ex);
                AppHost.te.fdu(structureError, AppHost.bxv.nzc(AppHost.bxu.nyz(this)).__n82ad6958729efed2674f2c98, LogLevel.INFORMATION);
                AppHost.ago.hzu(this);
            }
        }
        /// <summary>
        /// The base is reset first; a new dictionary is then assigned, so any other reference to
        /// the old dictionary still sees the old items.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            base.innerHashtable = new Dictionary<string, PlanClassification>();
            // This clears the same ConcurrentDictionary instance that RestoreState read from the
            // state.
            settingLinks?.Clear();
        }
        /// <summary>
        /// The three names added to the base list each match a branch of ExecuteProcess.
        /// </summary>
        public override List<XmlHoldersManagerAction.OperationName> GetProcesses()
        {
            List<XmlHoldersManagerAction.OperationName> list = AppHost.bwe.nso(this);
            list.Add(new XmlHoldersManagerAction.OperationName("ResolveClassificationSettingLink", null));
            list.Add(new XmlHoldersManagerAction.OperationName("ResolvePlanSectionProcess", null));
            list.Add(new XmlHoldersManagerAction.OperationName("RefreshPlanClassificationSettings", null));
            return list;
        }
        /// <summary>
        /// The process name is compared against the handled names in turn; each branch returns, and
        /// only "UpdatePlanClassificationStructure" reaches the script-building code at the end,
        /// while any other unmatched name is passed on with the same input and output.
        /// </summary>
        public override void ExecuteProcess(Process processInput, ProcessOutput processOutput)
        {
            // A variable passed by ref must be definitely assigned, hence the default value; it is
            // reused across every classification in the structure loop.
            IAttribute columnAttribute = default(IAttribute);
            string text = AppHost.fd6c0a71c7554d3998dc5f76c151c853.f08262a378ad4602bbe5690329882b66(processInput);
            // The checks run in a fixed order and the first hit decides the output: REFRESHING
            // gives "Refresh", any other state except RUNNING gives the not-running message, then
            // a stored structure error, then the no-records message. For example, a RUNNING holder
            // with no error and three records writes no output at all.
            if (AppHost.b21c2e69c3c04db9a2b6ef11b3ca6f8f.erc(text, "CheckPlanClassificationHoldersState"))
            {
                if (AppHost.agr.bfa8fc3124ef448fb85d8d45f0cd9cdd(this) == HolderState.REFRESHING)
                {
                    AppHost.faddffeac025435085e2a370e1b92ef8.c5cf372146394dcb9438efe5ac6599b9(
                        processOutput,
                        processInput,
                        "Refresh");
                    return;
                }
                if (AppHost.agr.bfa8fc3124ef448fb85d8d45f0cd9cdd(this) != HolderState.RUNNING)
                {
                    AppHost.faddffeac025435085e2a370e1b92ef8.c5cf372146394dcb9438efe5ac6599b9(
                        processOutput,
                        processInput,
                        "Холдер разделов планирования не запущен");
                    return;
                }
                if (!AppHost.StringChecks.fb041675918846289704fb47ed75710d(structureError))
                {
                    AppHost.faddffeac025435085e2a370e1b92ef8.c5cf372146394dcb9438efe5ac6599b9(
                        processOutput,
                        processInput,
                        structureError);
                    return;
                }
                // When this base call returns zero, the no-records message is written; in both
                // cases the branch ends here.
                if (base.__n648a3f507f92d166c51230e7() == 0)
                {
                    AppHost.faddffeac025435085e2a370e1b92ef8.c5cf372146394dcb9438efe5ac6599b9(
                        processOutput,
                        processInput,
                        "Отсутствуют записи в холдере разделов планирования");
                }
                return;
            }
            // Keys must be the ones SaveState added with TryAdd; a non-string input or an unknown
            // key writes no output.
            if (AppHost.b21c2e69c3c04db9a2b6ef11b3ca6f8f.erc(text, "ResolveClassificationSettingLink"))
            {
                string linkKey = AppHost.ajw.e0951f578799483e8cb571c5fbb2ceeb(processInput) as string;
                IDataClassifierAttribute dataClassifierAttribute;
                if (linkKey != null && settingLinks.TryGetValue(linkKey, out dataClassifierAttribute))
                {
                    AppHost.faddffeac025435085e2a370e1b92ef8.c5cf372146394dcb9438efe5ac6599b9(
                        processOutput,
                        processInput,
                        new DicRefreshLink(
                            AppHost.abe.gsw(AppHost.c7827fcd431b4c46bd8e3c065e92882f.f5c3a22e96754d49948343c9c3009fb2(
                                dataClassifierAttribute)),
                            AppHost.bzr.ofk(dataClassifierAttribute)));
                }
                return;
            }
            if (AppHost.b21c2e69c3c04db9a2b6ef11b3ca6f8f.erc(text, "ResolvePlanSectionProcess"))
            {
                // The paired call in the finally block runs even if the lookup or the conversion
                // throws.
                AppHost.ago.hzv(this);
                try
                {
                    // A missing or non-string id writes no output, just like an id that is not in
                    // innerHashtable.
                    string planClassificationId = AppHost.ajw.e0951f578799483e8cb571c5fbb2ceeb(processInput) as string;
                    PlanClassification found;
                    if (planClassificationId != null && base.innerHashtable.TryGetValue(planClassificationId, out found)) // операция могла вызваться для удаленной записи
                    {
                        AppHost.faddffeac025435085e2a370e1b92ef8.c5cf372146394dcb9438efe5ac6599b9(
                            processOutput, processInput,
                            RemoteEntityConverter.Convert<PlanClassification>(found, CreateFieldList()));
                    }
                }
                finally
                {
                    AppHost.ago.hzw(this);
                }
                return;
            }
            // The branch returns right after this call and writes nothing to processOutput.
            if (AppHost.b21c2e69c3c04db9a2b6ef11b3ca6f8f.erc(text, "RefreshPlanClassificationSettings"))
            {
                AppHost.bzt.aed5c4e4d6494d0992b634d53878d0e0(
                    AppHost.bzs.ofm(), this,
                    AppHost.f1f29cb43b684277a228049731a833ec.huw(5d));
                return;
            }
            // Any name other than the structure update is passed on unchanged with the same input
            // and output.
            if (!AppHost.b21c2e69c3c04db9a2b6ef11b3ca6f8f.erc(text, "UpdatePlanClassificationStructure"))
            {
                AppHost.bwm.c80e899ab9e44de1ae9312ef1b8203d4(this, processInput, processOutput);
                return;
            }
            // The script is built only while the holder is LOADING or REFRESHING and holds at
            // least one classification. For example, a RUNNING holder with ten items returns here
            // without doing anything.
            if ((AppHost.agr.bfa8fc3124ef448fb85d8d45f0cd9cdd(this) != HolderState.LOADING
                && AppHost.agr.bfa8fc3124ef448fb85d8d45f0cd9cdd(this) != HolderState.REFRESHING)
                || base.innerHashtable.Count == 0)
                return;
            AppHost.e98f92adb8304fcba89de71ce46c81e4.dc15ffd0dec047ee96c79e74d82cca8e(processInput, true);
            string sqlType;
            StringBuilder script = new StringBuilder();
            // The existence test on sys.columns uses argument {2}, while the ADD clause uses {1};
            // both come from the same attribute's column, and {3} is the computed SQL type. A
            // column that already exists is skipped, so the script can run again without failing.
            string addColumnTemplate =
                "if not exists(select * from sys.columns c where c.object_id = OBJECT_ID('{0}') and c.name = '{2}')\r\n    ALTER TABLE {0} ADD {1} {3} DEFAULT 0;";
            // This adds one conditional column statement for each fact attribute that passes the
            // filter; the same is done for the plan attributes below.
            foreach (AttributeConfig factAttribute in AppHost.aby.gvn(AppHost.cbf20b6117e14a20ba20fc7d1c3136f5.gsu("IES.ITEM_FACT")).OfType<AttributeConfig>().Where(attribute => AppHost.ana.jfo(attribute)))
            {
                sqlType = AppHost.bzw.ofv(AppHost.aop.jmh(), AppHost.bzu.a7b85693640548d19e8e64f8cd347f76(factAttribute), AppHost.bzv.ofs(factAttribute), AppHost.bzv.dd8ebe8fd87a4ef085103b496700db85(factAttribute), AppHost.bzv.cd4c5027bb594842bcc0f5f2719f23f9(factAttribute), AppHost.b7c85dbe248f4dfa8b329040128dc88e.b25c2816ac8b45068c5fdc7393e7f678(factAttribute));
                AppHost.tr.c7b375b189e74cc1aa3d87a65332f581(script, AppHost.adb.haw(addColumnTemplate, new object[]
                {
                    AppHost.bki.mij(AppHost.bzx.ofx(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(factAttribute))),
                    AppHost.bkj.e695ba4b80894068b3a4b520d840445f(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(factAttribute)),
                    AppHost.bkj.mip(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(factAttribute)),
                    sqlType
                }));
            }
            // sqlType is recomputed for each attribute; the same variable is reused later for the
            // type of each referenced attribute.
            foreach (AttributeConfig planAttribute in AppHost.aby.gvn(AppHost.cbf20b6117e14a20ba20fc7d1c3136f5.gsu("IES.ITEM_PLAN")).OfType<AttributeConfig>().Where(attribute => AppHost.ana.jfo(attribute)))
            {
                sqlType = AppHost.bzw.ofv(AppHost.aop.jmh(), AppHost.bzu.a7b85693640548d19e8e64f8cd347f76(planAttribute), AppHost.bzv.ofs(planAttribute), AppHost.bzv.dd8ebe8fd87a4ef085103b496700db85(planAttribute), AppHost.bzv.cd4c5027bb594842bcc0f5f2719f23f9(planAttribute), AppHost.b7c85dbe248f4dfa8b329040128dc88e.b25c2816ac8b45068c5fdc7393e7f678(planAttribute));
                AppHost.tr.c7b375b189e74cc1aa3d87a65332f581(script, AppHost.adb.haw(addColumnTemplate, new object[]
                {
                    AppHost.bki.mij(AppHost.bzx.ofx(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(planAttribute))),
                    AppHost.bkj.e695ba4b80894068b3a4b520d840445f(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(planAttribute)),
                    AppHost.bkj.mip(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(planAttribute)),
                    sqlType
                }));
            }
            // This collects one "    <column> ASC," fragment for each classification with a link
            // attribute; all fragments go into the single unique index built after the loop.
            StringBuilder indexColumns = new StringBuilder();
            Entity classificationEntity = AppHost.cbf20b6117e14a20ba20fc7d1c3136f5.gsu("IES.PLAN_CLASSIFICATION");
            foreach (PlanClassification planClassification in base.innerHashtable.Values)
            {
                // A classification is skipped when the lookup returns false or the attribute it
                // finds is not a LinkAttributeConfig; such an item adds no index column and no
                // ALTER statement.
                if (AppHost.bzy.ofz(AppHost.aby.gvn(classificationEntity), AppHost.yg.ebfeb661a8cc4cf8b1a8d0a19df0cb23(AppHost.bln.mlw(planClassification)), ref columnAttribute))
                {
                    LinkAttributeConfig linkAttribute = columnAttribute as LinkAttributeConfig;
                    if (linkAttribute == null)
                    {
                        continue;
                    }
                    AppHost.dd2b20648b724d449338b4842ed169dd.df5676c8b8894eb78af98000b9f40621(indexColumns);
                    AppHost.tr.ffc(indexColumns, AppHost.uk.fhw("    ", AppHost.bkj.e695ba4b80894068b3a4b520d840445f(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(linkAttribute)), " ASC,"));
                    string referencedTable = AppHost.bki.mij(AppHost.bzx.ofx(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(AppHost.e9abcf3ed8d848b0a4ab135a7216d9a1.jcr(AppHost.brr.ned(linkAttribute)))));
                    string referencedColumn = AppHost.bkj.e695ba4b80894068b3a4b520d840445f(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(AppHost.e9abcf3ed8d848b0a4ab135a7216d9a1.jcr(AppHost.brr.ned(linkAttribute))));
                    AttributeConfig referencedAttribute = AppHost.e9abcf3ed8d848b0a4ab135a7216d9a1.jcr(AppHost.brr.ned(linkAttribute));
                    sqlType = AppHost.bzw.ofv(AppHost.aop.jmh(), AppHost.bzu.a7b85693640548d19e8e64f8cd347f76(referencedAttribute), AppHost.bzv.ofs(referencedAttribute), AppHost.bzv.dd8ebe8fd87a4ef085103b496700db85(referencedAttribute), AppHost.bzv.cd4c5027bb594842bcc0f5f2719f23f9(referencedAttribute), AppHost.b7c85dbe248f4dfa8b329040128dc88e.b25c2816ac8b45068c5fdc7393e7f678(referencedAttribute));
                    // The column is first made NOT NULL. After that, either a foreign key to the
                    // referenced table and column is added, or a default value is set when the
                    // other check fails; when neither condition holds, only the NOT NULL change is
                    // emitted.
                    if (AppHost.b21c2e69c3c04db9a2b6ef11b3ca6f8f.erc(AppHost.rd.b44ca1f505cd440c89bbf9ed4bca95bd(), "MSSQL2000"))
                    {
                        AppHost.tr.c7b375b189e74cc1aa3d87a65332f581(script, AppHost.xb.fsz(new string[]
                        {
                            "ALTER TABLE ", AppHost.bki.mij(AppHost.bzx.ofx(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(linkAttribute))), " ALTER COLUMN ",
                            AppHost.bkj.e695ba4b80894068b3a4b520d840445f(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(linkAttribute)),
                            " ",
                            sqlType,
                            " not null;"
                        }));
                        // The constraint name is "FK_" followed by a table part and a column part
                        // of the link attribute, so two classifications that resolve to the same
                        // attribute produce the same constraint name.
                        if (AppHost.afb.hrx(AppHost.aa26b346e69c43b3b44d549a97f51035.oee(planClassification)))
                        {
                            AppHost.tr.c7b375b189e74cc1aa3d87a65332f581(script, AppHost.xb.fsz(new string[]
                            {
                                "ALTER TABLE ", AppHost.bki.mij(AppHost.bzx.ofx(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(linkAttribute))), " WITH CHECK ADD CONSTRAINT FK_",
                                AppHost.bki.mik(AppHost.bzx.ofx(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(linkAttribute))), "_", AppHost.bkj.mip(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(linkAttribute)), " FOREIGN KEY (",
                                AppHost.bkj.e695ba4b80894068b3a4b520d840445f(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(linkAttribute)), ")\r\n    REFERENCES ", referencedTable, " (", referencedColumn, ");"
                            }));
                        }
                        else if (!AppHost.zd.gir(AppHost.bln.mlz(planClassification)))
                        {
                            // The default text comes from the classification and from the type of
                            // the referenced attribute, and it is placed inside the parentheses of
                            // ADD DEFAULT as it is.
                            string defaultValue = AppHost.bzz.ogb(
                                planClassification,
                                AppHost.c18cce764f294ff8bcda667c8977ca47.ae8ddde2141d45948bc225a957530534(AppHost.e9abcf3ed8d848b0a4ab135a7216d9a1.jcr(AppHost.brr.ned(linkAttribute))));
                            AppHost.tr.c7b375b189e74cc1aa3d87a65332f581(script, AppHost.xb.fsz(new string[]
                            {
                                "ALTER TABLE ", AppHost.bki.mij(AppHost.bzx.ofx(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(linkAttribute))), " ADD DEFAULT (", defaultValue,
                                ") FOR ", AppHost.bkj.e695ba4b80894068b3a4b520d840445f(AppHost.eca7203157e441d5aa8d2bd7f6921cc9.mim(linkAttribute)), ";"
                            }));
                        }
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                }
            }
            // A single unique index is built over all collected link columns, so every combination
            // of their values may occur in only one row of the classification table.
            string indexTemplate = "CREATE UNIQUE INDEX UIX_{0}_ActiveSections ON {1} ({2});";
            AppHost.bqq.nbg(script, indexTemplate, AppHost.bki.mik(AppHost.bkh.mig(AppHost.bkg.mie(classificationEntity))), AppHost.bki.mij(AppHost.bkh.mig(AppHost.bkg.mie(classificationEntity))), AppHost.bup.nob(indexColumns, AppHost.bhd.lxv(indexColumns) - 1, 1));
            // HandlePreProcess reads the script back under this same key.
            AppHost.abp.d2b88bfacea04773a7edd98d3c1bb976(processInput, "PREPARED_PLAN_STRUCTURE_COMMAND", AppHost.qv.epw(script));
        }

        /// <summary>
        /// For the structure update, the "sp_PlanClassificationPrepare" call runs before the
        /// prepared script; every other process is passed on unchanged.
        /// </summary>
        public override void HandlePreProcess(Process process, ProcessOutput output)
        {
            if (AppHost.b21c2e69c3c04db9a2b6ef11b3ca6f8f.erc(
                AppHost.fd6c0a71c7554d3998dc5f76c151c853.f08262a378ad4602bbe5690329882b66(process), "UpdatePlanClassificationStructure"))
            {
                AppHost.aoo.d50d26a6da6a47bcb282edf6613e71f1("sp_PlanClassificationPrepare", null);
                // The cast throws InvalidCastException if the value under the key is not a string;
                // a null value passes the cast.
                AppHost.bmc.mne((string)AppHost.aka.isb(process, "PREPARED_PLAN_STRUCTURE_COMMAND"), null);
                return;
            }
            AppHost.bwm.ntx(this, process, output);
        }

        /// <summary>
        /// The prepare call is made only for a KERNEL_DELETE whose payload is a PlanClassification;
        /// the base handler runs after it in every case.
        /// </summary>
        public override void OnStatusChanged(RequestMethod method, Process process, ProcessOutput output)
        {
            if (method == RequestMethod.DELETE && AppHost.b21c2e69c3c04db9a2b6ef11b3ca6f8f.erc(AppHost.fd6c0a71c7554d3998dc5f76c151c853.f08262a378ad4602bbe5690329882b66(process), "KERNEL_DELETE") && AppHost.ajw.e0951f578799483e8cb571c5fbb2ceeb(process) is PlanClassification)
            {
                AppHost.aoo.d50d26a6da6a47bcb282edf6613e71f1("sp_PlanClassificationPrepare", null);
            }
            base.OnStatusChanged(method, process, output);
        }

        /// <summary>
        /// Runs one text command inside the transaction obtained below, adding the given parameters
        /// in order; a null parameter sequence adds none.
        /// </summary>
        internal static void ExecuteSql(string sql, IEnumerable<IDbDataParameter> parameters)
        {
            // The method returns before any transaction or command is obtained when this check on
            // sql is true.
            if (AppHost.StringChecks.fb041675918846289704fb47ed75710d(sql))
                return;
            CancellationToken cancellationToken = default(CancellationToken);
            IDbTransaction transaction = AppHost.bhz.mad(ref cancellationToken);
            // The using block disposes the command after execution, including when the execution
            // throws.
            using (IDbCommand command = AppHost.aoq.jmj(AppHost.aop.jmh()))
            {
                AppHost.aos.c6ce94e8d4614472a7b015d044f28deb(command, AppHost.aze.ee1d030c5a874fdb9915079e6d3693d1(transaction));
                AppHost.azd.dfbcfae282b547f0ae5d56a3029cee7c(command, transaction);
                AppHost.aou.jms(command, sql);
                AppHost.dd6ed0c2c34f456cacc9434eed96c1ca.c90459ed0f694c0e8b2385f7d5d60799(command, CommandType.Text);
                AppHost.d7a916a03a58412598f173f22823b9a5.a9e2e24e4a654b35827dec1a88ccf168(command, AppHost.sq.fbe());
                if (parameters != null)
                {
                    foreach (IDbDataParameter parameter in parameters)
                    {
                        AppHost.aox.jmx(AppHost.aov.jmu(command), parameter);
                    }
                }
                AppHost.c68dc767783a415bb2c3fedcb7389c3f.jnc(command, CommandExecutionMode.NONE, cancellationToken);
            }
        }

        /// <summary>
        /// This value is read on every access; the holder caches nothing for it.
        /// </summary>
        public bool IsMonthPeriodType
        {
            get
            {
                return AppHost.caa.b2591ff8afce42c6a571431a5c1ac1f5(this, "IsMonthPeriodType", false);
            }
        }
    }
}
