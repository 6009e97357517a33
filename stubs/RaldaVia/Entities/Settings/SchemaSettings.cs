// Stand-in for the framework's per-schema settings services (RaldaVia.Entities.Settings): user-facing
// entity names, the machine's settings folder, and the client's list process.
using System;
using System.IO;
using GEst.UI.Common;
using RaldaVia.Common;

namespace RaldaVia.Entities.Settings
{
    public partial class SchemaSettings
    {
        /// <summary>The user's settings folder of the framework.</summary>
        public static string Root
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RaldaVia"); }
        }

        public readonly BaseSettings Base;
        public readonly ClientSettings GEst_Client = new ClientSettings();

        public SchemaSettings(string schema)
        {
            Base = new BaseSettings(schema);
        }
    }

    public partial class BaseSettings
    {
        readonly string schema;

        public BaseSettings(string schema)
        {
            this.schema = schema;
        }

        /// <summary>The entity's name as the user sees it (its caption).</summary>
        public string Get_UserObjectName(string entity)
        {
            return GEst.Common.BaseObject.GetObjectDescription(entity).Caption ?? entity;
        }

        /// <summary>The schema's settings folder for a work machine.</summary>
        public string SettingsFolder(Guid workMachine)
        {
            return Path.Combine(Path.Combine(SchemaSettings.Root, schema), workMachine.ToString());
        }
    }

    public partial class ClientSettings
    {
        /// <summary>The process that opens the list the descriptor names.</summary>
        public Process List(FormDescriptor descriptor)
        {
            var process = new Process("COMMAND_OPEN_LIST");
            process.SetParameterValue("ListParams", descriptor);
            return process;
        }
    }
}
