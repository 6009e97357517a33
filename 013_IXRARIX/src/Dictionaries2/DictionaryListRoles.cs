/*
 * Maps a persisted record, registered under the data name IXRARIX.DICTIONARY_LIST_ROLES, to a
 * typed object with a read-only ID, a DictionaryList link and a Roles collection. Each property
 * looks up its value by field-name string in the base class's field set. The static Get and Fetch
 * take a session-free path or a session-bound one, depending on whether a Session is passed.
 */
namespace Dictionaries2
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class DictionaryListRoles.<br />
    /// <br />
    /// </summary>
    [Serializable]
    public class DictionaryListRoles : Common.Data.PersistentObjectBase
    {
        #region Instance Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DictionaryListRoles()
            : base("IXRARIX.DICTIONARY_LIST_ROLES")
        {

        }


        /// <summary>
        /// Used by Clone, so a copy is built under whatever data name the source instance carries,
        /// not under the fixed default.
        /// </summary>
        protected DictionaryListRoles(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Read constructor. <br />
        /// </summary>
        protected DictionaryListRoles(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
          : base(od, apartment, pkValue)
        {
        }

        protected DictionaryListRoles(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion


        /// <summary>
        /// Base-class hook that returns this concrete type for a definition, session and
        /// primary-key value, so instances made through the base can be cast to
        /// DictionaryListRoles.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new DictionaryListRoles(f, s, ap);
        }

        protected override EntityModels.EntityInstance Clone()
        {
            return new DictionaryListRoles(Runtime2.EntityHelper.GetDataName(this));
        }



        /// <summary>
        /// Each FieldName constant pairs with the property below it, but the property passes its
        /// own string literal, so a renamed field must be changed in both places.
        /// </summary>
        public static readonly FieldNames.FieldName JDICTIONARYLISTROLESID = new FieldNames.FieldName("DictionaryListRolesID");
        public Types.IdValue ListId { get { return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DictionaryListRolesID"); } }

        public static readonly FieldNames.FieldName JDICTIONARYLIST = new FieldNames.FieldName("DictionaryList");
        /// <summary>
        /// The getter and setter fetch the same field object; the getter runs its value through
        /// ToEntity before the cast, while ListId above is cast directly.
        /// </summary>
        public Ixrarix.DictionaryLists.DictionaryList DictionaryList { get { return (Ixrarix.DictionaryLists.DictionaryList)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DictionaryList")); } set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DictionaryList"), value); } }

        public static readonly FieldNames.FieldName JROLES = new FieldNames.FieldName("Roles");
        public Security.RoleCollection Roles { get { return (Security.RoleCollection)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Roles")); } set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Roles"), value); } }



        #region Static Method


        /// <summary>
        /// With no session, f goes to EntityFactory.Create; with one, it goes to EntityLoader.Load
        /// together with the session; both paths use the default constructor's data name.
        /// </summary>
        public static DictionaryListRoles Get(bool f = true, Domain.Session s = null)
        {
            if (s == null)
            {
                return (DictionaryListRoles)Runtime2.EntityFactory.Create("IXRARIX.DICTIONARY_LIST_ROLES", f);
            }
            return (DictionaryListRoles)Runtime2.EntityLoader.Load(s, "IXRARIX.DICTIONARY_LIST_ROLES", f);
        }

        public static DictionaryListRoles Fetch(object f, Domain.Session s = null)
        {
            if (s == null)
            {
                return (DictionaryListRoles)Runtime2.EntityCreator.Create("IXRARIX.DICTIONARY_LIST_ROLES", f);
            }
            return (DictionaryListRoles)Runtime2.EntityFinder.Find(s, "IXRARIX.DICTIONARY_LIST_ROLES", f);
        }


        #endregion
    }
}
