namespace IXRARIX.Client
{
  using GEst;
  using GEst.Client;
  using GEst.UI.Common;
  using IXRARIX;
  using IXRARIX.Common;
  using IXRARIX.Entities;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using RaldaVia.Client;
  using RaldaVia.Common;
  using RaldaVia.Entities;
  using RaldaVia.Expressions;

  /// <summary>
  /// Клиентский модуль Администратора.
  /// </summary>
  internal class AdministrationClientModule : ClientModuleBase, IContextCommandProvider
  {
    /// <summary>
    /// Builds the admin menus. It also stores this instance in Current, so static handlers can
    /// reach the loaded module.
    /// </summary>
    public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
    {
      // Сохранияем себе ссылку в статической переменной
      AdministrationClientModule.Current = this;

      // Конструируем общее меню
      RaldaVia.Commands.Commands bandAdmin = commands.AddNewBand("Модуль Администратора/Сервис");
      bandAdmin.AddItem(new Barc("Обновление регистра в памяти", "PolicyHolderRefresh"));
      bandAdmin.AddItem(new Barc("Состояние очередей загрузки", "GetLoadQueueStatus"));
      bandAdmin.AddItem(new Barc("Серверные файлы", "GetFiles", true));
      bandAdmin.AddItem(new Barc("Описание структуры данных", "GetDatabaseInfo", true));
      bandAdmin.AddItem(new Barc("Отправить сообщение пользователям", "OpenSendMessageClientForm"));

      // AddNewBand is used for the service and settings bands. The administration band below uses
      // AddBand instead.
      bandAdmin = commands.AddNewBand("Модуль Администратора/Настройки");
      bandAdmin.AddItem(new Barc("Настройки организации", "CompanySettings"));

      // Конструируем "блюдо"
      RaldaVia.Commands.Commands band = commands.AddBand("Модуль Администратора/Администрирование");
      // Типы оказания медицинской помощи
      BarcInfo barc = new BarcInfo();
      barc.Name = "Настройка использования фильтров";
      barc.Entity = "IES.MEDICAL_TREATMENT_TYPE";
      barc.Context = AdministrationClientModule.Context;
      barc.LaunchAsPartOf = false;
      // Some items are wrapped in a Bar and added with Add, others go in through AddItem.
      // LaunchAsPartOf is left unset on the last four items.
      Bar bar = Bar.CreateFromBarc(Barc.FromInfo(barc));
      band.Add(bar);

      // Сотрудники
      barc = new BarcInfo();
      barc.Name = "Сотрудники";
      barc.Entity = "IES.WORKER";
      barc.LaunchAsPartOf = true;
      bar = Bar.CreateFromBarc(Barc.FromInfo(barc));
      band.Add(bar);

      barc = new BarcInfo();
      barc.Name = "Валидация прикреплений";
      barc.Entity = "IES.VALIDATE_ATTACHMENT_LEXEM";
      barc.LaunchAsPartOf = false;
      bar = Bar.CreateFromBarc(Barc.FromInfo(barc));
      band.Add(bar);

      barc = new BarcInfo();
      barc.Name = "Настройка замены вызываемых процедур";
      barc.Entity = "IES.SP_REPLACE";
      barc.LaunchAsPartOf = false;
      bar = Bar.CreateFromBarc(Barc.FromInfo(barc));
      band.Add(bar);

      barc = new BarcInfo();
      barc.Name = "Настройка скрытых фильтров";
      barc.Entity = "IES.HIDDEN_FILTER";
      barc.LaunchAsPartOf = false;
      bar = Bar.CreateFromBarc(Barc.FromInfo(barc));
      band.Add(bar);

      barc = new BarcInfo();
      barc.Name = "Настройки списков";
      barc.Entity = "IES.LISTS_ENTITY";
      // "UniteObjectsCtx" is the context that FillProcessCommands checks for. A registry opened
      // with it shows the namesake split button.
      barc.Context = "UniteObjectsCtx";
      barc.LaunchAsPartOf = true;
      bar = Bar.CreateFromBarc(Barc.FromInfo(barc));
      band.Add(bar);

      barc = new BarcInfo();
      barc.Name = "Настраиваемые имена отчетов";
      barc.Entity = "IES.REPORT_NAME";
      barc.LaunchAsPartOf = false;
      bar = Bar.CreateFromBarc(Barc.FromInfo(barc));
      band.Add(bar);

      barc = new BarcInfo();
      barc.Name = "Действие";
      barc.Entity = "IES.ACTION_SCHEDULER";
      barc.Context = "UniteObjectsCtx";
      barc.LaunchAsPartOf = true;
      band.AddItem(Barc.FromInfo(barc));

      barc = new BarcInfo();
      barc.Name = "Настройка полей для идентификации";
      barc.Entity = "IES.PERS_FIELDS";
      barc.LaunchAsPartOf = true;
      band.AddItem(Barc.FromInfo(barc));

      barc = new BarcInfo();
      barc.Name = "Настройка XML выгрузок";
      barc.Entity = "IES.EXPORT_XML_DATA";
      barc.LaunchAsPartOf = false;
      bar = Bar.CreateFromBarc(Barc.FromInfo(barc));
      band.Add(bar);

      barc = new BarcInfo();
      barc.Name = "Обновление Федеральных справочников";
      barc.Entity = "IES.NSI_UPDATE";
      barc.LaunchAsPartOf = false;
      bar = Bar.CreateFromBarc(Barc.FromInfo(barc));
      band.Add(bar);

      barc = new BarcInfo();
      barc.Name = "Настройка обновления справочников через файл";
      barc.Entity = "IES.DICTIONARY_UPDATE_LEXEM";
      band.AddItem(Barc.FromInfo(barc));
      barc = new BarcInfo();
      barc.Name = "Настройка опроса критериев качества экспертизы";
      barc.Entity = "IES.QUALITY_QUESTION_GROUP";
      band.AddItem(Barc.FromInfo(barc));
      barc = new BarcInfo();
      barc.Name = "Добавление отчетов к предустановленному действию";
      barc.Entity = "IES.REPORT_ON_ACTION";
      band.AddItem(Barc.FromInfo(barc));
      barc = new BarcInfo();
      barc.Name = "Настройка списка справочников";
      barc.Entity = "IES.DICTIONARY_LIST";
      band.AddItem(Barc.FromInfo(barc));

      RaldaVia.Commands.Commands subBand;
      // The "Разъединение" sub-band opens insured persons in the unite context, which is where the
      // split command becomes available.
      subBand = commands.AddNewBand("Модуль Администратора/Администрирование/Разъединение");
      barc = new BarcInfo();
      barc.Name = "Застрахованные";
      barc.Entity = "IES.INSURED";
      barc.Context = "UniteObjectsCtx";
      barc.LaunchAsPartOf = true;
      subBand.AddItem(Barc.FromInfo(barc));
    }

