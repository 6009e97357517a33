/*
 * Declares a serializable persistent-object base whose three protected constructors, by data name,
 * by definition, session and key, and for deserialization, pass straight to PersistentObject, so
 * it can only be constructed through subclasses.
 */
#region Imports declarations

using System;
using System.Runtime.Serialization;

#endregion

namespace Common.Data
{
    [Serializable]
    public class PersistentObjectBase : PersistentObject
    {
        #region Constructors

        protected PersistentObjectBase(string DataName)
            : base(DataName)
        {
        }

        protected PersistentObjectBase(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
              : base(od, apartment, pkValue)
        {
        }

        protected PersistentObjectBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
