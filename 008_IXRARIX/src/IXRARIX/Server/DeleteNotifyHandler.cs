/*
 * Handles the Delete process for many entity types. At the parameter-checking stage it loads each
 * object's related data and refuses the delete with a ClientInformationException, or an abort,
 * when a rule forbids it. Otherwise it prepares the object: it empties child collections, clears
 * references, adjusts sums and queues stored-procedure, save or kernel-delete children on the
 * delete process. At the Done stage it does follow-up work for two types. For OUTER_ACT_ITEM it
 * reads back the bill that the checking stage stored under the process parameter Schet, so both
 * stages must run on the same process object in that order.
 */
namespace IXRARIX.Server {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using RaldaVia.Exceptions;
    using System.Linq;
    using IXRARIX.Entities;
    using GEst.Common;
    using GEst.Expression;
    using GEst.Common.Fields;
    using RaldaVia.Common;
    using GEst.Processes;
    using GEst.Processes.LowLevel;
    using RaldaVia.Entities;
    using RaldaVia.Tools;
    using GEst.Common.UI;
    using IXRARIX.Processes;
    using System.Net.WebSockets;
    using System.Net.Sockets;
    using RaldaVia.Extensions.BaseObject;
    using RaldaVia.Extensions.Lexem;
    using RaldaVia.Expressions;

    /// <summary>
    /// Overrides two BaseHandler members: GetNotifyKeys names the processes the handler listens to,
    /// and Notify does the work for each stage. The handler keeps no instance state of its own;
    /// data passes between stages only through process parameters.
    /// </summary>
    class DeleteNotifyHandler : BaseHandler  {
        /// <summary>
        /// Component identifier made of the "IES" prefix, which is the same prefix used for the
        /// entity names in the queries below, and the handler's name.
        /// </summary>
        public static ComponentKey Key = new ComponentKey("IES", "DeleteNotifyHandler");
        /// <summary>
        /// Builds a fresh list on every call holding a single key, so the handler is registered
        /// only for the process named Delete. Notify still compares process.Name with "Delete" at
        /// each stage.
        /// </summary>
        public override List<ProcessKey> GetNotifyKeys() {
            List<ProcessKey> keys = new List<ProcessKey>();
            keys.Add(new ProcessKey("Delete"));
            return keys;            
        }

