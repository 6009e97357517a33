/*
 * Runs a two-stage cut of plan volumes for one PLAN_CUT_DICTIONARY record and guards that record
 * against deletion once the cut is final. In ExecutePlanCut the preliminary stage reads fact items
 * with plan-section settings, checks each row through PlanCutRaw, and stores the resulting
 * PLAN_CUT_ITEM list as a process parameter. The final stage stores a classification script runner
 * built from the cut items' date range and the setting's period. BeforeStartProcess reads those
 * parameters, so it relies on ExecutePlanCut having run for the same activity; it writes items,
 * runs scripts and calls stored procedures. The dictionary status moves to 1 after the preliminary
 * cut and to 2 after the final cut, and status 2 blocks both a new preliminary cut and deletion.
 */
using FOMS_dotNetX;
using GEst.Expression;
using IXRARIX;
using IXRARIX.Entities;
using IXRARIX.Processes.PlanFact;
using PlanningHolders;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RaldaVia;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing.Processing;
using RaldaVia.Tools;

namespace PlanCut
{
    partial class PlanCutHandler : ProcessCore.ProcessHandlerBase
    {
        static PlanCutHandler()
        {
            // Set once in the static constructor, so the key exists before any instance registers
            // or looks up this handler.
            ProcessKey = new HandlerKey("IES", "PlanCutHandler");
        }

        public override IList<HandlerKey> GetSourceTypes()
        {
            IList<HandlerKey> res = base.GetSourceTypes();
            // Declaring the plan section holder as a source is what lets Initialize find it in the
            // registry.
            res.Add(PlanSectionHolder.holderName);
            return res;
        }

        public override void Initialize(ProcessContext context)
        {
            base.Initialize(context);
            // planSource is read later in the preliminary cut to enumerate plan sections.
            planSource = context.Registry.Find(PlanSectionHolder.holderName);
        }

        public override List<ProcessModel.ProcessDescriptor> GetCleanupActions()
        {
            List<ProcessModel.ProcessDescriptor> res = base.GetCleanupActions();
            // A kernel delete of the dictionary is registered as cleanup; OnProcessCompleted
            // reacts to it by dropping the cut items.
            res.Add(new ProcessModel.ProcessDescriptor("KERNEL_DELETE", "IES.PLAN_CUT_DICTIONARY"));
            return res;
        }

        public override List<ProcessModel.ProcessDescriptor> GetPlanCutActions()
        {
            List<ProcessModel.ProcessDescriptor> l = base.GetPlanCutActions();
            // Both activity names registered here are the ones ExecutePlanCut and
            // BeforeStartProcess switch on; any other name falls through those checks.
            l.Add(new ProcessModel.ProcessDescriptor("PlanPreferedCutProcess", "IES.PLAN_CUT_DICTIONARY"));
            l.Add(new ProcessModel.ProcessDescriptor("PlanFinalCutProcess", "IES.PLAN_CUT_DICTIONARY"));
            return l;
        }

        public override void OnProcessCompleted(ProcessEvent state, Process item, ProcessOutput output)
        {
            // Only a finished KERNEL_DELETE triggers this; every other event goes straight to the
            // base call.
            if (state == ProcessEvent.Finished && Lex.Eq(GetActivityName(item), "KERNEL_DELETE"))
            {
                PLAN_CUT_DICTIONARY plCutDic = GetItem(item) as PLAN_CUT_DICTIONARY;
                if (plCutDic != null)
                {
                    // Only the status attribute is loaded, because the check below needs nothing
                    // else.
                    loadItemAttributes(plCutDic, new AttributeList(PLAN_CUT_DICTIONARY.sichStatus));
                    setKernelSaveEvenIfEmpty(plCutDic, true);
                    // Status 2 is written by the final cut; the exception stops the drop procedure
                    // and also the base call below.
                    if (ToInt(getSichStatus(plCutDic)) == 2)
                        throw new ClientInformationException("Удаление настройки среза после закрытия запрещено!", "Удаление записи настройки среза", ClientErrorKind.Restriction, null, null);
                    string commandText = "sp_DropPlanCutItems";
                    Hashtable h = new Hashtable();
                    // The id is converted to long before being passed as the procedure parameter.
                    h.PutToHashSafely("planCutDictionaryId", ToLong(base.getItemId(plCutDic)));
                    KernelClient.GetInstance().ExecProcStoredAdv(commandText, h);
                }
            }
            base.OnProcessCompleted(state, item, output);
        }

