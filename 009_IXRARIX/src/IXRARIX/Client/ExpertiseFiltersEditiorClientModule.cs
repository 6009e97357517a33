/*
 * Registers a submenu of expertise-filter commands and a list of context commands with the client
 * framework, then dispatches executed commands by their process name. COMMAND_OPEN_FORM picks an
 * editor form from the object's descriptor name and queues it as a nested process.
 * NewExpertiseError works out the next free error number from the stored records and queues a new
 * record with default values for opening. SetCloseDate and OpenDate load a criteria group's items,
 * set or clear their end dates, and save the group. Each of the four handled branches keeps
 * processing on the client by clearing SendOnServer, and DefineCommands offers the close/open
 * commands only for criteria groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using RaldaVia.Common;
using GEst.Expression;
using GEst.Sql;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using RaldaVia.SystemObjects;
using GEst.UI.Common;

namespace IXRARIX.Client
{
    class ExpertiseFiltersEditiorClientModule : ClientModuleBase
    {
        /// <summary>
        /// Builds one submenu; each entry pairs a display caption with a descriptor name, and all
        /// six share one icon looked up by name.
        /// </summary>
        public override void InitCommands(CommandCollection commands, Hashtable features)
        {
            // The child commands go into this returned sub-collection, not into commands itself.
            CommandCollection cmdColl = commands.Add("Фильтры экспертизы");

            cmdColl.Add(new Command("Экспертиза", "IES.CRITERIA_GROUP", commands.ImageByName("COLOR_TYPE"), false));
            cmdColl.Add(new Command("Мед. экспертиза", "IES.MEDICAL_EXPERTISE_FOLDER", commands.ImageByName("COLOR_TYPE"), false));
            cmdColl.Add(new Command("Мед. экспертиза - группировка заявок", "IES.MEDICAL_REQUEST_GROUPING", commands.ImageByName("COLOR_TYPE"), false));
            cmdColl.Add(new Command("Проверка по регистру", "IES.INSURED_CHECK_CRITERIA", commands.ImageByName("COLOR_TYPE"), false));
            cmdColl.Add(new Command("Мед. экспертиза - группировка актов", "IES.MEDICAL_ACT_GROUPING", commands.ImageByName("COLOR_TYPE"), false));
            cmdColl.Add(new Command("Справочник ошибок экспертизы", "IES.EXPERTISE_ERROR", commands.ImageByName("COLOR_TYPE"), false));

        }

        /// <summary>
        /// Extends the base list instead of replacing it, so the base context commands are kept;
        /// each entry pairs a command name that ExecuteCommand dispatches on with a descriptor
        /// name.
        /// </summary>
        public override List<ContextCommand> GetContextCommands()
        {
            List<ContextCommand> strings = base.GetContextCommands();
            strings.Add(new ContextCommand("COMMAND_OPEN_FORM", "IES.CRITERIA_GROUP"));
            strings.Add(new ContextCommand("COMMAND_OPEN_FORM", "IES.MEDICAL_EXPERTISE_FOLDER"));
            strings.Add(new ContextCommand("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST_GROUPING"));
            strings.Add(new ContextCommand("COMMAND_OPEN_FORM", "IES.MEDICAL_ACT_GROUPING"));
            strings.Add(new ContextCommand("COMMAND_OPEN_FORM", "IES.CRITERIA_ITEM"));
            strings.Add(new ContextCommand("COMMAND_OPEN_FORM", "IES.EXPERTISE_ERROR"));
            strings.Add(new ContextCommand("COMMAND_OPEN_FORM", "IES.INSURED_CHECK_CRITERIA"));
            strings.Add(new ContextCommand("SetCloseDate", "IES.CRITERIA_GROUP"));
            strings.Add(new ContextCommand("OpenDate", "IES.CRITERIA_GROUP"));
            // The cast to string selects the constructor overload that takes a string when passing
            // null.
            strings.Add(new ContextCommand("NewExpertiseError", (string)null));

            return strings;
        }

        public override void ExecuteCommand(Process process, ProcessOutput processOutput)
        {
            // The cast throws if process.Object is not a SchemaObject; the open-form and
            // criteria-group branches read this object.
            SchemaObject data = (SchemaObject)process.Object;
            string name = process.Name;
            if (name == "COMMAND_OPEN_FORM")
            {
                object context = process.GetParameter("Context");
                IForm form = null;
                // Dispatch goes by the object's descriptor name, not the command name; a
                // descriptor with no case below leaves form null, so nothing opens.
                string descriptorName = data.Description.Name;
                switch (descriptorName)
                {
                    case "IES.CRITERIA_GROUP":
                        form = new CriteriaGroupForm();
                        break;
                    case "IES.CRITERIA_ITEM_LEXEM":
                        {
                            // The sorting is set before ReadBlock so the block is read ordered by
                            // the path from item through its group to the entity name.
                            data.SetSorting(new Sorting(new Path(IXRARIX.Entities.CRITERIA_ITEM.sipCriteriaGroup, IXRARIX.Entities.CRITERIA_GROUP.sipItemEntity, ENTITIES.siaEntName)));
                            data.ReadBlock();
                            form = new CriteriaItemLexemForm();
                        }
                        break;
                    case "IES.CRITERIA_ITEM_CODE":
                        form = new CriteriaItemCodeForm();
                        break;
                    case "IES.EXPERTISE_ERROR":
                        form = new ExpertiseErrorForm();
                        break;
                    case "IES.INSURED_CHECK_CRITERIA":
                        form = new InsuredCheckCriteriaForm();
                        break;
                    case "IES.MEDICAL_EXPERTISE_FOLDER":
                        form = new MedicalExpertiseFolderForm();
                        break;
                    case "IES.MEDICAL_REQUEST_GROUPING":
                        form = new MedicalRequestGroupingForm();
                        break;
                    case "IES.MEDICAL_ACT_GROUPING":
                        form = new MedicalActGroupingForm();
                        break;
                }

                // The form gets the data and this module before it is queued as a nested
                // COMMAND_OPEN_FORM process.
                if (form != null)
                {
                    form.Data = data;
                    form.SchemaComponent = this;
                    process.Add(new Process("COMMAND_OPEN_FORM", form));
                }

                // Marks the command as handled entirely on the client.
                process.SendOnServer = false;
            }

            else if (name == "NewExpertiseError")
            {
                SchemaObject error;
                IXRARIX.Entities.EXPERTISE_ERROR lastError;

                SchemaRequest request = new SchemaRequest("IES.EXPERTISE_ERROR");
                request.SetSorting(new Sorting(IXRARIX.Entities.EXPERTISE_ERROR.siaExpertiseErrorID));
                // Only ExpertiseErrorID is marked as a source field, so the request reads
                // just the numbers needed to compute the next ID.
                request.setIsSource(IXRARIX.Entities.EXPERTISE_ERROR.siaExpertiseErrorID, true);

                SchemaObjectCollection errors = request.Execute();
                int newId;

                // Example: if the highest stored number is 1041, the new record gets 1042; with no
                // stored records numbering starts at 1000.
                if (errors.Count > 0)
                {
                    lastError = (IXRARIX.Entities.EXPERTISE_ERROR)errors[errors.Count - 1];
                    // Sorted ascending by ExpertiseErrorID, the last row is taken as the
                    // highest existing number, so the new number is one above it. If that number
                    // is Int32.MaxValue, adding 1 would overflow, so numbering restarts at 1000
                    // instead.
                    newId = lastError.ExpertiseErrorID.ToInt() == Int32.MaxValue ? 1000 : lastError.ExpertiseErrorID.ToInt() + 1;
                }
                else
                {
                    newId = 1000;
                }

                // The new object is created with the computed number and filled with defaults
                // before being queued under the same COMMAND_OPEN_FORM name the first branch
                // handles.
                error = IXRARIX.Entities.EXPERTISE_ERROR.siNew("IES.EXPERTISE_ERROR", newId);
                ((IXRARIX.Entities.EXPERTISE_ERROR)error).SetByDefault();

                process.Add(new Process("COMMAND_OPEN_FORM", error));

                process.SendOnServer = false;
            }

            else if (name == "SetCloseDate")
            {
                // Any other object type gives null here, so nothing is changed, though
                // SendOnServer is still cleared below.
                IXRARIX.Entities.CRITERIA_GROUP group = data as IXRARIX.Entities.CRITERIA_GROUP;
                if (group != null)
                {
                    Nullable<DateTime> date = null;

                    // The group's items are read ordered by their end date before any change is
                    // made.
                    Sorting sorting = new Sorting();
                    sorting.Add(new Path(IXRARIX.Entities.CRITERIA_GROUP.sicCriteriaItems, iaCRITERIA_ITEM.siaDateEnd));
                    group.SetSorting(sorting);
                    group.ReadBlock();

                    ChangeCloseDateForm getCloseDateForm = new ChangeCloseDateForm();
                    // Cancelling or any result other than OK leaves date null, so no item is
                    // changed and nothing is saved.
                    if (getCloseDateForm.ShowDialog() == DialogResult.OK)
                        date = getCloseDateForm.Date;

                    if (date != null)
                    {
                        // Every item gets the same date, overwriting any end date it already had,
                        // and the group is saved once after the loop.
                        foreach (IXRARIX.Entities.CRITERIA_ITEM cir in group.CriteriaItems)
                        {
                            cir.DateEnd.Value = date.Value;
                        }
                        dbConnection.Save(group);
                    }
                }

                process.SendOnServer = false;
            }

            else if (name == "OpenDate")
            {
                // Same type check as SetCloseDate; a non-group object is skipped without error.
                IXRARIX.Entities.CRITERIA_GROUP group = data as IXRARIX.Entities.CRITERIA_GROUP;
                if (group != null)
                {
                    Sorting sorting = new Sorting();
                    sorting.Add(new Path(IXRARIX.Entities.CRITERIA_GROUP.sicCriteriaItems, iaCRITERIA_ITEM.siaDateEnd));
                    group.SetSorting(sorting);
                    group.ReadBlock();

                    // Clears the end date on every item, undoing SetCloseDate, with no dialog or
                    // confirmation before saving.
                    foreach (IXRARIX.Entities.CRITERIA_ITEM cir in group.CriteriaItems)
                    {
                        cir.DateEnd.SetNull();
                    }

                    dbConnection.Save(group);
                }
                process.SendOnServer = false;
            }
        }

        /// <summary>
        /// Only criteria groups get the two extra commands; their names match the SetCloseDate and
        /// OpenDate branches of ExecuteCommand.
        /// </summary>
        public void DefineCommands(CommandCollection collection, SchemaObject schemaObject, string context, RequestType requestType)
        {
            if (schemaObject is IXRARIX.Entities.CRITERIA_GROUP)
            {
                collection.Add(new Command("Закрыть ", "SetCloseDate"), null, null);
                collection.Add(new Command("Открыть ", "OpenDate"), null, null);
            }
        }
    }
}