        /// <summary>
        /// Dispatches on stage: ParametersChecking runs the validation and preparation chain, Done
        /// runs the follow-up work, and any other stage does nothing. A ClientInformationException
        /// thrown in a branch ends the call at that point, so the steps after it in that branch are
        /// skipped.
        /// </summary>
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput) {
            if (stage == NotifyStage.ParametersChecking) {
                // Anything that is not a BaseObject passes through both stages untouched.
                if (process.Object is BaseObject ) { 
                    BaseObject bo = (BaseObject)process.Object;
                    if (process.Name == "Delete") {
                        // The types are tested in a fixed else-if order and only the first match
                        // runs. A subclass of a type tested earlier is handled by that earlier
                        // branch and never reaches a later branch of its own.
                        if (bo is IXRARIX.Entities.INSURED_RIGTH_PROTECT) {
                            INSURED_RIGTH_PROTECT insRP = bo as INSURED_RIGTH_PROTECT;
                            // Fetch pattern used throughout: a new PathsCollection replaces any
                            // earlier fetch list, the added paths name the related data to load,
                            // and Fetch loads them onto this same instance before it is inspected.
                            insRP.FetchAttributes = new PathsCollection();
                            insRP.FetchAttributes.Add(new Path(INSURED_RIGTH_PROTECT.sicIrpAttachmentDocs));
                            insRP.Fetch();
                            // Any attached document blocks the delete. With zero attachments this
                            // branch does nothing more and the delete goes ahead.
                            if (insRP.IrpAttachmentDocs.Count > 0) {
                                throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nИмеются прикреплённые документы!", "Удаление INSURED_RIGHT_PROTECT", MessageBoxIcon.Exclamation);
                            }
                        }
                        else if (bo is COMPLAINT) {
                            COMPLAINT cmp = bo as COMPLAINT;
                            cmp.FetchAttributes = new PathsCollection();
                            cmp.FetchAttributes.Add(new Path(COMPLAINT.sicComplaintOrganizations));
                            cmp.Fetch();
                            // Empties the loaded organizations collection on the complaint. The
                            // COMPLAINT_ORGANIZATION and COMPLAINT_ITEM branches below each empty
                            // the next level down in the same way.
                            cmp.ComplaintOrganizations.RemoveAll();
                        }
                        else if (bo is COMPLAINT_ORGANIZATION) {
                            COMPLAINT_ORGANIZATION rr = bo as COMPLAINT_ORGANIZATION;
                            rr.FetchAttributes = new PathsCollection();
                            // Here the constant is added directly rather than wrapped in a new
                            // Path, as in the branches above; both forms are passed to Add
                            // throughout this file.
                            rr.FetchAttributes.Add(COMPLAINT_ORGANIZATION.sicComplaintItems);
                            rr.Fetch();
                            rr.ComplaintItems.RemoveAll();
                        }
                        else if (bo is COMPLAINT_ITEM) {
                            COMPLAINT_ITEM item = bo as COMPLAINT_ITEM;
                            item.FetchAttributes = new PathsCollection();
                            item.FetchAttributes.Add(COMPLAINT_ITEM.sicComplaintItemSais);
                            item.Fetch();
                            item.ComplaintItemSais.RemoveAll();
                        }
                        else if (bo is CONTROL_REGISTRATION_CARD) {
                            CONTROL_REGISTRATION_CARD crc = bo as CONTROL_REGISTRATION_CARD;
                            crc.FetchAttributes = new PathsCollection();
                            crc.FetchAttributes.Add(CONTROL_REGISTRATION_CARD.silCallCenterInfo);
                            crc.Fetch();
                            // The info object is kept in a local and the card's reference to it is
                            // cleared before Delete is called on it, so the card no longer points
                            // at it when that call runs. A card without info skips straight to the
                            // procedure.
                            if (crc.CallCenterInfo != null) {
                                CALL_CENTER_INFO cci = crc.CallCenterInfo;
                                crc.CallCenterInfo = null;
                                cci.Delete();
                            }
                            Hashtable parameters = new Hashtable();
                            // The procedure call is queued on the delete process with process.Add
                            // rather than run here, with the card's primary key passed under the
                            // name CrcId.
                            parameters.Add("CrcId", bo.PrimaryKey);
                            process.Add(ExecStoredProcedureProcess.Create("sp_ControlRegCardDelete", parameters));
                        }
                        else if (bo is DN_LIST_FILE) {
                            // No fetch is needed: the removal is handed to a queued stored
                            // procedure that receives only the file key.
                            Hashtable parameters = new Hashtable();
                            parameters.Add("FileID", bo.PrimaryKey);
                            process.Add(ExecStoredProcedureProcess.Create("sp_dn_list_drop_v2", parameters));
                        }
                        else if (bo is EXPERT_REQUEST) {
                            // Uses a direct cast instead of as; the type test just above
                            // guarantees it succeeds.
                            EXPERT_REQUEST rq = (EXPERT_REQUEST)bo;
                            Hashtable parameters = new Hashtable();
                            parameters.Add("ExpertRequestID", rq.PrimaryKey);
                            process.Add(ExecStoredProcedureProcess.Create("sp_ExpertRequestDrop", parameters));
                        }
                        else if (bo is EXPERT_SPECIALITY) {
                            EXPERT_SPECIALITY es = bo as EXPERT_SPECIALITY;
                            Hashtable parameters = new Hashtable();
                            // Calls the same procedure as the F004_EXPERT branch with the roles
                            // reversed: here the speciality key is passed, and ExpertID gets the
                            // constant -1.
                            parameters.Add("ExpertID", -1);
                            parameters.Add("ExpertSpecialityID", es.PrimaryKey);
                            // Run is called at this point instead of adding a child to process, so
                            // this call is not part of the delete process's child list.
                            ExecStoredProcedureProcess.Run("sp_DropExpert", parameters);
                        }
                        else if (bo is EXPORT_DATA) {
                            EXPORT_DATA exportData = bo as EXPORT_DATA;
                            exportData.FetchAttributes = new PathsCollection();
                            // One two-step path loads the tables together with each table's
                            // columns in a single fetch, which the nested loop below relies on.
                            exportData.FetchAttributes.Add(new Path(EXPORT_DATA.sicExportTables, EXPORT_TABLE.sicExportColumns));
                            exportData.Fetch();
                            // The columns are emptied table by table before the tables collection
                            // itself is emptied.
                            foreach (EXPORT_TABLE et in exportData.ExportTables) {
                                et.ExportColumns.RemoveAll();
                            }
                            exportData.ExportTables.RemoveAll();
                        }
                        else if (bo is EXPORT_TABLE) {
                            EXPORT_TABLE et = bo as EXPORT_TABLE;
                            et.FetchAttributes = new PathsCollection();
                            et.FetchAttributes.Add(EXPORT_TABLE.sicExportColumns);
                            et.Fetch();
                            et.ExportColumns.RemoveAll();
                        }
                        else if (bo is F004_EXPERT ) {
                            F004_EXPERT f004expert = bo as F004_EXPERT;
                                Hashtable parameters = new Hashtable();
                                parameters.Add("ExpertID", f004expert.PrimaryKey);
                                // ExpertID carries this expert's key, and the speciality parameter
                                // gets a freshly constructed Guid; the procedure is run right
                                // away, as in the EXPERT_SPECIALITY branch.
                                parameters.Add("ExpertSpecialityID", new Guid());
                                ExecStoredProcedureProcess.Run("sp_DropExpert", parameters);
                        }
                        else if (bo is FOMS_PAYMENT) {
                            FOMS_PAYMENT order = bo as FOMS_PAYMENT;
                            order.FetchAttributes = new PathsCollection();
                            order.FetchAttributes.Add(FOMS_PAYMENT.sicPaymentOrders);
                            order.FetchAttributes.Add(FOMS_PAYMENT.silPaymentFile);
                            order.Fetch();
                            order.PaymentOrders.RemoveAll();
                            // Besides emptying the payment orders, the branch clears the payment
                            // file reference on the loaded object; both were loaded by the same
                            // fetch.
                            order.PaymentFile = null;
                        }
                        else if (bo is FSS_FILE) {
                            FSS_FILE fss = bo as FSS_FILE;
                            fss.FetchAttributes = new PathsCollection();
                            fss.FetchAttributes.Add(FSS_FILE.sichStatus);
                            fss.Fetch();
                            // Only status 0 can be deleted, and the drop procedure is then run at
                            // once with isFull set to 0. Any other status value, such as 1, raises
                            // the client message instead.
                            if (fss.Status.Value == 0) {
                                Hashtable parameters = new Hashtable();
                                parameters.Add("FileID", fss.PrimaryKey);
                                parameters.Add("isFull", 0);
                                ExecStoredProcedureProcess.Run("sp_FSS_drop", parameters);
                            }
                            else {
                                    throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nДанные уже обработаны.", "Удаление файла от ФСС", MessageBoxIcon.Exclamation);
                            }
                        }
                        else if (bo is LISTS_ENTITY) {
                            // Loads the user-group links of the list entity and empties them.
                            LISTS_ENTITY le = bo as LISTS_ENTITY;
                            le.FetchAttributes = new PathsCollection();
                            le.FetchAttributes.Add(new Path(LISTS_ENTITY.sicListsEntityUsersGroups));
                            le.Fetch();
                            le.ListsEntityUsersGroups.RemoveAll();
                        }
                        else if (bo is MEDICAL_EXPERTISE) {
                            MEDICAL_EXPERTISE me = bo as MEDICAL_EXPERTISE;
                            me.FetchAttributes = new PathsCollection();
                            me.FetchAttributes.Add(MEDICAL_EXPERTISE.sicMedicalRequests);
                            // Fetch(false) is used here and in the two medical branches that
                            // follow, while most other branches call Fetch with no argument.
                            me.Fetch(false);
                            // One or more medical requests block the delete. With none, the drop
                            // procedure is queued with the key passed as a string under Id.
                            if (me.MedicalRequests.Count > 0) {
                                throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nСуществуют сформированные заявки.", "Удаление отбора", MessageBoxIcon.Exclamation);
                            }
                            else {
                                Hashtable parameters = new Hashtable();
                                parameters.Add("Id", me.PrimaryKeyAsString);
                                process.Add(ExecStoredProcedureProcess.Create("sp_DropMedicalExpertise", parameters));
                            }
                        }
                        else if (bo is MEDICAL_EXPERTISE_ITEM) {
                            MEDICAL_EXPERTISE_ITEM mei = bo as MEDICAL_EXPERTISE_ITEM;
                            mei.FetchAttributes = new PathsCollection();
                            mei.FetchAttributes.Add(new Path(MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors));
                            mei.Fetch(false);
                            // Empties the loaded errors of the expertise item, with nothing else
                            // checked.
                            mei.MedicalExpertiseErrors.RemoveAll();
                        }
                        else if (bo is MEDICAL_EXPERTISE_SCHET) {
                            MEDICAL_EXPERTISE_SCHET mes = bo as MEDICAL_EXPERTISE_SCHET;
                            // Looks for at least one MEDICAL_REQUEST_SCHET whose linked expertise
                            // bill ID equals this bill's key as a string. Top = 1 limits the query
                            // to one row, since only existence matters.
                            Query query = new Query("IES.MEDICAL_REQUEST_SCHET");
                            query.Top = 1;
                            Criteria criteria = new Criteria();
                            criteria.Add(new Criterion(new Path(MEDICAL_REQUEST_SCHET.sipMedicalExpertiseSchet, MEDICAL_EXPERTISE_SCHET.siaMedicalExpertiseSchetID), new ConstOperand(mes.PrimaryKeyAsString)));
                            query.Condition = criteria;
                            QueryResult qr = query.Run();
                            if (qr.Count > 0) {
                                throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nСуществуют сформированные заявки.", "Удаление отобранного счёта", MessageBoxIcon.Exclamation);
                            }
                            // Reached only when the query found no row; the drop procedure is then
                            // queued with the key as a string.
                            Hashtable parameters = new Hashtable();
                            parameters.Add("Id", mes.PrimaryKeyAsString);
                            process.Add(ExecStoredProcedureProcess.Create("sp_DropMedicalExpertiseSchet", parameters));
                        }
                        else if (bo is MEDICAL_REQUEST) {
                            MEDICAL_REQUEST mr = bo as MEDICAL_REQUEST;
                            Query query1 = new Query("IES.MEDICAL_REQUEST_ITEM");
                            Criteria criteria1 = new Criteria();
                            // The outer criteria, which are And by default, match items that
                            // belong to this request. The nested Or group holds the three act
                            // criteria, so one item matching any one of them is enough.
                            criteria1.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaMedicalRequestID), new ConstOperand(bo.PrimaryKey)));
                            Criteria criteria2 = new Criteria(ConditionType.Or);
                            criteria2.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEK), new ConstOperand(null), true));
                            criteria2.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE), new ConstOperand(null), true));
                            criteria2.Add(new Criterion(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActEKMP), new ConstOperand(null), true));
                            criteria1.Add(criteria2);
                            query1.Condition = criteria1;
                            // One row is enough to block the delete. Otherwise the drop procedure
                            // is queued with the request key as a string.
                            query1.Top = 1;
                            QueryResult qr = query1.Run();
                            if (qr.Count > 0) {
                                throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nСуществуют сформированные акты.", "Удаление заявки", MessageBoxIcon.Exclamation);
                            }
                            Hashtable parameters = new Hashtable();
                            parameters.Add("MedicalRequestID", mr.PrimaryKeyAsString);
                            process.Add(ExecStoredProcedureProcess.Create("sp_DropMedicalRequest", parameters));
                        }
                        else if (bo is MEDICAL_ACT) {
                            MEDICAL_ACT ma = bo as MEDICAL_ACT;
                            ma.FetchAttributes = new PathsCollection();
                            ma.FetchAttributes.Add(new Path(MEDICAL_ACT.siaIsConfirm));
                            ma.FetchAttributes.Add(new Path(MEDICAL_ACT.sicMtrSchetOutLinks));
                            ma.Fetch();
                            // Two separate refusals: first a confirmed act, then any additional
                            // outgoing bill links. If neither applies, the branch does nothing
                            // further and the delete continues.
                            if (ma.IsConfirm.Value) {
                                throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nАкт закрыт.", "Удаление акта", MessageBoxIcon.Exclamation);
                            }
                            if (ma.MtrSchetOutLinks.Count > 0) {
                                {
                                    throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nИмеются созданные дополнительные исходящие счета.", "Удаление акта", MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                        else if (bo is MEDICAL_REQUEST_ITEM) {
                            MEDICAL_REQUEST_ITEM mri = bo as MEDICAL_REQUEST_ITEM;
                            // Builds one fetch list covering subitems, the parent request's items,
                            // the three linked acts with their count, sum and confirmation flag,
                            // the three cost fields, descriptions, and each error's description.
                            // All later reads in this branch come from this single Fetch.
                            PathsCollection pc = new PathsCollection();
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sicMedicalRequestItems));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActEKMP, MEDICAL_ACT.siaItemsCount));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActEKMP, MEDICAL_ACT.siaActSum));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.siaItemsCount));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.siaActSum));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEK, MEDICAL_ACT.siaItemsCount));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEK, MEDICAL_ACT.siaActSum));
                            pc.Add(MEDICAL_REQUEST_ITEM.siaMEKcost);
                            pc.Add(MEDICAL_REQUEST_ITEM.siaMEEcost);
                            pc.Add(MEDICAL_REQUEST_ITEM.siaEKMPcost);
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActEKMP, MEDICAL_ACT.siaIsConfirm));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.siaIsConfirm));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEK, MEDICAL_ACT.siaIsConfirm));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalDescriptions));
                            pc.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.silMedicalErrorDescription));
                            mri.FetchAttributes = pc;
                            mri.Fetch(false);
                            mri.MedicalReqestSubitems.RemoveAll();
                            mri.MedicalDescriptions.RemoveAll();
                            // Error descriptions are deleted one by one, skipping errors whose
                            // description is null, before any act is looked at.
                            foreach (MEDICAL_ERROR me in mri.MedicalErrors) {
                                if (me.MedicalErrorDescription != null) {
                                    me.MedicalErrorDescription.Delete();
                                }
                            }
                            // Each linked act has this item's matching cost subtracted from its
                            // sum, and a save for it is queued. For example, an MEE act with
                            // ActSum 1000 and MEEcost 150 ends with ActSum 850.
                            if (mri.MedicalActMEE != null) {
                                mri.MedicalActMEE.ActSum.Value -= mri.MEEcost.Value;
                                process.Add(SaveProcess.Create(mri.MedicalActMEE));
                            }
                            if (mri.MedicalActMEK != null) {
                                mri.MedicalActMEK.ActSum.Value -= mri.MEKcost.Value;
                                process.Add(SaveProcess.Create(mri.MedicalActMEK));
                            }
                            if (mri.MedicalActEKMP != null) {
                                mri.MedicalActEKMP.ActSum.Value -= mri.EKMPcost.Value;
                                process.Add(SaveProcess.Create(mri.MedicalActEKMP));
                            }
                            // Throw order: any confirmed linked act gives the first message;
                            // otherwise any linked act at all gives the second. Reaching
                            // MedicalErrors.RemoveAll therefore requires all three act references
                            // to be null.
                            if (
                                ((mri.MedicalActMEE != null && mri.MedicalActMEE.IsConfirm.Value)
                                    || (mri.MedicalActEKMP != null && mri.MedicalActEKMP.IsConfirm.Value)
                                    || (mri.MedicalActMEK != null && mri.MedicalActMEK.IsConfirm.Value))
                            ) {
                                throw new ClientInformationException("По этому случаю есть закрытый акт! Удаление запрещено!", "Ошибка");
                            }
                            else if ((mri.MedicalActMEE != null || mri.MedicalActEKMP != null || mri.MedicalActMEK != null)) {
                                throw new ClientInformationException("По этому случаю есть акт! Удаление запрещено!", "Ошибка");
                            }
                            mri.MedicalErrors.RemoveAll();
                        }
                        else if (bo is MAIN_MEDICAL_ACT) {
                            MAIN_MEDICAL_ACT mma = bo as MAIN_MEDICAL_ACT;
                            mma.FetchAttributes = new PathsCollection();
                            mma.FetchAttributes.Add(MAIN_MEDICAL_ACT.siaIsConfirm);
                            mma.FetchAttributes.Add(new Path(MAIN_MEDICAL_ACT.sicMedicalActs));
                            mma.Fetch();
                            // A confirmed main act is refused before anything is changed; an open
                            // one has its MedicalActs collection emptied.
                            if (mma.IsConfirm.Value) {
                                throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nАкт закрыт.", "Удаление акта", MessageBoxIcon.Exclamation);
                            }
                            mma.MedicalActs.RemoveAll();
                        }
                        else if (bo is EXPERTISE_COMPLAINT) {
                            EXPERTISE_COMPLAINT ec = bo as EXPERTISE_COMPLAINT;
                            ec.FetchAttributes = new PathsCollection();
                            ec.FetchAttributes.Add(new Path(EXPERTISE_COMPLAINT.sicExpertiseComplaintSluchs));
                            ec.FetchAttributes.Add(new Path(EXPERTISE_COMPLAINT.sicClaimStatus));
                            ec.FetchAttributes.Add(new Path(EXPERTISE_COMPLAINT.sicExpertiseAttachmentDocs));
                            // Three-step paths load the linked request's acts and main acts with
                            // their confirmation flags, which the two loops below test.
                            ec.FetchAttributes.Add(new Path(EXPERTISE_COMPLAINT.sipMedicalRequest, MEDICAL_REQUEST.sicMainMedicalActs, MAIN_MEDICAL_ACT.siaIsConfirm));
                            ec.FetchAttributes.Add(new Path(EXPERTISE_COMPLAINT.sipMedicalRequest, MEDICAL_REQUEST.sicMedicalActs, MEDICAL_ACT.siaIsConfirm));
                            ec.Fetch();
                            if (ec.MedicalRequest != null) {
                                // Each act is checked and deleted in one pass. If a confirmed act
                                // comes after open ones, Delete has already been called on the
                                // earlier ones when the exception is thrown. Main acts are handled
                                // only after all acts pass.
                                foreach (MEDICAL_ACT ma in ec.MedicalRequest.MedicalActs) {
                                    if (ma.IsConfirm.Value) {
                                        throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nИмеются закрытые акты.", "Удаление жалобы", MessageBoxIcon.Exclamation);
                                    }
                                    ma.Delete();
                                }
                                foreach (MAIN_MEDICAL_ACT ma in ec.MedicalRequest.MainMedicalActs) {
                                    if (ma.IsConfirm.Value) {
                                        throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nИмеются закрытые акты.", "Удаление жалобы", MessageBoxIcon.Exclamation);
                                    }
                                    ma.Delete();
                                }
                                // The request is held in a local, and the complaint's reference is
                                // cleared and saved before Delete is called on the request, so the
                                // saved complaint no longer points at it.
                                MEDICAL_REQUEST mr = ec.MedicalRequest;
                                ec.MedicalRequest = null;
                                ec.Save();
                                mr.Delete();
                            }
                            // These three collections are emptied whether or not a request was
                            // linked.
                            ec.ExpertiseAttachmentDocs.RemoveAll();
                            ec.ExpertiseComplaintSluchs.RemoveAll();
                            ec.ClaimStatus.RemoveAll();
                        }
                        else if (bo is CLAIM) {
                            // Follows the EXPERTISE_COMPLAINT branch for claims. The fetch also
                            // loads act-type fields, which this branch does not read.
                            CLAIM cl = bo as CLAIM;
                            cl.FetchAttributes = new PathsCollection();
                            cl.FetchAttributes.Add(new Path(CLAIM.sicClaimStatus));
                            cl.FetchAttributes.Add(new Path(CLAIM.sicClaimAttachmentDocs));
                            cl.FetchAttributes.Add(new Path(CLAIM.sipMedicalRequest, MEDICAL_REQUEST.sicMainMedicalActs, MAIN_MEDICAL_ACT.siaIsConfirm));
                            cl.FetchAttributes.Add(new Path(CLAIM.sipMedicalRequest, MEDICAL_REQUEST.sicMainMedicalActs, MAIN_MEDICAL_ACT.sichMainActType));
                            cl.FetchAttributes.Add(new Path(CLAIM.sipMedicalRequest, MEDICAL_REQUEST.sicMedicalActs, MEDICAL_ACT.siaIsConfirm));
                            cl.FetchAttributes.Add(new Path(CLAIM.sipMedicalRequest, MEDICAL_REQUEST.sicMedicalActs, MEDICAL_ACT.sichMedicalActType));
                            cl.Fetch();
                            if (cl.MedicalRequest != null) {
                                foreach (MEDICAL_ACT ma in cl.MedicalRequest.MedicalActs) {
                                    if (ma.IsConfirm.Value) {
                                        throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nИмеются закрытые акты.", "Удаление претензии", MessageBoxIcon.Exclamation);
                                    }
                                    ma.Delete();
                                }
                                foreach (MAIN_MEDICAL_ACT ma in cl.MedicalRequest.MainMedicalActs) {
                                    if (ma.IsConfirm.Value) {
                                        throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nИмеются закрытые акты.", "Удаление претензии", MessageBoxIcon.Exclamation);
                                    }
                                    ma.Delete();
                                }
                                // The request is detached, the claim saved, and then the request
                                // deleted, in the same order as for complaints.
                                MEDICAL_REQUEST mr = cl.MedicalRequest;
                                cl.MedicalRequest = null;
                                cl.Save();
                                mr.Delete();
                            }
                            // Runs whether or not a request was linked.
                            cl.ClaimAttachmentDocs.RemoveAll();
                            cl.ClaimStatus.RemoveAll();
                        }
                        else if (bo is EXPERTISE_COMPLAINT_SLUCH) {
                            EXPERTISE_COMPLAINT_SLUCH ecs = bo as EXPERTISE_COMPLAINT_SLUCH;
                            ecs.FetchAttributes = new PathsCollection();
                            // The long path loads, through the parent complaint and its request,
                            // each request item's accomplished case, so each can be compared with
                            // this record's own case.
                            ecs.FetchAttributes.Add(new Path(EXPERTISE_COMPLAINT_SLUCH.sipExpertiseComplaint, EXPERTISE_COMPLAINT.sipMedicalRequest, MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished));
                            ecs.FetchAttributes.Add(new Path(EXPERTISE_COMPLAINT_SLUCH.sipSchetSluchAccomplished));
                            ecs.Fetch();
                            if (ecs.ExpertiseComplaint.MedicalRequest != null) {
                                foreach (MEDICAL_REQUEST_ITEM mri in ecs.ExpertiseComplaint.MedicalRequest.MedicalRequestItems) {
                                    // Only the first item whose case EqualsTo this record's case
                                    // is deleted and the loop stops there. With no request or no
                                    // match, nothing is deleted.
                                    if (mri.SchetSluchAccomplished.EqualsTo(ecs.SchetSluchAccomplished)) {
                                        mri.Delete();
                                        break;
                                    }
                                }
                            }
                        }
                        else if (bo is MO_LICENSE) {
                            MO_LICENSE ml = bo as MO_LICENSE;
                            ml.FetchAttributes = new PathsCollection();
                            // Loads license conditions with their profiles; profiles are emptied
                            // per condition, then the conditions themselves.
                            ml.FetchAttributes.Add(new Path(MO_LICENSE.sicMoLicenseUslOks, MO_LICENSE_USL_OK.sicMoLicenseProfiles));
                            ml.Fetch();
                            foreach (MO_LICENSE_USL_OK mluo in ml.MoLicenseUslOks) {
                                mluo.MoLicenseProfiles.RemoveAll();
                            }
                            ml.MoLicenseUslOks.RemoveAll();
                        }
                        else if (bo is OUTER_ACT) {
                            OUTER_ACT oa = bo as OUTER_ACT;
                            // The constructor takes the file path directly, and the bill reference
                            // is added so that its ID can be passed to the recalculation below.
                            oa.FetchAttributes = new PathsCollection(OUTER_ACT.silOuterActFile);
                            oa.FetchAttributes.Add(OUTER_ACT.sipSchet);
                            oa.Fetch();
                            // Clears the file reference on the loaded act before the procedures
                            // are queued.
                            oa.OuterActFile = null;
                            Hashtable parameters = new Hashtable();
                            parameters.Add("OuterActID", oa.PrimaryKey);
                            process.Add(ExecStoredProcedureProcess.Create("sp_DropOuterAct", parameters));
                            // Two children are queued in this order: the drop procedure with the
                            // act key, then the outer-bill recalculation for the act's bill ID.
                            process.Add(SchetReestrProcess.SchetOuterRecalcCreate(oa.Schet.SchetID.Value));
                        }
                        else if (bo is OUTER_ACT_ITEM) {
                            OUTER_ACT_ITEM item = (OUTER_ACT_ITEM)bo;
                            item.FetchAttributes = new PathsCollection();
                            // Step.All is added alongside the specific paths; RF_SCHET_FILE below
                            // uses the same combination.
                            item.FetchAttributes.Add(Step.All);
                            item.FetchAttributes.Add(OUTER_ACT_ITEM.sicOuterErrors);
                            item.FetchAttributes.Add(new Path(OUTER_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                            item.FetchAttributes.Add(new Path(OUTER_ACT_ITEM.sipOuterAct, OUTER_ACT.sipSchet));
                            item.Fetch();
                            item.OuterErrors.RemoveAll();
                            // Resets the case to its unsanctioned state: the paid sum is set equal
                            // to the billed sum and the three sanction fields are set to 0. For
                            // example, SUMV 5000 with SUMP 4200 ends with SUMP 5000 and no
                            // sanctions.
                            item.SchetSluchAccomplished.SUMP.Value = item.SchetSluchAccomplished.SUMV.Value;
                            item.SchetSluchAccomplished.SANK_MEK.Value = 0;
                            item.SchetSluchAccomplished.SANK_MEE.Value = 0;
                            item.SchetSluchAccomplished.SANK_EKMP.Value = 0;
                            // The bill is stored as the process parameter Schet. The Done stage
                            // reads it back to run the recalculation procedure after the delete.
                            process.SetParameterValue("Schet", item.OuterAct.Schet.GetTheSame());
                            process.Add(SaveProcess.Create(item.SchetSluchAccomplished));
                        }
                        else if (bo is PAYMENT_ORDER) {
                           PAYMENT_ORDER order = bo as PAYMENT_ORDER;
                            order.FetchAttributes = new PathsCollection();
                            order.FetchAttributes.Add(new Path(PAYMENT_ORDER.sicPaymentsSluchs));
                            order.Fetch();
                            order.PaymentsSluchs.RemoveAll();
                        }
                        else if (bo is RABBIT_QUEUE) {
                            RABBIT_QUEUE queue = (RABBIT_QUEUE)bo;
                            // No fetch list is set up here; RemoveAll is called on the redirects
                            // collection as the object holds it.
                            queue.RabbitRedirects.RemoveAll();
                        }
                        else if (bo is POLICY_PACK) {
                            POLICY_PACK pack = bo as POLICY_PACK;
                            // Four link collections are fetched and then emptied in the same
                            // order.
                            pack.FetchAttributes = new PathsCollection();
                            pack.FetchAttributes.Add(new Path(POLICY_PACK.sicPackedPolicyLinks));
							pack.FetchAttributes.Add(new Path(POLICY_PACK.sicRepLists));
							pack.FetchAttributes.Add(new Path(POLICY_PACK.sicFomsPolicyPackLinks));
							pack.FetchAttributes.Add(new Path(POLICY_PACK.sicGosznakPolicyPackLinks));
							pack.Fetch();
                            pack.PackedPolicyLinks.RemoveAll();
							pack.RepLists.RemoveAll();
							pack.FomsPolicyPackLinks.RemoveAll();
							pack.GosznakPolicyPackLinks.RemoveAll();
                        }
                        else if (bo is REP_LIST) {
                            REP_LIST repList = bo as REP_LIST;
                            repList.FetchAttributes = new PathsCollection();
                            repList.FetchAttributes.Add(new Path(REP_LIST.sicRepListItems));
                            repList.Fetch();
                            repList.RepListItems.RemoveAll();
                        }
                        else if (bo is PACKED_POLICY_LINK) {
                            // Loads the link's policy errors and three message collections, then
                            // empties each one.
                            PACKED_POLICY_LINK pkl = bo as PACKED_POLICY_LINK;
                            pkl.FetchAttributes = new PathsCollection();
                            pkl.FetchAttributes.Add(new Path(PACKED_POLICY_LINK.sicPolicyErrors));
                            pkl.FetchAttributes.Add(new Path(PACKED_POLICY_LINK.sicFomsMessagesTypeA));
                            pkl.FetchAttributes.Add(new Path(PACKED_POLICY_LINK.sicFomsMessagesTypeZp));
                            pkl.FetchAttributes.Add(new Path(PACKED_POLICY_LINK.sicGosznakMessages));
                            pkl.Fetch();
                            pkl.PolicyErrors.RemoveAll();
							pkl.FomsMessagesTypeA.RemoveAll();
							pkl.FomsMessagesTypeZp.RemoveAll();
							pkl.GosznakMessages.RemoveAll();
                        }
                        else if (bo is RF_SCHET_FILE) {
                            RF_SCHET_FILE rf = bo as RF_SCHET_FILE;
                            rf.FetchAttributes = new PathsCollection();
                            rf.FetchAttributes.Add(Step.All);
                            rf.FetchAttributes.Add(RF_SCHET_FILE.sicRfSluchs);
                            rf.Fetch();
                            // Empties the loaded case collection of the file.
                            rf.RfSluchs.RemoveAll();
                        }
                        else if (bo is ROD_FILE) {
                            Hashtable parameters = new Hashtable();
                            parameters.Add("FileID", bo.PrimaryKey);
                            process.Add(ExecStoredProcedureProcess.Create("sp_rod_file_drop_v1", parameters));
                        }
                        else if (bo is SCHET) {
                            // The type-specific bill checks come first. The checks shared by every
                            // SCHET type start at the EconomistCashiering read.
                            if (bo is OMS_SCHET) {
                                bo.FetchAttributes = new PathsCollection(SCHET.sipSchetMain);
                                bo.Fetch(false, true);
                                // An OMS bill that has a main bill is refused.
                                if (((SCHET)bo).SchetMain != null) {
                                    throw new RaldaVia.Exceptions.ClientInformationException("Удаление счета невозможно!\r\nЭтот счет является производным, и может быть удален только вместе с основным", "Удаление счёта ОМС", MessageBoxIcon.Exclamation);
                                }
                            }
                            else if (bo is MTR_SCHET) { 
                                bo.FetchAttributes = new PathsCollection();
                                bo.FetchAttributes.Add(SCHET.sicCorrectSchets);
                                bo.Fetch(false, true);
                                // An MTR bill with any correcting bills is refused.
                                if (((SCHET)bo).CorrectSchets.Count > 0) {
                                    throw new RaldaVia.Exceptions.ClientInformationException("Удаление счета невозможно!\r\nУ счёта есть исправленные счета", "Удаление счёта МТР", MessageBoxIcon.Exclamation);
                                }
                            }

                            // This is a separate if, not chained to the OMS/MTR checks above, so
                            // an object can go through both groups of checks.
                            if (bo is MTR_SCHET_LPU) {
                                Criteria outCriteria = new Criteria();
                                // Exists-chain: an outgoing bill matches if it has a record
                                // holding a case that, read as MTR_SCHET_SLUCH, points through its
                                // OMS case, record and bill back to this object.
                                CriterionChildExists zapExists = new CriterionChildExists();
                                zapExists.EntityName = "IES.SCHET_ZAP";
                                zapExists.Path = new Path(SCHET.sicSchetZaps);
                                CriterionChildExists sluchExists = new CriterionChildExists();
                                sluchExists.Path = new Path(SCHET_ZAP.sicSchetSluchs);
                                sluchExists.EntityName = "IES.SCHET_SLUCH";
                                sluchExists.Condition = new Criterion(new Path(new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new BaseObjectOperand(bo));
                                zapExists.Condition = sluchExists;
                                outCriteria.Add(zapExists);
                                // Only outgoing bills with status 1 count. With Top = 1 the result
                                // has at most one row, hence the test Count == 1.
                                outCriteria.Add(new Criterion(new Path(SCHET.sichStatus), new ConstOperand(1)));
                                Query outQuery = new Query("IES.MTR_SCHET_OUT", outCriteria);
                                outQuery.Top = 1;
                                outQuery.TempTableMode = true;
                                QueryResult outResult = outQuery.Run();
                                if (outResult.Count == 1) {
                                    throw new RaldaVia.Exceptions.ClientInformationException("Удаление счета невозможно!\r\nСуществуют закрытые исходящие счета на другие территории, в которые вошли записи из данного реестра.", "Удаление счёта МТР от МО", MessageBoxIcon.Exclamation);
                                }
                                Criteria omsCriteria = new Criteria();
                                // The second check covers OMS bills whose main bill is this object
                                // and whose status is 1.
                                omsCriteria.Add(new Criterion(SCHET.sipSchetMain, new BaseObjectOperand(bo)));
                                omsCriteria.Add(new Criterion(SCHET.sichStatus, new ConstOperand(1)));
                                // This query has no Top, so the "Count > 0" test fires when any
                                // closed derived OMS bill exists.
                                Query omsQuery = new Query("IES.OMS_SCHET", omsCriteria);
                                QueryResult omsResult = omsQuery.Run();
                                if (omsResult.Count > 0) {
                                    throw new RaldaVia.Exceptions.ClientInformationException("Удаление счета невозможно!\r\nСуществуют закрытые территориальные счета, в которые вошли записи из данного реестра.", "Удаление счёта МТР от МО", MessageBoxIcon.Exclamation);
                                }
                            }
                            else if (bo is MTR_SCHET_OUT) {
                                MTR_SCHET_OUT schetOut = bo as MTR_SCHET_OUT;
                                schetOut.FetchAttributes = new PathsCollection();
                                schetOut.FetchAttributes.Add(SCHET.siaSluchCount);
                                schetOut.FetchAttributes.Add(MTR_SCHET_OUT.sichRealType);
                                schetOut.FetchAttributes.Add(SCHET.silSchetFile);
                                schetOut.FetchAttributes.Add(SCHET.sichSchetKind);
                                schetOut.FetchAttributes.Add(SCHET.silOuterAct);
                                // The path reaches the main bill, read as MTR_SCHET_OUT, and its
                                // outer act's IsCreatedCorrect flag, which the update below sets.
                                schetOut.FetchAttributes.Add(new Path(SCHET.sipSchetMain, new StepAs("IES.MTR_SCHET_OUT"), SCHET.silOuterAct, OUTER_ACT.siaIsCreatedCorrect));
                                schetOut.Fetch(false, true);
                                // The three refusals apply only when RealType is not 1. For
                                // RealType 1 they are skipped and only the main-act update can
                                // run.
                                if (!(schetOut.RealType.Value == 1)) {
                                    if (schetOut.OuterAct != null) {
                                        throw new RaldaVia.Exceptions.ClientInformationException("Удаление счета невозможно!\r\nНа счёт загружен сторонний акт", "Удаление исходящего счёта", MessageBoxIcon.Exclamation);
                                    }
                                    if (schetOut.SchetFile != null) {
                                        throw new RaldaVia.Exceptions.ClientInformationException("Удаление счета невозможно!\r\nСчёт уже был сформирован", "Удаление исходящего счёта", MessageBoxIcon.Exclamation);
                                    }
                                    // Kind 2 bypasses the case-count test. For any other kind, a
                                    // null count or any non-zero count refuses. For example, kind
                                    // 1 with SluchCount 3 throws, and kind 1 with 0 passes.
                                    if (schetOut.SchetKind.Value != 2 && (schetOut.SluchCount.IsNull || schetOut.SluchCount.Value != 0)) {
                                        throw new RaldaVia.Exceptions.ClientInformationException("Удаление счета невозможно!\r\nСуществуют случаи счета от МО, которые попали в данный исходящий счет", "Удаление исходящего счёта", MessageBoxIcon.Exclamation);
                                    }
                                }
                                // For a kind-1 bill whose main bill has an outer act, that act's
                                // IsCreatedCorrect flag is set to false and a save for it is
                                // queued.
                                if (schetOut.SchetMain != null && schetOut.SchetMain.OuterAct != null && schetOut.SchetKind.Value == 1) {
                                    schetOut.SchetMain.OuterAct.IsCreatedCorrect.Value = false;
                                    process.Add(SaveProcess.Create(schetOut.SchetMain.OuterAct));
                                }
                            }

                            // Read before the closed-bill test; any non-null value under
                            // EconomistCashiering lets a closed bill through.
                            object curerEconomistCashiering = process.GetParameterValue("EconomistCashiering");
                            // A new fetch list replaces the ones set in the type-specific checks
                            // above and loads what the shared checks and cleanup need.
                            bo.FetchAttributes = new PathsCollection(SCHET.silSchetFile);
                            bo.FetchAttributes.Add(SCHET.sichStatus);
                            bo.FetchAttributes.Add(SCHET.silSchetSum);
                            bo.FetchAttributes.Add(SCHET.silSchetActFile);
                            bo.FetchAttributes.Add(SCHET.sicSchetDocuments);
                            bo.Fetch(true, true);
                            SCHET schet = (SCHET)bo;
                            // Refuses when the bill is not a TEMP_SCHET, its status is set and
                            // equals 1, and no EconomistCashiering value is present. A null status
                            // never triggers this refusal.
                            if (!(bo is TEMP_SCHET) && !schet.Status.IsNull && schet.Status.Value == 1 && curerEconomistCashiering == null) {
                                throw new RaldaVia.Exceptions.ClientInformationException("Удаление счета невозможно!\r\nСчет закрыт.", "Удаление счёта", MessageBoxIcon.Exclamation);
                            }

                            // Blocks the delete if any expertise bill row for this bill belongs to
                            // an expertise that either has a null GeneratedBy or already has
                            // medical requests. The Or group is wrapped in an And together with
                            // the bill match.
                            Criteria criteria = new Criteria(ConditionType.Or);
                            criteria.Add(new Path(MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise, MEDICAL_EXPERTISE.sichGeneratedBy).Equality(new ConstOperand(null)));
                            criteria.Add(new CriterionChildExists("IES.MEDICAL_REQUEST", new Path(MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise, MEDICAL_EXPERTISE.sicMedicalRequests)));
                            Criteria criteria1 = new Criteria();
                            criteria1.Add(criteria);
                            criteria1.Add(MEDICAL_EXPERTISE_SCHET.sipSchet.Equality(new BaseObjectOperand(bo)));
                            Query query = new Query("IES.MEDICAL_EXPERTISE_SCHET", criteria1);
                            QueryResult qr = query.Run();
                            if (qr.Count > 0) {
                                throw new RaldaVia.Exceptions.ClientInformationException("Удаление счета невозможно!\r\nСчёт вошёл в отбор.", "Удаление счёта", MessageBoxIcon.Exclamation);
                            }
                            // Once every check has passed, the sum and act-file references are
                            // cleared on the loaded bill.
                            schet.SchetSum = null;
                            schet.SchetActFile = null;
                            if (bo is OMS_SCHET) {
                                // For OMS bills only, the bill is also removed from the shared
                                // SchetZapIdentificationHolder current holder.
                                SchetZapIdentificationHolder.CurrentHolder.RemoveThread((SCHET)bo);
                            }

                            ((SCHET)bo).SchetDocuments.RemoveAll();
                            // A kernel delete child for the bill is queued with Params holding
                            // IsFull = 1, after the documents collection has been emptied.
                            Process p = KernelDeleteProcess.Create(bo);
                            p.SetParameterValue("Params", new Hashtable() { ["IsFull"] = 1 });
                            process.Add(p);
                        }
                        else if (bo is SCHET_ACT) {
                            SCHET_ACT sa = bo as SCHET_ACT;
                            sa.FetchAttributes = new PathsCollection();
                            sa.FetchAttributes.Add(SCHET_ACT.sicSchetActItems);
                            sa.Fetch();
                            sa.SchetActItems.RemoveAll();
                        }
                        else if (bo is SCHET_ACT_ITEM) {
                            SCHET_ACT_ITEM sai = bo as SCHET_ACT_ITEM;
                            sai.FetchAttributes = new PathsCollection();
                            sai.FetchAttributes.Add(SCHET_ACT_ITEM.sipSchetSluch);
                            sai.Fetch();
                            // The case linked to the act item has its reference to the item
                            // cleared and a save queued. With no linked case nothing else happens.
                            SCHET_SLUCH ss = sai.SchetSluch;
                            if (ss != null) {
                                ss.SchetActItem = null;
                                process.Add(SaveProcess.Create(ss));
                            }
                        }
                        else if (bo is SIGNED_MESSAGE) {
                            SIGNED_MESSAGE sm = bo as SIGNED_MESSAGE;
                            sm.FetchAttributes = new PathsCollection();
                            sm.FetchAttributes.Add(SIGNED_MESSAGE.sicSignedActFiles);
                            sm.Fetch();
                            sm.SignedActFiles.RemoveAll();
                        }
                        else if (bo is SMO_EXPERTISE_ACT) {
                            SMO_EXPERTISE_ACT sa = bo as SMO_EXPERTISE_ACT;
                            Hashtable parameters = new Hashtable();
                            parameters.Add("ActID", sa.PrimaryKey);
                            // Only the act key is passed, and the procedure call is queued on the
                            // delete process.
                            process.Add(ExecStoredProcedureProcess.Create("sp_DropSmoAct", parameters));
                        }
                        else if (bo is TARIFF_AGREEMENT) {
                            TARIFF_AGREEMENT ta = bo as TARIFF_AGREEMENT;
                            ta.FetchAttributes = new PathsCollection();
                            ta.FetchAttributes.Add(TARIFF_AGREEMENT.sicTariffGroups);
                            ta.FetchAttributes.Add(TARIFF_AGREEMENT.sicAgreementCoefficients);
                            // Groups are fetched both alone and with their tariffs. Coefficients
                            // are emptied first, then each group's tariffs, then the groups
                            // themselves.
                            ta.FetchAttributes.Add(new Path(TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs));
                            ta.Fetch();
                            ta.AgreementCoefficients.RemoveAll();
                            foreach (TARIFF_GROUP tg in ta.TariffGroups) {
								tg.AgreementTariffs.RemoveAll();
							}
							ta.TariffGroups.RemoveAll();
                        }
                        else if (bo is TARIFF_GROUP) {
                            TARIFF_GROUP tg = bo as TARIFF_GROUP;
                            tg.FetchAttributes = new PathsCollection();
                            tg.FetchAttributes.Add(TARIFF_GROUP.sicAgreementTariffs);
							tg.Fetch();
							// Empties the loaded tariffs of the group.
							tg.AgreementTariffs.RemoveAll();
                        }
                        else if (bo is VMP_DIRECT_LIST) {
                            Hashtable parameters = new Hashtable();
                            parameters.Add("DirectListID", bo.PrimaryKey);
                            process.Add(ExecStoredProcedureProcess.Create("sp_VMPDirectListDelete", parameters));
                        }
                        else if (bo is XML_REPORT) {
                            XML_REPORT xmlReport = bo as XML_REPORT;
                            xmlReport.FetchAttributes = new PathsCollection();
                            xmlReport.FetchAttributes.Add(new Path(XML_REPORT.sicXmlReportResults));
                            xmlReport.FetchAttributes.Add(new Path(XML_REPORT.sicXmlReportTemplates));
                            xmlReport.Fetch();
                            xmlReport.XmlReportResults.RemoveAll();
                            xmlReport.XmlReportTemplates.RemoveAll();

                        }
                        else if (bo is ZAGS_PACK) {
                            ZAGS_PACK zagsPack = bo as ZAGS_PACK;
                            zagsPack.FetchAttributes = new PathsCollection();
                            zagsPack.FetchAttributes.Add(ZAGS_PACK.sichStatus);
                            zagsPack.Fetch();
                            // A closed pack with status 1 is stopped with process.Abort rather
                            // than an exception. Any other status queues the delete procedure with
                            // the pack key.
                            if (zagsPack.Status.Value == 1) {
                                process.Abort("Удаление невозможно! Пакет закрыт.");
                            }
                            else {
                                Hashtable parameters = new Hashtable();
                                parameters.Add("PackID", zagsPack.PrimaryKey);
                                process.Add(ExecStoredProcedureProcess.Create("sp_DeleteZAGSFile", parameters));
                            }
                        }
                        else if (bo is PAYMENT_ORDER_PACK_FILE) {
                            Hashtable parameters = new Hashtable();
                            parameters.Add("FileID", bo.PrimaryKey);
                            // Only the file key is passed, and the drop procedure is queued.
                            process.Add(ExecStoredProcedureProcess.Create("sp_DropPaymentOrderZip", parameters));
                        }
						else if (bo is DOCUMENT_MAIN) {
							DOCUMENT_MAIN document = bo as DOCUMENT_MAIN;
							document.FetchAttributes = new PathsCollection();
							// Attachments are loaded and emptied.
							document.FetchAttributes.Add(new Path(DOCUMENT_MAIN.sicDocumentAttachments));
							document.Fetch();
							document.DocumentAttachments.RemoveAll();
						}
                    }
                }
            } else if (stage == NotifyStage.Done) {
                // Done stage: only Delete processes on BaseObject instances are handled, with two
                // cases.
                if (process.Object is BaseObject) {
                    BaseObject bo = (BaseObject)process.Object;
                    if (process.Name == "Delete") {
                        if (bo is MIN_CBRF) {
                            // Deleting a MIN_CBRF entry resets the prices held by the current
                            // CompanySettingsHolder.
                            CompanySettingsHolder.CurrentHolder.ResetPrices();
                        }
                        else if (bo is OUTER_ACT_ITEM) {
                            // Reads back the bill stored under Schet during parameter checking and
                            // runs the recalculation procedure with its key at this point.
                            IXRARIX.Entities.SCHET schet = process.GetParameterValue("Schet") as IXRARIX.Entities.SCHET;
                            Hashtable parameters = new Hashtable();
                            parameters.Add("SchetID", schet.PrimaryKey);
                            ExecStoredProcedureProcess.Run("sp_SchetWithOuterActRecalc", parameters);
                        }
                    }
                }
            }
        }
    }
}
