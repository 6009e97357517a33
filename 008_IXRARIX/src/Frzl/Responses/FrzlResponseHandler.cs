/*
 * Turns a response that arrives with an FRZL_MESSAGE into entity records attached to that message,
 * then passes the message to Signer.CheckSignature. GetProcessDescriptors registers the cycle
 * named FRZL_RespProcess, and ProcessResponse acts only on processes with that name, fetching the
 * response object linked under FRZL_RespProcess_response. ValidRequest chooses by the response's
 * runtime type. A person data history response is stored either as a list of error items or as
 * person, attachment, document, SNILS and policy items; the other two recognised types, and any
 * other type, yield false. Only a true result leads to the signature check, and failures at either
 * level are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using FRZL.FrzlService;
using IXRARIX.Entities;
using LogLevel = RaldaVia.Common.Logging.LogLevel;

namespace Frzl.Responses
{
    /// <summary>
    /// Response processor built on ResponseProcessBase with no fields of its own, so each call
    /// works only on the process and message passed in.
    /// </summary>
    internal sealed class FrzlResponseHandler : ResponseProcessBase
    {
        /// <summary>
        /// Extends the base class's cycle list rather than replacing it: the base descriptors come
        /// first and one more entry is appended after them.
        /// </summary>
        public override List<ProcessingCycleInfo> GetProcessDescriptors()
        {
            // определить информацию о циклических вызовах
            List<ProcessingCycleInfo> cycleInfo = base.GetProcessDescriptors();
            // The first argument is the process name that ProcessResponse compares against; if the
            // two strings differ, the check at the top of ProcessResponse no longer matches and
            // responses from this cycle are not handled.
            cycleInfo.Add(new ProcessingCycleInfo("FRZL_RespProcess", "IES.FRZL_MESSAGE"));
            return cycleInfo;
        }

        /// <summary>
        /// Filters the process, parses the linked response through ValidRequest, and checks the
        /// signature only on success; exceptions from the body are caught and logged instead of
        /// being passed to the caller.
        /// </summary>
        public override void ProcessResponse(RaldaVia.Common.Process process, ProcessOutput output)
        {
            try
            {
                // The type pattern both casts and rules out a null Message, so message is non-null
                // inside. A process with another name or message type falls through silently, with
                // nothing logged.
                if (process.Name.Equals("FRZL_RespProcess") && process.Message is FRZL_MESSAGE message)
                {
                    // The linked response may be null or of any type; ValidRequest decides how to
                    // treat it, including throwing for null.
                    object response = process.GetLinkedObject("FRZL_RespProcess_response");
                    // True only when a person data history response was parsed without an
                    // exception, whether in its error form or its data form.
                    if (ValidRequest(response, message))
                    {
                        // Called only after ValidRequest has attached a parse entity to the
                        // message and set its STATUS.
                        Signer.CheckSignature(message);
                    }
                }
            }
            catch (Exception e)
            {
                // Logged under the process name. A null response reaches here as
                // ArgumentNullException, because ValidRequest's null checks sit outside its own
                // try block.
                writeLog("FRZL: Ошибка обработки ответов " + e.WriteExceptionToString(), process.Name, LogLevel.Error);
            }
        }

        /// <summary>
        /// Returns a bool but also changes message: for a history response it attaches a new parse
        /// entity and sets STATUS before returning true. The other two known response types and any
        /// unmatched type return false and leave message unchanged. Exceptions raised during
        /// parsing are logged here and also give false.
        /// </summary>
        private bool ValidRequest(object response, FRZL_MESSAGE message)
        {
            if (message == null)
            {
                // ProcessResponse is the only caller in this class, and its type pattern never
                // passes a null message, so this guard does not fire from there.
                throw new ArgumentNullException("message");
            }
            if (response == null)
            {
                // A missing linked response does reach this point. The exception leaves the method
                // and is logged by ProcessResponse's catch with the FRZL prefix, not by the catch
                // below.
                throw new ArgumentNullException("response");
            }
            // Holds the name of the section being parsed and is updated as work advances, so the
            // log in the catch shows where the failure happened. For example, a throw inside the
            // attachment loop is logged with stage dataHistoryResp_pd_attach.
            string step = "";
            try
            {
                // Pattern switch on the runtime type. A response that matches no case leaves the
                // switch and reaches the final return false.
                switch (response)
                {
                    case getPersonDataHistoryResponse dataHistoryResp:
                        step = "dataHistoryResp";
                        // The error form is chosen only when errorData is non-null and has at
                        // least one entry; an empty array goes to the data branch. If
                        // getPersonDataResponse itself is null, this line throws
                        // NullReferenceException, which is logged with stage dataHistoryResp.
                        if (dataHistoryResp.getPersonDataResponse.errorData != null && dataHistoryResp.getPersonDataResponse.errorData.Length > 0)
                        {
                            step = "dataHistoryResp_errors";
                            // Парсинг ошибок
                            FRZL_RESPONSE_PARSE responseParse_error = FRZL_RESPONSE_PARSE.Create(true, message.Session);
                            // Two-way link: the parse entity points back at the message here, and
                            // the message points at the parse entity on the next line.
                            responseParse_error.MESSAGE = EntityRef.Create<FRZL_MESSAGE>(message, null);
                            message.FRZL_RESPONSE_PARSE = responseParse_error;
                            // STATUS 2 marks the error outcome and the data branch sets 1. Both
                            // paths still return true, so the signature check runs either way.
                            message.STATUS.Value = 2;
                            // One error item per errorData entry, in array order. Repeated entries
                            // are not merged.
                            foreach (ResponseErrorData error in dataHistoryResp.getPersonDataResponse.errorData)
                            {
                                // The item comes from CreateObject on the parse entity's
                                // FRZL_ERROR_ITEM member and is filled in place, with no separate
                                // add step. The same pattern is used for every item type below.
                                FRZL_ERROR_ITEM errorItem = (FRZL_ERROR_ITEM)responseParse_error.FRZL_ERROR_ITEM.CreateObject();
                                // ERROR_CODE is copied as is. The three text fields below are
                                // assigned only when non-null, so a null leaves the new item's
                                // field untouched.
                                errorItem.ERROR_CODE.Value = error.ErrorCode;
                                if (error.ErrorDescription != null)
                                {
                                    errorItem.ERROR_DESCR.Value = error.ErrorDescription;
                                }
                                if (error.ErrorComment != null)
                                {
                                    errorItem.ERROR_COMMENT.Value = error.ErrorComment;
                                }
                                if (error.ErrorRequest != null)
                                {
                                    errorItem.ERROR_REQUEST.Value = error.ErrorRequest;
                                }
                            }
                        }
                        else
                        {
                            step = "dataHistoryResp_pd";
                            // The data form uses FRZL_RESPONSE_PARSE_DATAHISTORY, which must be
                            // assignable to message.FRZL_RESPONSE_PARSE for the assignment two
                            // lines down to compile. It is created and linked in the same way as
                            // the error form.
                            FRZL_RESPONSE_PARSE_DATAHISTORY pd_response = FRZL_RESPONSE_PARSE_DATAHISTORY.Create(true, message.Session);
                            pd_response.MESSAGE = EntityRef.Create<FRZL_MESSAGE>(message, null);
                            message.FRZL_RESPONSE_PARSE = pd_response;
                            // STATUS 1 is set before any person data is read. If a later section
                            // throws, the message keeps this parse entity, status 1 and the items
                            // created so far, because nothing here undoes them.
                            message.STATUS.Value = 1;
                            // When personData is null, the parse entity gets no items, yet the
                            // method still returns true.
                            if (dataHistoryResp.getPersonDataResponse.personData != null)
                            {
                                PersonData pd = dataHistoryResp.getPersonDataResponse.personData;
                                // Each of the five sections (person, attach, documents, SNILS,
                                // policy) runs independently and is skipped when its array is null
                                // or empty.
                                if (pd.Person != null && pd.Person.Length > 0)
                                {
                                    step = "dataHistoryResp_pd_person";
                                    // Парсинг человека
                                    foreach (Person person in pd.Person)
                                    {
                                        FRZL_PERSON_DATA personData = (FRZL_PERSON_DATA)pd_response.FRZL_PERSON_DATA.CreateObject();
                                        // FIRSTNAME, SURNAME and BIRTHDAY are written
                                        // unconditionally, null or not, while SECNAME, SEX and
                                        // LASTUPDATE are guarded.
                                        personData.FIRSTNAME.Value = person.Firstname;
                                        personData.SURNAME.Value = person.Surname;
                                        if (person.Secname != null)
                                        {
                                            personData.SECNAME.Value = person.Secname;
                                        }
                                        personData.BIRTHDAY.Value = person.Birthday;
                                        // A year of 1900 or earlier is treated as no value: a date
                                        // with year 1, for instance, fails this test and
                                        // LASTUPDATE is left unset. The same cutoff guards every
                                        // date in this method that has a year check.
                                        if (person.LastUpdate.Year > 1900)
                                        {
                                            personData.LASTUPDATE.Value = person.LastUpdate;
                                        }
                                        if (person.Sex != null)
                                        {
                                            personData.SEX.Value = person.Sex;
                                        }
                                        // The local starts at 0 and is filled by
                                        // ConvertHelper.cnvInt32. When rangeExist is null or the
                                        // call returns false, RANGEEXIST is set to 0 explicitly,
                                        // so it is written on every path.
                                        int rangeExist = 0;
                                        if (person.rangeExist != null && ConvertHelper.cnvInt32(person.rangeExist, ref rangeExist))
                                        {
                                            personData.RANGEEXIST.Value = rangeExist;
                                        }
                                        else
                                        {
                                            personData.RANGEEXIST.Value = 0;
                                        }
                                    }
                                }
                                // Each attach entry gives one FRZL_ATTACH_ITEM under the data
                                // parse entity. Step is updated first, so a failure in this loop
                                // is logged with the attach stage.
                                if (pd.attach != null && pd.attach.Length > 0)
                                {
                                    step = "dataHistoryResp_pd_attach";
                                    // Парсинг прикрепления
                                    foreach (Attach attach in pd.attach)
                                    {
                                        FRZL_ATTACH_ITEM attachItem = (FRZL_ATTACH_ITEM)pd_response.FRZL_ATTACH_ITEM.CreateObject();
                                        // POLISSER, POLISNUMB, LASTUPDATE, MOATTACHEDCODE,
                                        // APPLYSPECCODE, MOSSD, INFOMO and INFOSYSTEM are copied
                                        // without null or date checks. The other fields are
                                        // guarded.
                                        attachItem.POLISSER.Value = attach.polisSer;
                                        if (attach.polisPrz != null)
                                        {
                                            attachItem.POLISPRZ.Value = attach.polisPrz;
                                        }
                                        attachItem.POLISNUMB.Value = attach.polisNumb;
                                        // Same conversion pattern as RANGEEXIST: an omsStatus that
                                        // is null, or that the helper rejects, is stored as 0.
                                        int omsStatus = 0;
                                        if (attach.omsStatus != null && ConvertHelper.cnvInt32(attach.omsStatus, ref omsStatus))
                                        {
                                            attachItem.OMSSTATUS.Value = omsStatus;
                                        }
                                        else
                                        {
                                            attachItem.OMSSTATUS.Value = 0;
                                        }
                                        // lastUpdate is copied without the year cutoff, unlike
                                        // updateSource and applyDate, which are skipped when their
                                        // year is 1900 or earlier.
                                        attachItem.LASTUPDATE.Value = attach.lastUpdate;
                                        if (attach.updateSource.Year > 1900)
                                        {
                                            attachItem.UPDATESOURCE.Value = attach.updateSource;
                                        }
                                        if (attach.MoAttached != null)
                                        {
                                            attachItem.MOATTACHED.Value = attach.MoAttached;
                                        }
                                        attachItem.MOATTACHEDCODE.Value = attach.moAttachedCode;
                                        if (attach.applyMO != null)
                                        {
                                            attachItem.APPLYMO.Value = attach.applyMO;
                                        }
                                        if (attach.applySpecDescr != null)
                                        {
                                            attachItem.APPLYSPECDESCR.Value = attach.applySpecDescr;
                                        }
                                        if (attach.moSsdDescr != null)
                                        {
                                            attachItem.MOSSDDESCR.Value = attach.moSsdDescr;
                                        }
                                        if (attach.applyDate.Year > 1900)
                                        {
                                            attachItem.APPLYDATE.Value = attach.applyDate;
                                        }
                                        attachItem.APPLYSPECCODE.Value = attach.applySpecCode;
                                        attachItem.MOSSD.Value = attach.moSsd;
                                        if (attach.infoMOCode != null)
                                        {
                                            attachItem.INFOMOCODE.Value = attach.infoMOCode;
                                        }
                                        attachItem.INFOMO.Value = attach.infoMO;
                                        attachItem.INFOSYSTEM.Value = attach.infoSystem;
                                    }
                                }
                                if (pd.PersonDocs1 != null && pd.PersonDocs1.Length > 0)
                                {
                                    step = "dataHistoryResp_pd_dudl";
                                    // Парсинг документов
                                    foreach (PersonDocIdent1 docIdent in pd.PersonDocs1)
                                    {
                                        // One document item per PersonDocs1 entry. DOCTYPECODE,
                                        // LASTUPDATE, DOCVALUE, DOCACTUAL, DOCSOURCE, INFOMO and
                                        // INFOSYSTEM are copied directly. DOCSTATUS goes through
                                        // the 0-default conversion. The rest are set only when
                                        // non-null, or, for DOCDATE and DOCEXPIREDATE, only when
                                        // the year is after 1900.
                                        FRZL_DUDL_ITEM dudlItem = (FRZL_DUDL_ITEM)pd_response.FRZL_DUDL_ITEM.CreateObject();
                                        if (docIdent.docType != null)
                                        {
                                            dudlItem.DOCTYPE.Value = docIdent.docType;
                                        }
                                        dudlItem.DOCTYPECODE.Value = docIdent.docTypeCode;
                                        dudlItem.LASTUPDATE.Value = docIdent.lastupdate;
                                        if (docIdent.DocDate.Year > 1900)
                                        {
                                            dudlItem.DOCDATE.Value = docIdent.DocDate;
                                        }
                                        dudlItem.DOCVALUE.Value = docIdent.docValue;
                                        if (docIdent.DocSer != null)
                                        {
                                            dudlItem.DOCSER.Value = docIdent.DocSer;
                                        }
                                        if (docIdent.DocNumber != null)
                                        {
                                            // The source member is DocNumber and the target field
                                            // is DOCNUMB.
                                            dudlItem.DOCNUMB.Value = docIdent.DocNumber;
                                        }
                                        if (docIdent.DocCity != null)
                                        {
                                            dudlItem.DOCCITY.Value = docIdent.DocCity;
                                        }
                                        dudlItem.DOCACTUAL.Value = docIdent.DocActual;
                                        if (docIdent.DocOrgCode != null)
                                        {
                                            dudlItem.DOCORGCODE.Value = docIdent.DocOrgCode;
                                        }
                                        if (docIdent.DocOrgDepartCode != null)
                                        {
                                            dudlItem.DOCORGDEPARTCODE.Value = docIdent.DocOrgDepartCode;
                                        }
                                        if (docIdent.DocOrg != null)
                                        {
                                            dudlItem.DOCORG.Value = docIdent.DocOrg;
                                        }
                                        if (docIdent.DocExpireDate.Year > 1900)
                                        {
                                            dudlItem.DOCEXPIREDATE.Value = docIdent.DocExpireDate;
                                        }
                                        if (docIdent.DocIssueCode != null)
                                        {
                                            dudlItem.DOCISSUECODE.Value = docIdent.DocIssueCode;
                                        }
                                        // A DocStatus that is null, or that ConvertHelper.cnvInt32
                                        // rejects, becomes DOCSTATUS 0, matching the other
                                        // converted fields.
                                        int docStatus = 0;
                                        if (docIdent.DocStatus != null && ConvertHelper.cnvInt32(docIdent.DocStatus, ref docStatus))
                                        {
                                            dudlItem.DOCSTATUS.Value = docStatus;
                                        }
                                        else
                                        {
                                            dudlItem.DOCSTATUS.Value = 0;
                                        }
                                        if (docIdent.DocCountry != null)
                                        {
                                            dudlItem.DOCCOUNTRY.Value = docIdent.DocCountry;
                                        }
                                        dudlItem.DOCSOURCE.Value = docIdent.DocSource;
                                        if (docIdent.DocSourceDescr != null)
                                        {
                                            dudlItem.DOCSOURCEDESCR.Value = docIdent.DocSourceDescr;
                                        }
                                        if (docIdent.infoMOCode != null)
                                        {
                                            dudlItem.INFOMOCODE.Value = docIdent.infoMOCode;
                                        }
                                        dudlItem.INFOMO.Value = docIdent.infoMO;
                                        dudlItem.INFOSYSTEM.Value = docIdent.infoSystem;
                                    }
                                }
                                if (pd.PersonSnils != null && pd.PersonSnils.Length > 0)
                                {
                                    // Step moves to the SNILS stage before the loop, so a throw
                                    // here is logged as dataHistoryResp_pd_snils.
                                    step = "dataHistoryResp_pd_snils";
                                    // Парсинг снилз
                                    foreach (SnilsData snilsData in pd.PersonSnils)
                                    {
                                        FRZL_SNILS_ITEM snilsItem = (FRZL_SNILS_ITEM)pd_response.FRZL_SNILS_ITEM.CreateObject();
                                        // SNILS, INFOMO and INFOSYSTEM are copied directly; only
                                        // INFOMOCODE is null-checked.
                                        snilsItem.SNILS.Value = snilsData.SNILS;
                                        if (snilsData.infoMOCode != null)
                                        {
                                            snilsItem.INFOMOCODE.Value = snilsData.infoMOCode;
                                        }
                                        snilsItem.INFOMO.Value = snilsData.infoMO;
                                        snilsItem.INFOSYSTEM.Value = snilsData.infoSystem;
                                    }
                                }
                                if (pd.policy != null && pd.policy.Length > 0)
                                {
                                    step = "dataHistoryResp_pd_policy";
                                    // Парсинг страховок
                                    foreach (OmsPolicy policy in pd.policy)
                                    {
                                        // Policy items mix four kinds of handling: direct copies
                                        // (SMO, ENPDATE, SMOFA, D2RELT, D2STATUS, D2VALIDITY,
                                        // INTERRUPT_D2, D2POLICYSERIA, INFOMO, INFOSYSTEM),
                                        // null-guarded text, year-guarded dates, and D2TIP through
                                        // the 0-default conversion.
                                        FRZL_POLICY_ITEM policyItem = (FRZL_POLICY_ITEM)pd_response.FRZL_POLICY_ITEM.CreateObject();
                                        if (policy.Tip != null)
                                        {
                                            policyItem.TIP.Value = policy.Tip;
                                        }
                                        if (policy.seriaRange != null)
                                        {
                                            policyItem.SERIARANGE.Value = policy.seriaRange;
                                        }
                                        if (policy.d2Blank != null)
                                        {
                                            policyItem.D2BLANK.Value = policy.d2Blank;
                                        }
                                        policyItem.SMO.Value = policy.smo;
                                        // ENPDATE is written even when it holds a date with an
                                        // early year, whereas the date fields with a year check
                                        // below are skipped at 1900 or earlier.
                                        policyItem.ENPDATE.Value = policy.enpDate;
                                        if (policy.d2StartDate.Year > 1900)
                                        {
                                            policyItem.D2STARTDATE.Value = policy.d2StartDate;
                                        }
                                        if (policy.d2EndDate.Year > 1900)
                                        {
                                            policyItem.D2ENDDATE.Value = policy.d2EndDate;
                                        }
                                        if (policy.d2EndDateCode.Year > 1900)
                                        {
                                            policyItem.D2ENDDATECODE.Value = policy.d2EndDateCode;
                                        }
                                        if (policy.d2CheckDate.Year > 1900)
                                        {
                                            policyItem.D2CHECKDATE.Value = policy.d2CheckDate;
                                        }
                                        if (policy.d2LastUpdFEDate.Year > 1900)
                                        {
                                            policyItem.D2LASTUPDFEDATE.Value = policy.d2LastUpdFEDate;
                                        }
                                        policyItem.SMOFA.Value = policy.smofa;
                                        policyItem.D2RELT.Value = policy.d2relT;
                                        policyItem.D2STATUS.Value = policy.d2Status;
                                        // A d2Tip that is null, or that the helper rejects,
                                        // becomes 0, so D2TIP is set on every path.
                                        int d2Tip = 0;
                                        if (policy.d2Tip != null && ConvertHelper.cnvInt32(policy.d2Tip, ref d2Tip))
                                        {
                                            policyItem.D2TIP.Value = d2Tip;
                                        }
                                        else
                                        {
                                            policyItem.D2TIP.Value = 0;
                                        }
                                        if (policy.d2FamilyRelT != null)
                                        {
                                            policyItem.D2FAMILYRELT.Value = policy.d2FamilyRelT;
                                        }
                                        policyItem.D2VALIDITY.Value = policy.d2validity;
                                        if (policy.d2Branch != null)
                                        {
                                            policyItem.D2BRANCH.Value = policy.d2Branch;
                                        }
                                        policyItem.INTERRUPT_D2.Value = policy.interrupt_d2;
                                        if (policy.d2BranchType != null)
                                        {
                                            policyItem.D2BRANCHTYPE.Value = policy.d2BranchType;
                                        }
                                        policyItem.D2POLICYSERIA.Value = policy.d2PolicySeria;
                                        if (policy.lastUpdate.Year > 1900)
                                        {
                                            policyItem.LASTUPDATE.Value = policy.lastUpdate;
                                        }
                                        if (policy.d2product != null)
                                        {
                                            policyItem.D2PRODUCT.Value = policy.d2product;
                                        }
                                        if (policy.d2ProductDate.Year > 1900)
                                        {
                                            policyItem.D2PRODUCTDATE.Value = policy.d2ProductDate;
                                        }
                                        if (policy.d2ExpertPointDate.Year > 1900)
                                        {
                                            policyItem.D2EXPERTPOINTDATE.Value = policy.d2ExpertPointDate;
                                        }
                                        if (policy.d2ProductCode != null)
                                        {
                                            policyItem.D2PRODUCTCODE.Value = policy.d2ProductCode;
                                        }
                                        if (policy.d2ExpertPoint != null)
                                        {
                                            policyItem.D2EXPERTPOINT.Value = policy.d2ExpertPoint;
                                        }
                                        if (policy.d2ExpertPointCode != null)
                                        {
                                            policyItem.D2EXPERTPOINTCODE.Value = policy.d2ExpertPointCode;
                                        }
                                        if (policy.d2ExpertPointType != null)
                                        {
                                            policyItem.D2EXPERTPOINTTYPE.Value = policy.d2ExpertPointType;
                                        }
                                        if (policy.d2ExpertPointTypeSet != null)
                                        {
                                            policyItem.D2EXPERTPOINTTYPESET.Value = policy.d2ExpertPointTypeSet;
                                        }
                                        if (policy.d2ErrorDate.Year > 1900)
                                        {
                                            policyItem.D2ERRORDATE.Value = policy.d2ErrorDate;
                                        }
                                        if (policy.d2ErrorComment != null)
                                        {
                                            policyItem.D2ERRORCOMMENT.Value = policy.d2ErrorComment;
                                        }
                                        if (policy.infoMOCode != null)
                                        {
                                            policyItem.INFOMOCODE.Value = policy.infoMOCode;
                                        }
                                        policyItem.INFOMO.Value = policy.infoMO;
                                        policyItem.INFOSYSTEM.Value = policy.infoSystem;
                                    }
                                }
                            }
                        }
                        // Reached from both the error branch and the data branch, and also when
                        // personData is null. Only a thrown exception turns a history response
                        // into false.
                        return true;

                    // Recognised but not parsed: false is returned with message unchanged, so
                    // ProcessResponse skips the signature check for this type.
                    case getPersonDataResponse1 personDataResp:
                        step = "personDataResp";
                        return false;

                    // Handled like the previous case: no parse entity, no STATUS change and no
                    // signature check.
                    case getInsuranceStatusResponse1 insurStatusResp:
                        step = "insurStatusResp";
                        return false;
                }
            }
            catch (Exception e)
            {
                // Logged under the fixed source FRZL_RESPONSE_PARSE rather than the process name.
                // The exception is not rethrown, and control goes on to return false.
                writeLog($"Ошибка парсинга на стадии {step}: {e.WriteExceptionToString()}", "FRZL_RESPONSE_PARSE", LogLevel.Error);
            }
            // Shared exit for response types that match no case and for parse failures caught
            // above.
            return false;
        }
    }
}
