/*
 * Wraps a stored entity named "IES.KSG" in typed accessors. Each read looks up its field by name
 * through Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752, on the handle from
 * Runtime2.EntityAccess.phc(this), and casts the result. Reference fields also pass through
 * Runtime2.ValueConverter.ovy, and each has a setter that goes through
 * Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c. Instances come from the static Open and
 * OpenByKey, which pick one of two runtime entry points depending on whether a session is given.
 * Field and entity names are plain strings, so the compiler cannot catch a misspelt one. The
 * document's KslpRecord and KsgCriteria each hold a "Ksg" reference back to this type.
 */
#pragma warning disable 01591
namespace IesKsg
{
    [System.Serializable()]
    public class KsgRecord : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Binds a new object to the entity name "IES.KSG". Open and OpenByKey use the same
        /// literal, so all three must change together.
        /// </summary>
        public KsgRecord() : base("IES.KSG")
        {
        }

        /// <summary>
        /// Lets a subclass bind to another entity name while keeping these accessors. CloneInstance
        /// also reaches this overload, because it is the only one-argument constructor.
        /// </summary>
        protected KsgRecord (System.String DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Used by CreateInstance for an entity tied to a definition, a session and a primary-key
        /// value. The parameter named apartment carries the session.
        /// </summary>
        protected KsgRecord(Data2.ObjectDefinition od, Domain.Session apartment, System.Object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// The deserialization constructor of the ISerializable pattern, which the [Serializable]
        /// type needs to be rebuilt from a SerializationInfo. It only forwards to the base.
        /// </summary>
        protected KsgRecord (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Overriding this makes a caller that goes through the base type get a KsgRecord, built
        /// from the given definition, session and key.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object key)
        {
            return new KsgRecord(definition, session, key);
        }

        protected override EntityModels.EntityInstance CloneInstance()
        {
            // The copy is built from whatever Runtime2.EntityHelper.osj(this) returns. It goes
            // through the one-argument DataName constructor, so no definition, session or key is
            // passed to it here.
            return new KsgRecord(Runtime2.EntityHelper.osj(this));
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue KsgId()
        {
            // Scalar fields such as this one have only a getter in this class. The string "KsgID"
            // must stay equal to the one in KsgIdKey below.
            return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KsgID");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public FlagValue KsgPg()
        {
            // KSG_PG and SL_K are the two fields read as FlagValue.
            return (FlagValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KSG_PG");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public FlagValue SlK()
        {
            return (FlagValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SL_K");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValue ItSl()
        {
            // IT_SL, KOEF_Z, KOEF_UP, BZTSZ, KOEF_D and KOEF_U are all read as MoneyValue, by the
            // same pattern.
            return (MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IT_SL");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public TextValue NKsg()
        {
            return (TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N_KSG");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public CodeValue VerKsg()
        {
            // VER_KSG is the only field of this class read as CodeValue.
            return (CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "VER_KSG");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValue KoefZ()
        {
            return (MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOEF_Z");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValue KoefUp()
        {
            return (MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOEF_UP");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValue Bztsz()
        {
            return (MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "BZTSZ");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValue KoefD()
        {
            return (MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOEF_D");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValue KoefU()
        {
            return (MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOEF_U");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public TextValue Gr()
        {
            // N_KSG and GR are the two fields read as TextValue.
            return (TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "GR");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public Insurance.Claims.AccountCase SchetSluch()
        {
            // Unlike the scalar getters, this one passes the raw field value through
            // Runtime2.ValueConverter.ovy before casting it to Insurance.Claims.AccountCase.
            return (Insurance.Claims.AccountCase)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetSluch"));
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public void SetSchetSluch(Insurance.Claims.AccountCase value)
        {
            // Looks the field up again on each call. It hands that field object and the new value
            // to Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c, so the getter and setter
            // must use the same name string.
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetSluch"), value);
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public Ies.Kpg.KpgRecord NKpg()
        {
            // N_KPG is read the same way as SchetSluch and is cast to Ies.Kpg.KpgRecord.
            return (Ies.Kpg.KpgRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N_KPG"));
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public void SetNKpg(Ies.Kpg.KpgRecord value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N_KPG"), value);
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public Ies.DopKr.DopKrRecord Dkk2()
        {
            // DKK2 and DKK1 are two separate fields of the same type, Ies.DopKr.DopKrRecord. Their
            // accessors differ only in the name string, so swapping the strings would silently
            // swap the two fields.
            return (Ies.DopKr.DopKrRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DKK2"));
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public void SetDkk2(Ies.DopKr.DopKrRecord value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DKK2"), value);
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public Ies.DopKr.DopKrRecord Dkk1()
        {
            return (Ies.DopKr.DopKrRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DKK1"));
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public void SetDkk1(Ies.DopKr.DopKrRecord value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DKK1"), value);
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public EntityCollection Kslps()
        {
            // Collection fields are cast to EntityCollection and have no setter, so callers change
            // the returned collection itself.
            return (EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Kslps");
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public EntityCollection KsgCrits()
        {
            return (EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KsgCrits");
        }

        public static KsgRecord Open(System.Boolean create = true, Domain.Session session = null)
        {
            // With no session, the entity name and create flag go to
            // Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1. For example, Open() takes
            // this path with create = true.
            if (session == null)
            {
                return (KsgRecord)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.KSG", create);
            }

            // With a session, for example Open(false, s), the call goes to
            // Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009 with s, the entity name and
            // false. Both paths cast their result to KsgRecord.
            return (KsgRecord)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.KSG", create);
        }

        public static KsgRecord OpenByKey(System.Object key, Domain.Session session = null)
        {
            // The key is passed on as given, with no type check here. Without a session it goes to
            // Runtime2.EntityCreator.osz with the entity name.
            if (session == null)
            {
                return (KsgRecord)Runtime2.EntityCreator.osz("IES.KSG", key);
            }

            // With a session, Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60 also receives
            // that session before the entity name and key.
            return (KsgRecord)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.KSG", key);
        }
        /// <summary>
        /// Static FieldName objects, created once per type, one per field name. Their strings match
        /// the accessor literals above, so renaming a field means changing both places.
        /// </summary>
        static FieldNames.FieldName KsgIdKey = new FieldNames.FieldName("KsgID");
        static FieldNames.FieldName KsgPgKey = new FieldNames.FieldName("KSG_PG");
        static FieldNames.FieldName SlKKey = new FieldNames.FieldName("SL_K");
        static FieldNames.FieldName ItSlKey = new FieldNames.FieldName("IT_SL");
        static FieldNames.FieldName NKsgKey = new FieldNames.FieldName("N_KSG");
        static FieldNames.FieldName VerKsgKey = new FieldNames.FieldName("VER_KSG");
        static FieldNames.FieldName KoefZKey = new FieldNames.FieldName("KOEF_Z");
        static FieldNames.FieldName KoefUpKey = new FieldNames.FieldName("KOEF_UP");
        static FieldNames.FieldName BztszKey = new FieldNames.FieldName("BZTSZ");
        static FieldNames.FieldName KoefDKey = new FieldNames.FieldName("KOEF_D");
        static FieldNames.FieldName KoefUKey = new FieldNames.FieldName("KOEF_U");
        static FieldNames.FieldName GrKey = new FieldNames.FieldName("GR");
        static FieldNames.FieldName SchetSluchKey = new FieldNames.FieldName("SchetSluch");
        static FieldNames.FieldName NKpgKey = new FieldNames.FieldName("N_KPG");
        static FieldNames.FieldName Dkk2Key = new FieldNames.FieldName("DKK2");
        static FieldNames.FieldName Dkk1Key = new FieldNames.FieldName("DKK1");
        static FieldNames.FieldName V023KsgKey = new FieldNames.FieldName("V023Ksg");
        static FieldNames.FieldName KslpsKey = new FieldNames.FieldName("Kslps");
        static FieldNames.FieldName KsgCritsKey = new FieldNames.FieldName("KsgCrits");
    }
}
