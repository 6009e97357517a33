/*
 * Maps one record of the IXRARIX.V033_SCHEM_COD_DRUG data name onto typed properties, each of
 * which fetches its field from EntityAccess.GetFields(this) by a string name and casts the result.
 * Instances come from the static factories, which pick a session-free or a session-bound helper,
 * or from the base class calling CreateFromSession and CreateCopy. DrugGroupCode is the only
 * writable property and links the record to a DrugGroupRegRecord.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using DrugGroupRegModels;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
namespace Ixrarix.DrugCodes
{
    /// <summary>
    /// Entity over the IXRARIX.V033_SCHEM_COD_DRUG data name; every property reads its field by
    /// string name, so each name must match the field list below.
    /// </summary>
    [Serializable]
    public class DrugSchemaCode : PersistentObjectBase
    {
        public DrugSchemaCode() : base("IXRARIX.V033_SCHEM_COD_DRUG") {}
        protected DrugSchemaCode(string DataName) : base(DataName) {}
        /// <summary>
        /// Used by CreateFromSession, which passes on the definition, session and key it is given.
        /// </summary>
        protected DrugSchemaCode(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue) {}

        #region Serialization Support
    
            protected DrugSchemaCode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
        protected override EntityInstance CreateFromSession(ObjectDefinition f, Session s, object ap) {
            return new DrugSchemaCode(f, s, ap);
        }
        /// <summary>
        /// The copy is a new DrugSchemaCode built from this instance's data name only; no field
        /// values are passed here.
        /// </summary>
        protected override EntityInstance CreateCopy() {
            return new DrugSchemaCode(EntityHelper.GetDataName(this));
        }
        #endregion

        
        #region Properties
        public IdValue DrugSchemaCodeId {
            get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "V033SchemCodDrugID");}
        }        
        public TextValue DrugCode {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DrugCode");}
        }        
        public DateValue DateBegin {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEBEG");}
        }        
        public DateValue DateEnd {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEEND");}
        }        
        /// <summary>
        /// The getter turns the stored ScheDrugGrCd value into an entity and casts it, so a value
        /// that resolves to another entity type throws InvalidCastException; the setter writes into
        /// the same field, so both strings must stay equal.
        /// </summary>
        public DrugGroupRegRecord DrugGroupCode {
            get { return (DrugGroupRegRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ScheDrugGrCd"));}
            set {ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ScheDrugGrCd"), value);}
        }
        #endregion
        #region Factory Methods
        /// <summary>
        /// With no session the object comes from EntityFactory, otherwise from EntityLoader bound
        /// to s; f is passed on unchanged in both cases.
        /// </summary>
        public static DrugSchemaCode FindOrCreate(bool f= true, Session s=null) {
            if(s == null)
                    return (DrugSchemaCode) EntityFactory.NewDataObject("IXRARIX.V033_SCHEM_COD_DRUG", f);
            return (DrugSchemaCode) EntityLoader.NewDataObject(s, "IXRARIX.V033_SCHEM_COD_DRUG", f);
            }
    
            public static DrugSchemaCode FindByKey(object f, Session s=null) {
            if(s == null)
                    return (DrugSchemaCode) EntityCreator.GetDataObject("IXRARIX.V033_SCHEM_COD_DRUG", f);
            return (DrugSchemaCode) EntityFinder.GetDataObject(s, "IXRARIX.V033_SCHEM_COD_DRUG", f);
            }
    
        #endregion
    
        #region Field Declarations
        /// <summary>
        /// These names repeat the strings used in the getters, so renaming a field means changing
        /// both places.
        /// </summary>
        public static FieldName V033SchemCodDrugIDField = new FieldName("V033SchemCodDrugID");
        public static FieldName DrugCodeField = new FieldName("DrugCode");
        public static FieldName DATEBEGField = new FieldName("DATEBEG");
        public static FieldName DATEENDField = new FieldName("DATEEND");
        public static FieldName ScheDrugGrCdField = new FieldName("ScheDrugGrCd");
        #endregion
}
}
