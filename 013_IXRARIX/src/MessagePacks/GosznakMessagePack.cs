/*
 * Wraps a record of the "IXRARIX.GOSZNAK_MESSAGE_PACK" definition as a typed entity that ties six
 * single-record links of different message types to a collection of GosznakMessage entries. Each
 * accessor fetches the record through EntityAccess.GetRecord(this) and the field by its column
 * string on every call, so nothing is cached on the object. Link getters convert the raw value
 * with ValueConverter.ToEntity and cast it to the linked type. The key, the two dates and the
 * collection are cast directly and have no setter here. Instances come from Create, GetByKey or
 * the framework's CreateFromKey.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Reflection;
namespace MessagePacks
{
    /// <summary>
    /// Pack entity for "IXRARIX.GOSZNAK_MESSAGE_PACK"; it groups messages and links to one record
    /// of each exchanged message kind. Field access is by string column name, which must match the
    /// definition.
    /// </summary>
    [System.Serializable()]
    public class GosznakMessagePack : Common.Data.PersistentObjectBase {
        
        /// <summary>
        /// Binds to "IXRARIX.GOSZNAK_MESSAGE_PACK". Derived types supply their own name through the
        /// protected string overload instead.
        /// </summary>
        public GosznakMessagePack() : 
                base("IXRARIX.GOSZNAK_MESSAGE_PACK") {
        }
        
        protected GosznakMessagePack(string DataName) : 
                base(DataName) {
        }
        
        protected GosznakMessagePack(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }

        /// <summary>
        /// Matches the constructor signature .NET serialization uses for ISerializable types. Both
        /// arguments go straight to the base, and this class declares no instance fields of its
        /// own.
        /// </summary>
        protected GosznakMessagePack(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityModels.EntityInstance CreateFromKey(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            return new GosznakMessagePack(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance Clone() {
            // The constructor receives only the data name, and none of this instance's field
            // values are passed to it.
            return new GosznakMessagePack(Runtime2.EntityHelper.GetDataName(this));
        }

        private static readonly FieldNames.FieldName
            GosznakMessagePackIdField = new FieldNames.FieldName("GosznakMessagePackID");

        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue GosznakMessagePackId() {
            // The key is readable only. The raw field value is cast with no ToEntity step, unlike
            // the link getters below.
            return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakMessagePackID");
        }
        
        private static readonly FieldNames.FieldName
            CreateDateField = new FieldNames.FieldName("CreateDate");

        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue CreateDate() {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "CreateDate");
        }
        
        private static readonly FieldNames.FieldName
            SendTimeField = new FieldNames.FieldName("SendTime");

        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue SendTime() {
            // SendTime and CreateDate are separate DateValue columns, and both are exposed only as
            // getters here.
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "SendTime");
        }
        
        private static readonly FieldNames.FieldName
            GosznakAppak1Field = new FieldNames.FieldName("GosznakAppak1");

        [System.Runtime.CompilerServices.SpecialName()]
        public GosznakAppakOne.GosznakAppakOneRow GosznakAppak1() {
            // The getter passes the literal "GosznakAppak1" rather than the FieldName declared
            // above, so a rename must change both strings. A mismatch with the definition shows up
            // only at run time.
            return (GosznakAppakOne.GosznakAppakOneRow)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakAppak1")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetGosznakAppak1(GosznakAppakOne.GosznakAppakOneRow value) {
            // Writes through the same field lookup as the getter. Nothing here sets a link from
            // the given row back to this pack.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakAppak1"), value);
        }
        
        private static readonly FieldNames.FieldName
            GosznakAppak2Field = new FieldNames.FieldName("GosznakAppak2");

        [System.Runtime.CompilerServices.SpecialName()]
        public GosznakAppakTwo.GosznakAppakTwoRow GosznakAppak2() {
            return (GosznakAppakTwo.GosznakAppakTwoRow)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakAppak2")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetGosznakAppak2(GosznakAppakTwo.GosznakAppakTwoRow value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakAppak2"), value);
        }
        
        private static readonly FieldNames.FieldName
            GosznakOrdmesField = new FieldNames.FieldName("GosznakOrdmes");

        [System.Runtime.CompilerServices.SpecialName()]
        public Gosznak.OrderMessages.GosznakOrderMessage GosznakOrdmes() {
            // Returns whatever ToEntity yields for "GosznakOrdmes", cast to GosznakOrderMessage.
            // GosznakOrdak2 below follows the same pattern with GosznakOrder2.
            return (Gosznak.OrderMessages.GosznakOrderMessage)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakOrdmes")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetGosznakOrdmes(Gosznak.OrderMessages.GosznakOrderMessage value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakOrdmes"), value);
        }
        
        private static readonly FieldNames.FieldName
            GosznakOrdak2Field = new FieldNames.FieldName("GosznakOrdak2");

        [System.Runtime.CompilerServices.SpecialName()]
        public Gosznak.OrderAk2.GosznakOrder2 GosznakOrdak2() {
            return (Gosznak.OrderAk2.GosznakOrder2)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakOrdak2")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetGosznakOrdak2(Gosznak.OrderAk2.GosznakOrder2 value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakOrdak2"), value);
        }
        
        private static readonly FieldNames.FieldName
            GosznakAppmesField = new FieldNames.FieldName("GosznakAppmes");

        [System.Runtime.CompilerServices.SpecialName()]
        public Gosznak.GosznakAppmes GosznakAppmes() {
            // This link and the GosznakMessagePack field on Gosznak.GosznakAppmes are two separate
            // columns. Setting one through these methods does not set the other, so a caller that
            // needs both directions must set both.
            return (Gosznak.GosznakAppmes)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakAppmes")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetGosznakAppmes(Gosznak.GosznakAppmes value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakAppmes"), value);
        }
        
        private static readonly FieldNames.FieldName
            GosznakPolmesField = new FieldNames.FieldName("GosznakPolmes");

        [System.Runtime.CompilerServices.SpecialName()]
        public Gosznak.PolicyMessages.GosznakPolicyMessage GosznakPolmes() {
            // The policy-message link follows the same ToEntity-then-cast pattern as the other
            // links.
            return (Gosznak.PolicyMessages.GosznakPolicyMessage)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakPolmes")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetGosznakPolmes(Gosznak.PolicyMessages.GosznakPolicyMessage value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakPolmes"), value);
        }
        
        private static readonly FieldNames.FieldName
            GosznakMessagesField = new FieldNames.FieldName("GosznakMessages");

        [System.Runtime.CompilerServices.SpecialName()]
        public EntityCollections.EntityCollection GosznakMessages() {
            // The collection is returned as the field object itself, with no ToEntity step. No
            // setter exists, so this returned object is the only way this class gives to the
            // collection field.
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakMessages");
        }
        
        /// <summary>
        /// With no session, EntityFactory.Create builds the pack; with a session,
        /// EntityLoader.Create builds it in s. f is forwarded in both branches and defaults to
        /// true.
        /// </summary>
        public static GosznakMessagePack Create(bool f = true, Domain.Session s = null) {
            if ((s == null)) {
                return (GosznakMessagePack)Runtime2.EntityFactory.Create("IXRARIX.GOSZNAK_MESSAGE_PACK", f);
            }
            else {
                return (GosznakMessagePack)Runtime2.EntityLoader.Create(s, "IXRARIX.GOSZNAK_MESSAGE_PACK", f);
            }
        }
        
        /// <summary>
        /// When s is null, EntityCreator.Find is used; otherwise EntityFinder.Find(s, ...) is used.
        /// For example, GetByKey(42) calls EntityCreator.Find("IXRARIX.GOSZNAK_MESSAGE_PACK", 42)
        /// with the key boxed as object.
        /// </summary>
        public static GosznakMessagePack GetByKey(object f, Domain.Session s = null) {
            if ((s == null)) {
                return (GosznakMessagePack)Runtime2.EntityCreator.Find("IXRARIX.GOSZNAK_MESSAGE_PACK", f);
            }
            else {
                return (GosznakMessagePack)Runtime2.EntityFinder.Find(s, "IXRARIX.GOSZNAK_MESSAGE_PACK", f);
            }
        }
    }
}
