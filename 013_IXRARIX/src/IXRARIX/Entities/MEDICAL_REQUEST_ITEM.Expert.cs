using GEst.Common;

namespace IXRARIX.Entities
{
    /// <summary>The item's expert (F004), chosen by the expertise module's "SelectExpert".</summary>
    public partial class MEDICAL_REQUEST_ITEM
    {
        public F004_EXPERT Expert
        {
            get { return (F004_EXPERT)Fields[pExpert].Value; }
            set { Fields[pExpert].Value = value; }
        }
    }
}
