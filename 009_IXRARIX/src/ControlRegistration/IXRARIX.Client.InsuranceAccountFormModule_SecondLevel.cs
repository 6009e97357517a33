/*
 * Registers a client module that adds two "Электронный журнал" grid links, one for current and one
 * for archived records, under a rights-protection menu node, and handles the commands those grids
 * raise. InitializeModule reads presence-only flags from the init parameters into private fields
 * and builds the links' filters from the static helpers at the end of the class. GetCommands
 * declares the command and entity pairs the module answers. ExecuteCommand dispatches on the
 * command name to open a complaint form or a document, archive or unarchive an appeal's main
 * record, or show a message. The flags stay false until InitializeModule runs.
 */
using System.Collections;
using System.Collections.Generic;
using AccessList = ParameterFactory.AccessList;

namespace ControlRegistration
{
  internal class ControlRegistrationModule : RaldaVia.Client.ClientModuleBase, IClientModule2
  {
    /// <summary>
    /// Availability rests only on the licensing check for this fixed module key.
    /// </summary>
    public static bool IsModuleAvailable()
    {
      return ModuleLicensing.IsEnabled(new ModuleKey("IES", "ControlRegistrationClientModuleSecondLevel"));
    }

		public override void InitializeModule(MenuNode subordinateModule, Hashtable initParameters)
		{
		  // Each flag is true when its key is present with any non-null value, even a text such as
		  // "false". A missing key reads as null from the Hashtable, so the flag is false.
		  cantDeleteCrc = initParameters["CantDeleteCRC"] != null;
		  addMoAttribute = initParameters["addMoAttribute2"] != null;
		  openSecondTab = initParameters["openSecondTab2"] != null;
		  forSpSecondLevelCheckBox = initParameters["ForSPSecondLevelCheckBox"] != null;
      massUnloadSstu = initParameters["MassUnloadSSTU"] != null;

		  // The command name "UnloadSSTUCRC" must match the binding in GetCommands and the case
		  // label in ExecuteCommand.
		  if (massUnloadSstu)
		  {
		    ClientModule.AddMenuItem(ClientModule.FindByPath(subordinateModule, "Модуль Администратора/Сервис"),
		      new MenuCommand("Выгрузка карт в ССТУ", "UnloadSSTUCRC"));
		  }
		  
		  // Both journal links are attached under this node: the current one directly, the archive
		  // one under its "Архив" child.
		  var modulezp = ClientModule.FindUq(subordinateModule, "Защита прав застрахованных");
			var linkCrc = new MenuEntry();
      linkCrc.Caption = "Электронный журнал";
      ((ICodedObject)linkCrc).SdProcessorCode = "IES.CONTROL_REGISTRATION_CARD";
      ((ICodedObject)linkCrc).DataSourceName = "operatorSecondLevel";
      linkCrc.GridCanDoFilter = true;
      // The current link uses "COLOR_TYPE2", while the archive link uses "COLOR_TYPE".
      linkCrc.FilterSdHandlerInterpreterFacilityCode = "COLOR_TYPE2";
		  // Outside retrospective mode, the filter combines the insurer filter with the
		  // active-record condition and adds a color mode. In retrospective mode only the
		  // active-record condition applies, with no insurer restriction and no color mode.
		  if (!ClientUtils.IsRetrospective())
		  {
		    var @operator = new FilterGroup();
        @operator.Add(CreateInsurerFilter());

        // A record counts as active when its right-protect object passes the access expression, or
        // when its IsArchive value is false.
        var activeCondition = new FilterGroup(FilterOperation.Or);
        activeCondition.Add(new FilterCondition(new AccessList(Appeal.RightProtect),
          new PkAndIlsExpressionSdHandler("IES.INSURED_RIGTH_PROTECT", null, null)));
        activeCondition.Add(new FilterCondition(CreatePath(Appeal.RightProtect, InsuredRightProtect.IsArchive),
          new BoolValue(false)));
        @operator.Add(activeCondition);

        linkCrc.Mode = @operator;
        linkCrc.ColorMode = CreateColorFilter();
		  }
		  else
		  {
        // This is the same Or group as the active-record condition above, used on its own.
        var @in = new FilterGroup(FilterOperation.Or);
        @in.Add(new FilterCondition(new AccessList(Appeal.RightProtect),
          new PkAndIlsExpressionSdHandler("IES.INSURED_RIGTH_PROTECT", null, null)));
        @in.Add(new FilterCondition(CreatePath(Appeal.RightProtect, InsuredRightProtect.IsArchive),
          new BoolValue(false)));
		    linkCrc.Mode = @in;
		  }
			modulezp.Add(ClientModule.CreateTemplateLink(ClientModule.ConvertAll(linkCrc)));

			var archiveModuleLink = ClientModule.FindUq(modulezp, "Архив");
			var linkArchiveCrc = new MenuEntry();
      linkArchiveCrc.Caption = "Электронный журнал";
      ((ICodedObject)linkArchiveCrc).SdProcessorCode = "IES.CONTROL_REGISTRATION_CARD";
      ((ICodedObject)linkArchiveCrc).DataSourceName = "operatorSecondLevel_archive";
      linkArchiveCrc.GridCanDoFilter = true;
      linkArchiveCrc.FilterSdHandlerInterpreterFacilityCode = "COLOR_TYPE";

      if (!ClientUtils.IsRetrospective())
      {
        var and = new FilterGroup();
        and.Add(CreateInsurerFilter());

        // Unlike the Or group for current records, this group uses the default operation. Its
        // access condition also passes a third argument of true.
        var archivedCondition = new FilterGroup();
        archivedCondition.Add(new FilterCondition(new AccessList(Appeal.RightProtect),
          new PkAndIlsExpressionSdHandler("IES.INSURED_RIGTH_PROTECT", null, null), true));
        archivedCondition.Add(new FilterCondition(CreatePath(Appeal.RightProtect, InsuredRightProtect.IsArchive),
          new BoolValue(true)));
        and.Add(archivedCondition);

        linkArchiveCrc.Mode = and;
        linkArchiveCrc.ColorMode = CreateColorFilter();
      }
      else
      {
        // Despite the variable name, this group is built with the default operation, just like the
        // one at the non-retrospective branch.
        var or = new FilterGroup();
        or.Add(new FilterCondition(new AccessList(Appeal.RightProtect),
          new PkAndIlsExpressionSdHandler("IES.INSURED_RIGTH_PROTECT", null, null), true));
        or.Add(new FilterCondition(CreatePath(Appeal.RightProtect, InsuredRightProtect.IsArchive),
          new BoolValue(true)));

        linkArchiveCrc.Mode = or;
      }

			archiveModuleLink.Add(ClientModule.CreateTemplateLink(ClientModule.ConvertAll(linkArchiveCrc)));
		}

