/*
 * Maps the entity stored under "IXRARIX.ONCOLOGY_SLUCH" to a typed class, using the same
 * construction and field-access pattern as the other entities: properties go through
 * FieldAccessor, reads through ValueConverter and writes through ValueWriter. A case links to an
 * OncologyMonitor and, through the "SchetSluch" field, to an AccountCase. BuildQuery extends the
 * base result from QueryBuilder.Validate by adding one required column set that pairs this class's
 * account link with a key declared on AccountCase.
 */
using Columns;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Insurance.Claims;
using Oncology.Monitoring;
using Parameters;
using Runtime2;
using Types;
using Validation;

namespace Medical.Forms
{
    
    [System.Serializable()]
    public partial class OncologyCase : PersistentObjectBase
    {
        
        public OncologyCase() : 
                base("IXRARIX.ONCOLOGY_SLUCH")
        {
        }
        
        protected OncologyCase(string DataName) : 
                base(DataName)
        {
        }
        
        protected OncologyCase(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        protected OncologyCase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityInstance CreateInstance(ObjectDefinition od, Session apartment, object pkValue)
        {
            return new OncologyCase(od, apartment, pkValue);
        }
        
        protected override EntityInstance CreateCopy()
        {
            return new OncologyCase(EntityHelper.GetDataName(this));
        }
        
        public IdValue CaseId
        {
            get
            {
                // The key field is exposed without a setter, so the identifier cannot be assigned
                // through this class.
                return ((IdValue)((object)(FieldAccessor.GetField(EntityAccess.Of(this), "OncologySluchID"))));
            }
        }
        
        public OncologyMonitor Monitor
        {
            get
            {
                return ((OncologyMonitor)(ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.Of(this), "OncologyMonitor"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.Of(this), "OncologyMonitor"), value);
            }
        }
        
        public AccountCase Account
        {
            get
            {
                // The stored field is named "SchetSluch", not "Account"; accountKey and BuildQuery
                // depend on that literal.
                return ((AccountCase)(ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.Of(this), "SchetSluch"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.Of(this), "SchetSluch"), value);
            }
        }
        
        public static new OncologyCase Create(bool f = true, Session s = null)
        {
            // A null session takes the EntityFactory path; otherwise EntityLoader creates the
            // entity within session s, passing f through.
            if (((object)s == null))
            {
                return ((OncologyCase)((object)(EntityFactory.Create("IXRARIX.ONCOLOGY_SLUCH", f))));
            }
            else
            {
                return ((OncologyCase)((object)(EntityLoader.Create(s, "IXRARIX.ONCOLOGY_SLUCH", f))));
            }
        }
        
        public static new OncologyCase Create(object f, Session s = null)
        {
            if (((object)s == null))
            {
                // Fetches an existing case by primary-key value f rather than creating a new one.
                return ((OncologyCase)((object)(EntityCreator.GetByKey("IXRARIX.ONCOLOGY_SLUCH", f))));
            }
            else
            {
                return ((OncologyCase)((object)(EntityFinder.GetByKey(s, "IXRARIX.ONCOLOGY_SLUCH", f))));
            }
        }
        
        public override ValidationResult BuildQuery(ValidationContext f)
        {
            // The result is built for this entity and context first, then changed in place and
            // returned, so the added requirement travels with it.
            ValidationResult r = QueryBuilder.Validate(this, f);
            // Both keys go into a single ColumnSet: accountKey ("SchetSluch") from this class,
            // followed by caseKey declared on AccountCase.
            PropertyAdder.AddRequired(r, new ColumnSet(new ParameterValue[] {
                            OncologyCase.accountKey,
                            AccountCase.caseKey}));
            return r;
        }
        
        static OncologyCase()
        {
            // A static constructor runs before first use of any static member or instance, so
            // accountKey is set before BuildQuery reads it.
            OncologyCase.caseIdKey = new FieldName("OncologySluchID");
            OncologyCase.monitorKey = new FieldName("OncologyMonitor");
            OncologyCase.accountKey = new FieldName("SchetSluch");
        }
    }
}
