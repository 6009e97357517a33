/*
 * A serializable intermediate base over UidObject that adds no members of its own. Its three
 * protected constructors forward to the base by data name, by definition with partition and key,
 * or from serialization data.
 */
using System;
using RaldaVia.Entities;
using Domain;
using Sessions;

namespace EntityBase
{
    [Serializable]
    public class DataObjectBase: UidObject
    {
        protected DataObjectBase(string DataName)
            : base(DataName)
        {
        }

        protected DataObjectBase(ObjectDefinition od, Partition apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected DataObjectBase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