    /// <summary>
    /// Загружен ли модуль.
    /// </summary>
    /// <returns></returns>
    public static new bool IsLoaded()
    {
      // Checks by module name. The "IES" namespace and "AdministrationClientModule" must match the
      // registered module name exactly.
      return ClientModules.ClientModulesProcessor.IsModuleLoaded(
        new ModuleName("IES", "AdministrationClientModule"));
    }

    private string GetDBType(Scheme.Types.AttributeDescriptor ad)
    {
      return ad.GetAttributeType().ToString();
    }

    private string GetParentDescription(Scheme.Types.AttributeDescriptor ad)
    {
      // Only attributes that have a parent are link attributes, so the cast below relies on this
      // check. Other attributes return null, not an empty string.
      if (ad.HasParent())
      {
        return string.Format(
          "Ссылка на таблицу '{0}'",
          ((Scheme.Attributes.LinkAttributeDescriptor)ad).ParentEntity().GetLocalName());
      }
      else
      {
        return null;
      }
    }

    #region Overrides

    /// <summary>
    /// Registers every command and entity pair this module handles. A menu item or context button
    /// whose command is missing here is not routed to this module. Entities that are opened through
    /// COMMAND_OPEN_FORM must be listed as well.
    /// </summary>
    public override List<ProcessKey> GetProcessKeys()
    {
      List<ProcessKey> commands = base.GetProcessKeys();
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.ACTION_SCHEDULER"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.COMPANY_SETTINGS"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MEDICAL_TREATMENT_TYPE"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.WORKER"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.BRANCH"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.USERS"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.COMPANY"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_LOAD_HISTORY"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FLK_DOCUMENT"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.VALIDATE_ATTACHMENT_LEXEM"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.INTEGRATION_QUEUE"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RABBIT_REDIRECT"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.QUEUE_RESPONSE"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.QUEUE_SIGNATURE"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SP_REPLACE"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SERVICE_LINK"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.NAMESAKE_INSURED"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.HIDDEN_FILTER"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.COMPANY_SETTINGS_PARAMETER"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.REPORT_NAME"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.LISTS_ENTITY"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PERS_FIELDS"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.NSI_UPDATE"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.DICTIONARY_UPDATE_LEXEM"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.QUALITY_QUESTION_GROUP"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.QUALITY_QUESTION"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.REMOTE_SERVERS"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.REPORT_ON_ACTION"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.DELETE_SCHET_OPTION"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPORT_XML_DATA"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPORT_XML_DATA_PARAMS"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.DICTIONARY_LIST"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.DICTIONARY_LIST_ROLES"));
      commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.DICTIONARY_TYPE"));

      commands.Add(new ProcessKey("GetDatabaseInfo", null));
      commands.Add(new ProcessKey(FomsUnloading, null));
      // ReSend, genZA7, PolicyExpertise and DiagTest are tied to a specific entity. The other
      // service commands are given a null entity.
      commands.Add(new ProcessKey("ReSend", "IES.MTR_SCHET_LPU"));
      commands.Add(new ProcessKey("GetLoadQueueStatus", null));
      commands.Add(new ProcessKey("GetFiles", null));
      commands.Add(new ProcessKey("CompanySettings", null));
      commands.Add(new ProcessKey("OpenSendMessageClientForm", null));
      commands.Add(new ProcessKey("genZA7", "IES.POLICY_PACK"));
      commands.Add(new ProcessKey("PolicyExpertise", "IES.POLICY_PACK"));
      commands.Add(new ProcessKey("NSIUpdateProcess", null));
      commands.Add(new ProcessKey("NamesakeInsuredSplitProcess", null));
      commands.Add(new ProcessKey("DiagTest", "IES.SCHET"));
      return commands;
    }

