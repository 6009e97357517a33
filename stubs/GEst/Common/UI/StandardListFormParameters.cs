// Stand-in for the framework's list parameters (GEst.Common.UI.StandardListFormParameters).
namespace GEst.Common.UI
{
    public partial class StandardListFormParameters
    {
        /// <summary>The entity listed, e.g. "ZENDATRA.VERIFICATION_PATTERN".</summary>
        public string Entity { get; set; }

        /// <summary>An object created from the list is chosen at once.</summary>
        public bool AutoSelectNewObject { get; set; }

        public bool MultiSelect { get; set; }

        /// <summary>The window's title; the entity name when empty.</summary>
        public string Title { get; set; }

        /// <summary>The objects listed: those matching it (all when null).</summary>
        public GEst.Expression.ILexem Condition { get; set; }

        /// <summary>The list's context, in which the modules define its objects' commands (DefineCommands).</summary>
        public string Context { get; set; }
    }
}
