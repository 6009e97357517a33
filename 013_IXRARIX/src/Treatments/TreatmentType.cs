/*
 * Maps the stored entity named "IES.TREATMENT_TYPE" onto three read-only properties, Id, Code and
 * Name. Each one is fetched by field name and cast. Instances come from Create or CreateFromKey,
 * which use a parent Session when one is given and the session-free factories otherwise.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using TextValues;
using CodeValues;
namespace Treatments
{
    [Serializable()]
    public partial class TreatmentType:PersistentObjectBase
    {
        public TreatmentType():
        base("IES.TREATMENT_TYPE")
        {
        }
        
        protected TreatmentType(string DataName) : base(DataName) {}
        
        ///<summary>
        /// This constructor is used when user The DataObject To Create New Instance Of Entity
        ///</summary>
        protected TreatmentType(ObjectDefinition od, Session apartment, object pkValue) : base(od,apartment, pkValue) 
        {
        }
        
        ///<summary>
        /// Constructor For Serialization
        ///</summary>
        protected TreatmentType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
        {
        }
        protected override EntityInstance CreateInstance( ObjectDefinition od, Session apartment,object pkValue) 
        {
            return new TreatmentType(od,apartment,pkValue);
        }
        /// <summary>
        /// The copy receives only the data name taken from this instance.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new TreatmentType(EntityHelper.GetDataName(this));
        }
           
        public CodeValue Id
        {
            // The identifier is typed as CodeValue, not IdValue, and is read from the field "ID".
            // Callers must cast to match.
            get {return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ID");}
            
        }
           
        public TextValue Code
        {
            get {return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");}
            
        }
           
        public TextValue Name
        {
            get {return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name");}
            
        }
        
        ///<summary>
        /// Returns Instance Of the entity Based on TableName
        ///</summary>
        public static TreatmentType Create(bool createNewApartment=true, Session parentApartment=null)
        {
            // Uses the same branching as the other entities: EntityFactory when there is no parent
            // session, and EntityLoader inside the parent otherwise.
            if(parentApartment == null)
            {
                return (TreatmentType)EntityFactory.Create("IES.TREATMENT_TYPE",createNewApartment);
            }
            return (TreatmentType)EntityLoader.Create(parentApartment,"IES.TREATMENT_TYPE",createNewApartment);
        }
        public static TreatmentType CreateFromKey(object pkValue, Session parentApartment=null)
        {
            if(parentApartment == null)
            {
                return (TreatmentType)EntityCreator.CreateFromKey("IES.TREATMENT_TYPE",pkValue);
            }
            return (TreatmentType)EntityFinder.Find(parentApartment,"IES.TREATMENT_TYPE",pkValue);
        }
        /// <summary>
        /// Builds the three FieldName keys once. "ID" must stay upper-case to match the Id getter.
        /// </summary>
        static TreatmentType()
        {
            IdKey = new FieldName("ID");
            CodeKey = new FieldName("Code");
            NameKey = new FieldName("Name");
        }
    }
}
