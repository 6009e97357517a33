/*
 * Typed view over a record of the data object "IES.V039_EMP_TYPE", holding a Guid key, the ID_VZ
 * and N_VZ strings, and DATEBEG and DATEEND dates. Callers get objects from GetInstance, which
 * passes the fixed name either to the static BaseObject factory or to a supplied Apartment and
 * then casts the result. Properties are thin casts over the inherited Fields indexer keyed by the
 * string constants. The StepString statics wrap the same names.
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
    /// [float]Классификатор видов занятости
    /// </summary>
    [Serializable]
    public class V039_EMP_TYPE : IESDataObject,IFederalDictionary
    {
        public V039_EMP_TYPE() : base("IES.V039_EMP_TYPE")
        {
        }

        /// <summary>
        /// Used by KernelGetObject() so a copy carries the source object's DataName rather than the
        /// literal.
        /// </summary>
        protected V039_EMP_TYPE(string DataName) : base(DataName)
        {
        }

        #region 
        protected V039_EMP_TYPE(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Serialization constructor; it only forwards to the base.
        /// </summary>
        protected V039_EMP_TYPE(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new V039_EMP_TYPE(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new V039_EMP_TYPE(this.DataName);
        }

        /// <summary>
        /// With apartment null, the request goes to the global factory; isNew is forwarded as given
        /// and defaults to true.
        /// </summary>
        public static V039_EMP_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (V039_EMP_TYPE)BaseObject.GetInstance("IES.V039_EMP_TYPE", isNew);
            }
            return (V039_EMP_TYPE)apartment.GetInstance("IES.V039_EMP_TYPE", isNew);
        }
        /// <summary>
        /// Passing an object-typed key selects this overload. The result is cast, and a null result
        /// stays null.
        /// </summary>
        public static V039_EMP_TYPE GetInstance(Object primaryKey, Apartment apartment = null)
        {

            if (apartment == null)
            {
                return (V039_EMP_TYPE)BaseObject.GetInstance("IES.V039_EMP_TYPE", primaryKey);
            }
            return (V039_EMP_TYPE)apartment.GetInstance("IES.V039_EMP_TYPE", primaryKey);
        }
        #endregion

        /// <summary>
        /// Renaming any of these keys changes which Fields entry the matching property and
        /// StepString use.
        /// </summary>
        public const string aV039EmpTypeID = "V039EmpTypeID";
        public const string aID_VZ = "ID_VZ";
        public const string aN_VZ = "N_VZ";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";
        public const string ObjectDescription = "Классификатор видов занятости";
        public const string _Entity = "IES.V039_EMP_TYPE";
        
        public GuidField V039EmpTypeID
        {
            get { return (GuidField)this.Fields[V039_EMP_TYPE.aV039EmpTypeID]; }
        }
        
        /// <summary>
        /// ID_VZ is held as a StringField, not a numeric field, so its values are read as text.
        /// </summary>
        public StringField ID_VZ
        {
            get { return (StringField)this.Fields[V039_EMP_TYPE.aID_VZ]; }
        }
        
        public StringField N_VZ
        {
            get { return (StringField)this.Fields[V039_EMP_TYPE.aN_VZ]; }
        }
        
        public DateTimeField DATEBEG
        {
            get { return (DateTimeField)this.Fields[V039_EMP_TYPE.aDATEBEG]; }
        }
        
        public DateTimeField DATEEND
        {
            get { return (DateTimeField)this.Fields[V039_EMP_TYPE.aDATEEND]; }
        }
        
        /// <summary>
        /// Created once when the type is initialized.
        /// </summary>
        public static readonly StepString siaV039EmpTypeID = new StepString(V039_EMP_TYPE.aV039EmpTypeID);
        public static readonly StepString siaID_VZ = new StepString(V039_EMP_TYPE.aID_VZ);
        public static readonly StepString siaN_VZ = new StepString(V039_EMP_TYPE.aN_VZ);
        public static readonly StepString siaDATEBEG = new StepString(V039_EMP_TYPE.aDATEBEG);
        public static readonly StepString siaDATEEND = new StepString(V039_EMP_TYPE.aDATEEND);
        
    }
}
