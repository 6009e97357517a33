/*
 * Ties one USERS object to one F003_MO object, with a GUID ID, as a framework data object. Both
 * links are reference properties that read and write the named field's Value. The GetInstance
 * overloads obtain mappings through an Apartment or through BaseObject and downcast the result.
 * The KernelGetObject overrides ensure the framework builds MO_USER_MAPPING objects for that
 * downcast.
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
    public class MO_USER_MAPPING : IESDataObject
    {
        public const string aMoUserMappingID = "MoUserMappingID";
        public const string pUsers = "Users";
        public const string pMo = "Mo";
    
        public const string ObjectDescription = "Пользователь отвечающий за счета медицинской организации";
        public const string _Entity = "IXRARIX.MO_USER_MAPPING";

        /// <summary>
        /// Создает экземпляр класса MO_USER_MAPPING.
        /// </summary>
        public MO_USER_MAPPING()
            : base("IXRARIX.MO_USER_MAPPING")
        { }

        /// <summary>
        /// Forwards the caller's description name. KernelGetObject() passes the current DataName
        /// through here.
        /// </summary>
        protected MO_USER_MAPPING(string DataName)
            : base(DataName)
        {
        }

        protected MO_USER_MAPPING(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
            : base(od, apartment, pkValue) 
        {
        }

        protected MO_USER_MAPPING(SerializationInfo info, StreamingContext context) 
            : base(info, context) 
        {
        }

        /// <summary>
        /// Framework hook that makes loads by description and key produce this subclass.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new MO_USER_MAPPING(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new MO_USER_MAPPING(DataName);
        }

        #region Property

        /// <summary>
        /// The cast fails with InvalidCastException if the description does not define this field
        /// as a GuidField.
        /// </summary>
        public GEst.Common.Fields.GuidField MoUserMappingID { get { return (GEst.Common.Fields.GuidField)Fields[aMoUserMappingID]; } }
        /// <summary>
        /// The user side of the link is read from the field's Value, so an unset link reads as
        /// null.
        /// </summary>
        public IXRARIX.Entities.USERS Users { get { return (IXRARIX.Entities.USERS)this.Fields[pUsers].Value; } set { this.Fields[pUsers].Value = value; } }
        /// <summary>
        /// The organisation side of the link follows the same pattern, typed F003_MO. Each
        /// assignment replaces the single object held.
        /// </summary>
        public IXRARIX.Entities.F003_MO Mo { get { return (IXRARIX.Entities.F003_MO)this.Fields[pMo].Value; } set { this.Fields[pMo].Value = value; } }
        #endregion

        #region GetInstance
         /// <summary>
         /// With no arguments this runs with isNew set to true. A supplied Apartment takes
         /// precedence over BaseObject.
         /// </summary>
         public static MO_USER_MAPPING GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (MO_USER_MAPPING)BaseObject.GetInstance(_Entity, isNew);
            else return (MO_USER_MAPPING)apartment.GetInstance(_Entity, isNew);
         }

         /// <summary>
         /// A null or other non-bool key selects this overload.
         /// </summary>
         public static MO_USER_MAPPING GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
         {
            if (apartment == null) return (MO_USER_MAPPING)BaseObject.GetInstance(_Entity, primaryKey);
            else return (MO_USER_MAPPING)apartment.GetInstance(_Entity, primaryKey);
         }
        #endregion
        #region Static Infrastructure Attributes
        /// <summary>
        /// Step strings for the ID and both link fields, mirroring the name constants.
        /// </summary>
        public static readonly GEst.Expression.StepString siaMoUserMappingID = new GEst.Expression.StepString(aMoUserMappingID);
        public static readonly GEst.Expression.StepString sipUsers = new GEst.Expression.StepString(pUsers);
        public static readonly GEst.Expression.StepString sipMo = new GEst.Expression.StepString(pMo);
        #endregion
    }
}
