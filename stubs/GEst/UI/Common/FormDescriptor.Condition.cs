// Stand-in for the framework's list description (GEst.UI.Common.FormDescriptor, GEst.Common.UI.StandardListFormParameters):
// the condition the listed objects satisfy.
using GEst.Expression;

namespace GEst.UI.Common
{
    public partial class FormDescriptor
    {
        public ICondition Condition { get; set; }
    }
}

namespace GEst.Common.UI
{
    public partial class StandardListFormParameters
    {
        public ICondition Condition { get; set; }
    }
}
