/*
 * Wraps a record of the "IXRARIX.GOSZNAK_MESSAGE" definition as a typed entity that carries one
 * message's codes, dates, error text and pack id. It also holds three links: to its
 * GosznakMessagePack, to a PackedPolicyLink and to an InsurancePolicyRecord. Scalar getters cast
 * the raw field value found by column name, while link getters first pass it through
 * ValueConverter.ToEntity. Only the three links have setters in this class. The record and the
 * field are looked up afresh on every call. Instances come from Create, GetByKey or the framework
 * through CreateFromKey.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Reflection;
namespace Messages
{
    /// <summary>
    /// Entity bound to the "IXRARIX.GOSZNAK_MESSAGE" data definition; every field value is read
    /// from and written to the underlying record by its string field name, so each name here must
    /// match that definition exactly.
    /// </summary>
    [System.Serializable()]
    public class GosznakMessage : Common.Data.PersistentObjectBase {
        
        /// <summary>
        /// The public parameterless constructor always binds to "IXRARIX.GOSZNAK_MESSAGE"; derived
        /// types pass their own data name through the protected overload instead.
        /// </summary>
        public GosznakMessage() : 
                base("IXRARIX.GOSZNAK_MESSAGE") {
        }
        
        /// <summary>
        /// Lets a derived entity bind to another data definition. The accessors below still look up
        /// the same column strings under that definition.
        /// </summary>
        protected GosznakMessage(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Called from CreateFromKey. The definition, session and key are forwarded unchanged.
        /// </summary>
        protected GosznakMessage(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }

        /// <summary>
        /// Matches the constructor signature .NET serialization uses for ISerializable types. This
        /// class holds no instance fields, so all state passes through the base.
        /// </summary>
        protected GosznakMessage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityModels.EntityInstance CreateFromKey(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            return new GosznakMessage(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance Clone() {
            // The object created is always a plain GosznakMessage that receives only the name from
            // GetDataName, whatever that name is.
            return new GosznakMessage(Runtime2.EntityHelper.GetDataName(this));
        }

        private static readonly FieldNames.FieldName
            GosznakMessageIdField = new FieldNames.FieldName("GosznakMessageID");

        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue GosznakMessageId() {
            // The record's key is exposed read-only and cast directly from the raw field value.
            return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakMessageID");
        }
        
        private static readonly FieldNames.FieldName
            FirstAppakCodeField = new FieldNames.FieldName("Appak1Code");

        [System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue FirstAppakCode() {
            // The method name and the column differ: FirstAppakCode reads "Appak1Code". The
            // string, not the method name, is what must match the definition.
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Appak1Code");
        }
        
        private static readonly FieldNames.FieldName
            FirstAppakDateField = new FieldNames.FieldName("Appak1Date");

        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue FirstAppakDate() {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Appak1Date");
        }
        
        private static readonly FieldNames.FieldName
            SecondAppakCodeField = new FieldNames.FieldName("Appak2Code");

        [System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue SecondAppakCode() {
            // The second code and date pair reads "Appak2Code" and "Appak2Date" the same way as
            // the first: a TextValue code and a DateValue date, each under its own column.
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Appak2Code");
        }
        
        private static readonly FieldNames.FieldName
            SecondAppakDateField = new FieldNames.FieldName("Appak2Date");

        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue SecondAppakDate() {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Appak2Date");
        }
        
        private static readonly FieldNames.FieldName
            OrdmesFederalIdField = new FieldNames.FieldName("OrdmesFederalId");

        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue OrdmesFederalId() {
            // The value is cast to Types.IdValue, the same type as the record's own key, but it is
            // stored in a separate "OrdmesFederalId" column.
            return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "OrdmesFederalId");
        }
        
        private static readonly FieldNames.FieldName
            OrdmesDateField = new FieldNames.FieldName("OrdmesDate");

        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue OrdmesDate() {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "OrdmesDate");
        }
        
        private static readonly FieldNames.FieldName
            SecondOrderAckCodeField = new FieldNames.FieldName("Ordak2Code");

        [System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue SecondOrderAckCode() {
            // Reads the "Ordak2Code" column despite the method name. This class has only this one
            // code and date pair for it.
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Ordak2Code");
        }
        
        private static readonly FieldNames.FieldName
            SecondOrderAckDateField = new FieldNames.FieldName("Ordak2Date");

        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue SecondOrderAckDate() {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Ordak2Date");
        }
        
        private static readonly FieldNames.FieldName
            ErrorField = new FieldNames.FieldName("Error");

        [System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue Error() {
            // Error is a TextValue with no setter here, so this class can only read it.
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "Error");
        }
        
        private static readonly FieldNames.FieldName
            PolicyDateField = new FieldNames.FieldName("PolmesDate");

        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue PolicyDate() {
            // PolicyDate reads the "PolmesDate" column, so the method name is not the stored name.
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "PolmesDate");
        }
        
        private static readonly FieldNames.FieldName
            PackIdField = new FieldNames.FieldName("PackID");

        [System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue PackId() {
            // PackId is a TextValue column separate from the GosznakMessagePack link below.
            // Nothing in this class keeps the two consistent.
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "PackID");
        }
        
        private static readonly FieldNames.FieldName
            MessageDateField = new FieldNames.FieldName("MessageDate");

        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue MessageDate() {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "MessageDate");
        }
        
        private static readonly FieldNames.FieldName
            MessageTimeField = new FieldNames.FieldName("MessageTime");

        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue MessageTime() {
            // MessageTime is typed as DateValue like MessageDate but lives in its own column, so
            // the two are read independently.
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "MessageTime");
        }
        
        private static readonly FieldNames.FieldName
            GosznakMessagePackField = new FieldNames.FieldName("GosznakMessagePack");

        [System.Runtime.CompilerServices.SpecialName()]
        public MessagePacks.GosznakMessagePack GosznakMessagePack() {
            // Converted with ValueConverter.ToEntity before the cast. The pack's GosznakMessages
            // collection is a separate field that this getter does not touch.
            return (MessagePacks.GosznakMessagePack)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakMessagePack")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetGosznakMessagePack(MessagePacks.GosznakMessagePack value) {
            // Writes only this message's pack link. No call here adds the message to the pack's
            // GosznakMessages collection.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "GosznakMessagePack"), value);
        }
        
        private static readonly FieldNames.FieldName
            PackedPolicyLinkField = new FieldNames.FieldName("PackedPolicyLink");

        [System.Runtime.CompilerServices.SpecialName()]
        public Insurance.PackedPolicies.PackedPolicyLink PackedPolicyLink() {
            // Resolves the PackedPolicyLink entity through ToEntity and a cast, the same way as
            // the pack link.
            return (Insurance.PackedPolicies.PackedPolicyLink)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "PackedPolicyLink")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetPackedPolicyLink(Insurance.PackedPolicies.PackedPolicyLink value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "PackedPolicyLink"), value);
        }
        
        private static readonly FieldNames.FieldName
            InsuredPolicyField = new FieldNames.FieldName("InsuredPolicy");

        [System.Runtime.CompilerServices.SpecialName()]
        public App.InsurancePolicy.InsurancePolicyRecord InsuredPolicy() {
            return (App.InsurancePolicy.InsurancePolicyRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "InsuredPolicy")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetInsuredPolicy(App.InsurancePolicy.InsurancePolicyRecord value) {
            // Writes the given policy record through ValueWriter.SetValue on the field found by
            // the "InsuredPolicy" column string.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetRecord(this), "InsuredPolicy"), value);
        }
        
        /// <summary>
        /// With no session, EntityFactory.Create builds the record; otherwise EntityLoader.Create
        /// builds it in s. Create() calls EntityFactory.Create("IXRARIX.GOSZNAK_MESSAGE", true).
        /// </summary>
        public static GosznakMessage Create(bool f = true, Domain.Session s = null) {
            if ((s == null)) {
                return (GosznakMessage)Runtime2.EntityFactory.Create("IXRARIX.GOSZNAK_MESSAGE", f);
            }
            else {
                return (GosznakMessage)Runtime2.EntityLoader.Create(s, "IXRARIX.GOSZNAK_MESSAGE", f);
            }
        }
        
        /// <summary>
        /// Looks up key f through EntityCreator.Find when s is null, or through
        /// EntityFinder.Find(s, ...) otherwise, and casts the result to GosznakMessage.
        /// </summary>
        public static GosznakMessage GetByKey(object f, Domain.Session s = null) {
            if ((s == null)) {
                return (GosznakMessage)Runtime2.EntityCreator.Find("IXRARIX.GOSZNAK_MESSAGE", f);
            }
            else {
                return (GosznakMessage)Runtime2.EntityFinder.Find(s, "IXRARIX.GOSZNAK_MESSAGE", f);
            }
        }
    }
}