        public override void ExecutePlanCut(Process item, ProcessOutput output)
        {
            string actName = GetActivityName(item);
            if (Lex.Eq(actName, "PlanPreferedCutProcess"))
            {
                #region PlanPreferedCutProcess

                // The four attributes are queued for loading, and the executeQuery call below
                // reads them under snapshot isolation.
                PLAN_CUT_DICTIONARY plCutDic = (PLAN_CUT_DICTIONARY)GetItem(item);
                loadItemAttribute(getSourceItems(plCutDic), PLAN_CUT_DICTIONARY.siaSortingLexem);
                loadItemAttribute(getSourceItems(plCutDic), PLAN_CUT_DICTIONARY.sichOverflowType);
                loadItemAttribute(getSourceItems(plCutDic), PLAN_CUT_DICTIONARY.sichStatus);
                loadItemAttribute(getSourceItems(plCutDic), PLAN_CUT_DICTIONARY.siaExclusionFilter);

                executeQuery(plCutDic, false, true, IsolationLevel.Snapshot);

                // A status of 2 means the final cut already ran, so the method warns and exits
                // without changing anything.
                if (ToInt(getSichStatus(plCutDic)) == 2)
                {
                    signalInformation(output, "Предварительный срез", "Уже произведён фактический срез объемов", InformationKind.Default, ClientErrorKind.Warning);
                    return;
                }

                // The flag stays true unless at least one type-1 section reports value control
                // parameters; if none does, the cut stops with a warning.
                bool bak_notExistsControlParameters = true;
                List<OneReqSetting> reqSettings = new List<OneReqSetting>();
                // Only sections of type 1 produce a request setting, whose path starts at the
                // section's setting link and continues through the link name registered for its
                // plan item id.
                foreach (PLAN_SECTION plStr in getPlanSections(planSource.GetHandler<PlanSectionHolder>()))
                    if (ToInt(getPlSectionType(plStr)) == 1)
                    {
                        if ((getItemPropValue(plStr, PLAN_SECTION.siaHasValueControlParameters) as bool?).GetValueOrDefault())
                            bak_notExistsControlParameters = false;

                        string itemPlanId = ToString(getItemIdIP(plStr));
                        LinkAttributeKey linkKey = getLinkAttributeKey(itemPlanId);
                        reqSettings.Add(new OneReqSetting(itemPlanId, new Path(new AttrIdent(ToString(getSettingLink(plStr))), new AttrIdent(linkKey.LinkName))));
                    }
                if (bak_notExistsControlParameters == true)
                {
                    signalInformation(output, "Предварительный срез", "Отсутствуют настройки параметров для проведения контроля объемов", InformationKind.Default, ClientErrorKind.Warning);
                    return;
                }
                ImportContext itemFaktTableDescriptor = Meta.GetTable("IES.ITEM_FACT");

                // Maps the plan item id of each ITEM_FACT metadata entry flagged as plan to a
                // chain from the fact item through its plan classification; Add throws if two
                // entries share an id.
                Dictionary<string, OneReqSetting> itemPlanIdOfF014 = new Dictionary<string, OneReqSetting>();
                foreach (EntityMetadata pit in Enumerable.OfType<EntityMetadata>(itemFaktTableDescriptor.GetItems()).
                    Where(it => getIsPlan(it)))
                {
                    Path attrChain = new Path(SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk, PLAN_CLASSIFICATION.silItemPlan);
                    itemPlanIdOfF014.Add(getItemIdIP(pit), new OneReqSetting(getItemIdIP(pit), attrChain));
                }

                // The first execution, with an empty QueryOptions select, is read at row 0, column
                // 0 as the number of cases; zero ends the cut with the status untouched.
                EntityRecord reqLex = new EntityRecord();
                reqLex.SetTableName("IES.SCHET_ITEM_FAKT");
                reqLex.Filter = getCaseFilter(plCutDic, true);
                reqLex.TransactionLevel = IsolationLevel.Snapshot;
                logStep(item, 0, "Запрос случаев...");
                reqLex.Select = new QueryOptions();
                int casesCount = (reqLex.Exec().GetValue(0, 0) as int?).GetValueOrDefault();
                if (casesCount == 0)
                    return;

                // Fixed columns: 0 fact item id, 1 plan classification of its item fact, 2 value,
                // 3 accomplished case reference, 4 exclusion flag.
                CompositeFilter attrs = new CompositeFilter();
                attrs.Add(new Path(SCHET_ITEM_FAKT.siaSchetItemFaktID));
                attrs.Add(new Path(SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk));
                attrs.Add(new Path(SCHET_ITEM_FAKT.siaValue));
                attrs.Add(new Path(SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished));

                // Without an exclusion filter, column 4 is the constant false; otherwise it is an
                // exists subquery that matches the outer fact id (level 1) and the parsed filter,
                // selecting true.
                if (isEmpty(getExclusionFilter(plCutDic)))
                    attrs.Add(new ValueModel.ConstantValue(false));
                else
                {
                    ConditionGroup existsBySluchId = new ConditionGroup();
                    Path outerFaktId = new Path(SCHET_ITEM_FAKT.siaSchetItemFaktID);
                    outerFaktId.SetLevel(1);
                    existsBySluchId.Add(new FilterModel.FilterCondition(SCHET_ITEM_FAKT.siaSchetItemFaktID, outerFaktId));
                    existsBySluchId.Add(parseCondition(ToString(getExclusionFilter(plCutDic))));

                    EntityRecord sourceExists = new EntityRecord("IES.SCHET_ITEM_FAKT", existsBySluchId);
                    sourceExists.SingleTonPerDataSource = 1;
                    sourceExists.Select = new ValueModel.ConstantValue(true);
                    attrs.Add(sourceExists);
                }

                // Each request setting takes three columns from restColumnIndex: field name,
                // control flag and deny reason. With five fixed columns, the first setting uses 5
                // to 7 and the second uses 8 to 10.
                for (int i = 0; i < reqSettings.Count; i++)
                {
                    reqSettings[i].restColumnIndex = attrs.Count;
                    attrs.Add(new Path(reqSettings[i].attrChain, CLASSIFICATION_SETTING.siaFieldName));
                    attrs.Add(new Path(reqSettings[i].attrChain, CLASSIFICATION_SETTING.siaIsValueControlParameter));

                    // The deny reason is taken from one F014 row with code 273 and basis "1.6.2.",
                    // ordered by DATEBEG with the flag true, then by id.
                    ConditionGroup denyReasonFilter = makeAnd(
                        makeEquals(F014_DENY_REASON.siaKod, new ValueModel.ConstantValue(273)),
                        makeEquals(F014_DENY_REASON.siaOsn, new ValueModel.ConstantValue("1.6.2.")));
                    EntityRecord denyReasonSource = new EntityRecord("IES.F014_DENY_REASON", denyReasonFilter);
                    denyReasonSource.SingleTonPerDataSource = 1;
                    denyReasonSource.Select = F014_DENY_REASON.siaF014DenyReasonID;
                    denyReasonSource.AddOrderBy(F014_DENY_REASON.siaDATEBEG, true);
                    denyReasonSource.AddOrderBy(F014_DENY_REASON.siaF014DenyReasonID);
                    attrs.Add(new NestedCondition(new Path(reqSettings[i].attrChain, CLASSIFICATION_SETTING.sipF014DenyReason), denyReasonSource));
                }

                // Plan-item columns follow the setting columns; for an id "X" the attribute read
                // is "XRest" along that id's chain.
                foreach (OneReqSetting itemPlanSetting in itemPlanIdOfF014.Values)
                {
                    itemPlanSetting.restColumnIndex = attrs.Count;
                    attrs.Add(new Path(itemPlanSetting.attrChain, new AttrIdent(itemPlanSetting.id + "Rest")));
                }

                reqLex.Select = attrs;
                // Rows are ordered by plan classification first, then by the sorting lexem, read
                // as pairs of an expression at even positions and a boolean at the odd position
                // after it.
                reqLex.AddOrderBy(new Path(SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk));
                CompositeFilter sortings = (CompositeFilter)parseLexem(ToString(getSortingLexem(plCutDic)));
                for (int i = 0; i < sortings.Count; i += 2)
                    reqLex.AddOrderBy(sortings[i], (bool)sortings[i + 1].Evaluate(null, null));
                int i_stVar = 0;

                // caseCutList groups rows by the column 1 value; checkedCases remembers, per
                // column 3 value, the PlanCutRaw that last handled it.
                Dictionary<Guid, PlanCutRaw> caseCutList = new Dictionary<Guid, PlanCutRaw>();

                Dictionary<Guid, PlanCutRaw> checkedCases = new Dictionary<Guid, PlanCutRaw>();

                using (QueryExecutor equeryLex = new QueryExecutor(reqLex, null))
                using (IDataReader equeryReader = equeryLex.ExecReader(cancellationToken: null))
                {
                    while (equeryReader.Read())
                    {
                        object[] valuesOfCases = new object[equeryReader.FieldCount];
                        equeryReader.GetValues(valuesOfCases);
                        Guid case_schet_fact_item_id = (Guid)valuesOfCases[0];
                        Guid case_sls_id = (Guid)valuesOfCases[1];
                        decimal case_sums = (valuesOfCases[2] as decimal?).GetValueOrDefault();
                        Guid classif = (Guid)valuesOfCases[3];
                        bool ExistsBySlsId = (valuesOfCases[4] as bool?).GetValueOrDefault();

                        PlanCutRaw curCase, check_curCase;
                        // A group's PlanCutRaw is created on first sight, carrying the overflow
                        // type and the dictionary id.
                        if (!caseCutList.TryGetValue(case_sls_id, out curCase))
                        {
                            curCase = new PlanCutRaw((PlanOverflowType)ToInt(getPlCutOverflowType(plCutDic)), ToLong(base.getItemId(plCutDic)), case_sls_id);
                            caseCutList.Add(case_sls_id, curCase);
                        }
                        // When the same column 3 value was last handled under this same group and
                        // is still in that group's list, it is added again without re-checking.
                        if (checkedCases.TryGetValue(classif, out check_curCase) &&
                            check_curCase.parentCaseId == case_sls_id &&
                            check_curCase.schetItemFakt_list.Contains(classif))
                            curCase.schetItemFakt_list.Add(classif);
                        else
                        {
                            HashSet<string> errorCodes_perCase = new HashSet<string>();
                            foreach (OneReqSetting reqSetting in reqSettings)
                            {
                                string csGidPath = valuesOfCases[reqSetting.restColumnIndex] as string;
                                // A null field name means the setting does not apply to this row.
                                if (csGidPath == null)
                                    continue;
                                bool csIsValueControlParameter = (bool)valuesOfCases[reqSetting.restColumnIndex + 1];
                                int? csDenyReasonId = valuesOfCases[reqSetting.restColumnIndex + 2] as int?;
                                // The field name is used as a plan item id key; a value missing
                                // from the map raises KeyNotFoundException.
                                OneReqSetting classifSetting = itemPlanIdOfF014[csGidPath];
                                decimal itemPlanCost = (valuesOfCases[classifSetting.restColumnIndex] as decimal?).GetValueOrDefault();
                                // The control flag is passed only when the setting requires
                                // control and the row did not match the exclusion filter. A true
                                // result removes the value from the previous handler's list;
                                // check_curCase is null when it had none.
                                if (curCase.checkCase(case_schet_fact_item_id, csGidPath, csDenyReasonId, case_sums,
                                    csIsValueControlParameter && !ExistsBySlsId, itemPlanCost, errorCodes_perCase, classif) && check_curCase != null)
                                    check_curCase.schetItemFakt_list.Remove(classif);
                            }
                        }
                        // Progress runs from 20 to 60 in integer steps; with 200 cases, the 100th
                        // row reports 20 + 100 * 40 / 200 = 40.
                        logStep(item, 20 + (i_stVar++) * 40 / casesCount, Lex.Fmt("Анализ случаев: {0} из {1}", i_stVar, casesCount));
                        // Overwritten for every row, so the next row with this value compares
                        // against the current group.
                        checkedCases[classif] = curCase;
                    }
                }

                // Each group copies attribute values of the classification settings for its key,
                // using the same query and settings.
                foreach (KeyValuePair<Guid, PlanCutRaw> onePlanCutItem in caseCutList)
                    onePlanCutItem.Value.addAttrValuesOfClassifSetting(onePlanCutItem.Key, reqLex, reqSettings);

                logStep(item, 60, "Сохранение результатов...");
                // Items are built only when at least one group exists; the list is handed to
                // BeforeStartProcess as a process parameter.
                bool needSave = caseCutList.Count > 0;
                if (needSave)
                {
                    setIesHasChanges(item, needSave);

                    LoadSource sourcePlanCutItem = new LoadSource();
                    List<PLAN_CUT_ITEM> plcitList = caseCutList.Values.SelectMany(a => a.createItems(sourcePlanCutItem)).ToList();
                    setProcessParam(item, "IES.PLAN_CUT_ITEM", plcitList);
                }

                // Status 1 is set whenever cases were found. The update is attached to the process
                // rather than run here.
                setIntValue(getSichStatus(plCutDic), 1);
                attachCommand(item, getUpdateCommand(plCutDic));

                #endregion
            }
            else if (Lex.Eq(actName, "PlanFinalCutProcess"))
            {
                #region PlanFinalCutProcess

                logStep(item, 0, "Проверка возможности проведения финального среза...");

                PLAN_CUT_DICTIONARY plCutDic = (PLAN_CUT_DICTIONARY)GetItem(item);
                // Year and period value come through the fact calculation setting.
                loadItemPath(getSourceItems(plCutDic), new Path(PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.siaPeriodYear));
                loadItemPath(getSourceItems(plCutDic), new Path(PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.sichPeriodValue));
                loadItemAttribute(getSourceItems(plCutDic), PLAN_CUT_DICTIONARY.sichStatus);

                executeQuery(plCutDic, false, true, IsolationLevel.Snapshot);

                logStep(item, 5, "Запрос элементов среза...");

                // A single row gives the earliest DATE_1 and latest DATE_2 of the cases behind
                // this dictionary's cut items.
                EntityRecord source = new EntityRecord("IES.PLAN_CUT_ITEM", new FilterModel.FilterCondition(new Path(PLAN_CUT_ITEM.sipPlanCutDictionary), new ValueModel.ConstantValue(getItemId(plCutDic))));
                source.TransactionLevel = IsolationLevel.Snapshot;
                CompositeFilter dateRange = new CompositeFilter();
                dateRange.Add(new MinFunc(new Path(PLAN_CUT_ITEM.sipSchetItemFakt, SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.siaDATE_1)));
                dateRange.Add(new MaxFunc(new Path(PLAN_CUT_ITEM.sipSchetItemFakt, SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.siaDATE_2)));
                source.Select = dateRange;

                QueryResult calcLex = source.Exec();
                logStep(item, 40, "Расчёт сумм плана с учётом среза...");
                int periodMonth = 0;
                int periodQuarter = 0;
                // Values below 13 are read as a month; larger values give a quarter, so 14 gives
                // quarter 2 with month 0.
                if (ToInt(getPeriodValue(getFactCalcSetting(plCutDic))) < 13)
                    periodMonth = ToInt(getPeriodValue(getFactCalcSetting(plCutDic)));
                else
                    periodQuarter = ToInt(getPeriodValue(getFactCalcSetting(plCutDic))) - 12;
                // The dates are nullable, so a dictionary without cut items passes nulls to the
                // runner.
                setProcessParam(item, "CLASSIFICATION_SCRIPTS_GENERATOR", ClassificationScriptRunner.Create(ScriptGeneratorConfig.Current,
                    calcLex.GetValue(0, 0) as DateTime?, calcLex.GetValue(0, 1) as DateTime?,
                    ToShort(getPeriodYear(getFactCalcSetting(plCutDic))), periodMonth, periodQuarter));
                setIesHasChanges(item, true);

                #endregion
            }
        }

