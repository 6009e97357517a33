/*
 * Adds planning list commands and handles client-side processes for the SchetItemFactCalculating
 * recalculation and for the fact-calculation and plan-cut forms. GetProcessKeys declares the
 * recalc process and two form types, and DefineCommands offers the recalc command on SCHET
 * objects. Prepare runs the recalculation once per head process by storing the collected ids as a
 * head-process parameter that later calls find. The closed setting from FactCalcSettingHolder
 * supplies the setting id for recalculation and a default for new plan-cut dictionaries.
 * IsMonthPeriodType asks the server for a plan section period flag.
 */
#region Using directives

using System;
using System.Collections.Generic;
using GEst.UI.Common;
using IXRARIX.Entities;
using GEst.Client.ClientModules;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.SDProcessing;

#endregion

namespace IXRARIX.Client
{
    internal class SchetItemFactCalculatingClientModule : ClientModuleBase, IContextCommandProvider
    {
        public override void InitializeModule(RaldaVia.Commands.Commands commands,
            System.Collections.Hashtable features)
        {
            // Both list commands go into the planning group found by this path string.
            var cmdGroup = commands[ "Ценообразование/Планирование"];

            var command = new OpenListCommand( "Расчёт фактических показателей", "IES.FACT_CALC_SETTING");
            cmdGroup.Add( command);

            command = new OpenListCommand( "Контроль объемов", "IES.PLAN_CUT_DICTIONARY");
            cmdGroup.Add( command);
        }

        /// <summary>
        /// Reports whether this module is loaded, using a key built from the IES component and this
        /// class's name.
        /// </summary>
        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded( new ComponentKey( "IES",
                nameof(SchetItemFactCalculatingClientModule)));
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            var result = base.GetProcessKeys();
            // Registered by name alone, with no data type.
            result.Add( new ProcessKey( "SchetItemFactCalculating"));
            result.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.FACT_CALC_SETTING"));
            result.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.PLAN_CUT_DICTIONARY"));
            return result;
        }

        public override void Prepare( RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            BaseObject bo = null;
            if(process.Object is BaseObject)
                bo = (BaseObject)process.Object;
            switch( process.Name)
            {
                case "SchetItemFactCalculating":
                    {
                        process.SendOnServer = false;
                        // The head-process parameter acts as a once-per-run guard: the first
                        // process to arrive stores a new list and does the work, and any later one
                        // finds the list and returns. For example, a GROUP of three SCHET
                        // processes yields one mass process over three ids, and the second and
                        // third processes return here.
                        var list = process.GetHeadProcess().GetParameterValue( "ItemFactCalculating") as List<Guid>;
                        if(list != null)
                            return;
                        list = new List<Guid>();
                        // The list is stored before it is filled, so the guard holds even when the
                        // closed-setting check below breaks out.
                        process.GetHeadProcess().SetParameterValue( "ItemFactCalculating", list);
                        // Under a GROUP parent, the ids of all sibling objects are taken, the
                        // current one among them. Items whose object is not a BaseObject are
                        // skipped.
                        if(process.ParentProcess != null && process.ParentProcess.Name == "GROUP")
                        {
                            foreach( RaldaVia.Common.Process item in process.ParentProcess.Processes)
                            {
                                var instance = item.Object as BaseObject;
                                if(instance != null)
                                    list.Add((Guid)instance.PrimaryKey);
                            }
                        }
                        else
                        {
                            // Outside a GROUP only the current object's key is used, so that
                            // object must be a BaseObject whose PrimaryKey is a Guid.
                            list.Add( (Guid)( (BaseObject)process.Object ).PrimaryKey);
                        }
                        Entities.FACT_CALC_SETTING data;
                        // Without a closed calc setting, nothing is recalculated. The list stays
                        // stored, so later siblings in the same group still return early.
                        if(!FactCalcSettingHolder.CurrentHolder.TryGetClosedSetting( out data))
                            break;
                        // One mass process covers all collected ids under the closed setting's id
                        // and is run at once.
                        IXRARIX.Processes.CreateSchetItemFactMassProcess.Create( data.FactCalcSettingID.Value, list, true, false)
                                          .Run();
                    }
                    break;
                case "COMMAND_OPEN_FORM":
                    {
                        var context = process.GetParameter( "Context");
                        GEst.UI.Common.IForm form = null;
                        // bo is null when the object is not a BaseObject, so this branch
                        // expects a BaseObject to be given.
                        switch(bo.DataName)
                        {
                            case "IES.FACT_CALC_SETTING":
                                {
                                    // Only FactCalculatingForm is shown.
                                    form = new FactCalculatingForm();
                                }
                                break;
                            case "IES.PLAN_CUT_DICTIONARY":
                                {
                                    form = new PlanCutDictionaryForm();
                                    var dictionary = (PLAN_CUT_DICTIONARY)process.Object;
                                    Entities.FACT_CALC_SETTING settingsData;
                                    // A new dictionary with no setting gets the closed setting,
                                    // but only when that setting has no dictionary yet.
                                    if(dictionary.IsNew && dictionary.FactCalcSetting == null
                                       && FactCalcSettingHolder.CurrentHolder.TryGetClosedSetting( out settingsData)
                                       && settingsData.PlanCutDictionary == null)
                                        dictionary.FactCalcSetting = settingsData;
                                }
                                break;
                        }
                        // Unmatched types add no child process, but they still fall through to
                        // clearing SendOnServer.
                        if(form == null)
                            break;
                        form.Data = bo;
                        process.Add( new RaldaVia.Common.Process( "COMMAND_OPEN_FORM", form));
                    }
                    break;
                default:
                    // Other process names return without touching SendOnServer.
                    return;
            }
            process.SendOnServer = false;
        }

        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // In the SchetItemFactCut context, the delete command is removed from SCHET_ITEM_FAKT
            // objects. The comparison is case-sensitive, and a null context skips it.
            if(bo is SCHET_ITEM_FAKT && context != null && context.Equals( "SchetItemFactCut"))
                collection.RemoveByName( BaseObject.DeleteObjectCommandName);
            if(bo is SCHET)
            {
                // In list views the recalc command is always offered. In a single-object view it
                // is offered only when the invoice's register is closed (as its copy
                // SchetItemFactCalculatingClientModule.cs checks).
                if(requestType == GEst.CommandsRequestType.ListContextMenu)
                {
                    collection.Add( GEst.Common.ProcessCommand.CreateForObject( "Пересчитать фактические показатели",
                        "SchetItemFactCalculating"));
                    return;
                }
                if(bo != null && ( (SCHET)bo ).ReestrCloseInfo != null)
                    collection.Add( GEst.Common.ProcessCommand.CreateForObject( "Пересчитать фактические показатели",
                        "SchetItemFactCalculating"));
            }
        }

        /// <summary>
        /// Returns the server's answer to GetPlanSectionPeriodType when it is a bool. It returns
        /// null when there is no output or the value has another type, so callers must handle three
        /// states.
        /// </summary>
        internal static bool? IsMonthPeriodType()
        {
            var process = new RaldaVia.Common.Process( "ServerConfigurationProcess", "GetPlanSectionPeriodType");
            var output = process.Run();
            if(output != null)
            {
                // The output is indexed by the process that was run, to fetch that process's
                // result.
                var value = output[ process];
                if(value is bool)
                    return (bool)value;
            }
            return null;
        }
    }
}
