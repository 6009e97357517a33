/*
 * Builds the client menu commands for claims, complaints, medical requests and added bills, and
 * handles two client-side processes on those objects. GetToolbarItems fills the "Медицинская
 * экспертиза" menu, its nested "Архив" menu and the "Счета-реестры" menu. The request lists are
 * filtered by archive flag and medical expertise link, and, when MainOfficeClientModule is not
 * loaded, by the current branch's company or else the current user. GetClientTypeFormAliases pairs
 * the process names "COMMAND_OPEN_FORM" and "CreateClaim" with entity classes, and
 * BeforeOperationOnServer handles exactly those two names.
 * AddCommand_OtherObjectCollectionCreating offers the "CreateClaim" action on act objects.
 */
using System;
using GEst.Client.ClientModules;
using RaldaVia.Client;
using GEst.Common.ClientModules;
using GEst.Data;
using System.Collections;
using GEst.Services;
using RaldaVia.Common;
using RaldaVia.UI.WinForms;
using RaldaVia.Entities;
using GEst.UI.Common;
using RaldaVia.UI.Common;
using System.Windows.Forms;
using IXRARIX.Entities;
using IES.ServerLibrary;
using RaldaVia.SDProcessing;
using GEst.Utility;
using GEst.Expression;
using GEst.Server;
using RaldaVia.Services;
using IXRARIX.Processes;

namespace IXRARIX.Client
{
    class MedicalExpertiseComplaintsClientModule : RaldaVia.Client.ClientModuleBase
    {
        /// <summary>
        /// Asks the module processor whether the module with alias "IES" /
        /// "MedicalExpertiseComplaintsClientModule" is loaded; it is evaluated on every access.
        /// </summary>
        public static bool IsLoaded => GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new GEst.Common.ClientModules.ClientModuleAlias("IES", "MedicalExpertiseComplaintsClientModule"));