		public override List<CommandBinding> GetCommands()
		{
		  // Commands are appended to the base list, so base bindings come first.
		  List<CommandBinding> list = base.GetCommands();
      list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.CONTROL_REGISTRATION_CARD"));
      // The document-opening binding is added only outside limited mode. ExecuteCommand's document
      // branch checks limited mode again.
      if (!ClientUtils.IsLimitedMode())
      {
        list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.IRP_ATTACHMENT_DOC"));
      }
      
			list.Add(new CommandBinding("DoArchive", "IES.CONTROL_REGISTRATION_CARD"));
      list.Add(new CommandBinding("UndoArchive", "IES.CONTROL_REGISTRATION_CARD"));
      // The unload command is bound with a null entity code.
      list.Add(new CommandBinding("UnloadSSTUCRC", null));
			return list;
		}

		public override void ExecuteCommand(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			// This context value decides whether an Appeal opens as a complaint form.
			var commandDataSourceName = process.GetProcessParameter("Context") as string;
			BusinessObject form = null;
			// When the process data is not a BusinessObject, form stays null. "COMMAND_OPEN_FORM"
			// then opens nothing but still closes the process.
			if (process.GetProcessObjectData() is BusinessObject)
			{
				form = (BusinessObject)process.GetProcessObjectData();
			}
			string commandType = process.GetCommandName();
			switch (commandType)
			{
        case "COMMAND_OPEN_FORM":
          {
            var iElem = form as Appeal;
            // An Appeal opens as a complaint form only from the operatorSecondLevel data source
            // or its archive counterpart.
            // From any other context it goes to the document branch and, not being an IDocument,
            // opens nothing.
            if (iElem != null && (string.Equals(commandDataSourceName, "operatorSecondLevel")
              || string.Equals(commandDataSourceName, "operatorSecondLevel_archive")))
            {
              // Ownership is set first. RightProtect and SourceType are then refreshed before the
              // form builder is created and bound to the appeal.
              corealg.AssignOwnershipService.SetExternalAssignOwnership(iElem, new ActAttributeRule());
              AppServices.DataValueService.RefreshValue(EntityHelper.GetDataContainer(iElem), new AccessList(Appeal.RightProtect));
              AppServices.DataValueService.RefreshValue(EntityHelper.GetDataContainer(iElem), new AccessList(Appeal.SourceType));
              RightProtectHandler.SetCurrentWorkplace(iElem);
              // The builder receives three flags read in InitializeModule.
              var frs = new ComplaintFormBuilder(forSpSecondLevelCheckBox, addMoAttribute, openSecondTab);
              EntityFormDataSource.AddToDataGraph(frs, iElem);
              ClientUtils.SendCommand(process, new RaldaVia.Common.Process("COMMAND_OPEN_FORM", frs));
            }
            else
            {
              var ies = form as IDocument;
              if (ies != null && !ClientUtils.IsLimitedMode())
              {
                corealg.AssignOwnershipService.SetExternalAssignOwnership(ies, new ActAttributeRule());
                EntityDataTableHandler.ResetValue(EntityHelper.GetDataContainer(ies), IDocument.StateCode);
                EntityDataTableHandler.ResetValue(EntityHelper.GetDataContainer(ies), IDocument.SourceTypeCode);
                DocumentHelper.LoadContent(ies, false);
                // The stored content is converted to text and then to bytes, and passed to the
                // viewer together with the stored file name.
                var content = ContentConverter.ToBytes(ValueConverter.ToText(DocumentFileHelper.GetContent(ies)));
                FileViewer.Open(ValueConverter.ToText(DocumentFileHelper.GetFileName(ies)), content, null, false, null, null);
              }
            }
            // The process is closed in both branches, including when nothing was opened.
            ClientUtils.SendCommandAndCloseProcess(process, false);
            break;
          }
        case "DoArchive":
          {
            // A direct cast: process data that is not an Appeal throws InvalidCastException here.
            var iElem = (Appeal)process.GetProcessObjectData();
            corealg.AssignOwnershipService.SetExternalAssignOwnership(iElem, new ActAttributeRule());
            AppServices.DataValueService.RefreshValue(EntityHelper.GetDataContainer(iElem),
              CreatePath(Appeal.RightProtect, InsuredRightProtect.IsArchive));
            RightProtectHandler.SetCurrentWorkplace(iElem);
            // Archiving needs a main record. Without one, an error is shown saying the card type
            // must be filled first, and nothing is saved.
            if (RightProtectHandler.GetMain(iElem) != null)
            {
              ArchiveHelper.SetArchived(ArchiveHelper.GetArchiveObject(RightProtectHandler.GetMain(iElem)), true);
              EntitySaver.Save(RightProtectHandler.GetMain(iElem));
            }
            else
            {
              MessageHelper.ErrorMessage("Невозможно отправить запись в архив. Сначала нужно заполнить тип карты", "Ошибка");
            }

            ClientUtils.SendCommandAndCloseProcess(process, false);
            break;
          }
        case "UndoArchive":
          {
            var iElem = (Appeal)process.GetProcessObjectData();
            corealg.AssignOwnershipService.SetExternalAssignOwnership(iElem, new ActAttributeRule());
            AppServices.DataValueService.RefreshValue(EntityHelper.GetDataContainer(iElem),
              CreatePath(Appeal.RightProtect, InsuredRightProtect.IsArchive));
            RightProtectHandler.SetCurrentWorkplace(iElem);
            // UndoArchive clears the archived flag on the main record and saves it, with no
            // message path.
            ArchiveHelper.SetArchived(ArchiveHelper.GetArchiveObject(RightProtectHandler.GetMain(iElem)), false);
            EntitySaver.Save(RightProtectHandler.GetMain(iElem));

            ClientUtils.SendCommandAndCloseProcess(process, false);
            break;
          }
        case "UnloadSSTUCRC":
          {
            // The process is closed before the message appears. This case only shows the "Выгрузка
            // карт в ССТУ" message.
            ClientUtils.SendCommandAndCloseProcess(process, false);
			      MessageHelper.ShowMessageByMessage(MessageFactory.Create(new TextMessage("Выгрузка карт в ССТУ")));
            break;
          }
			}
		}

