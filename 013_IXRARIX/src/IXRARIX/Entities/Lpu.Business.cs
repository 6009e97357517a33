/*
 * Describes a top-level entity whose fields are read as typed StringField and ChoiceField objects,
 * a parent reference of type F003_MO, and a Departments child collection. Each property fetches
 * its field by a name constant. Reference properties go through the field's Value, while the
 * collection property casts the field object itself. Instances are obtained through the
 * GetInstance overloads, and the KernelGetObject overrides make the framework produce LPU objects
 * so those casts hold. Nested constant classes give named integers for the two choice fields.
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
    public class LPU : IESDataObject
    {
        public const string aCode = "Code";
        public const string aName = "Name";
        public const string aDirectorFirstName = "DirectorFirstName";
        public const string aDirectorLastName = "DirectorLastName";
        public const string aDirectorPatronymic = "DirectorPatronymic";
        public const string aShortName = "ShortName";
        public const string aAdress = "Adress";
        public const string chAgeInterval = "AgeInterval";
        public const string chLocation = "Location";
        public const string pParentLpu = "ParentLpu";
        /// <summary>
        /// This name points at a ChildList, not a scalar field; DEPARTMENT objects refer back
        /// through their own Lpu reference.
        /// </summary>
        public const string cDepartments = "Departments";
        public const string aDirectorShortName = "DirectorShortName";
    
        public const string ObjectDescription = "МО";
        public const string _Entity = "IXRARIX.LPU";

        /// <summary>
        /// Создает экземпляр класса LPU.
        /// </summary>
        public LPU()
            : base("IXRARIX.LPU")
        { }

        /// <summary>
        /// Forwards any description name to the base. KernelGetObject() calls it with the current
        /// DataName.
        /// </summary>
        protected LPU(string DataName)
            : base(DataName)
        {
        }

        protected LPU(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
            : base(od, apartment, pkValue) 
        {
        }

        /// <summary>
        /// Deserialization constructor; all restoring is left to the base class.
        /// </summary>
        protected LPU(SerializationInfo info, StreamingContext context) 
            : base(info, context) 
        {
        }

        /// <summary>
        /// Builds an LPU from the framework's description, apartment and key. The casts in
        /// GetInstance depend on this returning this class.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new LPU(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new LPU(DataName);
        }

        #region Property

        public GEst.Common.Fields.StringField Code { get { return (GEst.Common.Fields.StringField)Fields[aCode]; } }
        public GEst.Common.Fields.StringField Name { get { return (GEst.Common.Fields.StringField)Fields[aName]; } }
        public GEst.Common.Fields.StringField DirectorFirstName { get { return (GEst.Common.Fields.StringField)Fields[aDirectorFirstName]; } }
        public GEst.Common.Fields.StringField DirectorLastName { get { return (GEst.Common.Fields.StringField)Fields[aDirectorLastName]; } }
        public GEst.Common.Fields.StringField DirectorPatronymic { get { return (GEst.Common.Fields.StringField)Fields[aDirectorPatronymic]; } }
        public GEst.Common.Fields.StringField ShortName { get { return (GEst.Common.Fields.StringField)Fields[aShortName]; } }
        public GEst.Common.Fields.StringField Adress { get { return (GEst.Common.Fields.StringField)Fields[aAdress]; } }
        /// <summary>
        /// AgeInterval and Location are ChoiceField objects. The integer constants in _AgeInterval
        /// and _Location give names to their values.
        /// </summary>
        public GEst.Common.Fields.ChoiceField AgeInterval { get { return (GEst.Common.Fields.ChoiceField)Fields[chAgeInterval]; } }
        public GEst.Common.Fields.ChoiceField Location { get { return (GEst.Common.Fields.ChoiceField)Fields[chLocation]; } }
        /// <summary>
        /// Unlike the Lpu reference on other entities, the parent here is typed F003_MO, so
        /// assigning an LPU would fail when it is read back through this cast.
        /// </summary>
        public IXRARIX.Entities.F003_MO ParentLpu { get { return (IXRARIX.Entities.F003_MO)this.Fields[pParentLpu].Value; } set { this.Fields[pParentLpu].Value = value; } }
        /// <summary>
        /// This casts the field itself rather than its Value, so callers get the ChildList object
        /// and work on its members directly.
        /// </summary>
        public GEst.Common.Collections.ChildList Departments { get { return (GEst.Common.Collections.ChildList)this.Fields[cDepartments]; } }
        #endregion

        #region GetInstance
         /// <summary>
         /// No arguments means isNew is true. A null apartment routes the request to
         /// BaseObject.GetInstance.
         /// </summary>
         public static LPU GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (LPU)BaseObject.GetInstance(_Entity, isNew);
            else return (LPU)apartment.GetInstance(_Entity, isNew);
         }

         /// <summary>
         /// Chosen for any non-bool key, including null, since only object accepts those. An
         /// Apartment, when given, handles the lookup instead of BaseObject.
         /// </summary>
         public static LPU GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (LPU)BaseObject.GetInstance(_Entity, primaryKey);
            else return (LPU)apartment.GetInstance(_Entity, primaryKey);
         }
        #endregion
        #region Static Infrastructure Attributes
        /// <summary>
        /// Expression steps built from the same constants as the properties, so a renamed field
        /// name carries over to both.
        /// </summary>
        public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString(aCode);
        public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString(aName);
        public static readonly GEst.Expression.StepString siaDirectorFirstName = new GEst.Expression.StepString(aDirectorFirstName);
        public static readonly GEst.Expression.StepString siaDirectorLastName = new GEst.Expression.StepString(aDirectorLastName);
        public static readonly GEst.Expression.StepString siaDirectorPatronymic = new GEst.Expression.StepString(aDirectorPatronymic);
        public static readonly GEst.Expression.StepString siaShortName = new GEst.Expression.StepString(aShortName);
        public static readonly GEst.Expression.StepString siaAdress = new GEst.Expression.StepString(aAdress);
        public static readonly GEst.Expression.StepString sichAgeInterval = new GEst.Expression.StepString(chAgeInterval);
        public static readonly GEst.Expression.StepString sichLocation = new GEst.Expression.StepString(chLocation);
        public static readonly GEst.Expression.StepString sipParentLpu = new GEst.Expression.StepString(pParentLpu);
        public static readonly GEst.Expression.StepString sicDepartments = new GEst.Expression.StepString(cDepartments);
        public static readonly GEst.Expression.StepString siaDirectorShortName = new GEst.Expression.StepString(aDirectorShortName);

        /// <summary>
        /// The integers 0, 1 and 2 are nested under the AgeInterval name, so callers write
        /// LPU._AgeInterval._2 rather than a bare literal.
        /// </summary>
        public static class _AgeInterval {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }

        /// <summary>
        /// Same pattern for Location, with the two values 0 and 1.
        /// </summary>
        public static class _Location {
            public const int _0 = 0;
            public const int _1 = 1;
        }
        #endregion
    }
}
