using System;
using System.Collections.Generic;
using System.IO;
using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using dotNetX;
using EntityTypeLookup;
using FilterModel;
using GEst.Expression;
using IXRARIX.Entities;
using QueryModel;
using ResultModel;
using ValueModel;
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// Diagram step that distributes an incoming invoice's cases into outgoing invoices. Which
    /// distribution runs is chosen by flag files named in the company settings.
    /// </summary>
    internal class SchetMtrOutCreateProcessItem : ProcessItem
    {
        public SchetMtrOutCreateProcessItem(BaseProcessItem other)
            : base(other)
        {
            Dictionary<string, ProcessItemParameter> parameters = this.Parameters;
            string name = "WithErrors"; 
            ProcessItemParameter param = new ProcessItemParameter();
            param.Name = "WithErrors";
            param.Category = "Раскассировать с ошибками";
            param.Type = typeof(bool);
            param.DefaultValue = false;
            CollectionHelper.TryAddToDictionary(parameters, name, param);
        }

        public SchetMtrOutCreateProcessItem()
            : this(new BaseProcessItem())
        {
        }

        /// <summary>
        /// Set by the "WithErrors" parameter added in the constructor, which defaults to false. It
        /// is passed only to the full distribution.
        /// </summary>
        private bool WithErrors
        {
            get => (bool) this.Parameters["WithErrors"].Value;
        }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            _ = (ProcessInfo) baseInfo;
            IProcessObjectWrapper processObject = (IProcessObjectWrapper) basePo;
            PROCESS_OBJECT_SCHET pos = (PROCESS_OBJECT_SCHET) processObject.GetObject();
            PROCESS_OBJECT_SCHET po;
            try
            {
                IXRARIX.Entities.COMPANY_SETTINGS companySettings = IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.Get()[0];
                MTR_SCHET_LPU schetLpu = pos.GetSchet() as MTR_SCHET_LPU;
                if (schetLpu != null)
                {
                    ((SCHET)pos.GetSchet()).LoadFull(SCHET.sichStatus);
                    pos.GetSchet().LockMe();
                    // Status 1 marks a closed invoice, so a closed incoming invoice is refused
                    // before anything is deleted or redistributed.
                    if (Convert.ToInt32(pos.GetSchet().GetStatus()) == 1)
                        throw new Exception("Работа с закрытым счетом невозможна.");
                    ConditionGroup conditions = new ConditionGroup();
                    DeathInfoQuery zapQuery = new DeathInfoQuery();
                    zapQuery.EntityTypeName = "IES.SCHET_ZAP";
                    zapQuery.Path = new Path(SCHET.sicSchetZaps);
                    DeathInfoQuery sluchQuery = new DeathInfoQuery();
                    sluchQuery.Path = new Path(SCHET_ZAP.sicSchetSluchs);
                    sluchQuery.EntityTypeName = "IES.SCHET_SLUCH";
                    // Finds this invoice's cases through the MTR_SCHET_SLUCH link to the OMS case,
                    // then to its entry and its invoice.
                    sluchQuery.Condition = new FilterCondition(
                        new Path(new ExpressionCore.PathSegment[]
                        {
                            new EntityReference("IES.MTR_SCHET_SLUCH"),
                            MTR_SCHET_SLUCH.sipOmsSchetSluch,
                            SCHET_SLUCH.sipSchetZap,
                            SCHET_ZAP.sipSchet
                        }),
                        new EntityValue(pos.GetSchet(), null));
                    zapQuery.Condition = sluchQuery;
                    conditions.Add(zapQuery);
                    // Only closed (status 1) outgoing invoices block the run. Cases in open
                    // outgoing invoices are deleted below.
                    conditions.Add(new FilterCondition(new Path(SCHET.sichStatus), new ConstantValue(1)));
                    EntityQuery query = new EntityQuery("IES.MTR_SCHET_OUT", conditions);
                    // This is an existence test: one row is enough, so a count of 1 means at least
                    // one closed outgoing invoice holds these cases.
                    query.Top = 1;
                    query.CountOnly = true;
                    if (query.Execute().Count == 1)
                        throw new Exception("Существуют раскассированные случаи в закрытых исходящих счетах, их удаление невозможно");

                    // When the flag file exists, the invoice only gets status 8 and its
                    // distributed cases are kept. Otherwise earlier cases are deleted before the
                    // status becomes 1.
                    if (!string.IsNullOrEmpty(companySettings.CashieringMtrFlagFile) && File.Exists(companySettings.CashieringMtrFlagFile))
                        schetLpu.UpdateStatus(8);
                    else
                    {
                        CashieringHelper.DeleteCashieredCases(CashieringHelper.GetCashieredCaseIds(pos.GetSchet(), null) as List<Guid>);
                        schetLpu.UpdateStatus(1);
                    }
                }
                else
                {
                    OMS_SCHET schet = pos.GetSchet() as OMS_SCHET;
                    if (schet != null)
                    {
                        // Full distribution runs a separate process. Its result, when present, is
                        // the outgoing invoice, treated here as an MTR_SCHET_LPU.
                        if (!string.IsNullOrEmpty(companySettings.FullTfomsCashieringFlagFile) && File.Exists(companySettings.FullTfomsCashieringFlagFile))
                        {
                            Process process = new Process("FullTFOMSCashiering", schet);
                            process.SetParameter("WithErrors", this.WithErrors);
                            ProcessOutput processOutput = process.RunProcess();
                            if (processOutput.GetResult(process) != null)
                            {
                                SCHET schetOut = (SCHET) processOutput.GetResult(process);
                                // As in the branch above, the outgoing invoice's cases are cleared
                                // and it is marked closed unless the flag file is present.
                                if (!File.Exists(companySettings.CashieringMtrFlagFile))
                                {
                                    CashieringHelper.DeleteCashieredCases(CashieringHelper.GetCashieredCaseIds(schetOut, null) as List<Guid>);
                                    ((MTR_SCHET_LPU) schetOut).UpdateStatus(1);
                                }
                            }

                            schet.UpdateStatus(1);
                        }
                        else if (File.Exists(companySettings.SmoCashieringFlagFile))
                        {
                            new Process("CasheringBySMO", schet).RunProcess();
                            schet.UpdateStatus(1);
                        }
                    }
                }

                // The new process object carries over routing, queue, file and invoice identity
                // parameters, so later steps see the same values as the incoming object.
                po = (PROCESS_OBJECT_SCHET) ObjectHelper.CreateEntity("IES.PROCESS_OBJECT_SCHET", pos.GetSession());
                po.Save();
                po.SetParameter(PROCESS_IMPORT_OBJECT.siaRoutingKey, pos.GetParameter(PROCESS_IMPORT_OBJECT.siaRoutingKey));
                po.SetParameter(PROCESS_IMPORT_OBJECT.siaIntegrationQueueKey, pos.GetParameter(PROCESS_IMPORT_OBJECT.siaIntegrationQueueKey));
                po.SetParameter(PROCESS_IMPORT_OBJECT.siaFilePath, pos.GetParameter(PROCESS_IMPORT_OBJECT.siaFilePath));
                po.SetParameter(PROCESS_IMPORT_OBJECT.siaFilename, pos.GetParameter(PROCESS_IMPORT_OBJECT.siaFilename));
                po.SetParameter(PROCESS_IMPORT_OBJECT.siaOuterID, pos.GetParameter(PROCESS_IMPORT_OBJECT.siaOuterID));
                po.SetParameter(PROCESS_IMPORT_OBJECT.sichLoadType, pos.GetParameter(PROCESS_IMPORT_OBJECT.sichLoadType));
                po.SetParameter(PROCESS_IMPORT_OBJECT.sichLoadFrom, pos.GetParameter(PROCESS_IMPORT_OBJECT.sichLoadFrom));
                po.SetParameter(PROCESS_IMPORT_OBJECT.sichLoadMode, pos.GetParameter(PROCESS_IMPORT_OBJECT.sichLoadMode));
                po.SetParameter(PROCESS_OBJECT_SCHET.siaNSCHET, pos.GetParameter(PROCESS_OBJECT_SCHET.siaNSCHET));
                po.SetParameter(PROCESS_OBJECT_SCHET.siaCODE, pos.GetParameter(PROCESS_OBJECT_SCHET.siaCODE));
                po.SetParameter(PROCESS_OBJECT_SCHET.siaYEAR, pos.GetParameter(PROCESS_OBJECT_SCHET.siaYEAR));
                po.SetParameter(PROCESS_OBJECT_SCHET.siaCODE_MO, pos.GetParameter(PROCESS_OBJECT_SCHET.siaCODE_MO));
                po.SetParameter(PROCESS_OBJECT_SCHET.siaDSCHET, pos.GetParameter(PROCESS_OBJECT_SCHET.siaDSCHET));
                po.SetParameter(PROCESS_OBJECT_SCHET.siaPLAT, pos.GetParameter(PROCESS_OBJECT_SCHET.siaPLAT));
                po.SetCompanySettings(EntityLinks.Create<COMPANY_SETTINGS>(companySettings, null));
                po.GetProcessState().SetIsRemoteService(false);
                po.SetSchet(EntityLinks.Create<SCHET>(pos.GetSchet(), null));
                processObject.SetResult(po);
            }
            catch (Exception ex)
            {
                // Only MTR_SCHET_LPU invoices get status 5 and a message to their LPU. Every
                // failure is rethrown wrapped.
                if (pos.GetSchet() is MTR_SCHET_LPU)
                {
                    ((MTR_SCHET_LPU) pos.GetSchet()).UpdateStatus(5);
                    pos.GetSchet().GetLPU().GetMessenger().SendMessage(ex.GetMessage());
                }

                throw new Exception("Ошибка в диаграмме процессов", ex);
            }

            // The lock is released only when this session holds it.
            if (pos.GetSchet().IsLockedByMe())
                pos.GetSchet().UnlockMe();
        }
    }
}
