/*
 * Adds "Ценообразование/Планирование" menu commands and handles fact-calculation processes on the
 * client. "SchetItemFactCalculating" records the keys of the selected objects on the head process,
 * so only the first handler in a chain runs one mass calculation for all of them. That calculation
 * uses the current closed FACT_CALC_SETTING. The two recalculation processes turn the selected
 * objects into ID lists: periods run asynchronously against the main form, values synchronously.
 * GetRequiredAttributes names the attributes that DefineCommands reads before it offers the
 * recalculation commands. IsMonthPeriodType asks the server configuration for the plan-section
 * period type.
 */
namespace IXRARIX.Client
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using IXRARIX.Entities;
    using GEst.UI.Common;
    using IXRARIX.Processes.PlanFact;
    using GEst.Client;
    using GEst.Common.Interfaces.FactCalculating;

    internal partial class SchetItemFactCalculatingClientModule : ClientModuleBase, GEst.Common.Interfaces.Schemas.IClientSchema, ISchetItemFactCalculatingModule
    {
        public override void DefineMenu(RaldaVia.Client.CommandCollection commands, System.Collections.Hashtable features)
        {
            var folder = commands.GetGroup("Ценообразование/Планирование");
            folder.Add(Command.CreateCommand(new
            {
                Name = "Расчёт фактических показателей",
                Process = "IES.FACT_CALC_SETTING",
                _Enabled = true,
                MultySelect = false
            }));
            folder.Add(Command.CreateCommand(new
            {
                Name = "Контроль объемов",
                Process = "IES.PLAN_CUT_DICTIONARY",
                _Enabled = true,
                MultySelect = false
            }));
        }

        /// <summary>
        /// Checks the client module registry for the key ("IES",
        /// "SchetItemFactCalculatingClientModule").
        /// </summary>
        public static bool IsLoaded()
        {
            return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new GEst.Common.ClientModulesKey("IES", "SchetItemFactCalculatingClientModule"));
        }

        public override List<DefaultProcessUpdateRule> GetDefaultUpdateRules()
        {
            var res = base.GetDefaultUpdateRules();

            res.Add(new DefaultProcessUpdateRule("SchetItemFactCalculating"));
            res.Add(new DefaultProcessUpdateRule("RecalculateFactPeriodsProcess", "IES.FACT_CALC_SETTING"));
            res.Add(new DefaultProcessUpdateRule("RecalculateFactValuesProcess", "IES.SCHET_SLUCH"));
            res.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.FACT_CALC_SETTING"));
            res.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.PLAN_CUT_DICTIONARY"));
            return res;
        }

        public override void NeedForProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (process.Name == "SchetItemFactCalculating")
            {
                process.SendOnServer = false;
                // The list stored on the head process acts as a once-only guard. Example: a GROUP
                // with three sub-processes for three SCHET objects; the first handler collects all
                // three keys, and the next two find the list and return at once.
                var doneItems = process.GetHeadProcess().GetParameterValue("ItemFactCalculating") as List<Guid>;
                if (doneItems != null) return;
                doneItems = new List<Guid>();
                // The list is stored before it is filled; because the same list object is then
                // added to, later handlers see the full set.
                process.GetHeadProcess().SetParameterValue("ItemFactCalculating", doneItems);
                // Inside a GROUP every sibling whose Object is a BusinessObject is collected;
                // otherwise only this process's own object is. Either way PrimaryKey must be a
                // Guid.
                if (process.ParentProcess != null && process.ParentProcess.Name == "GROUP")
                {
                    foreach (var subProcess in process.ParentProcess)
                    {
                        var bo = ((RaldaVia.Common.Process)subProcess).Object as RaldaVia.Client.BusinessObject;
                        if (bo != null)
                            doneItems.Add((Guid)bo.PrimaryKey);
                    }
                }
                else
                {
                    var item = (RaldaVia.Client.BusinessObject)process.Object;
                    doneItems.Add((Guid)item.PrimaryKey);
                }

                IXRARIX.Entities.FACT_CALC_SETTING closedFactCalcSetting;
                // Without a closed setting nothing is calculated, yet the keys stay recorded, so
                // the other processes in the group still skip.
                if (FactCalcSettingHolder.CurrentHolder.TryGetClosedSetting(out closedFactCalcSetting))
                {
                    var dataProcess = CreateSchetItemFactMassProcess.Create(closedFactCalcSetting.FactCalcSettingID.Value, doneItems, true, false);
                    dataProcess.Run();
                }
            }
            else
            if (process.Name == "RecalculateFactPeriodsProcess")
            {
                process.StopProcessing = true;
                // Each child's Object is cast to FACT_CALC_SETTING; null objects give null through
                // ?. and are filtered out before the IDs reach the recalculation. Errors from the
                // async run go to ExceptionHandler.Catch.
                RecalculateFactPeriodsProcess.Create(
                            process.Select(p => ((IXRARIX.Entities.FACT_CALC_SETTING)p.Object)?.FactCalcSettingID.Value)
                            .Where(g => g.HasValue)
                            .Cast<Guid>())
                    .RunAsync(RaldaVia.Client.UserInterface.MainForm.Form,null,GEst.Client.ExceptionHandler.Catch);
            }
            else 
            if (process.Name == "RecalculateFactValuesProcess")
            {
                process.StopProcessing = true;
                // The same ID extraction for SCHET_SLUCH, but the list is built with ToList and
                // the process runs synchronously.
                RecalculateFactValuesProcess.Create(
                            process.Select(p => ((IXRARIX.Entities.SCHET_SLUCH)p.Object)?.SchetSluchID.Value)
                            .Where(g => g.HasValue)
                            .Cast<Guid>().ToList())
                    .Run();
            }
            else if (process.Name == "COMMAND_OPEN_FORM")
            {
                var bo = process.Object as BusinessObject;
                // A missing or non-BusinessObject object returns before SendOnServer is cleared.
                if (bo == null) return;
                var context = process.GetParameter<string>("Context");

                IForm form = null;
                switch (bo.Description.Name)
                {
                    case "IES.FACT_CALC_SETTING":
                        var factCalcSetting = bo as IXRARIX.Entities.FACT_CALC_SETTING;
                        // Periods are ordered by PeriodYear, then PeriodValue, and the query runs
                        // before the form is created.
                        var orderBy = new GEst.SeleneDataAccess.BusinessObjectPropertyOrder();
                        orderBy.AddOrderProperty(FACT_CALC_SETTING.siaPeriodYear);
                        orderBy.AddOrderProperty(FACT_CALC_SETTING.sichPeriodValue);
                        factCalcSetting.__SetOrderBy(orderBy);
                        bo.__QueryExecute(false);
                        form = new FactCalculatingForm();
                        break;
                    case "IES.PLAN_CUT_DICTIONARY":
                        form = new PlanCutDictionaryForm();
                        var cutDict = (IXRARIX.Entities.PLAN_CUT_DICTIONARY)process.Object;
                        // A new dictionary without a setting is linked to the current closed
                        // setting, but only when that setting has no PlanCutDictionary yet.
                        if (cutDict.IsNew && cutDict.FactCalcSetting == null)
                        {
                            IXRARIX.Entities.FACT_CALC_SETTING setting;
                            if (FactCalcSettingHolder.CurrentHolder.TryGetClosedSetting(out setting) && setting.PlanCutDictionary == null)
                            {
                                cutDict.FactCalcSetting = setting;
                            }
                        }
                        break;
                }
                if (form != null)
                {
                    form.Data = bo;
                    form.SchemaComponent = this;
                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                }
                process.SendOnServer = false;
            }
        }

        /// <summary>
        /// Returns IsClosed for FACT_CALC_SETTING and ReestrCloseInfo for SCHET, the two attributes
        /// DefineCommands checks. Any other context or object name gives an empty collection.
        /// </summary>
        public IXRARIX.Entities.FACT_CALC_SETTING.__AttributesCollection GetRequiredAttributes(GEst.Common.Interfaces.ContextItem context)
        {
            var result = new IXRARIX.Entities.FACT_CALC_SETTING.__AttributesCollection();
            var cicarc = context as GEst.UI.Common.CompareItemsContext;
            if (cicarc != null)
            {
                switch (cicarc.CompareBusinessObjectName)
                {
                    case "IES.FACT_CALC_SETTING":
                        result.__AddProperty(FACT_CALC_SETTING.siaIsClosed);
                        break;
                    case "IES.SCHET":
                        result.__AddProperty(SCHET.silReestrCloseInfo);
                        break;
                }
            }
            return result;
        }

        public void DefineCommands(RaldaVia.Client.CommandCollection collection, RaldaVia.Client.BusinessObject bo, string context, CompareType requestType)
        {
            if (bo is IXRARIX.Entities.FACT_CALC_SETTING)
            {
                var factCalcSetting = bo as IXRARIX.Entities.FACT_CALC_SETTING;
                // For the Current request type the command is always offered; for other types only
                // when IsClosed is non-null. SCHET follows the same rule with ReestrCloseInfo, and
                // SCHET_SLUCH always gets its command.
                if (requestType == CompareType.Current || factCalcSetting.IsClosed != null)
                    collection.Add(RaldaVia.Client.Command.CreateCommand("Пересчитать фактические показатели", "RecalculateFactPeriodsProcess"));
            }
            else if (bo is IXRARIX.Entities.SCHET)
            {
                var schet = bo as IXRARIX.Entities.SCHET;
                if (requestType == CompareType.Current || schet.ReestrCloseInfo != null)
                    collection.Add(RaldaVia.Client.Command.CreateCommand("Пересчитать фактические показатели", "SchetItemFactCalculating"));
            }
            else if (bo is IXRARIX.Entities.SCHET_SLUCH)
            {
                collection.Add(RaldaVia.Client.Command.CreateCommand("Пересчитать фактические показатели", "RecalculateFactValuesProcess"));
            }
        }

        /// <summary>
        /// Runs ServerConfigurationProcess with "GetPlanSectionPeriodType" and reads the result
        /// entry for that same process. It returns null when there is no result or the value is not
        /// a bool.
        /// </summary>
        internal static bool? IsMonthPeriodType()
        {
            var factSectionQueryProcess = new Process("ServerConfigurationProcess", "GetPlanSectionPeriodType");
            var res = factSectionQueryProcess.Run();
            if (res != null)
            {
                var value = res[factSectionQueryProcess];
                if (value is bool isMonthPeriodType) return isMonthPeriodType;
            }
            return null;
        }
    }
}
