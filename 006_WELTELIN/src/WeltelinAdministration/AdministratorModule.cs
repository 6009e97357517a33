/*
 * Client-side administration for loading address-register data. It adds a menu item that opens a
 * load form, plus form-opening commands for five entity types, and it declares the native commands
 * it serves. HandleCommandExecuted answers COMMAND_OPEN_FORM for those five types with an editable
 * AutoDataForm bound to the requested data object. ExecuteProcess handles the load-form command
 * and three version actions. DefineCommands attaches those actions to a GarVersion's menu and
 * wraps the version in each Process, so ExecuteProcess can read its ID back from process.Data.
 * Each action asks for Yes/No confirmation, then runs a separate LoadGARFIAS process whose
 * parameters are set by name.
 */
using WELTELIN.Commands;
using WELTELIN.Entities;
using WELTELIN.LoadGARFIAS;
using GEst.UI.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Common;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace WeltelinAdministration
{
    partial class AdministratorModule : ClientModuleBase, IClientModule, ICommandsDefiner
    {
        /// <summary>
        /// Handle built from the module name and handler name; IsAvailable checks it against the
        /// connection context, and the plugin registers this class under the same handle.
        /// </summary>
        internal static readonly ClientModuleTypeHandle AdminModuleId = new ClientModuleTypeHandle("WELTELIN", "AdministratorClientModule");

        /// <summary>
        /// Working folder: the load actions pass it to LoadGARFIAS as ParamZip or UnpackFolder and
        /// use it as the file dialog's start directory, after checking it through
        /// CheckAndFillputDir.
        /// </summary>
        private string воркФолдер;

        /// <summary>
        /// Selects the delta-load path: when true the folder itself is sent as ParamZip, when false
        /// the user picks a file and its bytes are sent instead.
        /// </summary>
        private bool Zip;

        /// <summary>
        /// Builds two groups: a plain item that raises OpenLoadForm, and commands whose CommandName
        /// is an entity type name, shown inside a form.
        /// </summary>
        public override void InitializeMenu(Menu родительМеню, Hashtable наборИмен)
        {
            Menu pointMenu = родительМеню.Find(null);

            pointMenu.Add(new MenuItem("Загрузить ГАР ФИАC", "OpenLoadForm")
                            {
                            });

            var pointMenuItems = родительМеню.FindOrSelf(null);

            pointMenuItems = pointMenuItems.FindOrSelf("");

            // Each CommandName here also appears as a case in HandleCommandExecuted and as a
            // COMMAND_OPEN_FORM entry in both command lists; adding a type means updating all of
            // them.
            pointMenuItems.Add(new MenuCommand()
            {
                Text = "Реестр образующих элементов",
                CommandName = "WELTELIN.ADDROBJ",
                ShowIntoForm = true,
            });
            pointMenuItems.Add(new MenuCommand()
            {
                Text = "Сведения по отдельным зданиям, сооружениям",
                CommandName = "WELTELIN.HOUSE",
                ShowIntoForm = true,
            });
            pointMenuItems.Add(new MenuCommand()
            {
                Text = "Сведения по нормативному документу",
                CommandName = "WELTELIN.NORMDOC",
                ShowIntoForm = true,
            });
            pointMenuItems.Add(new MenuCommand()
            {
                Text = "Сведения по помещениям",
                CommandName = "WELTELIN.ROOM",
                ShowIntoForm = true,
            });
            pointMenuItems.Add(new MenuCommand()
            {
                Text = "Сведения по земельным участкам",
                CommandName = "WELTELIN.STEAD",
                ShowIntoForm = true,
            });
        }

        /// <summary>
        /// True only while the connection context reports this module's handle as connected.
        /// </summary>
        internal static bool IsAvailable => GlobalConnectionContext.IsConnected(AdminModuleId);

        /// <summary>
        /// Adds the commands this module serves: the three version actions are paired with
        /// WELTELIN.GAR_VERSION, and COMMAND_OPEN_FORM with each of the five entity types the menu
        /// offers.
        /// </summary>
        public override List<NativeCommand> GetServerCommands()
        {
            var list = base.GetServerCommands();
            list.Add(new NativeCommand("OpenLoadForm", (string)null));
            list.Add(new NativeCommand("LoadGARFIAS_Client", "WELTELIN.GAR_VERSION"));
            list.Add(new NativeCommand("LoadGARFIAS_Delta", "WELTELIN.GAR_VERSION"));
            list.Add(new NativeCommand("SetMainVersion", "WELTELIN.GAR_VERSION"));
            list.Add(new NativeCommand("COMMAND_OPEN_FORM", "WELTELIN.ADDROBJ"));
            list.Add(new NativeCommand("COMMAND_OPEN_FORM", "WELTELIN.HOUSE"));
            list.Add(new NativeCommand("COMMAND_OPEN_FORM", "WELTELIN.NORMDOC"));
            list.Add(new NativeCommand("COMMAND_OPEN_FORM", "WELTELIN.ROOM"));
            list.Add(new NativeCommand("COMMAND_OPEN_FORM", "WELTELIN.STEAD"));
            return list;
        }
        /// <summary>
        /// Only the five form-open entries are repeated here; the load and version commands are not
        /// added to the listen list.
        /// </summary>
        public override List<NativeCommand> GetAllListenNativeCommands()
        {
            var list = base.GetAllListenNativeCommands();
            list.Add(new NativeCommand("COMMAND_OPEN_FORM", "WELTELIN.ADDROBJ"));
            list.Add(new NativeCommand("COMMAND_OPEN_FORM", "WELTELIN.HOUSE"));
            list.Add(new NativeCommand("COMMAND_OPEN_FORM", "WELTELIN.NORMDOC"));
            list.Add(new NativeCommand("COMMAND_OPEN_FORM", "WELTELIN.ROOM"));
            list.Add(new NativeCommand("COMMAND_OPEN_FORM", "WELTELIN.STEAD"));
            return list;
        }

        public override void HandleCommandExecuted(ProcessorExecutionContext executionContext, Process process, ProcessOutput output)
        {
            DataObject dataObject = null;

            // Acts only on processes executed for this module itself that are COMMAND_OPEN_FORM
            // carrying a DataObject; anything else returns with no effect.
            if (executionContext == ProcessorExecutionContext.ProcessorExecutionForSelf)
            {
                if (process.CommandName == "COMMAND_OPEN_FORM" &&
                (dataObject = process.Data as DataObject) != null)
                {
                    // Cleared before any form is built, so it stays false even when no form
                    // matches.
                    process.HandledResult = false;

                    IForm form = null;
                    string removeIt = process.Get("Context") as string;

                    // A non-empty Context value skips form creation, so no reply is sent.
                    if (string.IsNullOrEmpty(removeIt))
                    {
                        // Upper-casing lets a type named "weltelin.house" match "WELTELIN.HOUSE";
                        // any type outside the five cases leaves form null and nothing is replied.
                        string commandName = dataObject.TypeName.ToUpper();

                        switch (commandName)
                        {
                            case "WELTELIN.ADDROBJ":
                            case "WELTELIN.HOUSE":
                            case "WELTELIN.NORMDOC":
                            case "WELTELIN.ROOM":
                            case "WELTELIN.STEAD":
                                form = new AutoDataForm();
                                form.SpecifiedEdit(true);
                                break;
                        }
                    }

                    if (form != null)
                    {
                        // An existing data source is kept; the data object and owning module are
                        // assigned only when the form has none.
                        if (form.DataSource == null)
                        {
                            form.DataSource = dataObject;
                            form.ParentClientModule = this;
                        }
                        process.Reply(new Process("COMMAND_OPEN_FORM", form));
                    }
                }
            }
        }

        public override void ExecuteProcess(Process process, ProcessOutput output)
        {
            // A payload of another type makes this cast throw before any case runs; a null payload
            // passes, and only the version cases read dataObject.ID.
            DataObject dataObject = (DataObject)process.Data;
            switch (process.CommandName)
            {
                case "OpenLoadForm":
                    // Replies with a new load form rather than showing it here.
                    process.Reply(new Process("COMMAND_OPEN_FORM", new FormLoad()));
                    process.HandledResult = false;
                    break;
                case "LoadGARFIAS_Client":
                    //Загрузка полной версии ГАР ФИАС
                    if (CheckAndFillputDir(воркФолдер))
                    {
                        var ok1 = MessageBox.Show("Будет загружена полная версия ГАР ФИАС", "Загрузка ГАР ФИАС", MessageBoxButtons.YesNo);
                        if (ok1 == DialogResult.Yes)
                        {
                            dataObject.AddCommand(new NativeCommand(NativeCommands.LoadGARFIAS_Client));
                            dataObject.HandledResult = false;
                            // The full load runs a separate LoadGARFIAS process with IsFull true,
                            // the folder as ParamZip and the version ID, and configures its
                            // progress window before Execute.
                            Process proc = new Process("LoadGARFIAS");
                            proc.Set("IsFull", true);
                            proc.Set("ParamZip", воркФолдер);
                            proc.Set("VersionId", (dataObject).ID);
                            proc.ProcessWindow(true, false, true, "Загрузка:");
                            proc.Execute();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Путь к папке указан некорректно","Загрузка ГАР ФИАС");
                    }
                    // Cleared whether the user confirmed, declined, or the folder check failed.
                    process.HandledResult = false;
                    break;
                case "LoadGARFIAS_Delta":
                    if (CheckAndFillputDir(воркФолдер))
                    {
                        var ok2 = MessageBox.Show("Будет загружена дополнительная версия ГАР ФИАС", "Загрузка ГАР ФИАС", MessageBoxButtons.YesNo);
                        if (ok2 == DialogResult.Yes)
                        {
                            Process proc = new Process("LoadGARFIAS");
                            proc.Set("IsFull", false);
                            // Both branches send VersionId and a progress window; they differ only
                            // in what ParamZip holds.
                            if (Zip)
                            {
                                proc.Set("ParamZip", воркФолдер);
                                proc.Set("VersionId", (dataObject).ID);
                                proc.ProcessWindow(true, false, true, "Загрузка:");
                                proc.Execute();
                            }
                            else
                            {
                                // The chosen file is read fully into memory and sent as ParamZip
                                // bytes, with the folder as UnpackFolder; cancelling the dialog
                                // skips execution.
                                OpenFileDialog openFileDialog = new OpenFileDialog();
                                openFileDialog.InitialDirectory = воркФолдер;
                                if (openFileDialog.ShowDialog() == DialogResult.OK)
                                {
                                    var arr = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                                    proc.Set("ParamZip", arr);
                                    proc.Set("UnpackFolder", воркФолдер);
                                    proc.Set("VersionId", (dataObject).ID);
                                    proc.ProcessWindow(true, false, true, "Загрузка:");
                                    proc.Execute();
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Путь к папке указан некорректно", "Загрузка ГАР ФИАС");
                    }
                    process.HandledResult = false;
                    break;
                case "SetMainVersion":
                    // Reuses the LoadGARFIAS process with only VersionId and IsFull true: no
                    // ParamZip and no progress window.
                    var ok3 = MessageBox.Show("Данная версия будет помечена как основная", "ГАР ФИАС", MessageBoxButtons.YesNo);
                    if (ok3 == DialogResult.Yes)
                    {
                        Process proc = new Process("LoadGARFIAS");
                        proc.Set("VersionId", (dataObject).ID);
                        proc.Set("IsFull", true);
                        proc.Execute();
                    }
                    process.HandledResult = false;
                    break;
            }
        }

        /// <summary>
        /// Returns false for a null or empty path without touching the disk; otherwise returns
        /// whether the directory exists.
        /// </summary>
        private bool CheckDir(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                return System.IO.Directory.Exists(path);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only GarVersion objects get the three version items, each wrapping the version as
        /// process data that ExecuteProcess casts back to read its ID.
        /// </summary>
        public void DefineCommands(Menu menu, DataObject dataObject, string contextName, CommandContext context)
        {
            GarVersion version = dataObject as GarVersion;
            if (version != null)
            {
                menu.AddItem(MenuCommand.Create("Загрузить основную версию", new Process("LoadGARFIAS_Client", version), MenuCommandKind.Default), null, null);
                menu.AddItem(MenuCommand.Create("Загрузить дополнительную версию", new Process("LoadGARFIAS_Delta", version), MenuCommandKind.Default), null, null);
                menu.AddItem(MenuCommand.Create("Пометить версию как основную", new Process("SetMainVersion", version), MenuCommandKind.Default), null, null);
                menu.RemoveItem("");
                menu.RemoveItem("");
                menu.RemoveItem("");
            }
        }
    }
}