    /// <summary>
    /// Заполнить команды специфические для процесса
    /// </summary>
    /// <param name="collection"></param>
    /// <param name="bo"></param>
    /// <param name="context"></param>
    /// <param name="requestType"></param>
    public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
    {
      // Only the first matching type adds a command, because the checks form an else-if chain. A
      // PolicyPack object never gets the NSI update button, even if it also matches Everything.
      if (bo is MtrSchet)
      {
        if (requestType == RaldaVia.Common.Entities.Search.RequestType.Select)
        {
          // Both branches add the same ReSend button. The net rule is that it appears for MtrSchet
          // in every request type except in the "reestrselect" context.
          if (context != "reestrselect")  // Чтоб кнопка не отображалась в окне выбора
          {
            collection.AddCommand(Barc.Create("Повторно отправить в ФФОМС", "ReSend"), null, null);
          }
        }
        else if (context != "reestrselect") // Чтоб кнопка не отображалась в окне выбора
        {
          collection.AddCommand(Barc.Create("Повторно отправить в ФФОМС", "ReSend"), null, null);
        }
      }
      else if (bo is PolicyPack)
      {
        collection.AddCommand(Barc.Create("Экспертиза", "PolicyExpertise"), null, null);
      }
      else if (bo is InsuredPersonId && context == "UniteObjectsCtx")
      {
        collection.AddCommand(Barc.Create("Разъединить однофамильцев", "NamesakeInsuredSplitProcess"), null, null);
      }
      else if (bo is Everything)
      {
        collection.AddCommand(Barc.Create("Обновить справочник", "NSIUpdateProcess"), null, null);
      }
    }

