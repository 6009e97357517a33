// Stand-in for the framework's RaldaVia.Common.RefExpressionCriteria: a named criterion of an expression (property name, alias, and the values it enumerates).
using System;
using System.Collections;

namespace RaldaVia.Common
{
    [Serializable]
    public abstract partial class RefExpressionCriteria
    {
        public abstract string PropertyName { get; }
        public abstract string PropertyAlias { get; }
        public virtual IEnumerator InnerEnumerator { get { return null; } }
    }
}
