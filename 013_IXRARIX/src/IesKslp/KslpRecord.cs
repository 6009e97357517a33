/*
 * Typed wrapper for the stored entity "IES.KSLP". It carries an id, a KOEF amount read as
 * MoneyValue, a KOEF_TYPE read as TextValue, and two settable references: OmsSchetSluch of type
 * Billing.OmsCases.OmsCase, and Ksg of type IesKsg.KsgRecord. Getters fetch fields by name through
 * Runtime2.FieldAccessor, and reference getters add Runtime2.ValueConverter.ovy. Setters go
 * through Runtime2.ValueWriter. Open and OpenByKey branch on whether a session is supplied.
 */
#pragma warning disable 01591
namespace IesKslp
{
    [System.Serializable()]
    public class KslpRecord : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// "IES.KSLP" must match the literal in Open and OpenByKey.
        /// </summary>
        public KslpRecord() : base("IES.KSLP")
        {
        }

        protected KslpRecord (System.String DataName) : base(DataName)
        {
        }

        protected KslpRecord(Data2.ObjectDefinition od, Domain.Session apartment, System.Object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected KslpRecord (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object key)
        {
            return new KslpRecord(definition, session, key);
        }

        protected override EntityModels.EntityInstance CloneInstance()
        {
            // As in the other two classes, the copy is built through the DataName constructor from
            // Runtime2.EntityHelper.osj(this).
            return new KslpRecord(Runtime2.EntityHelper.osj(this));
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue KslpId()
        {
            return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KslpID");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValue Koef()
        {
            // KOEF and KOEF_TYPE have only getters in this class.
            return (MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOEF");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public TextValue KoefType()
        {
            return (TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOEF_TYPE");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public Billing.OmsCases.OmsCase OmsSchetSluch()
        {
            // Reference read: the raw field value goes through Runtime2.ValueConverter.ovy, then
            // is cast to Billing.OmsCases.OmsCase.
            return (Billing.OmsCases.OmsCase)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OmsSchetSluch"));
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public void SetOmsSchetSluch(Billing.OmsCases.OmsCase value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OmsSchetSluch"), value);
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public IesKsg.KsgRecord Ksg()
        {
            // Reads the same "Ksg" field name that KsgCriteria uses, cast to IesKsg.KsgRecord.
            return (IesKsg.KsgRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Ksg"));
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public void SetKsg(IesKsg.KsgRecord value)
        {
            // The setter must use the same string as the getter above, or the write would land in
            // another field.
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Ksg"), value);
        }

        public static KslpRecord Open(System.Boolean create = true, Domain.Session session = null)
        {
            // A null session, the default, takes the factory path with the entity name and create
            // flag. Otherwise the loader also receives the session.
            if (session == null)
            {
                return (KslpRecord)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.KSLP", create);
            }

            return (KslpRecord)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.KSLP", create);
        }

        public static KslpRecord OpenByKey(System.Object key, Domain.Session session = null)
        {
            // By key: Runtime2.EntityCreator.osz without a session,
            // Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60 with one.
            if (session == null)
            {
                return (KslpRecord)Runtime2.EntityCreator.osz("IES.KSLP", key);
            }

            return (KslpRecord)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.KSLP", key);
        }
        static FieldNames.FieldName KslpIdKey = new FieldNames.FieldName("KslpID");
        static FieldNames.FieldName KoefKey = new FieldNames.FieldName("KOEF");
        static FieldNames.FieldName KoefTypeKey = new FieldNames.FieldName("KOEF_TYPE");
        static FieldNames.FieldName OmsSchetSluchKey = new FieldNames.FieldName("OmsSchetSluch");
        /// <summary>
        /// This key is named KsgRefKey, while KsgCriteria names its equivalent KsgKey. The field
        /// string "Ksg" is the same in both.
        /// </summary>
        static FieldNames.FieldName KsgRefKey = new FieldNames.FieldName("Ksg");
    }
}
