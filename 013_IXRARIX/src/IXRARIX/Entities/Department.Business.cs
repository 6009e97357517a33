/*
 * Wraps a framework data object bound to a single entity description and exposes its fields as
 * typed properties that look each one up by name in Fields. The static GetInstance overloads
 * obtain objects through an Apartment when one is given, and through BaseObject otherwise, then
 * cast the result to DEPARTMENT. The KernelGetObject overrides are what make that cast hold,
 * because they construct this class rather than a plain base object. The name constants feed both
 * the properties and the StepString statics, so each field name is written only once.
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
    /// Entity bound to the "IXRARIX.DEPARTMENT" description; every constructor and factory below
    /// must pass that same name so fields resolve against it.
    /// </summary>
    [Serializable]
    public class DEPARTMENT : IESDataObject
    {
        public const string aDepartmentID = "DepartmentID";
        public const string aCode = "Code";
        public const string aName = "Name";
        public const string pLpu = "Lpu";
    
        public const string ObjectDescription = "Отделение";
        public const string _Entity = "IXRARIX.DEPARTMENT";

        /// <summary>
        /// Создает экземпляр класса DEPARTMENT.
        /// </summary>
        public DEPARTMENT()
            : base("IXRARIX.DEPARTMENT")
        { }

        /// <summary>
        /// Takes whatever description name the caller passes. KernelGetObject() relies on this to
        /// build a fresh instance under the current object's DataName.
        /// </summary>
        protected DEPARTMENT(string DataName)
            : base(DataName)
        {
        }

        protected DEPARTMENT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
            : base(od, apartment, pkValue) 
        {
        }

        /// <summary>
        /// Deserialization constructor used for [Serializable] types; all state is restored by the
        /// base class.
        /// </summary>
        protected DEPARTMENT(SerializationInfo info, StreamingContext context) 
            : base(info, context) 
        {
        }

        /// <summary>
        /// Framework hook that returns a DEPARTMENT instead of a bare base object. Without it, the
        /// casts in GetInstance would throw InvalidCastException.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new DEPARTMENT(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new DEPARTMENT(DataName);
        }

        #region Property

        /// <summary>
        /// The cast throws InvalidCastException if the description defines DepartmentID with a
        /// field type other than GuidField.
        /// </summary>
        public GEst.Common.Fields.GuidField DepartmentID { get { return (GEst.Common.Fields.GuidField)Fields[aDepartmentID]; } }
        public GEst.Common.Fields.StringField Code { get { return (GEst.Common.Fields.StringField)Fields[aCode]; } }
        public GEst.Common.Fields.StringField Name { get { return (GEst.Common.Fields.StringField)Fields[aName]; } }
        /// <summary>
        /// Unlike the field accessors above, this returns the referenced object stored in the
        /// field's Value, and a null Value yields null. The setter writes into that same field.
        /// </summary>
        public IXRARIX.Entities.LPU Lpu { get { return (IXRARIX.Entities.LPU)this.Fields[pLpu].Value; } set { this.Fields[pLpu].Value = value; } }
        #endregion

        #region GetInstance
         /// <summary>
         /// A call with no arguments binds here, with isNew set to true. A null apartment falls
         /// back to the static BaseObject lookup.
         /// </summary>
         public static DEPARTMENT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (DEPARTMENT)BaseObject.GetInstance(_Entity, isNew);
            else return (DEPARTMENT)apartment.GetInstance(_Entity, isNew);
         }

         /// <summary>
         /// A null key binds here, because null cannot convert to bool. Any bool argument binds to
         /// the overload above instead.
         /// </summary>
         public static DEPARTMENT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (DEPARTMENT)BaseObject.GetInstance(_Entity, primaryKey);
            else return (DEPARTMENT)apartment.GetInstance(_Entity, primaryKey);
         }
        #endregion
        #region Static Infrastructure Attributes
        /// <summary>
        /// These expression steps are built from the same constants as the properties, so renaming
        /// a constant changes both at once.
        /// </summary>
        public static readonly GEst.Expression.StepString siaDepartmentID = new GEst.Expression.StepString(aDepartmentID);
        public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString(aCode);
        public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString(aName);
        public static readonly GEst.Expression.StepString sipLpu = new GEst.Expression.StepString(pLpu);
        #endregion
    }
}
