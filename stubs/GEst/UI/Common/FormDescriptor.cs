// Stand-in for the framework's list description (GEst.UI.Common.FormDescriptor): which entity's list,
// its title and whether it opens modally.
using GEst.Common.UI;

namespace GEst.UI.Common
{
    public partial interface INamedFormItem
    {
        string PlainListName { get; set; }
    }

    public partial class FormDescriptor : INamedFormItem
    {
        string INamedFormItem.PlainListName { get; set; }

        public string ListTitle { get; set; }

        public bool OpenInModalMode { get; set; }

        /// <summary>The objects listed: those matching it (all when null).</summary>
        public GEst.Expression.ILexem Condition { get; set; }

        /// <summary>The list's entity and title as list parameters.</summary>
        public StandardListFormParameters ToParameters()
        {
            return new StandardListFormParameters { Entity = ((INamedFormItem)this).PlainListName, Title = ListTitle, Condition = Condition };
        }
    }
}