		public void AddArchiveMenuItems(MenuNode subContainer, BusinessObject entityObject,
			string contextName,
			ActionContext container)
		{
			// Only Appeal entities get these menu changes. Other entities leave the menu
			// unchanged.
			if (entityObject is Appeal)
			{
        if (cantDeleteCrc)
        {
          // This is driven by the "CantDeleteCRC" init parameter.
          MenuHelper.DisableCommand(subContainer, BusinessObject.Expertise2);
        }

			  // A null context adds no archive item. An exact, case-sensitive "archive" adds the
			  // unarchive item, and any other non-null name adds the archive item.
			  if (contextName != null)
			  {
			    if (contextName.Equals("archive"))
			    {
			      ContextMenuHelper.AppendContextMenu(subContainer, ContextMenuFactory.CreateItem("Вернуть из архива", "UndoArchive"), null, null);
			    }
			    else
			    {
			      ContextMenuHelper.AppendContextMenu(subContainer, ContextMenuFactory.CreateItem("В архив", "DoArchive"), null, null);
			    }
			  }
			}
		}

    /// <summary>
    /// Items form a path in the given order, starting from the entity being filtered. For example,
    /// (Appeal.RightProtect, InsuredRightProtect.IsArchive) reaches the archive flag through the
    /// right-protect object.
    /// </summary>
    private static AccessList CreatePath(params AccessRightItem[] items)
    {
      return new AccessList(items);
    }

