/*
 * Gives typed access to one record of the data object named "IES.V033_SCHEM_COD_DRUG", built on
 * the field store inherited from IESDataObject. Instances come from the static GetInstance
 * overloads, which pass that name either to the global BaseObject factory or to a given Apartment.
 * The protected constructors and KernelGetObject overrides let base code create objects of this
 * exact type. Every property fetches its field from Fields by one of the string constants, so the
 * constants, the properties and the StepString statics all share the same names.
 */
using System;
using System.Xml.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// [float]Соответствие кода препарата схеме лечения
    /// </summary>
    [Serializable]
    public class V033_SCHEM_COD_DRUG : IESDataObject,IFederalDictionary
    {
        public V033_SCHEM_COD_DRUG() : base("IES.V033_SCHEM_COD_DRUG")
        {
        }

        protected V033_SCHEM_COD_DRUG(string DataName) : base(DataName)
        {
        }

        #region 
        protected V033_SCHEM_COD_DRUG(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected V033_SCHEM_COD_DRUG(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new V033_SCHEM_COD_DRUG(od, apartment, pkValue);
        }

        /// <summary>
        /// Passes this.DataName, not the fixed literal, so a copy keeps whatever data name the
        /// source object has.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new V033_SCHEM_COD_DRUG(this.DataName);
        }

        /// <summary>
        /// A null apartment sends the request to the static BaseObject factory, any other value to
        /// that apartment. The direct cast throws InvalidCastException if the factory returns an
        /// object of a different type.
        /// </summary>
        public static V033_SCHEM_COD_DRUG GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (V033_SCHEM_COD_DRUG)BaseObject.GetInstance("IES.V033_SCHEM_COD_DRUG", isNew);
            }
            return (V033_SCHEM_COD_DRUG)apartment.GetInstance("IES.V033_SCHEM_COD_DRUG", isNew);
        }
        /// <summary>
        /// A primaryKey whose static type is object lands here even if it holds a bool, while a
        /// bool-typed argument picks the overload above.
        /// </summary>
        public static V033_SCHEM_COD_DRUG GetInstance(Object primaryKey, Apartment apartment = null)
        {

            if (apartment == null)
            {
                return (V033_SCHEM_COD_DRUG)BaseObject.GetInstance("IES.V033_SCHEM_COD_DRUG", primaryKey);
            }
            return (V033_SCHEM_COD_DRUG)apartment.GetInstance("IES.V033_SCHEM_COD_DRUG", primaryKey);
        }
        #endregion

        public const string aV033SchemCodDrugID = "V033SchemCodDrugID";
        public const string aDrugCode = "DrugCode";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";
        public const string pScheDrugGrCd = "ScheDrugGrCd";
        public const string ObjectDescription = "Соответствие кода препарата схеме лечения";
        public const string _Entity = "IES.V033_SCHEM_COD_DRUG";
        
        public GuidField V033SchemCodDrugID
        {
            get { return (GuidField)this.Fields[V033_SCHEM_COD_DRUG.aV033SchemCodDrugID]; }
        }
        
        public StringField DrugCode
        {
            get { return (StringField)this.Fields[V033_SCHEM_COD_DRUG.aDrugCode]; }
        }
        
        public DateTimeField DATEBEG
        {
            get { return (DateTimeField)this.Fields[V033_SCHEM_COD_DRUG.aDATEBEG]; }
        }
        
        public DateTimeField DATEEND
        {
            get { return (DateTimeField)this.Fields[V033_SCHEM_COD_DRUG.aDATEEND]; }
        }
        
        /// <summary>
        /// Unlike the other properties, this one exposes the field's Value cast to
        /// V032_DRUG_GR_REG, and the setter writes that Value. It links this record to another
        /// object rather than returning a field wrapper.
        /// </summary>
        public V032_DRUG_GR_REG ScheDrugGrCd
        {
            get { return (V032_DRUG_GR_REG)this.Fields[V033_SCHEM_COD_DRUG.pScheDrugGrCd].Value; }
            set { this.Fields[V033_SCHEM_COD_DRUG.pScheDrugGrCd].Value = value; }
        }
        
        /// <summary>
        /// Created once at type initialization from the field-name constants.
        /// </summary>
        public static readonly StepString siaV033SchemCodDrugID = new StepString(V033_SCHEM_COD_DRUG.aV033SchemCodDrugID);
        public static readonly StepString siaDrugCode = new StepString(V033_SCHEM_COD_DRUG.aDrugCode);
        public static readonly StepString siaDATEBEG = new StepString(V033_SCHEM_COD_DRUG.aDATEBEG);
        public static readonly StepString siaDATEEND = new StepString(V033_SCHEM_COD_DRUG.aDATEEND);
        public static readonly StepString sipScheDrugGrCd = new StepString(V033_SCHEM_COD_DRUG.pScheDrugGrCd);
        
    }
}
