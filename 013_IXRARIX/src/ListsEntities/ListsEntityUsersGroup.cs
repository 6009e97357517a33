/*
 * A persistent entity for the IES.LISTS_ENTITY_USERS_GROUP data object that holds an identifier, a
 * Lists.ListsEntity reference and a UsersGroup reference. Each getter passes this instance to
 * Runtime2.EntityAccess.phc, looks up a field by its string name and casts the result. The two
 * setters hand that same field lookup and the new value to Runtime2.ValueWriter. Create and Find
 * each choose between two runtime routes, depending on whether a Domain.Session is supplied. The
 * static constructor builds one FieldName per attribute.
 */
namespace ListsEntities {
    
    
    /// <summary>
    /// Represents the persistent entity for the IES.LISTS_ENTITY_USERS_GROUP data object.
    /// </summary>
    [global::System.Serializable()]
    public class ListsEntityUsersGroup : Common.Data.PersistentObjectBase {
        
        /// <summary>
        /// Binds a new instance to the data object name "IES.LISTS_ENTITY_USERS_GROUP"; Create and
        /// Find repeat the same literal, so renaming the object means changing all three.
        /// </summary>
        public ListsEntityUsersGroup() : 
                base("IES.LISTS_ENTITY_USERS_GROUP") {
        }
        
        protected ListsEntityUsersGroup(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// This is the constructor that CreateInstance uses; the object definition, session and
        /// primary-key value are passed to the base unchanged.
        /// </summary>
        protected ListsEntityUsersGroup(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Deserialization constructor that goes with the Serializable attribute; it only forwards
        /// to the base.
        /// </summary>
        protected ListsEntityUsersGroup(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Creates the specific instance of the <see cref="ListsEntityUsersGroup"/> class for the given object definition.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            // Forwards its three arguments to the protected constructor, so instances the runtime
            // builds through this override are of this class rather than the base type.
            return new ListsEntityUsersGroup(f, s, ap);
        }
        
        /// <summary>
        /// Creates a new instance of the <see cref="ListsEntityUsersGroup"/> class from its own instance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() {
            // Only the string-taking constructor accepts a single argument, so the copy is built
            // from whatever osj returns for this instance.
            return new ListsEntityUsersGroup(Runtime2.EntityHelper.osj(this));
        }
        
        #region Attribute: ListsEntityUsersGroupID
        
        static readonly FieldNames.FieldName listsEntityUsersGroupIdColumn;
        
        /// <summary>
        /// The ORM attribute <b>ListsEntityUsersGroupID</b> of the IES.LISTS_ENTITY_USERS_GROUP data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification="Getter-only property cannot return DBNull.")]
        public Types.IdValue ListsEntityUsersGroupId() {
            // Read-only: there is no matching setter, so the identifier can only come from the
            // stored record.
            return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ListsEntityUsersGroupID")));
        }
        #endregion
        
        #region Attribute: ListsEntity
        
        static readonly FieldNames.FieldName listsEntityColumn;
        
        /// <summary>
        /// The ORM (persistent) attribute <b>ListsEntity</b> of the IES.LISTS_ENTITY_USERS_GROUP data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public Lists.ListsEntity ListsEntity() {
            // Unlike the identifier getter, the raw field value goes through
            // Runtime2.ValueConverter.ovy before the cast to Lists.ListsEntity.
            return ((Lists.ListsEntity)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ListsEntity"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetListsEntity(Lists.ListsEntity value) {
            // The field name must match the getter's "ListsEntity" literal exactly, or the write
            // and the read would address different fields.
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ListsEntity"), value);
        }
        #endregion
        
        #region Attribute: UsersGroup
        
        static readonly FieldNames.FieldName usersGroupColumn;
        
        /// <summary>
        /// The ORM (persistent) attribute <b>UsersGroup</b> of the IES.LISTS_ENTITY_USERS_GROUP data object.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public UsersGroup UsersGroup() {
            return ((UsersGroup)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "UsersGroup"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SetUsersGroup(UsersGroup value) {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "UsersGroup"), value);
        }
        #endregion
        /// <summary>
        /// Static method to create a new <see cref="ListsEntities.ListsEntityUsersGroup"/> entity.
        /// </summary>
        public static ListsEntityUsersGroup Create(bool f = true, Domain.Session s = null) {
            // With no session, creation goes through Runtime2.EntityFactory using only the object
            // name and the flag.
            if ((s == null)) {
                return ((ListsEntityUsersGroup)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.LISTS_ENTITY_USERS_GROUP", f)));
            }
            // With a session, the session is passed first, and a different runtime entry point is
            // used.
            return ((ListsEntityUsersGroup)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.LISTS_ENTITY_USERS_GROUP", f)));
        }
        /// <summary>
        /// Static method to retrieve a record of the <see cref="ListsEntities.ListsEntityUsersGroup"/> entity.
        /// </summary>
        public static ListsEntityUsersGroup Find(object f, Domain.Session s = null) {
            if ((s == null)) {
                // Without a session, the key f is passed to Runtime2.EntityCreator.osz unchanged,
                // along with the object name.
                return ((ListsEntityUsersGroup)(Runtime2.EntityCreator.osz("IES.LISTS_ENTITY_USERS_GROUP", f)));
            }
            // The session-scoped lookup receives the same object name and key.
            return ((ListsEntityUsersGroup)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.LISTS_ENTITY_USERS_GROUP", f)));
        }
        
        static ListsEntityUsersGroup() {
            // A static constructor runs once, before the first use of the class, so all three
            // FieldName values are set before any instance exists.
            listsEntityUsersGroupIdColumn = new FieldNames.FieldName("ListsEntityUsersGroupID");
            listsEntityColumn = new FieldNames.FieldName("ListsEntity");
            usersGroupColumn = new FieldNames.FieldName("UsersGroup");
        }
    }
}
