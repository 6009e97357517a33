/*
 * Represents a doctor record as a framework data object, with typed access to its GUID ID, code,
 * name parts and begin and end dates. It also holds two references, one to an LPU and one to a
 * V004_SPECIALITY. Scalar properties cast the named field object, and reference properties cast
 * the field's Value and can assign to it. Objects are created or fetched through the GetInstance
 * overloads, which choose an Apartment or BaseObject as the source. The KernelGetObject overrides
 * guarantee that the framework hands back LPU_DOCTOR instances.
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

    [Serializable]
    public class LPU_DOCTOR : IESDataObject
    {
        public const string aLpuDoctorID = "LpuDoctorID";
        public const string aCode = "Code";
        public const string aFirstName = "FirstName";
        public const string aLastName = "LastName";
        public const string aPatronymic = "Patronymic";
        public const string aDateBegin = "DateBegin";
        public const string aDateEnd = "DateEnd";
        public const string pLpu = "Lpu";
        public const string pV004Speciality = "V004Speciality";
    
        public const string ObjectDescription = "Врач МО";
        public const string _Entity = "IXRARIX.LPU_DOCTOR";

        /// <summary>
        /// Создает экземпляр класса LPU_DOCTOR.
        /// </summary>
        public LPU_DOCTOR()
            : base("IXRARIX.LPU_DOCTOR")
        { }

        /// <summary>
        /// Accepts an arbitrary description name. KernelGetObject() uses it to rebuild an object
        /// under the current DataName.
        /// </summary>
        protected LPU_DOCTOR(string DataName)
            : base(DataName)
        {
        }

        protected LPU_DOCTOR(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
            : base(od, apartment, pkValue) 
        {
        }

        /// <summary>
        /// Deserialization constructor required for [Serializable]; the base class restores every
        /// field.
        /// </summary>
        protected LPU_DOCTOR(SerializationInfo info, StreamingContext context) 
            : base(info, context) 
        {
        }

        /// <summary>
        /// Returns this subclass for framework-driven loads, so a cast to LPU_DOCTOR never meets a
        /// bare base object created through this path.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new LPU_DOCTOR(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates an empty sibling under the same description name as this instance.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new LPU_DOCTOR(DataName);
        }

        #region Property

        public GEst.Common.Fields.GuidField LpuDoctorID { get { return (GEst.Common.Fields.GuidField)Fields[aLpuDoctorID]; } }
        public GEst.Common.Fields.StringField Code { get { return (GEst.Common.Fields.StringField)Fields[aCode]; } }
        public GEst.Common.Fields.StringField FirstName { get { return (GEst.Common.Fields.StringField)Fields[aFirstName]; } }
        public GEst.Common.Fields.StringField LastName { get { return (GEst.Common.Fields.StringField)Fields[aLastName]; } }
        public GEst.Common.Fields.StringField Patronymic { get { return (GEst.Common.Fields.StringField)Fields[aPatronymic]; } }
        /// <summary>
        /// DateBegin and DateEnd are separate fields, and this class does not check that they are
        /// in order.
        /// </summary>
        public GEst.Common.Fields.DateTimeField DateBegin { get { return (GEst.Common.Fields.DateTimeField)Fields[aDateBegin]; } }
        public GEst.Common.Fields.DateTimeField DateEnd { get { return (GEst.Common.Fields.DateTimeField)Fields[aDateEnd]; } }
        /// <summary>
        /// A null Value reads as null. A Value of another entity type throws InvalidCastException
        /// here.
        /// </summary>
        public IXRARIX.Entities.LPU Lpu { get { return (IXRARIX.Entities.LPU)this.Fields[pLpu].Value; } set { this.Fields[pLpu].Value = value; } }
        /// <summary>
        /// Same Value-based pattern as Lpu, typed to V004_SPECIALITY; the setter stores the object
        /// directly in the field.
        /// </summary>
        public IXRARIX.Entities.V004_SPECIALITY V004Speciality { get { return (IXRARIX.Entities.V004_SPECIALITY)this.Fields[pV004Speciality].Value; } set { this.Fields[pV004Speciality].Value = value; } }
        #endregion

        #region GetInstance
         /// <summary>
         /// With no arguments, isNew defaults to true. Any literal true or false lands here, never
         /// in the key overload.
         /// </summary>
         public static LPU_DOCTOR GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (LPU_DOCTOR)BaseObject.GetInstance(_Entity, isNew);
            else return (LPU_DOCTOR)apartment.GetInstance(_Entity, isNew);
         }

         /// <summary>
         /// Object-typed key lookup. A null apartment sends the request to BaseObject.GetInstance,
         /// otherwise the Apartment resolves it.
         /// </summary>
         public static LPU_DOCTOR GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (LPU_DOCTOR)BaseObject.GetInstance(_Entity, primaryKey);
            else return (LPU_DOCTOR)apartment.GetInstance(_Entity, primaryKey);
         }
        #endregion
        #region Static Infrastructure Attributes
        /// <summary>
        /// One StepString per name constant above, built once when the class is initialised.
        /// </summary>
        public static readonly GEst.Expression.StepString siaLpuDoctorID = new GEst.Expression.StepString(aLpuDoctorID);
        public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString(aCode);
        public static readonly GEst.Expression.StepString siaFirstName = new GEst.Expression.StepString(aFirstName);
        public static readonly GEst.Expression.StepString siaLastName = new GEst.Expression.StepString(aLastName);
        public static readonly GEst.Expression.StepString siaPatronymic = new GEst.Expression.StepString(aPatronymic);
        public static readonly GEst.Expression.StepString siaDateBegin = new GEst.Expression.StepString(aDateBegin);
        public static readonly GEst.Expression.StepString siaDateEnd = new GEst.Expression.StepString(aDateEnd);
        public static readonly GEst.Expression.StepString sipLpu = new GEst.Expression.StepString(pLpu);
        public static readonly GEst.Expression.StepString sipV004Speciality = new GEst.Expression.StepString(pV004Speciality);
        #endregion
    }
}
