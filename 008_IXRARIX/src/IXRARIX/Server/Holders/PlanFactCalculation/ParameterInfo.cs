/*
 * Carries one column target for script generation: Field names the column used in set clauses;
 * Parent holds a wrapped attribute column or a given name; Id holds an associated value.
 */
using GEst.Common.Fields;
using GEst.Description;

namespace IXRARIX.Server.Holders.PlanFactCalculation
{
    class ParameterInfo
    {
        public readonly string Parent;
        public readonly object Id;
        public readonly string Field;

        public ParameterInfo(IAttributeDescription attribute, string field, object id)
        {
            Parent = attribute.MappingInfo.WrappedName;
            Field = field;
            Id = id;
        }

        public ParameterInfo(string parent, string restField, object id)
        {
            Parent = parent;
            Field = restField;
            Id = id;
        }
    }
}
