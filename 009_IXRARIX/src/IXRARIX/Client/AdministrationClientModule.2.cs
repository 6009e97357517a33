/*
 * Builds the administrator's client-side menu and declares which processes and entity forms this
 * client module handles. It also runs several of those processes on the client instead of the
 * server. InitializeModule fills the menu bands with custom and list commands whose process names
 * and entities match the keys GetProcessKeys returns. DefineCommands adds object-specific buttons
 * whose process names are also among those keys. When such a process starts, Prepare either opens
 * a form directly or passes the work to NSIUpdateProcess or NamesakeInsuredSplitProcess, and in
 * the cases it handles it sets SendOnServer to false.
 */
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
  using System.Linq;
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
    /// Holds the instance from the most recent InitializeModule call; it stays null until that
    /// method has run.
    /// </summary>
    static AdministrationClientModule Current;
    /// <summary>
    /// Process name registered with no entity in GetProcessKeys; keeping it in a constant keeps
    /// that key's spelling in one place.
    /// </summary>
    const string FomsUnloading = "FomsUnloading";

    /// <summary>
    /// The second argument of each CustomCommand is a process name, and most of them match a
    /// null-entity key in GetProcessKeys. Each OpenListCommand names an entity, and most of those
    /// entities also appear as COMMAND_OPEN_FORM keys, so their forms are handled by Prepare.
    /// </summary>
    public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
    {
      // Сохранияем себе ссылку в статической переменной
      AdministrationClientModule.Current = this;

      // Конструируем общее меню
      RaldaVia.Commands.Commands bandAdmin = commands["Модуль Администратора/Сервис"];
      // Each indexer lookup on commands is keyed by a slash-separated path, and the returned band
      // receives the commands added after it.
      bandAdmin.Add(new CustomCommand("Обновление регистра в памяти", "PolicyHolderRefresh"));
      bandAdmin.Add(new CustomCommand("Состояние очередей загрузки", "GetLoadQueueStatus"));
      bandAdmin.Add(new CustomCommand("Серверные файлы", "GetFiles"));
      bandAdmin.Add(new CustomCommand("Описание структуры данных", "GetDatabaseInfo"));
      bandAdmin.Add(new CustomCommand("Отправить сообщение пользователям", "OpenSendMessageClientForm"));

      // The same variable is reused for a second band, so commands after this line go under
      // "Настройки", not "Сервис".
      bandAdmin = commands["Модуль Администратора/Настройки"];
      bandAdmin.Add(new CustomCommand("Настройки организации", "CompanySettings"));

      // Конструируем "блюдо"
      RaldaVia.Commands.Commands band = commands["Модуль Администратора/Администрирование"];
      // Типы оказания медицинской помощи
      band.Add(new OpenListCommand("Настройка использования фильтров", "IES.MEDICAL_TREATMENT_TYPE"));

      // Сотрудники
      band.Add(new OpenListCommand("Сотрудники", "IES.WORKER"));

      // The list commands below are added in this order, and the order sets their sequence within
      // the "Администрирование" band.
      band.Add(new OpenListCommand("Валидация прикреплений", "IES.VALIDATE_ATTACHMENT_LEXEM"));

      band.Add(new OpenListCommand("Настройка замены вызываемых процедур", "IES.SP_REPLACE"));

      band.Add(new OpenListCommand("Настройка скрытых фильтров", "IES.HIDDEN_FILTER"));

      band.Add(new OpenListCommand("Настройки списков", "IES.LISTS_ENTITY"));

      band.Add(new OpenListCommand("Настраиваемые имена отчетов", "IES.REPORT_NAME"));

      band.Add(new OpenListCommand("Действие", "IES.ACTION_SCHEDULER"));

      band.Add(new OpenListCommand("Настройка полей для идентификации", "IES.PERS_FIELDS"));

      band.Add(new OpenListCommand("Настройка XML выгрузок", "IES.EXPORT_XML_DATA"));

      band.Add(new OpenListCommand("Обновление Федеральных справочников", "IES.NSI_UPDATE"));

      band.Add(new OpenListCommand("Настройка обновления справочников через файл", "IES.DICTIONARY_UPDATE_LEXEM"));
      band.Add(new OpenListCommand("Настройка опроса критериев качества экспертизы", "IES.QUALITY_QUESTION_GROUP"));
      band.Add(new OpenListCommand("Добавление отчетов к предустановленному действию", "IES.REPORT_ON_ACTION"));
      band.Add(new OpenListCommand("Настройка списка справочников", "IES.DICTIONARY_LIST"));

      RaldaVia.Commands.Commands subBand;
      // The path extends "Администрирование", so this band nests one level below it. Its INSURED
      // list is where the namesake-split command appears (see DefineCommands, context
      // "UniteObjectsCtx").
      subBand = commands["Модуль Администратора/Администрирование/Разъединение"];
      subBand.Add(new OpenListCommand("Застрахованные", "IES.INSURED"));
    }

    /// <summary>
    /// Загружен ли модуль.
    /// </summary>
    /// <returns></returns>
    public static bool IsLoaded()
    {
      // Static so callers can check the module without holding an instance; the component key
      // pairs the "IES" prefix used by every entity name here with the class name.
      return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(
        new ComponentKey("IES", "AdministrationClientModule"));
    }

    /// <summary>
    /// Returns the attribute's metadata type string unchanged.
    /// </summary>
    private string GetDBType(GEst.Description.IAttributeDescription ad)
    {
      return ad.MetadataType;
    }

    /// <summary>
    /// Yields text only for parent (reference) attributes. For example, an attribute referring to
    /// an object description named WORKER gives "Ссылка на таблицу 'WORKER'"; every other attribute
    /// gives null.
    /// </summary>
    private string GetParentDescription(GEst.Description.IAttributeDescription ad)
    {
      if (ad.IsParent)
      {
        return string.Format(
          "Ссылка на таблицу '{0}'",
          ((GEst.Description.IParentAttributeDescription)ad).RelatedObjectDescription.Name);
      }
      else
      {
        return null;
      }
    }

    #region Overrides

    /// <summary>
    /// Extends the base list, so keys declared by the base class stay registered. Each key pairs a
    /// process name with an entity name, or with null for processes not bound to an entity. Prepare
    /// also reads other modules' keys, so it can leave COMMAND_OPEN_FORM to them.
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

      // From here on the keys name service processes rather than forms. Their names must match the
      // strings used by the menu commands and by DefineCommands.
      commands.Add(new ProcessKey("GetDatabaseInfo", null));
      commands.Add(new ProcessKey(FomsUnloading, null));
      // ReSend, genZA7, ExpertisePolicy (008's ExpertisePolicyProcessHandler) and DiagTest are tied
      // to a specific entity. The other service commands are given a null entity.
      commands.Add(new ProcessKey("ReSend", "IES.MTR_SCHET_LPU"));
      commands.Add(new ProcessKey("GetLoadQueueStatus", null));
      commands.Add(new ProcessKey("GetFiles", null));
      commands.Add(new ProcessKey("CompanySettings", null));
      commands.Add(new ProcessKey("OpenSendMessageClientForm", null));
      commands.Add(new ProcessKey("genZA7", "IES.POLICY_PACK"));
      commands.Add(new ProcessKey("ExpertisePolicy", "IES.POLICY_PACK"));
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
      // The type checks form an else-if chain, so an object gets commands from the first matching
      // branch only.
      if (bo is MTR_SCHET_LPU)
      {
        if (requestType == CommandsRequestType.All)
        {
          // The ReSend button is added for both request types, and only the "reestrselect" context
          // suppresses it.
          if (context != "reestrselect")  // Чтоб кнопка не отображалась в окне выбора
          {
            collection.AddToAll(ProcessCommand.CreateForObject("Повторно отправить в ФФОМС", "ReSend"), null, null);
          }
        }
        else if (context != "reestrselect") // Чтоб кнопка не отображалась в окне выбора
        {
          collection.AddToAll(ProcessCommand.CreateForObject("Повторно отправить в ФФОМС", "ReSend"), null, null);
        }
      }
      else if (bo is POLICY_PACK)
      {
        // Added in every context, unlike the INSURED branch below.
        collection.AddToAll(ProcessCommand.CreateForObject("Экспертиза", "ExpertisePolicy"), null, null);
      }
      else if (bo is INSURED && context == "UniteObjectsCtx")
      {
        // Offered only inside the "UniteObjectsCtx" context; an INSURED in any other context gets
        // no command here.
        collection.AddToAll(ProcessCommand.CreateForObject("Разъединить однофамильцев", "NamesakeInsuredSplitProcess"), null, null);
      }
      else if (bo is NSI_UPDATE)
      {
        collection.AddToAll(ProcessCommand.CreateForObject("Обновить справочник", "NSIUpdateProcess"), null, null);
      }
    }

    /// <summary>
    /// Intercepts COMMAND_OPEN_FORM at BeginInvoke. Once process.Object is a BaseObject, it opens in
    /// the generated form and the process no longer goes to the server.
    /// </summary>
    public override void Prepare(Process process, ProcessOutput processOutput)
    {
      // The checks are independent ifs, not an else-if chain, so a process is tested against every
      // branch.
      if (process.Name == "NamesakeInsuredSplitProcess")
        NamesakeInsuredSplitProcess(process, processOutput);
      // The type test guards the cast to NSI_UPDATE inside NSIUpdateProcess.
      if (process.Name == "NSIUpdateProcess" && process.Object is NSI_UPDATE)
        NSIUpdateProcess(process);
      if (process.Name == "CompanySettings")
      {
        // the company's settings, opened as this module opens IES.COMPANY_SETTINGS
        process.SendOnServer = false;
        // Chooses the settings to open in order: those of the current branch's company, else the
        // first COMPANY_SETTINGS from a query, else a new instance from GetInstance. The
        // null-conditional operators let a missing branch or company fall through to the query.
        process.Add(new Process("COMMAND_OPEN_FORM", LocalConfiguration.CurrentBrunch?.Company?.CompanySettings
          ?? new GEst.Expression.Query(COMPANY_SETTINGS._Entity).Run().FirstOrDefault() ?? BaseObject.GetInstance(COMPANY_SETTINGS._Entity, true)));
      }
      if (process.Name == "COMMAND_OPEN_FORM")
      {
        process.GetParameter("Context");
        // Objects that are not BaseObject fall through, and SendOnServer keeps its existing value.
        if (process.Object is BaseObject)
        {
          // SendOnServer is cleared before the form check, so the process stays on the client even
          // when no form is added below.
          process.SendOnServer = false;
          BaseObject selectedObject = (BaseObject)process.Object;
          // the generated form, for an object no other module opens in its own (ListsClientModule: LISTS_ENTITY)
          IForm form = GEst.Client.ClientModules.ClientModulesProcessor.Modules.Any(m => m != this && m.GetProcessKeys().Exists(k => k.ProcessName == process.Name && k.EntityName == selectedObject.DataName))
            ? null : new AutoDataForm();
          if (form != null)
          {
            form.Data = selectedObject;
            process.Add(new Process("COMMAND_OPEN_FORM", form));
          }
        }
      }
    }

    /// <summary>
    /// "Обновить справочник": the file chosen is loaded into the dictionary of these settings by the import record
    /// DownloadFederalReference, 008's DownloadFederalReferenceProcessHandler (LoadFrom 0: the settings whose
    /// NsiUpdateID the import object carries).
    /// </summary>
    private static void NSIUpdateProcess(Process process)
    {
      // Cleared before the dialog, so cancelling still keeps the process on the client, with
      // nothing added to it.
      process.SendOnServer = false;
      var dialog = new System.Windows.Forms.OpenFileDialog();
      if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        return;
      var pio = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT", true);
      pio.LoadFrom.Value = (int)IXRARIX.Processes.ImportDataProcess.LoadFrom.Table;
      // Looks up the import record by process name. If no record matches, FirstOrDefault leaves
      // ImportRecord null.
      pio.ImportRecord = (IMPORT_RECORD)new GEst.Expression.Query("IES.IMPORT_RECORD") { Condition = new GEst.Expression.Criterion(IMPORT_RECORD.siaProcessName, new GEst.Expression.ConstOperand("DownloadFederalReference")) }.Run().FirstOrDefault();
      pio.OuterID.Value = ((NSI_UPDATE)process.Object).NsiUpdateID.Value.ToString();
      // Reads the whole file into memory; file access errors surface as exceptions from
      // ReadAllBytes.
      pio.LoadFile(System.IO.File.ReadAllBytes(dialog.FileName));
      pio.Filename.Value = System.IO.Path.GetFileName(dialog.FileName);
      // The import runs as a child process of this one.
      process.Add(IXRARIX.Processes.ImportDataProcess.Create(pio));
    }

    private static void NamesakeInsuredSplitProcess(Process process, ProcessOutput processOutput)
    {
      process.SendOnServer = false;
      // The flag lives on the head process, so under a GROUP only the first child to reach here
      // builds the pair. Its siblings return at once, which prevents one form per selected
      // insured.
      if (process.GetHeadProcess().GetParameterValue("firstRun") != null)
        return;
      process.GetHeadProcess().SetParameterValue("firstRun", true);

      NAMESAKE_INSURED namesakeInsured = null;
      // A single process uses its own object, while a GROUP child reads the objects of all sibling
      // processes.
      if (process.ParentProcess == null || (process.ParentProcess.Name != "GROUP"))
      {
        INSURED insuredPersonId = process.Object as INSURED;
        if (insuredPersonId != null)
        {
          namesakeInsured = (NAMESAKE_INSURED)BaseObject.GetInstance("IES.NAMESAKE_INSURED", true);
          namesakeInsured.Namesake1 = insuredPersonId;
        }
      }
      else
      {
        // Takes the first two INSURED objects in sibling order and skips non-INSURED objects. For
        // selections A, B and C, A becomes Namesake1, B becomes Namesake2 and C is ignored.
        foreach (Process cprocess in process.ParentProcess.Processes)
        {
          INSURED insuredPersonId = cprocess.Object as INSURED;
          if (insuredPersonId != null && namesakeInsured == null)
          {
            namesakeInsured = (NAMESAKE_INSURED)BaseObject.GetInstance("IES.NAMESAKE_INSURED", true);
            namesakeInsured.Namesake1 = insuredPersonId;
            continue;
          }
          else if (insuredPersonId != null && namesakeInsured.Namesake2 == null)
          {
            namesakeInsured.Namesake2 = insuredPersonId;
            continue;
          }
        }
      }
      // The form opens only when at least one insured was found; with exactly one, Namesake2 stays
      // null.
      if ((((namesakeInsured != null) && (namesakeInsured.Namesake1 != null))))
      {
        process.Add(GEst.Processes.UI.OpenFormProcess.Create(new AutoDataForm { Data = namesakeInsured }));
      }
    }
    #endregion Overrides
  }
}
