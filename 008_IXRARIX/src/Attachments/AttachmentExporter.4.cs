/*
 * Turns one incoming JSON queue message about attachments into database changes and a list of
 * outgoing queue items. BuildAttachmentRecords decodes the payload and branches on the message
 * type. An Attachment message adds a new ATTACHMENT_INFO to a found or newly created INSURED
 * record. An AttachmentsRequest returns that person's stored attachments, and an AttachmentCancel
 * records a CANCEL_ATTACHMENT_INFO. All three branches find the person with the same cascade of
 * lookups: policy, then name with birthday on two entities, then SNILS. The work runs inside an
 * active ImportScope, and any exception replaces the returned list with a single ErrorMessage.
 */
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace IXRARIX.Server
{
    internal sealed partial class ProcessAttachmentProcessHandler : BaseHandler
    {
        /// <summary>
        /// Returns the queue items to send in reply to pio. An empty list means there is nothing to
        /// send. That happens for an unknown message type, for an AttachmentsRequest whose person
        /// is not found, and for Attachment or AttachmentCancel messages that carry a
        /// MessageReplyID. Exceptions thrown while handling the message are caught inside, so
        /// callers get a list holding one ErrorMessage instead of an exception.
        /// </summary>
        public List<IQueueItem> BuildAttachmentRecords(PROCESS_IMPORT_OBJECT pio)
        {
            // Raw payload bytes. They are decoded as UTF-8 below, and the Attachment branch reads
            // them again through GetContentBytes(false) to store them unchanged in the incoming
            // file record.
            byte[] pbuff = pio.GetContentBytes(false);

            //Разбор JSON при помощи JavaScriptSerializer
            JavaScriptSerializer js = new JavaScriptSerializer();
            // Raises the serializer's JSON length limit to 20 × 1024 × 1024 = 20971520 characters.
            // The same instance, with this limit, later serializes the outgoing detach,
            // confirmation and notice payloads.
            js.MaxJsonLength = 20971520;
            IDictionary<string, object> data = null;
            // Collects outgoing items in the order they are produced. The catch block clears it,
            // so a failure returns only the error item and never a partial list.
            List<IQueueItem> retList = new List<IQueueItem>();

            // Identifier echoed back to the sender. It starts as the message id, and the
            // Attachment and AttachmentCancel branches replace it with the request's RequestNumber
            // when that is non-empty. It then becomes the confirmation's MessageId, or the
            // ErrorMessage's ObjectID if the message fails.
            string messFrom = pio.MessageId.Value;

            // Switched on before the try and off in the outer finally, so it is released on every
            // path, including a payload that fails to deserialize.
            ImportScope.SetActive(true);
            try
            {
                // The cast needs the top-level JSON value to be an object. An array or scalar
                // payload makes it throw InvalidCastException, which the outer catch turns into an
                // ErrorMessage.
                data = (IDictionary<string, object>)js.DeserializeObject(Encoding.UTF8.GetString(pbuff));
                string messType = pio.MessageType.Value;

                // Only the three types below are handled. Any other value falls to default, and
                // the method returns an empty list without an error.
                switch (messType)
                {
                    //Получено прикрепление.
                    case "Attachment":
                        {
                            // Filled from the decoded dictionary. Its fields drive the lookup and
                            // the new ATTACHMENT_INFO. Later the same object is changed and sent
                            // as the notice.
                            AttachmentRequest data2 = new AttachmentRequest();
                            data2.Load(data);
                            // Seven identifying fields joined by single spaces, used as the
                            // OperationLog label. Null fields become empty, so a request without a
                            // series starts with a space.
                            string dbgMsg = string.Format("{0} {1} {2} {3} {4} {5} {6}", data2.PolicySer, data2.PolicyNum, data2.LastName, data2.FirstName, data2.MiddleName, data2.BirthDay, data2.SNILS);
                            try
                            {
                                if (!string.IsNullOrEmpty(data2.RequestNumber)) messFrom = data2.RequestNumber;

                                //создаем объект Застрахованное лицо, или Данные полиса для поиска в БД
                                ConditionGroup conditions = new ConditionGroup();
                                // First lookup: INSURED_POLICY rows whose policy number matches,
                                // returning the linked insured. The series narrows the filter only
                                // when one is given. Unlike the other two branches, this query is
                                // built even without a series, so here a number alone can identify
                                // the person.
                                EntityRecord policyIdent = new EntityRecord();
                                policyIdent.EntityName = "IES.INSURED_POLICY";
                                policyIdent.Mode = 1;
                                if (data2.PolicySer != null && data2.PolicySer != string.Empty)
                                {
                                    conditions.Add(new FilterModel.FilterCondition(new Path(new ExpressionCore.PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.siaSeries }), new ValueModel.ConstantValue(data2.PolicySer)));
                                }
                                conditions.Add(new FilterModel.FilterCondition(new Path(new ExpressionCore.PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.siaNumber }), new ValueModel.ConstantValue(data2.PolicyNum)));
                                policyIdent.Filter = conditions;
                                policyIdent.ResultField = INSURED_POLICY.sipInsured;

                                // Second lookup: INSURED rows with the same normalised full name
                                // and birthday, returning the insured id.
                                EntityRecord insuredPersonalIdent = new EntityRecord();
                                insuredPersonalIdent.EntityName = "IES.INSURED";
                                insuredPersonalIdent.Mode = 1;
                                // Full name as last, first and middle name, separated by a
                                // no-break space (U+00A0), with lowercase ё folded to е. For
                                // LastName "Ab", FirstName "Cd" and a null MiddleName, the result
                                // is Ab, U+00A0, Cd, U+00A0, keeping the trailing separator. Only
                                // lowercase ё is replaced; an uppercase Ё is left as it is.
                                string fioStr = string.Format("{1}{0}{2}{0}{3}", '\u00A0', data2.LastName, data2.FirstName, data2.MiddleName).Replace('ё', 'е');
                                conditions = new ConditionGroup();
                                conditions.Add(new FilterModel.FilterCondition(INSURED.siaFIO, new ValueModel.ConstantValue(fioStr)));
                                conditions.Add(new FilterModel.FilterCondition(INSURED.siaBirthday, new ValueModel.ConstantValue(data2.BirthDay)));
                                insuredPersonalIdent.Filter = conditions;
                                insuredPersonalIdent.ResultField = INSURED.siaInsuredID;

                                // Third lookup: the same name and birthday, matched against the
                                // copies stored on INSURED_POLICY rows instead of INSURED,
                                // returning the linked insured.
                                EntityRecord policyPersonalIdent = new EntityRecord();
                                policyPersonalIdent.EntityName = "IES.INSURED_POLICY";
                                policyPersonalIdent.Mode = 1;
                                conditions = new ConditionGroup();
                                conditions.Add(new FilterModel.FilterCondition(INSURED_POLICY.siaFIO, new ValueModel.ConstantValue(fioStr)));
                                conditions.Add(new FilterModel.FilterCondition(INSURED_POLICY.siaBirhday, new ValueModel.ConstantValue(data2.BirthDay)));
                                policyPersonalIdent.Filter = conditions;
                                policyPersonalIdent.ResultField = INSURED_POLICY.sipInsured;

                                // Fourth lookup, built only for a SNILS of the exact form
                                // NNN-NNN-NNN NN that Snils.IsValid accepts. Otherwise it stays
                                // null and the cascade ends after the third query.
                                EntityRecord snilsIdent = null;
                                if (!string.IsNullOrEmpty(data2.SNILS) && Regex.IsMatch(data2.SNILS, "^[0-9]{3}-[0-9]{3}-[0-9]{3} [0-9]{2}$"))
                                {
                                    // Splitting on space and hyphen gives the four groups. For
                                    // "123-456-789 01" that is "123", "456", "789" and "01",
                                    // parsed as 123, 456, 789 and 1. The regex has already ensured
                                    // four digit groups of at most three digits, so the indexing
                                    // and int.Parse calls cannot fail.
                                    string[] buf = data2.SNILS.Split(new[] { ' ', '-' });
                                    if (Snils.IsValid(int.Parse(buf[0]), int.Parse(buf[1]), int.Parse(buf[2]), int.Parse(buf[3])))
                                    {
                                        snilsIdent = new EntityRecord();
                                        snilsIdent.EntityName = "IES.INSURED";
                                        snilsIdent.Mode = 1;
                                        snilsIdent.Filter = new FilterModel.FilterCondition(INSURED.siaSNILS, new ValueModel.ConstantValue(data2.SNILS));
                                        snilsIdent.ResultField = INSURED.siaInsuredID;
                                    }
                                }

                                // Opens the log entry once the queries are prepared. The matching
                                // End is in the inner finally, so it runs even when a lookup, a
                                // check or a process run throws.
                                OperationLog.Begin(dbgMsg);
                                QueryResult resph = null;
                                // Each later query runs only while the earlier ones returned null
                                // or no rows. Once a stricter match finds something, the looser
                                // lookups are skipped.
                                if (policyIdent != null) { resph = policyIdent.Execute(); }
                                if (resph == null || resph.Count == 0) { resph = insuredPersonalIdent.Execute(); }
                                if (resph == null || resph.Count == 0) { resph = policyPersonalIdent.Execute(); }
                                if (snilsIdent != null)
                                {
                                    if (resph == null || resph.Count == 0) { resph = snilsIdent.Execute(); }
                                }

                                //если человек в ИЭС найден, то прикрепляем его, не создаём новый документ INSURED
                                INSURED insured = null;
                                // On a match, the first column of the first row is the insured
                                // key. Any further matching rows are ignored.
                                if (resph != null && resph.Count > 0)
                                {
                                    // Reads the first value of the company settings map. Its
                                    // optional AttachmentFilter text is parsed when set and limits
                                    // which existing attachments are loaded with the person.
                                    COMPANY_SETTINGS settings = ((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
                                    FilterExpression attachmentFilter = null;
                                    if (!settings.AttachmentFilter.IsNull)
                                    {
                                        attachmentFilter = FilterExpression.Parse(settings.AttachmentFilter.Value);
                                    }

                                    insured = (INSURED)BaseEntityObject.InstantiateBase("IES.INSURED", resph[0][0]);
                                    // Starts from an empty attribute list. The LoadPlan then names
                                    // exactly the attachment, policy, SNILS and sex fields that
                                    // the later steps read: the earlier-attachment search, the
                                    // detach request and the SMO notice.
                                    insured.SetLoadAttributes(new AttributeList());
                                    if (attachmentFilter != null)
                                    {
                                        // The filter applies to the AttachmentInfos child plan, so
                                        // the earlier-attachment search below sees only
                                        // attachments that pass it.
                                        insured.LoadPlan.GetChild(new Path(INSURED.sicAttachmentInfos)).SetLoadAttributes(new AttributeList(attachmentFilter));
                                    }
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaAttachDate }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaDateCreate }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichMoType }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichAttacmentType }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaMisAttachmentID }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sipMo, F003_MO.siaMCOD }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sipDetachMo, F003_MO.siaMCOD }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaRequestNumber }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaCode }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaRequestDate }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichCause }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sipActualInsuredPolicy, INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sipActualInsuredPolicy, INSURED_POLICY.sipPolicy, POLICY.siaSeries }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sipActualInsuredPolicy, INSURED_POLICY.sipPolicy, POLICY.siaNumber }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sipActualInsuredPolicy, INSURED_POLICY.sipDocument, DOCUMENT.siaDocNumber }));
                                    insured.LoadPlan.Add(new Path(INSURED.siaSNILS));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sipSex, ExpressionRoot.PathSegment.Key }));
                                    // Loads the person with the plan above. The new attachment is
                                    // added to this loaded collection afterwards.
                                    insured.Load();
                                }
                                else
                                {
                                    // With no match, a new INSURED is built from the request with
                                    // Status 1. Sex is taken from the cached IES.V005_SEX entries
                                    // by the request's Sex key, and MiddleName stays unset when
                                    // the request has none.
                                    insured = (INSURED)BaseEntityObject.InstantiateBase("IES.INSURED", true);
                                    insured.LastName.Value = data2.LastName;
                                    insured.FirstName.Value = data2.FirstName;
                                    if (data2.MiddleName != null) { insured.MiddleName.Value = data2.MiddleName; }
                                    insured.Birthday.Value = data2.BirthDay;
                                    insured.SNILS.Value = data2.SNILS;
                                    insured.Sex = (V005_SEX)insured.Context.GetCachedObject("IES.V005_SEX", data2.Sex);
                                    insured.Status.Value = 1;
                                }

                                // The date check is skipped for AttachCause 5 and 6 and when no
                                // RequestDate is given. Otherwise, fewer than two working days
                                // between the request date and the attach date aborts the message.
                                // A difference of 1 throws, 2 passes, and the catch reports the
                                // exception text as ErrorDescription.
                                if (data2.AttachCause != 5 && data2.AttachCause != 6)
                                {
                                    if (data2.RequestDate.HasValue)
                                    {
                                        if (WorkCalendar.Difference(DateUnit.WorkingDay, data2.RequestDate.Value, data2.AttachDate) < 2)
                                            throw new Exception("Между датами заявления и регистрации должно быть не меньше двух рабочих дней");
                                    }
                                }

                                // AddNew puts the new attachment inside insured.AttachmentInfos.
                                // That is why the search below must skip it by identity, and why a
                                // count above one is needed for an earlier attachment to exist.
                                ATTACHMENT_INFO attInfo = (ATTACHMENT_INFO)insured.AttachmentInfos.AddNew();
                                // Optional request fields are copied only when present, leaving
                                // the stored values empty otherwise. RequestNumber is copied
                                // unconditionally, null included.
                                if (data2.DistrictNumber.HasValue) { attInfo.DistrictNumber.Value = data2.DistrictNumber.Value; }
                                attInfo.AttachDate.Value = data2.AttachDate;
                                attInfo.AttacmentType.Value = data2.AttachType;
                                attInfo.Cause.Value = data2.AttachCause;
                                if (data2.Code != null) { attInfo.Code.Value = data2.Code; }
                                // The MO is resolved from the context cache by the request's
                                // AttachMO code, which is also written as MoCode on the files
                                // below.
                                attInfo.Mo = (F003_MO)insured.Context.GetCachedObject("IES.F003_MO", data2.AttachMO);
                                attInfo.MoType.Value = data2.MoType;
                                if (data2.RequestDate.HasValue) { attInfo.RequestDate.Value = data2.RequestDate.Value; }
                                if (data2.ExtAttachmentID != null) { attInfo.MisAttachmentID.Value = data2.ExtAttachmentID; }
                                attInfo.RequestNumber.Value = data2.RequestNumber;
                                if (data2.Area != null) { attInfo.Area.Value = data2.Area; }
                                if (data2.DoctorSnils != null) { attInfo.DoctorSnils.Value = data2.DoctorSnils; }
                                if (data2.DoctorPosition != null) { attInfo.DoctorPosition.Value = data2.DoctorPosition; }
                                if (data2.DepartmentCode != null) { attInfo.DepartmentCode.Value = data2.DepartmentCode; }
                                if (data2.Comment != null) { attInfo.Comment.Value = data2.Comment; }

                                //создаем объект входящего файла прикрепления
                                ATTACHMENT_DATA_FILE attdatafile = (ATTACHMENT_DATA_FILE)BaseEntityObject.InstantiateBase("IES.ATTACHMENT_DATA_FILE", true);
                                // The incoming file record links both the person and the new
                                // attachment and stores the original payload with Direction 0 and
                                // Status 0. The outgoing files created later are added to its
                                // Files collection with Direction 1.
                                attdatafile.Insured = ResultModel.Links.Create<INSURED>(insured, null);
                                attdatafile.AttachmentInfo = ResultModel.Links.Create<ATTACHMENT_INFO>(attInfo, null);
                                attdatafile.Content.Value = pio.GetContentBytes(false);
                                attdatafile.FileName.Value = attdatafile.BuildFileName();
                                attdatafile.Direction.Value = 0;
                                attdatafile.Status.Value = 0;
                                attdatafile.MoCode.Value = data2.AttachMO;
                                attdatafile.ParentMessageId.Value = data2.MessageReplyID;

                                // Both objects join one background process whose Run is at the end
                                // of this case. Child files added to attdatafile.Files later in
                                // the branch are therefore already attached when it runs.
                                RaldaVia.Common.Process ps = new RaldaVia.Common.Process("BLANK_PROCESS");
                                ps.IsBackground = true;
                                ps.AddObject(insured.AsProcessObject());
                                ps.AddObject(attdatafile.AsProcessObject());

                                // Only a message without MessageReplyID goes through the detach
                                // search, ApplyAttachment, the confirmation and the notice. A
                                // reply only stores the person and the incoming file, and queues
                                // nothing.
                                if (data2.MessageReplyID == null)
                                {
                                    AttachmentRequest detachRequest = null;
                                    ATTACHMENT_INFO attSame = null;
                                    // The earlier-attachment search applies only when the new
                                    // AttachType is 0 and the collection holds more than the new
                                    // attachment.
                                    if (data2.AttachType == 0 && insured.AttachmentInfos.Count > 1)
                                    {
                                        //сортировка по дате прикрепления
                                        insured.AttachmentInfos.Sort(new CompositeFilter(new ExpressionCore.PathSegment[] { ATTACHMENT_INFO.siaAttachDate }), new bool[] { true });
                                        // After sorting by AttachDate with the flag true, the
                                        // first item is taken that is not the new attachment, has
                                        // the same MoType and has an AttachDate strictly earlier.
                                        // Example: for a new attach on day 10 with entries of the
                                        // same MoType on days 1 and 10, only the day-1 entry
                                        // qualifies. When several earlier entries qualify, the
                                        // sort direction decides which one wins.
                                        foreach (ATTACHMENT_INFO itemATT in insured.AttachmentInfos)
                                        {
                                            if (!Equals(itemATT, attInfo) && itemATT.MoType.Value == attInfo.MoType.Value && itemATT.AttachDate.Value < attInfo.AttachDate.Value)
                                            {
                                                attSame = itemATT;
                                                break;
                                            }
                                        }

                                        //прежнее прикрепление того же типа - формируем открепление от прежней МО
                                        if (attSame != null && attSame.AttacmentType.Value != 1)
                                        {
                                            // An earlier attachment with AttacmentType 1 produces
                                            // no detach. Otherwise the new attachment records the
                                            // old MO as DetachMo, and a detach request with
                                            // AttachType 1 is addressed to the old MO's MCOD. It
                                            // carries the new MO code, the new attach date, the
                                            // person's data from the incoming request, and the old
                                            // attachment's cause, MoType, codes and request
                                            // details.
                                            attInfo.DetachMo = attSame.Mo;
                                            detachRequest = new AttachmentRequest(attSame.Mo.MCOD.Value);
                                            detachRequest.NewMoCode = data2.AttachMO;
                                            // A fresh GUID string identifies the detach message,
                                            // since it is a new outgoing message and not a reply.
                                            detachRequest.MessageId = Guid.NewGuid().ToString();
                                            detachRequest.AttachDate = data2.AttachDate;
                                            detachRequest.AttachType = 1;
                                            detachRequest.AttachCause = attSame.Cause.Value;
                                            detachRequest.AttachMO = attSame.Mo.MCOD.Value;
                                            detachRequest.MoType = attSame.MoType.Value;
                                            detachRequest.BirthDay = data2.BirthDay;
                                            detachRequest.LastName = data2.LastName;
                                            detachRequest.FirstName = data2.FirstName;
                                            detachRequest.Sex = data2.Sex;
                                            if (data2.MiddleName != null) { detachRequest.MiddleName = data2.MiddleName; }
                                            if (!attSame.MisAttachmentID.IsNull) { detachRequest.ExtAttachmentID = attSame.MisAttachmentID.Value; }
                                            if (!attSame.RequestDate.IsNull) { detachRequest.RequestDate = attSame.RequestDate.Value; }
                                            if (!attSame.Code.IsNull) { detachRequest.Code = attSame.Code.Value; }
                                            if (!attSame.RequestNumber.IsNull) { detachRequest.RequestNumber = attSame.RequestNumber.Value; }
                                            // Policy fields go into the detach request only when
                                            // the person's ActualInsuredPolicy was loaded and is
                                            // not null; otherwise they are left unset. The series
                                            // is copied only when it is set.
                                            if (attSame.Insured.LoadState[INSURED.sipActualInsuredPolicy].IsLoaded && attSame.Insured.ActualInsuredPolicy != null)
                                            {
                                                INSURED_POLICY actualPolicy = attSame.Insured.ActualInsuredPolicy;
                                                if (!actualPolicy.Policy.Series.IsNull) { detachRequest.PolicySer = actualPolicy.Policy.Series.Value; }
                                                detachRequest.PolicyNum = actualPolicy.Policy.Number.Value;
                                                detachRequest.DocumentNumber = actualPolicy.Document.DocNumber.Value;
                                            }
                                            if (!attSame.Insured.SNILS.IsNull) { detachRequest.SNILS = attSame.Insured.SNILS.Value; }
                                        }
                                    }

                                    // ApplyAttachment gets the new attachment after DetachMo may
                                    // have been set and before any outgoing item is built.
                                    ApplyAttachment(attInfo);

                                    // The detach request is queued ahead of the confirmation. Its
                                    // JSON is also stored as a child file linked to the earlier
                                    // attachment, with Direction 1, Status 1 and the old MO's
                                    // code.
                                    if (detachRequest != null)
                                    {
                                        retList.Add(detachRequest);
                                        ATTACHMENT_DATA_FILE detachFile = (ATTACHMENT_DATA_FILE)attdatafile.Files.AddNew();
                                        detachFile.Insured = ResultModel.Links.Create<INSURED>(insured, null);
                                        detachFile.AttachmentInfo = ResultModel.Links.Create<ATTACHMENT_INFO>(attSame, null);
                                        // Serialized with the same serializer and encoded as
                                        // UTF-8, like the incoming payload.
                                        detachFile.Content.Value = Encoding.UTF8.GetBytes(js.Serialize(detachRequest));
                                        detachFile.FileName.Value = detachFile.BuildFileName();
                                        detachFile.Direction.Value = 1;
                                        detachFile.Status.Value = 1;
                                        detachFile.MoCode.Value = detachRequest.AttachMO;
                                    }

                                    //подтверждение прикрепления для МО
                                    AttachmentRequest confirmation = new AttachmentRequest(data2.AttachMO);
                                    // The confirmation to the attaching MO has AttachType 0 and
                                    // echoes messFrom as its MessageId. Its JSON is stored as a
                                    // child file linked to the new attachment, with Status 1.
                                    confirmation.AttachType = 0;
                                    confirmation.MessageId = messFrom;
                                    retList.Add(confirmation);
                                    ATTACHMENT_DATA_FILE confirmationFile = (ATTACHMENT_DATA_FILE)attdatafile.Files.AddNew();
                                    confirmationFile.Insured = ResultModel.Links.Create<INSURED>(insured, null);
                                    confirmationFile.AttachmentInfo = ResultModel.Links.Create<ATTACHMENT_INFO>(attInfo, null);
                                    confirmationFile.Content.Value = Encoding.UTF8.GetBytes(js.Serialize(confirmation));
                                    confirmationFile.FileName.Value = confirmationFile.BuildFileName();
                                    confirmationFile.Direction.Value = 1;
                                    confirmationFile.Status.Value = 1;

                                    // Уведомление в адрес СМО застрахованного лица
                                    if (insured.ActualInsuredPolicy != null && insured.ActualInsuredPolicy.SMO != null && !insured.ActualInsuredPolicy.SMO.SMOCOD.IsNull)
                                    {
                                        // The notice goes only to the SMO of a loaded current
                                        // policy that has an SMOCOD. The incoming request object
                                        // itself is reused: SmoCod, CorrelationId and MessageKind
                                        // "smo.attach.notice" are set on it before it is queued
                                        // and serialized. Inside this branch MessageReplyID is
                                        // null, so CorrelationId receives null.
                                        data2.SmoCod = insured.ActualInsuredPolicy.SMO.SMOCOD.Value;
                                        data2.CorrelationId = data2.MessageReplyID;
                                        data2.MessageKind = "smo.attach.notice";
                                        retList.Add(data2);
                                        ATTACHMENT_DATA_FILE noticeFile = (ATTACHMENT_DATA_FILE)attdatafile.Files.AddNew();
                                        noticeFile.AttachmentInfo = ResultModel.Links.Create<ATTACHMENT_INFO>(attInfo, null);
                                        noticeFile.Content.Value = Encoding.UTF8.GetBytes(js.Serialize(data2));
                                        noticeFile.FileName.Value = noticeFile.BuildFileName();
                                        noticeFile.Direction.Value = 1;
                                        // The notice file has Status 2, while the detach and
                                        // confirmation files use Status 1, and it carries no
                                        // Insured link.
                                        noticeFile.Status.Value = 2;
                                        noticeFile.MoCode.Value = data2.AttachMO;
                                        noticeFile.ParentMessageId.Value = data2.MessageReplyID;
                                    }
                                }
                                // Runs the process for the person and the incoming file, with any
                                // child files, for replies and new messages alike. An exception
                                // from Run propagates to the outer catch after the log entry is
                                // closed.
                                ps.Run();
                            }
                            finally
                            {
                                // Closes the log entry opened with the same label, on success or
                                // failure.
                                OperationLog.End(dbgMsg);
                            }
                        }
                        break;
                    //Получен запрос сведений о прикреплениях
                    case "AttachmentsRequest":
                        {
                            // Filled from the JSON. Unlike the other branches, messFrom is not
                            // replaced here.
                            AttachmentOrder data5 = new AttachmentOrder();
                            data5.Load(data);
                            string dbgMsg = string.Format("{0} {1} {2} {3} {4} {5} {6}", data5.PolicySer, data5.PolicyNum, data5.LastName, data5.FirstName, data5.MiddleName, data5.BirthDay, data5.SNILS);
                            try
                            {
                                // Here the policy query is built only when a series is given, so a
                                // number without a series goes straight to the name-and-birthday
                                // lookups.
                                EntityRecord policyIdent = null;
                                ConditionGroup conditions = new ConditionGroup();
                                if (!string.IsNullOrEmpty(data5.PolicySer))
                                {
                                    policyIdent = new EntityRecord();
                                    policyIdent.EntityName = "IES.INSURED_POLICY";
                                    policyIdent.Mode = 1;
                                    if (data5.PolicySer != null && data5.PolicySer != string.Empty)
                                    {
                                        conditions.Add(new FilterModel.FilterCondition(new Path(new ExpressionCore.PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.siaSeries }), new ValueModel.ConstantValue(data5.PolicySer)));
                                    }
                                    conditions.Add(new FilterModel.FilterCondition(new Path(new ExpressionCore.PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.siaNumber }), new ValueModel.ConstantValue(data5.PolicyNum)));
                                    policyIdent.Filter = conditions;
                                    policyIdent.ResultField = INSURED_POLICY.sipInsured;
                                }

                                EntityRecord insuredPersonalIdent = new EntityRecord();
                                insuredPersonalIdent.EntityName = "IES.INSURED";
                                insuredPersonalIdent.Mode = 1;
                                // Same name normalisation as in the Attachment branch:
                                // no-break-space separators, with lowercase ё folded to е.
                                string fioStr = string.Format("{1}{0}{2}{0}{3}", '\u00A0', data5.LastName, data5.FirstName, data5.MiddleName).Replace('ё', 'е');
                                conditions = new ConditionGroup();
                                conditions.Add(new FilterModel.FilterCondition(INSURED.siaFIO, new ValueModel.ConstantValue(fioStr)));
                                conditions.Add(new FilterModel.FilterCondition(INSURED.siaBirthday, new ValueModel.ConstantValue(data5.BirthDay)));
                                insuredPersonalIdent.Filter = conditions;
                                insuredPersonalIdent.ResultField = INSURED.siaInsuredID;

                                EntityRecord policyPersonalIdent = new EntityRecord();
                                policyPersonalIdent.EntityName = "IES.INSURED_POLICY";
                                policyPersonalIdent.Mode = 1;
                                conditions = new ConditionGroup();
                                conditions.Add(new FilterModel.FilterCondition(INSURED_POLICY.siaFIO, new ValueModel.ConstantValue(fioStr)));
                                conditions.Add(new FilterModel.FilterCondition(INSURED_POLICY.siaBirhday, new ValueModel.ConstantValue(data5.BirthDay)));
                                policyPersonalIdent.Filter = conditions;
                                policyPersonalIdent.ResultField = INSURED_POLICY.sipInsured;

                                // SNILS lookup under the same format check and Snils.IsValid
                                // condition as above.
                                EntityRecord snilsIdent = null;
                                if (!string.IsNullOrEmpty(data5.SNILS) && Regex.IsMatch(data5.SNILS, "^[0-9]{3}-[0-9]{3}-[0-9]{3} [0-9]{2}$"))
                                {
                                    string[] buf = data5.SNILS.Split(new[] { ' ', '-' });
                                    if (Snils.IsValid(int.Parse(buf[0]), int.Parse(buf[1]), int.Parse(buf[2]), int.Parse(buf[3])))
                                    {
                                        snilsIdent = new EntityRecord();
                                        snilsIdent.EntityName = "IES.INSURED";
                                        snilsIdent.Mode = 1;
                                        snilsIdent.Filter = new FilterModel.FilterCondition(INSURED.siaSNILS, new ValueModel.ConstantValue(data5.SNILS));
                                        snilsIdent.ResultField = INSURED.siaInsuredID;
                                    }
                                }

                                // Same cascade: policy if built, name and birthday on INSURED,
                                // name and birthday on INSURED_POLICY, then SNILS, stopping at the
                                // first non-empty result.
                                OperationLog.Begin(dbgMsg);
                                QueryResult resp = null;
                                if (policyIdent != null) resp = policyIdent.Execute();
                                if (resp == null || resp.Count == 0) resp = insuredPersonalIdent.Execute();
                                if (resp == null || resp.Count == 0) resp = policyPersonalIdent.Execute();
                                if (snilsIdent != null)
                                {
                                    if (resp == null || resp.Count == 0) resp = snilsIdent.Execute();
                                }

                                INSURED insured = null;
                                // If nobody is found, nothing is queued and the branch yields an
                                // empty list rather than an error.
                                if (resp != null && resp.Count > 0)
                                {
                                    insured = (INSURED)BaseEntityObject.InstantiateBase("IES.INSURED", resp[0][0]);
                                    // Loads only the attachment fields that the loop below copies
                                    // into the reply.
                                    insured.SetLoadAttributes(new AttributeList());
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaArea }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaAttachDate }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichAttacmentType }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichCause }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichMoType }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaCode }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaRequestDate }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaRequestNumber }));
                                    insured.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sipMo, F003_MO.siaMCOD }));
                                    insured.Load();

                                    // The reply is the incoming request object with a Result
                                    // attached. The Result lists one AttachmentRequest per loaded
                                    // attachment, in collection order. Policy series and number
                                    // are echoed from the query, not read from the database.
                                    data5.Result = new AttachmentOrderResult();
                                    data5.Result.Attachments = new List<AttachmentRequest>();
                                    foreach (ATTACHMENT_INFO itemATT in insured.AttachmentInfos)
                                    {
                                        AttachmentRequest pr_att_info = new AttachmentRequest();
                                        pr_att_info.DistrictNumber = itemATT.DistrictNumber.Value;
                                        pr_att_info.AttachType = itemATT.AttacmentType.Value;
                                        pr_att_info.AttachCause = itemATT.Cause.Value;
                                        pr_att_info.AttachMO = itemATT.Mo.MCOD.Value;
                                        pr_att_info.MoType = itemATT.MoType.Value;
                                        pr_att_info.PolicyNum = data5.PolicyNum;
                                        pr_att_info.PolicySer = data5.PolicySer;
                                        // Stored fields that may be null are copied only when set;
                                        // otherwise the reply item keeps its defaults.
                                        if (!itemATT.AttachDate.IsNull)
                                        {
                                            pr_att_info.AttachDate = itemATT.AttachDate.Value;
                                        }
                                        if (!itemATT.Code.IsNull)
                                        {
                                            pr_att_info.Code = itemATT.Code.Value;
                                        }
                                        if (!itemATT.RequestDate.IsNull)
                                        {
                                            pr_att_info.RequestDate = itemATT.RequestDate.Value;
                                        }
                                        if (!itemATT.MisAttachmentID.IsNull)
                                        {
                                            pr_att_info.ExtAttachmentID = itemATT.MisAttachmentID.Value;
                                        }
                                        data5.Result.Attachments.Add(pr_att_info);
                                    }

                                    // The filled request object itself is queued as the reply.
                                    retList.Add(data5);
                                }
                            }
                            finally
                            {
                                OperationLog.End(dbgMsg);
                            }
                        }
                        break;
                    //Получена отмена регистрационного действия
                    case "AttachmentCancel":
                        {
                            // Filled from the JSON. Its nested Request describes the registration
                            // to cancel and supplies every lookup field; the outer object holds
                            // CancelDate, DocNumber and RequestNumber.
                            CancelAttachmentRequest data3 = new CancelAttachmentRequest();
                            data3.Load(data);
                            string dbgMsg = string.Format("{0} {1} {2} {3} {4} {5} {6}", data3.Request.PolicySer, data3.Request.PolicyNum, data3.Request.LastName, data3.Request.FirstName, data3.Request.MiddleName, data3.Request.BirthDay, data3.Request.SNILS);
                            try
                            {
                                if (!string.IsNullOrEmpty(data3.RequestNumber)) messFrom = data3.RequestNumber;

                                //создаем объект Застрахованное лицо, или Данные полиса для поиска в БД
                                EntityRecord policyIdent = null;
                                ConditionGroup conditions = new ConditionGroup();
                                // As in the attachments query, the policy lookup is built only
                                // when a series is given.
                                if (!string.IsNullOrEmpty(data3.Request.PolicySer))
                                {
                                    policyIdent = new EntityRecord();
                                    policyIdent.EntityName = "IES.INSURED_POLICY";
                                    policyIdent.Mode = 1;
                                    if (data3.Request.PolicySer != null && data3.Request.PolicySer != string.Empty)
                                    {
                                        conditions.Add(new FilterModel.FilterCondition(new Path(new ExpressionCore.PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.siaSeries }), new ValueModel.ConstantValue(data3.Request.PolicySer)));
                                    }
                                    conditions.Add(new FilterModel.FilterCondition(new Path(new ExpressionCore.PathSegment[] { INSURED_POLICY.sipPolicy, POLICY.siaNumber }), new ValueModel.ConstantValue(data3.Request.PolicyNum)));
                                    policyIdent.Filter = conditions;
                                    policyIdent.ResultField = INSURED_POLICY.sipInsured;
                                }

                                EntityRecord insuredPersonalIdent = new EntityRecord();
                                insuredPersonalIdent.EntityName = "IES.INSURED";
                                insuredPersonalIdent.Mode = 1;
                                string fioStr = string.Format("{1}{0}{2}{0}{3}", '\u00A0', data3.Request.LastName, data3.Request.FirstName, data3.Request.MiddleName).Replace('ё', 'е');
                                conditions = new ConditionGroup();
                                conditions.Add(new FilterModel.FilterCondition(INSURED.siaFIO, new ValueModel.ConstantValue(fioStr)));
                                conditions.Add(new FilterModel.FilterCondition(INSURED.siaBirthday, new ValueModel.ConstantValue(data3.Request.BirthDay)));
                                insuredPersonalIdent.Filter = conditions;
                                insuredPersonalIdent.ResultField = INSURED.siaInsuredID;

                                EntityRecord policyPersonalIdent = new EntityRecord();
                                policyPersonalIdent.EntityName = "IES.INSURED_POLICY";
                                policyPersonalIdent.Mode = 1;
                                conditions = new ConditionGroup();
                                conditions.Add(new FilterModel.FilterCondition(INSURED_POLICY.siaFIO, new ValueModel.ConstantValue(fioStr)));
                                conditions.Add(new FilterModel.FilterCondition(INSURED_POLICY.siaBirhday, new ValueModel.ConstantValue(data3.Request.BirthDay)));
                                policyPersonalIdent.Filter = conditions;
                                policyPersonalIdent.ResultField = INSURED_POLICY.sipInsured;

                                EntityRecord snilsIdent = null;
                                if (!string.IsNullOrEmpty(data3.Request.SNILS) && Regex.IsMatch(data3.Request.SNILS, "^[0-9]{3}-[0-9]{3}-[0-9]{3} [0-9]{2}$"))
                                {
                                    string[] buf = data3.Request.SNILS.Split(new[] { ' ', '-' });
                                    if (Snils.IsValid(int.Parse(buf[0]), int.Parse(buf[1]), int.Parse(buf[2]), int.Parse(buf[3])))
                                    {
                                        snilsIdent = new EntityRecord();
                                        snilsIdent.EntityName = "IES.INSURED";
                                        snilsIdent.Mode = 1;
                                        snilsIdent.Filter = new FilterModel.FilterCondition(INSURED.siaSNILS, new ValueModel.ConstantValue(data3.Request.SNILS));
                                        snilsIdent.ResultField = INSURED.siaInsuredID;
                                    }
                                }

                                OperationLog.Begin(dbgMsg);
                                QueryResult resp = null;
                                if (policyIdent != null) resp = policyIdent.Execute();
                                if (resp == null || resp.Count == 0) resp = insuredPersonalIdent.Execute();
                                if (resp == null || resp.Count == 0) resp = policyPersonalIdent.Execute();
                                if (snilsIdent != null)
                                {
                                    if (resp == null || resp.Count == 0) resp = snilsIdent.Execute();
                                }

                                INSURED instPersonal = null;
                                // Unlike the other branches, a cancellation for a person who is
                                // not found throws. The catch then builds an ErrorMessage whose
                                // second constructor argument is true for this message type.
                                if (resp != null && resp.Count > 0)
                                {
                                    instPersonal = (INSURED)BaseEntityObject.InstantiateBase("IES.INSURED", resp[0][0]);
                                    instPersonal.SetLoadAttributes(new AttributeList());
                                    // Loads the fields needed to match the target attachment,
                                    // check its age and copy it into the cancellation record, plus
                                    // the SMO code for the notice.
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaAttachDate }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaDateCreate }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichMoType }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichAttacmentType }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaMisAttachmentID }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sipMo }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sipDetachMo }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaRequestNumber }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaCode }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaRequestDate }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaArea }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichCause }));
                                    instPersonal.LoadPlan.Add(new Path(new ExpressionCore.PathSegment[] { INSURED.sipActualInsuredPolicy, INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD }));
                                    instPersonal.Load();
                                }
                                else
                                {
                                    throw new Exception("Отмена регистрационного действия. Не найдено застрахованное лицо");
                                }

                                ATTACHMENT_INFO attByNumber = null;
                                ATTACHMENT_INFO attByDate = null;
                                //сортировка по дате прикрепления
                                instPersonal.AttachmentInfos.Sort(new CompositeFilter(new ExpressionCore.PathSegment[] { ATTACHMENT_INFO.siaAttachDate }), new bool[] { true });
                                // Walks the attachments sorted by AttachDate and stops at the
                                // first one that matches. A matching RequestNumber sets
                                // attByNumber; otherwise equal MoType and AttachDate set
                                // attByDate. At most one of the two is set.
                                foreach (ATTACHMENT_INFO itemATT in instPersonal.AttachmentInfos)
                                {
                                    if (itemATT.RequestNumber.Value == data3.Request.RequestNumber)
                                    {
                                        attByNumber = itemATT;
                                        break;
                                    }
                                    if (!Equals(itemATT, attByNumber) && itemATT.MoType.Value == data3.Request.MoType && itemATT.AttachDate.Value == data3.Request.AttachDate)
                                    {
                                        attByDate = itemATT;
                                        break;
                                    }
                                }

                                // Without MessageReplyID, the cancellation is checked against the
                                // two-working-day limit, recorded and forwarded. With one, it is
                                // only recorded and nothing is queued.
                                if (data3.Request.MessageReplyID == null)
                                {
                                    if (attByNumber != null)
                                    {
                                        // For a match by number, the limit is counted from the
                                        // attachment's DateCreate to CancelDate. A difference of 3
                                        // working days throws; 2 is still accepted.
                                        if (WorkCalendar.Difference(DateUnit.WorkingDay, attByNumber.DateCreate.Value, data3.CancelDate) > 2)
                                            throw new Exception("Отменить регистрационное действие невозможно по причине истечения двух рабочих дней");

                                        //отмена открепления от прежней МО
                                        if (attByNumber.DetachMo != null)
                                        {
                                            // When the matched attachment had recorded a DetachMo,
                                            // that MO is sent a cancellation as well. It is built
                                            // on the same Request, whose AttachMO is set to the
                                            // new message's Address, and it is queued ahead of the
                                            // original message.
                                            CancelAttachmentRequest detachCancel = new CancelAttachmentRequest(attByNumber.DetachMo.MCOD.Value);
                                            detachCancel.Request = data3.Request;
                                            detachCancel.Request.AttachMO = detachCancel.Address;
                                            detachCancel.CancelDate = data3.CancelDate;
                                            detachCancel.DocNumber = data3.DocNumber;
                                            retList.Add(detachCancel);
                                        }

                                        // The cancellation record copies the stored attachment.
                                        // Optional text fields are copied as value or null, and
                                        // RequestDate and DistrictNumber only when set. It runs in
                                        // its own background process that also carries the
                                        // attachment being cancelled.
                                        CANCEL_ATTACHMENT_INFO cancelInfo = (CANCEL_ATTACHMENT_INFO)BaseEntityObject.InstantiateBase("IES.CANCEL_ATTACHMENT_INFO", true);
                                        cancelInfo.CancelDate.Value = data3.CancelDate;
                                        cancelInfo.DocNumber.Value = data3.DocNumber;
                                        cancelInfo.Insured = attByNumber.Insured;
                                        cancelInfo.Mo = attByNumber.Mo;
                                        cancelInfo.RequestNumber.Value = attByNumber.RequestNumber.IsNull ? null : attByNumber.RequestNumber.Value;
                                        cancelInfo.AttachDate.Value = attByNumber.AttachDate.Value;
                                        cancelInfo.MisAttachmentID.Value = attByNumber.MisAttachmentID.IsNull ? null : attByNumber.MisAttachmentID.Value;
                                        cancelInfo.AttacmentType.Value = attByNumber.AttacmentType.Value;
                                        cancelInfo.AttachmentCode.Value = attByNumber.Code.IsNull ? null : attByNumber.Code.Value;
                                        cancelInfo.MoType.Value = attByNumber.MoType.Value;
                                        cancelInfo.Cause.Value = attByNumber.Cause.Value;
                                        if (!attByNumber.RequestDate.IsNull)
                                        {
                                            cancelInfo.RequestDate.Value = attByNumber.RequestDate.Value;
                                        }
                                        if (!attByNumber.DistrictNumber.IsNull)
                                        {
                                            cancelInfo.DistrictNumber.Value = attByNumber.DistrictNumber.Value;
                                        }
                                        RaldaVia.Common.Process cancelProcess = cancelInfo.CreateProcess();
                                        cancelProcess.IsBackground = true;
                                        cancelProcess.AddObject(attByNumber.AsProcessObject());
                                        cancelProcess.Run();
                                        // The original cancellation is queued after any
                                        // cancellation for the detach MO.
                                        retList.Add(data3);
                                    }
                                    else
                                    {
                                        // For a match by date, the limit is counted from the
                                        // request's AttachDate instead of DateCreate, with the
                                        // same threshold.
                                        if (WorkCalendar.Difference(DateUnit.WorkingDay, data3.Request.AttachDate, data3.CancelDate) > 2)
                                            throw new Exception("Отменить регистрационное действие невозможно по причине истечения двух рабочих дней");

                                        // The MO of the attachment matched by date gets its own
                                        // cancellation, with the Request's AttachMO set to this
                                        // message's Address. It is queued ahead of the original
                                        // message.
                                        CancelAttachmentRequest moCancel = new CancelAttachmentRequest(attByDate.Mo.MCOD.Value);
                                        moCancel.Request = data3.Request;
                                        moCancel.Request.AttachMO = moCancel.Address;
                                        moCancel.CancelDate = data3.CancelDate;
                                        moCancel.DocNumber = data3.DocNumber;

                                        CANCEL_ATTACHMENT_INFO cancelInfo = (CANCEL_ATTACHMENT_INFO)BaseEntityObject.InstantiateBase("IES.CANCEL_ATTACHMENT_INFO", true);
                                        cancelInfo.CancelDate.Value = data3.CancelDate;
                                        cancelInfo.DocNumber.Value = data3.DocNumber;
                                        cancelInfo.Insured = attByDate.Insured;
                                        cancelInfo.Mo = attByDate.Mo;
                                        cancelInfo.RequestNumber.Value = attByDate.RequestNumber.IsNull ? null : attByDate.RequestNumber.Value;
                                        cancelInfo.AttachDate.Value = attByDate.AttachDate.Value;
                                        cancelInfo.MisAttachmentID.Value = attByDate.MisAttachmentID.IsNull ? null : attByDate.MisAttachmentID.Value;
                                        cancelInfo.AttacmentType.Value = attByDate.AttacmentType.Value;
                                        cancelInfo.AttachmentCode.Value = attByDate.Code.IsNull ? null : attByDate.Code.Value;
                                        cancelInfo.MoType.Value = attByDate.MoType.Value;
                                        cancelInfo.Cause.Value = attByDate.Cause.Value;
                                        if (!attByDate.RequestDate.IsNull)
                                        {
                                            cancelInfo.RequestDate.Value = attByDate.RequestDate.Value;
                                        }
                                        if (!attByDate.DistrictNumber.IsNull)
                                        {
                                            cancelInfo.DistrictNumber.Value = attByDate.DistrictNumber.Value;
                                        }
                                        RaldaVia.Common.Process cancelProcess = cancelInfo.CreateProcess();
                                        cancelProcess.IsBackground = true;
                                        cancelProcess.AddObject(attByDate.AsProcessObject());
                                        cancelProcess.Run();
                                        retList.Add(moCancel);
                                        retList.Add(data3);
                                    }

                                    // ActualInsuredPolicy is reloaded only if the earlier load did
                                    // not cover it, so the SMO check below reads a loaded value.
                                    if (!instPersonal.LoadState[INSURED.sipActualInsuredPolicy].IsLoaded)
                                    {
                                        instPersonal.SetLoadAttributes(new AttributeList(INSURED.sipActualInsuredPolicy));
                                        instPersonal.Reload(false);
                                    }

                                    // Уведомление в адрес СМО застрахованного лица
                                    if (instPersonal.ActualInsuredPolicy != null && instPersonal.ActualInsuredPolicy.SMO != null && !instPersonal.ActualInsuredPolicy.SMO.SMOCOD.IsNull)
                                    {
                                        // The SMO notice wraps the same Request, with SmoCod set
                                        // to the new message's Address and MessageKind
                                        // "smo.attach.notice". It is queued after the
                                        // cancellations.
                                        CancelAttachmentRequest smoNotice = new CancelAttachmentRequest(instPersonal.ActualInsuredPolicy.SMO.SMOCOD.Value);
                                        smoNotice.CancelDate = data3.CancelDate;
                                        smoNotice.DocNumber = data3.DocNumber;
                                        smoNotice.Request = data3.Request;
                                        smoNotice.Request.SmoCod = smoNotice.Address;
                                        smoNotice.MessageKind = "smo.attach.notice";
                                        retList.Add(smoNotice);
                                    }
                                }
                                else if (attByNumber != null)
                                {
                                    // A reply matched by number is recorded from the request's own
                                    // values, with the found person and the stored attachment's
                                    // MO. Nothing is queued.
                                    CANCEL_ATTACHMENT_INFO cancelInfo = (CANCEL_ATTACHMENT_INFO)BaseEntityObject.InstantiateBase("IES.CANCEL_ATTACHMENT_INFO", true);
                                    cancelInfo.CancelDate.Value = data3.CancelDate;
                                    cancelInfo.DocNumber.Value = data3.DocNumber;
                                    cancelInfo.Insured = instPersonal;
                                    cancelInfo.Mo = attByNumber.Mo;
                                    cancelInfo.RequestNumber.Value = data3.Request.RequestNumber;
                                    cancelInfo.AttachDate.Value = data3.Request.AttachDate;
                                    cancelInfo.MisAttachmentID.Value = data3.Request.ExtAttachmentID;
                                    cancelInfo.AttacmentType.Value = data3.Request.AttachType;
                                    cancelInfo.AttachmentCode.Value = data3.Request.Code;
                                    cancelInfo.MoType.Value = data3.Request.MoType;
                                    cancelInfo.Cause.Value = data3.Request.AttachCause;
                                    if (data3.Request.RequestDate.HasValue)
                                    {
                                        cancelInfo.RequestDate.Value = data3.Request.RequestDate.Value;
                                    }
                                    if (data3.Request.DistrictNumber.HasValue)
                                    {
                                        cancelInfo.DistrictNumber.Value = data3.Request.DistrictNumber.Value;
                                    }
                                    RaldaVia.Common.Process cancelProcess = cancelInfo.CreateProcess();
                                    cancelProcess.IsBackground = true;
                                    cancelProcess.AddObject(attByNumber.AsProcessObject());
                                    cancelProcess.Run();
                                }
                                else
                                {
                                    // A reply without a number match is recorded from the
                                    // attachment matched by date, again without queuing anything.
                                    CANCEL_ATTACHMENT_INFO cancelInfo = (CANCEL_ATTACHMENT_INFO)BaseEntityObject.InstantiateBase("IES.CANCEL_ATTACHMENT_INFO", true);
                                    cancelInfo.CancelDate.Value = data3.CancelDate;
                                    cancelInfo.DocNumber.Value = data3.DocNumber;
                                    cancelInfo.Insured = attByDate.Insured;
                                    cancelInfo.Mo = attByDate.Mo;
                                    cancelInfo.RequestNumber.Value = attByDate.RequestNumber.IsNull ? null : attByDate.RequestNumber.Value;
                                    cancelInfo.AttachDate.Value = attByDate.AttachDate.Value;
                                    cancelInfo.MisAttachmentID.Value = attByDate.MisAttachmentID.IsNull ? null : attByDate.MisAttachmentID.Value;
                                    cancelInfo.AttacmentType.Value = attByDate.AttacmentType.Value;
                                    cancelInfo.AttachmentCode.Value = attByDate.Code.IsNull ? null : attByDate.Code.Value;
                                    cancelInfo.MoType.Value = attByDate.MoType.Value;
                                    cancelInfo.Cause.Value = attByDate.Cause.Value;
                                    if (!attByDate.RequestDate.IsNull)
                                    {
                                        cancelInfo.RequestDate.Value = attByDate.RequestDate.Value;
                                    }
                                    if (!attByDate.DistrictNumber.IsNull)
                                    {
                                        cancelInfo.DistrictNumber.Value = attByDate.DistrictNumber.Value;
                                    }
                                    RaldaVia.Common.Process cancelProcess = cancelInfo.CreateProcess();
                                    cancelProcess.IsBackground = true;
                                    cancelProcess.AddObject(attByDate.AsProcessObject());
                                    cancelProcess.Run();
                                }
                            }
                            finally
                            {
                                OperationLog.End(dbgMsg);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Anything thrown in the branches lands here, including the date checks and the
                // not-found check. Items gathered so far are dropped and replaced by one
                // ErrorMessage with the exception message, messFrom as ObjectID and the incoming
                // Address. Processes that already ran before the throw are not undone here.
                retList.Clear();
                List<IQueueItem> workRetList = retList;
                // The second constructor argument is true only for AttachmentCancel messages; the
                // first is passed as 8.
                ErrorMessage pr_info = new ErrorMessage(8, pio.MessageType.Value == "AttachmentCancel");
                pr_info.ErrorDescription = ex.Message;
                pr_info.ObjectID = messFrom;
                pr_info.Address = pio.Address.Value;
                workRetList.Add(pr_info);
                // The full exception text, stack trace included, goes to the log, while the reply
                // carries only ex.Message.
                Log.Error(ex.ToString());
            }
            finally
            {
                // Runs after the catch, so the scope is switched off whether the message succeeded
                // or failed.
                ImportScope.SetActive(false);
            }
            // Returns either the gathered reply items, an empty list, or the single error item.
            return retList;
        }
    }
}
