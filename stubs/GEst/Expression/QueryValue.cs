// Stands in for the framework's value query (GEst.Expression.QueryValue): the values of some paths (Value)
// for every object of an entity, one row (object[]) per object (one row of aggregates' values), answered from the entity layer's Query.
using System.Collections.Generic;
using System.Linq;
using GEst.Common;

namespace GEst.Expression
{
    public partial class QueryValue : Lexem
    {
        public string EntityName { get; set; }

        /// <summary>
        /// The path, or list of paths, whose values make a row.
        /// </summary>
        public ILexem Value { get; set; }

        public ILexem Condition { get; set; }

        /// <summary>One row per object; one row of the aggregates' values when Value holds aggregates.</summary>
        public QueryValueResult Run()
        {
            var query = new Query(EntityName) { Condition = Condition };
            var items = Value as LexemList ?? new LexemList(Value);
            var found = Ordered(query.Run()).ToList();
            if (GroupBy != null)
                return new QueryValueResult(Grouped(found, items));
            if (items.Any(l => l is Aggregate))
                return new QueryValueResult(new List<object[]> { items.Select(l => ((Aggregate)l).Compute(found.SelectMany(bo => Operand.Values(bo, ((Aggregate)l).Path)))).ToArray() });
            return new QueryValueResult(found.Select(bo => items.Select(path => Operand.Values(bo, path).FirstOrDefault()).ToArray()));
        }
    }
}
