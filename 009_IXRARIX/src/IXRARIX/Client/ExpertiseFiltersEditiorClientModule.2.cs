/*
 * Adds expertise-filter list commands to the client menu and handles, on the client side, the
 * processes those lists and their context menus raise. GetProcessKeys declares which process name
 * and data name pairs the module takes, and Prepare serves each of them. It picks an editor form
 * by the object's data name, creates a new expertise error with the next free ID, or sets or
 * clears the end date of every criteria item in a criteria group and saves the group.
 * DefineCommands supplies the close and open commands that raise SetCloseDate and OpenDate. Each
 * of the four handled process names sets SendOnServer to false.
 */
namespace IXRARIX.Client
{
    using System.Collections.Generic;
    using System.Linq;
    using GEst.Common;
    using GEst.UI.Common;
    using System;
    using System.Windows.Forms;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using RaldaVia.Entities;

    class ExpertiseFiltersEditiorClientModule : ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
        {
            // Each command below pairs a visible caption with the data name of the list it opens,
            // and all of them go into one folder looked up by caption.
            var folder = commands["Фильтры экспертизы"];
            folder.Add(new OpenListCommand("Экспертиза", "IES.CRITERIA_GROUP"));
            folder.Add(new OpenListCommand("Мед. экспертиза", "IES.MEDICAL_EXPERTISE_FOLDER"));
            folder.Add(new OpenListCommand("Мед. экспертиза - группировка заявок", "IES.MEDICAL_REQUEST_GROUPING"));
            folder.Add(new OpenListCommand("Проверка по регистру", "IES.INSURED_CHECK_CRITERIA"));
            folder.Add(new OpenListCommand("Мед. экспертиза - группировка актов", "IES.MEDICAL_ACT_GROUPING"));
            folder.Add(new OpenListCommand("Справочник ошибок экспертизы", "IES.EXPERTISE_ERROR"));
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            // The base module's keys are kept and extended. The process names here must match the
            // case labels in Prepare, and the data names must match the ones it switches on.
            var list = base.GetProcessKeys();

            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.CRITERIA_GROUP"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MEDICAL_EXPERTISE_FOLDER"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST_GROUPING"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MEDICAL_ACT_GROUPING"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.CRITERIA_ITEM"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERTISE_ERROR"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.INSURED_CHECK_CRITERIA"));
            list.Add(new ProcessKey("SetCloseDate", "IES.CRITERIA_GROUP"));
            list.Add(new ProcessKey("OpenDate", "IES.CRITERIA_GROUP"));
            // The cast to string picks the string overload of the constructor for the null data
            // name.
            list.Add(new ProcessKey("NewExpertiseError", (string)null));
            return list;
        }

        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // Prepare assumes every incoming process carries a BaseObject. Any other object makes
            // this cast throw before any case runs.
            var bo = (BaseObject)process.Object;
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    var context = process.GetParameter("Context");
                    IForm form = null;
                    // For a data name with no case here, form stays null, no child process is
                    // added, and SendOnServer is still cleared.
                    switch (bo.DataName)
                    {
                        case "IES.CRITERIA_GROUP":
                            form = new CriteriaGroupForm();
                            break;
                        case "IES.MEDICAL_EXPERTISE_FOLDER":
                            form = new MedicalExpertiseFolderForm();
                            break;
                        case IXRARIX.Entities.MEDICAL_REQUEST_GROUPING._Entity:
                            form = new MedicalRequestGroupingForm();
                            break;
                        case IXRARIX.Entities.MEDICAL_ACT_GROUPING._Entity:
                            form = new MedicalActGroupingForm();
                            break;
                        case "IES.CRITERIA_ITEM_LEXEM":
                            form = new CriteriaItemLexemForm();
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
                    }

                    if (form != null)
                    {
                        form.Data = bo;
                        // The form, bound to the object, is passed on as a nested
                        // COMMAND_OPEN_FORM process attached to the current one.
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                    }

                    process.SendOnServer = false;

                    break;
                case "NewExpertiseError":

                    // Loads all expertise errors and keeps only the one with the highest ID, so a
                    // new ID can be derived from it.
                    var rows = new GEst.Expression.Query("IES.EXPERTISE_ERROR").Run().OfType<IXRARIX.Entities.EXPERTISE_ERROR>().OrderByDescending(e => e.ExpertiseErrorID.Value).Take(1).ToList();

                    int id;
                    if (rows.Count > 0)
                    {
                        var row = rows[0];
                        // The new ID is the highest ID plus one, so a highest ID of 1042 gives
                        // 1043. At int.MaxValue, adding one would overflow, so numbering restarts
                        // at 1000.
                        id = (row.ExpertiseErrorID.Value == int.MaxValue) ? 1000 : row.ExpertiseErrorID.Value + 1; 
                    }
                    else
                    {
                        // With no existing errors, numbering starts at 1000.
                        id = 1000;
                    }

                    var newItem = (IXRARIX.Entities.EXPERTISE_ERROR)BaseObject.GetInstance("IES.EXPERTISE_ERROR", true);
                    newItem.ExpertiseErrorID.Value = id;
                    // The new error, with its ID already filled in, is passed on for opening
                    // rather than saved here.
                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", newItem));

                    process.SendOnServer = false;

					break;

                case "SetCloseDate":
                    if (bo is IXRARIX.Entities.CRITERIA_GROUP criteriaGroup)
                    {


                        DateTime? selectedDate = null;

                        // The modal dialog decides the date. If it closes with anything other than
                        // OK, selectedDate stays null, and no item is changed or saved.
                        var dateForm = new ChangeCloseDateForm();
                        if (dateForm.ShowDialog() == DialogResult.OK)
                        {
                            selectedDate = dateForm.Date;
                        }

                        if (selectedDate != null)
                        {
                            // Every item in the group gets the same end date. Each one is cast to
                            // CRITERIA_ITEM, so an item of another type would throw.
                            foreach (BaseObject item in criteriaGroup.CriteriaItems)
                            {
                                var criteriaItem = (IXRARIX.Entities.CRITERIA_ITEM)item;
                                criteriaItem.DateEnd.Value = (DateTime)selectedDate;
                            }


                            // The group is saved once, after all items are updated.
                            criteriaGroup.Save();
                        }
                    }

                    process.SendOnServer = false;

                    break;
                case "OpenDate":
                    if (bo is IXRARIX.Entities.CRITERIA_GROUP folderDate)
                    {

                        foreach (BaseObject item in folderDate.CriteriaItems)
                        {
                            var criteriaItem = (IXRARIX.Entities.CRITERIA_ITEM)item;
                            // Marking the end date null reopens each item. The items are changed
                            // in place, and the group is saved once afterwards.
                            criteriaItem.DateEnd.IsNull = true;
                        }

                        folderDate.Save();
                    }

                    process.SendOnServer = false;

	                break;
            }
        }



        /// <summary>
        /// Only criteria groups get these two commands, and other objects leave the collection
        /// untouched. The command names match the SetCloseDate and OpenDate cases in Prepare.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            if (bo is IXRARIX.Entities.CRITERIA_GROUP)
            {
                collection.AddToAll(ProcessCommand.CreateForObject("Закрыть ", "SetCloseDate"), null, null);
                collection.AddToAll(ProcessCommand.CreateForObject("Открыть ", "OpenDate"), null, null);
            }
        }
    }


}
