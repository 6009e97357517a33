/*
 * Exposes one person-type record through three typed accessors: an id, a code and a name. Each
 * reads its field by string literal through Runtime2.FieldAccessor on the entity from
 * Runtime2.EntityAccess.phc. The class has no setters. Instances come from Create and Wrap, or
 * from the base through the CreateInstance and CreateCopy overrides, following the same
 * construction pattern as OuterPolicy.
 */
namespace PersonTypeModels
{
    /// <summary>
    /// Small lookup entity of person types, stored under "IXRARIX.PERSONB_TYPE", with an id, a code
    /// and a name.
    /// </summary>
    [System.Serializable]
    public class PersonbType : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The three keys hold "PersonbTypeID", "Code" and "Name", the literals the accessors read.
        /// Unlike OuterPolicy's id, PersonbTypeId returns a Types.IdValue.
        /// </summary>
        public static FieldNames.FieldName personbTypeIdKey = new FieldNames.FieldName("PersonbTypeID");
        public static FieldNames.FieldName personbCodeKey = new FieldNames.FieldName("Code");
        public static FieldNames.FieldName personbNameKey = new FieldNames.FieldName("Name");

        /// <summary>
        /// Binds to "IXRARIX.PERSONB_TYPE", the same literal that Create and Wrap use, so all three
        /// must change together.
        /// </summary>
        public PersonbType() : base("IXRARIX.PERSONB_TYPE") { }

        protected PersonbType(string DataName) : base(DataName) { }

        protected PersonbType(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected PersonbType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }


        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) => new PersonbType(f, s, ap);

        /// <summary>
        /// As in OuterPolicy, the copy is built through the string constructor, using whatever osj
        /// returns for this instance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() => new PersonbType(Runtime2.EntityHelper.osj(this));

        /// <summary>
          /// Идентификатор
          /// </summary>
        public Types.IdValue PersonbTypeId() => (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PersonbTypeID");

        /// <summary>
          /// Признак типа персоны
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue PersonbCode() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Code");

        /// <summary>
          /// Наименование
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue PersonbName() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Name");

        #region static

        /// <summary>
        /// Uses the same session split as OuterPolicy.Create: without a session the call goes to
        /// the factory, and with one it goes to the loader, with f passed through.
        /// </summary>
        public static PersonbType Create(bool f = true, Domain.Session s = null) => s == null ? (PersonbType)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.PERSONB_TYPE", f) : (PersonbType)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.PERSONB_TYPE", f);
        public static PersonbType Wrap(object f, Domain.Session s = null) => s == null ? (PersonbType)Runtime2.EntityCreator.osz("IXRARIX.PERSONB_TYPE", f) : (PersonbType)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.PERSONB_TYPE", f);
        #endregion
    }
}
