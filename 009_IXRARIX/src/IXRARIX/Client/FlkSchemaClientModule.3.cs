/*
 * Adds administrator list commands for FLK settings and schemas, and handles client-side processes
 * for their editor forms, a holder refresh and loading a schema file. GetProcessKeys declares five
 * data types and two plain process names. Prepare dispatches by process name. DefineCommands
 * offers the refresh and load commands on schema and settings objects, and those commands come
 * back to Prepare as RefreshFLK and LoadSchemaFile.
 */
using System.Collections.Generic;
using System.Collections;
using GEst.Client.ClientModules;
using GEst.UI;
using IES.InsuredRightsProtect.Client.FlkSchemaClientModule.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using Common = GEst.UI.Common;
namespace IXRARIX.Client
{
  internal class FlkSchemaClientModule : ClientModuleBase, IContextCommandProvider
  {
    public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
    {
      // Both list commands go into the same administrator group, looked up by this path string.
      var cmdGroup = commands["Модуль Администратора/Администрирование/Настройка принятия"];
        cmdGroup.Add(new OpenListCommand("Настройки загрузки", "IES.FLK_SETTINGS"));
        cmdGroup.Add(new OpenListCommand("ФЛК Схема", "IES.FLK_SCHEMA"));
    }

    public override List<ProcessKey> GetProcessKeys()
    {
      var list = base.GetProcessKeys();

      list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.FLK_SCHEMA"));
      list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.FLK_SCHEMA_ITEM"));
      list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.FLK_SCHEMA_TYPE"));
      list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.FLK_SETTINGS"));
      list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.FLK_SETTINGS_ITEM"));
      // These two keys carry no data type, so they are claimed by name alone.
      list.Add( new ProcessKey( "RefreshFLK"));
      list.Add( new ProcessKey( "LoadSchemaFile"));

      return list;
    }

    public override void Prepare( RaldaVia.Common.Process process, ProcessOutput processOutput)
    {
        var bo = (GEst.Common.BaseObject) process.Object;
        // Cleared first, so it stays false on every branch, including the early return for an
        // unmatched type.
        process.SendOnServer = false;

        switch (process.Name)
        {
            case "COMMAND_OPEN_FORM":
                GEst.UI.Common.IForm form = null;
                switch (bo.DataName)
                {
                    case "IES.FLK_SCHEMA":
                        form = new SchemaMenuEditorForm();
                        break;
                    case "IES.FLK_SCHEMA_ITEM":
                        form = new SchemaItemEditorForm();
                        break;
                    case "IES.FLK_SCHEMA_TYPE":
                        form = new SchemaTypeEditorForm();
                        break;
                    case "IES.FLK_SETTINGS":
                        form = new SchemaSettingsEditorForm();
                        break;
                    case "IES.FLK_SETTINGS_ITEM":
                        form = new SchemaSettingItemsEditorForm();
                        break;
                }
                // An unmatched DataName returns before any child process is added.
                if (form == null) return;

                form.Data = bo;

                process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                process.SendOnServer = false;
                break;
            case "RefreshFLK":
                // The refresh runs as a separate REFRESH_FLK_HOLDER process, started at once
                // rather than added as a child.
                var refreshFlk = new RaldaVia.Common.Process("REFRESH_FLK_HOLDER");
                refreshFlk.Run();
                break;
            case "LoadSchemaFile":
                // The filter offers .xsd and .xml files. On cancel nothing runs; otherwise the
                // chosen path is handed to a LOAD_FLK_SCHEMA process that runs at once.
                var openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Filter = "XSD схема (*.xsd)|*.xsd|XML булк схема (*.xml)|*.xml";
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var fileName = openFileDialog.FileName;
                    var loadFlkFile = new RaldaVia.Common.Process("LOAD_FLK_SCHEMA", fileName);

                    loadFlkFile.Run();
                }
                break;
        }
    }

    /// <summary>
    /// Reports whether this module is loaded, using a key built from the IES component and this
    /// class's name.
    /// </summary>
    public static bool IsLoaded()
    {
        return ClientModulesProcessor.IsModuleLoaded(new ComponentKey( "IES", nameof(FlkSchemaClientModule)));
    }

    public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
    {
        // Both commands are added only for FLK_SCHEMA, FLK_SETTINGS and FLK_SETTINGS_ITEM objects;
        // schema items and schema types get neither.
        if(bo is IXRARIX.Entities.FLK_SCHEMA ||
            bo is IXRARIX.Entities.FLK_SETTINGS ||
            bo is IXRARIX.Entities.FLK_SETTINGS_ITEM)
        {
            collection.AddToAll(ProcessCommand.CreateForObject("Обновить холдер ФЛК", "RefreshFLK"), null, null);
            collection.AddToAll(ProcessCommand.CreateForObject("Загрузить ФЛК схему","LoadSchemaFile"), null, null);
        }
    }
  }
}
