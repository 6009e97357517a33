/*
 * Maps the stored entity named "IES.FOMS_MESSAGE" onto typed C# properties. Each getter fetches
 * the instance's field set through EntityAccess.GetFields, finds one field by its string name and
 * casts it to the expected value type. Only the FomsMessagePack reference can also be written,
 * through ValueWriter. The static Create and CreateFromKey factories choose a creation path by
 * whether a parent Session is passed.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using TextValues;
using DateValues;
using MessageTypeCodes;
using FomsPacks;
namespace FomsMessaging
{
    [Serializable()]
    public partial class FomsMessage:PersistentObjectBase
    {
        /// <summary>
        /// Fixes the data name to "IES.FOMS_MESSAGE", the same string the static factories pass.
        /// </summary>
        public FomsMessage():
        base("IES.FOMS_MESSAGE")
        {
        }
        
        protected FomsMessage(string DataName) : base(DataName) {}
        
        ///<summary>
        /// This constructor is used when user The DataObject To Create New Instance Of Entity
        ///</summary>
        protected FomsMessage(ObjectDefinition od, Session apartment, object pkValue) : base(od,apartment, pkValue) 
        {
        }
        
        ///<summary>
        /// Constructor For Serialization
        ///</summary>
        protected FomsMessage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
        {
        }
        protected override EntityInstance CreateInstance( ObjectDefinition od, Session apartment,object pkValue) 
        {
            return new FomsMessage(od,apartment,pkValue);
        }
        /// <summary>
        /// The copy is built from the data name alone, read through EntityHelper.GetDataName, and
        /// no field values are passed in this call.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new FomsMessage(EntityHelper.GetDataName(this));
        }
           
        public IdValue FomsMessageID
        {
            // The field is looked up by string on every access. If the field holds a value of
            // another type, the cast throws InvalidCastException.
            get {return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FomsMessageID");}
            
        }
           
        public DateValue MessageDate
        {
            get {return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MessageDate");}
            
        }
           
        public DateValue MessageTime
        {
            get {return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MessageTime");}
            
        }
           
        public DateValue PeriodBegin
        {
            get {return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PeriodBegin");}
            
        }
           
        public DateValue PeriodEnd
        {
            get {return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PeriodEnd");}
            
        }
           
        public TextValue Comment
        {
            get {return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Comment");}
            
        }
           
        public TextValue Answer
        {
            get {return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Answer");}
            
        }
           
        public TextValue RkerpCode
        {
            // The property is RkerpCode but the key is "RKERPCode". The string decides which field
            // is read, so renaming the property changes nothing, but editing the string does.
            get {return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RKERPCode");}
            
        }
           
        public TextValue CkerpCode
        {
            get {return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CKERPCode");}
            
        }
           
        public DateValue CkerpTime
        {
            get {return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CKERPTime");}
            
        }
           
        public DateValue RkerpTime
        {
            get {return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RKERPTime");}
            
        }
           
        public CodeValue MessageType
        {
            get {return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MessageType");}
            
        }
           
        public FomsMessagePack FomsMessagePack
        {
            // ValueConverter.ToEntity turns the stored field value into an entity, which is then
            // cast to FomsMessagePack. The setter hands the field object and the new value to
            // ValueWriter.SetValue.
            get {return (FomsMessagePack)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "FomsMessagePack"));}
            set {ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "FomsMessagePack"), value);}
        }
        
        ///<summary>
        /// Returns Instance Of the entity Based on TableName
        ///</summary>
        public static FomsMessage Create(bool createNewApartment=true, Session parentApartment=null)
        {
            // With no parent session, EntityFactory builds the entity and createNewApartment is
            // passed straight through. With a parent session, EntityLoader creates it inside that
            // session.
            if(parentApartment == null)
            {
                return (FomsMessage)EntityFactory.Create("IES.FOMS_MESSAGE",createNewApartment);
            }
            return (FomsMessage)EntityLoader.Create(parentApartment,"IES.FOMS_MESSAGE",createNewApartment);
        }
        public static FomsMessage CreateFromKey(object pkValue, Session parentApartment=null)
        {
            // Without a session, EntityCreator.CreateFromKey is used. With one, EntityFinder.Find
            // looks the key up in that session.
            if(parentApartment == null)
            {
                return (FomsMessage)EntityCreator.CreateFromKey("IES.FOMS_MESSAGE",pkValue);
            }
            return (FomsMessage)EntityFinder.Find(parentApartment,"IES.FOMS_MESSAGE",pkValue);
        }
        /// <summary>
        /// Assigns one FieldName per mapped field, once per type. The strings must match the
        /// getters' strings, including the upper-case RKERP and CKERP spellings.
        /// </summary>
        static FomsMessage()
        {
            FomsMessageIdKey = new FieldName("FomsMessageID");
            MessageDateKey = new FieldName("MessageDate");
            MessageTimeKey = new FieldName("MessageTime");
            PeriodBeginKey = new FieldName("PeriodBegin");
            PeriodEndKey = new FieldName("PeriodEnd");
            CommentKey = new FieldName("Comment");
            AnswerKey = new FieldName("Answer");
            RkerpCodeKey = new FieldName("RKERPCode");
            CkerpCodeKey = new FieldName("CKERPCode");
            CkerpTimeKey = new FieldName("CKERPTime");
            RkerpTimeKey = new FieldName("RKERPTime");
            MessageTypeKey = new FieldName("MessageType");
            FomsMessagePackKey = new FieldName("FomsMessagePack");
        }
    }
}
