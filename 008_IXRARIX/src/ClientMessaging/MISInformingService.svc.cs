/*
 * Handles three kinds of incoming attachment messages and returns the outgoing messages they
 * produce: "Attachment" records a new attachment for an insured person (creating the person if
 * none is found), "AttachmentsRequest" lists a person's attachments, and "AttachmentCancel"
 * cancels one. Each branch finds the person through SearchInsured, which builds a lock key from
 * the identity fields, acquires it, and runs a cascade of single-row queries; the branch releases
 * that key in its own finally block. Changes to the data are written through transactional
 * processes. Any exception discards the partial results and returns a single error response
 * instead. Activity is flagged on MessageProcessing for the whole call and cleared at the end.
 */
namespace ClientMessaging
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web.Script.Serialization;

    using AppServices;

    using Calendar;

    internal sealed class AttachmentHandler : MessageHandlerBase
    {
        /// <summary>
        /// Процедура исполняющая запрос от МИС
        /// </summary>
        /// <param name="request">Входящее сообщение</param>
        /// <returns>Список ответных сообщений</returns>
        public List<ReportItem> ProcessAttachment(ClientMessage request)
        {
            #region Обработка запроса и получение данных
            // Parsing runs before the try block, so a body that is not valid UTF-8 JSON, or whose
            // top-level value is not an object (the cast fails), propagates to the caller instead
            // of becoming an error response.
            byte[] bodyHttp = request.ReadBody(false);
            var serializer = new JavaScriptSerializer();
            // Raises the serializer's length limit; a body longer than this makes
            // DeserializeObject throw. The same serializer is reused below to write the outgoing
            // notices.
            serializer.MaxJsonLength = 20971520;

            IDictionary<string, object> httpParameters = (IDictionary<string, object>)serializer.DeserializeObject(Encoding.UTF8.GetString(bodyHttp));

            #endregion

            #region  Обработка запроса

            var result = new List<ReportItem>();
            // Correlation tag used for the error response and as the MessageId of the main notice.
            // It starts as the request's message id and is replaced by the payload UID in the
            // Attachment and AttachmentCancel branches, but only after the payload has been
            // imported.
            string serviceTag = Convert.ToString(request.MessageId);
            // Paired with SetActive(false) in the outer finally, so the flag is cleared on success
            // and on any exception.
            MessageProcessing.SetActive(true);

            try
            {
                string serviceRequestType = Convert.ToString(request.MessageType);

                // Comparison is ordinal and case-sensitive, so "attachment" would match no branch.
                if (string.Equals(serviceRequestType, "Attachment"))
                {
                    var attachment = new AttachmentData();
                    (attachment as IHttpParameters).ImportHttp(httpParameters);

                    // Lock key built from the identity fields; a null field contributes an empty
                    // segment, and BirthDate is formatted with the current culture. The same
                    // string is passed to SearchInsured (which acquires it) and to
                    // RecordLock.Release in the finally below.
                    string text = $"{attachment.PolicySeries} {attachment.PolicyNumber} {attachment.Surname} {attachment.Name} {attachment.Patronymic} {attachment.BirthDate} {attachment.Snils}";

                    try
                    {
                        // A blank UID keeps the message id as the tag.
                        if (!string.IsNullOrWhiteSpace(attachment.UID))
                            serviceTag = attachment.UID;

                        // The policy query is always requested here; with an empty series
                        // SearchInsured filters by policy number alone.
                        Insured insured = SearchInsured(true, attachment.PolicySeries, attachment.PolicyNumber, attachment.Surname, attachment.Name, attachment.Patronymic, attachment.BirthDate, attachment.Snils, text);

                        if (insured != null)
                        {
                            Include(insured, Insured.AttachmentsField, InsuredPerson.BeginDateField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.EndDateField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.MedicalOrganizationField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.DepartmentField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.AreaField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.DoctorField, DoctorRef.PersonField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.ParamedicField, DoctorRef.PersonField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.UnitField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.AttachMethodField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.AttachTypeField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.ProfileField);
                            Include(insured, Insured.PoliciesField, InsuredPolicy.PolicyTypeField, PolicyKind.CodeField);
                            Include(insured, Insured.PoliciesField, InsuredPolicy.PolicyField, Policy.SeriesField);
                            Include(insured, Insured.PoliciesField, InsuredPolicy.PolicyField, Policy.NumberField);
                            Include(insured, Insured.PoliciesField, InsuredPolicy.SmoField, Organization.AddressField);
                            // Adds the SNILS field to the prefetch list through a ConditionGroup
                            // directly, without the Include helper.
                            insured.Prefetch.Add(new ConditionGroup((CompareOperator)Insured.SnilsField));
                            Include(insured, Insured.DocumentsField, CompareOperator.All);
                            insured.Load();
                        }
                        else
                        {
                            // No match in any query: a new person is built from the message.
                            // Patronymic is set only when supplied, and Sex is resolved from the
                            // dictionary by the message's sex code.
                            insured = (Insured)EntityFactory.Create("IES.INSURED", true);
                            insured.LastName.Value = attachment.Surname;
                            insured.FirstName.Value = attachment.Name;
                            if (attachment.Patronymic != null)
                                insured.Patronymic.Value = attachment.Patronymic;
                            insured.BirthDate.Value = attachment.BirthDate;
                            insured.Snils.Value = attachment.Snils;
                            insured.Sex = (SexEntry)DictionaryLookup.Find(((ActEntry)insured).Context, "IES.V005_SEX", attachment.Sex);
                            insured.Status.Value = 1;
                        }

                        // The two-working-day gap between application and attachment dates is
                        // enforced only when an application date is present and AttachType is
                        // neither 5 nor 6. For example, a WorkingDays.Count result of 1 throws and
                        // ends in an error response; 2 or more passes.
                        if (attachment.AttachType != 5 && attachment.AttachType != 6)
                        {
                            if (attachment.ApplicationDate.HasValue)
                            {
                                if (WorkingDays.Count(HolidayCalendar.Default, attachment.ApplicationDate.Value, attachment.AttachDate) < 2)
                                {
                                    throw new Exception("Между датами заявления и регистрации должно быть не меньше двух рабочих дней");
                                }
                            }
                        }

                        // The new attachment joins insured.Attachments, so the search loop below
                        // must skip it explicitly and the Count > 1 test counts it.
                        var personAttachment = (InsuredPerson)insured.Attachments.AddNew();
                        if (attachment.Section.HasValue)
                            personAttachment.Section.Value = attachment.Section.Value;
                        personAttachment.BeginDate.Value = attachment.AttachDate;
                        personAttachment.AttachMethod.Value = attachment.AttachMethod;
                        personAttachment.AttachType.Value = attachment.AttachType;
                        if (attachment.DoctorSnils != null)
                            personAttachment.DoctorSnils.Value = attachment.DoctorSnils;
                        personAttachment.MedicalOrganization = (DoctorRef)DictionaryLookup.Find(((ActEntry)insured).Context, "IES.F003_MO", attachment.MoCode);
                        personAttachment.Profile.Value = attachment.Profile;
                        if (attachment.ApplicationDate.HasValue)
                            personAttachment.ApplicationDate.Value = attachment.ApplicationDate.Value;
                        if (attachment.DepartmentCode != null)
                            personAttachment.DepartmentCode.Value = attachment.DepartmentCode;
                        personAttachment.Uid.Value = attachment.UID;
                        if (attachment.Comment != null)
                            personAttachment.Comment.Value = attachment.Comment;
                        if (attachment.Phone != null)
                            personAttachment.Phone.Value = attachment.Phone;

                        // Stores the raw request body as a file linked to the person and the new
                        // attachment. The body is read a second time here rather than reusing
                        // bodyHttp.
                        var dataFile = (AttachmentDataFile)EntityFactory.Create("IES.ATTACHMENT_DATA_FILE", true);
                        dataFile.Insured = (Insured)insured.AsReference();
                        dataFile.InsuredPerson = (InsuredPerson)personAttachment.AsReference();
                        dataFile.Content.Value = request.ReadBody(false);
                        dataFile.FileName.Value = dataFile.BuildFileName();
                        dataFile.Direction.Value = 0;
                        dataFile.Kind.Value = 0;
                        dataFile.MoCode.Value = attachment.MoCode;
                        dataFile.DetachmentReason.Value = attachment.DetachmentReason;

                        var process = new RaldaVia.Common.Process("BLANK_PROCESS");
                        process.UseTransaction(true);
                        process.AddStep(insured.ToSaveStep());
                        process.AddStep(dataFile.ToSaveStep());

                        // With a detachment reason no notices are produced: only the person and
                        // the incoming file are saved, and the result list stays empty.
                        if (attachment.DetachmentReason == null)
                        {
                            AttachmentData previousNotice = null;
                            InsuredPerson previousAttachment = null;
                            // A previous attachment is looked for only when AttachMethod is 0 and
                            // the person has at least one attachment besides the new one. The list
                            // is sorted by BeginDate and the first other attachment with the same
                            // profile that begins on the same day is taken.
                            if (attachment.AttachMethod == 0 && insured.Attachments.Count > 1)
                            {
                                insured.Attachments.Sort(new ExpertiseCommand(new Condition[] { InsuredPerson.BeginDateField }), new[] { true });
                                foreach (InsuredPerson other in insured.Attachments)
                                {
                                    if (!Equals(other, personAttachment)
                                        && other.Profile.IntValue == personAttachment.Profile.IntValue
                                        && DateUtils.SameDay(other.BeginDate.DateValue, personAttachment.BeginDate.DateValue))
                                    {
                                        previousAttachment = other;
                                        break;
                                    }
                                }

                                // If that attachment's AttachMethod is not 1, the new attachment
                                // takes over its Request and a notice with AttachMethod 1 is
                                // built, addressed by and parented to the previous request's id.
                                // Example: an earlier attachment with profile 1, same begin day
                                // and AttachMethod 0 gives one extra notice; with AttachMethod 1
                                // it gives none.
                                if (previousAttachment != null && previousAttachment.AttachMethod.IntValue != 1)
                                {
                                    personAttachment.Request = previousAttachment.Request;
                                    previousNotice = new AttachmentData(Convert.ToString(previousAttachment.Request.Id));
                                    previousNotice.MoCode = attachment.MoCode;
                                    previousNotice.MessageId = Guid.NewGuid().ToString();
                                    previousNotice.AttachDate = attachment.AttachDate;
                                    previousNotice.AttachMethod = 1;
                                    previousNotice.AttachType = previousAttachment.AttachType.IntValue;
                                    previousNotice.ParentId = Convert.ToString(previousAttachment.Request.Id);
                                    previousNotice.Profile = previousAttachment.Profile.IntValue;
                                    previousNotice.BirthDate = attachment.BirthDate;
                                    previousNotice.Surname = attachment.Surname;
                                    previousNotice.Name = attachment.Name;
                                    previousNotice.Sex = attachment.Sex;
                                    if (attachment.Patronymic != null)
                                        previousNotice.Patronymic = attachment.Patronymic;
                                    // Optional stored values are copied only when they are not
                                    // null, so absent fields stay at their defaults in the notice.
                                    if (!previousAttachment.DepartmentCode.IsNull)
                                        previousNotice.DepartmentCode = Convert.ToString(previousAttachment.DepartmentCode);
                                    if (!previousAttachment.ApplicationDate.IsNull)
                                        previousNotice.ApplicationDate = previousAttachment.ApplicationDate.DateValue;
                                    if (!previousAttachment.DoctorSnils.IsNull)
                                        previousNotice.DoctorSnils = Convert.ToString(previousAttachment.DoctorSnils);
                                    if (!previousAttachment.Uid.IsNull)
                                        previousNotice.UID = Convert.ToString(previousAttachment.Uid);
                                    // Policy details are copied only when the policies collection
                                    // was actually loaded and a current policy exists; otherwise
                                    // the notice carries no series, number or insurer code.
                                    if (previousAttachment.Insured.LoadState.GetStatus(Insured.PoliciesField).IsLoaded && previousAttachment.Insured.CurrentPolicy != null)
                                    {
                                        InsuredPolicy currentPolicy = previousAttachment.Insured.CurrentPolicy;
                                        if (!currentPolicy.Policy.Series.IsNull)
                                            previousNotice.PolicySeries = Convert.ToString(currentPolicy.Policy.Series);
                                        previousNotice.PolicyNumber = Convert.ToString(currentPolicy.Policy.Number);
                                        previousNotice.InsurerCode = Convert.ToString(currentPolicy.Region.Code);
                                    }
                                    if (!previousAttachment.Insured.Snils.IsNull)
                                        previousNotice.Snils = Convert.ToString(previousAttachment.Insured.Snils);
                                }
                            }

                            LoadOutputInsuredAndCard(personAttachment);

                            // The notice to the previous request goes first in the result, then
                            // the main notice, then the SMO notice. Each gets an outgoing file
                            // serialised from the same object that is returned.
                            if (previousNotice != null)
                            {
                                result.Add((ReportItem)previousNotice);
                                var previousFile = (AttachmentDataFile)dataFile.Collection.AddNew();
                                previousFile.Insured = (Insured)insured.AsReference();
                                previousFile.InsuredPerson = (InsuredPerson)previousAttachment.AsReference();
                                previousFile.Content.Value = Encoding.UTF8.GetBytes(serializer.Serialize(previousNotice));
                                previousFile.FileName.Value = previousFile.BuildFileName();
                                previousFile.Direction.Value = 1;
                                previousFile.Kind.Value = 1;
                                previousFile.MoCode.Value = previousNotice.MoCode;
                            }

                            // Main notice for the requesting organisation; its MessageId is the
                            // UID when one was supplied, else the original message id.
                            var notice = new AttachmentData(attachment.MoCode);
                            notice.AttachMethod = 0;
                            notice.MessageId = serviceTag;
                            result.Add((ReportItem)notice);
                            var noticeFile = (AttachmentDataFile)dataFile.Collection.AddNew();
                            noticeFile.Insured = (Insured)insured.AsReference();
                            noticeFile.InsuredPerson = (InsuredPerson)personAttachment.AsReference();
                            noticeFile.Content.Value = Encoding.UTF8.GetBytes(serializer.Serialize(notice));
                            noticeFile.FileName.Value = noticeFile.BuildFileName();
                            noticeFile.Direction.Value = 1;
                            noticeFile.Kind.Value = 1;

                            // The SMO notice is produced only when the current policy has an SMO
                            // with a non-null OGRN. It reuses the incoming attachment object
                            // itself, so its MessageType and SmoOgrn are overwritten before it is
                            // added and serialised.
                            if (insured.CurrentPolicy != null && insured.CurrentPolicy.Smo != null && !insured.CurrentPolicy.Smo.Ogrn.IsNull)
                            {
                                attachment.SmoOgrn = Convert.ToString(insured.CurrentPolicy.Smo.Ogrn);
                                attachment.NoticeReason = attachment.DetachmentReason;
                                attachment.MessageType = "smo.attach.notice";
                                result.Add((ReportItem)attachment); //кра
                                var smoFile = (AttachmentDataFile)dataFile.Collection.AddNew();
                                smoFile.InsuredPerson = (InsuredPerson)personAttachment.AsReference();
                                smoFile.Content.Value = Encoding.UTF8.GetBytes(serializer.Serialize(attachment));
                                smoFile.FileName.Value = smoFile.BuildFileName();
                                smoFile.Direction.Value = 1;
                                // Kind 2 is used only for this file; the request body file has 0
                                // and the other notice files have 1.
                                smoFile.Kind.Value = 2;
                                smoFile.MoCode.Value = attachment.MoCode;
                                smoFile.DetachmentReason.Value = attachment.DetachmentReason;
                            }
                        }

                        // Runs the saves in a transaction. If it throws, the catch below discards
                        // the notices already collected.
                        process.Run();
                    }
                    finally
                    {
                        // Releases the lock acquired inside SearchInsured whether the branch
                        // succeeded or threw.
                        RecordLock.Release(text);
                    }
                }
                else if (string.Equals(serviceRequestType, "AttachmentsRequest"))
                {
                    AttachmentsRequestData attachmentRequest = new AttachmentsRequestData();
                    (attachmentRequest as IHttpParameters).ImportHttp(httpParameters);
                    string text = $"{attachmentRequest.PolicySeries} {attachmentRequest.PolicyNumber} {attachmentRequest.Surname} {attachmentRequest.Name} {attachmentRequest.Patronymic} {attachmentRequest.BirthDate} {attachmentRequest.Snils}";

                    try
                    {
                        // Searches by policy only when a series is given; otherwise the cascade
                        // starts with the name and birth-date query.
                        Insured insured = SearchInsured(!string.IsNullOrWhiteSpace(attachmentRequest.PolicySeries), attachmentRequest.PolicySeries, attachmentRequest.PolicyNumber, attachmentRequest.Surname, attachmentRequest.Name, attachmentRequest.Patronymic, attachmentRequest.BirthDate, attachmentRequest.Snils, text);

                        // When no person is found the result is empty and no error is returned.
                        if (insured != null)
                        {
                            // Request is prefetched because each item's ParentId is read from
                            // personAttachment.Request.Id.
                            Include(insured, Insured.AttachmentsField, InsuredPerson.RequestField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.BeginDateField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.DepartmentField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.ProfileField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.MedicalOrganizationField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.AttachMethodField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.AttachTypeField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.UnitField);
                            Include(insured, Insured.AttachmentsField, InsuredPerson.DoctorField, DoctorRef.PersonField);
                            insured.Load();

                            // The request object itself becomes the reply, with its payload
                            // replaced by the listed attachments.
                            attachmentRequest.Result = new RequestResult();
                            attachmentRequest.Payload.Attachments = new List<AttachmentData>();
                            foreach (InsuredPerson personAttachment in insured.Attachments)
                            {
                                var item = new AttachmentData();
                                item.Section = personAttachment.Section.Value;
                                item.AttachMethod = personAttachment.AttachMethod.IntValue;
                                item.AttachType = personAttachment.AttachType.IntValue;
                                item.ParentId = Convert.ToString(personAttachment.Request.Id);
                                item.Profile = personAttachment.Profile.IntValue;
                                // Policy series and number come from the request, not from the
                                // stored policy, so every item repeats what the caller sent.
                                item.PolicyNumber = attachmentRequest.PolicyNumber;
                                item.PolicySeries = attachmentRequest.PolicySeries;
                                // Nullable stored values are copied only when present.
                                if (!personAttachment.BeginDate.IsNull)
                                    item.AttachDate = personAttachment.BeginDate.DateValue;
                                if (!personAttachment.DoctorSnils.IsNull)
                                    item.DoctorSnils = Convert.ToString(personAttachment.DoctorSnils);
                                if (!personAttachment.ApplicationDate.IsNull)
                                    item.ApplicationDate = personAttachment.ApplicationDate.DateValue;
                                if (!personAttachment.DepartmentCode.IsNull)
                                    item.DepartmentCode = Convert.ToString(personAttachment.DepartmentCode);
                                attachmentRequest.Payload.Attachments.Add(item);
                            }

                            result.Add((ReportItem)attachmentRequest);
                        }
                    }
                    finally
                    {
                        RecordLock.Release(text);
                    }
                }
                else if (string.Equals(serviceRequestType, "AttachmentCancel"))
                {
                    var cancelData = new CancelAttachmentData();
                    (cancelData as IHttpParameters).ImportHttp(httpParameters);
                    AttachmentData attachment = cancelData.Attachment;

                    string text = $"{attachment.PolicySeries} {attachment.PolicyNumber} {attachment.Surname} {attachment.Name} {attachment.Patronymic} {attachment.BirthDate} {attachment.Snils}";

                    try
                    {
                        // The cancel payload's UID, not the nested attachment's, replaces the
                        // correlation tag.
                        if (!string.IsNullOrWhiteSpace(cancelData.UID))
                            serviceTag = cancelData.UID;

                        Insured insured = SearchInsured(!string.IsNullOrWhiteSpace(attachment.PolicySeries), attachment.PolicySeries, attachment.PolicyNumber, attachment.Surname, attachment.Name, attachment.Patronymic, attachment.BirthDate, attachment.Snils, text);

                        // Throwing here leads to an error response whose cancel flag is set.
                        if (insured == null)
                        {
                            throw new Exception("Отмена регистрационного действия. Не найдено застрахованное лицо");
                        }

                        Include(insured, Insured.AttachmentsField, InsuredPerson.BeginDateField);
                        Include(insured, Insured.AttachmentsField, InsuredPerson.EndDateField);
                        Include(insured, Insured.AttachmentsField, InsuredPerson.MedicalOrganizationField);
                        Include(insured, Insured.AttachmentsField, InsuredPerson.DepartmentField);
                        Include(insured, Insured.AttachmentsField, InsuredPerson.AreaField);
                        Include(insured, Insured.AttachmentsField, InsuredPerson.DoctorField);
                        Include(insured, Insured.AttachmentsField, InsuredPerson.ParamedicField);
                        Include(insured, Insured.AttachmentsField, InsuredPerson.UnitField);
                        Include(insured, Insured.AttachmentsField, InsuredPerson.AttachMethodField);
                        Include(insured, Insured.AttachmentsField, InsuredPerson.AttachTypeField);
                        Include(insured, Insured.AttachmentsField, InsuredPerson.RequestField);
                        Include(insured, Insured.AttachmentsField, InsuredPerson.ProfileField);
                        Include(insured, Insured.PoliciesField, InsuredPolicy.PolicyTypeField, PolicyKind.CodeField);
                        insured.Load();

                        InsuredPerson cancelledAttachment = null;
                        InsuredPerson matchedAttachment = null;
                        // The scan, in BeginDate order, stops at the first attachment that either
                        // has the message's UID (becoming cancelledAttachment) or has the same
                        // profile and a begin date on or before the message's attach date
                        // (becoming matchedAttachment). Whichever comes first ends the loop, so at
                        // most one of the two is set.
                        insured.Attachments.Sort(new ExpertiseCommand(new Condition[] { InsuredPerson.BeginDateField }), new[] { true });
                        foreach (InsuredPerson other in insured.Attachments)
                        {
                            if (string.Equals(Convert.ToString(other.Uid), attachment.UID))
                            {
                                cancelledAttachment = other;
                                break;
                            }

                            if (!Equals(other, cancelledAttachment)
                                && other.Profile.IntValue == attachment.Profile
                                && DateUtils.IsOnOrBefore(other.BeginDate.DateValue, attachment.AttachDate))
                            {
                                matchedAttachment = other;
                                break;
                            }
                        }

                        // Without a detachment reason the cancellation is time-limited and notices
                        // are returned; with one, only the cancel record is saved.
                        if (attachment.DetachmentReason == null)
                        {
                            // When the attachment was found by UID, the limit counts working days
                            // from its registration date to the cancel date. For example, a count
                            // of 3 throws; 2 is accepted.
                            if (cancelledAttachment != null)
                            {
                                if (WorkingDays.Count(HolidayCalendar.Default, cancelledAttachment.RegistrationDate.DateValue, cancelData.CancelDate) > 2)
                                {
                                    throw new Exception("Отменить регистрационное действие невозможно по причине истечения двух рабочих дней");
                                }

                                // A notice to the earlier notice's request is sent only when one
                                // is linked; the cancel data is always echoed back after it.
                                if (cancelledAttachment.NoticeRequest != null)
                                {
                                    CancelAttachmentData notice = CreateCancelNotice(cancelData, cancelledAttachment.NoticeRequest.Id);
                                    result.Add((ReportItem)notice);
                                }

                                SaveCancelInfo(cancelData, cancelledAttachment);
                                result.Add((ReportItem)cancelData);
                            }
                            else
                            {
                                // Without a UID match the limit is counted from the message's
                                // attach date, and the notice goes to the matched attachment's
                                // request.
                                if (WorkingDays.Count(HolidayCalendar.Default, attachment.AttachDate, cancelData.CancelDate) > 2)
                                {
                                    throw new Exception("Отменить регистрационное действие невозможно по причине истечения двух рабочих дней");
                                }

                                CancelAttachmentData notice = CreateCancelNotice(cancelData, matchedAttachment.Request.Id);
                                SaveCancelInfo(cancelData, matchedAttachment);
                                result.Add((ReportItem)notice);
                                result.Add((ReportItem)cancelData);
                            }

                            // Loads the policies only if the earlier load left them unloaded, so
                            // CurrentPolicy below can be read.
                            if (!insured.LoadState.GetStatus(Insured.PoliciesField).IsLoaded)
                            {
                                insured.LoadFields = new MessageList((CompareOperator)Insured.PoliciesField);
                                insured.Reload(false);
                            }

                            // As in the Attachment branch, an SMO notice is added only when the
                            // current policy's SMO has an OGRN.
                            if (insured.CurrentPolicy != null && insured.CurrentPolicy.Smo != null && !insured.CurrentPolicy.Smo.Ogrn.IsNull)
                            {
                                var smoNotice = new CancelAttachmentData(Convert.ToString(insured.CurrentPolicy.Smo.Ogrn));
                                smoNotice.CancelDate = cancelData.CancelDate;
                                smoNotice.CancelReason = cancelData.CancelReason;
                                // The notice shares cancelData's Attachment object, so setting
                                // SmoOgrn here also changes the attachment inside cancelData and
                                // inside any cancel notice built from it.
                                smoNotice.Attachment = cancelData.Attachment;
                                smoNotice.Attachment.SmoOgrn = smoNotice.Id;
                                smoNotice.MessageType = "smo.attach.notice";
                                result.Add((ReportItem)smoNotice);
                            }
                        }
                        else if (cancelledAttachment != null)
                        {
                            // Unlike SaveCancelInfo, this record takes its values from the
                            // incoming message rather than from the stored attachment.
                            var cancelInfo = (CancelAttachmentInfo)EntityFactory.Create("IES.CANCEL_ATTACHMENT_INFO", true);
                            cancelInfo.CancelDate.Value = cancelData.CancelDate;
                            cancelInfo.Reason.Value = cancelData.CancelReason;
                            cancelInfo.Insured = insured;
                            cancelInfo.Request = cancelledAttachment.Request;
                            cancelInfo.Uid.Value = attachment.UID;
                            cancelInfo.BeginDate.Value = attachment.AttachDate;
                            cancelInfo.DepartmentCode.Value = attachment.DepartmentCode;
                            cancelInfo.AttachMethod.Value = attachment.AttachMethod;
                            cancelInfo.DoctorSnils.Value = attachment.DoctorSnils;
                            cancelInfo.Profile.Value = attachment.Profile;
                            cancelInfo.AttachType.Value = attachment.AttachType;
                            if (attachment.ApplicationDate.HasValue)
                                cancelInfo.ApplicationDate.Value = attachment.ApplicationDate.Value;
                            if (attachment.Section.HasValue)
                                cancelInfo.Section.Value = attachment.Section.Value;

                            // Saves the cancel record and an update of the cancelled attachment in
                            // one transaction.
                            RaldaVia.Common.Process process = cancelInfo.ToProcess();
                            process.UseTransaction(true);
                            process.AddStep(cancelledAttachment.ToUpdateStep());
                            process.Run();
                        }
                        else
                        {
                            // The matched attachment is recorded as cancelled without a time
                            // check, and no reply messages are added.
                            SaveCancelInfo(cancelData, matchedAttachment);
                        }
                    }
                    finally
                    {
                        RecordLock.Release(text);
                    }
                }
            }
            catch (Exception ex)
            {
                // Drops any notices built before the failure, so the caller receives only the
                // error response.
                result.Clear();
                // The second argument is true only for AttachmentCancel messages.
                var serviceErrorResponse = new ServiceResponse(8, string.Equals(Convert.ToString(request.MessageType), "AttachmentCancel"));
                serviceErrorResponse.Error = ex.Message;
                // Uses the UID if it was read before the failure, otherwise the original message
                // id.
                serviceErrorResponse.CorrelationId = serviceTag;
                serviceErrorResponse.ReplyTo = Convert.ToString(request.ReplyTo);
                result.Add((ReportItem)serviceErrorResponse);
                Logger.Error(VersionFormatter.Describe(ex));
            }
            finally
            {
                MessageProcessing.SetActive(false);
            }

            #endregion
            return result;
        }

        /// <summary>
        /// Returns the first person found by a cascade of single-row queries, or null. The queries
        /// are built first and lockKey is acquired just before they run, even when nothing is
        /// found, so every caller must release it. The policy-based query runs first, then full
        /// name with birth date on persons, then on policies, and last SNILS; a later query runs
        /// only when the earlier ones returned no rows.
        /// </summary>
        private static Insured SearchInsured(bool searchByPolicy, string policySeries, string policyNumber, string surname, string name, string patronymic, DateTime birthDate, string snils, string lockKey)
        {
            EntityQuery policyQuery = null;
            var filter = new ParameterCollection();
            if (searchByPolicy)
            {
                policyQuery = CreateQuery("IES.INSURED_POLICY");
                // An empty series is left out of the filter, but the number filter is added even
                // when policyNumber is null.
                if (policySeries != null && policySeries != string.Empty)
                {
                    filter.Add(new FilterClause(new ConditionGroup(new Condition[] { InsuredPolicy.PolicyField, Policy.SeriesField }), new ValueCondition(policySeries)));
                }
                filter.Add(new FilterClause(new ConditionGroup(new Condition[] { InsuredPolicy.PolicyField, Policy.NumberField }), new ValueCondition(policyNumber)));
                ((FilterableQuery)policyQuery).Filter = filter;
                policyQuery.SelectField = InsuredPolicy.InsuredIdField;
            }

            EntityQuery nameQuery = CreateQuery("IES.INSURED");
            string fullName = string.Format("{1}{0}{2}{0}{3}", '\u00A0', surname, name, patronymic).Replace('ё', 'е');
            filter = new ParameterCollection();
            filter.Add(new FilterClause(Insured.FullNameField, new ValueCondition(fullName)));
            filter.Add(new FilterClause(Insured.BirthDateField, new ValueCondition(birthDate)));
            ((FilterableQuery)nameQuery).Filter = filter;
            nameQuery.SelectField = Insured.IdField;

            EntityQuery policyNameQuery = CreateQuery("IES.INSURED_POLICY");
            filter = new ParameterCollection();
            filter.Add(new FilterClause(InsuredPolicy.FullNameField, new ValueCondition(fullName)));
            filter.Add(new FilterClause(InsuredPolicy.BirthDateField, new ValueCondition(birthDate)));
            ((FilterableQuery)policyNameQuery).Filter = filter;
            policyNameQuery.SelectField = InsuredPolicy.InsuredIdField;

            EntityQuery snilsQuery = null;
            // SNILS is used only in the form three digits, hyphen, three digits, hyphen, three
            // digits, space, two digits, and only if its digit groups pass SnilsValidator. For
            // example "123-456-789 01" splits on the space and hyphens into four groups that are
            // passed to the validator.
            if (!string.IsNullOrWhiteSpace(snils) && Regex.IsMatch(snils, @"^[0-9]{3}-[0-9]{3}-[0-9]{3} [0-9]{2}$"))
            {
                string[] snilsParts = snils.Split(new[] { ' ', '-' });
                if (SnilsValidator.IsValid(snilsParts[0].ToInt(), snilsParts[1].ToInt(), snilsParts[2].ToInt(), snilsParts[3].ToInt()))
                {
                    snilsQuery = CreateQuery("IES.INSURED");
                    ((FilterableQuery)snilsQuery).Filter = new FilterClause(Insured.SnilsField, new ValueCondition(snils));
                    snilsQuery.SelectField = Insured.IdField;
                }
            }

            RecordLock.Acquire(lockKey);

            QueryResult rows = null;
            // rows stays null when no policy query was built, which IsEmpty treats as no match so
            // the name query runs.
            if (policyQuery != null)
                rows = policyQuery.Execute();
            if (IsEmpty(rows))
                rows = nameQuery.Execute();
            if (IsEmpty(rows))
                rows = policyNameQuery.Execute();
            if (snilsQuery != null && IsEmpty(rows))
                rows = snilsQuery.Execute();

            if (IsEmpty(rows))
                return null;

            // Each query selects only the person id, so the first cell of the first row is the key
            // used to load the person. LoadFields is reset before returning, and callers register
            // prefetch paths and then call Load.
            var insured = (Insured)EntityFactory.Load("IES.INSURED", ((List<object[]>)rows)[0][0]);
            insured.LoadFields = new MessageList();
            return insured;
        }

        /// <summary>
        /// Every query from this helper returns at most one row, so among several matches only the
        /// first one returned is used.
        /// </summary>
        private static EntityQuery CreateQuery(string source)
        {
            var query = new EntityQuery();
            query.SetSource(source);
            ((FilterableQuery)query).MaxRows = 1;
            return query;
        }

        /// <summary>
        /// Null stands for a query that was not run, and is treated the same as one that returned
        /// no rows.
        /// </summary>
        private static bool IsEmpty(QueryResult rows)
        {
            return rows == null || ((List<object[]>)rows).Count == 0;
        }

        /// <summary>
        /// Adds one prefetch path; the conditions are chained, so (Attachments, Doctor, Person)
        /// loads each attachment's doctor together with that doctor's person.
        /// </summary>
        private static void Include(Insured insured, params Condition[] path)
        {
            insured.Prefetch.Add(new ConditionGroup(path));
        }

        /// <summary>
        /// Builds a cancel notice addressed by requestId. The notice shares the caller's Attachment
        /// object, so setting ParentId to the notice's Id also changes cancelData.Attachment.
        /// </summary>
        private static CancelAttachmentData CreateCancelNotice(CancelAttachmentData cancelData, object requestId)
        {
            var notice = new CancelAttachmentData(Convert.ToString(requestId));
            notice.Attachment = cancelData.Attachment;
            notice.Attachment.ParentId = notice.Id;
            notice.CancelDate = cancelData.CancelDate;
            notice.CancelReason = cancelData.CancelReason;
            return notice;
        }

        /// <summary>
        /// Records a cancellation using the stored attachment's own values, with null stored values
        /// kept as null. The record and an update step for the source attachment are written in one
        /// transaction.
        /// </summary>
        private static void SaveCancelInfo(CancelAttachmentData cancelData, InsuredPerson source)
        {
            var cancelInfo = (CancelAttachmentInfo)EntityFactory.Create("IES.CANCEL_ATTACHMENT_INFO", true);
            cancelInfo.CancelDate.Value = cancelData.CancelDate;
            cancelInfo.Reason.Value = cancelData.CancelReason;
            cancelInfo.Insured = source.Insured;
            cancelInfo.Request = source.Request;
            // Each nullable text value is converted only when present, so a null stays null
            // instead of becoming an empty string.
            cancelInfo.Uid.Value = source.Uid.IsNull ? null : Convert.ToString(source.Uid);
            cancelInfo.BeginDate.Value = source.BeginDate.DateValue;
            cancelInfo.DepartmentCode.Value = source.DepartmentCode.IsNull ? null : Convert.ToString(source.DepartmentCode);
            cancelInfo.AttachMethod.Value = source.AttachMethod.IntValue;
            cancelInfo.DoctorSnils.Value = source.DoctorSnils.IsNull ? null : Convert.ToString(source.DoctorSnils);
            cancelInfo.Profile.Value = source.Profile.IntValue;
            cancelInfo.AttachType.Value = source.AttachType.IntValue;
            if (!source.ApplicationDate.IsNull)
                cancelInfo.ApplicationDate.Value = source.ApplicationDate.DateValue;
            if (!source.Section.IsNull)
                cancelInfo.Section.Value = source.Section.Value;

            // The process is created from the cancel record and then given the source attachment's
            // update step, so both are written or neither is.
            RaldaVia.Common.Process process = cancelInfo.ToProcess();
            process.UseTransaction(true);
            process.AddStep(source.ToUpdateStep());
            process.Run();
        }
    }
}
