// Stand-in for the framework's settings of this installation (RaldaVia.Entities.Int): the work
// machine, known by a GUID kept in the user's settings folder.
using System;
using System.IO;

namespace RaldaVia.Entities
{
    public static partial class Int
    {
        public static readonly Settings.VCSettings VC_Settings = new Settings.VCSettings();
    }
}

namespace RaldaVia.Entities.Settings
{
    public partial class VCSettings
    {
        public readonly WorkMachine WorkMachine = new WorkMachine();
    }

    public partial class WorkMachine
    {
        Guid guid;

        /// <summary>This machine's GUID, made once and kept in "workmachine.id" of the user's settings.</summary>
        public Guid GUID
        {
            get
            {
                if (guid != Guid.Empty)
                    return guid;
                string file = Path.Combine(SchemaSettings.Root, "workmachine.id");
                if (File.Exists(file))
                    return guid = new Guid(File.ReadAllText(file).Trim());
                Directory.CreateDirectory(SchemaSettings.Root);
                guid = Guid.NewGuid();
                File.WriteAllText(file, guid.ToString());
                return guid;
            }
        }
    }
}
