/*
 * Runs a multi-step process that registers fact recalculation records for selected ids, then
 * processes them by linking one process per record plus a follow-up refresh step. Execute
 * dispatches on the current step name, Commit writes the registration through a stored procedure,
 * and OnChildProcessAbort refreshes the settings holder. The register step stores a flag and the
 * setting id as process parameters in Execute, and Commit reads them back, so Execute must run
 * first for that step. Unknown step names go to the base class.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Smev;
using RaldaVia.Tools;
using IXRARIX.Entities;
using PlanFactCalculation;

namespace FactRecalcProcesses
{
    internal class FactRecalcProcess : ProcessBase
    {
        public override List<ActionDescriptor> GetProcessSteps()
        {
            // Base steps come first, followed by the register step and then the processing step.
            List<ActionDescriptor> lstProcessSteps = base.GetProcessSteps();
            lstProcessSteps.Add(new ActionDescriptor("RegisterFactRecalcInfoProcess", null));
            lstProcessSteps.Add(new ActionDescriptor("ProcessFactRecalcInfo", null));
            return lstProcessSteps;
        }
        public override void Execute(Process process, ProcessOutput output)
        {
            string processName = ProcessXmlHelper.GetProcessName(process);
            switch (processName)
            {
                case "ProcessFactRecalcInfo":
                    EntityParameter factCalcSetting = default(EntityParameter);
                    // The step does nothing unless a setting is found and carries no error.
                    if (ProcessUtils.TryGetFactCalcSetting(this, ref factCalcSetting) && factCalcSetting.Error == null)
                    {
                        // Filters recalculation records by the setting's id; the selected columns
                        // are id then object id, the order that fields[0] and fields[1] below
                        // depend on.
                        ModificationContext mc = new ModificationContext("IES.FACT_RECALC_INFO",
                                new FilterClause(Constants.EntityProperties.FactRecalcInfo.FactCalcSetting,
                                    new ConstantPredicate(factCalcSetting.Value.Id)));
                        mc.Columns = new ExpertiseCommand(new Condition[]
                        {
                            Constants.EntityProperties.FactRecalcInfo.Id,
                            Constants.EntityProperties.FactRecalcInfo.ObjectId
                        });
                        // Snapshot isolation gives the search a consistent view of the rows while
                        // other transactions change them.
                        mc.IsolationLevel = System.Data.IsolationLevel.Snapshot;
                        List<object[]> res = Context.ExecuteSearch(mc);
                        // With no matching rows, neither per-record processes nor the refresh
                        // process is created.
                        if (res.Count > 0)
                        {
                            List<Guid> lstProcessed = new List<Guid>();
                            foreach (object[] fields in res)
                            {
                                Entity frci = Context.LoadEntity("IES.FACT_RECALC_INFO", fields[0]);
                                ProcessXmlHelper.AddLinkedProcess(process, ProcessManager.GetProcess(frci));
                                // For example, two records with object ids A and B link two
                                // processes here and later one refresh process built for [A, B].
                                lstProcessed.Add((Guid)fields[1]);
                            }
                            // Created after the loop so it receives the full object id list, and
                            // linked after all the per-record processes.
                            Process newProcess = ProcessManager.CreateProcess(factCalcSetting.Value.Id, lstProcessed, true);
                            ProcessXmlHelper.SetProcessName(newProcess, "RefreshFactCalcSettingHolder", "RefreshFactCalcSettingHolder");
                            ProcessXmlHelper.AddLinkedProcess(process, newProcess);
                        }
                    }
                    break;
                case "RefreshFactCalcSettingHolder":
                    {
                        List<string> lstErrors;
                        // The holder is refreshed only when this check returns false and reports
                        // no errors.
                        if (FactRecalcInfoUtils.CheckChildrenProcessResult(PlanFactCalculationHolder.ProcessName, process, output, out lstErrors))
                            return;
                        if (lstErrors.Count > 0)
                            return;
                        ExternalService.RefreshFactCalcSettingsHolder(this);
                        break;
                    }
                case "RegisterFactRecalcInfoProcess":
                    // A missing or non-Guid selection ends the step early, which also keeps
                    // Commit's cast from running because the flag is never set.
                    if (!(ProcessXmlHelper.GetSelectedIds(process) is IEnumerable<Guid>))
                        return;
                    List<string> lstErrors2;
                    if (FactRecalcInfoUtils.CheckChildrenProcessResult(PlanFactCalculationHolder.ProcessName, process, output, out lstErrors2))
                        return;
                    EntityParameter registeredSetting = default(EntityParameter);
                    if (lstErrors2.Count > 0 || !ProcessUtils.TryGetFactCalcSetting(this, ref registeredSetting) || registeredSetting.Error != null)
                        return;
                    // Commit only registers when this flag is true, so any early return above
                    // skips registration.
                    ProcessXmlHelper.SetProcessParameter(process, "IsRecalcInfoTransaction", true);
                    ProcessXmlHelper.SetProcessParameter(process, "IES.FACT_CALC_SETTING", registeredSetting.Value.Id);
                    ProcessXmlHelper.SetRefreshPage(process, true);
                    break;
                default:
                    base.Execute(process, output);
                    break;
            }
        }
        public override void Commit(Process process, ProcessOutput output)
        {
            switch (ProcessXmlHelper.GetProcessName(process))
            {
                case "RegisterFactRecalcInfoProcess":
                    // The pattern matches only a boxed true, so a missing or null parameter skips
                    // registration.
                    if (ProcessXmlHelper.GetParameterValue(process, "IsRecalcInfoTransaction") is true)
                    {
                        var lstIds = (IEnumerable<Guid>)ProcessXmlHelper.GetSelectedIds(process);
                        // Builds an ids element with one id child per selected Guid; two ids give
                        // two id elements, and an empty selection gives an empty ids element.
                        var xml = new System.Xml.XmlDocument();
                        var idsXml = xml.AppendChild(xml.CreateElement("ids"));
                        foreach (var id in lstIds)
                        {
                            idsXml.AppendChild(xml.CreateElement("id")).InnerText = $"{id}";
                        }
                        // Reads the setting id stored during Execute and unboxes it to a Guid.
                        var factCalcSettingGuid = (Guid)ProcessXmlHelper.GetParameterValue(process, "IES.FACT_CALC_SETTING");
                        var parameters = new System.Collections.Hashtable
                        {
                            { "setting", factCalcSettingGuid },
                            { "ids", xml.OuterXml }
                        };

                        // The procedure receives the setting id and the serialized id list as its
                        // two parameters.
                        Context.ExecuteNonQuery("sp_RegisterFactRecalcInfo", parameters);
                    }
                    break;
                default:
                    base.Commit(process, output);
                    break;
            }
        }
        public override void OnChildProcessAbort(Process process, ProcessOutput output)
        {
            switch (ProcessXmlHelper.GetProcessName(process))
            {
                case "RegisterFactRecalcInfoProcess":
                    // When a child aborts during registration, the settings holder is still
                    // refreshed.
                    ExternalService.RefreshFactCalcSettingsHolder(this);
                    break;
                default:
                    base.OnChildProcessAbort(process, output);
                    break;
            }
        }
    }
}