        public override void GetToolbarItems(RaldaVia.UI.Common.CommandCollection commands, Hashtable features)
        {
            // Every command added to commandsLocal below goes into the collection returned for
            // this menu name, not into the top-level commands.
            RaldaVia.UI.Common.CommandCollection commandsLocal = commands.GetCommandsForMenu("Медицинская экспертиза");

            RaldaVia.UI.Common.CommandDataSD commandData = new RaldaVia.UI.Common.CommandDataSD();
            commandData.Name = "Претензии";
            commandData.SmoClassName = IXRARIX.Entities.CLAIM.Class.Name;
            commandData.SmoAlias = IXRARIX.Entities.CLAIM.Class.Name;
            commandData.IsExcludeForOther = false;
            commandsLocal.Add(IXRARIX.ClientLibrary.CommandContainer.CreateCommand(commandData));

            // A new CommandDataSD is made for each command instead of changing the instance
            // already handed to CreateCommand.
            commandData = new RaldaVia.UI.Common.CommandDataSD();
            commandData.Name = "Жалобы";
            commandData.SmoClassName = IXRARIX.Entities.EXPERTISE_COMPLAINT.Class.Name;
            commandData.SmoAlias = IXRARIX.Entities.EXPERTISE_COMPLAINT.Class.Name;
            commandData.IsExcludeForOther = false;
            commandsLocal.Add(IXRARIX.ClientLibrary.CommandContainer.CreateCommand(commandData));

            PropertyAttributeCollection wheres = new PropertyAttributeCollection();
            PropertyAttributeCollection orders = new PropertyAttributeCollection();
            // This OR group accepts an archive flag of false or null, so requests whose flag was
            // never set still count as active. It is added as a single element of wheres, so it
            // combines with the conditions added after it.
            PropertyAttributeCollection whereTrue = new PropertyAttributeCollection(OperationType.Or);
            whereTrue.Add(new PropertyAttributesComparison(IXRARIX.Entities.MEDICAL_REQUEST.siaIsArchive, new PropertyAttributeValue(false)));
            whereTrue.Add(new PropertyAttributesComparison(IXRARIX.Entities.MEDICAL_REQUEST.siaIsArchive, new PropertyAttributeValue(null)));
            wheres.Add(whereTrue);
            wheres.Add(new PropertyAttributesComparison(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise), new PropertyAttributeObjectValue(IXRARIX.Entities.MEDICAL_EXPERTISE.Class.Name, null, null)));
            // Without the main office module, visibility is narrowed. If the current branch has a
            // company, the filter keeps requests whose user's branch belongs to that company. If
            // the branch or its company is null, it keeps only requests whose user is the current
            // user.
            if (!IXRARIX.Client.MainOfficeClientModule.IsLoaded())
            {
                var branch = IXRARIX.Entities.LocalConfiguration.CurrentBrunch;
                if (branch != null && branch.Company != null)
                    wheres.Add(new PropertyAttributesComparison(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany), new PropertyAttributeObjectValue(branch.Company, null)));
                else
                    wheres.Add(new PropertyAttributesComparison(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers), new PropertyAttributeObjectValue(IXRARIX.Entities.LocalConfiguration.CurrentUser, null)));
            }

            // The order list holds a comparison of the users path against the current user, and it
            // is assigned to the command's Order below.
            orders.Add(new PropertyAttributesComparison(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers), new PropertyAttributeObjectValue(IXRARIX.Entities.LocalConfiguration.CurrentUser, null)));

            commandData = new RaldaVia.UI.Common.CommandDataSD();
            commandData.Name = "Заявки по жалобам и претензиям";
            commandData.SmoClassName = IXRARIX.Entities.MEDICAL_REQUEST.Class.Name;
            commandData.SmoAlias = IXRARIX.Entities.MEDICAL_REQUEST.Class.Name;
            commandData.ColorFieldPath = "COLOR_TYPE";
            commandData.IsExcludeForOther = true;
            commandData.WhereExpression = wheres;
            commandData.Order = orders;
            commandsLocal.Add(IXRARIX.ClientLibrary.CommandContainer.CreateCommand(commandData));

            // Called on commandsLocal rather than commands, so "Архив" sits inside the
            // "Медицинская экспертиза" menu.
            commandsLocal = commandsLocal.GetCommandsForMenu("Архив");

            // New collections are created because the previous wheres and orders are now assigned
            // to the active-request command.
            wheres = new PropertyAttributeCollection();
            orders = new PropertyAttributeCollection();
            // Only an archive flag of exactly true matches here. A null flag, which the active
            // list accepts, is excluded, so every request appears in only one of the two lists.
            wheres.Add(new PropertyAttributesComparison(IXRARIX.Entities.MEDICAL_REQUEST.siaIsArchive, new PropertyAttributeValue(true)));
            wheres.Add(new PropertyAttributesComparison(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise), new PropertyAttributeObjectValue(IXRARIX.Entities.MEDICAL_EXPERTISE.Class.Name, null, null)));
            // Same branch/company/user restriction as the active list. The two blocks are
            // duplicated and must be changed together.
            if (!IXRARIX.Client.MainOfficeClientModule.IsLoaded())
            {
                var branch = IXRARIX.Entities.LocalConfiguration.CurrentBrunch;
                if (branch != null && branch.Company != null)
                    wheres.Add(new PropertyAttributesComparison(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany), new PropertyAttributeObjectValue(branch.Company, null)));
                else
                    wheres.Add(new PropertyAttributesComparison(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers), new PropertyAttributeObjectValue(IXRARIX.Entities.LocalConfiguration.CurrentUser, null)));
            }
            orders.Add(new PropertyAttributesComparison(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers), new PropertyAttributeObjectValue(IXRARIX.Entities.LocalConfiguration.CurrentUser, null)));

            commandData = new RaldaVia.UI.Common.CommandDataSD();
            commandData.Name = "Заявки по жалобам и претензиям";
            commandData.SmoClassName = IXRARIX.Entities.MEDICAL_REQUEST.Class.Name;
            // The class name matches the active list, but the "_archive" suffix gives this command
            // a distinct alias.
            commandData.SmoAlias = IXRARIX.Entities.MEDICAL_REQUEST.Class.Name + "_archive";
            commandData.ColorFieldPath = "COLOR_TYPE";
            commandData.IsExcludeForOther = true;
            commandData.Order = orders;
            commandData.WhereExpression = wheres;
            commandsLocal.Add(IXRARIX.ClientLibrary.CommandContainer.CreateCommand(commandData));

            // Uses the top-level commands again, so "Счета-реестры" is a sibling of "Медицинская
            // экспертиза", not nested inside it.
            commandsLocal = commands.GetCommandsForMenu("Счета-реестры");

            commandData = new RaldaVia.UI.Common.CommandDataSD();
            commandData.Name = "Добавленные счета";
            commandData.SmoClassName = IXRARIX.Entities.ADDED_SCHET.Class.Name;
            commandData.SmoAlias = IXRARIX.Entities.ADDED_SCHET.Class.Name;
            commandData.IsExcludeForOther = false;
            commandsLocal.Add(IXRARIX.ClientLibrary.CommandContainer.CreateCommand(commandData));
        }

        public override System.Collections.Generic.List<ClientTypeFormAlias> GetClientTypeFormAliases()
        {
            // Starts from the base class list and appends this module's pairs.
            System.Collections.Generic.List<ClientTypeFormAlias> res = base.GetClientTypeFormAliases();
            // These seven classes are the ones matched by literal "IES."-prefixed names in the
            // COMMAND_OPEN_FORM switch. A class added here without a matching case gets no form.
            res.Add(new ClientTypeFormAlias("COMMAND_OPEN_FORM", CLAIM_STATUS.Class.Name));
            res.Add(new ClientTypeFormAlias("COMMAND_OPEN_FORM", CLAIM.Class.Name));
            res.Add(new ClientTypeFormAlias("COMMAND_OPEN_FORM", CLAIM_ATTACHMENT_DOC.Class.Name));
            res.Add(new ClientTypeFormAlias("COMMAND_OPEN_FORM", EXPERTISE_ATTACHMENT_DOC.Class.Name));
            res.Add(new ClientTypeFormAlias("COMMAND_OPEN_FORM", EXPERTISE_COMPLAINT.Class.Name));
            res.Add(new ClientTypeFormAlias("COMMAND_OPEN_FORM", EXPERTISE_COMPLAINT_DECLARANT.Class.Name));
            res.Add(new ClientTypeFormAlias("COMMAND_OPEN_FORM", ADDED_SCHET.Class.Name));

            // Only the two act classes get "CreateClaim". The handler below relies on this,
            // because it casts any non-SMO_ACT object to MAIN_SMO_ACT.
            res.Add(new ClientTypeFormAlias("CreateClaim", MAIN_SMO_ACT.Class.Name));
            res.Add(new ClientTypeFormAlias("CreateClaim", SMO_ACT.Class.Name));
            return res;
        }

        public override void BeforeOperationOnServer(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // The cast runs before the switch, so it applies to every process passed in, including
            // names this method does not handle.
            IXRARIX.Entities.BusinessObject bo = (IXRARIX.Entities.BusinessObject)process.Object;
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    {
                        process.GetParameter("Context");
                        GEst.UI.Common.IForm form = null;
                        // Dispatches on the entity's class name. An unmatched name leaves form
                        // null, and no nested process is added.
                        switch (bo.GetEntityBOType().ClassName)
                        {
                            case "IES.CLAIM":
                                form = new ClaimForm();
                                break;
                            case "IES.CLAIM_STATUS":
                                form = new ClaimStatusForm();
                                break;
                            case "IES.EXPERTISE_COMPLAINT":
                                form = new ExpertiseComplaintForm();
                                break;
                            case "IES.CLAIM_ATTACHMENT_DOC":
                                form = new ClaimAttachmentDocForm();
                                break;
                            case "IES.EXPERTISE_ATTACHMENT_DOC":
                                form = new ExpertiseAttachmentDocForm();
                                break;
                            case "IES.EXPERTISE_COMPLAINT_DECLARANT":
                                // The declarant class has no dedicated form and uses the generic
                                // AutoDataForm.
                                form = new RaldaVia.Client.AutoDataForm();
                                break;
                            case "IES.ADDED_SCHET":
                                form = new AddedSchetForm();
                                break;
                        }
                        if (form != null)
                        {
                            // The form receives the business object as its data before a nested
                            // "COMMAND_OPEN_FORM" process carrying the form is added to the
                            // current one.
                            form.Data = bo;
                            process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                        }
                    }
                    // This is set after the form block, so the process stays on the client even
                    // when no form matched.
                    process.SendOnServer = false;
                    break;
                case "CreateClaim":
                    {
                        process.SendOnServer = false;
                        // For example, an SMO_ACT object goes to the SMO_ACT overload of Run. Any
                        // other object is cast to MAIN_SMO_ACT, which throws if it is neither
                        // type.
                        if (process.Object is SMO_ACT)
                            CreateMedicalRequestsProcess.Run((SMO_ACT)process.Object);
                        else
                            CreateMedicalRequestsProcess.Run((MAIN_SMO_ACT)process.Object);
                        // Shown once Run returns, whatever it produced. If Run throws, the message
                        // is not shown.
                        MessageBox.Show("Выполнено! Проверьте результат!", "Формирование претензий");
                    }
                    break;
            }
        }

        public void AddCommand_OtherObjectCollectionCreating(RaldaVia.UI.Common.CommandCollection collection, IXRARIX.Entities.BusinessObject bo, string context, RaldaVia.UI.WinForms.RequestType requestType)
        {
             // Only main and regular acts get the action. Its process name "CreateClaim" must
             // match both the alias list and the case in BeforeOperationOnServer.
             if (bo is MAIN_SMO_ACT || bo is SMO_ACT)
            {
                RaldaVia.UI.Common.CommandDataSMO command = RaldaVia.UI.Common.CommandDataSMO.CreateActionCommandData("Отобрать для претензии", "CreateClaim");
                command.IsExcludeForOther = true;
                collection.Add(command);
            }
        }
    }
}
