/*
 * Maps the stored entity named "IES.FOMS_MESSAGE_PACK" onto typed properties. Scalar getters cast
 * values looked up by field name. The Operation and file properties convert the stored value to an
 * entity on read and write through ValueWriter. FomsMessages exposes the related messages as an
 * EntityCollection, while each FomsMessage reaches its pack through its own FomsMessagePack
 * property. Creation and key lookup use the same session-dependent factories as FomsMessage.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using DateValues;
using EntityCollections;
namespace FomsPacks
{
    [Serializable()]
    public partial class FomsMessagePack:PersistentObjectBase
    {
        /// <summary>
        /// The data name here must equal the string in Create and CreateFromKey, or the two paths
        /// would address different entities.
        /// </summary>
        public FomsMessagePack():
        base("IES.FOMS_MESSAGE_PACK")
        {
        }
        
        protected FomsMessagePack(string DataName) : base(DataName) {}
        
        ///<summary>
        /// This constructor is used when user The DataObject To Create New Instance Of Entity
        ///</summary>
        protected FomsMessagePack(ObjectDefinition od, Session apartment, object pkValue) : base(od,apartment, pkValue) 
        {
        }
        
        ///<summary>
        /// Constructor For Serialization
        ///</summary>
        protected FomsMessagePack(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
        {
        }
        protected override EntityInstance CreateInstance( ObjectDefinition od, Session apartment,object pkValue) 
        {
            return new FomsMessagePack(od,apartment,pkValue);
        }
        /// <summary>
        /// Only this instance's data name is passed to the new object, and field values are not
        /// given to the constructor.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new FomsMessagePack(EntityHelper.GetDataName(this));
        }
           
        public IdValue FomsMessagePackID
        {
            // Read-only, like CreateDate and SendTime: no setter is declared, so these fields
            // cannot be assigned through this class.
            get {return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FomsMessagePackID");}
            
        }
           
        public DateValue CreateDate
        {
            get {return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CreateDate");}
            
        }
           
        public DateValue SendTime
        {
            get {return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SendTime");}
            
        }
           
        public OperationModels.Operation Operation
        {
            // The getter converts the stored value with ValueConverter.ToEntity before casting to
            // OperationModels.Operation. Assigning passes the entity to ValueWriter.SetValue on
            // the same field object.
            get {return (OperationModels.Operation)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Operation"));}
            set {ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Operation"), value);}
        }
           
        public MessagePackUprak1Models.MessagePackUprak1File MessagePackUprak1File
        {
            // Uses the same read and write pattern as Operation. A pack has separate slots for the
            // Uprak1, Uprak2 and Uprmes file entities, each under its own field name.
            get {return (MessagePackUprak1Models.MessagePackUprak1File)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MessagePackUprak1File"));}
            set {ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MessagePackUprak1File"), value);}
        }
           
        public MessagePackUprak2Models.MessagePackUprak2File MessagePackUprak2File
        {
            get {return (MessagePackUprak2Models.MessagePackUprak2File)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MessagePackUprak2File"));}
            set {ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MessagePackUprak2File"), value);}
        }
           
        public MessagePackUprmesModels.MessagePackUprmesFile MessagePackUprmesFile
        {
            get {return (MessagePackUprmesModels.MessagePackUprmesFile)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MessagePackUprmesFile"));}
            set {ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MessagePackUprmesFile"), value);}
        }
           
        public EntityCollection FomsMessages
        {
            // Returns the collection object itself with no setter, so members are changed through
            // the collection rather than by replacing it.
            get {return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "FomsMessages");}
            
        }
        
        ///<summary>
        /// Returns Instance Of the entity Based on TableName
        ///</summary>
        public static FomsMessagePack Create(bool createNewApartment=true, Session parentApartment=null)
        {
            // A null parentApartment selects EntityFactory, and a non-null one selects
            // EntityLoader inside that session.
            if(parentApartment == null)
            {
                return (FomsMessagePack)EntityFactory.Create("IES.FOMS_MESSAGE_PACK",createNewApartment);
            }
            return (FomsMessagePack)EntityLoader.Create(parentApartment,"IES.FOMS_MESSAGE_PACK",createNewApartment);
        }
        public static FomsMessagePack CreateFromKey(object pkValue, Session parentApartment=null)
        {
            if(parentApartment == null)
            {
                // Without a session the key goes to EntityCreator.CreateFromKey, and with one
                // EntityFinder.Find searches that session.
                return (FomsMessagePack)EntityCreator.CreateFromKey("IES.FOMS_MESSAGE_PACK",pkValue);
            }
            return (FomsMessagePack)EntityFinder.Find(parentApartment,"IES.FOMS_MESSAGE_PACK",pkValue);
        }
        /// <summary>
        /// Field keys are built once per type, and their strings must match those in the getters
        /// and setters above.
        /// </summary>
        static FomsMessagePack()
        {
            FomsMessagePackIdKey = new FieldName("FomsMessagePackID");
            CreateDateKey = new FieldName("CreateDate");
            SendTimeKey = new FieldName("SendTime");
            OperationKey = new FieldName("Operation");
            MessagePackUprak1FileKey = new FieldName("MessagePackUprak1File");
            MessagePackUprak2FileKey = new FieldName("MessagePackUprak2File");
            MessagePackUprmesFileKey = new FieldName("MessagePackUprmesFile");
            FomsMessagesKey = new FieldName("FomsMessages");
        }
    }
}
