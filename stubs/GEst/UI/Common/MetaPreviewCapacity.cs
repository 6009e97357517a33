// Stand-in for the framework's list description of a module's menu entry (GEst.UI.Common.MetaPreviewCapacity):
// the entity listed under a caption, the list's context, its colour column, preview form and filter condition.
using System;
using GEst.Expression;

namespace GEst.UI.Common
{
    public partial class MetaPreviewCapacity
    {
        /// <summary>The menu entry's and the list's caption.</summary>
        public string EntityName { get; set; }

        /// <summary>The entity listed, e.g. "IES.COMPLAINT".</summary>
        public string ForSelect { get; set; }

        public string DefaultContext { get; set; }

        public bool IsVisibleColorTypeAndRemark { get; set; }

        public string ColorTypePropertyName { get; set; }

        public Type PreviewFormType { get; set; }

        /// <summary>The objects listed are those that satisfy it (all when null).</summary>
        public ICondition Condition { get; set; }
    }
}
