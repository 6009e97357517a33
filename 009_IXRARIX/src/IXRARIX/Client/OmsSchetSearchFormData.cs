using GEst.Expression;
using GEst.UI.Common;

namespace IXRARIX.Client
{
    /// <summary>
    /// An invoice list as EconomistOMS's menu describes it (no file held it): its caption, entity (POID), context,
    /// the colour column and the path it is bound to, the working statuses offered; the objects it lists are those
    /// of its entity matching Condition (all when null).
    /// </summary>
    public class OmsSchetSearchFormData
    {
        public string Caption { get; set; }
        public string POID { get; set; }
        public string ContextKey { get; set; }
        public string ColorTypeName { get; set; }
        public BindingPropertyKey ColorTypeProperty { get; set; }
        public WorkingStatusList StatusData { get; set; }
        public bool WithClosedExport { get; set; }
        public bool WithExpandControls { get; set; }
        public ILexem Condition { get; set; }
    }
}
