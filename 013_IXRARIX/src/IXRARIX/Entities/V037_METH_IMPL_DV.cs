/*
 * Maps one record of the data object "IES.V037_METH_IMPL_DV" onto typed properties. These are a
 * Guid key, CODE, NAME and COMMENT strings, an integer Parameter, and DATEBEG and DATEEND dates.
 * Each getter casts the entry found in the inherited Fields collection under the matching
 * constant, so a type mismatch shows up as an InvalidCastException at access time. Static
 * GetInstance overloads create or load objects through BaseObject or a given Apartment. The
 * protected constructors back the KernelGetObject overrides used by base code.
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
    /// [float]Перечень методов ВМП, требующих имплантацию медицинских изделий
    /// </summary>
    [Serializable]
    public class V037_METH_IMPL_DV : IESDataObject,IFederalDictionary
    {
        /// <summary>
        /// The hard-coded data name equals _Entity.
        /// </summary>
        public V037_METH_IMPL_DV() : base("IES.V037_METH_IMPL_DV")
        {
        }

        protected V037_METH_IMPL_DV(string DataName) : base(DataName)
        {
        }

        #region 
        protected V037_METH_IMPL_DV(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected V037_METH_IMPL_DV(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Returns this class's own type, so objects the base builds can be cast back by
        /// GetInstance.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new V037_METH_IMPL_DV(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new V037_METH_IMPL_DV(this.DataName);
        }

        /// <summary>
        /// The null check picks the factory: BaseObject's static one without an apartment, the
        /// apartment's instance method with one.
        /// </summary>
        public static V037_METH_IMPL_DV GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (V037_METH_IMPL_DV)BaseObject.GetInstance("IES.V037_METH_IMPL_DV", isNew);
            }
            return (V037_METH_IMPL_DV)apartment.GetInstance("IES.V037_METH_IMPL_DV", isNew);
        }
        /// <summary>
        /// Object-typed argument: a Guid value boxes and lands here, while a bool literal selects
        /// the overload above.
        /// </summary>
        public static V037_METH_IMPL_DV GetInstance(Object primaryKey, Apartment apartment = null)
        {

            if (apartment == null)
            {
                return (V037_METH_IMPL_DV)BaseObject.GetInstance("IES.V037_METH_IMPL_DV", primaryKey);
            }
            return (V037_METH_IMPL_DV)apartment.GetInstance("IES.V037_METH_IMPL_DV", primaryKey);
        }
        #endregion

        public const string aV037MethImplDvID = "V037MethImplDvID";
        public const string aCODE = "CODE";
        public const string aNAME = "NAME";
        /// <summary>
        /// Unlike the choice field "PARAMETER" of V036_LIST_IMPL_MED_DEV, this key is "Parameter"
        /// and backs a plain IntField with no named values.
        /// </summary>
        public const string aParameter = "Parameter";
        public const string aCOMMENT = "COMMENT";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";
        public const string ObjectDescription = "Перечень методов ВМП, требующих имплантацию медицинских изделий";
        public const string _Entity = "IES.V037_METH_IMPL_DV";
        
        public GuidField V037MethImplDvID
        {
            get { return (GuidField)this.Fields[V037_METH_IMPL_DV.aV037MethImplDvID]; }
        }
        
        public StringField CODE
        {
            get { return (StringField)this.Fields[V037_METH_IMPL_DV.aCODE]; }
        }
        
        public StringField NAME
        {
            get { return (StringField)this.Fields[V037_METH_IMPL_DV.aNAME]; }
        }
        
        /// <summary>
        /// The cast requires the stored field to be an IntField; a different field type throws on
        /// access.
        /// </summary>
        public IntField Parameter
        {
            get { return (IntField)this.Fields[V037_METH_IMPL_DV.aParameter]; }
        }
        
        public StringField COMMENT
        {
            get { return (StringField)this.Fields[V037_METH_IMPL_DV.aCOMMENT]; }
        }
        
        public DateTimeField DATEBEG
        {
            get { return (DateTimeField)this.Fields[V037_METH_IMPL_DV.aDATEBEG]; }
        }
        
        public DateTimeField DATEEND
        {
            get { return (DateTimeField)this.Fields[V037_METH_IMPL_DV.aDATEEND]; }
        }
        
        /// <summary>
        /// One static StepString per field constant, created when the type initializes.
        /// </summary>
        public static readonly StepString siaV037MethImplDvID = new StepString(V037_METH_IMPL_DV.aV037MethImplDvID);
        public static readonly StepString siaCODE = new StepString(V037_METH_IMPL_DV.aCODE);
        public static readonly StepString siaNAME = new StepString(V037_METH_IMPL_DV.aNAME);
        public static readonly StepString siaParameter = new StepString(V037_METH_IMPL_DV.aParameter);
        public static readonly StepString siaCOMMENT = new StepString(V037_METH_IMPL_DV.aCOMMENT);
        public static readonly StepString siaDATEBEG = new StepString(V037_METH_IMPL_DV.aDATEBEG);
        public static readonly StepString siaDATEEND = new StepString(V037_METH_IMPL_DV.aDATEEND);
        
    }
}
