/*
 * Exposes one record of the IXRARIX.V036_LIST_IMPL_MED_DEV data name as typed, read-only
 * properties, each fetched from EntityAccess.GetFields(this) by a string field name and cast to
 * its value type. GetImplantMedDeviceList creates a new record and FindImplantMedDeviceList looks
 * one up by key. Both use a session-free helper when no Session is given and a session-bound one
 * otherwise. The protected constructors let the base class rebuild instances from a session, from
 * a copy or from serialized data.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
namespace Ixrarix.MedicalDevices
{
    /// <summary>
    /// Entity over the IXRARIX.V036_LIST_IMPL_MED_DEV data name; unlike the other catalogues it has
    /// a comment and a parameter field.
    /// </summary>
    [Serializable]
    public class ImplantMedDeviceList : PersistentObjectBase
    {
        public ImplantMedDeviceList() : base("IXRARIX.V036_LIST_IMPL_MED_DEV") {}
        protected ImplantMedDeviceList(string DataName) : base(DataName) {}
        protected ImplantMedDeviceList(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue) {}

        #region Serialization Support
    
            /// <summary>
            /// The class keeps no instance fields of its own, so restoring is left entirely to the
            /// base constructor.
            /// </summary>
            protected ImplantMedDeviceList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
        protected override EntityInstance CreateFromSession(ObjectDefinition f, Session s, object ap) {
            return new ImplantMedDeviceList(f, s, ap);
        }
        /// <summary>
        /// Builds a fresh instance carrying this one's data name; field values are not passed here.
        /// </summary>
        protected override EntityInstance CreateCopy() {
            return new ImplantMedDeviceList(EntityHelper.GetDataName(this));
        }
        #endregion

        
        #region Properties
        public IdValue ImplantMedDeviceId {
            get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "V036ListImplMedDevID");}
        }        
        /// <summary>
        /// The property name differs from the stored field S_CODE, so lookups by field name must
        /// use the string, not the property name.
        /// </summary>
        public TextValue DeviceCode {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "S_CODE");}
        }        
        public TextValue Name {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NAME");}
        }        
        public TextValue Comment {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "COMMENT");}
        }        
        public DateValue DateBegin {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEBEG");}
        }        
        public DateValue DateEnd {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEEND");}
        }        
        /// <summary>
        /// Unlike the text fields this one is read as a CodeValue; a PARAMETER field of another
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        public CodeValue Parameters {
            get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PARAMETER");}
        }        
        #endregion
        #region Factory Methods
        public static ImplantMedDeviceList GetImplantMedDeviceList(bool f= true, Session s=null) {
            if(s == null)
                    return (ImplantMedDeviceList) EntityFactory.NewDataObject("IXRARIX.V036_LIST_IMPL_MED_DEV", f);
            return (ImplantMedDeviceList) EntityLoader.NewDataObject(s, "IXRARIX.V036_LIST_IMPL_MED_DEV", f);
            }
    
            /// <summary>
            /// f is the key value; with s null the lookup goes through EntityCreator, otherwise
            /// through EntityFinder with that session.
            /// </summary>
            public static ImplantMedDeviceList FindImplantMedDeviceList(object f, Session s=null) {
            if(s == null)
                    return (ImplantMedDeviceList) EntityCreator.GetDataObject("IXRARIX.V036_LIST_IMPL_MED_DEV", f);
            return (ImplantMedDeviceList) EntityFinder.GetDataObject(s, "IXRARIX.V036_LIST_IMPL_MED_DEV", f);
            }
    
        #endregion
    
        #region Field Declarations
        public static FieldName V036ListImplMedDevIDField = new FieldName("V036ListImplMedDevID");
        public static FieldName S_CODEField = new FieldName("S_CODE");
        public static FieldName NAMEField = new FieldName("NAME");
        public static FieldName COMMENTField = new FieldName("COMMENT");
        public static FieldName DATEBEGField = new FieldName("DATEBEG");
        public static FieldName DATEENDField = new FieldName("DATEEND");
        public static FieldName PARAMETERField = new FieldName("PARAMETER");
        #endregion
}
}