    /// <summary>
    /// Intercepts COMMAND_OPEN_FORM at BeginInvoke. Once process.Object is a BaseObject, the
    /// process no longer goes to the server.
    /// </summary>
    public override void CustomizeProcess(ProcessStage stage, Process process, ProcessOutput processOutput)
    {
      if (stage == ProcessStage.BeginInvoke && process.Name == "COMMAND_OPEN_FORM")
      {
        process.GetParameter("Context");
        if (process.Object is BaseObject)
        {
          process.SendOnServer = false;
          IForm form = null;
          BaseObject selectedObject = (BaseObject)process.Object;
          // form is always null at this point, so this branch never runs as written.
          if (form != null)
          {
            form.Data = selectedObject;
            process.Add(new Process("COMMAND_OPEN_FORM", form));
          }
        }
      }
    }

    /// <summary>
    /// Splits namesake insured persons: builds a NAMESAKE_INSURED object and opens it in the
    /// registry. It runs on the client only, and only once per head process, even when it is
    /// invoked for every row of a group selection.
    /// </summary>
    private static void NamesakeInsuredSplitProcess(Process process, ProcessOutput processOutput)
    {
      process.SendOnServer = false;
      // The "firstRun" flag sits on the head process, so every later child of the same group
      // returns here. The first call alone collects all selected rows from the parent.
      if (process.GetHeadProcess().GetParameterValue("firstRun") != null)
        return;
      process.GetHeadProcess().SetParameterValue("firstRun", true);

      NamesakeInsured namesakeInsured = null;
      // A single call, or one without a GROUP parent, uses only its own object. A grouped call
      // walks the sibling processes instead.
      if (process.ParentProcess == null || (process.ParentProcess.Name != "GROUP"))
      {
        InsuredPersonId insuredPersonId = process.Object as InsuredPersonId;
        if (insuredPersonId != null)
        {
          namesakeInsured = (NamesakeInsured)BaseObject.CreateObjectByEntity("IES.NAMESAKE_INSURED", true);
          namesakeInsured.AddInsuredByInsuredId(insuredPersonId);
        }
      }
      else
      {
        // The first InsuredPersonId among the siblings becomes the main insured. The second fills
        // the empty second slot. Any later ones are ignored, so at most two persons are taken. For
        // a selection of three rows A, B and C, A is the main one, B is the second, and C is
        // dropped.
        foreach (Process cprocess in process.ParentProcess)
        {
          InsuredPersonId insuredPersonId = cprocess.Object as InsuredPersonId;
          if (insuredPersonId != null && namesakeInsured == null)
          {
            namesakeInsured = (NamesakeInsured)BaseObject.CreateObjectByEntity("IES.NAMESAKE_INSURED", true);
            // Grouped rows are resolved through GetActualObject before use. The single-object
            // branch passes process.Object as is.
            namesakeInsured.AddInsuredByInsuredId((InsuredPersonId)((BaseObject)insuredPersonId).GetActualObject());
            continue;
          }
          else if (insuredPersonId != null && namesakeInsured.GetSexyInsured() == null)
          {
            namesakeInsured.SetSexyInsured((InsuredPersonId)((BaseObject)insuredPersonId).GetActualObject());
            continue;
          }
        }
      }
      // The form opens only if a main insured was set. If no row held an InsuredPersonId, nothing
      // opens and the flag stays set for this head process.
      if ((((namesakeInsured != null) && (((NamesakeInsured)namesakeInsured).GetInsured() != null))))
      {
        ObjectRegistry.Open(namesakeInsured, true);
      }
    }
    #endregion Overrides
  }
}
