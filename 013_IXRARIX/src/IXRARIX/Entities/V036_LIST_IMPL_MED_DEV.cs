/*
 * Typed wrapper for records of the data object "IES.V036_LIST_IMPL_MED_DEV". It holds a Guid key,
 * S_CODE, NAME and COMMENT strings, DATEBEG and DATEEND dates, and a PARAMETER choice field.
 * Properties cast entries of the inherited Fields collection looked up by the string constants.
 * The nested _PARAMETER class lists the integer values 1, 2 and 3 under the name of that choice
 * field. Objects come from the GetInstance overloads, which use the global BaseObject factory
 * unless an Apartment is passed, and base code builds new objects through the KernelGetObject
 * overrides.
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
    /// [float]Перечень услуг, требующих имплантацию медицинских изделий
    /// </summary>
    [Serializable]
    public class V036_LIST_IMPL_MED_DEV : IESDataObject,IFederalDictionary
    {
        public V036_LIST_IMPL_MED_DEV() : base("IES.V036_LIST_IMPL_MED_DEV")
        {
        }

        /// <summary>
        /// Accepts any data name, unlike the public constructor; KernelGetObject() passes
        /// this.DataName to it.
        /// </summary>
        protected V036_LIST_IMPL_MED_DEV(string DataName) : base(DataName)
        {
        }

        #region 
        protected V036_LIST_IMPL_MED_DEV(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Forwards serialized state to the base constructor; the class declares no instance fields
        /// of its own to restore.
        /// </summary>
        protected V036_LIST_IMPL_MED_DEV(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new V036_LIST_IMPL_MED_DEV(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new V036_LIST_IMPL_MED_DEV(this.DataName);
        }

        /// <summary>
        /// isNew defaults to true. The result is cast straight to this type, so a factory object of
        /// another type throws InvalidCastException.
        /// </summary>
        public static V036_LIST_IMPL_MED_DEV GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (V036_LIST_IMPL_MED_DEV)BaseObject.GetInstance("IES.V036_LIST_IMPL_MED_DEV", isNew);
            }
            return (V036_LIST_IMPL_MED_DEV)apartment.GetInstance("IES.V036_LIST_IMPL_MED_DEV", isNew);
        }
        /// <summary>
        /// A key typed as object reaches this overload; a plain bool argument goes to the one above
        /// instead.
        /// </summary>
        public static V036_LIST_IMPL_MED_DEV GetInstance(Object primaryKey, Apartment apartment = null)
        {

            if (apartment == null)
            {
                return (V036_LIST_IMPL_MED_DEV)BaseObject.GetInstance("IES.V036_LIST_IMPL_MED_DEV", primaryKey);
            }
            return (V036_LIST_IMPL_MED_DEV)apartment.GetInstance("IES.V036_LIST_IMPL_MED_DEV", primaryKey);
        }
        #endregion

        public const string aV036ListImplMedDevID = "V036ListImplMedDevID";
        public const string aS_CODE = "S_CODE";
        public const string aNAME = "NAME";
        public const string aCOMMENT = "COMMENT";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";
        /// <summary>
        /// Key of the choice field; its name matches the nested _PARAMETER class below.
        /// </summary>
        public const string chPARAMETER = "PARAMETER";
        public const string ObjectDescription = "Перечень услуг, требующих имплантацию медицинских изделий";
        public const string _Entity = "IES.V036_LIST_IMPL_MED_DEV";
        
        public GuidField V036ListImplMedDevID
        {
            get { return (GuidField)this.Fields[V036_LIST_IMPL_MED_DEV.aV036ListImplMedDevID]; }
        }
        
        public StringField S_CODE
        {
            get { return (StringField)this.Fields[V036_LIST_IMPL_MED_DEV.aS_CODE]; }
        }
        
        public StringField NAME
        {
            get { return (StringField)this.Fields[V036_LIST_IMPL_MED_DEV.aNAME]; }
        }
        
        public StringField COMMENT
        {
            get { return (StringField)this.Fields[V036_LIST_IMPL_MED_DEV.aCOMMENT]; }
        }
        
        public DateTimeField DATEBEG
        {
            get { return (DateTimeField)this.Fields[V036_LIST_IMPL_MED_DEV.aDATEBEG]; }
        }
        
        public DateTimeField DATEEND
        {
            get { return (DateTimeField)this.Fields[V036_LIST_IMPL_MED_DEV.aDATEEND]; }
        }
        
        /// <summary>
        /// Returns the ChoiceField wrapper, not its value.
        /// </summary>
        public ChoiceField PARAMETER
        {
            get { return (ChoiceField)this.Fields[V036_LIST_IMPL_MED_DEV.chPARAMETER]; }
        }
        
        /// <summary>
        /// Integer constants whose names are their own values: _1 is 1, _2 is 2 and _3 is 3.
        /// </summary>
        public static class _PARAMETER{
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
        }
        /// <summary>
        /// Built once at type initialization, including one for the choice field name PARAMETER.
        /// </summary>
        public static readonly StepString siaV036ListImplMedDevID = new StepString(V036_LIST_IMPL_MED_DEV.aV036ListImplMedDevID);
        public static readonly StepString siaS_CODE = new StepString(V036_LIST_IMPL_MED_DEV.aS_CODE);
        public static readonly StepString siaNAME = new StepString(V036_LIST_IMPL_MED_DEV.aNAME);
        public static readonly StepString siaCOMMENT = new StepString(V036_LIST_IMPL_MED_DEV.aCOMMENT);
        public static readonly StepString siaDATEBEG = new StepString(V036_LIST_IMPL_MED_DEV.aDATEBEG);
        public static readonly StepString siaDATEEND = new StepString(V036_LIST_IMPL_MED_DEV.aDATEEND);
        public static readonly StepString sichPARAMETER = new StepString(V036_LIST_IMPL_MED_DEV.chPARAMETER);
        
    }
}
