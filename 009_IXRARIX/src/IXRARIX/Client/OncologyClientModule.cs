/*
 * Registers an oncology monitoring list and an optional admin refresh command, then handles this
 * module's processes on the client. InitializeModule adds the commands, and GetProcessKeys
 * declares which process and object-type pairs reach Prepare. Prepare branches on the process
 * name, and each branch clears SendOnServer so nothing is sent to the server. DefineCommands
 * shapes the command set for monitor and case objects. The constant process names tie the menu and
 * admin commands to their Prepare branches.
 */
namespace IXRARIX.Client
{
    public partial class OncologyClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Serves as both the custom command's process name and a switch label in Prepare, so the
        /// two uses must stay equal.
        /// </summary>
        const string OncologyMonitorUpdate = "OncologyMonitorUpdate";
        const string AddToExpertise = "AddToExpertise";
        /// <summary>
        /// Set once in InitializeModule. Only whether the feature key exists matters, not its
        /// value.
        /// </summary>
        bool IsOncologyMonitorUpdate;

        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
        {
            // A key mapped to any non-null value enables the admin command. A missing key or a
            // null value leaves it off.
            IsOncologyMonitorUpdate = features["IsOncologyMonitorUpdate"] != null;
            if (IsOncologyMonitorUpdate)
            {
                commands["Модуль Администратора/Сервис"].Add(
                    new RaldaVia.Client.CustomCommand("Обновить монитор онкологии", OncologyMonitorUpdate));
            }
            // Unlike the admin command, this placement and the list command below are added on
            // every initialization, whatever the feature flags.
            GEst.Client.Configuration.CommandPlacements.Add(new GEst.Client.ClientModules.CommandPlacement("Мониторинг онкологии", "SetTreeLinks", string.Empty));

            commands.Add(new RaldaVia.Client.OpenListCommand("Мониторинг онкологии", "IES.ONCOLOGY_MONITOR"));
        }
        /// <summary>
        /// The component key is built from "IES" and the class name, so renaming the class changes
        /// which key is looked up.
        /// </summary>
        public static bool IsLoaded()
        {
            return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ComponentKey(
                "IES", typeof(OncologyClientModule).Name));
        }
        /// <summary>
        /// Each pair is a process name and an object type name. The refresh key has a null type, so
        /// it is not tied to any object.
        /// </summary>
        public override System.Collections.Generic.List<ProcessKey> GetProcessKeys()
        {
            System.Collections.Generic.List<ProcessKey> cmds = base.GetProcessKeys();
            cmds.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.ONCOLOGY_MONITOR"));
            cmds.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.ONCOLOGY_SLUCH"));
            cmds.Add(new ProcessKey(AddToExpertise, "IES.ONCOLOGY_SLUCH"));
            cmds.Add(new ProcessKey(OncologyMonitorUpdate, (string)null));
            return cmds;
        }
        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            GEst.Common.BaseObject _bo = null;
            // If the object is not a BaseObject, _bo stays null. The open-form and expertise
            // branches then do nothing beyond clearing SendOnServer.
            if (process.Object is GEst.Common.BaseObject)
            {
                _bo = (GEst.Common.BaseObject)process.Object;
            }
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    {
                        RaldaVia.Client.RaldaViaDataForm form = null;
                        if (_bo != null)
                        {
                            if (_bo is IXRARIX.Entities.ONCOLOGY_MONITOR)
                            {
                                form = new OncologyMonitorForm();
                                form.Data = _bo;
                                // Monitor records always open read-only, which matches
                                // DefineCommands removing save and undo for them.
                                form.ForceReadOnly = true;
                            }
                            else
                            if (_bo is IXRARIX.Entities.ONCOLOGY_SLUCH)
                            {
                                IXRARIX.Entities.ONCOLOGY_SLUCH sluch = (IXRARIX.Entities.ONCOLOGY_SLUCH)_bo;
                                // The SchetSluch path is fetched so the linked claim is loaded. A
                                // nested open-form process for that claim is then queued, so
                                // opening a case shows the claim's form rather than a case form.
                                sluch.FetchAttributes.Add(new GEst.Expression.Path(IXRARIX.Entities.ONCOLOGY_SLUCH.sipSchetSluch));
                                sluch.Fetch(true);
                                process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", sluch.SchetSluch));
                            }
                        }
                        if (form != null)
                        {
                            form.SchemaComponent = this;
                            process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                        }
                        // Clearing this flag keeps the process on the client, since the form is
                        // opened locally.
                        process.SendOnServer = false;
                        break;
                    }
                case OncologyMonitorUpdate:
                    {
                        // The message box appears only after Run returns. It reports completion
                        // even though no result from the run is checked here.
                        RaldaVia.Common.Process procProgress = new RaldaVia.Common.Process("OncologyProcess");
                        procProgress.SetIndicationMode(true, true, true, "Обновление онкологического монитора...");
                        procProgress.Run();
                        System.Windows.Forms.MessageBox.Show("Обновление онкологического регистра завершено", "Обновление онкологического монитора");
                        process.SendOnServer = false;
                        break;
                    }
                case AddToExpertise:
                    {
                        IXRARIX.Entities.ONCOLOGY_SLUCH sluch = _bo as IXRARIX.Entities.ONCOLOGY_SLUCH;
                        if (sluch != null)
                        {
                            // Requests the claim and its expertise flag, so both are loaded before
                            // the checks below read them.
                            sluch.FetchAttributes.Add(new GEst.Expression.Path(IXRARIX.Entities.ONCOLOGY_SLUCH.sipSchetSluch));
                            sluch.Fetch(true);
                            if (sluch.SchetSluch != null)
                            {
                                // A null flag and a false flag are both set to true and saved. A
                                // flag that is already true is left alone, so nothing is saved
                                // again.
                                if (sluch.SchetSluch.IsToExpertise.IsNull || !sluch.SchetSluch.IsToExpertise.Value)
                                {
                                    sluch.SchetSluch.IsToExpertise.Value = true;
                                    sluch.SchetSluch.Save();
                                }
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
            }
        }
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // Save and undo are removed for both entity types, so these records cannot be edited
            // through the standard commands.
            if (bo is IXRARIX.Entities.ONCOLOGY_MONITOR
                || bo is IXRARIX.Entities.ONCOLOGY_SLUCH)
            {
                collection.RemoveByName(GEst.Common.BaseObject.SaveProcessName);
                collection.RemoveByName("Undo");
            }
            var sluch = bo as IXRARIX.Entities.ONCOLOGY_SLUCH;
            if(sluch != null)
            {
                // The list context menu offers the command for every case without checking the
                // claim. Other request types show it only when a claim exists and its flag is null
                // or false, the same test Prepare applies. For example, a claim already marked
                // true hides the command.
                if(requestType == GEst.CommandsRequestType.ListContextMenu)
                {
                    collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Выставить на экспертизу", AddToExpertise), null, null);
                }
                else
                {
                    if(sluch.SchetSluch != null)
                    {
                        if(sluch.SchetSluch.IsToExpertise.IsNull || !sluch.SchetSluch.IsToExpertise.Value)
                        {
                            collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Выставить на экспертизу", AddToExpertise), null, null);
                        }
                    }
                }
            }
        }
    }
}
