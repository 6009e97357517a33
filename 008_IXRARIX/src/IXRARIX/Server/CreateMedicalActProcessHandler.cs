/*
 * Builds medical acts for a MEDICAL_REQUEST when the "CreateMedicalActProcess" process runs.
 * Prepare loads optional grouping expressions, fetches the request and works out the act type. It
 * then queries the request items that are marked for that type but not yet linked to an act. Each
 * item is bound to a MEDICAL_ACT chosen by a key made of the type, an optional invoice and the
 * grouping text. Unconfirmed acts of the same type are reused, and missing ones are created with
 * generated numbers. When the company setting is on, new acts are also tied to a MAIN_MEDICAL_ACT
 * from GetMainMedicalAct. All inserts and updates run in one queued process, and a client message
 * box process becomes the output.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;

namespace IXRARIX.Server
{
    /// <summary>
    /// Server-side handler for a single process key. Base class hooks decide when GetProcessKeys
    /// and Prepare are called.
    /// </summary>
    class CreateMedicalActProcessHandler : BaseHandler
    {
        /// <summary>
        /// Declares "CreateMedicalActProcess" as the only handled key. Prepare checks the name
        /// again, together with the object's type.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> retVal = new List<ProcessKey>();
            retVal.Add(new ProcessKey("CreateMedicalActProcess"));
            return retVal;
        }

        public static ComponentKey Key = new ComponentKey(ProjectProviderCom_Server.ProjectKeyStr, "CreateMedicalActProcessHandler");

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Any other process name, or an object that is not a MEDICAL_REQUEST, leaves the
            // output untouched.
            if (process.Name == "CreateMedicalActProcess"
                 && process.Object is MEDICAL_REQUEST)
            {
                MEDICAL_REQUEST request;

                request = process.Object as MEDICAL_REQUEST;

                List<Lexem> groupingList = new List<Lexem>();
                PathsList pathes = new PathsList();
                // The optional "Grouping" parameter holds MEDICAL_ACT_GROUPING ids. If it is
                // missing, not a List<Guid>, or empty, no grouping is applied, and groupingList
                // and pathes stay empty.
                List<Guid> guidgrouping = process.GetParameterValue("Grouping") as List<Guid>;

                if (guidgrouping!= null && guidgrouping.Count > 0)
                {
                    var q1 = new Query(MEDICAL_ACT_GROUPING._Entity);
                    q1.IsolationLevel = System.Data.IsolationLevel.Snapshot;
                    q1.ReturnAttributes.Add(MEDICAL_ACT_GROUPING.siaName);
                    q1.ReturnAttributes.Add(MEDICAL_ACT_GROUPING.siaGroupingLexem);
                    // Ordering by name fixes the order in which grouping values are joined into an
                    // item's key. For example, groupings named "A" and "B" that evaluate to "X"
                    // and "Y" always give "X, Y".
                    q1.AddLexemToOrderBy(MEDICAL_ACT_GROUPING.siaName);

                    LexemList llIDs = new LexemList(guidgrouping.Count);
                    foreach (Guid guid in guidgrouping)
                        llIDs.Add(new ConstOperand(guid));
                    // One IN condition over all requested ids loads every selected grouping in a
                    // single query. Unknown ids simply return no row.
                    var c1 = new Criterion(new Path(MEDICAL_ACT_GROUPING.siaMedicalActGroupingID), llIDs, CriterionOperator.In);

                    q1.Condition = c1;
                    var qr = q1.Run();

                    if (qr.Count > 0)
                    {
                        foreach (BaseObject entity in qr)
                        {
                            var gl = (MEDICAL_ACT_GROUPING)entity;

                            PathsCollection pc = new PathsCollection();

                            // The stored grouping text is deserialized into an expression. The
                            // expression is evaluated later against each request item.
                            Lexem groupingF = (Lexem)XmlHRSerializer.ReadString(gl.GroupingLexem.Value);

                            // Collects the item attributes that the expression reads. A grouping
                            // that reads none is rejected by name, so a constant expression cannot
                            // silently merge every item into one act.
                            Utilities.CollectRequiredAttributes(groupingF, pc);
                            if (pc.Count == 0)
                                throw new RaldaVia.Exceptions.ClientInformationException($"Ошибка! Проверьте условие группировки ({gl.Name})");

                            // These paths are added to the item query below, so Evaluate finds the
                            // values loaded on each item.
                            foreach (Path item in pc.ToPathsList())
                                pathes.Add(item);

                            groupingList.Add(groupingF);
                        }
                    }
                }

                // Attributes the rest of Prepare reads from the request. These are the dates and
                // control types copied onto new acts, plus the existing acts and main acts with
                // their type, confirmation, sum, invoice and description, which are used for reuse
                // and totals.
                PathsCollection pcTemp = new PathsCollection();
                pcTemp.Add(new Path(MEDICAL_REQUEST.siaDateActs));
                pcTemp.Add(new Path(MEDICAL_REQUEST.siaExpertiseDate));

                pcTemp.Add(new Path(MEDICAL_REQUEST.sipF006ControlType, F006_CONTROL_TYPE.siaIDVID));
                pcTemp.Add(new Path(MEDICAL_REQUEST.sipF006ControlType, F006_CONTROL_TYPE.sichControlType));

                pcTemp.Add(new Path(MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType, F006_CONTROL_TYPE.siaIDVID));
                pcTemp.Add(new Path(MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType, F006_CONTROL_TYPE.sichControlType));

                pcTemp.Add(new Path(MEDICAL_REQUEST.sicMainMedicalActs, MAIN_MEDICAL_ACT.siaIsConfirm));
                pcTemp.Add(new Path(MEDICAL_REQUEST.sicMainMedicalActs, MAIN_MEDICAL_ACT.sichMainActType));

                pcTemp.Add(new Path(MEDICAL_REQUEST.sicMedicalActs, MEDICAL_ACT.sichMedicalActType));
                pcTemp.Add(new Path(MEDICAL_REQUEST.sicMedicalActs, MEDICAL_ACT.siaIsConfirm));
                pcTemp.Add(new Path(MEDICAL_REQUEST.sicMedicalActs, MEDICAL_ACT.siaActSum));
                pcTemp.Add(new Path(MEDICAL_REQUEST.sicMedicalActs, MEDICAL_ACT.sipSchet, SCHET.siaSchetID));
                pcTemp.Add(new Path(MEDICAL_REQUEST.sicMedicalActs, MEDICAL_ACT.siaDescription));
                request.FetchAttributes = pcTemp;
                request.Fetch(true, true, System.Data.IsolationLevel.Snapshot);

                int medicalActType;
				// The type comes from the "MedicalActType" parameter first. Next comes the
				// request's own control type, then the control type of its expertise. If none is
				// an int, the value is -1 and is rejected just below.
				medicalActType = process.GetParameterValue("MedicalActType") as int?
                                        ?? (request.GetAttribute(new Path(MEDICAL_REQUEST.sipF006ControlType, F006_CONTROL_TYPE.sichControlType)) as int? 
								            ?? (request.GetAttribute(new Path(MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType, F006_CONTROL_TYPE.sichControlType)) as int?).GetValueOrDefault(-1));
                if (medicalActType < 0)
                {
                    throw new ClientInformationException("Не удалось определить тип экспертизы", "Создание акта", GEst.Common.UI.MessageBoxIcon.Error);
                }
                
                //необходимые данные из записей
                Query q = new Query();
                q.EntityName = MEDICAL_REQUEST_ITEM._Entity;
                q.IsolationLevel = System.Data.IsolationLevel.Snapshot;
                // Item query for the request. It returns the grouping paths plus the flag, cost
                // and act link of the chosen type only.
                q.TempTableMode = true;
                foreach (Path pth in pathes)
                    q.ReturnAttributes.Add(pth);

                #region ReturnAttributes
                switch (medicalActType)
                {
                    case 0:
                        q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.siaIsMEK));
                        q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEK));
                        q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.siaMEKcost));
                        break;
                    case 1:
                        q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.siaIsMEE));
                        q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.siaMEEcost));
                        q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE));
                        break;
                    case 2:
                        q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.siaIsEKMP));
                        q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.siaEKMPcost));
                        q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActEKMP));
                        q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts));
                        break;
                }

                q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished));
                // With "IsGroupMedAct" on, the invoice id is loaded by both routes: the
                // accomplished case's own record, and its first linked case's record. The
                // key-building loop reads these.
                if (CompanySettingsProcess.GetBoolParamValue("IsGroupMedAct"))
                {
                    q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSchetID));
                    q.ReturnAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSchetID));
                }
                #endregion

                #region Criteria
                // Condition: the item belongs to this request AND one of three branches holds.
                // Each branch compares the constant medicalActType with its own enum value, so
                // only the branch for the chosen type can match.
                Criteria requestCriteria = new Criteria();
                requestCriteria.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest),
                                                  new BaseObjectOperand(request)));
                Criteria typeCriteria = new Criteria(ConditionType.Or);

                Criteria mekCriteria = new Criteria();
                // Selects items with the flag set whose act link of this type is still empty.
                // Items already in an act are skipped, which makes a second run add only new
                // items.
                mekCriteria.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.siaIsMEK), new ConstOperand(true)));
                mekCriteria.Add(new Criterion(new ConstOperand(medicalActType), new ConstOperand((int)MedicalActType.MEK)));
                mekCriteria.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEK), new BaseObjectOperand(MEDICAL_ACT._Entity, null)));
                typeCriteria.Add(mekCriteria);

                Criteria meeCriteria = new Criteria();
                meeCriteria.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.siaIsMEE), new ConstOperand(true)));
                meeCriteria.Add(new Criterion(new ConstOperand(medicalActType), new ConstOperand((int)MedicalActType.MEE)));
                meeCriteria.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE), new BaseObjectOperand(MEDICAL_ACT._Entity, null)));
                typeCriteria.Add(meeCriteria);

                Criteria ekmpCriteria = new Criteria();
                ekmpCriteria.Add(new Criterion(new ConstOperand(medicalActType), new ConstOperand((int)MedicalActType.EKMP)));

                // An item qualifies for this type if its flag is set or at least one fact child
                // exists, and its act link is still empty.
                Criteria childCriteriaEKMP = new Criteria(ConditionType.Or);
                childCriteriaEKMP.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.siaIsEKMP), new ConstOperand(true)));

                CriterionChildExists criterionEKMP = new CriterionChildExists();
                criterionEKMP.Path = new Path(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts);
                criterionEKMP.EntityName = MEDICAL_REQUEST_ITEM_FACT._Entity;
                childCriteriaEKMP.Add(criterionEKMP);

                ekmpCriteria.Add(childCriteriaEKMP);

                ekmpCriteria.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActEKMP), new BaseObjectOperand(MEDICAL_ACT._Entity, null)));

                typeCriteria.Add(ekmpCriteria);

                requestCriteria.Add(typeCriteria);
                q.Condition = requestCriteria;
                #endregion

                QueryResult qrItems = q.Run();

                // Nothing to process is reported to the client as an error before any act is built
                // or saved.
                if (qrItems.Count == 0)
                    throw new ClientInformationException("Ошибка! Нет записей заявки для формирования актов!");

                #region formaActs
                //словарь созданных акто
                SortedList<string, MEDICAL_ACT> actsDic = new SortedList<string, MEDICAL_ACT>();
                // Holds only the acts that receive at least one item in this run. Reused acts that
                // get no new item are neither counted nor saved.
                HashSet<MEDICAL_ACT> actsList = new HashSet<MEDICAL_ACT>();//список для обработки
                foreach (MEDICAL_ACT actFromRequest in request.MedicalActs)
                {
                    // Only unconfirmed acts of the same type are reused. Their key is
                    // type_invoiceKey_description, e.g. type 0, invoice key 15 and description "A"
                    // give "0_15_A", or "0_A" without invoice grouping, as the records' keys below.
                    if (actFromRequest.MedicalActType.Value == medicalActType && !actFromRequest.IsConfirm.Value) //установка акта по умолчанию для записи
                    {
                        // This key must match the keyByType built for items below. The description
                        // of a reused act was written from the grouping text, so description and
                        // grouping text line up.
                        string keyActsFromRequest = CompanySettingsProcess.GetBoolParamValue("IsGroupMedAct")
                            ? $"{medicalActType}_{actFromRequest.Schet?.PrimaryKeyAsString}_{(actFromRequest.Description.IsNull ? string.Empty : actFromRequest.Description.Value)}"
                            : $"{medicalActType}_{(actFromRequest.Description.IsNull ? string.Empty : actFromRequest.Description.Value)}";
                        // If several unconfirmed acts share a key, the first one in
                        // request.MedicalActs wins.
                        if (!actsDic.ContainsKey(keyActsFromRequest))
                            actsDic.Add(keyActsFromRequest, actFromRequest);
                    }
                }

                 //установка переменной нумерации актов для полного обнуления
                string itogNumber = string.Empty;

                // Collects every insert and update so they run together at the end. DisableSorting
                // keeps them in the order added.
                Process processBP = new Process("BLANK_PROCESS");
                processBP.DisableSorting = true;

                MAIN_MEDICAL_ACT mainMA = null;
                // The main act is looked up or created once per run, before any item is handled.
                // GetMainMedicalAct throws if a confirmed main act of this type exists.
                if (CompanySettingsProcess.GetBoolParamValue("IsCreateMainMedicalActs"))
                    mainMA = GetMainMedicalAct(request, medicalActType);

                foreach (MEDICAL_REQUEST_ITEM item in qrItems)
                {
                    string keyByType = string.Empty;
                    SCHET schet = null;
                    // Invoice grouping takes the invoice from the accomplished case's record, or
                    // else from its first linked case. If neither exists, schet stays null and the
                    // key part is empty, e.g. "0_".
                    if (CompanySettingsProcess.GetBoolParamValue("IsGroupMedAct"))
                    {
                        
                        if (item.SchetSluchAccomplished.SchetZap != null)
                            schet = item.SchetSluchAccomplished.SchetZap.Schet;
                        else if (item.SchetSluchAccomplished.SchetSluchs.Count > 0)
                            schet = ((SCHET_SLUCH)item.SchetSluchAccomplished.SchetSluchs[0]).SchetZap.Schet;
                        keyByType = $"{medicalActType}_{schet?.PrimaryKeyAsString}";
                    }
                    else
                    {
                        keyByType = $"{medicalActType}";
                    }

                    string itemGroupingKye = string.Empty;

                    //формирование ключа по условию группировки
                    foreach (var gr in groupingList)
                    {
                        var gro = gr.Evaluate(item);

                        string groText = string.Empty;
                        if (gro is IObjectField)
                            groText = (gro as IObjectField).Value.ToString();
                        else if (gro != null)
                            groText = gro.ToString();
                        else
                            throw new RaldaVia.Exceptions.ClientInformationException("Ошибка! Проверьте настройки группировки");

                        // Grouping values are joined with ", " in grouping-name order. With no
                        // groupings the text is empty, so the key ends with "_", e.g. "1_" or
                        // "1_15_".
                        itemGroupingKye = $"{itemGroupingKye}{(itemGroupingKye == string.Empty ? string.Empty : ", ")}{groText}";
                    }
                    keyByType = $"{keyByType}_{itemGroupingKye}";

                    MEDICAL_ACT act;
                    // A key seen before, from an existing act or one created earlier in this loop,
                    // reuses that act. Otherwise a new act is built and stored under the key.
                    if (!actsDic.TryGetValue(keyByType, out act))
                    {
                        act = (MEDICAL_ACT)MEDICAL_ACT.GetInstance(MEDICAL_ACT._Entity, true);
                        act.MedicalRequest = request;
                        act.MedicalActType.Value = medicalActType;
                        act.ActSum.Value = 0.0M;

                        // A new act copies the expertise's control type first and falls back to
                        // the request's own. The order used to choose medicalActType above was the
                        // reverse.
                        if (request.MedicalExpertise != null && request.MedicalExpertise.F006ControlType != null)
                            act.F006ControlType = request.MedicalExpertise.F006ControlType.GetTheSame();
                        else if (request.F006ControlType != null)
                            act.F006ControlType = request.F006ControlType.GetTheSame();

                        if (!request.DateActs.IsNull)
                            act.DatePost.Value = request.DateActs.Value;

                        if (!request.ExpertiseDate.IsNull)
                            act.ExpertiseDate.Value = request.ExpertiseDate.Value;

                        // Counter keys per type. Any value other than the MEE or EKMP enum values
                        // uses "MEK".
                        string keyGeneratorActType = medicalActType switch
                        {
                            (int)MedicalActType.MEE => "MEE",
                            (int)MedicalActType.EKMP => "EKMP",
                            _ => "MEK",
                        };

                        // Each new act takes one value from each counter: per type, overall, and
                        // per type plus the current year, e.g. "MEE" followed by the four-digit
                        // year.
                        act.Number.Value = GenerateNumberProceses.Run(MEDICAL_ACT._Entity, keyGeneratorActType).ToString();
                        act.NumberInYear.Value = GenerateNumberProceses.Run(MEDICAL_ACT._Entity, "ALL").ToString();
                        act.NumberByTypeInYear.Value = GenerateNumberProceses.Run(MEDICAL_ACT._Entity, (keyGeneratorActType + DateTime.Now.Year.ToString())).ToString();

                        // The count by expertise code is kept only when a control type was found.
                        // Its counter key is IDVID followed by the year.
                        if (act.F006ControlType != null)
                        {
                            act.NumberByExpCodeInYear.Value = GenerateNumberProceses.Run(MEDICAL_ACT._Entity, $"{act.F006ControlType.IDVID.Value}{DateTime.Now.Year}").ToString();
                        }

                        // The "_T" counter is drawn once, on the first new act of the run. Every
                        // act created afterward in the same run shares that number.
                        if (string.IsNullOrEmpty(itogNumber))
                            itogNumber = GenerateNumberProceses.Run(MEDICAL_ACT._Entity, (keyGeneratorActType + "_T" + DateTime.Now.Year.ToString())).ToString();

                        act.NumberTotalByTypeInYear.Value = itogNumber;
                        act.Users = LocalConfiguration.CurrentUser;

                        act.Schet = schet;
                        if (mainMA != null)
                            act.MainMedicalAct = mainMA;

                        // The grouping text is stored as the description. This lets a later run
                        // rebuild the same key and reuse the act while it stays unconfirmed.
                        act.Description.Value = itemGroupingKye.ToString();
                        actsDic.Add(keyByType, act);
                    }

                    // Links the item to the act and adds its cost to the act's sum. A new act
                    // starts at 0. A reused act continues from the fetched ActSum, so an existing
                    // 100 plus items costing 20 and 30 gives 150.
                    switch (medicalActType)
                    {
                        case (int)MedicalActType.MEK:
                            item.MedicalActMEK = act;
                            act.ActSum.Value += (decimal)item.GetAttribute(MEDICAL_REQUEST_ITEM.siaMEKcost);
                            break;
                        case (int)MedicalActType.MEE:
                            item.MedicalActMEE = act;
                            act.ActSum.Value += (decimal)item.GetAttribute(MEDICAL_REQUEST_ITEM.siaMEEcost);
                            break;
                        case (int)MedicalActType.EKMP:
                            item.MedicalActEKMP = act;
                            act.ActSum.Value += (decimal)item.GetAttribute(MEDICAL_REQUEST_ITEM.siaEKMPcost);
                            break;
                    }
                    // HashSet keeps each act once however many items it receives. Its Count is
                    // therefore the number of distinct acts in the message.
                    actsList.Add(act);
                }


                #endregion

                Process p1;
                if (actsList.Count > 0)
                {
                    // A newly created main act is queued before the acts that reference it. An
                    // existing main act is not queued here.
                    if (mainMA != null && mainMA.IsNew)
                        processBP.Add(GEst.Processes.LowLevel.KernelInsertProcess.Create(mainMA));
                    // The count is passed to NumberWord with three word forms, so the message
                    // wording agrees with the number of acts.
                    string countActsString = $"{RaldaVia.SDProcessing.U.NumberWord(actsList.Count, "Сформирован", "Сформировано", "Сформировано")}";
                    string countActsWordString = $"{RaldaVia.SDProcessing.U.NumberWord(actsList.Count, "акт", "акта", "актов")}";
                    p1 = new Process("GenerateMessageBoxOnClient", new ClientMessageBoxInfo()
                                                            {
                                                                Buttons = GEst.Common.UI.MessageBoxButtons.Ok,
                                                                Caption = "Формирование актов завершено",
                                                                Icon = GEst.Common.UI.MessageBoxIcon.Information,
                                                                Text = $"{countActsString} {actsList.Count} {countActsWordString}"
                                                            });

                    foreach (MEDICAL_ACT act in actsList)
                    {
                        // Acts created in this run are inserted. Acts reused from the request are
                        // updated with their new sum.
                        if (act.IsNew)
                            processBP.Add(GEst.Processes.LowLevel.KernelInsertProcess.Create(act));
                        else
                            processBP.Add(GEst.Processes.LowLevel.KernelUpdateProcess.Create(act));
                    }
                }
                else
                {
                    p1 = new Process("GenerateMessageBoxOnClient", new ClientMessageBoxInfo()
                    {
                        Buttons = GEst.Common.UI.MessageBoxButtons.Ok,
                        Caption = "Формирование актов завершено",
                        Icon = GEst.Common.UI.MessageBoxIcon.Error,
                        Text = $"Новых актов не сформировано. Убедитесь, что в заявке присутствуют записи с отметкой факта проведения экспертизы, по которым ещё не формировались акты."
                    });
                }



                // Every returned item is saved, whether or not acts were queued, so its new act
                // link is stored.
                foreach (MEDICAL_REQUEST_ITEM item in qrItems)
                    processBP.Add(GEst.Processes.LowLevel.KernelUpdateProcess.Create(item));

                // All queued inserts and updates run here, after every act and item has its final
                // values.
                processBP.Run();

                // The message box process is returned as this process's output so the client can
                // show the result.
                processOutput[process] = p1;
            }
        }

        /// <summary>
        /// Returns the request's first main act of the given type, or a new unsaved one with
        /// generated numbers. It throws when that first match is confirmed. The caller inserts the
        /// act only if it is new.
        /// </summary>
        private MAIN_MEDICAL_ACT GetMainMedicalAct(MEDICAL_REQUEST request, int type)
        {
            MAIN_MEDICAL_ACT retVal = null;

            foreach (MAIN_MEDICAL_ACT item in request.MainMedicalActs)
            {
                // Only the first main act of the matching type is examined. A confirmed one stops
                // the whole run with an error instead of being skipped.
                if (item.MainActType.Value == type) 
                {
                    if (item.IsConfirm.Value)
                        throw new ClientInformationException("Переформирование акта невозможно! Существует закрытый акт.");
                    retVal = item;
                    break;
                }
            }

            if (retVal == null)
            {
                // Uses the same counter key mapping as MEDICAL_ACT, but against the
                // MAIN_MEDICAL_ACT entity's counters.
                string keyGeneratorActType = type switch
                {
                    (int)MedicalActType.MEE => "MEE",
                    (int)MedicalActType.EKMP => "EKMP",
                    _ => "MEK",
                };

                retVal = (MAIN_MEDICAL_ACT)MAIN_MEDICAL_ACT.GetInstance(MAIN_MEDICAL_ACT._Entity, true);
                retVal.Number.Value = GenerateNumberProceses.Run(MAIN_MEDICAL_ACT._Entity, keyGeneratorActType).ToString();
                retVal.NumberInYear.Value = GenerateNumberProceses.Run(MAIN_MEDICAL_ACT._Entity, "ALL").ToString();
                retVal.NumberByTypeInYear.Value = GenerateNumberProceses.Run(MAIN_MEDICAL_ACT._Entity, (keyGeneratorActType + DateTime.Now.Year.ToString())).ToString();
                retVal.MainActType.Value = type;
                // Dates and control type are copied the same way as for a new MEDICAL_ACT, the
                // expertise's control type first.
                retVal.MedicalRequest = request.GetTheSame();

                if (!request.DateActs.IsNull)
                    retVal.DatePost.Value = request.DateActs.Value;

                if (!request.ExpertiseDate.IsNull)
                    retVal.ExpertiseDate.Value = request.ExpertiseDate.Value;

                if (request.MedicalExpertise != null && request.MedicalExpertise.F006ControlType != null)
                    retVal.F006ControlType = request.MedicalExpertise.F006ControlType.GetTheSame();
                else if (request.F006ControlType != null)
                    retVal.F006ControlType = request.F006ControlType.GetTheSame();
            }

            return retVal;
        }
    }
}
