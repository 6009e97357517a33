/*
 * Defines a serializable reference criterion that only overrides the two naming members of
 * RefExpressionCriteria, returning a fixed property name and a dotted alias built from the class
 * name.
 */
using System;

using RaldaVia.Common;

namespace IXRARIX.Expression
{
    [Serializable]
    public class GetTfomsByOkato : RefExpressionCriteria
    {
        #region Возвращает имя свойства выражения
        public override string PropertyName
        {
            get
            {
                return "GetTfomsByOkato";
            }
        }
        #endregion

        #region Возвращает псевдоним выражения
        public override string PropertyAlias
        {
            get { return "IES.Expression.GetTfomsByOkato"; }
        }
        #endregion
    }
}
