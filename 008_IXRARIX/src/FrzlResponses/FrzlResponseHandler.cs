/*
 * Turns a reply from the FRZL service, attached to an FRZL_MESSAGE entity, into a batch of entity
 * operations and runs them. GetRoutes registers the process name FRZL_RespProcess for that entity
 * type. Handle accepts only that name and entity, reads the reply from a process parameter, and
 * passes it with a fresh silent, batch, internal process to ParseResponse. ParseResponse marks the
 * message as an error or normal reply, queues an update of the message plus inserts of a parse
 * record and its child rows, and returns true only for a person-data-history reply it read without
 * an exception. Handle executes the queued operations only on that true result, and exceptions are
 * logged rather than rethrown.
 */
using System;
using System.Collections.Generic;

namespace FrzlResponses
{
    /// <summary>
    /// Обработчик RESPONSE-файлов по регистру сведений в ФРЗЛ.
    /// </summary>
    internal sealed class FrzlResponseHandler : ProcessHandlerBase
    {
        /// <summary>
        /// Routes from the base class are kept and one more is appended, pairing the process name
        /// FRZL_RespProcess with the entity IES.FRZL_MESSAGE. Handle compares against the same
        /// literal name, so a rename must be made in both places or routed processes will be
        /// ignored.
        /// </summary>
        public override List<RouteEntry> GetRoutes()
        {
            List<RouteEntry> lisResult = base.GetRoutes();
            lisResult.Add(new RouteEntry("FRZL_RespProcess", "IES.FRZL_MESSAGE"));

            return lisResult;
        }

