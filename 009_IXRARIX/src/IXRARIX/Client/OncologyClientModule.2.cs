/*
 * Wires an oncology monitoring feature into the client. OnApply adds the menu commands and the
 * form placement, and SubscribedPredicates lists the process and form names this module handles.
 * OnExecute dispatches on the process name: it opens the monitor form, prepares case data, runs
 * the monitor update, or marks a case's linked record for expertise. CollectCommands trims and
 * extends the command list shown for monitor and case objects. The IsOncologyMonitorUpdate flag
 * set in OnApply decides whether the update command appears in the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using IXRARIX.Entities;
using IXRARIX.Entities.Imported;
using GEst.UI.Common;
using GEst.Expression;
using GEst.Client.ClientModules;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Client;

namespace IXRARIX.Client
{
    public partial class OncologyClientModule : ClientModuleBase, ICommandsCollector
    {
        public override void OnApply(Collection<Command> commands, Hashtable features)
        {
            // Any non-null value stored under this key turns the flag on, including a boxed false;
            // only a missing key or a null value leaves it off.
            IsOncologyMonitorUpdate = features[nameof(IsOncologyMonitorUpdate)] != null;

            // The update command is added under the admin service menu only when the feature flag
            // is on. The placement and open command below are registered either way.
            if (IsOncologyMonitorUpdate)
                commands.FindRootCommand("Модуль Администратора/Сервис")
                .Add(new Command("Обновить монитор онкологии", OncologyMonitorUpdate));

            GEst.Client.Configuration.CommandPlacements.Add(new GEst.Client.ClientModules.CommandPlacement("Мониторинг онкологии", "SetTreeLinks", string.Empty));
            Command open = new Command {Id = "Мониторинг онкологии", FormName = "IXRARIX.ONCOLOGY_MONITOR", CommandContext = Context };
            commands.Add(DXComponentsProcessor.RegisterCommandElement(open));
        }

        public static bool IsLoaded()
        {
            // The qualified id is built from nameof, giving "IXRARIX" and "OncologyClientModule".
            return ClientModulesProcessor.IsModuleLoaded(new QualifiedId(nameof(IXRARIX), nameof(OncologyClientModule)));
        }

        public override List<SubscribedPredicate> SubscribedPredicates()
        {
            // The base list is extended, so inherited subscriptions stay in place.
            var result = base.SubscribedPredicates();
            result.Add(new SubscribedPredicate("COMMAND_OPEN_FORM", "IXRARIX.ONCOLOGY_MONITOR"));
            result.Add(new SubscribedPredicate("COMMAND_OPEN_FORM", "IXRARIX.ONCOLOGY_SLUCH"));
            result.Add(new SubscribedPredicate(AddToExpertise, "IXRARIX.ONCOLOGY_SLUCH"));
            result.Add(new SubscribedPredicate(OncologyMonitorUpdate));
            return result;
        }

        public override void OnExecute(Process process, ProcessOutput processOutput)
        {
            var context = process.GetParameter("Context");

            // bo stays null when the process object is not a GBaseObject. In that case
            // COMMAND_OPEN_FORM opens nothing.
            GBaseObject bo = null;
            if (process.Object is GBaseObject)
                bo = process.Object as GBaseObject;

            GEst.UI.Common.IForm form;

            string name = process.Name;

            if (name == "COMMAND_OPEN_FORM")
            {
                form = null;
                if (bo != null)
                {
                    // A monitor object gets its own form, bound to the object and forced
                    // read-only.
                    if (bo is ONCOLOGY_MONITOR)
                    {
                        form = new OncologyMonitorForm();
                        form.Data = bo;
                        form.ForceReadOnly = true;
                    }
                    else if (bo is ONCOLOGY_SLUCH)
                    {
                        (bo as ONCOLOGY_SLUCH).dsetFillInfo(new RaldaVia.Entities.dsetFillSettings());
                        (bo as ONCOLOGY_SLUCH).columnsPaths.AddFrameColumn(COMPILED_MKB.siaIS_TUMOR.Path);
                        (bo as ONCOLOGY_SLUCH).columnsPaths.AddPath(new Path(ONCOLOGY_SLUCH.sipSchetSluch));
                        (bo as ONCOLOGY_SLUCH).columnsPaths.Validate();
                        O.cRM.Fill((bo as ONCOLOGY_SLUCH).SchetSluch, false, Context);
                    }
                }

                // The case branch above never creates a form; it only fills the case and its
                // linked SchetSluch. So for a case, no child open-form process is added here.
                if (form != null)
                {
                    process.Add(new Process("COMMAND_OPEN_FORM", form));
                }

                // Every handled branch sets this to false, so handling stays on the client.
                process.SendOnServer = false;
            }
            else if (name == OncologyMonitorUpdate)
            {
                Process oncologyProcess = new Process("OncologyProcess");
                // Indication is turned on with a message before Run.
                oncologyProcess.SetIndicationMode(true, true, true, 100, "Обновление онкологического монитора...");
                oncologyProcess.Run();

                // The completion message is shown after Run returns.
                MessageBox.Show("Обновление онкологического регистра завершено", "Обновление онкологического монитора");

                process.SendOnServer = false;
            }
            else if (name == AddToExpertise)
            {
                // The path to SchetSluch's IsToExpertise is added and validated before SchetSluch
                // is read below.
                if (bo is ONCOLOGY_SLUCH)
                {
                    (bo as ONCOLOGY_SLUCH).dsetFillInfo(new RaldaVia.Entities.dsetFillSettings());
                    (bo as ONCOLOGY_SLUCH).columnsPaths.AddPath(new Path(ONCOLOGY_SLUCH.sipSchetSluch, SCHET_SLUCH.siaIsToExpertise));
                    (bo as ONCOLOGY_SLUCH).columnsPaths.Validate();
                    // When there is no linked SchetSluch, nothing is changed or saved.
                    // SendOnServer is still cleared below.
                    if ((bo as ONCOLOGY_SLUCH).SchetSluch != null)
                    {
                        // The condition is true when the flag is false or null, so a true
                        // flag is left as it is. A false or null flag is set to true and saved.
                        if ((bo as ONCOLOGY_SLUCH).SchetSluch.IsToExpertise == false || (bo as ONCOLOGY_SLUCH).SchetSluch?.IsToExpertise == null)
                        {
                            (bo as ONCOLOGY_SLUCH).SchetSluch.IsToExpertise = true;
                            (bo as ONCOLOGY_SLUCH).SchetSluch.Save();
                        }
                    }
                }
                process.SendOnServer = false;
            }

        }

        /// <summary>
        /// Добавление команд для работы в Онкологическом мониторе
        /// </summary>
        public void CollectCommands(GEst.UI.Common.ICommandCollection collection, GBaseObject bo, string context, GEst.Common.RequestType requestType)
        {
            // Open and ImportFile are removed for both monitor and case objects.
            if (bo is ONCOLOGY_MONITOR || bo is ONCOLOGY_SLUCH)
            {
                collection.removeCommand(GEst.Client.Constants.CommandId.Open);
                collection.removeCommand(GEst.Client.Constants.CommandId.ImportFile);
            }

            if (bo is ONCOLOGY_SLUCH)
            {
                // For request type 0, the command is added without checking SchetSluch or its
                // flag. Executing it then changes nothing if the flag is already true or
                // SchetSluch is null.
                if (requestType == 0)
                {
                    collection.addCommand(new Command("Выставить на экспертизу", AddToExpertise), null, null);
                }
                else
                {
                    // A case with no SchetSluch gets no expertise command for nonzero request
                    // types.
                    if ((bo as ONCOLOGY_SLUCH).SchetSluch != null)
                    {
                        // Same condition as the execute handler. For requests other than 0, the
                        // command is offered only when execution would set the flag.
                        if ((bo as ONCOLOGY_SLUCH).SchetSluch.IsToExpertise == false || (bo as ONCOLOGY_SLUCH).SchetSluch?.IsToExpertise == null)
                        {
                            collection.addCommand(new Command("Выставить на экспертизу", AddToExpertise), null, null);
                        }
                    }
                }
            }
        }
    }
}
