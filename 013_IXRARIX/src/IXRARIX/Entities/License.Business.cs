/*
 * Maps a licence record onto a framework data object, with typed views of its ID, code, name,
 * date-range fields and owning LPU reference. Every accessor looks its field up by a name constant
 * and casts it to the expected field type. Instances come from the GetInstance overloads, which
 * route either through a supplied Apartment or through the static BaseObject lookup. The
 * KernelGetObject overrides let the framework build a LICENSE whenever it creates instances, so
 * those downcasts succeed. The StepString statics mirror the same names for use with
 * GEst.Expression.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{

    /// <summary>
    /// Licence entity bound to the "IXRARIX.LICENSE" description; the name string must match
    /// _Entity.
    /// </summary>
    [Serializable]
    public class LICENSE : IESDataObject
    {
        public const string aLicenseID = "LicenseID";
        public const string aCode = "Code";
        public const string aName = "Name";
        public const string aDateStart = "DateStart";
        public const string aDateEnd = "DateEnd";
        public const string pLpu = "Lpu";
    
        public const string ObjectDescription = "Лицензия";
        public const string _Entity = "IXRARIX.LICENSE";

        /// <summary>
        /// Создает экземпляр класса LICENSE.
        /// </summary>
        public LICENSE()
            : base("IXRARIX.LICENSE")
        { }

        /// <summary>
        /// Passes the caller's description name through unchanged. This is the path
        /// KernelGetObject() takes to create a new object under the current DataName.
        /// </summary>
        protected LICENSE(string DataName)
            : base(DataName)
        {
        }

        protected LICENSE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
            : base(od, apartment, pkValue) 
        {
        }

        /// <summary>
        /// Deserialization constructor; it delegates all restoring of state to IESDataObject.
        /// </summary>
        protected LICENSE(SerializationInfo info, StreamingContext context) 
            : base(info, context) 
        {
        }

        /// <summary>
        /// Returns a LICENSE built from the description, apartment and key the framework supplies.
        /// This keeps the cast in GetInstance(primaryKey) from failing.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new LICENSE(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new LICENSE(DataName);
        }

        #region Property

        public GEst.Common.Fields.GuidField LicenseID { get { return (GEst.Common.Fields.GuidField)Fields[aLicenseID]; } }
        public GEst.Common.Fields.StringField Code { get { return (GEst.Common.Fields.StringField)Fields[aCode]; } }
        public GEst.Common.Fields.StringField Name { get { return (GEst.Common.Fields.StringField)Fields[aName]; } }
        /// <summary>
        /// DateStart and DateEnd are independent DateTimeField objects, and nothing in this class
        /// compares them. Any rule that the start comes before the end is not enforced here.
        /// </summary>
        public GEst.Common.Fields.DateTimeField DateStart { get { return (GEst.Common.Fields.DateTimeField)Fields[aDateStart]; } }
        public GEst.Common.Fields.DateTimeField DateEnd { get { return (GEst.Common.Fields.DateTimeField)Fields[aDateEnd]; } }
        /// <summary>
        /// Reads and writes the referenced LPU through the field's Value. A Value of another type
        /// throws InvalidCastException on read.
        /// </summary>
        public IXRARIX.Entities.LPU Lpu { get { return (IXRARIX.Entities.LPU)this.Fields[pLpu].Value; } set { this.Fields[pLpu].Value = value; } }
        #endregion

        #region GetInstance
         /// <summary>
         /// Calling LICENSE.GetInstance(false) binds here rather than to the key overload, because
         /// a bool argument matches this overload exactly.
         /// </summary>
         public static LICENSE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (LICENSE)BaseObject.GetInstance(_Entity, isNew);
            else return (LICENSE)apartment.GetInstance(_Entity, isNew);
         }

         /// <summary>
         /// Passing a Guid key, for example, picks this overload, since a Guid has no conversion to
         /// bool. With a null apartment the lookup goes to BaseObject.
         /// </summary>
         public static LICENSE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (LICENSE)BaseObject.GetInstance(_Entity, primaryKey);
            else return (LICENSE)apartment.GetInstance(_Entity, primaryKey);
         }
        #endregion
        #region Static Infrastructure Attributes
        /// <summary>
        /// These step strings wrap the field name constants one for one. Keep them in step when a
        /// field is added or removed.
        /// </summary>
        public static readonly GEst.Expression.StepString siaLicenseID = new GEst.Expression.StepString(aLicenseID);
        public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString(aCode);
        public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString(aName);
        public static readonly GEst.Expression.StepString siaDateStart = new GEst.Expression.StepString(aDateStart);
        public static readonly GEst.Expression.StepString siaDateEnd = new GEst.Expression.StepString(aDateEnd);
        public static readonly GEst.Expression.StepString sipLpu = new GEst.Expression.StepString(pLpu);
        #endregion
    }
}
