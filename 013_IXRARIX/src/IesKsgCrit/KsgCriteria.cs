/*
 * Typed wrapper for the stored entity "IES.KSG_CRIT". It holds its own id plus two settable
 * references: one to IesKsg.KsgRecord in the field "Ksg", and one to Ies.DopKr.DopKrRecord in
 * "V024DopKr". Reads and writes use the same Runtime2 field accessor, converter and writer calls
 * as KsgRecord. Open and OpenByKey choose the session-less or the session-bound runtime entry
 * point.
 */
#pragma warning disable 01591
namespace IesKsgCrit
{
    [System.Serializable()]
    public class KsgCriteria : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// "IES.KSG_CRIT" also appears in Open and OpenByKey, so all three must change together.
        /// </summary>
        public KsgCriteria() : base("IES.KSG_CRIT")
        {
        }

        protected KsgCriteria (System.String DataName) : base(DataName)
        {
        }

        protected KsgCriteria(Data2.ObjectDefinition od, Domain.Session apartment, System.Object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected KsgCriteria (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object key)
        {
            return new KsgCriteria(definition, session, key);
        }

        protected override EntityModels.EntityInstance CloneInstance()
        {
            // Builds the copy through the one-argument DataName constructor from the result of
            // Runtime2.EntityHelper.osj(this), so no session or key is passed here.
            return new KsgCriteria(Runtime2.EntityHelper.osj(this));
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue KsgCritId()
        {
            return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KsgCritID");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public IesKsg.KsgRecord Ksg()
        {
            // The field value passes through Runtime2.ValueConverter.ovy before the cast to
            // IesKsg.KsgRecord. SetKsg writes under the same name "Ksg", so the two strings must
            // stay equal.
            return (IesKsg.KsgRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Ksg"));
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public void SetKsg(IesKsg.KsgRecord value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Ksg"), value);
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public Ies.DopKr.DopKrRecord V024DopKr()
        {
            return (Ies.DopKr.DopKrRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "V024DopKr"));
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public void SetV024DopKr(Ies.DopKr.DopKrRecord value)
        {
            // Fetches the field object again and gives it, with the value, to
            // Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c.
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "V024DopKr"), value);
        }

        public static KsgCriteria Open(System.Boolean create = true, Domain.Session session = null)
        {
            // Without a session, the factory entry point gets only the entity name and create
            // flag. With one, the loader also gets the session.
            if (session == null)
            {
                return (KsgCriteria)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.KSG_CRIT", create);
            }

            return (KsgCriteria)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.KSG_CRIT", create);
        }

        public static KsgCriteria OpenByKey(System.Object key, Domain.Session session = null)
        {
            // A null session sends the key to Runtime2.EntityCreator.osz. Otherwise
            // Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60 receives the session, the
            // name and the key.
            if (session == null)
            {
                return (KsgCriteria)Runtime2.EntityCreator.osz("IES.KSG_CRIT", key);
            }

            return (KsgCriteria)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.KSG_CRIT", key);
        }
        /// <summary>
        /// Each FieldName string matches an accessor literal above.
        /// </summary>
        static FieldNames.FieldName KsgCritIdKey = new FieldNames.FieldName("KsgCritID");
        static FieldNames.FieldName KsgKey = new FieldNames.FieldName("Ksg");
        static FieldNames.FieldName V024DopKrKey = new FieldNames.FieldName("V024DopKr");
    }
}