        /// <summary>
        /// Any other process name, or an entity that is not an FRZL_MESSAGE, is ignored without
        /// logging. Exceptions are caught below and only logged at Error level, so the caller never
        /// sees a failure. This includes the ArgumentNullException that ParseResponse throws for a
        /// missing response parameter.
        /// </summary>
        public override void Handle(RaldaVia.Common.Process inputProcess, RaldaVia.Common.ProcessOutput output)
        {
            try
            {
                if (inputProcess.Name == "FRZL_RespProcess")
                {
                    if (inputProcess.Entity is IXRARIX.Entities.FRZL_MESSAGE)
                    {
                        IXRARIX.Entities.FRZL_MESSAGE message = (IXRARIX.Entities.FRZL_MESSAGE)inputProcess.Entity;
                        // The reply is read untyped. ParseResponse chooses its kind by type
                        // checks, and a null value makes it throw before any operation is queued.
                        object responses = inputProcess.GetParameter("FRZL_RespProcess_response");
                        // This separate process only collects the operations ParseResponse queues.
                        // They run only when Execute is called below, not while the reply is being
                        // read.
                        RaldaVia.Common.Process process = new RaldaVia.Common.Process("BLANK_PROCESS");
                        process.IsSilent = true;
                        process.IsBatch = true;
                        process.IsInternal = true;

                        // A false result covers three cases: reply kinds that are recognized but
                        // not parsed, an unknown kind, and an exception caught inside
                        // ParseResponse. In each case Execute is skipped, so operations queued
                        // before a failure are not executed.
                        if (ParseResponse(responses, message, message.ParseContext, process))
                        {
                            process.Execute();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged here, under the input process name. ParseResponse logs
                // its own failures with the full ex.ToString() instead.
                Logger.Write(string.Concat("FRZL: Ошибка обработки ответов ", ex.Message), inputProcess.Name, RaldaVia.Common.Logging.LogLevel.Error);
            }
        }

        // <summary>
        // Обработка ответа для запросов источника данных.
        // </summary>
        private bool ParseResponse(object response, IXRARIX.Entities.FRZL_MESSAGE message, ParseContext context, RaldaVia.Common.Process process)
        {
            // Both null checks sit outside the try block below. Their exceptions therefore reach
            // Handle's catch and are logged there without a stage label.
            if (message == null)
                throw new ArgumentNullException("message");

            if (response == null)
                throw new ArgumentNullException("response");

            // stage records the step reached, so the log written in the catch block shows where
            // parsing failed. It narrows as each section starts. For example, an exception while
            // reading an attachment logs "dataHistoryResp_pd_attach".
            string stage = "";

            try
            {
                // Only getPersonDataHistoryResponse is parsed into entities. The pattern variable
                // gives typed access to its nested getPersonDataResponse.
                if (response is FRZL.FrzlService.getPersonDataHistoryResponse dataHistoryResp)
                {
                    stage = "dataHistoryResp";

                    // A non-empty errors array selects the error branch. A null or empty array
                    // falls through to the normal branch, even when personData is also null. If
                    // getPersonDataResponse itself is null, this access throws; the catch logs
                    // stage "dataHistoryResp" and the method returns false.
                    if (dataHistoryResp.getPersonDataResponse.errors != null && dataHistoryResp.getPersonDataResponse.errors.Length != 0)
                    {
                        /*** ОШИБКА ***/
                        stage = "dataHistoryResp_errors";

                        // Фиксация типа ответа: ошибка
                        message.RESPONSE_TYPE.Value = 2;

                        // Создание результата-обертки
                        process.AddOperation(EntityOperation.Update(message));

                        // Создание ошибки обработки
                        IXRARIX.Entities.FRZL_RESPONSE_PARSE oneParse = new IXRARIX.Entities.FRZL_RESPONSE_PARSE(true, context);

                        // Связь результата обработки
                        oneParse.MESSAGE = EntityReference.Create<IXRARIX.Entities.FRZL_MESSAGE>(message, null);
                        // In the error branch RESPONSE_TYPE is set to 2 and the message update is
                        // queued. One parse record is then linked to the message and queued before
                        // the error items that point to it through PARSE.
                        process.AddOperation(EntityOperation.Insert(oneParse));

                        // Парсинг ошибок
                        foreach (FRZL.FrzlService.ResponseErrorData errorData in dataHistoryResp.getPersonDataResponse.errors)
                        {
                            // One FRZL_ERROR_ITEM is created per error entry. code is always
                            // copied. description, field and fieldValue are copied only when
                            // non-null, otherwise the entity's field stays unset.
                            IXRARIX.Entities.FRZL_ERROR_ITEM oneError = new IXRARIX.Entities.FRZL_ERROR_ITEM(true, context);

                            // Связь ошибки обработки
                            oneError.PARSE = EntityReference.Create<IXRARIX.Entities.FRZL_RESPONSE_PARSE>(oneParse, null);

                            // Парсинг атрибутов ошибки
                            oneError.CODE.Value = errorData.code;

                            if (errorData.description != null)
                            {
                                oneError.DESCRIPTION.Value = errorData.description;
                            }

                            if (errorData.field != null)
                            {
                                oneError.FIELD.Value = errorData.field;
                            }

                            if (errorData.fieldValue != null)
                            {
                                oneError.FIELD_VALUE.Value = errorData.fieldValue;
                            }

                            // Each error item is queued separately, so an array of three errors
                            // yields three inserts after the single parse record.
                            process.AddOperation(EntityOperation.Insert(oneError));
                        }
                    }
                    else
                    {
                        /*** ШТАТНО ***/
                        stage = "dataHistoryResp_pd";

                        // Фиксация типа ответа: штатный вариант обработки
                        message.RESPONSE_TYPE.Value = 1;

                        // Создание результата-обертки
                        process.AddOperation(EntityOperation.Update(message));

                        // Создание результата обработки
                        IXRARIX.Entities.FRZL_RESPONSE_PARSE_DATAHISTORY one = new IXRARIX.Entities.FRZL_RESPONSE_PARSE_DATAHISTORY(true, context);

                        // Связь результата обработки
                        one.MESSAGE = EntityReference.Create<IXRARIX.Entities.FRZL_MESSAGE>(message, null);
                        // In the normal branch RESPONSE_TYPE is set to 1 and the message update is
                        // queued. One FRZL_RESPONSE_PARSE_DATAHISTORY record is linked to the
                        // message. Every person, attachment, identity document, snils and policy
                        // row below links to this record through PARSE.
                        process.AddOperation(EntityOperation.Insert(one));


                        // Without personData, only the message update and this parse record are
                        // queued. The method still returns true, so Handle executes them.
                        if (dataHistoryResp.getPersonDataResponse.personData != null)
                        {
                            // Все данные персоны
                            FRZL.FrzlService.PersonData personData = dataHistoryResp.getPersonDataResponse.personData;

                            // ПЕРСОНЫ
                            if (personData.person != null &&
                                personData.person.Length != 0)
                            {
                                // Each of the five sections is skipped when its array is null or
                                // empty. Each one sets stage when it begins, so a later failure is
                                // attributed to the last section entered.
                                stage = "dataHistoryResp_pd_person";

                                foreach (FRZL.FrzlService.Person onePerson in personData.person)
                                {
                                    // Создание персоны
                                    IXRARIX.Entities.FRZL_PERSON_DATA person = new IXRARIX.Entities.FRZL_PERSON_DATA(true, context);

                                    // Связь с результатом обработки
                                    person.PARSE = EntityReference.Create<IXRARIX.Entities.FRZL_RESPONSE_PARSE_DATAHISTORY>(one, null);

                                    // Атрибуты персоны
                                    person.SURNAME.Value = onePerson.surname;
                                    // Surname, first name and birth date are copied without
                                    // checks. Optional strings below are copied only when
                                    // non-null.
                                    person.FIRSTNAME.Value = onePerson.firstName;

                                    if (onePerson.patronymic != null) person.PATRONYMIC.Value = onePerson.patronymic;
                                    person.BIRTHDATE.Value = onePerson.birthDate;
                                    // A date whose year is 1900 or earlier is treated as absent
                                    // and leaves the field unset. For example, a deathDate in year
                                    // 1 is skipped and one in 1901 is stored. The same year test
                                    // guards the optional dates throughout the method.
                                    if (onePerson.deathDate.Year > 1900) person.DEATHDATE.Value = onePerson.deathDate;
                                    if (onePerson.birthPlace != null) person.BIRTHPLACE.Value = onePerson.birthPlace;
                                    // sex arrives as text but is stored as a number. "2" stores 2,
                                    // while null or non-integer text such as "M" stores 0, so the
                                    // field is never left unset.
                                    if (onePerson.sex != null && int.TryParse(onePerson.sex, out int sex))
                                    {
                                        person.SEX.Value = sex;
                                    }
                                    else
                                    {
                                        person.SEX.Value = 0;
                                    }

                                    // One insert is queued per person entry, after the parse
                                    // record it references.
                                    process.AddOperation(EntityOperation.Insert(person));
                                }
                            }

                            // ВЛОЖЕНИЯ
                            if (personData.attach != null &&
                                personData.attach.Length != 0)
                            {
                                // Attachment rows follow the same pattern: one FRZL_ATTACH_ITEM
                                // per entry, linked to the data-history parse record.
                                stage = "dataHistoryResp_pd_attach";

                                foreach (FRZL.FrzlService.Attach oneAttach in personData.attach)
                                {
                                    // Создание вложения
                                    IXRARIX.Entities.FRZL_ATTACH_ITEM attach = new IXRARIX.Entities.FRZL_ATTACH_ITEM(true, context);

                                    // Связь с результатом обработки
                                    attach.PARSE = EntityReference.Create<IXRARIX.Entities.FRZL_RESPONSE_PARSE_DATAHISTORY>(one, null);

                                    // Параметры
                                    attach.MO_CODE.Value = oneAttach.moCode;

                                    if (oneAttach.moName != null) attach.MO_NAME.Value = oneAttach.moName;

                                    attach.DEPARTMENT_CODE.Value = oneAttach.departmentCode;
                                    // attachMethod follows the parse-or-zero rule used for sex: an
                                    // integer string is stored, and anything else stores 0.
                                    if (oneAttach.attachMethod != null && int.TryParse(oneAttach.attachMethod, out int attachMethod))
                                    {
                                        attach.ATTACH_METHOD.Value = attachMethod;
                                    }
                                    else
                                    {
                                        attach.ATTACH_METHOD.Value = 0;
                                    }

                                    // attachDate is copied without the year test. detachDate and
                                    // doctorAttachDate below are stored only when their year is
                                    // after 1900.
                                    attach.ATTACH_DATE.Value = oneAttach.attachDate;

                                    if (oneAttach.detachDate.Year > 1900) attach.DETACH_DATE.Value = oneAttach.detachDate;

                                    if (oneAttach.doctorSnils != null) attach.DOCTOR_SNILS.Value = oneAttach.doctorSnils;
                                    // areaType, attachType, territoryCode, status and recordId are
                                    // copied as received, with no null check.
                                    attach.AREA_TYPE.Value = oneAttach.areaType;
                                    if (oneAttach.areaNumber != null) attach.AREA_NUMBER.Value = oneAttach.areaNumber;
                                    if (oneAttach.doctorPosition != null) attach.DOCTOR_POSITION.Value = oneAttach.doctorPosition;
                                    if (oneAttach.doctorName != null) attach.DOCTOR_NAME.Value = oneAttach.doctorName;

                                    if (oneAttach.doctorAttachDate.Year > 1900) attach.DOCTOR_ATTACH_DATE.Value = oneAttach.doctorAttachDate;

                                    attach.ATTACH_TYPE.Value = oneAttach.attachType;
                                    attach.TERRITORY_CODE.Value = oneAttach.territoryCode;

                                    if (oneAttach.comment != null) attach.COMMENT.Value = oneAttach.comment;
                                    attach.STATUS.Value = oneAttach.status;
                                    attach.RECORD_ID.Value = oneAttach.recordId;

                                    process.AddOperation(EntityOperation.Insert(attach));
                                }
                            }

                            // ДУДЛ
                            if (personData.docIdent != null &&
                                personData.docIdent.Length != 0)
                            {
                                // Identity documents from docIdent each become one FRZL_DUDL_ITEM
                                // linked to the same parse record.
                                stage = "dataHistoryResp_pd_dudl";

                                foreach (FRZL.FrzlService.PersonDocIdent1 oneDudl in personData.docIdent)
                                {
                                    // Создание документа
                                    IXRARIX.Entities.FRZL_DUDL_ITEM dudl = new IXRARIX.Entities.FRZL_DUDL_ITEM(true, context);

                                    // Связь с результатом обработки
                                    dudl.PARSE = EntityReference.Create<IXRARIX.Entities.FRZL_RESPONSE_PARSE_DATAHISTORY>(one, null);

                                    // Параметры
                                    if (oneDudl.series != null) dudl.SERIES.Value = oneDudl.series;
                                    dudl.NUMBER.Value = oneDudl.number;

                                    // issueDate is copied as received. expireDate and birthDate
                                    // below go through the year test, unlike the person section,
                                    // which stores birthDate unconditionally.
                                    dudl.ISSUE_DATE.Value = oneDudl.issueDate;

                                    if (oneDudl.expireDate.Year > 1900) dudl.EXPIRE_DATE.Value = oneDudl.expireDate;

                                    dudl.ISSUER.Value = oneDudl.issuer;
                                    if (oneDudl.issuerCode != null) dudl.ISSUER_CODE.Value = oneDudl.issuerCode;
                                    if (oneDudl.surname != null) dudl.SURNAME.Value = oneDudl.surname;
                                    if (oneDudl.firstName != null) dudl.FIRSTNAME.Value = oneDudl.firstName;

                                    dudl.DOC_TYPE.Value = oneDudl.docType;

                                    if (oneDudl.patronymic != null) dudl.PATRONYMIC.Value = oneDudl.patronymic;
                                    if (oneDudl.birthPlace != null) dudl.BIRTHPLACE.Value = oneDudl.birthPlace;
                                    if (oneDudl.citizenship != null) dudl.CITIZENSHIP.Value = oneDudl.citizenship;

                                    if (oneDudl.birthDate.Year > 1900) dudl.BIRTHDATE.Value = oneDudl.birthDate;

                                    if (oneDudl.countryCode != null) dudl.COUNTRY_CODE.Value = oneDudl.countryCode;

                                    // The same sex rule applies: a parsable integer is stored, and
                                    // null or other text stores 0.
                                    if (oneDudl.sex != null && int.TryParse(oneDudl.sex, out int sex))
                                    {
                                        dudl.SEX.Value = sex;
                                    }
                                    else
                                    {
                                        dudl.SEX.Value = 0;
                                    }

                                    if (oneDudl.regionCode != null) dudl.REGION_CODE.Value = oneDudl.regionCode;
                                    dudl.DOC_STATUS.Value = oneDudl.docStatus;
                                    if (oneDudl.statusReason != null) dudl.STATUS_REASON.Value = oneDudl.statusReason;

                                    if (oneDudl.comment != null) dudl.COMMENT.Value = oneDudl.comment;
                                    dudl.STATUS.Value = oneDudl.status;
                                    dudl.RECORD_ID.Value = oneDudl.recordId;
                                    // One insert is queued per identity document.
                                    process.AddOperation(EntityOperation.Insert(dudl));
                                }
                            }

                            // СНИЛС
                            if (personData.snils != null &&
                                personData.snils.Length != 0)
                            {
                                // Each snils entry becomes one FRZL_SNILS_ITEM. snils, status and
                                // recordId are copied directly, and comment only when non-null.
                                stage = "dataHistoryResp_pd_snils";

                                foreach (FRZL.FrzlService.SnilsData oneSnils in personData.snils)
                                {
                                    // Создание документа
                                    IXRARIX.Entities.FRZL_SNILS_ITEM document = new IXRARIX.Entities.FRZL_SNILS_ITEM(true, context);

                                    // Связь с результатом обработки
                                    document.PARSE = EntityReference.Create<IXRARIX.Entities.FRZL_RESPONSE_PARSE_DATAHISTORY>(one, null);

                                    // Параметры
                                    document.SNILS.Value = oneSnils.snils;

                                    if (oneSnils.comment != null) document.COMMENT.Value = oneSnils.comment;
                                    document.STATUS.Value = oneSnils.status;
                                    document.RECORD_ID.Value = oneSnils.recordId;
                                    process.AddOperation(EntityOperation.Insert(document));
                                }
                            }

                            // ПОЛИСЫ
                            if (personData.omsPolicy != null &&
                                personData.omsPolicy.Length != 0)
                            {
                                // Policy entries each become one FRZL_POLICY_ITEM, the widest of
                                // the child rows.
                                stage = "dataHistoryResp_pd_policy";

                                foreach (FRZL.FrzlService.OmsPolicy onePolicy in personData.omsPolicy)
                                {
                                    // Создание документа
                                    IXRARIX.Entities.FRZL_POLICY_ITEM policy = new IXRARIX.Entities.FRZL_POLICY_ITEM(true, context);

                                    // Связь с результатом обработки
                                    policy.PARSE = EntityReference.Create<IXRARIX.Entities.FRZL_RESPONSE_PARSE_DATAHISTORY>(one, null);

                                    // Параметры
                                    if (onePolicy.policySer != null) policy.POLICY_SER.Value = onePolicy.policySer;
                                    if (onePolicy.policyNum != null) policy.POLICY_NUM.Value = onePolicy.policyNum;
                                    if (onePolicy.enp != null) policy.ENP.Value = onePolicy.enp;

                                    // policyType and dateBegin are copied as received. The six
                                    // dates that follow are stored only when their year is after
                                    // 1900.
                                    policy.POLICY_TYPE.Value = onePolicy.policyType;

                                    policy.DATE_BEGIN.Value = onePolicy.dateBegin;
                                    if (onePolicy.dateEnd.Year > 1900) policy.DATE_END.Value = onePolicy.dateEnd;
                                    if (onePolicy.dateStop.Year > 1900) policy.DATE_STOP.Value = onePolicy.dateStop;
                                    if (onePolicy.dateIssue.Year > 1900) policy.DATE_ISSUE.Value = onePolicy.dateIssue;
                                    if (onePolicy.dateReceive.Year > 1900) policy.DATE_RECEIVE.Value = onePolicy.dateReceive;
                                    if (onePolicy.dateChange.Year > 1900) policy.DATE_CHANGE.Value = onePolicy.dateChange;

                                    policy.SMO_CODE.Value = onePolicy.smoCode;
                                    policy.SMO_OGRN.Value = onePolicy.smoOgrn;
                                    policy.OKATO.Value = onePolicy.okato;

                                    // forAll uses the parse-or-zero rule: "1" stores 1, and null
                                    // or non-numeric text stores 0.
                                    if (onePolicy.forAll != null && int.TryParse(onePolicy.forAll, out int forAll))
                                    {
                                        policy.FOR_ALL.Value = forAll;
                                    }
                                    else
                                    {
                                        policy.FOR_ALL.Value = 0;
                                    }

                                    if (onePolicy.smoName != null) policy.SMO_NAME.Value = onePolicy.smoName;
                                    policy.POLICY_FORM.Value = onePolicy.policyForm;
                                    if (onePolicy.blankNum != null) policy.BLANK_NUM.Value = onePolicy.blankNum;
                                    policy.ISSUE_METHOD.Value = onePolicy.issueMethod;
                                    if (onePolicy.issuePoint != null) policy.ISSUE_POINT.Value = onePolicy.issuePoint;
                                    policy.STOP_REASON.Value = onePolicy.stopReason;
                                    // datePrint, dateSend, dateDelivery and dateApplication below
                                    // follow the same year test as the earlier policy dates.
                                    if (onePolicy.datePrint.Year > 1900) policy.DATE_PRINT.Value = onePolicy.datePrint;
                                    if (onePolicy.printNum != null) policy.PRINT_NUM.Value = onePolicy.printNum;
                                    if (onePolicy.dateSend.Year > 1900) policy.DATE_SEND.Value = onePolicy.dateSend;
                                    if (onePolicy.dateDelivery.Year > 1900) policy.DATE_DELIVERY.Value = onePolicy.dateDelivery;
                                    if (onePolicy.applicationId != null) policy.APPLICATION_ID.Value = onePolicy.applicationId;
                                    if (onePolicy.applicationType != null) policy.APPLICATION_TYPE.Value = onePolicy.applicationType;
                                    if (onePolicy.representative != null) policy.REPRESENTATIVE.Value = onePolicy.representative;
                                    if (onePolicy.representativeDoc != null) policy.REPRESENTATIVE_DOC.Value = onePolicy.representativeDoc;
                                    if (onePolicy.contact != null) policy.CONTACT.Value = onePolicy.contact;
                                    if (onePolicy.dateApplication.Year > 1900) policy.DATE_APPLICATION.Value = onePolicy.dateApplication;
                                    if (onePolicy.note != null) policy.NOTE.Value = onePolicy.note;

                                    if (onePolicy.comment != null) policy.COMMENT.Value = onePolicy.comment;

                                    policy.STATUS.Value = onePolicy.status;

                                    policy.RECORD_ID.Value = onePolicy.recordId;

                                    // One insert is queued per policy, after all its fields are
                                    // set.
                                    process.AddOperation(EntityOperation.Insert(policy));
                                }
                            }
                        }
                    }

                    // True is returned for both the error branch and the normal branch, so Handle
                    // executes the queue and an error reply is stored as well.
                    return true;
                }

                // personData replies are recognized but not parsed. Returning false means Handle
                // executes nothing and logs nothing for them.
                if (response is FRZL.FrzlService.getPersonDataResponse1)
                {
                    stage = "personDataResp";

                    return false;
                }

                // Insurance status replies are handled the same way: recognized, not parsed, and
                // nothing executed.
                if (response is FRZL.FrzlService.getInsuranceStatusResponse1)
                {
                    stage = "insurStatusResp";

                    return false;
                }
            }
            catch (System.Exception ex)
            {
                // The log entry carries the stage reached, the full exception text and a fixed
                // source label. Control then falls to the final return false, so operations queued
                // before the failure are not executed.
                Logger.Write(string.Concat("Ошибка парсинга на стадии ", stage, ": ", ex.ToString()), "FRZL_RESPONSE_PARSE", RaldaVia.Common.Logging.LogLevel.Error);
            }

            // Reached for an unrecognized reply type or after a caught exception.
            return false;
        }
    }
}
