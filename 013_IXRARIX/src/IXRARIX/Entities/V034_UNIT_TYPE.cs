/*
 * Wraps a record of the data object "IES.V034_UNIT_TYPE" with properties for its Guid key, three
 * string fields and two date fields. Each property reads the inherited Fields collection by a name
 * constant and casts the entry to the expected field type. Creation goes through GetInstance,
 * which uses the global BaseObject factory when no Apartment is given and the apartment's factory
 * otherwise. The KernelGetObject overrides return instances of this class, so base-class creation
 * yields V034_UNIT_TYPE objects.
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
    /// [float]Единицы измерения
    /// </summary>
    [Serializable]
    public class V034_UNIT_TYPE : IESDataObject,IFederalDictionary
    {
        /// <summary>
        /// The data name here equals _Entity and the literals in both GetInstance overloads, so a
        /// rename has to change all of them.
        /// </summary>
        public V034_UNIT_TYPE() : base("IES.V034_UNIT_TYPE")
        {
        }

        protected V034_UNIT_TYPE(string DataName) : base(DataName)
        {
        }

        #region 
        protected V034_UNIT_TYPE(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Serialization constructor for the [Serializable] type; it only forwards to the base
        /// constructor.
        /// </summary>
        protected V034_UNIT_TYPE(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Called with a description, apartment and key, and forwards them unchanged to the
        /// matching protected constructor.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new V034_UNIT_TYPE(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new V034_UNIT_TYPE(this.DataName);
        }

        /// <summary>
        /// isNew is passed unchanged to the factory. Calling GetInstance() with no arguments
        /// resolves to this overload with isNew true.
        /// </summary>
        public static V034_UNIT_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (V034_UNIT_TYPE)BaseObject.GetInstance("IES.V034_UNIT_TYPE", isNew);
            }
            return (V034_UNIT_TYPE)apartment.GetInstance("IES.V034_UNIT_TYPE", isNew);
        }
        public static V034_UNIT_TYPE GetInstance(Object primaryKey, Apartment apartment = null)
        {

            if (apartment == null)
            {
                return (V034_UNIT_TYPE)BaseObject.GetInstance("IES.V034_UNIT_TYPE", primaryKey);
            }
            return (V034_UNIT_TYPE)apartment.GetInstance("IES.V034_UNIT_TYPE", primaryKey);
        }
        #endregion

        /// <summary>
        /// Keys into the inherited Fields indexer; each must equal the field name the object holds
        /// for the properties below to find their entry.
        /// </summary>
        public const string aV034UnitTypeID = "V034UnitTypeID";
        public const string aUnitCode = "UnitCode";
        public const string aUnitMeasur = "UnitMeasur";
        public const string aShortTitle = "ShortTitle";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";
        public const string ObjectDescription = "Единицы измерения";
        public const string _Entity = "IES.V034_UNIT_TYPE";
        
        /// <summary>
        /// Throws InvalidCastException if the entry under this key is not a GuidField.
        /// </summary>
        public GuidField V034UnitTypeID
        {
            get { return (GuidField)this.Fields[V034_UNIT_TYPE.aV034UnitTypeID]; }
        }
        
        public StringField UnitCode
        {
            get { return (StringField)this.Fields[V034_UNIT_TYPE.aUnitCode]; }
        }
        
        public StringField UnitMeasur
        {
            get { return (StringField)this.Fields[V034_UNIT_TYPE.aUnitMeasur]; }
        }
        
        public StringField ShortTitle
        {
            get { return (StringField)this.Fields[V034_UNIT_TYPE.aShortTitle]; }
        }
        
        public DateTimeField DATEBEG
        {
            get { return (DateTimeField)this.Fields[V034_UNIT_TYPE.aDATEBEG]; }
        }
        
        public DateTimeField DATEEND
        {
            get { return (DateTimeField)this.Fields[V034_UNIT_TYPE.aDATEEND]; }
        }
        
        /// <summary>
        /// One StepString per field-name constant, built once when the type is initialized.
        /// </summary>
        public static readonly StepString siaV034UnitTypeID = new StepString(V034_UNIT_TYPE.aV034UnitTypeID);
        public static readonly StepString siaUnitCode = new StepString(V034_UNIT_TYPE.aUnitCode);
        public static readonly StepString siaUnitMeasur = new StepString(V034_UNIT_TYPE.aUnitMeasur);
        public static readonly StepString siaShortTitle = new StepString(V034_UNIT_TYPE.aShortTitle);
        public static readonly StepString siaDATEBEG = new StepString(V034_UNIT_TYPE.aDATEBEG);
        public static readonly StepString siaDATEEND = new StepString(V034_UNIT_TYPE.aDATEEND);
        
    }
}
