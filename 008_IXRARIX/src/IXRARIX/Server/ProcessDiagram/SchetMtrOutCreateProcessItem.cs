/*
 * Runs one diagram step over a process object that wraps an invoice. For an MTR_SCHET_LPU invoice
 * it takes the static lock for the invoice id and refuses to go on if the invoice is closed or if
 * its cases already sit in a closed MTR_SCHET_OUT invoice; it then sets the new status. For an
 * OMS_SCHET invoice it may start the FullTFOMSCashiering or CasheringBySMO process. Afterwards a
 * new PROCESS_OBJECT_SCHET is built in the same apartment from the source object's attributes,
 * saved, and put back into the process object. On failure an MTR_SCHET_LPU invoice gets status 5
 * and a load-history entry, and the lock is released in finally only if it was taken.
 */
using System;
using System.Collections.Generic;
using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using dotNetX;
using GEst.Expression;
using GEst.Threading;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// Diagram step that distributes an incoming invoice's cases into outgoing invoices. Which
    /// distribution runs is chosen by flags of the company settings (IsManualMTRCashering, IsFullTfomsCashering, IsCasheringBySmo).
    /// </summary>
    internal class SchetMtrOutCreateProcessItem : ProcessItem
    {
        /// <summary>The invoices being distributed, by invoice id (the other model's LockMe/UnlockMe).</summary>
        private static readonly Locker<Guid> SchetLocker = new Locker<Guid>();

        /// <summary>
        /// Registers the boolean WithErrors parameter with a default of false under the same key
        /// that the WithErrors getter reads back.
        /// </summary>
        public SchetMtrOutCreateProcessItem(BaseProcessItem other)
            : base(other)
        {
            Dictionary<string, ProcessItemParameter> parameters = this.Parameters;
            string name = "WithErrors"; 
            ProcessItemParameter param = new ProcessItemParameter();
            param.Name = "WithErrors";
            param.Description = "Раскассировать с ошибками";
            param.SystemType = typeof(bool);
            param.Value = false;
            parameters.TryAddToDictionary(name, param);
        }

        /// <summary>
        /// Goes through the copying constructor with an empty BaseProcessItem, so WithErrors is
        /// registered here too.
        /// </summary>
        public SchetMtrOutCreateProcessItem()
            : this(new BaseProcessItem())
        {
        }

        /// <summary>
        /// Unboxes the parameter value, so a non-bool value throws; it is passed on only to
        /// FullTFOMSCashiering.
        /// </summary>
        private bool WithErrors
        {
            get => (bool) this.Parameters["WithErrors"].Value;
        }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            // The result is discarded, but the cast still throws when the step gets an info of
            // another type.
            _ = (ProcessInfo) baseInfo;
            ProcessObject processObject = (ProcessObject) basePo;
            PROCESS_OBJECT_SCHET pos = (PROCESS_OBJECT_SCHET) processObject.Object;
            // Lets finally tell whether Wait was reached, since an exception can be thrown
            // earlier, before the invoice is an MTR_SCHET_LPU or during Fetch.
            bool locked = false;
            PROCESS_OBJECT_SCHET po;
            try
            {
                IXRARIX.Entities.COMPANY_SETTINGS companySettings = IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.GetValues()[0];
                MTR_SCHET_LPU schetLpu = pos.Schet as MTR_SCHET_LPU;
                if (schetLpu != null)
                {
                    // The invoice is fetched first, because SchetID is the lock key and Status is
                    // checked just after.
                    pos.Schet.Fetch(true);
                    // Paired with Set in finally, this keeps two runs over the same invoice id
                    // from working on it at once.
                    SchetLocker.Wait(pos.Schet.SchetID.Value);
                    locked = true;
                    if (Convert.ToInt32(pos.Schet.Status.Value) == 1)
                        throw new Exception("Работа с закрытым счетом невозможна.");
                    // Matches MTR_SCHET_OUT invoices with status 1 that hold a record with a case
                    // whose OMS case (seen as MTR_SCHET_SLUCH) belongs to a record of this
                    // incoming invoice.
                    Criteria conditions = new Criteria();
                    CriterionChildExists zapQuery = new CriterionChildExists();
                    zapQuery.EntityName = "IES.SCHET_ZAP";
                    zapQuery.Path = new Path(SCHET.sicSchetZaps);
                    CriterionChildExists sluchQuery = new CriterionChildExists();
                    sluchQuery.Path = new Path(SCHET_ZAP.sicSchetSluchs);
                    sluchQuery.EntityName = "IES.SCHET_SLUCH";
                    sluchQuery.Condition = new Criterion(
                        new Path(new ILexem[]
                        {
                            new StepAs("IES.MTR_SCHET_SLUCH"),
                            MTR_SCHET_SLUCH.sipOmsSchetSluch,
                            SCHET_SLUCH.sipSchetZap,
                            SCHET_ZAP.sipSchet
                        }),
                        new ConstOperand(pos.Schet));
                    zapQuery.Condition = sluchQuery;
                    conditions.Add(zapQuery);
                    conditions.Add(new Criterion(new Path(SCHET.sichStatus), new ConstOperand(1)));
                    Query query = new Query("IES.MTR_SCHET_OUT", conditions);
                    // Only existence matters, so at most one row is fetched, and a count of 1
                    // means at least one closed outgoing invoice holds such a case.
                    query.Top = 1;
                    if (query.Run().Count == 1)
                        throw new Exception("Существуют раскассированные случаи в закрытых исходящих счетах, их удаление невозможно");

                    // When IsManualMTRCashering is set, the invoice only gets status 8 and its
                    // distributed cases are kept. Otherwise earlier cases are deleted before the
                    // status becomes 1.
                    if (CompanySettingsProcess.GetBoolParamValue("IsManualMTRCashering"))
                        schetLpu.UpdateStatus(8);
                    else
                    {
                        // The earlier distributed cases of this invoice are collected and deleted;
                        // the check above has already ensured that none of them sits in a closed
                        // outgoing invoice.
                        CashieringHelper.DeleteCashieredCases(CashieringHelper.GetCashieredCaseIds(pos.Schet, null));
                        schetLpu.UpdateStatus(1);
                    }
                }
                else
                {
                    OMS_SCHET schet = pos.Schet as OMS_SCHET;
                    if (schet != null)
                    {
                        if (CompanySettingsProcess.GetBoolParamValue("IsFullTfomsCashering"))
                        {
                            // The run gets the step's WithErrors value; its output, keyed by the
                            // process, is the outgoing invoice, or null when none was produced.
                            Process process = new Process("FullTFOMSCashiering", schet);
                            process.SetParameterValue("WithErrors", this.WithErrors);
                            ProcessOutput processOutput = process.Run();
                            if (processOutput[process] != null)
                            {
                                // The result is cast to MTR_SCHET_LPU below, so a result of
                                // another type throws; the catch then sets no status 5, because
                                // the incoming invoice is an OMS_SCHET.
                                SCHET schetOut = (SCHET) processOutput[process];
                                // As in the branch above, the outgoing invoice's cases are cleared
                                // and it is marked closed unless IsManualMTRCashering is set.
                                if (!CompanySettingsProcess.GetBoolParamValue("IsManualMTRCashering"))
                                {
                                    CashieringHelper.DeleteCashieredCases(CashieringHelper.GetCashieredCaseIds(schetOut, null));
                                    ((MTR_SCHET_LPU) schetOut).UpdateStatus(1);
                                }
                            }

                            // The incoming invoice is set to status 1 whether or not the process
                            // returned an outgoing invoice.
                            schet.UpdateStatus(1);
                        }
                        else if (CompanySettingsProcess.GetBoolParamValue("IsCasheringBySmo"))
                        {
                            // The output of CasheringBySMO is not read; with neither flag set the
                            // OMS invoice keeps its status, but the process object is still
                            // rebuilt below.
                            new Process("CasheringBySMO", schet).Run();
                            schet.UpdateStatus(1);
                        }
                    }
                }

                // The replacement object is created in the source object's apartment and takes the
                // import routing, file, load and invoice header attributes one by one, so a new
                // attribute has to be copied here as well.
                po = PROCESS_OBJECT_SCHET.GetInstance(true, pos.Apartment);
                po.SetAttribute(PROCESS_IMPORT_OBJECT.siaRoutingKey, pos.GetAttribute(PROCESS_IMPORT_OBJECT.siaRoutingKey));
                po.SetAttribute(PROCESS_IMPORT_OBJECT.siaIntegrationQueueKey, pos.GetAttribute(PROCESS_IMPORT_OBJECT.siaIntegrationQueueKey));
                po.SetAttribute(PROCESS_IMPORT_OBJECT.siaFilePath, pos.GetAttribute(PROCESS_IMPORT_OBJECT.siaFilePath));
                po.SetAttribute(PROCESS_IMPORT_OBJECT.siaFilename, pos.GetAttribute(PROCESS_IMPORT_OBJECT.siaFilename));
                po.SetAttribute(PROCESS_IMPORT_OBJECT.siaOuterID, pos.GetAttribute(PROCESS_IMPORT_OBJECT.siaOuterID));
                po.SetAttribute(PROCESS_IMPORT_OBJECT.sichLoadType, pos.GetAttribute(PROCESS_IMPORT_OBJECT.sichLoadType));
                po.SetAttribute(PROCESS_IMPORT_OBJECT.sichLoadFrom, pos.GetAttribute(PROCESS_IMPORT_OBJECT.sichLoadFrom));
                po.SetAttribute(PROCESS_IMPORT_OBJECT.sipImportRecord, pos.GetAttribute(PROCESS_IMPORT_OBJECT.sipImportRecord));
                po.SetAttribute(PROCESS_OBJECT_SCHET.siaNSCHET, pos.GetAttribute(PROCESS_OBJECT_SCHET.siaNSCHET));
                po.SetAttribute(PROCESS_OBJECT_SCHET.siaCODE, pos.GetAttribute(PROCESS_OBJECT_SCHET.siaCODE));
                po.SetAttribute(PROCESS_OBJECT_SCHET.siaYEAR, pos.GetAttribute(PROCESS_OBJECT_SCHET.siaYEAR));
                po.SetAttribute(PROCESS_OBJECT_SCHET.siaCODE_MO, pos.GetAttribute(PROCESS_OBJECT_SCHET.siaCODE_MO));
                po.SetAttribute(PROCESS_OBJECT_SCHET.siaDSCHET, pos.GetAttribute(PROCESS_OBJECT_SCHET.siaDSCHET));
                po.SetAttribute(PROCESS_OBJECT_SCHET.siaPLAT, pos.GetAttribute(PROCESS_OBJECT_SCHET.siaPLAT));
                po.CompanySettings = companySettings.GetTheSame();
                // The program's process object has no process state (the other model's
                // GetProcessState().SetIsRemoteService(false)): it runs here, not in a remote service.
                po.Schet = pos.Schet.GetTheSame();
                // Saved before it replaces the step's object, so the next step receives a
                // persisted object.
                po.Save();
                processObject.Object = po;
            }
            catch (Exception ex)
            {
                // Any exception in the try, the two refusals above included, marks an
                // MTR_SCHET_LPU invoice with status 5 and records the message in its load history.
                if (pos.Schet is MTR_SCHET_LPU)
                {
                    ((MTR_SCHET_LPU) pos.Schet).UpdateStatus(5);
                    SchetZapIdentificationHolder.UpdateSchetLoadHistory(pos.Schet.SchetID.Value, ex.Message);
                }

                // The original exception is kept as the inner exception.
                throw new Exception("Ошибка в диаграмме процессов", ex);
            }
            finally
            {
                // The lock is released only when this run holds it.
                if (locked)
                    SchetLocker.Set(pos.Schet.SchetID.Value);
            }
        }
    }
}
