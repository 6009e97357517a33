/*
 * Builds the re-expertise module's menus and toolbar buttons from the signed-in user's company
 * type and the feature flags. It declares which process names it takes part in, and handles those
 * processes on the client. The client work covers opening act forms, importing chosen files,
 * clearing an imported expertise request, and gathering keys for a new selection. It also switches
 * an expertise act file between open and closed. DefineCommands trims and extends context commands
 * per object type, reading the canDeleteSmoAct flag that InitializeModule sets, so that flag stays
 * false until InitializeModule has run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using System.Linq;

using GEst.Client.ClientModules;
using RaldaVia.Entities;
using RaldaVia.Client;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    partial class ReExpertiseClientModule: RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Set to true only in InitializeModule when the "CanDeleteSmoAct" feature is present and
        /// never reset; DefineCommands removes the delete command from SMO_EXPERTISE_ACT objects
        /// whenever it is false.
        /// </summary>
        bool canDeleteSmoAct;

        /// <summary>
        /// Hides the base static member with new and asks the modules processor whether the
        /// component keyed "IES"/"ReExpertiseClientModule" is loaded.
        /// </summary>
        public new static bool IsLoaded
        {
            get { return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ComponentKey("IES", "ReExpertiseClientModule")); }
        }

        /// <summary>
        /// Adds commands to existing command groups looked up by path; the acts group name is built
        /// from smoType, so an SMO user gets "Акты от СМО" and a TFOMS user "Акты от ТФОМС".
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
        {
            var toolBar = commands["ТулбарДляОператоров"];
            var menuWork = commands["Модуль реэкспертизы/Сервис/Загрузка"];
            // currSMO (the signed-in user's company) is dereferenced here before the null test
            // further down, so that later test never sees a null that got this far.
            var currSMO = LocalConfiguration.CurrentUser?.Branch?.Company;

            string smoType = string.Empty;
            // An insurer (SMO) company gets the insurer label plus the bank-load menu item and the
            // optional results import button. A TFOMS gets the fund label. Any other type leaves
            // smoType empty, so captions read "от " with nothing after.
            if (currSMO.CompanyType.Value == (int)COMPANY_TYPE.ctSMO)
            {
                smoType = "СМО";
                // Feature flags are tested only for presence in the hashtable; the stored value is
                // never read.
                if (features["loadReExpertise"] != null)
                {
                    toolBar.AddFirst(new CustomCommand("Импортировать результаты реэкспертизы", "loadReExpertise"));
                }
                menuWork.Add(new CustomCommand("Загрузить сведения об исполнении по банку", "ManualLoadBank"));
            }

            else if (currSMO.CompanyType.Value == (int)COMPANY_TYPE.ctTFOMS)
                smoType = "ТФОМС";

            // The three selection commands are added for every company type; their process names
            // match cases in Prepare.
            var selmenu = commands["Модуль реэкспертизы/Сервис/Выбрать для реэкспертизы"];
            selmenu.Add(new CustomCommand("Создать отбор по элементам акта экспертизы", "SmoActSelectionProcess"));
            selmenu.Add(new CustomCommand("Создать отбор по законченным случаям", "SchetSluchAccSelectionProcess"));
            selmenu.Add(new CustomCommand("Создать отбор по сведениям о случае", "SchetSluchSelectionProcess"));

            if (features["CanDeleteSmoAct"] != null)
            {
                canDeleteSmoAct = true;
            }
            // Only the toolbar button depends on this feature; the menu item just below is added
            // in every case.
            if (features["ManualLoadSmoAct"] != null)
            {
                toolBar.AddFirst(new CustomCommand(string.Format("Загрузить акт экспертизы от {0}", smoType), "ManualLoadSmoAct"));
            }
            menuWork.Add(new CustomCommand(string.Format("Загрузить акт экспертизы от {0}", smoType), "ManualLoadSmoAct"));
            // The placement and the group lookup below are both built from the same "Акты от {0}"
            // caption, so they must use the same smoType to refer to one group.
            GEst.Client.Configuration.CommandPlacements.Add(new GEst.Client.ClientModules.CommandPlacement(
                string.Format("Акты от {0}", smoType), "SetTreeLinks", string.Empty));
            var menuOpenSmoAct = commands[string.Format("Акты от {0}", smoType)];
            // Picks the act list for the "Acts" entry. The main-fund variant is used only when the
            // user's company is a TFOMS with its fund code given; otherwise, including when currSMO
            // is null, the plain act list is linked.
            if (currSMO != null && currSMO.Tfoms != null && currSMO.CompanyType.Value == (int)COMPANY_TYPE.ctTFOMS)
            {
                menuOpenSmoAct.Add(new OpenListCommand("Акты экспертизы", "IES.MAIN_SMO_ACT"));
            }
            else
            {
                menuOpenSmoAct.Add(new OpenListCommand("Акты экспертизы", "IES.SMO_ACT"));
            }
            menuOpenSmoAct.Add(new OpenListCommand("Файлы актов", "IES.SMO_EXPERTISE_ACT"));
        }

        /// <summary>
        /// Extends the base list; each key pairs a process name with an entity name, or with null
        /// for commands not bound to an entity, and Prepare's switch acts on these names.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var result = base.GetProcessKeys();
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MAIN_SMO_ACT"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SMO_ACT"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SMO_EXPERTISE_ACT"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SMO_ACT_ITEM"));

            result.Add(new ProcessKey("DropReExpertise", "IES.MEDICAL_REQUEST"));
            result.Add(new ProcessKey("ManualLoadSmoAct", null));
            result.Add(new ProcessKey("ManualLoadBank", null));
            result.Add(new ProcessKey("loadReExpertise", null));
            result.Add(new ProcessKey("NewSelection", null));
            result.Add(new ProcessKey("NewSelectionMain", null));
            result.Add(new ProcessKey("NewSelectionFromSmoAct", null));
            result.Add(new ProcessKey("NewSelectionFromSchetSluch", null));
            result.Add(new ProcessKey("NewSelectionFromSchetSluchAccomplished", null));

            result.Add(new ProcessKey("DoOpen", "IES.SMO_EXPERTISE_ACT"));
            result.Add(new ProcessKey("DoClose", "IES.SMO_EXPERTISE_ACT"));
            result.Add(new ProcessKey("SmoActSelectionProcess", null));
            result.Add(new ProcessKey("SchetSluchAccSelectionProcess", null));
            result.Add(new ProcessKey("SchetSluchSelectionProcess", null));

            return result;
        }

        /// <summary>
        /// The module's processes on the client (its copy ReExpertiseClientModule.cs's ProcessHandler).
        /// </summary>
        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // The object is cast before the switch, so every process routed here must carry a
            // BaseObject; commands without a linked object, such as the loaders, carry null.
            GEst.Common.BaseObject baseObject = (GEst.Common.BaseObject)process.Object;
            // Most cases set SendOnServer to false so the work stays on the client; NewSelection
            // and NewSelectionMain leave it untouched once a folder is chosen, and unmatched names
            // fall through with no change.
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    process.GetParameter("Context");
                    RaldaViaDataForm form = null;
                    // The form class is picked by entity name; for any other entity form stays
                    // null, no child process is added, and the process is still kept off the
                    // server.
                    switch (baseObject.DataName)
                    {
                        case IXRARIX.Entities.SMO_EXPERTISE_ACT._Entity:
                            form = new IXRARIX.Client.SmoExpertiseActForm();
                            break;
                        case IXRARIX.Entities.MAIN_SMO_ACT._Entity:
                            form = new MainSmoActForm();
                            break;
                        case IXRARIX.Entities.SMO_ACT._Entity:
                            form = new SmoActForm();
                            break;
                        case IXRARIX.Entities.SMO_ACT_ITEM._Entity:
                            form = new SmoActItemForm();
                            break;
                    }

                    if (form != null)
                    {
                        form.Data = baseObject;
                        form.SchemaComponent = this;
                        // The child process carries the form itself as its object, with the act as
                        // the form's Data and this module as its SchemaComponent.
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                    }

                    // Forms are opened on the client only; the process is not sent to the server.
                    process.SendOnServer = false;
                    break;
                case "ManualLoadSmoAct":
                    // The number is passed on as the load mode that LoadSelectedFile matches
                    // against IMPORT_RECORD.LoadMode; the null caption leaves the dialog and
                    // success message untitled.
                    LoadSelectedFile("ZIP файл (*.zip)|*.zip", 4, null);
                    process.SendOnServer = false;
                    break;
                case "loadReExpertise":
                    LoadSelectedFile("EXCEL файлы |*.xls;*.xlsx", 34, null);
                    process.SendOnServer = false;
                    break;
                case "DropReExpertise":
                    // Nothing changes unless the user answers Yes; in either case the process is
                    // kept on the client.
                    if (System.Windows.Forms.MessageBox.Show("Вы точно хотите удалить файлы с обработкой заявки?", "Удаление реэкспертизы", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // GetProcessKeys binds DropReExpertise to IES.MEDICAL_REQUEST, so the
                        // object here is expected to be a request.
                        MEDICAL_REQUEST medicalRequest = (MEDICAL_REQUEST)process.Object;
                        // The link is loaded first so that clearing ExpertRequest and saving
                        // operates on a loaded request.
                        medicalRequest.FetchAttributes.Add(new GEst.Expression.Path(MEDICAL_REQUEST.silExpertRequest));
                        medicalRequest.Fetch(true);
                        medicalRequest.ExpertRequest = null;
                        medicalRequest.Save();
                    }

                    process.SendOnServer = false;
                    break;
                case "ManualLoadBank":
                    LoadSelectedFile("ZIP файл (*.zip)|*.zip", 12, "Загрузка сведений об исполнении по банку");
                    process.SendOnServer = false;
                    break;
                case "NewSelection":
                case "NewSelectionMain":
                    // A flag is stored on the head process under the process's own name, so a
                    // second NewSelection under the same head process returns before asking for a
                    // folder; NewSelection and NewSelectionMain keep separate flags.
                    if (process.GetHeadProcess().GetDataValue(process.Name) != null)
                    {
                        return;
                    }

                    process.GetHeadProcess().SetDataValue(process.Name, true);
                    // Only folders flagged both as re-expertise and as active are offered for
                    // choice.
                    var folders = new GEst.Expression.Query(MEDICAL_EXPERTISE_FOLDER._Entity)
                    {
                        Condition = new GEst.Expression.Criteria
                        {
                            new GEst.Expression.Criterion(new GEst.Expression.Path(MEDICAL_EXPERTISE_FOLDER.siaIsReexpertise), new GEst.Expression.ConstOperand(true)),
                            new GEst.Expression.Criterion(new GEst.Expression.Path(MEDICAL_EXPERTISE_FOLDER.siaIsActive), new GEst.Expression.ConstOperand(true))
                        }
                    }.Run();
                    var medicalExpertiseFolder = new SelectObjectForm("Выберите папку для отбора", folders).Select() as MEDICAL_EXPERTISE_FOLDER;
                    if (medicalExpertiseFolder != null)
                    {
                        // 008's MedicalExpertiseFromSmoActsProcessHandler reads the folder under this name.
                        process.SetParameterValue("MedicalExpertiseFolderParam", medicalExpertiseFolder);
                    }
                    else
                    {
                        // With no folder chosen the user is told, the process is kept off the
                        // server and process.Object is left as it was.
                        process.SendOnServer = false;
                        System.Windows.Forms.MessageBox.Show("Операция не выполнена. Не выбрана папка для сохранение отбора!", "Создание отбора на реэкспертизу");
                        return;
                    }

                    // Gathers the primary key of each object the process targets; a key that is
                    // not a Guid makes the unboxing cast throw.
                    System.Collections.Generic.List<System.Guid> guids = new System.Collections.Generic.List<System.Guid>();
                    foreach (GEst.Common.BaseObject item in RaldaVia.Processes.ProcessHelper.GetObjects<GEst.Common.BaseObject>(process, null))
                    {
                        guids.Add((Guid)item.PrimaryKey);
                    }

                    // From here on the process carries the list of Guid keys instead of the
                    // selected objects.
                    process.Object = guids;
                    break;
                case "DoOpen":
                    SMO_EXPERTISE_ACT smoExertiseAct = (SMO_EXPERTISE_ACT)baseObject;
                    // Opening sets the file status to in work (0) and closing sets it to sent (1);
                    // the save is queued as a child process while SendOnServer stays false for
                    // this one.
                    smoExertiseAct.SmoExpertiseActFile.Status.Value = SMO_EXPERTISE_ACT_FILE._Status._0;
                    process.SendOnServer = false;
                    // The saved object is the linked file, not the act, since the status lives on
                    // the file.
                    process.Add(new RaldaVia.Common.Process(GEst.Common.BaseObject.SaveProcessName, smoExertiseAct.SmoExpertiseActFile));
                    break;
                case "DoClose":
                    SMO_EXPERTISE_ACT smoExertiseAct1 = (SMO_EXPERTISE_ACT)baseObject;
                    // The file link is loaded before the status is changed, so the saved file
                    // carries its current data rather than a partly loaded object.
                    smoExertiseAct1.FetchAttributes.Add(new GEst.Expression.Path(SMO_EXPERTISE_ACT.silSmoExpertiseActFile));
                    smoExertiseAct1.Fetch(true);
                    smoExertiseAct1.SmoExpertiseActFile.Status.Value = SMO_EXPERTISE_ACT_FILE._Status._1;
                    process.SendOnServer = false;
                    process.Add(new RaldaVia.Common.Process(GEst.Common.BaseObject.SaveProcessName, smoExertiseAct1.SmoExpertiseActFile));
                    break;
                case "SmoActSelectionProcess":

                    // Unlike the two cases below, this form is opened at once through
                    // OpenFormProcess rather than through a child COMMAND_OPEN_FORM process.
                    process.SendOnServer = false;

                    var formElement = new SchetSelectionForm(IXRARIX.Entities.SMO_ACT_ITEM._Entity, "Создать отбор по элементам акта экспертизы");
                    formElement.SchemaComponent = this;

                    GEst.Processes.UI.OpenFormProcess.Create(formElement).Run();

                    break;
                case "SchetSluchAccSelectionProcess":
                    process.SendOnServer = false;
                    // The same SchetSelectionForm class serves all three selections; only the
                    // entity name and caption differ.
                    IXRARIX.Client.SchetSelectionForm slfa = new IXRARIX.Client.SchetSelectionForm(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED._Entity, "Создать отбор по законченным случаям");
                    slfa.SchemaComponent = this;
                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", slfa));
                    break;
                case "SchetSluchSelectionProcess":
                    process.SendOnServer = false;
                    IXRARIX.Client.SchetSelectionForm slf = new IXRARIX.Client.SchetSelectionForm(IXRARIX.Entities.SCHET_SLUCH._Entity, "Создать отбор по сведениям о случае");
                    slf.SchemaComponent = this;
                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", slf));
                    break;
            }
        }

        /// <summary>
        /// Loads a chosen file through 008's import: a PROCESS_IMPORT_OBJECT whose IMPORT_RECORD has
        /// the load mode (as CancerReestrClientModule.18 loads its file), then the result shown.
        /// </summary>
        static void LoadSelectedFile(string filter, int loadMode, string formCaption)
        {
            // A single file is chosen; the title is formCaption, which is null for two of the
            // callers, and cancelling returns without any message.
            var openDialog = new System.Windows.Forms.OpenFileDialog { Multiselect = false, Filter = filter, Title = formCaption };
            if (openDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // A new import object is created and marked as loaded from the file system with load
            // type 0.
            var impProcessObject = (PROCESS_IMPORT_OBJECT)GEst.Common.BaseObject.GetInstance(PROCESS_IMPORT_OBJECT._Entity, true);
            impProcessObject.LoadFrom.Value = (int)IXRARIX.Processes.ImportDataProcess.LoadFrom.FileSystem;
            impProcessObject.LoadType.Value = 0;
            // Takes the first import record whose LoadMode equals loadMode; if none matches,
            // FirstOrDefault yields null and ImportRecord is left null.
            impProcessObject.ImportRecord = (IMPORT_RECORD)new GEst.Expression.Query(IMPORT_RECORD._Entity) { Condition = new GEst.Expression.Criterion(new GEst.Expression.Path(IMPORT_RECORD.siaLoadMode), new GEst.Expression.ConstOperand(loadMode)) }.Run().FirstOrDefault();
            // The whole file is read into memory before loading.
            impProcessObject.LoadFile(System.IO.File.ReadAllBytes(openDialog.FileName));
            // Only the name is kept, so "C:\in\act.zip" is stored as "act.zip".
            impProcessObject.Filename.Value = System.IO.Path.GetFileName(openDialog.FileName);
            var queueResult = IXRARIX.Processes.ImportDataProcess.Run(impProcessObject);
            // Success is reported only when both the queue result and its obj are non-null;
            // otherwise the user sees no message.
            if (queueResult != null && queueResult.obj != null)
            {
                System.Windows.Forms.MessageBox.Show("Успешно загружен", formCaption);
            }
        }

        /// <summary>
        /// Called for the object a command list is built for; list context menus get commands
        /// regardless of state, while other request types look at the object's own data.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // Acts lose the New and Delete commands; "Создать отбор" is added only when
            // MedicalExpertiseClientModule.CanReExpertise is true, as NewSelection for SMO_ACT and
            // NewSelectionMain for MAIN_SMO_ACT, both handled by one Prepare case.
            if (bo is MAIN_SMO_ACT || bo is SMO_ACT)
            {
                collection.RemoveByName(GEst.Common.BaseObject.NewObjectCommandName);
                collection.RemoveByName(GEst.Common.BaseObject.DeleteObjectCommandName);
                if (MedicalExpertiseClientModule.CanReExpertise)
                {
                    if (bo is SMO_ACT)
                    {
                        collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Создать отбор", "NewSelection"), null, null);
                    }
                    if (bo is MAIN_SMO_ACT)
                    {
                        collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Создать отбор", "NewSelectionMain"), null, null);
                    }
                }            
            }
            else if (bo is MEDICAL_REQUEST)
            {
                // In a list context menu the drop command is always offered; elsewhere only when
                // the request has an ExpertRequest to clear.
                if (requestType == GEst.CommandsRequestType.ListContextMenu)
                {
                    collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Удалить импортированную обработку", "DropReExpertise"), null, null);
                }
                else if (((MEDICAL_REQUEST)bo).ExpertRequest != null)
                {
                    collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Удалить импортированную обработку", "DropReExpertise"), null, null);
                }
            }
            // This test stands apart from the chain above, so an expertise act is handled whatever
            // happened before.
            var smoAct = bo as SMO_EXPERTISE_ACT;
            if (smoAct != null)
            {
                collection.RemoveByName(GEst.Common.BaseObject.NewObjectCommandName);
                if (!canDeleteSmoAct)
                {
                    collection.RemoveByName(GEst.Common.BaseObject.DeleteObjectCommandName);
                }

                // List menus get both Open and Close; otherwise one is offered: status 1 gives
                // Open, any other status, null included, gives Close, and a missing file link
                // gives neither.
                if (requestType == GEst.CommandsRequestType.ListContextMenu)
                {
                    collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Открыть", "DoOpen"), null, null);
                    collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Закрыть", "DoClose"), null, null);
                }
                else if (smoAct.SmoExpertiseActFile != null)
                {
                    if (!smoAct.SmoExpertiseActFile.Status.IsNull
                        && smoAct.SmoExpertiseActFile.Status.Value == SMO_EXPERTISE_ACT_FILE._Status._1)
                    {
                        collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Открыть", "DoOpen"), null, null);
                    }
                    else
                    {
                        collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Закрыть", "DoClose"), null, null);
                    }
                }
            }
        }
    }
}
