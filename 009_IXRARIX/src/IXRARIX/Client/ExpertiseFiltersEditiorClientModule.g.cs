namespace IXRARIX.Client
{
    using GEst.Expression;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using RaldaVia.Common;
    
    
    /// <summary>
    /// Фильтры экспертиз.
    /// </summary>
    internal class ExpertiseFiltersEditiorClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IUserInterfaceProvider
    {
        
        public override void JoinCommands(RaldaVia.Client.CommandCollection commands, System.Collections.Hashtable features)
        {
            RaldaVia.Client.CommandCollection cmdCollection = commands.GetCollection("Фильтры экспертизы");
            RaldaVia.Client.MenuDescription entityMenu = new RaldaVia.Client.EntityMenu();
            entityMenu.Text = "Экспертиза";
            ((RaldaVia.Client.EntityMenu)(entityMenu)).EntityName = "IES.CRITERIA_GROUP";
            entityMenu.ShowCategory = "COLOR_TYPE";
            entityMenu.Inverse = false;
            cmdCollection.Add(RaldaVia.Client.Managers.CommandManager.ConstructCommand(entityMenu.GetMenuItem()));
            entityMenu = new RaldaVia.Client.EntityMenu();
            entityMenu.Text = "Мед. экспертиза";
            ((RaldaVia.Client.EntityMenu)(entityMenu)).EntityName = "IES.MEDICAL_EXPERTISE_FOLDER";
            entityMenu.ShowCategory = "COLOR_TYPE";
            entityMenu.Inverse = false;
            cmdCollection.Add(RaldaVia.Client.Managers.CommandManager.ConstructCommand(entityMenu.GetMenuItem()));
            entityMenu = new RaldaVia.Client.EntityMenu();
            entityMenu.Text = "Мед. экспертиза - группировка заявок";
            ((RaldaVia.Client.EntityMenu)(entityMenu)).EntityName = "IES.MEDICAL_REQUEST_GROUPING";
            entityMenu.ShowCategory = "COLOR_TYPE";
            entityMenu.Inverse = false;
            cmdCollection.Add(RaldaVia.Client.Managers.CommandManager.ConstructCommand(entityMenu.GetMenuItem()));
            entityMenu = new RaldaVia.Client.EntityMenu();
            entityMenu.Text = "Проверка по регистру";
            ((RaldaVia.Client.EntityMenu)(entityMenu)).EntityName = "IES.INSURED_CHECK_CRITERIA";
            entityMenu.ShowCategory = "COLOR_TYPE";
            entityMenu.Inverse = false;
            cmdCollection.Add(RaldaVia.Client.Managers.CommandManager.ConstructCommand(entityMenu.GetMenuItem()));
            entityMenu = new RaldaVia.Client.EntityMenu();
            entityMenu.Text = "Мед. экспертиза - группировка актов";
            ((RaldaVia.Client.EntityMenu)(entityMenu)).EntityName = "IES.MEDICAL_ACT_GROUPING";
            entityMenu.ShowCategory = "COLOR_TYPE";
            entityMenu.Inverse = false;
            cmdCollection.Add(RaldaVia.Client.Managers.CommandManager.ConstructCommand(entityMenu.GetMenuItem()));
            entityMenu = new RaldaVia.Client.EntityMenu();
            entityMenu.Text = "Справочник ошибок экспертизы";
            ((RaldaVia.Client.EntityMenu)(entityMenu)).EntityName = "IES.EXPERTISE_ERROR";
            entityMenu.ShowCategory = "COLOR_TYPE";
            entityMenu.Inverse = false;
            cmdCollection.Add(RaldaVia.Client.Managers.CommandManager.ConstructCommand(entityMenu.GetMenuItem()));
        }
        
        /// <summary>
        /// Информация привязанная к типам сущностей.
        /// </summary>
        public override System.Collections.Generic.List<RaldaVia.Entities.USER_INTERFACE> GetInterfaceInfo()
        {
            List<RaldaVia.Entities.USER_INTERFACE> result = base.GetInterfaceInfo();
            result.Add(new RaldaVia.Entities.USER_INTERFACE("COMMAND_OPEN_FORM", "IES.CRITERIA_GROUP"));
            result.Add(new RaldaVia.Entities.USER_INTERFACE("COMMAND_OPEN_FORM", "IES.MEDICAL_EXPERTISE_FOLDER"));
            result.Add(new RaldaVia.Entities.USER_INTERFACE("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST_GROUPING"));
            result.Add(new RaldaVia.Entities.USER_INTERFACE("COMMAND_OPEN_FORM", "IES.MEDICAL_ACT_GROUPING"));
            result.Add(new RaldaVia.Entities.USER_INTERFACE("COMMAND_OPEN_FORM", "IES.CRITERIA_ITEM"));
            result.Add(new RaldaVia.Entities.USER_INTERFACE("COMMAND_OPEN_FORM", "IES.EXPERTISE_ERROR"));
            result.Add(new RaldaVia.Entities.USER_INTERFACE("COMMAND_OPEN_FORM", "IES.INSURED_CHECK_CRITERIA"));
            result.Add(new RaldaVia.Entities.USER_INTERFACE("SetCloseDate", "IES.CRITERIA_GROUP"));
            result.Add(new RaldaVia.Entities.USER_INTERFACE("OpenDate", "IES.CRITERIA_GROUP"));
            result.Add(new RaldaVia.Entities.USER_INTERFACE("NewExpertiseError", (string)null));
            return result;
        }
        
        /// <summary>
        /// Обработка команд модуля.
        /// </summary>
        public override void OnProcessReceive(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            RaldaVia.Entities.ENTITY ent = ((RaldaVia.Entities.ENTITY)(process.Object));
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    process.GetParameter("Context");
                    GEst.UI.Common.IForm form = null;
                    string key = ent.EnTypeName;
                    switch (key)
                    {
                        case "IES.CRITERIA_GROUP":
                            form = new CriteriaGroupForm();
                            break;
                        case "IES.MEDICAL_EXPERTISE_FOLDER":
                            form = new MedicalExpertiseFolderForm();
                            break;
                        case "IES.CRITERIA_ITEM_LEXEM":
                            ent.RestoreCollection(new RaldaVia.Common.RestoringCollectionInfo(new GEst.Expression.Path(IXRARIX.Entities.CRITERIA_ITEM.sipCriteriaGroup, IXRARIX.Entities.CRITERIA_GROUP.sipItemEntity, RaldaVia.Entities.ENTITIES.siaEntName)));
                            ent.SetParentsCollectionAlsoRestore();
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
                        case "IES.MEDICAL_REQUEST_GROUPING":
                            form = new MedicalRequestGroupingForm();
                            break;
                        case "IES.MEDICAL_ACT_GROUPING":
                            form = new MedicalActGroupingForm();
                            break;
                    }
                    if (form != null)
                    {
                        form.Data = ent;
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                    }
                    process.SendOnServer = false;
                    break;
                case "NewExpertiseError":
                    RaldaVia.Common.Query expertiseErrorQuery = new RaldaVia.Common.Query("IES.EXPERTISE_ERROR");
                    expertiseErrorQuery.AddWhere(RaldaVia.Expressions.Conditions.Order.Desc(IXRARIX.Entities.EXPERTISE_ERROR.siaExpertiseErrorID));
                    ((RaldaVia.Common.IFROM)(expertiseErrorQuery)).AddField(IXRARIX.Entities.EXPERTISE_ERROR.siaExpertiseErrorID, true);
                    ((RaldaVia.Common.IFROM)(expertiseErrorQuery)).Limit = 1;
                    RaldaVia.Common.CollectionEnt expertiseErrors = expertiseErrorQuery.Execute();
                    int newExpertiseErrorID;
                    if ((expertiseErrors.Count > 0))
                    {
                        IXRARIX.Entities.EXPERTISE_ERROR lastExpertiseError = ((IXRARIX.Entities.EXPERTISE_ERROR)(expertiseErrors[0]));
                        newExpertiseErrorID = ((lastExpertiseError.ExpertiseErrorID.PrimaryValue == int.MaxValue) ? 1000 : (lastExpertiseError.ExpertiseErrorID.PrimaryValue + 1));
                    }
                    else
                    {
                        newExpertiseErrorID = 1000;
                    }
                    IXRARIX.Entities.EXPERTISE_ERROR newExpertiseError = ((IXRARIX.Entities.EXPERTISE_ERROR)(RaldaVia.Entities.ENTITY.CreateEntity("IES.EXPERTISE_ERROR", newExpertiseErrorID)));
                    newExpertiseError.AllocatePrimaryKey();
                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", newExpertiseError));
                    process.SendOnServer = false;
                    break;
                case "SetCloseDate":
                    if ((ent is IXRARIX.Entities.CRITERIA_GROUP))
                    {
                        IXRARIX.Entities.CRITERIA_GROUP criteriaGroup = ((IXRARIX.Entities.CRITERIA_GROUP)(ent));
                        RaldaVia.Common.RestoringCollectionInfo restoreInfo = new RaldaVia.Common.RestoringCollectionInfo();
                        restoreInfo.AddRestoringCollection(new GEst.Expression.Path(IXRARIX.Entities.CRITERIA_GROUP.sicCriteriaItems, IXRARIX.Entities.CRITERIA_ITEM.sicDateEnd));
                        criteriaGroup.RestoreCollection(restoreInfo);
                        criteriaGroup.SetParentsCollectionAlsoRestore();
                        ChangeCloseDateForm closeDateForm = new ChangeCloseDateForm();
                        System.Nullable<System.DateTime> date;
                        if ((closeDateForm.ShowDialog() == System.Windows.Forms.DialogResult.OK))
                        {
                            date = closeDateForm.Date;
                        }
                        else
                        {
                            date = new System.Nullable<System.DateTime>();
                        }
                        if (date.HasValue)
                        {
                            foreach (RaldaVia.Entities.ENTITY criteriaItem in criteriaGroup.CriteriaItems)
                            {
                                ((IXRARIX.Entities.CRITERIA_ITEM)(criteriaItem)).DateEnd.SetModify(date.Value);
                            }
                            RaldaVia.Common.Managers.AuthorizationManager.SaveEntity(criteriaGroup);
                        }
                    }
                    process.SendOnServer = false;
                    break;
                case "OpenDate":
                    if ((ent is IXRARIX.Entities.CRITERIA_GROUP))
                    {
                        IXRARIX.Entities.CRITERIA_GROUP criteriaGroup = ((IXRARIX.Entities.CRITERIA_GROUP)(ent));
                        RaldaVia.Common.RestoringCollectionInfo restoreInfo = new RaldaVia.Common.RestoringCollectionInfo();
                        restoreInfo.AddRestoringCollection(new GEst.Expression.Path(IXRARIX.Entities.CRITERIA_GROUP.sicCriteriaItems, IXRARIX.Entities.CRITERIA_ITEM.sicDateEnd));
                        criteriaGroup.RestoreCollection(restoreInfo);
                        criteriaGroup.SetParentsCollectionAlsoRestore();
                        foreach (RaldaVia.Entities.ENTITY criteriaItem in criteriaGroup.CriteriaItems)
                        {
                            ((IXRARIX.Entities.CRITERIA_ITEM)(criteriaItem)).DateEnd.SetNull(true);
                        }
                        RaldaVia.Common.Managers.AuthorizationManager.SaveEntity(criteriaGroup);
                    }
                    process.SendOnServer = false;
                    break;
            }
        }
        
        /// <summary>
        /// Построение меню для сущности.
        /// </summary>
        public void OnMenuBuildingEntity(RaldaVia.Client.CommandCollection collection, RaldaVia.Entities.ENTITY entity, string context, RaldaVia.Common.Managers.FormManager.RequestType requestType)
        {
            if ((entity is IXRARIX.Entities.CRITERIA_GROUP))
            {
                collection.Add(RaldaVia.Client.Managers.CommandManager.ConstructCommand("Закрыть ", "SetCloseDate"), (string)null, (string)null);
                collection.Add(RaldaVia.Client.Managers.CommandManager.ConstructCommand("Открыть ", "OpenDate"), (string)null, (string)null);
            }
        }
    }
}
