/*
 * Adds report-unload and saved-report commands to a desktop client and carries out their processes
 * on the client. `DefineCommands(commands, features)` adds two menu entries and records whether
 * the generate-and-save button is wanted. The per-object `DefineCommands` overload then offers
 * run, open and generate-and-save buttons by entity type. `InitProcessesAssociations` routes the
 * matching process names to this module. `CreateProcessImplementation` dispatches on the process
 * name: it opens edit forms, prompts for templates, parameters and a folder before starting a
 * server-side unload asynchronously, or builds or opens report files and stores them as saved-file
 * records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;
using GEst.Expression;
using GEst.Processes.UI;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Common.Collections;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using GEst.UI.Common;
using GEst.Client;

namespace IXRARIX.Client
{
  public class ReportUnloadClientModule : ClientModuleBase, IClientModule
  {
    /// <summary>
    /// Shared by every instance for the life of the process. It holds the folder last chosen in the
    /// unload dialog, so the next dialog opens there. It stays null until a folder is first
    /// confirmed, and until then the app setting is used instead.
    /// </summary>
    private static string lastUnloadPath;

    public override void DefineCommands(GEst.Client.UserInterface.Actions.ActionCollection commands, Hashtable features)  {
      // Only the presence of the key matters, so any non-null value turns the button on. The
      // per-object `DefineCommands` overload reads this flag, so this method has to run first.
      AddGenerateAndSaveButton = features["addGenerateAndSaveButton"] != null;

      var collection = commands["Отчеты"];
      // The first action opens the list of unload definitions and is kept in the menu. The second,
      // built below, opens the list of saved report files and does not set `SaveInMenu`.
      var act = new GEst.Client.UserInterface.Actions.TransitiveAction();
      act.Name = "Выгрузка отчетов";
      act.Description["IXRARIX.COMMON_FORM_NAME"] = "IXRARIX.REPORT_UNLOAD";
      act.SaveInMenu = true;
      collection.Add(Actions.Command.ActionCreateByProcess(new GEst.Processes.UI.OpenListProcess(act)));

      act = new GEst.Client.UserInterface.Actions.TransitiveAction();
      act.Name = "Сформированные отчёты";
      act.Description["IXRARIX.COMMON_FORM_NAME"] = "IXRARIX.REPORT_SAVED_FILE";
      collection.Add(Actions.Command.ActionCreateByProcess(new GEst.Processes.UI.OpenListProcess(act)));
    }

    public override List<KeyValueClientProcess> InitProcessesAssociations()
    {
      // Each association ties a process name, optionally narrowed to an entity description, to
      // this module, so that `CreateProcessImplementation` receives it.
      var asses = base.InitProcessesAssociations();
      asses.Add(new KeyValueClientProcess("COMMAND_OPEN_FORM", "IXRARIX.REPORT_UNLOAD_SIMPLE"));
      asses.Add(new KeyValueClientProcess("COMMAND_OPEN_FORM", "IXRARIX.REPORT_UNLOAD_GENERIC"));
      asses.Add(new KeyValueClientProcess("ReportUnloadClientProcess"));
      asses.Add(new KeyValueClientProcess(OpenSavedReport, "IXRARIX.REPORT_SAVED_FILE"));
      asses.Add(new KeyValueClientProcess(GenerateAndSaveReport, "RaldaVia.BaseReport"));
      asses.Add(new KeyValueClientProcess(GenerateAndSaveReport, "RaldaVia.GENERIC_REPORT_FOR_USER"));

      return asses;
    }

    /// <summary>
    /// Each handled branch clears `SendOnServer`, so the process is completed here on the client. A
    /// process name matched by no branch falls through and nothing is done.
    /// </summary>
    public override void CreateProcessImplementation(Process process, ProcessOutput processOutput)
    {
      var context = process.GetParameter("Context");
      PersistentObject element = null;
      // For a non-persistent object, `element` stays null. The form branch then opens nothing.
      if (process.Object is PersistentObject) {
        element = (PersistentObject)process.Object;
      }

      String processName = process.Name;
      if (processName == "ReportUnloadClientProcess")
      {
        // The client process itself never reaches the server. A separate `ReportUnloadProcess`
        // over the same object carries the collected choices there instead.
        process.SendOnServer = false;
        var procOnServ = new Process("ReportUnloadProcess", process.Object);

        var reportUnload = (IXRARIX.Entities.REPORT_UNLOAD)element;
        var lexFieldsRepUnload = new LexemFields();

        // The mask is loaded for both unload kinds. Each kind then adds its own fields before the
        // single `Fill`/`Load` round trip.
        lexFieldsRepUnload.Add(REPORT_UNLOAD.siaMask);

        if (element is REPORT_UNLOAD_SIMPLE)
        {
          lexFieldsRepUnload.Add(REPORT_UNLOAD_SIMPLE.siaCondition);
          lexFieldsRepUnload.Add(REPORT_UNLOAD_SIMPLE.siaGroupByPaths);
          lexFieldsRepUnload.Add(new Path(REPORT_UNLOAD_SIMPLE.sipReport, Report.siaFilterValue));
          ((REPORT_UNLOAD_SIMPLE)element).Fill(lexFieldsRepUnload);

          ((REPORT_UNLOAD_SIMPLE)element).Load();

          var clientParameters = new List<UserParameter>();

          // A set `Condition` replaces the stored report with an instance of the class it names.
          // Otherwise the linked `Report` is used. A null result from either adds no parameters.
          var report = !((REPORT_UNLOAD_SIMPLE)element).Condition.IsNotNull() ? ((REPORT_UNLOAD_SIMPLE)element).Report :
                       (BaseReport)Utils.GetClassInstance(((REPORT_UNLOAD_SIMPLE)element).Condition.ValueString());
          if (report != null)
            UserParameter.AddParamCollectionRange(report, clientParameters);

          // Parameters are only asked for when the report declares any. A null answer from the
          // query process ends the unload before any server call.
          if (clientParameters.Count > 0)
          {
            var processForParams = new Process("RESOLVE_USER_QUERIES", clientParameters);
            var procRes = processForParams.Run();
            var paramDictionary = procRes[processForParams] as Dictionary<string, PersistentObject>;
            if (paramDictionary == null) return;

            procOnServ.SetParameterValue("ClientParameters", paramDictionary);
          }
        }
        else if (element is REPORT_UNLOAD_GENERIC)
        {
          // These paths preload the whole generic-report tree: group items, templates, generator
          // groupings and parameters. The template count and the parameter collection below then
          // work on loaded data.
          lexFieldsRepUnload.Add(new Path(REPORT_UNLOAD_GENERIC.sicReportUnloadGrItems, REPORT_UNLOAD_GR_ITEM.siaCondition));
          lexFieldsRepUnload.Add(new Path(REPORT_UNLOAD_GENERIC.sicReportUnloadGrItems, REPORT_UNLOAD_GR_ITEM.sipGenericReportMainItem));
          lexFieldsRepUnload.Add(new Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportTemplates, REPORT_UNLOAD.siaMask));
          lexFieldsRepUnload.Add(new Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.siaCondition));

          lexFieldsRepUnload.Add(new Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, typeof(GENERIC_REPORT_GROUPBY).Name, GENERIC_REPORT_GROUPBY.siaGroupByPaths));
          lexFieldsRepUnload.Add(new Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, typeof(STATIC_GROUPS).Name, STATIC_GROUPS.siaCondition));
          lexFieldsRepUnload.Add(new Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaValue));
          lexFieldsRepUnload.Add(new Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaMakeUser));
          lexFieldsRepUnload.Add(new Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportTemplates, GENERIC_REPORT_TEMPLATE.sicGenericTemplateParameters, LEXEM_PARAMETER.siaParamValue));

          ((REPORT_UNLOAD_GENERIC)element).Fill(lexFieldsRepUnload);
          ((REPORT_UNLOAD_GENERIC)element).Load(false);

          var templateCollection = ((REPORT_UNLOAD_GENERIC)element).GenericReportMain.GenericReportTemplates;
          // The array is sized to the template count. With one template, slot 0 is filled and no
          // dialog is shown. With several, the chooser's selection replaces the array. With none,
          // a warning is shown and the unload stops. For example, three templates open the
          // chooser, and picking two sends a two-element list.
          GENERIC_REPORT_TEMPLATE[] templates = new GENERIC_REPORT_TEMPLATE[templateCollection.Count];

          if (templateCollection.Count > 1)
          {
            GenericReportTemplateChooseForm form = new GenericReportTemplateChooseForm(templateCollection);
            if (form.ShowDialog() == DialogResult.OK)
            {
              templates = form.GetSelectedObjects as GENERIC_REPORT_TEMPLATE[];
              if (templates.Length == 0)
              {
                MessageBox.Show("Не выбран ни один из предложенных шаблонов", "Формирование шаблона", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
              }
            }
            else
              return;
          }
          else if (templateCollection.Count == 1)
            templates.SetValue(templateCollection[0], 0);
          else
          {
            MessageBox.Show("Отчет не имеет шаблона!", "Формирование шаблона", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
          }

          procOnServ.SetParameterValue("ChosenTemplates", templates.ToList());

          var clientParameters = new List<UserParameter>();
          var procedures = GENERIC_REPORT_MAIN.CollectUCOValues(((REPORT_UNLOAD_GENERIC)element).GenericReportMain, false);
          // For each group item, the item's own condition takes precedence. The condition of its
          // main item is used only when the item has none. The class named by the condition is
          // instantiated and its parameters are added to `procedures`.
          foreach (var item in ((REPORT_UNLOAD_GENERIC)element).ReportUnloadGrItems)
          {
            if (item.Condition.IsNotNull())
              UserParameter.AddRange(Utils.GetClassInstance(item.Condition.ValueString()) as PersistentObject, procedures);
            else if (item.GenericReportMainItem.Condition.IsNotNull())
              UserParameter.AddRange(Utils.GetClassInstance(item.GenericReportMainItem.Condition.ValueString()) as PersistentObject, procedures);
          }

          var collectedParameters = UserParameter.CollectUCO(procedures);
          // A null result with pending procedures ends the unload. When there were no procedures,
          // the null result is passed on to the server unchanged.
          if (collectedParameters == null && procedures.Count > 0) return;

          procOnServ.SetParameterValue("ClientParameters", collectedParameters);
        }

        // A folder is requested only when the result is neither saved on the server nor given a
        // stored `SavePath`. Cancelling the dialog ends the unload without contacting the server.
        if (!reportUnload.SaveOnServer.Value && !reportUnload.SavePath.IsNotNull())
        {
          FolderBrowserDialog dlg = new FolderBrowserDialog();

          var path = lastUnloadPath ?? ConfigurationManager.AppSettings["ReportUnloadClientProcessPath"];
          // An empty setting leaves the dialog at its default folder.
          if (path != null && !String.IsNullOrEmpty(path))
            dlg.SelectedPath = path;

          dlg.Description = "Укажите путь для выгрузки результата...";
          if (dlg.ShowDialog() == DialogResult.OK)
          {
            lastUnloadPath = dlg.SelectedPath;
            procOnServ.SetParameterValue("SAVE_PATH", dlg.SelectedPath);
          }
          else
            return;
        }

        procOnServ.SetIndicationMode(true, true, false, 1500, "Формирование выгрузки...");
        // The call returns at once. `resFunc` reports success when the server finishes, and
        // `Utils.excFunc` handles a failure.
        procOnServ.RunAsync(RaldaVia.Client.UserInterface.MainForm.Form, resFunc, Utils.excFunc, null);
        return;
      }

      if (processName == "COMMAND_OPEN_FORM")  {
        IFormOwner form = null;
        if (element != null) {
          // Only the two unload descriptions map to a form. Any other object leaves `form` null,
          // and the process just completes with nothing opened.
          switch (element.Description.Name) {
            case "IXRARIX.REPORT_UNLOAD_SIMPLE": form = new ReportUnloadSimpleForm();
              break;
            case "IXRARIX.REPORT_UNLOAD_GENERIC": form = new ReportUnloadGenericForm();
              break;
          }
        }
        if (form != null) {
          form.Data = element;
          process.Add(OpenFormProcess.Create((IForm)form, true));
        }

        process.SendOnServer = false;
        return;
      }

      if (processName == GenerateAndSaveReport) {
        // A `BaseReport` is built through a synchronous `REPORT_CREATE` process. Each resulting
        // file is stored as a saved-file record for the current worker without being opened. A
        // generic report for the user is handled in the `else` branch.
        var baseReport = element as RaldaVia.Entities.BaseReport;
        if (baseReport != null)  {
          var createReport = new Process("REPORT_CREATE", baseReport);
          // `Run` returns outputs keyed by process. The entry for `createReport` is itself a
          // process whose `Object` holds the `ReportResults`.
          var createReportResult = createReport.Run()[createReport] as Process;
          if (createReportResult != null)  {
            var results = createReportResult.Object as ReportResults;
            if (results != null) {
              foreach (var rr in results) {
                var rsf = (REPORT_SAVED_FILE)Utils.CreateMasterObject("IXRARIX.REPORT_SAVED_FILE", true);
                rsf.Content.NewValue(rr.Content);
                rsf.ReportFileName.NewValue(rr.FileName);
                rsf.Name.NewValue(rr.FileName);
                rsf.Worker = LocalConfiguration.CurrentWorker;
                rsf.Save();
              }
            }
          }
        }
        else
        {
          var baseReportTemplate = element as RaldaVia.Entities.GENERIC_REPORT_FOR_USER;
          if (baseReportTemplate != null) {
            // Only the template collection is loaded, which is all the template choice below
            // needs.
            baseReportTemplate.Fill(new LexemFields(new Path(GENERIC_REPORT_MAIN.sicGenericReportTemplates)));
            baseReportTemplate.Load();

            // The template choice follows the same rules as in the unload branch: one template is
            // used directly, several go through the chooser, and none stops with a warning.
            GENERIC_REPORT_TEMPLATE[] templates = new GENERIC_REPORT_TEMPLATE[baseReportTemplate.GenericReportTemplates.Count];

            if (baseReportTemplate.GenericReportTemplates.Count > 1) {
              var form = new GenericReportTemplateChooseForm(baseReportTemplate.GenericReportTemplates);
              if (form.ShowDialog() == DialogResult.OK) {
                templates = form.GetSelectedObjects as GENERIC_REPORT_TEMPLATE[];
                if (templates.Length == 0) {
                  MessageBox.Show("Не выбран ни один из предложенных шаблонов", "Формирование шаблона", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  return;
                }
              } else
                return;
            }
            else if (baseReportTemplate.GenericReportTemplates.Count == 1)
              templates.SetValue(baseReportTemplate.GenericReportTemplates[0], 0);
            else
            {
              MessageBox.Show("Отчет не имеет шаблона!", "Формирование шаблона", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return;
            }

            var procedures = GENERIC_REPORT_MAIN.CollectUCOValues(baseReportTemplate, true);
            var collectedParameters = UserParameter.CollectUCO(procedures);
            if (collectedParameters == null && procedures.Count > 0) return;

            // Unlike the unload branch, a null parameter result with no procedures becomes an
            // empty dictionary before the report is generated.
            if (collectedParameters == null)
              collectedParameters = new Dictionary<string, PersistentObject>();

            // The report is generated here in the client process, not through a server process,
            // using the chosen templates and collected parameters.
            ReportResults results = (ReportResults)RaldaVia.Processes.CreateGenericReportProcess.Run((GENERIC_REPORT_MAIN)Utils.GetPersistentObjectByProcedure<GENERIC_REPORT_FOR_USER>(baseReportTemplate, null), templates, collectedParameters, false, null);
            if (results != null) {
              foreach (var rr in results) {
                // Each file is opened for the user and also stored as a saved-file record for the
                // current worker.
                GEst.Client.ClientFile.OpenFile(rr.FileName, rr.Content, Guid.NewGuid(), false, false);
                var rsf = (REPORT_SAVED_FILE)Utils.CreateMasterObject("IXRARIX.REPORT_SAVED_FILE", true);
                rsf.Content.NewValue(rr.Content);
                rsf.ReportFileName.NewValue(rr.FileName);
                rsf.Name.NewValue(rr.FileName);
                rsf.Worker = LocalConfiguration.CurrentWorker;
                rsf.Save();
              }
            }
          }
        }

        process.SendOnServer = false;
        return;
      }

      if (processName == OpenSavedReport)
      {
        process.SendOnServer = false;
        var rsf = (REPORT_SAVED_FILE)element;
        // Only the file name and content are loaded. An empty content opens nothing and shows no
        // message.
        rsf.Fill(new LexemFields(REPORT_SAVED_FILE.siaReportFileName, FILE.siaContent));
        rsf.Load();

        if (rsf.Content.CheckIfNotEmpty())
          GEst.Client.ClientFile.OpenFile(rsf.ReportFileName.ValueString(), (byte[])rsf.Content.Value, Guid.NewGuid(), false, false);
      }
    }

    /// <summary>
    /// The success message is shown regardless of the contents of `po`.
    /// </summary>
    private void resFunc(Process p, ProcessOutput po)
    {
      MessageBox.Show("Все отчеты успешно сформированы!", "Выгрузка отчетов", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Adds buttons by the type of the given object. Generate-and-save is offered for reports only
    /// when the feature flag was set. Saved files get delete, copy, copy-ids and open. Unload
    /// definitions get a run button, which starts the `ReportUnloadClientProcess` branch above.
    /// </summary>
    public void DefineCommands(GEst.Client.UserInterface.Actions.ActionCollection collection, PersistentObject bo, string context, GEst.Client.UserInterface.Forms.IISAPersistentForm.RequestType requestType)
    {
      if (AddGenerateAndSaveButton)
      {
        if ((bo is RaldaVia.Entities.BaseReport) || (bo is RaldaVia.Entities.GENERIC_REPORT_FOR_USER))
          collection.Add(Actions.Command.ActionCreateByProcess(Processes.Commands.CreateProcessCommand("Сформировать и сохранить", GenerateAndSaveReport)));
      }
      if (bo is REPORT_SAVED_FILE)
      {
        collection.Add(Actions.Command.ActionCreateByProcess(Processes.Commands.ProcessCommandDelete));
        collection.Add(Actions.Command.ActionCreateByProcess(Processes.Commands.ProcessCommandCopy));
        collection.Add(Actions.Command.ActionCreateByProcess(Processes.Commands.ProcessCommandCopyIds));
        collection.Add(Actions.Command.ActionCreateByProcess(Processes.Commands.CreateProcessCommand("Открыть сохранённый отчёт", OpenSavedReport)));
      }

      if (bo is REPORT_UNLOAD)
      {
        collection.Add(Actions.Command.ActionCreateByProcess(Processes.Commands.CreateProcessCommand("Запустить выгрузку", "ReportUnloadClientProcess")));
      }
    }
  }
}
