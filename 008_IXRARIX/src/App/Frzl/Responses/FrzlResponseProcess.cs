/*
 * Turns a reply from the FRZL service into engine entities and runs them in a new process. The
 * handler registers a process named FRZL_RespProcess. When that process reports a response and its
 * last message is an FRZL_MESSAGE, HandleResponse reads the reply from a process field, builds a
 * fresh BLANK_PROCESS, and hands both to ParseResponseXml. That method adds the originating
 * message, one parse record linked to it, and child items linked to that record, and returns true
 * only for a person data history reply; the new process runs only then. Parse failures are logged
 * with the stage reached, while failures outside parsing are logged by HandleResponse.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common.Config;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using IXRARIX.Entities;
using RaldaVia.Crypto;
using RaldaVia.Tools;
using System.Data.SqlTypes;
using IES.Engine;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using static RaldaVia.Expressions.ExpressionConstants;
using FRZL.FrzlService;

using IXRARIX.Entities.Extensions;


namespace App.Frzl.Responses
{
    /// <summary>
    /// Процесс обработки ответов сервиса ФРЗЛ
    /// </summary>
    internal sealed class FrzlResponseProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Описание собственных событий
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcessDescriptors()
        {
            // Starts from the base class list so inherited descriptors stay registered, then
            // appends this handler's own entry.
            var res = base.GetProcessDescriptors();
            // Pairs the process name FRZL_RespProcess with the message type IES.FRZL_MESSAGE.
            // HandleResponse filters on this same name, so renaming one without the other makes
            // the handler skip every response.
            res.Add(new ProcessModel.ProcessDescriptor("FRZL_RespProcess", "IES.FRZL_MESSAGE"));
            return res;
        }

        /// <summary>
        /// Обработка полученного ответа сервиса
        /// </summary>
        public override void HandleResponse(Process sender, ProcessOutput ret)
        {
            // Any exception from reading the field, building the process, parsing or running it
            // ends here and is logged rather than passed to the caller.
            try
            {
                // Both conditions must hold: the sender must be this handler's process and its
                // last message must be an FRZL_MESSAGE, otherwise the call does nothing. The
                // pattern binds lastMsg, which becomes the message that every parsed entity
                // ultimately points back to.
                if (sender.Name == "FRZL_RespProcess" && (sender.GetLastMessage() is FRZL_MESSAGE lastMsg))   
                {
                    // The reply is read as an untyped object from the field
                    // FRZL_RespProcess_response, and ParseResponseXml decides what to do from its
                    // runtime type. If the field is null, ParseResponseXml throws
                    // ArgumentNullException, and the catch below logs it.
                    var response = sender.GetFieldValue("FRZL_RespProcess_response");
                    // A separate process named BLANK_PROCESS collects the reply entities. It is
                    // created for every qualifying response, even when parsing later returns false
                    // and it is never run.
                    var procTest = new Process("BLANK_PROCESS");
                    // Cached message entities, stored state history and stored process outputs are
                    // switched on before any entity is added, so these settings are in place for
                    // everything ParseResponseXml attaches.
                    procTest.SetMessageEntityCached(true);
                    procTest.SetStoreStateHistory(true);
                    procTest.SetStoreProcOutputs(true);
                    // The new process runs only when parsing returns true, which happens only for
                    // a person data history reply parsed without an exception. A false result
                    // leaves it unrun, and nothing further is logged here.
                    if (ParseResponseXml(response, lastMsg, procTest)) processor.RunProcess(procTest);
                }
            }
            catch (Exception e)
            {
                // Errors from ParseResponseXml's argument checks surface here, because those
                // checks run outside its own try block.
                ServerLogger.instance().Error("FRZL: Ошибка обработки ответов " + e.Detranslate(), sender.Name);
            }
        }

        /// <summary>
        /// Распарсить ответы от сервиса
        /// </summary>
        /// <param name="response">Ответ сервиса</param>
        /// <param name="message">Сообщение, на которое получен ответ</param>
        /// <param name="procTest">Процесс, в который добавляются сущности</param>
        bool ParseResponseXml(object response, FRZL_MESSAGE message, Process procTest)
        {
            // These argument checks sit outside the try block below, so a null message or response
            // throws to the caller instead of returning false.
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            if (response == null)
                throw new ArgumentNullException(nameof(response));

            // tag names the stage reached and is updated as parsing moves into each section. The
            // log line in the catch can therefore say where a failure happened: an exception while
            // filling an attachment item, for example, logs stage dataHistoryResp_pd_attach.
            var tag = "";
            try
            {
                // Only this reply type produces entities. The two other recognized types below
                // only set tag and fall through to return false, as does any unrecognized type.
                if (response is getPersonDataHistoryResponse ph)
                {
                    tag = "dataHistoryResp";

                    // The error branch is taken when getPersonDataResponse exists and carries at
                    // least one error entry; any person data in the same reply is then ignored. A
                    // null getPersonDataResponse, or a null or empty error array, leads to the
                    // person data branch.
                    if (ph.getPersonDataResponse?.ResponseErrorData != null && ph.getPersonDataResponse.ResponseErrorData.Length != 0)
                    {
                        tag = "dataHistoryResp_errors";
                        // RESPONSE_BODY_TYPE records which branch ran: 2 for an error reply here,
                        // 1 for a person data reply below. The message is modified in place and
                        // then added to the new process.
                        message.RESPONSE_BODY_TYPE = 2;
                        procTest.AddReplyEntity(message);

                        // One parse record per reply links the message to its items. Each error
                        // item below references this record rather than the message directly.
                        Entity rsp = new FRZL_RESPONSE_PARSE();
                        rsp.CheckedSetReference(FRZL_RESPONSE_PARSE.__MESSAGE, message);
                        procTest.AddReplyEntity(rsp);

                        // Each error entry becomes its own FRZL_ERROR_ITEM, so a reply with three
                        // errors adds three items after the parse record.
                        foreach (var responseErrorData in ph.getPersonDataResponse.ResponseErrorData)
                        {
                            Entity rspErr = new FRZL_ERROR_ITEM();
                            rspErr.CheckedSetReference(FRZL_ERROR_ITEM.__RESPONSE_PARSE, rsp);
                            // The error code is always written. The other three fields are written
                            // only when non-null, so a missing value leaves that attribute unset
                            // instead of setting it to null.
                            rspErr.CheckedSetAttribute(FRZL_ERROR_ITEM.ERROR_CODE, responseErrorData.errorCode);
                            
                            if (responseErrorData.errorDateTimeUtc != null)
                                rspErr.CheckedSetAttribute(FRZL_ERROR_ITEM.ERROR_DATE, responseErrorData.errorDateTimeUtc);
                            if (responseErrorData.errorMessage != null)
                                rspErr.CheckedSetAttribute(FRZL_ERROR_ITEM.ERROR_MESSAGE, responseErrorData.errorMessage);
                            if (responseErrorData.restRequestId != null)
                                rspErr.CheckedSetAttribute(FRZL_ERROR_ITEM.RESTREQUEST_ID, responseErrorData.restRequestId);

                            procTest.AddReplyEntity(rspErr);
                        }
                    }
                    else
                    {
                        // Also reached when getPersonDataResponse is null, so a reply with no
                        // payload at all is still stored as body type 1 with an empty parse
                        // record.
                        tag = "dataHistoryResp_pd";
                        message.RESPONSE_BODY_TYPE = 1;
                        procTest.AddReplyEntity(message);

                        // The history parse record is created before the sections so that every
                        // item can reference it. If PersonData is null, nothing else is added and
                        // the method still returns true.
                        Entity rsp = new FRZL_RESPONSE_PARSE_DATAHISTORY();
                        rsp.CheckedSetReference(FRZL_RESPONSE_PARSE.__MESSAGE, message);
                        procTest.AddReplyEntity(rsp);

                        // Each section below covers one kind of data: persons, attachments,
                        // identity documents, SNILS entries and policies. The sections are
                        // independent: a null or empty array is skipped, and items from all
                        // present sections share the same parse record.
                        if (ph.getPersonDataResponse?.PersonData != null)
                        {
                            var pd = ph.getPersonDataResponse.PersonData;
                            // persons
                            if (pd.Person != null && pd.Person.Length != 0)
                            {
                                tag = "dataHistoryResp_pd_person";
                                foreach (var person in pd.Person)
                                {
                                    Entity entity = new FRZL_PERSON_DATA();
                                    entity.CheckedSetReference(FRZL_PERSON_DATA.__RESPONSE_PARSE_DATAHISTORY, rsp);
                                    // Last and first names are written unconditionally, while the
                                    // middle name, citizenship and dates are written only when
                                    // present.
                                    entity.CheckedSetAttribute(FRZL_PERSON_DATA.PERSON_SECOND_NAME, person.LastName);
                                    entity.CheckedSetAttribute(FRZL_PERSON_DATA.PERSON_FIRST_NAME, person.FirstName);
                                    if (person.MiddleName != null)
                                    {
                                        entity.CheckedSetAttribute(FRZL_PERSON_DATA.PERSON_MIDDLE_NAME, person.MiddleName);
                                    }
                                    // Birth dates need a year after 1800, while most other dates
                                    // here need a year after 1900. An unset value such as a
                                    // default DateTime (year 1) is therefore left out instead of
                                    // stored. A birth year of 1850 is kept; a death year of 1850
                                    // is not.
                                    if (person.birthDttm.Year > 1800)
                                        entity.SetAttribute(FRZL_PERSON_DATA.BIRTH_DATE, person.birthDttm);
                                    if (person.deathDttm.Year > 1900)
                                        entity.SetAttribute(FRZL_PERSON_DATA.DEATH_DATE, person.deathDttm);

                                    if (person.citizenship != null)
                                    {
                                        entity.CheckedSetAttribute(FRZL_PERSON_DATA.CITIZENSHIP, person.citizenship);
                                    }
                                    // The birth place code is stored as an integer: "45" becomes
                                    // 45, while a null, empty or non-numeric code such as "45A"
                                    // stores 0. This attribute is therefore always present.
                                    if (person.birthPlaceCode != null && Int32.TryParse(person.birthPlaceCode, out int birthPlaceCode))
                                        entity.CheckedSetAttribute(FRZL_PERSON_DATA.BIRTH_PLACE_CODE, birthPlaceCode);
                                    else
                                        entity.CheckedSetAttribute(FRZL_PERSON_DATA.BIRTH_PLACE_CODE, 0);
                                    procTest.AddReplyEntity(entity);
                                }
                            }
                            // attach
                            if (pd.Attach != null && pd.Attach.Length != 0)
                            {
                                tag = "dataHistoryResp_pd_attach";
                                // Each attachment record becomes one FRZL_ATTACH_ITEM. Its start
                                // date, territory code, update value, selection flag, both
                                // reasons, and begin and end dates are always written. The rest
                                // are written only when non-null or, for dates, dated after 1900.
                                foreach (Attach attach in pd.Attach)
                                {
                                    Entity entity = new FRZL_ATTACH_ITEM();
                                    entity.CheckedSetReference(FRZL_ATTACH_ITEM.__RESPONSE_PARSE_DATAHISTORY, rsp);
                                    entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.FROM_DATE, attach.AttachDtFrom);
                                    if (attach.AttachDtTo != null)
                                    {
                                        entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.TO_DATE, attach.AttachDtTo);
                                    }
                                    entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.TERRITORY_CODE, attach.TerritoryCode);
                                    entity.SetAttribute(FRZL_ATTACH_ITEM.UPDATED, attach.Updated);

                                    // ActualFrom and ActualTo values with a year of 1900 or
                                    // earlier are omitted rather than stored.
                                    if (attach.ActualFrom.Year > 1900)
                                        entity.SetAttribute(FRZL_ATTACH_ITEM.ACTUAL_FROM, attach.ActualFrom);
                                    if (attach.TerritoryPersonType != null)
                                    {
                                        entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.TERRITORY_PERSON_TYPE, attach.TerritoryPersonType);
                                    }
                                    entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.TERRITORY_SELECTED, attach.TerritorySelected);
                                    if (attach.TerritoryPersonGroup1 != null)
                                    {
                                        entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.TERRITORY_PERSON_GROUP, attach.TerritoryPersonGroup1);
                                    }
                                    if (attach.TerritoryOkato != null)
                                        entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.TERRITORY_OKATO, attach.TerritoryOkato);

                                    if (attach.ActualTo.Year > 1900)
                                        entity.SetAttribute(FRZL_ATTACH_ITEM.ACTUAL_TO, attach.ActualTo);
                                    entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.FROM_DATE_REASON, attach.AttachReasonFrom);
                                    entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.TO_DATE_REASON, attach.AttachReasonTo);
                                    if (attach.TerritoryDivision != null)
                                        entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.TERRITORY_DIVISION, attach.TerritoryDivision);

                                    if (attach.Source != null)
                                        entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.SOURCE, attach.Source);
                                    entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.DATE_BEGIN, attach.DateBegin);
                                    entity.CheckedSetAttribute(FRZL_ATTACH_ITEM.DATE_END, attach.DateEnd);

                                    procTest.AddReplyEntity(entity);
                                }
                            }
                            // DUDL
                            if (pd.PersonDocIdent != null && pd.PersonDocIdent.Length != 0)
                            {
                                tag = "dataHistoryResp_pd_dudl";
                                // Each identity document record becomes one FRZL_DUDL_ITEM linked
                                // to the same history parse record.
                                foreach (PersonDocIdent1 pdi in pd.PersonDocIdent)
                                {
                                    Entity entity = new FRZL_DUDL_ITEM();
                                    entity.CheckedSetReference(FRZL_DUDL_ITEM.__RESPONSE_PARSE_DATAHISTORY, rsp);

                                    if (pdi.IdentDocTypeCode != null)
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.ID_DOC_TYPE_CODE, pdi.IdentDocTypeCode);

                                    entity.CheckedSetAttribute(FRZL_DUDL_ITEM.DOC_KIND, pdi.DocKind);

                                    // Unlike most dates, TERMINATION_DATE is always set. A stop
                                    // date with a year before 1900 is replaced by
                                    // SqlDateTime.MinValue, the smallest value SQL Server's
                                    // datetime accepts. A year of exactly 1900 is kept here,
                                    // whereas the other date checks drop it.
                                    if (pdi.DocStopDt.Year < 1900)
                                        entity.SetAttribute(FRZL_DUDL_ITEM.TERMINATION_DATE, SqlDateTime.MinValue.Value);
                                    else
                                        entity.SetAttribute(FRZL_DUDL_ITEM.TERMINATION_DATE, pdi.DocStopDt);

                                    entity.CheckedSetAttribute(FRZL_DUDL_ITEM.ISSUER_CODE, pdi.DocIssuerCode);

                                    if (pdi.DocNumber != null)
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.ID_DOC_NUMBER, pdi.DocNumber);

                                    if (pdi.DocSeria != null)
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.ID_DOC_SERIA, pdi.DocSeria);

                                    if (pdi.DocIssuer != null)
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.ID_DOC_ISSURE, pdi.DocIssuer);

                                    // DocUpdated is stored as ACTUAL_FROM with no year check, so
                                    // an unset value is written as it is.
                                    entity.SetAttribute(FRZL_DUDL_ITEM.ACTUAL_FROM, pdi.DocUpdated);

                                    if (pdi.DocSource != null)
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.SOURCE, pdi.DocSource);
                                    
                                    if (pdi.DocGiveDt.Year > 1900)
                                        entity.SetAttribute(FRZL_DUDL_ITEM.GIVEN_DATE, pdi.DocGiveDt);

                                    // Same integer rule as the birth place code: "1" stores 1,
                                    // while null or non-numeric text stores 0, so DUDL_STATUS is
                                    // always present.
                                    if (pdi.DocRepealed != null && Int32.TryParse(pdi.DocRepealed, out int docRepealed))
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.DUDL_STATUS, docRepealed);
                                    else
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.DUDL_STATUS, 0);

                                    if (pdi.IdentDocTypeText != null)
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.ID_DOC_TYPE_TEXT, pdi.IdentDocTypeText);

                                    if (pdi.LastName != null)
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.SECOND_NAME, pdi.LastName);

                                    if (pdi.PersonDocIdentCode != null)
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.PERSON_DOC_IDENT_CODE, pdi.PersonDocIdentCode);

                                    if (pdi.MiddleName != null)
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.MIDDLE_NAME, pdi.MiddleName);

                                    if (pdi.FirstName != null)
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.FIRST_NAME, pdi.FirstName);

                                    if (pdi.BirthDate.Year > 1900)
                                        entity.SetAttribute(FRZL_DUDL_ITEM.BIRTH_DATE, pdi.BirthDate);

                                    if (pdi.Gender != null)
                                        entity.CheckedSetAttribute(FRZL_DUDL_ITEM.GENDER, pdi.Gender);

                                    // The document id and the begin and end dates are written
                                    // unconditionally, like the document kind and issuer code
                                    // above.
                                    entity.CheckedSetAttribute(FRZL_DUDL_ITEM.DOC_ID, pdi.DocId);

                                    entity.CheckedSetAttribute(FRZL_DUDL_ITEM.DATE_BEGIN, pdi.DateBegin);
                                    entity.CheckedSetAttribute(FRZL_DUDL_ITEM.DATE_END, pdi.DateEnd);

                                    procTest.AddReplyEntity(entity);
                                }
                            }
                            //snils
                            if (pd.SnilsData != null && pd.SnilsData.Length != 0)
                            {
                                tag = "dataHistoryResp_pd_snils";
                                // Each SNILS record becomes one FRZL_SNILS_ITEM. Only its source
                                // is optional; the code and the begin and end dates are always
                                // written.
                                foreach (SnilsData snils in pd.SnilsData)
                                {
                                    Entity entity = new FRZL_SNILS_ITEM();
                                    entity.CheckedSetReference(FRZL_SNILS_ITEM.__RESPONSE_PARSE_DATAHISTORY, rsp);
                                    entity.CheckedSetAttribute(FRZL_SNILS_ITEM.SNILS_CODE, snils.SNILSCode);
                                    if (snils.Source != null)
                                        entity.CheckedSetAttribute(FRZL_SNILS_ITEM.SOURCE, snils.Source);
                                    entity.CheckedSetAttribute(FRZL_SNILS_ITEM.DATE_BEGIN, snils.DateBegin);
                                    entity.CheckedSetAttribute(FRZL_SNILS_ITEM.DATE_END, snils.DateEnd);

                                    procTest.AddReplyEntity(entity);
                                }
                            }
                            //policy
                            if (pd.OmsPolicy != null && pd.OmsPolicy.Length != 0)
                            {
                                tag = "dataHistoryResp_pd_policy";
                                // Each policy record becomes one FRZL_POLICY_ITEM. This is the
                                // largest section, and it follows the same rules: strings are
                                // written only when non-null, and dates only when their year is
                                // after 1900.
                                foreach (OmsPolicy omsPolicy in pd.OmsPolicy)
                                {
                                    Entity entity = new FRZL_POLICY_ITEM();
                                    entity.CheckedSetReference(FRZL_POLICY_ITEM.__RESPONSE_PARSE_DATAHISTORY, rsp);

                                    if (omsPolicy.Serial != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.PIN_SERIAL, omsPolicy.Serial);
                                    if (omsPolicy.Number != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.PIN_NUMBER, omsPolicy.Number);
                                    if (omsPolicy.PolicyCode != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.POLICY_CODE, omsPolicy.PolicyCode);
                                    entity.CheckedSetAttribute(FRZL_POLICY_ITEM.POLICY_KIND_CODE, omsPolicy.PolicyKindCode);
                                    // UPDATED is always set. For a year of 1900 or earlier it
                                    // falls back to SqlDateTime.MinValue, the same pattern as the
                                    // document termination date.
                                    if (omsPolicy.Updated.Year > 1900)
                                        entity.SetAttribute(FRZL_POLICY_ITEM.UPDATED, omsPolicy.Updated);
                                    else
                                    {
                                        entity.SetAttribute(FRZL_POLICY_ITEM.UPDATED, SqlDateTime.MinValue.Value);
                                    }

                                    if (omsPolicy.DateStartAction.Year > 1900)
                                        entity.SetAttribute(FRZL_POLICY_ITEM.ACTUAL_FROM, omsPolicy.DateStartAction);
                                    if (omsPolicy.DateStopAction.Year > 1900)
                                        entity.SetAttribute(FRZL_POLICY_ITEM.ACTUAL_TO, omsPolicy.DateStopAction);
                                    if (omsPolicy.AccessEndDate.Year > 1900)
                                        entity.SetAttribute(FRZL_POLICY_ITEM.ACCESS_END_DATE, omsPolicy.AccessEndDate);
                                    if (omsPolicy.DateTimeStop.Year > 1900)
                                        entity.SetAttribute(FRZL_POLICY_ITEM.STATUS, omsPolicy.DateTimeStop);
                                    if (omsPolicy.PINDateUpd.Year > 1900)
                                        entity.SetAttribute(FRZL_POLICY_ITEM.PIN_DATE_UPD, omsPolicy.PINDateUpd);

                                    // The SMO code, OKPO and update code are written without a
                                    // null check, as are the kind, status, restriction and filial
                                    // codes.
                                    entity.CheckedSetAttribute(FRZL_POLICY_ITEM.SMO_CODE, omsPolicy.SMOCode);
                                    entity.CheckedSetAttribute(FRZL_POLICY_ITEM.SMO_OK_PO, omsPolicy.SMOOKPO);
                                    entity.CheckedSetAttribute(FRZL_POLICY_ITEM.SMO_CODE_UPD, omsPolicy.SMOCodeUpd);

                                    // CANCEL_REASON follows the integer rule: a parseable string
                                    // such as "3" stores 3, and anything else stores 0.
                                    if (omsPolicy.CancelReason != null && int.TryParse(omsPolicy.CancelReason, out int cancelReason))
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.CANCEL_REASON, cancelReason);
                                    else
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.CANCEL_REASON, 0);

                                    entity.CheckedSetAttribute(FRZL_POLICY_ITEM.STATUS_CODE, omsPolicy.StatusCode);
                                    if (omsPolicy.SubdivisionNumber != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.SUBDIVISION_NUMBER, omsPolicy.SubdivisionNumber);
                                    entity.CheckedSetAttribute(FRZL_POLICY_ITEM.RESTRICTION_TYPE, omsPolicy.RestrictionType);
                                    
                                    if (omsPolicy.ReplacementReason != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.REPLACEMENT_REASON, omsPolicy.ReplacementReason);
                                    if (omsPolicy.PINStatusCode != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.PIN_STATUS_CODE, omsPolicy.PINStatusCode);
                                    entity.CheckedSetAttribute(FRZL_POLICY_ITEM.FILIAL_CODE, omsPolicy.FillialCode);

                                    if (omsPolicy.IssueDate.Year > 1900)
                                        entity.SetAttribute(FRZL_POLICY_ITEM.ISSUE_DATE, omsPolicy.IssueDate);
                                    if (omsPolicy.SMOName != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.SMO_NAME, omsPolicy.SMOName);
                                    if (omsPolicy.SMODateFrom.Year > 1900)
                                        entity.SetAttribute(FRZL_POLICY_ITEM.SMO_DATE_FROM, omsPolicy.SMODateFrom);
                                    if (omsPolicy.SMODateTo.Year > 1900)
                                        entity.SetAttribute(FRZL_POLICY_ITEM.SMO_DATE_TO, omsPolicy.SMODateTo);
                                    if (omsPolicy.Okato != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.OKATO, omsPolicy.Okato);
                                    if (omsPolicy.IssuePlace != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.ISSUE_PLACE, omsPolicy.IssuePlace);

                                    if (omsPolicy.FirstName != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.FIRST_NAME, omsPolicy.FirstName);
                                    if (omsPolicy.MiddleName != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.MIDDLE_NAME, omsPolicy.MiddleName);
                                    if (omsPolicy.LastName != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.SECOND_NAME, omsPolicy.LastName);
                                    if (omsPolicy.BirthDate.Year > 1900)
                                        entity.SetAttribute(FRZL_POLICY_ITEM.BIRTH_DATE, omsPolicy.BirthDate);
                                    if (omsPolicy.Gender != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.GENDER, omsPolicy.Gender);

                                    if (omsPolicy.Source != null)
                                        entity.CheckedSetAttribute(FRZL_POLICY_ITEM.SOURCE, omsPolicy.Source);
                                    entity.CheckedSetAttribute(FRZL_POLICY_ITEM.DATE_BEGIN, omsPolicy.DateBegin);
                                    entity.CheckedSetAttribute(FRZL_POLICY_ITEM.DATE_END, omsPolicy.DateEnd);
                                    // The item is added only after all of its attributes are set,
                                    // and each loop adds one item per source record.
                                    procTest.AddReplyEntity(entity);
                                }
                            }
                        }
                    }

                    // This is the only path that returns true, and it is reached from both the
                    // error branch and the person data branch.
                    return true;
                }
                else if (response is FRZL.FrzlService.getPersonDataResponse1)
                {
                    // This reply type is recognized, but no entities are built. Execution falls
                    // through to return false, so HandleResponse does not run the process.
                    tag = "personDataResp";
                }
                else if (response is FRZL.FrzlService.getInsuranceStatusResponse1)
                {
                    // As with the person data reply, only the stage is set and the method returns
                    // false.
                    tag = "insurStatusResp";
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, prefixed with the stage held in tag.
                // Returning false means the caller does not run the partly filled process.
                ServerLogger.instance().Error("Ошибка парсинга на стадии " + tag + ": " + ex.Message, "FRZL_RESPONSE_PARSE");
                return false;
            }
            // Reached for the two recognized but unhandled reply types and for any other runtime
            // type.
            return false;
        }
    }
}
