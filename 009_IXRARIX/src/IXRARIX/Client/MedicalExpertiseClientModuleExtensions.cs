// Used by MedicalExpertiseClientModule's object menus (its ObjectCommands file); no file held it.
using GEst.Common;
using RaldaVia.Client;

namespace IXRARIX.Client
{
    internal static class MedicalExpertiseClientModuleExtensions
    {
        /// <summary>Adds the command for the process when the object is a T; otherwise nothing.</summary>
        public static void AddToMenuCommandWithType<T>(BaseObject bo, string caption, string processName, CommandCollection collection) where T : BaseObject
        {
            if (bo is T)
                collection.AddSeparator(new CommandDefinition(caption, processName));
        }
    }
}
