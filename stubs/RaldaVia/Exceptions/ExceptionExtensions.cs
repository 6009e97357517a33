// Stands in for the framework's exception helper (RaldaVia.Exceptions): FindException finds an exception of a type
// in a chain of wrapping exceptions (inner exceptions, and those an AggregateException holds).
using System;

namespace RaldaVia.Exceptions
{
    public static partial class ExceptionExtensions
    {
        public static T FindException<T>(this Exception exception) where T : Exception
        {
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e is T found)
                    return found;
                if (e is AggregateException aggregate)
                    foreach (var inner in aggregate.InnerExceptions)
                    {
                        var foundInner = inner.FindException<T>();
                        if (foundInner != null)
                            return foundInner;
                    }
            }
            return null;
        }
    }
}
