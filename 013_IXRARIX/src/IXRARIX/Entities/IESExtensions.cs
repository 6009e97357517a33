using RaldaVia.Entities;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Exceptions;

namespace IXRARIX.Entities
{
    public static class IESExtensions
    {
        /// <summary>
        /// Возвращает новый объект, проинициализированный данными из данного
        /// </summary>
        /// <typeparam name="T">любой тип, унаследованный от IESDataObject</typeparam>
        /// <param name="obj">любой объект, унаследованный от типа T</param>
        public static T GetTheSameObjectEx<T>(this T obj)
            where T : IESDataObject
        {
            // Casts the untyped copy back to T; the cast throws if the copy is not a T.
            return (T)obj.GetTheSameObject();
        }
    }
}
