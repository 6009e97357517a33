/*
 * Adjusts entities before and after a save and refreshes cached data after a change. GetNotifyKeys
 * subscribes the handler to the process key named Save. Notify then branches first on the
 * notification stage and then on the entity's data name. In BeforeRun most branches stamp dates
 * and users, fetch related objects, fill in links or refuse the save with a
 * ClientInformationException. Two of them leave parameters on the process that the AfterRun stage
 * reads back, so that work needing the written object can finish. After the per-type branch, any
 * object rooted in the dictionary base gets a change-log record built by the recursive GetChanges,
 * and ImproveName is a standalone helper that capitalizes each part of a name split on spaces and
 * hyphens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Extensions.BaseObject;
using IXRARIX.Processes;
using GEst.Processes;
using GEst.Processes.LowLevel;
using RaldaVia.Extensions;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Holds no per-save state of its own apart from the static fields; anything that must pass
    /// from BeforeRun to AfterRun travels on the process object as a parameter.
    /// </summary>
    class SaveNotifyHandler:BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "SaveNotifyHandler");
        /// <summary>
        /// ImproveName uses these characters both to trim the ends of a name and to find the part
        /// boundaries inside it, so adding a character here changes both.
        /// </summary>
        private static readonly char[] separators = new char[] { ' ', '-' };

        /// <summary>
        /// Registers interest in processes keyed Save with a null second part. A new list is built
        /// on each call, so a caller may change the returned list without affecting later calls.
        /// </summary>
        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> pks = new List<ProcessKey>();
            pks.Add(new ProcessKey("Save", null));

            return pks;
        }

        /// <summary>
        /// Builds a text log of the edited attributes of bo, one line per change of the form
        /// prefix, attribute description, " - '", value, "'", and recurses through referenced
        /// parent objects. parenttext is the dotted prefix for nested objects. objectStack holds
        /// the KernelIds already visited; ids are added and never removed, so each referenced
        /// object is walked at most once per top-level call, which also breaks cycles such as A
        /// referencing B referencing A. Returns an empty string when nothing was logged.
        /// </summary>
        private string GetChanges(BaseObject bo, string parenttext, List<KernelId> objectStack)
        {
            StringBuilder result = new StringBuilder();
            GEst.Description.IObjectDescription od = BaseObject.GetObjectDescription(bo.DataIndex);
            foreach (GEst.Description.IAttributeDescription attrone in od.Attributes.Values)
            {
                // Calculated values, child collections and the primary key are skipped, so only
                // stored attributes and parent references can produce lines.
                if (!attrone.IsCalculating && !attrone.IsChild && !attrone.IsPrimaryKey)
                {
                    // Each attribute is read through a one-step StepString path, and the result is
                    // tested below for its field wrapper type and its WasReaded and WasEdited
                    // flags.
                    StepString evl = new StepString(attrone.Name);
                    object value = evl.Evaluate(bo, null);

                    // ParentField is tested before ObjectField_ and then cast to ObjectField_ for
                    // its flags, so a parent reference takes this branch and never reaches the
                    // plain-value branch below.
                    if (value is ParentField)
                    {
                        ObjectField_ value_as_field = (ObjectField_)value;
                        // References that were never read are not inspected, so the walk does not
                        // load related objects that this save did not touch.
                        if (value_as_field.WasReaded)
                        {
                            BaseObject referenced_object = value_as_field.Value as BaseObject;
                            if (referenced_object != null)
                            {
                                // A referenced object with unsaved changes of its own is walked
                                // for its edits, with its own description added to the prefix; in
                                // this case the reference itself is not logged even if it was also
                                // switched.
                                if (referenced_object.IsModified())
                                {
                                    GEst.Description.IObjectDescription cur_od = BaseObject.GetObjectDescription(referenced_object.DataIndex);

                                    var cur_find = objectStack.Contains(referenced_object.KernelId);
                                    if (!cur_find)
                                    {
                                        //checking for endless recursion
                                        objectStack.Add(referenced_object.KernelId);
                                        result.Append(GetChanges(referenced_object, parenttext + cur_od.Description + ".", objectStack));
                                    }
                                }
                                else if (value_as_field.WasEdited)
                                {
                                    // The reference was switched to an unmodified object, so the
                                    // new target's display name is fetched from storage by a
                                    // one-row query on the referenced entity by primary key that
                                    // returns only the display-name attribute.
                                    GEst.Description.IObjectDescription cur_od = BaseObject.GetObjectDescription(referenced_object.DataIndex);
                                    GEst.Expression.Query refQuery = new GEst.Expression.Query(cur_od.Name);
                                    refQuery.Condition = new Criterion(
                                        new StepString(cur_od.PrimaryKey.Name),
                                        new ConstOperand(referenced_object.PrimaryKey));
                                    refQuery.Top = 1;
                                    refQuery.ReturnAttributes = new PathsCollection(BaseObject.SSDisplayName);

                                    var qresult = refQuery.Run();
                                    var item = qresult[0];
                                    if (item != null)
                                    {
                                        // For example, with an empty prefix, an attribute
                                        // described as Region and a target displayed as North, the
                                        // line reads Region - 'North' followed by a line break.
                                        result.AppendFormat("{0}{1} - '{2}'", parenttext, attrone.Description, item.DisplayName).AppendLine();
                                    }

                                }
                                else
                                {
                                    // The reference was read but neither switched nor pointing at
                                    // a modified object; it is still walked, so edits reachable
                                    // through it can be logged.
                                    var cur_find = objectStack.Contains(referenced_object.KernelId);
                                    if (!cur_find)
                                    {
                                        //checking for endless recursion
                                        objectStack.Add(referenced_object.KernelId);
                                        // The prefix here is extended with bo's description,
                                        // whereas the modified-object branch above extends it with
                                        // the referenced object's description.
                                        var cur_changes = GetChanges(referenced_object, parenttext + bo.Description.Description + ".", objectStack);
                                        if (cur_changes != string.Empty)
                                            result.Append(cur_changes);
                                    }
                                }
                            }
                        }
                    }
                    else if (value is ObjectField_)
                    {
                        // Any other field wrapper holds a plain value. It is logged only when
                        // edited, formatted inside quotes, and a null value prints as empty
                        // quotes.
                        ObjectField_ value_as_field = (ObjectField_)value;
                        if (value_as_field.WasEdited)
                        {
                            result.AppendFormat("{0}{1} - '{2}'", parenttext, attrone.Description, value_as_field.Value).AppendLine();
                        }
                    }
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Called by the process framework at each stage of a subscribed save. Only BeforeRun,
        /// AfterRun and AfterChange are acted on; other stages do nothing, and objects that are not
        /// BaseObject instances are ignored at every stage. A ClientInformationException thrown
        /// here carries a user message and caption.
        /// </summary>
        public override void Notify(NotifyStage stage, RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // BeforeRun changes go into the object before it is written, so stamped dates and
            // users are stored by the same save. Extra processes are attached with process.Add
            // here instead of being run on the spot as in the AfterRun branch.
            if (stage == NotifyStage.BeforeRun)
            {
                var pObject = process.Object;
                if (pObject is BaseObject)
                {
                    BaseObject bo = (BaseObject)pObject;
                    // DataName is the entity name, so several names can map to one class, as the
                    // first group of cases shows.
                    switch (bo.DataName)
                    {
                        // These five entity names all share the INSURED_RIGTH_PROTECT class and
                        // get the same user bookkeeping.
                        case "IES.COMPLAINT":
                        case "IES.PROPOSITION":
                        case "IES.GRATITUDE":
                        case "IES.HANDLING":
                        case "IES.STATEMENT":
                        #region IXRARIX.IRP
                            // The status and both user links are fetched first, so the status test
                            // and the ClosingUser null test below have values to work with.
                            INSURED_RIGTH_PROTECT irp = (INSURED_RIGTH_PROTECT)bo;
                            irp.FetchAttributes = new PathsCollection();
                            irp.FetchAttributes.Add(new Path(INSURED_RIGTH_PROTECT.sichWorkStatus));
                            irp.FetchAttributes.Add(new Path(INSURED_RIGTH_PROTECT.sipLastEditedUser));
                            irp.FetchAttributes.Add(new Path(INSURED_RIGTH_PROTECT.sipClosingUser));
                            irp.Fetch(false);

                            // A status of 0 clears the closing user, so reopening a record drops
                            // the earlier closer. Any other status keeps an existing closer and
                            // only fills an empty one, so the first user to save a non-zero status
                            // stays recorded. LastEditedUser is set on both paths.
                            if (irp.WorkStatus.Value == 0)
                            {
                                irp.LastEditedUser = LocalConfiguration.CurrentUser;
                                irp.ClosingUser = null;
                            }
                            else
                            {
                                irp.LastEditedUser = LocalConfiguration.CurrentUser;
                                if (irp.ClosingUser == null)// если установлен статус завершённое, то ассоциация текущего пользователя с закрывшим пользователем устанавливается на момент саохранения записи
                                {
                                    irp.ClosingUser = LocalConfiguration.CurrentUser;
                                }
                            }
                        #endregion
                            break;
                        case "IES.CALL_CENTER_AUDIO_FILE":
                            #region IXRARIX.CALL_CENTER_AUDIO_FILE

                            CALL_CENTER_AUDIO_FILE ccaf = (CALL_CENTER_AUDIO_FILE)bo;
                            // Set on every save of the audio file, not only on insert, so the
                            // value follows the latest save.
                            ccaf.CreateDate.Value = LocalConfiguration.GetDateTime();

                            #endregion
                            break;
                        case "IES.INSURED_POLICY":
                        #region IXRARIX.INSURED_POLICY
                            INSURED_POLICY ip = (INSURED_POLICY)bo;

                            // The whole block runs only when the link is inserted, so saves of an
                            // existing link never copy personal data, never create a policy issue
                            // record and never set the flag for the AfterRun closing of older
                            // policies.
                            if (bo.IsNew)
                            {
                                // Fetches the insured's ENP, every attribute of the policy, the
                                // IDDOC of its OMS type and the policy number, which the checks
                                // below read.
                                ip.FetchAttributes = new PathsCollection();
                                ip.FetchAttributes.Add(new Path(INSURED_POLICY.sipInsured, INSURED.siaENP));
                                ip.FetchAttributes.Add(new Path(INSURED_POLICY.sipPolicy, Step.All));
                                ip.FetchAttributes.Add(new Path(INSURED_POLICY.sipPolicy, POLICY.sipOmsType, F008_OMS_TYPE.siaIDDOC));
                                ip.FetchAttributes.Add(new Path(INSURED_POLICY.sipPolicy, POLICY.siaNumber));
                                ip.Fetch(false);

                                // Personal data is copied only when both the insured and the
                                // policy are created in this save, so the new insured starts with
                                // the link's last name, first name, DOST, sex, birthday and, when
                                // present, patronymic.
                                if (ip.Insured.IsNew)
                                {
                                    if (ip.Policy.IsNew)
                                    {
                                        //если вставляется новый объект, то дублируем фио на клиента из брошки для новороного страхованного клиента
                                        ip.SetAttribute(new Path(INSURED_POLICY.sipInsured, INSURED.siaLastName), ip.GetAttribute(new Path(INSURED_POLICY.siaLastName)));
                                        ip.SetAttribute(new Path(INSURED_POLICY.sipInsured, INSURED.siaFirstName), ip.GetAttribute(new Path(INSURED_POLICY.siaFirstName)));
                                        ip.SetAttribute(new Path(INSURED_POLICY.sipInsured, INSURED.sichDOST), ip.GetAttribute(new Path(INSURED_POLICY.sichDOST)));
                                        ip.Insured.Sex = ip.Sex;
                                        // A null patronymic on the link is not copied, so whatever
                                        // the new insured already holds stays.
                                        if (!ip.Patronymic.IsNull)
                                        {
                                            ip.Insured.Patronymic.Value = ip.Patronymic.Value;
                                        }
                                        ip.Insured.Birthday.Value = ip.Birhday.Value;
                                    }
                                }
                                if (ip.Policy.IsNew)
                                {
                                    // для того чтобы экспертиза ложилась на нового клиента если пациент вставляется через интерфейс БА 
                                    if (ip.Policy.OmsType.IDDOC.Value == 3)
                                    {

                                        // Only for a new policy whose OMS type has IDDOC 3: the
                                        // insured's ENP is overwritten by the policy number
                                        // whenever it is empty or different, so after this save
                                        // they match.
                                        if (ip.Insured.ENP.IsNull || ip.Policy.Number.Value != ip.Insured.ENP.Value)
                                            ip.Insured.ENP.Value = ip.Policy.Number.Value;
                                        // Looks up a stored IES.POLICY with the same number and
                                        // the OMS type whose key is 3. The first match, if any,
                                        // replaces the policy on the link, so the link points at
                                        // the stored policy instead of the one created in this
                                        // save.
                                        Query q = new Query("IES.POLICY");
                                        var crit = new Criteria();
                                        crit.Add(new Criterion(POLICY.siaNumber, new ConstOperand(ip.Policy.Number.Value)));
                                        crit.Add(new Criterion(POLICY.sipOmsType, new BaseObjectOperand("IES.F008_OMS_TYPE", 3, null)));
                                        q.Condition = crit;

                                        var r = q.Run();
                                        if (r.Count > 0)
                                        {
                                            ip.Policy = (POLICY)r[0];
                                        }
                                    }
                                }

                                // Sets the flag for the AfterRun branch of IES.INSURED_POLICY,
                                // which closes the insured's other open policies. That branch
                                // tests only for non-null, so the value true itself is never read.
                                process.SetParameterValue("IES.INSURED_POLICY", true);

                                // A new POLICY_ISSUE is created in the link's apartment, dated
                                // today with no time part, assigned to the current worker and
                                // attached to the newly inserted link.
                                POLICY_ISSUE pi = (POLICY_ISSUE)ip.Apartment.GetInstance("IES.POLICY_ISSUE", true);
                                pi.IssueDate.Value = LocalConfiguration.GetDateTime().Date;
                                pi.Worker = LocalConfiguration.CurrentWorker;
                                ip.PolicyIssue = pi;
                                
                            }

                            // EditDate is stamped for new and existing links alike whenever the
                            // object reports changes.
                            if (bo.IsModified())
                            {
                                ip.EditDate.Value = LocalConfiguration.GetDateTime();
                            }
                        #endregion
                    break;
                    
                    case "IES.INSURED":
                    #region INSURED
                    // Same edit-date rule as for insured policies, with no other work.
                    INSURED ins=(INSURED)bo;
                    if (bo.IsModified())
                    {
                        ins.EditDate.Value = LocalConfiguration.GetDateTime();
                    }
                    #endregion
                    break;
                    case "IES.PACKED_POLICY_LINK":
                        #region IXRARIX.PACKED_POLICY_LINK
                        // CreationDateTime is filled only on insert, so later saves keep the first
                        // value.
                        if (bo.IsNew)
                        {
                            PACKED_POLICY_LINK ppl = (PACKED_POLICY_LINK)bo;
                            ppl.CreationDateTime.Value = LocalConfiguration.GetDateTime();
                        }
                    #endregion
                        break;
                    case "IES.PAYMENT_ORDER":
                        #region IXRARIX.PAYMENT_ORDER
                        // EditDate here comes from the local clock through DateTime.Now rather
                        // than LocalConfiguration.GetDateTime. The worker is set to the current
                        // worker on insert and whenever IsModified(true) holds.
                        PAYMENT_ORDER po = (PAYMENT_ORDER)bo;
                        if ((po.IsModified(true)))
                        {
                            po.EditDate.Value = DateTime.Now;
                        }

                        if(po.IsModified(true)||po.IsNew)
                        {
                            po.Worker = LocalConfiguration.CurrentWorker;
                        }
                    #endregion
                        break;
                    case "IES.POLICY_PACK":
                        #region IXRARIX.POLICY_PACK
                        // Completion state, the stored pack file and both policy links of every
                        // packed link are fetched before the checks below.
                        POLICY_PACK pp = (POLICY_PACK)bo;
                        pp.FetchAttributes = new PathsCollection(POLICY_PACK.siaIsFinished);
                        pp.FetchAttributes.Add(POLICY_PACK.silPackFileXml);
                        pp.FetchAttributes.Add(new Path(POLICY_PACK.sicPackedPolicyLinks, PACKED_POLICY_LINK.sipTempInsuredPolicy));
                        pp.FetchAttributes.Add(new Path(POLICY_PACK.sicPackedPolicyLinks, PACKED_POLICY_LINK.sipInsuredPolicy));
                        pp.Fetch(false);
                     
                        // Work happens only when the pack is finished. The state update runs only
                        // on the save that edits IsFinished, while the pack file request repeats
                        // on any finished save that still has no file.
                        if (pp.IsFinished.Value)
                        {
                            if (pp.IsFinished.WasEdited)
                            {
                                // Each link gives one policy CurrentState 1, preferring
                                // InsuredPolicy and falling back to TempInsuredPolicy; links with
                                // neither are skipped.
                                foreach (PACKED_POLICY_LINK one in pp.PackedPolicyLinks)
                                {
                                    if (one.InsuredPolicy != null)
                                    {
                                        one.InsuredPolicy = one.InsuredPolicy;
                                        one.InsuredPolicy.CurrentState.Value = 1;
                                    }
                                    else if (one.TempInsuredPolicy != null)
                                    {
                                        one.TempInsuredPolicy = one.TempInsuredPolicy;
                                        one.TempInsuredPolicy.CurrentState.Value=1;
                                    }
                                }
                            }

                            // Sets the flag for the AfterRun branch, which builds the file after
                            // the pack has been written.
                            if(pp.PackFileXml==null)
                            {
                                process.SetParameterValue("CreatePackFile", true);
                            }

                        }
                        #endregion
                        break;
                    case "IES.MTR_SCHET_OUT_ZAP":
                    #region IXRARIX.MTR_SCHET_OUT_ZAP
                    // Only existing, changed records are processed. Every case with a non-null
                    // Corrected other than 4 gets Corrected 1 on both the case and its
                    // accomplished case, so annulled cases and cases with no value stay as they
                    // are.
                    if (!bo.IsNew)
                    {
                        MTR_SCHET_OUT_ZAP mse = (MTR_SCHET_OUT_ZAP)bo;
                        if (mse.IsModified())
                        {
                            // Loads both Corrected values of every case before the loop writes
                            // them.
                            mse.FetchAttributes = new PathsCollection();
                            mse.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sichCorrected));
                            mse.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichCorrected));
                            mse.Fetch();
                            foreach (SCHET_SLUCH one in mse.SchetSluchs)
                            {
                                if (!one.Corrected.IsNull)
                                {
                                    if (one.Corrected.Value != 4)//4-аннулирование
                                    {
                                        one.Corrected.Value = 1;
                                        one.SchetSluchAccomplished.Corrected.Value = 1;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                        break;
                    case "IES.EXPERT_SPECIALITY":
                    #region IXRARIX.EXPERT_SPECIALITY

                        // Only existing records are touched, so a new record keeps the DATE_RED it
                        // came with, and a date the user edited in this save is not replaced.
                        if (!bo.IsNew)
                        {
                            EXPERT_SPECIALITY es = (EXPERT_SPECIALITY)bo;
                            if (!es.DATE_RED.WasEdited)
                            {
                                //Сменяем время на новое, если дата не была изменена
                                es.DATE_RED.Value = LocalConfiguration.GetDateTime().Date;
                            }
                        }

                    #endregion
                        break;
                    // IES.MKB and the four cases after it stamp their edit date on every save, new
                    // or not, with no change check.
                    case "IES.MKB":
                    #region IXRARIX.MKB
                    ((MKB)bo).DateEdit.Value = LocalConfiguration.GetDateTime();
                    #endregion
                    break;
                    case "IES.AGREEMENT_COEFFICIENT":
                    #region IXRARIX.AGREEMENT_COEFFICIENT
                        ((AGREEMENT_COEFFICIENT)bo).EditDate.Value = LocalConfiguration.GetDateTime();
                    #endregion
                    break;
                    case "IES.AGREEMENT_TARIFF":
                    #region IXRARIX.AGREEMENT_TARIFF
                        ((AGREEMENT_TARIFF)bo).EditDate.Value = LocalConfiguration.GetDateTime();
                    #endregion
                    break;
                    case "IES.TARIFF_GROUP":
                    #region IXRARIX.TARIFF_GROUP
                        ((TARIFF_GROUP)bo).EditDate.Value = LocalConfiguration.GetDateTime();
                    #endregion
                    break;
                    case "IES.COEFFICIENT_LEXEM":
                    #region IXRARIX.COEFFICIENT_LEXEM
                        ((COEFFICIENT_LEXEM)bo).EditDate.Value = LocalConfiguration.GetDateTime();
                    #endregion
                    break;
                    case "IES.CONTROL_REGISTRATION_CARD":
                    #region IXRARIX.CONTROL_REGISTRATION_CARD
                    // The call end time is set only on insert. The number, call date and the
                    // linked appeal's number and creation date are then fetched on every save for
                    // the numbering and syncing below.
                    CONTROL_REGISTRATION_CARD crc = (CONTROL_REGISTRATION_CARD)bo;
                    if (bo.IsNew)
                    {
                        crc.TimeCallEnd.Value = LocalConfiguration.GetDateTime();
                    }
                    crc.FetchAttributes = new PathsCollection();
                    crc.FetchAttributes.Add(new Path(CONTROL_REGISTRATION_CARD.siaNumber));
                    crc.FetchAttributes.Add(new Path(CONTROL_REGISTRATION_CARD.siaDateCall));
                    crc.FetchAttributes.Add(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.siaNumIRP));
                    crc.FetchAttributes.Add(new Path(CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, INSURED_RIGTH_PROTECT.siaCreationDate));
                    crc.Fetch(false);

                    // A number is generated only when empty, through
                    // ExecCustomGenerateNumberProcess with a key of Number followed by the current
                    // year, so each calendar year uses its own key.
                    if (crc.Number.Value == null)
                    {
                        //генерация номера, если пользователь его не сам не задал
                        crc.Number.Value = ExecCustomGenerateNumberProcess.Run("IES.CONTROL_REGISTRATION_CARD", "Number" + LocalConfiguration.GetDateTime().Year.ToString());
                    }

                    //синхронизация номера обращения и номера КРК
                    if (crc.InsuredRigthProtect != null)
                    {
                        // On every save the linked appeal takes the card's number and takes its
                        // call date as creation date, so values set directly on the appeal are
                        // overwritten by the card's.
                        INSURED_RIGTH_PROTECT la = crc.InsuredRigthProtect;
                        la.NumIRP.Value = crc.Number.Value;
                        la.CreationDate.Value = crc.DateCall.Value;
                    }
                    #endregion
                    break;
                    case "IES.MEDICAL_EXPERTISE_ITEM":
                        #region IXRARIX.MEDICAL_EXPERTISE_ITEM

                        // Only new items are handled. Each must end up linked to the
                        // MEDICAL_EXPERTISE_SCHET row that pairs its expertise with the account of
                        // its accomplished case.
                        if (bo.IsNew)
                        {
                            MEDICAL_EXPERTISE_ITEM mei = (MEDICAL_EXPERTISE_ITEM)bo;
                            mei.FetchAttributes = new PathsCollection();
                            mei.FetchAttributes.Add(new Path(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet));
                            mei.FetchAttributes.Add(new Path(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertise));
                            mei.FetchAttributes.Add(new Path(MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet));
                            mei.Fetch(false);

                            //добавление счетов в отбор
                            if (mei.MedicalExpertiseSchet == null)
                            {
                                // Without a direct link, both the expertise and the case's account
                                // record are needed to find or build that row, so the save is
                                // refused with a user message if either is missing.
                                if (mei.MedicalExpertise == null)
                                {
                                    throw new ClientInformationException("Нельзя создать запись без ссылки на счёт и ссылки на отбор!", "Ошибка создания отобранной записи");
                                }
                                if (mei.SchetSluchAccomplished.SchetZap == null)
                                {
                                    throw new ClientInformationException("У законченного случая отсутствует ссылки на запись счёта, создание отобранного счёта невозможно!", "Ошибка создания отобранной записи");
                                }
                                MEDICAL_EXPERTISE me = mei.MedicalExpertise;
                                me.FetchAttributes = new PathsCollection();
                                me.FetchAttributes.Add(new Path(MEDICAL_EXPERTISE.sicMedicalExpertiseSchets, MEDICAL_EXPERTISE_SCHET.sipSchet));
                                me.Fetch(false, true);

                                // GetSuchObject looks among the expertise's rows for one whose
                                // Schet path matches the account, so several items for one account
                                // share a single row.
                                var schet = mei.SchetSluchAccomplished.SchetZap.Schet.GetTheSame();
                                var same_schet = me.MedicalExpertiseSchets.GetSuchObject(schet, new Path(MEDICAL_EXPERTISE_SCHET.sipSchet)) as MEDICAL_EXPERTISE_SCHET;
                                if (same_schet == null)
                                {
                                    // No row yet, so a new child is added to the expertise's
                                    // collection and bound to the account and to the expertise.
                                    same_schet = (MEDICAL_EXPERTISE_SCHET)me.MedicalExpertiseSchets.AddNewChild();
                                    same_schet.Schet = schet;
                                    same_schet.MedicalExpertise = mei.MedicalExpertise.GetTheSame();
                                }
                                mei.MedicalExpertiseSchet = same_schet;
                            }
                        }

                        #endregion
                        break;
                    case "IES.MEDICAL_EXPERTISE_ERROR":
                        #region IXRARIX.MEDICAL_EXPERTISE_ERROR

                        if (bo.IsNew)
                        {
                            MEDICAL_EXPERTISE_ERROR mee = (MEDICAL_EXPERTISE_ERROR)bo;
                            mee.FetchAttributes = new PathsCollection();
                            mee.FetchAttributes.Add(new Path(MEDICAL_EXPERTISE_ERROR.sipMedicalExpertiseItem));
                            mee.FetchAttributes.Add(new Path(MEDICAL_EXPERTISE_ERROR.sipMedicalExpertise));
                            mee.FetchAttributes.Add(new Path(MEDICAL_EXPERTISE_ERROR.sipSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished));
                            mee.Fetch(false);

                            // A new defect with no expertise item gets one created in its
                            // apartment, tied to the accomplished case of its treatment case and
                            // to its expertise. Both links are required, or the save is refused.
                            if (mee.MedicalExpertiseItem == null)
                            {
                                if (mee.MedicalExpertise == null)
                                {
                                    throw new ClientInformationException("Нельзя создать запись без ссылки на счёт и ссылки на отбор!", "Ошибка создания дефекта отбора");
                                }
                                if (mee.SchetSluch == null)
                                {
                                    throw new ClientInformationException("У дефекта отсутствует ссылка на случай лечения!", "Ошибка создания дефекта отбора");
                                }

                                var MeiNew = MEDICAL_EXPERTISE_ITEM.GetInstance(true, bo.Apartment);
                                MeiNew.SchetSluchAccomplished = mee.SchetSluch.SchetSluchAccomplished.GetTheSame();
                                MeiNew.MedicalExpertise = mee.MedicalExpertise.GetTheSame();
                                mee.MedicalExpertiseItem = MeiNew;
                            }
                        }

                        #endregion
                        break;
                    case "IES.MEDICAL_ACT":
                    #region IXRARIX.MEDICAL_ACT
                        MEDICAL_ACT ma = (MEDICAL_ACT)bo;
                        // Only when the confirmation is removed in this save: if any request item
                        // on this act carries a non-zero MEK, MEE or EKMP sanction on its
                        // accomplished case, the save is refused.
                        if (ma.IsConfirm.WasEdited && ma.IsConfirm.Value == false)
                        {
                            Criteria cr = new Criteria();
                            // The act is matched by MedicalActID. cr2 is an OR group, so one
                            // non-zero sanction of the three is enough, and it is added as a
                            // nested group inside cr.
                            cr.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.sipMedicalAct, MEDICAL_ACT.siaMedicalActID), new ConstOperand(ma.MedicalActID.Value)));


                            Criteria cr2 = new Criteria(ConditionType.Or);
                            cr2.Add(new Criterion(
                                new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK),
                                new ConstOperand(0),
                                CriterionOperator.notEqual));
                            cr2.Add(new Criterion(
                                new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE),
                                new ConstOperand(0),
                                CriterionOperator.notEqual));
                            cr2.Add(new Criterion(
                                new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP),
                                new ConstOperand(0),
                                CriterionOperator.notEqual));
                            cr.Add(cr2);

                            // Only the item numbers are returned, at most 100 rows, under snapshot
                            // isolation.
                            var mriQ = new QueryValue();
                            mriQ.Value = MEDICAL_REQUEST_ITEM.siaNumber;
                            mriQ.EntityName = "IES.MEDICAL_REQUEST_ITEM";
                            mriQ.IsolationLevel = IsolationLevel.Snapshot;
                            mriQ.Top = 100;
                            mriQ.Condition = cr;
                            var qvr = mriQ.Run();
                            if (qvr.Count > 0)
                            {
                                // The act is reloaded through GetTheSame to fetch its confirmation
                                // date and number for the message.
                                var ma_new = ma.GetTheSame();
                                ma_new.FetchAttributes.Add(MEDICAL_ACT.siaDateConfirm);
                                ma_new.FetchAttributes.Add(MEDICAL_ACT.siaNumber);
                                ma_new.Fetch();
                                var allMRINumbers = new StringBuilder();
                                // Numbers are joined with semicolons, so items 12 and 15 give
                                // 12;15, and more than one row switches the message to the plural
                                // wording.
                                allMRINumbers.Append(qvr[0, 0]);

                                for (int i = 1; i < qvr.Count; i++)
                                {
                                    allMRINumbers.Append(';');
                                    allMRINumbers.Append(qvr[i, 0]);
                                }
                                var multAlert = "Была изменена запись заявки с номером";
                                if (qvr.Count > 1)
                                {
                                    multAlert = "Были изменены записи заявок с номерами";
                                }
                                // Carries the item numbers, the act's confirmation date and its
                                // number to the user with a warning icon.
                                throw new RaldaVia.Exceptions.ClientInformationException(
                                    $"{multAlert} № {allMRINumbers} при закрытом {ma_new.DateConfirm.Value} числом акте №! {ma_new.Number.Value}",
                                    "Ошибка выполнения операции",
                                    GEst.Common.UI.MessageBoxIcon.Warning);
                            }
                        }
                    #endregion
                        break;
                    case "IES.MEDICAL_REQUEST":
                        #region
                        // Existing requests only. DateActs is fetched first, and the acts'
                        // confirmation flags and post dates are fetched in a second pass only when
                        // it is set, so child rows are loaded only when they can change.
                        if (!bo.IsNew)
                        {
                            MEDICAL_REQUEST medReq = bo as MEDICAL_REQUEST;
                            PathsCollection medReqF = new PathsCollection();
                            medReqF.Add(new Path(MEDICAL_REQUEST.siaDateActs));
                            medReq.FetchAttributes = medReqF;
                            medReq.Fetch(false);
                            if (!medReq.DateActs.IsNull)
                            {
                                var newmedReqF = new PathsCollection();
                                newmedReqF.Add(new Path(MEDICAL_REQUEST.sicMedicalActs, MEDICAL_ACT.siaIsConfirm));
                                newmedReqF.Add(new Path(MEDICAL_REQUEST.sicMedicalActs, MEDICAL_ACT.siaDatePost));
                                newmedReqF.Add(new Path(MEDICAL_REQUEST.sicMainMedicalActs, MAIN_MEDICAL_ACT.siaIsConfirm));
                                newmedReqF.Add(new Path(MEDICAL_REQUEST.sicMainMedicalActs, MAIN_MEDICAL_ACT.siaDatePost));
                                medReq.FetchAttributes = newmedReqF;
                                medReq.Fetch(false);

                                // Unconfirmed acts and main acts with no post date take the
                                // request's DateActs; confirmed ones and those already dated are
                                // left alone.
                                foreach (MEDICAL_ACT act in medReq.MedicalActs)
                                {
                                    if (!act.IsConfirm.Value && act.DatePost.IsNull)
                                    {
                                        act.DatePost.Value = medReq.DateActs.Value;
                                    }
                                }

                                foreach (MAIN_MEDICAL_ACT mma in medReq.MainMedicalActs)
                                {
                                    if (!mma.IsConfirm.Value&&mma.DatePost.IsNull)
                                    {
                                        mma.DatePost.Value = medReq.DateActs.Value;
                                    }
                                }
                            }
                        }
                        #endregion
                        break;
                    // Unconditional edit-date stamp, as for IES.MKB.
                    case "IES.PLAN_CUT_DICTIONARY":
                    #region
                    ((PLAN_CUT_DICTIONARY)bo).EditDate.Value = LocalConfiguration.GetDateTime();
                    #endregion
                    break;
                    case "IES.MEDICAL_REQUEST_EXPERT":
                    #region IXRARIX.MEDICAL_REQUEST_EXPERT
                    MEDICAL_REQUEST_EXPERT mre = (MEDICAL_REQUEST_EXPERT)bo;
                    // When this expert becomes the main one, every other expert of the same
                    // request still marked main is unmarked, and an update for each is attached to
                    // the process, so this save leaves one main expert among those loaded.
                    if (mre.IsMainExpert.WasEdited && (mre.IsMainExpert.Value == true))
                    {
                        PathsCollection paths = new PathsCollection();
                        paths.Add(new Path(MEDICAL_REQUEST_EXPERT.sipMedicalRequest,
                                           MEDICAL_REQUEST.sicMedicalRequestExperts,
                                           MEDICAL_REQUEST_EXPERT.siaIsMainExpert));
                        mre.FetchAttributes = paths;
                        mre.Fetch(false);
                        foreach (MEDICAL_REQUEST_EXPERT cur in mre.MedicalRequest.MedicalRequestExperts)
                        {
                            // BaseObject.Equals keeps mre itself from being unmarked when the
                            // collection contains it.
                            if ((cur.IsMainExpert.Value == true)&&!BaseObject.Equals(cur,mre))
                            {
                                cur.IsMainExpert.Value = false;
                                process.Add(KernelUpdateProcess.Create(cur));
                            }
                        }
                    }
                    #endregion
                    break;
                    }
                }
                #region Modification Handling

                // Runs after the type switch for every BaseObject, so GetChanges sees the object
                // as the branches above left it.
                if (process.Object is BaseObject)
                {
                    BaseObject bo = process.Object as BaseObject;
                    // Applies only to entities whose root description is IES.DICTIONARY_BASE. The
                    // object's own id seeds objectStack so that GetChanges never walks back into
                    // it.
                    if (bo.Description.RootDescription != null && bo.Description.RootDescription.Name == "IES.DICTIONARY_BASE")
                    {
                        List<KernelId> objectStack = new List<KernelId>();
                        objectStack.Add(bo.KernelId);
                        string changes = GetChanges(bo, string.Empty, objectStack);

                        if (changes != string.Empty)
                        {
                            // A change record is attached as an insert to this process, linked to
                            // the DICTIONARY_BASE with the same primary key. That key is parsed as
                            // a Guid, so a key whose text is not a Guid makes new Guid throw a
                            // FormatException.
                            DICTIONARY_BASE_CHANGE bchange = (DICTIONARY_BASE_CHANGE)IXRARIX.Entities.DICTIONARY_BASE_CHANGE.GetInstance("IES.DICTIONARY_BASE_CHANGE", true);
                            bchange.DictionaryBase = (DICTIONARY_BASE)bchange.Apartment.GetInstance("IES.DICTIONARY_BASE", new Guid(bo.PrimaryKeyAsString));
                            bchange.Users = LocalConfiguration.CurrentUser;
                            bchange.ChangeDate.Value = DateTime.Now;
                            bchange.ChangeText.Value = changes;
                            process.Add(KernelInsertProcess.Create(bchange));
                        }
                    }
                }
                #endregion
            }
            else if (stage == NotifyStage.AfterRun)
            {
                // AfterRun work needs the object already written. Each branch here saves again
                // through its own process, which is run at once.
                var pObject = process.Object;
                if (pObject is BaseObject)
                {
                    switch (((BaseObject)pObject).DataName)
                    {
                    #region IXRARIX.POLICY_PACK
                    case "IES.POLICY_PACK":
                        // The flag comes only from the BeforeRun branch of IES.POLICY_PACK when a
                        // finished pack has no file. The built XML is stored by a second
                        // SaveProcess; if that save notifies this handler again, PackFileXml is
                        // set by then, so the file is not requested again.
                        if (process.GetParameterValue("CreatePackFile") != null)
                        {
                            POLICY_PACK po = (POLICY_PACK)pObject;
                            po.PackFileXml = CreatePackFile.Run(po);
                            SaveProcess.Create(po).Run();
                        }
                        break;
                    #endregion
                    #region IXRARIX.MEDICAL_REQUEST
                    case "IES.MEDICAL_REQUEST":
                        MEDICAL_REQUEST mr = (MEDICAL_REQUEST)pObject;
                        // Counts the request's items by MedicalRequestID after every save of a
                        // request and writes the count back with an immediate update. If the count
                        // is not returned as an int, ItemsCount keeps its old value but the update
                        // still runs.
                        GEst.Expression.QueryValue itemsQuery = new QueryValue("IES.MEDICAL_REQUEST_ITEM", new Criterion(MEDICAL_REQUEST_ITEM.sipMedicalRequest, new ConstOperand(mr.MedicalRequestID.Value)));
                        itemsQuery.Value = new GEst.Expression.Count();
                        var res = itemsQuery.Run();
                        if (res.Count > 0 && res[0, 0] is int)
                        {
                            mr.ItemsCount.Value = (int)res[0, 0];
                        }
                        KernelUpdateProcess.Create(mr).Run();
                        break;
                    #endregion
                    #region IXRARIX.INSURED_POLICY
                    case "IES.INSURED_POLICY":
                        // Only when BeforeRun flagged a newly inserted link: every other policy of
                        // the same insured with no DateStop gets this link's DateBegin as DateStop
                        // and is updated at once, so an older open policy ends on the day the new
                        // one begins.
                        if (process.GetParameterValue("IES.INSURED_POLICY") != null)
                        {
                            INSURED_POLICY ip = (INSURED_POLICY)pObject;
                            ip.FetchAttributes = new PathsCollection(new Path(INSURED_POLICY.sipInsured, INSURED.sicInsuredPolicys, INSURED_POLICY.siaDateStop));
                            ip.FetchAttributes.Add(INSURED_POLICY.siaDateBegin);
                            ip.Fetch();

                            foreach (INSURED_POLICY one in ip.Insured.InsuredPolicys)
                            {
                                if (!ip.EqualsTo(one))
                                {
                                    if (one.DateStop.IsNull)
                                    {
                                        one.DateStop.Value = ip.DateBegin.Value;
                                        KernelUpdateProcess.Create(one).Run();
                                    }
                                }
                            }
                        }
                        break;
                    #endregion
                    case "IES.MIN_CBRF":
                        // Any save of IES.MIN_CBRF calls ResetPrices on the company settings
                        // holder.
                        IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.ResetPrices();
                        break;
                    }
                }
            }
            else if (stage == NotifyStage.AfterChange)
            {
                // AfterChange refreshes the CI data behind the two holders when their entities
                // change; other entities are ignored.
                BaseObject bo = process.Object as BaseObject;
                if (bo != null)
                {
                    switch (bo.DataName)
                    {
                        case "IES.EXPERTISE_ERROR":
                            ExpertiseErrorsHolder.CurrentHolder.CI.Refresh();
                            break;
                        case "IES.COMPANY_SETTINGS":
                            IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.CI.Refresh();
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Normalizes a name so that each part separated by a space or hyphen starts with an
        /// upper-case letter and continues in lower case, keeping the separator. Null stays null,
        /// and a name made only of spaces and hyphens becomes null.
        /// </summary>
        internal static string ImproveName(string name)
        {
            if (name != null)
            {
                // Only leading and trailing spaces and hyphens are removed here; runs inside the
                // name are handled by the loop.
                name = name.Trim(separators);
                if (name.Length == 0)
                {
                    return null;
                }

                // A single character is only upper-cased, so a gives A.
                if (name.Length == 1)
                    name = name.ToUpperInvariant();
                else
                {
                    int start = 0;
                    int index = 0;
                    string Result = string.Empty;

                    // The loop scans from start for the next separator. For ivan petrov the first
                    // pass finds index 4 and appends I, then van from Substring(1,3) because
                    // ++start runs before index - start, then the space, and sets start to 5. The
                    // second pass finds no separator (-1), so the else branch appends P and etrov
                    // and the loop ends with Ivan Petrov.
                    do
                    {
                        index = name.IndexOfAny(separators, start);
                        // index equals start when two separators are adjacent, so the empty part
                        // is skipped along with its separator: anna--maria becomes Anna-Maria.
                        if (index != start)
                        {
                            if (index > 0)
                            {
                                char separator = name[index];
                                Result = Result +
                                    char.ToUpperInvariant(name.Substring(start, index - start).Trim()[0]) +
                                    name.Substring(++start, index - start).Trim().ToLowerInvariant() +
                                    separator;
                            }
                            else
                                Result = Result +
                                    char.ToUpperInvariant(name.Substring(start++).Trim()[0]) +
                                    name.Substring(start).ToLowerInvariant();
                        }
                        // When no separator remains, index is -1, so start drops to 0 and the
                        // while test ends the loop.
                        start = index + 1;
                    }
                    while (index > 0);
                    return Result;
                }
            }
            return name;
        }
    }

}