    private static FilterCondition CurrentInsuranceCondition(AccessList path)
    {
      // Compares the value at the path with the context object "CURRENT_INSURANCE".
      return new FilterCondition(path, new ContextValue(new ObjectReference("CURRENT_INSURANCE")));
    }

    /// <summary>
    /// Builds a subquery over "IES.COMPANY" that returns selectPath, restricted to companies whose
    /// CompanyInfo.Insurer matches the current insurance.
    /// </summary>
    private static SubQuery CreateCompanyQuery(AccessList selectPath)
    {
      var query = new SubQuery();
      ((IDeadInfoHolder)query).ResultMode = 1;
      query.SetEntityCode("IES.COMPANY");
      query.SelectPath = selectPath;
      ((IDeadInfoHolder)query).Condition = CurrentInsuranceCondition(new AccessList(CompanyInfo.Insurer));
      return query;
    }

    /// <summary>
    /// Builds an Or of five alternatives. The first is a default-operation group: the attachment
    /// insurer reached through the right-protect expertise is the current insurance, together with
    /// an Or where the applicant's company or the representative matches the company subquery. The
    /// next three compare the appeal's insurer, the right-protect expertise attachment insurer and
    /// the appeal's expertise attachment insurer with the current insurance. The fifth is the group
    /// for "IES.F001_TFOMS".
    /// </summary>
    private static FilterGroup CreateInsurerFilter()
    {
      var insurerFilter = new FilterGroup(FilterOperation.Or);

      var ownAttachment = new FilterGroup();
      ownAttachment.Add(CurrentInsuranceCondition(CreatePath(Appeal.RightProtect, InsuredRightProtect.Expertise,
        PeriodSettings.Attachment, ExpertiseContext.Insurance, CompanyInfo.Insurer)));
      var ownCompanies = new FilterGroup(FilterOperation.Or);
      ownCompanies.Add(new FilterCondition(CreatePath(Appeal.Applicant, ApplicantInfo.Company, EntityBase.Id),
        CreateCompanyQuery(CreatePath(CompanyInfo.Kind, EntityBase.Id))));
      ownCompanies.Add(new FilterCondition(CreatePath(Appeal.Representative, EntityBase.Id),
        CreateCompanyQuery(CreatePath(CompanyInfo.Kind, EntityBase.Id))));
      ownAttachment.Add(ownCompanies);
      insurerFilter.Add(ownAttachment);

      insurerFilter.Add(CurrentInsuranceCondition(CreatePath(Appeal.Insurer, CompanyInfo.Insurer)));
      insurerFilter.Add(CurrentInsuranceCondition(CreatePath(Appeal.RightProtect, InsuredRightProtect.Expertise,
        PeriodSettings.Attachment, ExpertiseContext.Insurance, CompanyInfo.Insurer)));
      insurerFilter.Add(CurrentInsuranceCondition(CreatePath(Appeal.Expertise,
        PeriodSettings.Attachment, ExpertiseContext.Insurance, CompanyInfo.Insurer)));

      // Pairs the company-code subquery, tested against the "IES.F001_TFOMS" expression with a
      // third argument of true, with the appeal's expertise attachment insurer being the current
      // insurance.
      var tfomsFilter = new FilterGroup();
      tfomsFilter.Add(new FilterCondition(CreateCompanyQuery(new AccessList(CompanyInfo.Code)),
        new PkAndIlsExpressionSdHandler("IES.F001_TFOMS", null, null), true));
      tfomsFilter.Add(CurrentInsuranceCondition(CreatePath(Appeal.Expertise,
        PeriodSettings.Attachment, ExpertiseContext.Insurance, CompanyInfo.Insurer)));
      insurerFilter.Add(tfomsFilter);

      return insurerFilter;
    }

    private static FilterGroup CreateColorFilter()
    {
      // Color paths for the expertise alternatives stop at ExpertiseContext.Insurance, one step
      // shorter than the matching paths in CreateInsurerFilter, which go on to
      // CompanyInfo.Insurer.
      var colorFilter = new FilterGroup(FilterOperation.Or);
      colorFilter.Add(CurrentInsuranceCondition(CreatePath(Appeal.Insurer, CompanyInfo.Insurer)));
      colorFilter.Add(CurrentInsuranceCondition(CreatePath(Appeal.RightProtect, InsuredRightProtect.Expertise,
        PeriodSettings.Attachment, ExpertiseContext.Insurance)));
      colorFilter.Add(CurrentInsuranceCondition(CreatePath(Appeal.Expertise,
        PeriodSettings.Attachment, ExpertiseContext.Insurance)));
      return colorFilter;
    }
    
    /// <summary>
    /// These flags are set only in InitializeModule and read by ExecuteCommand and
    /// AddArchiveMenuItems.
    /// </summary>
    private bool addMoAttribute;
    private bool openSecondTab;
    private bool forSpSecondLevelCheckBox;
    private bool cantDeleteCrc;
    private bool massUnloadSstu;
	}
}
