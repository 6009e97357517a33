/*
 * Serializable entity base that adds no members of its own. Its three protected constructors pass
 * a name, an od/apartment/pkValue triple, or serialization data to the base unchanged, so
 * subclasses pick how they are built.
 */
namespace Data.Entities
{
    using System;

    [Serializable]
    public class PersistentEntity : c3cf4277410c4ac6a48393093952e7c6.__n1174706adc2386d59d029aa9
    {
        protected PersistentEntity(string DataName) : base(DataName)
        {
        }

        protected PersistentEntity(__n0ed0ee0d7917358fc86f20d7.b9fef7c516e94b0e869106be37464fea od, __n5081f1462faa9f45d1dccfdb.e78e319e7aef41eabf58b8e358745ecd apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected PersistentEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
