/*
 * Registers a client module that adds an expertise filter page to the menu, binds commands to
 * entity kinds and carries those commands out. InitializeModule puts filter entries on a new page,
 * and GetCommandBindings declares which command and entity-kind pairs the module answers. Run
 * receives a process whose Data is the selected business object and dispatches on the process
 * Kind. An open-form command builds the form that matches the object's EntityKind and queues it as
 * a sub-process, while the close and open commands change the period of every medical expertise
 * folder in a criteria group and then save the group. AddContextMenuItems offers those two
 * commands for criteria groups.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RaldaVia.Client;
using GEst.Client.ClientModules;
using GEst.Client.FormsEngine.Menus;
using RaldaVia.Client.FormsEngine.FiltersControls;
using RaldaVia.Common;
using System.Collections;
using GEst.UI.Common;
using GEst.Entities;
using IXRARIX.Entities;
using IXRARIX.Client.Forms;
using OperationModels;
using ParameterFactory;

namespace Expertise.FilterModules
{
    /// <summary>
    /// Фильтры экспертизы
    /// </summary>
    class ExpertiseFilterModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Every entry below follows the same steps: a caption, a code naming the entity kind, the
        /// COLOR_TYPE property and Ignore set to false, then it is wrapped in a filter expression
        /// and a filter and added to the page created first.
        /// </summary>
        public override void InitializeModule(MenuNode p, Hashtable e)
        {
            MenuNode h = ClientModulesHelpers.CreateFilterPage(p, "Фильтры экспертизы");

            // A fresh MenuEntry is created for each filter instead of changing the one already
            // handed to the previous filter.
            MenuEntry j = new MenuEntry();
            j.Caption = "Экспертиза";
            ((ICodedObject)j).Code = "IES.CRITERIA_GROUP";
            j.EntityPropertyName = "COLOR_TYPE";
            j.Ignore = false;
            h.Add((IMenuEntry)ClientModulesHelpers.CreateFilter(ClientModulesHelpers.CreateFilterExpression(j)));

            j = new MenuEntry();
            j.Caption = "Мед. экспертиза";
            ((ICodedObject)j).Code = "IES.MEDICAL_EXPERTISE_FOLDER";
            j.EntityPropertyName = "COLOR_TYPE";
            j.Ignore = false;
            h.Add((IMenuEntry)ClientModulesHelpers.CreateFilter(ClientModulesHelpers.CreateFilterExpression(j)));

            j = new MenuEntry();
            j.Caption = "Мед. экспертиза - группировка заявок";
            ((ICodedObject)j).Code = "IES.MEDICAL_REQUEST_GROUPING";
            j.EntityPropertyName = "COLOR_TYPE";
            j.Ignore = false;
            h.Add((IMenuEntry)ClientModulesHelpers.CreateFilter(ClientModulesHelpers.CreateFilterExpression(j)));

            j = new MenuEntry();
            j.Caption = "Проверка по регистру";
            ((ICodedObject)j).Code = "IES.INSURED_CHECK_CRITERIA";
            j.EntityPropertyName = "COLOR_TYPE";
            j.Ignore = false;
            h.Add((IMenuEntry)ClientModulesHelpers.CreateFilter(ClientModulesHelpers.CreateFilterExpression(j)));
            
            j = new MenuEntry();
            j.Caption = "Мед. экспертиза - группировка актов";
            ((ICodedObject)j).Code = "IES.MEDICAL_ACT_GROUPING";
            j.EntityPropertyName = "COLOR_TYPE";
            j.Ignore = false;
            h.Add((IMenuEntry)ClientModulesHelpers.CreateFilter(ClientModulesHelpers.CreateFilterExpression(j)));

            j = new MenuEntry();
            j.Caption = "Справочник ошибок экспертизы";
            ((ICodedObject)j).Code = "IES.EXPERTISE_ERROR";
            j.EntityPropertyName = "COLOR_TYPE";
            j.Ignore = false;
            h.Add((IMenuEntry)ClientModulesHelpers.CreateFilter(ClientModulesHelpers.CreateFilterExpression(j)));
        }

        /// <summary>
        /// Starts from the base list and appends nine bindings, each pairing a command name with an
        /// entity-kind code; SetCloseDate and OpenDate are bound only to IES.CRITERIA_GROUP.
        /// </summary>
        public override List<CommandBinding> GetCommandBindings()
        {
            List<CommandBinding> k = base.GetCommandBindings();

            k.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.CRITERIA_GROUP"));
            k.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MEDICAL_EXPERTISE_FOLDER"));
            k.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST_GROUPING"));
            k.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.MEDICAL_ACT_GROUPING"));
            k.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.CRITERIA_ITEM"));
            k.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERTISE_ERROR"));
            k.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.INSURED_CHECK_CRITERIA"));
            k.Add(new CommandBinding("SetCloseDate", "IES.CRITERIA_GROUP"));
            k.Add(new CommandBinding("OpenDate", "IES.CRITERIA_GROUP"));

            return k;
        }

        /// <summary>
        /// Handles only the open-form, SetCloseDate and OpenDate kinds; a process of any other Kind
        /// passes through without changes.
        /// </summary>
        public override void Run(Process o, ProcessOutput p)
        {
            // A direct cast, so Data that is not a BusinessObject throws InvalidCastException
            // here, before Kind is even checked.
            BusinessObject q = (BusinessObject)o.Data;
            string r = o.Kind;

            if (r == "COMMAND_OPEN_FORM")
            {
                UICommonHelpers.ShowStatusBarInfo(o, "Context");

                GEst.UI.Common.IForm s = null;

                // An EntityKind with no case below, for example IES.CRITERIA_ITEM, leaves s null,
                // so no form is opened for it.
                switch (q.EntityKind)
                {
                    case "IES.CRITERIA_GROUP":
                        s = new CriteriaGroupForm();
                        break;

                    case "IES.MEDICAL_EXPERTISE_FOLDER":
                        s = new MedicalExpertiseForm();
                        break;

                    case "IES.CRITERIA_ITEM_LEXEM":

                        // For lexeme items the object's attribute rule is replaced with access
                        // rights taken from folder, group and reference entity, and attributes are
                        // refreshed before the form is built, so the form receives attributes
                        // computed under those rights.
                        q.SetAttributeRule(new ActAttributeRule(new AccessList(new AccessRightItem[] { MedicalExpertiseFolder.AccessRight, CriteriaGroup.AccessRight, ReferenceEntity.AccessRight })));

                        q.RefreshAttributes();

                        s = new CriteriaLexemForm();
                        break;

                    case "IES.CRITERIA_ITEM_CODE":
                        s = new CriteriaItemCodeForm();
                        break;

                    case "IES.EXPERTISE_ERROR":
                        s = new ExpertiseErrorForm();
                        break;

                    case "IES.INSURED_CHECK_CRITERIA":
                        s = new InsuredCheckCriteriaForm();
                        break;

                    case "IES.MEDICAL_REQUEST_GROUPING":
                        s = new RequestGroupingForm();
                        break;

                    case "IES.MEDICAL_ACT_GROUPING":
                        s = new ActGroupingForm();
                        break;
                }

                if (s != null)
                {
                    // The entity is given to the form before the form is wrapped in a new
                    // open-form process, which is attached as a sub-process of the current one.
                    s.SetEntity(q);

                    o.AddSubProcess(new Process("COMMAND_OPEN_FORM", s));
                }

                o.Handled = false;
            }
            else if (r == "SetCloseDate" || r == "OpenDate")
            {
                // The as-cast yields null for anything other than a criteria group; then neither
                // command changes data, but Handled is still set below.
                CriteriaGroup ee = q as CriteriaGroup;

                if (ee != null)
                {
                    // A rule granting the close right and edit level is applied, and attributes
                    // refreshed, before any folder period is modified.
                    ActAttributeRule rule = new ActAttributeRule();
                    rule.AccessRights = new AccessList(new AccessRightItem[] { CriteriaGroup.CloseRight, AccessLevel.Edit });
                    ee.SetAttributeRule(rule);
                    ee.RefreshAttributes();

                    if (r == "SetCloseDate")
                    {
                        DateTime? ef;

                        CloseDateDialog dialog = new CloseDateDialog();

                        // Cancelling the dialog leaves ef null, which skips both the period
                        // updates and the save.
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            ef = dialog.CloseDate;
                        }
                        else
                            ef = null;

                        if (ef != null)
                        {
                            // Every folder of the group gets the same close date, and a single
                            // Save on the group follows the loop.
                            foreach (MedicalExpertiseFolder me in ee.GetMedicalExpertiseFoler())
                            {
                                me.Period.CloseDate = ef.Value;
                            }

                            ee.Save();
                        }
                    }
                    else
                    {
                        // Reopening asks for no input: each folder's period is marked open and the
                        // group is saved even when it has no folders.
                        foreach (MedicalExpertiseFolder me in ee.GetMedicalExpertiseFoler())
                        {
                            me.Period.IsOpen = true;
                        }

                        ee.Save();
                    }
                }

                o.Handled = false;
            }
        }
        
        /// <summary>
        /// Items are added only when g is a criteria group; null and other objects get no entries.
        /// The command names match the Kind strings that Run checks.
        /// </summary>
        public void AddContextMenuItems(MenuNode e, BusinessObject g, string h, ActionContext i)
        {
            if (g!=null&&g is CriteriaGroup)
            {
               MenuHelpers.AddMenuItem(e, MenuHelpers.CreateCommandItem("Закрыть ", "SetCloseDate"), null, null);
               MenuHelpers.AddMenuItem(e, MenuHelpers.CreateCommandItem("Открыть ", "OpenDate"), null, null);
            }
        }
    }
}
