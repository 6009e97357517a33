/*
 * Declares the act's file as a subclass of RaldaVia FILE. It adds only an OuterAct reference plus
 * the same constructor, KernelGetObject and GetInstance pattern the other entities use; any file
 * content or storage behaviour comes from the base class.
 */
using System;
using System.ComponentModel;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    [Serializable()]
    public class OUTER_ACT_FILE : RaldaVia.Entities.FILE
    {
        public OUTER_ACT_FILE()
            : base(_Entity)
        {}
        protected OUTER_ACT_FILE(string DataName)
            : base(DataName)
        { }
        protected OUTER_ACT_FILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {}
        protected OUTER_ACT_FILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {}
        #region Методы BaseObject
        /// <summary>
        /// These overrides return OUTER_ACT_FILE, so objects created through these hooks keep this
        /// subtype instead of the base FILE.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new OUTER_ACT_FILE(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new OUTER_ACT_FILE(DataName);
        }
        #endregion
        #region Атрибуты и Псевдонимы
        /// <summary>
        /// OuterAct points from the file to its act; OUTER_ACT has its own separate OuterActFile
        /// field pointing the other way.
        /// </summary>
        public OUTER_ACT OuterAct { get { return (OUTER_ACT)this.Fields[pOuterAct].Value; } set { this.Fields[pOuterAct].Value = value;} }
        public static readonly GEst.Expression.StepString sipOuterAct = new GEst.Expression.StepString(pOuterAct);
        public const string pOuterAct = "OuterAct";
        #endregion
        public const string ObjectDescription = "Файл акта";
        public const string _Entity = "IES.OUTER_ACT_FILE";
        /// <summary>
        /// Same rules as OUTER_ACT.GetInstance: the global store when apartment is null, the
        /// apartment otherwise, with the result cast to OUTER_ACT_FILE.
        /// </summary>
        public static OUTER_ACT_FILE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ACT_FILE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            else return (IXRARIX.Entities.OUTER_ACT_FILE)apartment.GetInstance(_Entity, isNew);
        }
        public static OUTER_ACT_FILE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (IXRARIX.Entities.OUTER_ACT_FILE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (IXRARIX.Entities.OUTER_ACT_FILE)apartment.GetInstance(_Entity, primaryKey);
        }
    }
}
