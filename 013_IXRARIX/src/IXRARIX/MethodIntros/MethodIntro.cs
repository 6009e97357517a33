/*
 * Presents one record of the IXRARIX.V035_MET_INTRO data name as a code, a name and a begin/end
 * date pair, plus its identifier, each read by string field name from
 * EntityAccess.GetFields(this). New and existing records are obtained through the static
 * GetMethodIntro and FindMethodIntro, which choose their helper by whether a Session is supplied.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
namespace Ixrarix.MethodIntros
{
    /// <summary>
    /// Entity over the IXRARIX.V035_MET_INTRO data name; all properties are read-only views of
    /// named fields.
    /// </summary>
    [Serializable]
    public class MethodIntro : PersistentObjectBase
    {
        public MethodIntro() : base("IXRARIX.V035_MET_INTRO") {}
        /// <summary>
        /// Lets a subclass or CreateCopy supply a data name other than the fixed one used by the
        /// public constructor.
        /// </summary>
        protected MethodIntro(string DataName) : base(DataName) {}
        protected MethodIntro(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue) {}

        #region Serialization Support
    
            protected MethodIntro(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
        /// <summary>
        /// Called by the base class with a definition, session and key, which go straight to the
        /// matching protected constructor.
        /// </summary>
        protected override EntityInstance CreateFromSession(ObjectDefinition f, Session s, object ap) {
            return new MethodIntro(f, s, ap);
        }
        protected override EntityInstance CreateCopy() {
            return new MethodIntro(EntityHelper.GetDataName(this));
        }
        #endregion

        
        #region Properties
        public IdValue MethodIntroId {
            get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "V035MetIntroID");}
        }        
        public TextValue MethodCode {
            // The stored names MethCode and MethNam differ from the property names; each string
            // must match its FieldName declaration below.
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MethCode");}
        }        
        public TextValue MethodName {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MethNam");}
        }        
        public DateValue DateBegin {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEBEG");}
        }        
        public DateValue DateEnd {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEEND");}
        }        
        #endregion
        #region Factory Methods
        /// <summary>
        /// f is forwarded unchanged to EntityFactory when s is null, or to EntityLoader together
        /// with s otherwise.
        /// </summary>
        public static MethodIntro GetMethodIntro(bool f= true, Session s=null) {
            if(s == null)
                    return (MethodIntro) EntityFactory.NewDataObject("IXRARIX.V035_MET_INTRO", f);
            return (MethodIntro) EntityLoader.NewDataObject(s, "IXRARIX.V035_MET_INTRO", f);
            }
    
            public static MethodIntro FindMethodIntro(object f, Session s=null) {
            if(s == null)
                    return (MethodIntro) EntityCreator.GetDataObject("IXRARIX.V035_MET_INTRO", f);
            return (MethodIntro) EntityFinder.GetDataObject(s, "IXRARIX.V035_MET_INTRO", f);
            }
    
        #endregion
    
        #region Field Declarations
        /// <summary>
        /// Each static name repeats a getter string, so a field rename has to touch both.
        /// </summary>
        public static FieldName V035MetIntroIDField = new FieldName("V035MetIntroID");
        public static FieldName MethCodeField = new FieldName("MethCode");
        public static FieldName MethNamField = new FieldName("MethNam");
        public static FieldName DATEBEGField = new FieldName("DATEBEG");
        public static FieldName DATEENDField = new FieldName("DATEEND");
        #endregion
}
}