        public override void BeforeStartProcess(Process item, ProcessOutput output)
        {
            string actName = GetActivityName(item);
            if (Lex.Eq(actName, "PlanPreferedCutProcess"))
            {
                // Existing cut items are dropped first, so repeating the preliminary cut replaces
                // them rather than adding to them.
                Hashtable dropParams = new Hashtable();
                dropParams.PutToHashSafely("planCutDictionaryId", getItemId((PLAN_CUT_DICTIONARY)GetItem(item)));
                KernelClient.GetInstance().ExecProcStoredAdv("sp_DropPlanCutItems", dropParams);
                List<PLAN_CUT_ITEM> plCutItemList = (List<PLAN_CUT_ITEM>)getProcessParam(item, "IES.PLAN_CUT_ITEM");
                // When no list was stored, only the drop and prepare procedures run.
                if (plCutItemList != null)
                {
                    int i = 0;
                    int l = plCutItemList.Count;
                    foreach (PLAN_CUT_ITEM planCutItem in plCutItemList)
                    {
                        runCommand(getInsertCommand(planCutItem));
                        // Progress goes from 60 to 100; l is at least 1 inside the loop, so the
                        // division is safe from zero.
                        logStep(item, 60 + (i++) * 40 / l, Lex.Fmt("Сохранение записей предварительного среза: {0} из {1}", i, l));
                    }
                }
                Hashtable prepareParams = new Hashtable();
                prepareParams.PutToHashSafely("planCutDictionaryId", getItemId((PLAN_CUT_DICTIONARY)GetItem(item)));
                // The prepare procedure runs after all inserts, and also when none were made.
                KernelClient.GetInstance().ExecProcStoredAdv("sp_PlanCutPrepare", prepareParams);
            }
            else if (Lex.Eq(actName, "PlanFinalCutProcess"))
            {
                // The runner stored by ExecutePlanCut for the final cut is required here.
                ClassificationScriptRunner runner = (ClassificationScriptRunner)getProcessParam(item, "CLASSIFICATION_SCRIPTS_GENERATOR");
                // Classification scripts run before the calculation procedure, which follows in
                // this same step.
                runner.AllScripts.execScripts(runner.BatchIds());
                logStep(item, 80, "Отказ случаев...");
                Hashtable calcParams = new Hashtable();
                PLAN_CUT_DICTIONARY plCutDic = (PLAN_CUT_DICTIONARY)GetItem(item);
                calcParams.PutToHashSafely("PlanCutDictionary", getItemId(plCutDic));
                KernelClient.GetInstance().ExecProcStoredAdv("sp_PlanCutCalculation", calcParams);
                logStep(item, 99, "Завершение работ...");
                // Status 2 is written immediately with runCommand, which blocks later deletion and
                // any new preliminary cut.
                setIntValue(getSichStatus(plCutDic), 2);
                runCommand(getUpdateCommand(plCutDic));
                signalInformation(output, "Фактический срез", "Срез завершён!", InformationKind.Default, ClientErrorKind.Information);
            }
            else base.BeforeStartProcess(item, output);
        }
    }
}
