// Stands in for the framework's value query (GEst.Expression.QueryValue): the values of some paths (Value)
// for every object of an entity, one row (object[]) per object, answered from the entity layer's Query.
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

        public List<object[]> Run()
        {
            var query = new Query(EntityName) { Condition = Condition };
            return Ordered(query.Run()).Select(bo => (Value as LexemList ?? new LexemList(Value)).Select(path => Operand.Values(bo, path).FirstOrDefault()).ToArray()).ToList();
        }
    }
}
