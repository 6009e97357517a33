/*
 * Maps one stored record of "IXRARIX.ATTACHMENT_BUFFER_PERIOD" onto a persistent entity, and
 * exposes its fields as typed values that are looked up by name on each call. The constructors
 * cover four cases: a new blank record, a subclass with its own data name, a row that the
 * framework loads through CreateInstance, and deserialization. The static lookups take an optional
 * Session and pick between two loader paths, and the static FieldName members name the same stored
 * fields that the getters read.
 */
namespace Insurance.AttachmentBuffers
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityCollections;
    using EntityModels;
    using FieldNames;
    using Runtime2;
    using TextTypes;
    using Types;

    [Serializable]
    public class AttachmentBufferPeriod : PersistentObjectBase
    {
        /// <summary>
        /// A new object made with this constructor is always bound to the fixed data name;
        /// subclasses choose another name through the protected string constructor.
        /// </summary>
        public AttachmentBufferPeriod() : base("IXRARIX.ATTACHMENT_BUFFER_PERIOD")
        {
        }

        protected AttachmentBufferPeriod(string DataName) : base(DataName)
        {
        }

        protected AttachmentBufferPeriod(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// The [Serializable] attribute needs this constructor so that the base class can rebuild
        /// the state it stored in info when the object is deserialized.
        /// </summary>
        protected AttachmentBufferPeriod(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override EntityInstance CreateInstance(ObjectDefinition __od, Session __apartment, object __pkValue)
        {
            return new AttachmentBufferPeriod(__od, __apartment, __pkValue);
        }

        protected override EntityInstance CreateBlankInstance()
        {
            // The blank copy takes the data name of this instance rather than the default, so a
            // subclass made with a different name gets a blank of that same name.
            return new AttachmentBufferPeriod(EntityHelper.GetDataName(this));
        }

        [SpecialName]
        public IdValue AttachmentBufferPeriodId()
        {
            return (IdValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "AttachmentBufferPeriodID");
        }

        [SpecialName]
        public TextValue Description()
        {
            // The stored field name "Descr" differs from the method name, and DescriptionField
            // below uses the same string; if one changes, the other must change with it.
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "Descr");
        }

        /// <summary>
        /// Without a session the first record comes through EntityFactory; with one it comes
        /// through EntityLoader bound to s, and the check flag is passed on unchanged in both
        /// cases.
        /// </summary>
        public static AttachmentBufferPeriod GetBufferPeriod(bool check = true, Session s = null)
        {
            if (s == null)
            {
                return (AttachmentBufferPeriod) EntityFactory.GetFirst("IXRARIX.ATTACHMENT_BUFFER_PERIOD", check);
            }
            return (AttachmentBufferPeriod) EntityLoader.GetFirst(s, "IXRARIX.ATTACHMENT_BUFFER_PERIOD", check);
        }

        /// <summary>
        /// The key f is passed through as given, to EntityCreator when there is no session and to
        /// EntityFinder with s otherwise; the cast fails if the returned entity is not an
        /// AttachmentBufferPeriod.
        /// </summary>
        public static AttachmentBufferPeriod GetBufferPeriodByKey(object f, Session s = null)
        {
            if (s == null)
            {
                return (AttachmentBufferPeriod) EntityCreator.GetInstance("IXRARIX.ATTACHMENT_BUFFER_PERIOD", f);
            }
            return (AttachmentBufferPeriod) EntityFinder.GetInstance(s, "IXRARIX.ATTACHMENT_BUFFER_PERIOD", f);
        }

        [SpecialName]
        public NumberCodes.CodeValue AttachYear()
        {
            return (NumberCodes.CodeValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "AttachYear");
        }

        [SpecialName]
        public ListCodes.CodeValue AttachMonth()
        {
            return (ListCodes.CodeValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "AttachMonth");
        }

        [SpecialName]
        public ListCodes.CodeValue Status()
        {
            return (ListCodes.CodeValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "Status");
        }

        [SpecialName]
        public EntityCollection AttachmentBufferMOs()
        {
            return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "AttachmentBufferMOs");
        }

        /// <summary>
        /// These names must match the strings that the getters above use; they let callers refer to
        /// a field without retyping its storage name.
        /// </summary>
        public static readonly FieldName AttachmentBufferPeriodIdField = new FieldName("AttachmentBufferPeriodID");
        public static readonly FieldName AttachMonthField = new FieldName("AttachMonth");
        public static readonly FieldName AttachmentBufferMOsField = new FieldName("AttachmentBufferMOs");
        public static readonly FieldName AttachYearField = new FieldName("AttachYear");
        public static readonly FieldName DescriptionField = new FieldName("Descr");
        public static readonly FieldName StatusField = new FieldName("Status");
    }
}
