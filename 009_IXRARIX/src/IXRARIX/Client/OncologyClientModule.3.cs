/*
 * Registers the oncology monitoring commands on the client and carries them out. InitializeModule
 * adds the commands and a placement, and GetCommandParameters declares which process names, paired
 * with which object type strings, the module answers to. ProcessClientCommand then dispatches on
 * the process name: it opens forms for OncologyMonitor or OncologySchet objects, runs the monitor
 * update, or marks a schet's person as on expertise. AddMenuCommands hides delete and clone for
 * these objects and offers the expertise command under the same test that ProcessClientCommand
 * applies before saving.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using GEst.Client.ClientModules;
using RaldaVia.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using IXRARIX.Client.UserControls;
using GEst.UI.Common;
using ASTBase.ServiceUser.Entities;
using IXRARIX.Entities.Extending;
using IXRARIX.SDProcessing;

namespace IXRARIX.Client
{
    public partial class OncologyClientModule : ClientModuleBase, IRIASClientModule
    {        
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
            // The flag is true only when the features table holds a non-null value under this key,
            // and only then does the update command appear in the administrator service menu.
            this.IsOncologyMonitorUpdate = features["IsOncologyMonitorUpdate"] != null;
            if (this.IsOncologyMonitorUpdate)
            {
                commands["Модуль Администратора/Сервис"].Add(new Command("Обновить монитор онкологии", OncologyMonitorUpdate));
            }

            GEst.Client.Configuration.CommandPlacements.Add(new GEst.Client.ClientModules.CommandPlacement("Мониторинг онкологии", "SetTreeLinks", string.Empty));

            IXRARIX.ClientWork.CommandEvent onkmCommand = new ClientWork.CommandEvent()
            {
                Name = "Мониторинг онкологии",
                CommandName = "IXRARIX.ONCOLOGY_MONITOR",
                Context = this.Context
            };
            commands.Add(IXRARIX.Client.Commands.CommandCreator.GetCommand(Command.FromEvent(onkmCommand)));
        }

        public static bool IsLoaded()
        {
            return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Client.ModuleProcessKey("IXRARIX", "OncologyClientModule"));
        }

        /// <summary>
        /// Each entry pairs a process name with an object type string and extends the base list.
        /// ProcessClientCommand must handle the same names.
        /// </summary>
        public override List<RaldaVia.Client.CommandParameter> GetCommandParameters()
        {
            List<RaldaVia.Client.CommandParameter> parameters = base.GetCommandParameters();

            parameters.Add(new CommandParameter("COMMAND_OPEN_FORM", "IXRARIX.ONCOLOGY_MONITOR"));
            parameters.Add(new CommandParameter("COMMAND_OPEN_FORM", "IXRARIX.ONCOLOGY_SLUCH"));

            parameters.Add(new CommandParameter(AddToExpertise, "IXRARIX.ONCOLOGY_SLUCH"));
            
            // The null type string means the update command is not tied to an object type.
            parameters.Add(new CommandParameter(OncologyMonitorUpdate, (string)null));
            return parameters;
        }

        public override void ProcessClientCommand(Process process, ProcessOutput processOutput)
        {
            var context = process.GetParameter("Context");
            BusinessObject subject = null;
            if (process.Object is BusinessObject)
                subject = (BusinessObject)process.Object;
            string processName = process.Name;
            if (processName == "COMMAND_OPEN_FORM")
            {
                IForm form = null;
                // A null or non-BusinessObject process object leaves form null, so no child
                // process is added.
                if (subject != null)
                {
                    if (subject is OncologyMonitor)
                    {
                        form = new OncologyMonitorForm();
                        form.Data = subject;
                        // The monitor form is forced read-only regardless of the user's rights.
                        form.ForceReadOnly = true;
                    }
                    else if (subject is OncologySchet)
                    {
                        OncologySchet sch = subject as OncologySchet;
                        // The schet is reloaded with only its Person batch and opened directly
                        // through OncologyForm.OpenForm, so form stays null and no
                        // COMMAND_OPEN_FORM child is queued for it.
                        sch.SetLoadOptions(new LoadOptions());
                        sch.LoadOptions.SetDefaultProperties(LoadProperty.None);
                        sch.LoadOptions.AddBatch(new LoadBatch(OncologySchet.PersonProperty));
                        sch.Reload();
                        Infrastructure.Forms.Oncology.OncologyForm.OpenForm(sch.InternalBlob, false, Context);
                    }
                }
                if (form != null)
                {
                    process.Add(new Process("COMMAND_OPEN_FORM", form));
                }
                // Each handled branch clears SendOnServer, so the command is finished on the
                // client.
                process.SendOnServer = false;
            }
            else if (processName == OncologyMonitorUpdate)
            {
                Process p = new Process("OncologyProcess");
                p.SetIndicationMode(true, true, true, 100, "Обновление онкологического монитора...");
                // The message box is shown only after Run returns, so it follows the update run.
                p.Run();
                System.Windows.Forms.MessageBox.Show("Обновление онкологического регистра завершено", "Обновление онкологического монитора");
                process.SendOnServer = false;
            }
            else if (processName == AddToExpertise)
            {
                OncologySchet subjectOSch = subject as OncologySchet;
                if (subjectOSch != null)
                {
                    subjectOSch.SetLoadOptions(new LoadOptions());
                    // Reloading with Person and IsOnExpertise makes the test below read current
                    // values rather than whatever was loaded for the list.
                    subjectOSch.LoadOptions.AddBatch(new LoadBatch(new EntityProperty[] { OncologySchet.PersonProperty, OncologySchetPerson.IsOnExpertiseProperty }));
                    subjectOSch.Reload();

                    if (subjectOSch.InternalBlob != null)
                    {
                        // For example, a person that is not a licensed org and already has
                        // IsOnExpertise true is skipped with no save. If IsOnExpertise is false,
                        // it is set to true and saved. A licensed org is set and saved every time.
                        if (subjectOSch.InternalBlob.Person.IsEtoLicensedOrg() || !subjectOSch.InternalBlob.Person.IsOnExpertise)
                        {
                            subjectOSch.InternalBlob.Person.IsOnExpertise = true;
                            ((BusinessObject)subjectOSch.InternalBlob).Save();
                        }
                    }
                }
                process.SendOnServer = false;
            }
        }

        /// <summary>
        /// Метод вызывается в момент формирования меню для объекта data объекта RaldaVia.Forms.DataFormBase.
        /// </summary>
        /// <param name="collection">Коллекция команд</param>
        /// <param name="bo">Бизнес-объект для которого появилось меню</param>
        /// <param name="context">Контекст</param>
        /// <param name="requestType">Тип запроса команд</param>
        public void AddMenuCommands(CommandCollection collection, BusinessObject bo, string context, RaldaVia.Client.CommandRequestType requestType)
        {
            // Delete and clone are removed for both oncology object types before any command is
            // added.
            if (bo is OncologyMonitor || bo is OncologySchet)
            {
                collection.Remove(BusinessObject.DeleteCommand);
                collection.Remove(BusinessObject.CloneCommand);
            }
            OncologySchet oSch = bo as OncologySchet;
            if (oSch != null)
            {
                switch (requestType)
                {
                    // In the schet list the command is offered without checking the person, and
                    // the check is made when ProcessClientCommand runs it.
                    case CommandRequestType.InSchetList:
                        collection.Add(Command.CreateProcessCommand("Выставить на экспертизу", AddToExpertise), null, null);
                        break;
                    default:
                        // Elsewhere the command is shown only under the same condition as the save
                        // in ProcessClientCommand, and never when InternalBlob is null.
                        if (oSch.InternalBlob != null)
                        {
                            if (oSch.InternalBlob.Person.IsEtoLicensedOrg() || !oSch.InternalBlob.Person.IsOnExpertise)
                            {
                                collection.Add(Command.CreateProcessCommand("Выставить на экспертизу", AddToExpertise), null, null);
                            }
                        }
                        break;
                }                
            }
        }
    }
}
