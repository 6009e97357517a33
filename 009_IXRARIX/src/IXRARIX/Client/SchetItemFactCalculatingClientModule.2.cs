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
    /// <summary>
    /// Handles the fact-indicator recalculation for bills and bill items, and the forms for the
    /// calc settings and the volume-control dictionary.
    /// </summary>
    internal class SchetItemFactCalculatingClientModule : ClientModuleBase, IContextCommandProvider
    {
        public override void InitializeModule(RaldaVia.Commands.Commands commands,
            System.Collections.Hashtable features)
        {
            var cmdGroup = commands[ "Ценообразование/Планирование"];

            var command = new GEst.UI.SimpleCommand()
                          {
                              Name = "Расчёт фактических показателей"
                              , TypeName = "IES.FACT_CALC_SETTING"
                              , IsDefaultCommand = true
                              , IsVisibleOnlyOnServer = false
                          };
            cmdGroup.Add( GEst.UI.SimpleCommand.CreatePath( command));

            command = new GEst.UI.SimpleCommand()
                      {
                          Name = "Контроль объемов"
                          , TypeName = "IES.PLAN_CUT_DICTIONARY"
                          , IsDefaultCommand = true
                          , IsVisibleOnlyOnServer = false
                      };
            cmdGroup.Add( GEst.UI.SimpleCommand.CreatePath( command));
        }

        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded( new QualifiedName( "IES",
                nameof(SchetItemFactCalculatingClientModule)));
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            var result = base.GetProcessKeys();
            result.Add( new ProcessKey( "SchetItemFactCalculating"));
            result.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.FACT_CALC_SETTING"));
            result.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.PLAN_CUT_DICTIONARY"));
            return result;
        }

        public override void Prepare( RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            BusinessObject bo = null;
            if(process.Object is BusinessObject)
                bo = (BusinessObject)process.Object;
            switch( process.Name)
            {
                case "SchetItemFactCalculating":
                    {
                        process.SendOnServer = false;
                        // When several objects are selected, the command runs once for each item
                        // of a GROUP. The Guid list kept on the head process makes only the first
                        // run collect all the ids and start one recalculation. Later runs find the
                        // list and return.
                        var list = process.GetHeadProcess().GetParameterValue( "ItemFactCalculating") as List<Guid>;
                        if(list != null)
                            return;
                        list = new List<Guid>();
                        process.GetHeadProcess().SetParameterValue( "ItemFactCalculating", list);
                        // Under a GROUP parent, the ids of all sibling business objects are taken,
                        // the current one among them. Items whose object is not a BusinessObject
                        // are skipped.
                        if(process.ParentProcess != null && process.ParentProcess.Name == "GROUP")
                        {
                            foreach( RaldaVia.Common.Process item in process.ParentProcess)
                            {
                                var instance = item.Object as BusinessObject;
                                if(instance != null)
                                    list.Add(instance.Id);
                            }
                        }
                        else
                        {
                            list.Add( ( (BusinessObject)process.Object ).Id);
                        }
                        Entities.FactCalcSettingsData data;
                        // Without calc settings, nothing is recalculated. The list stays stored,
                        // so later siblings in the same group still return early.
                        if(!FactCalcSettingsProvider.TryGetFactCalcSettingsData( out data))
                            break;
                        FactCalcUpdateData.UpdateSchetItem( data.MkhMedOrganizationForSelf.Id, list, true)
                                          .Run();
                    }
                    break;
                case "COMMAND_OPEN_FORM":
                    {
                        var context = process.GetParameter( "Context");
                        GEst.UI.Common.IForm form = null;
                        // bo is null when the object is not a BusinessObject, so this branch
                        // expects a BusinessObject to be given.
                        switch(bo.GetBusinessObjectActualType().ToEntityName())
                        {
                            case "IES.FACT_CALC_SETTING":
                                {
                                    // Both Open and the form-open method codes are queued, and the
                                    // default form is turned off so that only FactCalculatingForm
                                    // is shown.
                                    var action = new BoMethodAction();
                                    action.AddMethodCode( MethodCodes.Open);
                                    action.AddMethodCode( ConstData.FormMethodCodes.ProcessCommand_OpenForm);
                                    bo.AddActionForProcess( action);
                                    bo.SetShowDefaultForm( false);
                                    form = new FactCalculatingForm();
                                }
                                break;
                            case "IES.PLAN_CUT_DICTIONARY":
                                {
                                    form = new PlanCutDictionaryForm();
                                    var dictionary = (PlanCutDictionary)process.Object;
                                    Entities.FactCalcSettingsData settingsData;
                                    // A new dictionary with no setting gets the current settings,
                                    // but only when those settings have no parent.
                                    if(dictionary.IsNew && dictionary.FactCalcSetting == null
                                       && FactCalcSettingsProvider.TryGetFactCalcSettingsData( out settingsData)
                                       && settingsData.Parent == null)
                                        dictionary.FactCalcSetting = settingsData;
                                }
                                break;
                        }
                        if(form == null)
                            break;
                        form.Data = bo;
                        process.Add( new RaldaVia.Common.Process( "COMMAND_OPEN_FORM", form));
                    }
                    break;
                // Unknown names return before the final SendOnServer assignment, so they keep
                // whatever routing they already had.
                default:
                    return;
            }
            process.SendOnServer = false;
        }

        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // In the "SchetItemFactCut" context, cut rows cannot be deleted from the list.
            if(bo is SchetItemFactCut && context != null && context.Equals( "SchetItemFactCut"))
                collection.Remove( BusinessObject.DeleteCommand);
            if(bo is Schet || bo is SchetItem)
            {
                // In list views the recalc command is always offered. In a single-object view it
                // is offered only when the object is linked to a bill. That relies on Schet and
                // SchetItem both implementing ISchetLinked.
                if(requestType == MaintenanceRequestType.List)
                {
                    collection.Add( GEst.UI.SimpleCommand.Create( "Пересчитать фактические показатели",
                        "SchetItemFactCalculating"));
                    return;
                }
                if(bo != null && ( (ISchetLinked)bo ).Schet != null)
                    collection.Add( GEst.UI.SimpleCommand.Create( "Пересчитать фактические показатели",
                        "SchetItemFactCalculating"));
            }
        }

        /// <summary>
        /// Returns null when the server gives no output or no bool. Callers have to treat null as
        /// unknown rather than false.
        /// </summary>
        internal static bool? IsMonthPeriodType()
        {
            var process = new RaldaVia.Common.Process( "ServerConfigurationProcess", "GetPlanSectionPeriodType");
            var output = process.Run();
            if(output != null)
            {
                var value = output[ process];
                if(value is bool)
                    return (bool)value;
            }
            return null;
        }
    }
}
