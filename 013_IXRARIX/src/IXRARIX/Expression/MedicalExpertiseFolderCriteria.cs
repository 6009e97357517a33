/*
 * Declares a serializable reference criterion for the medical expertise folder; besides fixing its
 * property name and dotted alias, it overrides InnerEnumerator so that the criterion exposes no
 * inner sequence.
 */
using System;
using System.Xml.Serialization;

using RaldaVia.Common;

using IXRARIX;

namespace IXRARIX.Expression
{
    [Serializable]
    public class MedicalExpertiseFolderCriteria : RefExpressionCriteria
    {
        #region Возвращает имя свойства выражения
        public override string PropertyName
        {
            get
            {
                return "MedicalExpertiseFolder";
            }
        }
        #endregion

        #region Возвращает псевдоним выражения
        public override string PropertyAlias
        {
            get { return "IES.Expression.MedicalExpertiseFolderCriteria"; }
        }
        #endregion

        /// <summary>
        /// Возвращает внутренний InnerEnumerator
        /// </summary>
        public override System.Collections.IEnumerator InnerEnumerator
        {
            get
            {
                // Null rather than an empty enumerator, so any code iterating InnerEnumerator must
                // check for null before calling MoveNext.
                return null;
            }
        }
    }
}
