// Stand-in for the framework's list command filters (RaldaVia.Client.OpenListCommand): Filter (the list's own
// condition) and ContextFilter (the organisation's context), both applied to the list with Condition.
using GEst.Expression;

namespace RaldaVia.Client
{
    public partial class OpenListCommand
    {
        public ILexem Filter { get; set; }

        public ILexem ContextFilter { get; set; }

        /// <summary>Condition, Filter and ContextFilter joined by And (those set).</summary>
        ILexem ListCondition()
        {
            var all = new Criteria(ConditionType.And);
            foreach (ILexem condition in new[] { Condition, Filter, ContextFilter })
                if (condition != null)
                    all.Add(condition);
            return all.Count == 0 ? null : all;
        }
    }
}
