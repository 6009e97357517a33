/*
 * Typed wrapper around one record of the data object "IES.V041_TREAT_COMPL_COEF". It holds a Guid
 * key, ID_SL, N_SL and PG_SL strings, the decimal K_SL, and the DATEBEG and DATEEND dates. All
 * properties cast entries of the inherited Fields collection looked up by the string constants, so
 * the constant names, the property casts and the StepString statics must agree. Instances are
 * obtained through the GetInstance overloads, which route to the global BaseObject factory or to a
 * given Apartment. The KernelGetObject overrides let base code build objects of this class.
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
    /// [float]Классификатор коэффициентов сложности лечения пациента
    /// </summary>
    [Serializable]
    public class V041_TREAT_COMPL_COEF : IESDataObject,IFederalDictionary
    {
        public V041_TREAT_COMPL_COEF() : base("IES.V041_TREAT_COMPL_COEF")
        {
        }

        /// <summary>
        /// Keeps a caller-given data name; KernelGetObject() passes this.DataName here.
        /// </summary>
        protected V041_TREAT_COMPL_COEF(string DataName) : base(DataName)
        {
        }

        #region 
        protected V041_TREAT_COMPL_COEF(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Serialization constructor; the class has no instance fields of its own, so it only
        /// forwards to the base.
        /// </summary>
        protected V041_TREAT_COMPL_COEF(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new V041_TREAT_COMPL_COEF(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new V041_TREAT_COMPL_COEF(this.DataName);
        }

        /// <summary>
        /// isNew defaults to true, and a null apartment means the static BaseObject factory is
        /// used.
        /// </summary>
        public static V041_TREAT_COMPL_COEF GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (V041_TREAT_COMPL_COEF)BaseObject.GetInstance("IES.V041_TREAT_COMPL_COEF", isNew);
            }
            return (V041_TREAT_COMPL_COEF)apartment.GetInstance("IES.V041_TREAT_COMPL_COEF", isNew);
        }
        /// <summary>
        /// A key whose static type is object selects this overload, even if it holds a bool.
        /// </summary>
        public static V041_TREAT_COMPL_COEF GetInstance(Object primaryKey, Apartment apartment = null)
        {

            if (apartment == null)
            {
                return (V041_TREAT_COMPL_COEF)BaseObject.GetInstance("IES.V041_TREAT_COMPL_COEF", primaryKey);
            }
            return (V041_TREAT_COMPL_COEF)apartment.GetInstance("IES.V041_TREAT_COMPL_COEF", primaryKey);
        }
        #endregion

        /// <summary>
        /// Keys into Fields, shared by the properties and the StepString statics below.
        /// </summary>
        public const string aV041TreatComplCoefID = "V041TreatComplCoefID";
        public const string aID_SL = "ID_SL";
        public const string aN_SL = "N_SL";
        public const string aPG_SL = "PG_SL";
        public const string aK_SL = "K_SL";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";
        public const string ObjectDescription = "Классификатор коэффициентов сложности лечения пациента";
        public const string _Entity = "IES.V041_TREAT_COMPL_COEF";
        
        public GuidField V041TreatComplCoefID
        {
            get { return (GuidField)this.Fields[V041_TREAT_COMPL_COEF.aV041TreatComplCoefID]; }
        }
        
        public StringField ID_SL
        {
            get { return (StringField)this.Fields[V041_TREAT_COMPL_COEF.aID_SL]; }
        }
        
        public StringField N_SL
        {
            get { return (StringField)this.Fields[V041_TREAT_COMPL_COEF.aN_SL]; }
        }
        
        /// <summary>
        /// PG_SL is a StringField, unlike K_SL below, which is a DecimalField.
        /// </summary>
        public StringField PG_SL
        {
            get { return (StringField)this.Fields[V041_TREAT_COMPL_COEF.aPG_SL]; }
        }
        
        /// <summary>
        /// The only decimal-typed field of this object; the cast throws if the entry is another
        /// field type.
        /// </summary>
        public DecimalField K_SL
        {
            get { return (DecimalField)this.Fields[V041_TREAT_COMPL_COEF.aK_SL]; }
        }
        
        public DateTimeField DATEBEG
        {
            get { return (DateTimeField)this.Fields[V041_TREAT_COMPL_COEF.aDATEBEG]; }
        }
        
        public DateTimeField DATEEND
        {
            get { return (DateTimeField)this.Fields[V041_TREAT_COMPL_COEF.aDATEEND]; }
        }
        
        /// <summary>
        /// Built once when the type initializes.
        /// </summary>
        public static readonly StepString siaV041TreatComplCoefID = new StepString(V041_TREAT_COMPL_COEF.aV041TreatComplCoefID);
        public static readonly StepString siaID_SL = new StepString(V041_TREAT_COMPL_COEF.aID_SL);
        public static readonly StepString siaN_SL = new StepString(V041_TREAT_COMPL_COEF.aN_SL);
        public static readonly StepString siaPG_SL = new StepString(V041_TREAT_COMPL_COEF.aPG_SL);
        public static readonly StepString siaK_SL = new StepString(V041_TREAT_COMPL_COEF.aK_SL);
        public static readonly StepString siaDATEBEG = new StepString(V041_TREAT_COMPL_COEF.aDATEBEG);
        public static readonly StepString siaDATEEND = new StepString(V041_TREAT_COMPL_COEF.aDATEEND);
        
    }
}
