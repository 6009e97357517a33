/*
 * Builds or extends a medical expertise from the rows matched by a filter over one of three
 * case-related entities. Prepare fetches the starting folder or expertise and queries the chosen
 * entity with the filter. When an expertise is given, it also excludes cases that are already in
 * that expertise. The matched rows are grouped per invoice into sets of SchetSluchAct, and
 * duplicate entries are merged with CheckAndFillMissedFields. ComputeSelecting then turns the
 * groups into invoice rows, items and errors of the expertise, saves it and stores it in the
 * process output.
 */
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.Lexem;

namespace IXRARIX.Server.Handlers
{
    /// <summary> Обработчик процесса формирования отбора по фильтру </summary>
    class CreateMedicalExpertiseByFilterProcessHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("IES", "CreateMedicalExpertiseByFilterProcessHandler");

        /// <summary> Возвращает список ключей, по которым можно найти этот обработчик </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> keys = base.GetProcessKeys();
            keys.Add(new ProcessKey("CreateMedicalExpertiseByFilter", MEDICAL_EXPERTISE_FOLDER._Entity));
            keys.Add(new ProcessKey("CreateMedicalExpertiseByFilter", MEDICAL_EXPERTISE._Entity));
            return keys;
        }

        /// <summary> Подготовить и проверить процесс процесса формирования отбора по фильтру </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "CreateMedicalExpertiseByFilter":

                    // The folder type is fetched because ComputeSelecting uses it to set
                    // IsReexpertise.
                    PathsCollection folderAttributes = new PathsCollection();
                    folderAttributes.Add(MEDICAL_EXPERTISE_FOLDER.sichFolderType);

                    // me stays null when the process starts on a folder. That null turns off the
                    // exclusion conditions below and makes ComputeSelecting create a new
                    // expertise.
                    MEDICAL_EXPERTISE me = null;
                    MEDICAL_EXPERTISE_FOLDER mef;
                    switch(process.Object)
                    {
                        case MEDICAL_EXPERTISE_FOLDER medicalExpertiseFolder:
                            mef = medicalExpertiseFolder;
                            mef.FetchAttributes = folderAttributes;
                            mef.Fetch();
                            break;
                        case MEDICAL_EXPERTISE medicalExpertise:
                            me = medicalExpertise;
                            // For an existing expertise, the folder type is fetched through its
                            // folder link. The invoice rows are loaded with their invoice and item
                            // count, so ComputeSelecting can find a row by invoice and continue
                            // its counter instead of adding a second row.
                            me.FetchAttributes.GetCollection(MEDICAL_EXPERTISE.sipMedicalExpertiseFolder).Add(folderAttributes);
                            me.FetchAttributes.Add(new Path(MEDICAL_EXPERTISE.sicMedicalExpertiseSchets, MEDICAL_EXPERTISE_SCHET.sipSchet));
                            me.FetchAttributes.Add(new Path(MEDICAL_EXPERTISE.sicMedicalExpertiseSchets, MEDICAL_EXPERTISE_SCHET.siaItemCount));
                            me.Fetch();
                            mef = me.MedicalExpertiseFolder;
                            break;
                        default:
                            throw new Exception("В обработчик процесса формирования записей реэкспертизы по фильтру пришёл неподдерживаемый объект");
                    }
                    // SelectionEntity chooses both the entity that is queried and the grouping
                    // branch used below. SelectionFilter may be null, and then only the exclusion
                    // condition limits the rows.
                    string selectionEntity = (string)process.GetParameterValue("SelectionEntity");
                    Lexem selectionFilter = (Lexem)process.GetParameterValue("SelectionFilter");
                    // The flag is read with TryGetParameterValue, so the process does not have to
                    // pass it. When true, sanctions and their act items are also loaded in the two
                    // case branches.
                    process.TryGetParameterValue("FillFromSankParameter", out bool fillFromSank);

                    // These paths preload everything the grouping loops read: the invoice record,
                    // its invoice, the accomplished case and the linked cases or act items.
                    PathsCollection returnAttributes = new PathsCollection();

                    Lexem exceptExistsCondition = null;

                    // For any other entity name, no paths or exclusion are set here. The grouping
                    // switch below has no branch for such a name either, so the dictionary stays
                    // empty and ComputeSelecting throws its "no invoice found" message.
                    switch (selectionEntity)
                    {
                        case SMO_ACT_ITEM._Entity:
                            returnAttributes.Add(new Path(SMO_ACT_ITEM.sipSmoAct, SMO_ACT.sipOmsSchet));
                            returnAttributes.Add(new Path(SMO_ACT_ITEM.sipOmsSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished));
                            returnAttributes.Add(new Path(SMO_ACT_ITEM.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
                            returnAttributes.Add(new Path(SMO_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet));
                            returnAttributes.Add(new Path(SMO_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));

                            if (me != null)
                            {
                                // This builds a NOT EXISTS condition that drops rows whose
                                // accomplished case already has an item in this expertise.
                                // OwnerQueryLevel = 1 makes the path refer to the row of the outer
                                // query, so running the process twice with the same filter adds
                                // nothing new the second time.
                                Criteria except = new Criteria();
                                except.Add(MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished.Equality(new Path(SMO_ACT_ITEM.sipSchetSluchAccomplished) { OwnerQueryLevel = 1 }));
                                except.Add(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertise.Equality(new ConstOperand(me.MedicalExpertiseID.Value)));
                                exceptExistsCondition = new CriterionExists(MEDICAL_EXPERTISE_ITEM._Entity, except) { Not = true };
                            }
                            break;
                        case SCHET_SLUCH._Entity:
                            returnAttributes.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished));
                            returnAttributes.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
                            returnAttributes.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet));
                            returnAttributes.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                            returnAttributes.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems));
                            if (fillFromSank)
                            {
                                returnAttributes.Add(new Path(SCHET_SLUCH.sicSchetSluchSanks));
                                returnAttributes.Add(new Path(SCHET_SLUCH.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipSmoActItem));
                            }

                            if (me != null)
                            {
                                Criteria except = new Criteria();
                                except.Add(MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished.Equality(new Path(SCHET_SLUCH.sipSchetSluchAccomplished) { OwnerQueryLevel = 1 }));
                                except.Add(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertise.Equality(new ConstOperand(me.MedicalExpertiseID.Value)));
                                exceptExistsCondition = new CriterionExists(MEDICAL_EXPERTISE_ITEM._Entity, except) { Not = true };
                            }
                            break;
                        case SCHET_SLUCH_ACCOMPLISHED._Entity:
                            returnAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet));
                            returnAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                            returnAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems));
                            if (fillFromSank)
                            {
                                returnAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks));
                                returnAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipSmoActItem));
                            }

                            if (me != null)
                            {
                                Criteria except = new Criteria();
                                // Here the queried row is itself the accomplished case, so its own
                                // id is compared instead of a link to it.
                                except.Add(MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished.Equality(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID) {OwnerQueryLevel = 1}));
                                except.Add(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertise.Equality(new ConstOperand(me.MedicalExpertiseID.Value)));
                                exceptExistsCondition = new CriterionExists(MEDICAL_EXPERTISE_ITEM._Entity, except) { Not = true };
                            }
                            break;
                        default:
                            break;
                    }

                    // The filter and the exclusion are combined in one Criteria; when both are
                    // absent, the condition is empty.
                    Criteria condition = new Criteria();
                    if (selectionFilter != null)
                    {
                        condition.Add(selectionFilter);
                    }
                    if (exceptExistsCondition != null)
                    {
                        condition.Add(exceptExistsCondition);
                    }

                    Query query = new Query(selectionEntity, condition);
                    query.TempTableMode = true;
                    query.ReturnAttributes = returnAttributes;

                    QueryResult queryResult = query.Run();

                    // Each invoice maps to the set of entries found for it. The set detects
                    // duplicates through SchetSluchAct's own equality, and a duplicate is merged
                    // into the stored entry rather than dropped.
                    Dictionary<SCHET, HashSet<SchetSluchAct>> dict = new Dictionary<SCHET, HashSet<SchetSluchAct>>();

                    switch (selectionEntity) {
                        case SMO_ACT_ITEM._Entity:
                            foreach(BaseObject obj in queryResult) {
                                SMO_ACT_ITEM sai = (SMO_ACT_ITEM)obj;
                                if (sai.SchetSluchAccomplished != null && sai.SchetSluchAccomplished.SchetZap != null) {
                                    //Если есть оказанный СЛ у акта, то отбирается он
                                    SchetSluchAct ssAct = new SchetSluchAct(sai.SchetSluchAccomplished, sai.OmsSchetSluch, sai);
                                    if (!dict.TryGetValue(sai.SchetSluchAccomplished.SchetZap.Schet, out HashSet<SchetSluchAct> hash)) {
                                        hash = new HashSet<SchetSluchAct>();
                                        hash.Add(ssAct);
                                        dict.Add(sai.SchetSluchAccomplished.SchetZap.Schet, hash);
                                    }
                                    else {
                                        // An equal entry already exists, so the two are merged and
                                        // any links missing from one are filled from the other.
                                        if (hash.TryGetValue(ssAct, out SchetSluchAct findAct)) {
                                            CheckAndFillMissedFields(ssAct, findAct, hash);
                                        }
                                        else {
                                            hash.Add(ssAct);
                                        }
                                    }
                                }
                                else if (sai.OmsSchetSluch != null) {
                                    // Without a usable accomplished case, the act item is grouped
                                    // by the invoice of its OMS case's record. An act item that
                                    // has neither an accomplished case nor an OMS case is skipped.
                                    SchetSluchAct ssAct = new SchetSluchAct(sai.OmsSchetSluch.SchetSluchAccomplished, sai.OmsSchetSluch, sai);
                                    if (!dict.TryGetValue(sai.OmsSchetSluch.SchetZap.Schet, out HashSet<SchetSluchAct> hash)) {
                                        hash = new HashSet<SchetSluchAct>();
                                        hash.Add(ssAct);
                                        dict.Add(sai.OmsSchetSluch.SchetZap.Schet, hash);
                                    }
                                    else {
                                        if (hash.TryGetValue(ssAct, out SchetSluchAct findAct)) {
                                            CheckAndFillMissedFields(ssAct, findAct, hash);
                                        }
                                        else {
                                            hash.Add(ssAct);
                                        }
                                    }
                                }
                            }
                            break;
                        case SCHET_SLUCH._Entity:
                            foreach (SCHET_SLUCH sl in queryResult) {
                                // Здесь каждый СЛ либо в СЗ счёта, либо в СЗ связанного с ним Оказанного, в зависимости от того, что было заполнено
                                SchetSluchAct ssAct = new SchetSluchAct(sl.SchetSluchAccomplished, sl, fillFromSank);
                                // A case without a linked accomplished case, or whose accomplished
                                // case has no invoice record, is grouped by its own invoice record.
                                if (sl.SchetSluchAccomplished != null && sl.SchetSluchAccomplished.SchetZap != null) {
                                    if (!dict.TryGetValue(sl.SchetSluchAccomplished.SchetZap.Schet, out HashSet<SchetSluchAct> hash)) {
                                        hash = new HashSet<SchetSluchAct>();
                                        hash.Add(ssAct);
                                        dict.Add(sl.SchetSluchAccomplished.SchetZap.Schet, hash);
                                    }
                                    else {
                                        if (hash.TryGetValue(ssAct, out SchetSluchAct findAct)) {
                                            CheckAndFillMissedFields(ssAct, findAct, hash);
                                        }
                                        else {
                                            hash.Add(ssAct);
                                        }
                                    }
                                }
                                else {
                                    if (!dict.TryGetValue(sl.SchetZap.Schet, out HashSet<SchetSluchAct> hash)) {
                                        hash = new HashSet<SchetSluchAct>();
                                        hash.Add(ssAct);
                                        dict.Add(sl.SchetZap.Schet, hash);
                                    }
                                    else {
                                        if (hash.TryGetValue(ssAct, out SchetSluchAct findAct)) {
                                            CheckAndFillMissedFields(ssAct, findAct, hash);
                                        }
                                        else {
                                            hash.Add(ssAct);
                                        }
                                    }

                                }
                            }
                            break;
                        case SCHET_SLUCH_ACCOMPLISHED._Entity:
                            foreach (SCHET_SLUCH_ACCOMPLISHED ssua in queryResult) {
                                // An accomplished case that has no invoice record cannot be
                                // grouped by invoice and is skipped.
                                if (ssua.SchetZap != null) {
                                    SchetSluchAct ssAct = new SchetSluchAct(ssua, fillFromSank);
                                    if (!dict.TryGetValue(ssua.SchetZap.Schet, out HashSet<SchetSluchAct> hash)) {
                                        hash = new HashSet<SchetSluchAct>();
                                        hash.Add(ssAct);
                                        dict.Add(ssua.SchetZap.Schet, hash);
                                    }
                                    else {
                                        if (hash.TryGetValue(ssAct, out SchetSluchAct findAct)) {
                                            CheckAndFillMissedFields(ssAct, findAct, hash);
                                        }
                                        else {
                                            hash.Add(ssAct);
                                        }
                                    }
                                }
                            }
                            break;
                    }

                    // The process output for this process is the saved expertise; an empty
                    // selection instead ends with the exception thrown by ComputeSelecting.
                    processOutput[process] = ComputeSelecting(dict, mef, me);

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The method writes the grouped entries into the given expertise, or into a new one when
        /// expertise is null, then saves it. It needs a non-empty dictionary and a folder, and
        /// otherwise throws an informational exception. An invoice row is created or reused for
        /// every invoice, but items are added only when the company type matches the reexpertise
        /// flag.
        /// </summary>
        private MEDICAL_EXPERTISE ComputeSelecting(Dictionary<SCHET, HashSet<SchetSluchAct>> dict, MEDICAL_EXPERTISE_FOLDER mef, MEDICAL_EXPERTISE expertise)
        {
            if (dict.Count > 0 && mef != null)
            {
                // The company type is taken from the first entry of the company settings.
                COMPANY_SETTINGS cs = CompanySettingsHolder.CurrentHolder.GetValues()[0];

                // The error reference with code "426" is attached to every created error. If it is
                // missing, the method throws before the expertise is changed.
                EXPERTISE_ERROR newReference = ExpertiseErrorsHolder.CurrentHolder.getExpertiseError("426");
                if (newReference == null)
                {
                    throw new ClientInformationException("В справочнике ошибок нет ошибки с кодом 426", "Ошибка выполнения операции", GEst.Common.UI.MessageBoxIcon.Error);
                }

                MEDICAL_EXPERTISE medicalExpertise = expertise ?? (MEDICAL_EXPERTISE)BaseObject.GetInstance("IES.MEDICAL_EXPERTISE", true);
                medicalExpertise.GeneratedBy.Value = (int)ME_GENERATED_BY_VALUE.SelectFromFolder;
                medicalExpertise.MedicalExpertiseFolder = mef;
                // Any folder type other than Expertise marks the expertise as a reexpertise.
                medicalExpertise.IsReexpertise.Value = mef.FolderType.Value != (int)ME_FOLDER_TYPE_VALUE.Expertise;

                foreach (KeyValuePair<IXRARIX.Entities.SCHET, HashSet<SchetSluchAct>> espt in dict)
                {
                    // An existing row for this invoice is reused, so adding to an expertise does
                    // not duplicate invoice rows.
                    MEDICAL_EXPERTISE_SCHET mes = medicalExpertise.MedicalExpertiseSchets.GetSuchObject(espt.Key, new Path(MEDICAL_EXPERTISE_SCHET.sipSchet)) as MEDICAL_EXPERTISE_SCHET;

                    if (mes == null)
                    {
                        mes = (MEDICAL_EXPERTISE_SCHET)medicalExpertise.MedicalExpertiseSchets.AddNewChild();
                        mes.Schet = espt.Key;
                    }

                    foreach (SchetSluchAct acts in espt.Value)
                    {
                        // && binds tighter than ||, so the test is (Smo and reexpertise) or (Mee
                        // and not reexpertise). For example, an Smo company with an Expertise
                        // folder gets invoice rows but no items.
                        if (cs.Company.CompanyType.Value.Equals((int)ME_COMPANY_TYPE.Smo) && medicalExpertise.IsReexpertise.Value
                            || cs.Company.CompanyType.Value.Equals((int)ME_COMPANY_TYPE.Mee) && !medicalExpertise.IsReexpertise.Value
                        ) {
                            MEDICAL_EXPERTISE_ITEM item = (MEDICAL_EXPERTISE_ITEM)mes.MedicalExpertiseItems.AddNewChild();

                            item.SchetSluchAccomplished = acts._schetSluchAccomplished;
                            item.MedicalExpertise = medicalExpertise;

                            // The count grows by one per added item; for rows fetched in Prepare
                            // it continues from the stored value.
                            IntField counter = mes.ItemCount;
                            counter.Value = counter.Value + 1;

                            item.SmoActItem = acts._smoActItem;
                            MEDICAL_EXPERTISE_ERROR error = (MEDICAL_EXPERTISE_ERROR)item.MedicalExpertiseErrors.AddNewChild();

                            // Entries built from an accomplished case alone may have no case, and
                            // then the error keeps no case link.
                            if (acts._schetSluch != null) {
                                error.SchetSluch = acts._schetSluch;
                            }
                            error.MedicalExpertise = medicalExpertise;
                            error.IsTaking.Value = true;
                            error.Descr.Value = "ReExpertise";
                            error.ExpertiseError = newReference;
                        }
                    }
                }

                medicalExpertise.Save();

                return medicalExpertise;
            }
            else throw new ClientInformationException("По заданному фильтру не найден ни один счёт.", "Создание отбора на экспертизу по фильтру",
                GEst.Common.UI.MessageBoxIcon.Information);
        }

        /// <summary>
        /// The method merges a newly found entry with the equal entry already in the set. Each of
        /// the three links is taken from searchAct, or from outAct where searchAct has none. For
        /// example, a stored (A, null, X) and a new (A, S, null) become (A, S, X). When searchAct
        /// has no links at all, the set is left unchanged.
        /// </summary>
        private void CheckAndFillMissedFields(SchetSluchAct searchAct, SchetSluchAct outAct, HashSet<SchetSluchAct> lssa) {
            SchetSluchAct? restoredAct = null;
            if (searchAct._schetSluch != null || searchAct._smoActItem != null || searchAct._schetSluchAccomplished != null) {
                restoredAct = new SchetSluchAct(
                       searchAct._schetSluchAccomplished ?? outAct._schetSluchAccomplished,
                       searchAct._schetSluch ?? outAct._schetSluch,
                       searchAct._smoActItem ?? outAct._smoActItem
                );
            }
            if (restoredAct != null) {
                // Remove matches by equality, so it takes out the stored element that TryGetValue
                // found, and the merged entry is added in its place.
                lssa.Remove(searchAct);
                lssa.Add(restoredAct.Value);
            }
        }
    }
}
