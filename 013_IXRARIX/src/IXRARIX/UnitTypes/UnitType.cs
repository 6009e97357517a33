/*
 * Wraps one record of the IXRARIX.V034_UNIT_TYPE data name, exposing its identifier, code,
 * measure, short title and validity dates as read-only typed values fetched by string field name.
 * The static GetUnitType and FindUnitType create or look up a record. They route through a
 * session-free helper when the Session argument is null and through a session-bound one when it is
 * given.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
namespace Ixrarix.UnitTypes
{
    /// <summary>
    /// Entity over the IXRARIX.V034_UNIT_TYPE data name; fields are read by string name, with no
    /// validation of dates or codes.
    /// </summary>
    [Serializable]
    public class UnitType : PersistentObjectBase
    {
        public UnitType() : base("IXRARIX.V034_UNIT_TYPE") {}
        protected UnitType(string DataName) : base(DataName) {}
        /// <summary>
        /// Reached through CreateFromSession when the base class builds a record from a session.
        /// </summary>
        protected UnitType(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue) {}

        #region Serialization Support
    
            protected UnitType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
        protected override EntityInstance CreateFromSession(ObjectDefinition f, Session s, object ap) {
            return new UnitType(f, s, ap);
        }
        /// <summary>
        /// The copy keeps this instance's data name but is always a UnitType, even when called on a
        /// subclass.
        /// </summary>
        protected override EntityInstance CreateCopy() {
            return new UnitType(EntityHelper.GetDataName(this));
        }
        #endregion

        
        #region Properties
        /// <summary>
        /// Reads V034UnitTypeID, not a field named after the property; there is no setter, so the
        /// identifier cannot be changed through this class.
        /// </summary>
        public IdValue UnitTypeId {
            get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "V034UnitTypeID");}
        }        
        public TextValue UnitCode {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "UnitCode");}
        }        
        public TextValue UnitMeasure {
            // The stored name is UnitMeasur, and the getter string must match it exactly.
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "UnitMeasur");}
        }        
        public TextValue ShortTitle {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ShortTitle");}
        }        
        public DateValue DateBegin {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEBEG");}
        }        
        public DateValue DateEnd {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEEND");}
        }        
        #endregion
        #region Factory Methods
        public static UnitType GetUnitType(bool f= true, Session s=null) {
            if(s == null)
                    return (UnitType) EntityFactory.NewDataObject("IXRARIX.V034_UNIT_TYPE", f);
            return (UnitType) EntityLoader.NewDataObject(s, "IXRARIX.V034_UNIT_TYPE", f);
            }
    
            /// <summary>
            /// f is the key value; when s is null EntityCreator resolves it, otherwise EntityFinder
            /// searches within s.
            /// </summary>
            public static UnitType FindUnitType(object f, Session s=null) {
            if(s == null)
                    return (UnitType) EntityCreator.GetDataObject("IXRARIX.V034_UNIT_TYPE", f);
            return (UnitType) EntityFinder.GetDataObject(s, "IXRARIX.V034_UNIT_TYPE", f);
            }
    
        #endregion
    
        #region Field Declarations
        /// <summary>
        /// These public static names match the getter strings, so keep both in step on a rename.
        /// </summary>
        public static FieldName V034UnitTypeIDField = new FieldName("V034UnitTypeID");
        public static FieldName UnitCodeField = new FieldName("UnitCode");
        public static FieldName UnitMeasurField = new FieldName("UnitMeasur");
        public static FieldName ShortTitleField = new FieldName("ShortTitle");
        public static FieldName DATEBEGField = new FieldName("DATEBEG");
        public static FieldName DATEENDField = new FieldName("DATEEND");
        #endregion
}
}
