// Stands in for the framework's menu and selection helpers (RaldaVia.Client.UIUtils) and its registry filter
// (GEst.UI.Common.ReestrFilter): a menu entry that runs a process with an object, an object command, and the
// modal choice of one object of the filter's entity that matches its expression.
using System.Windows.Forms;
using GEst.Common;
using GEst.Common.UI;
using GEst.UI;
using GEst.UI.Common;

namespace RaldaVia.Client
{
    public static partial class UIUtils
    {
        /// <summary>A menu entry that runs the process with the object (built when chosen).</summary>
        public static RaldaVia.Client.UI.Command CreateListItemOnDemand(string text, string processName, object parameter)
        {
            return RaldaVia.Client.UI.Command.CreateWithParameter(text, processName, parameter);
        }

        /// <summary>An object's command that runs the process on it.</summary>
        public static ProcessCommand CreateListItem(string text, string processName)
        {
            return ProcessCommand.CreateForObject(text, processName);
        }

        /// <summary>The object chosen in the filter's list, or null when none is chosen.</summary>
        public static object SelectEntity(ReestrFilter filter)
        {
            using (var list = new StandardListForm { Parameters = new StandardListFormParameters { Entity = filter.Entity, Title = filter.Text, Condition = filter.Expression } })
                return list.ShowDialog() == System.Windows.Forms.DialogResult.OK ? list.SelectedObject : null;
        }
    }
}

namespace GEst.UI.Common
{
    /// <summary>A list of a registry's objects: its entity, title, context, colour column and the condition they match.</summary>
    public partial class ReestrFilter
    {
        public string Text { get; set; }
        public string Entity { get; set; }
        public string Context { get; set; }
        public string ColorField { get; set; }
        public bool chkPrmistory { get; set; }
        /// <summary>The list chooses an object.</summary>
        public bool IsSelect { get; set; }
        public GEst.Expression.ILexem Expression { get; set; }
    }
}
