/*
 * Maps one stored record of the IES.N012_MARK_DIAG data set to a typed object. Each getter fetches
 * a named field from the record's field collection on every call and casts it to an id, code, text
 * or date value, so the class keeps no state of its own beyond what the base holds. The record
 * links to one Mark through the N010Mark reference field, read by MarkRef and written by
 * SetMarkRef. Static factories create or load records through a passed Session, or through
 * session-free helpers when none is given.
 */
using System;
using Common.Data;
using EntityModels;
using Data2;
using Domain;
using FieldNames;
using Types;
using CodeValues;
using TextValues;
using DateValues;
using Runtime2;
using MarkModel;

namespace DiagnosisModel
{
        [Serializable]
        public class MarkDiagnosis : PersistentObjectBase
{

        /// <summary>
        /// Hard-codes the same data name that GetInstance and GetByKey pass, so renaming the data
        /// set means changing all three literals together.
        /// </summary>
        public MarkDiagnosis() : base("IES.N012_MARK_DIAG")
        {
        }

        protected MarkDiagnosis(string DataName) : base(DataName)
        { }

        protected MarkDiagnosis(ObjectDefinition od, Session apartment, object pkValue) 
			: base(od, apartment, pkValue)
        {
        }

		protected MarkDiagnosis(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{	    
		}

		protected override EntityInstance CreateInstance(ObjectDefinition om, Session ap, object pkValue)
		{
			return new MarkDiagnosis(om, ap, pkValue);
		}

		protected override EntityInstance CloneInstance()
		{
			// Copies take the data name from this instance rather than the literal, so a subclass
			// built through the protected string constructor keeps its own data name in the clone.
			return new MarkDiagnosis(EntityHelper.GetDataName(this));
		}




        public IdValue MarkDiagId() 
        {
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "N012MarkDiagID");
        }
        public CodeValue DiagLink() 
        {
                return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_I_D");
        }
        public TextValue DsIgh() 
        {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DS_Igh");
        }
        /// <summary>
        /// Дата регистрации признака связи. 
        /// </summary>
        public DateValue DateBegin() 
        {
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEBEG");
        }
        /// <summary>
        /// Дата исключения или выбывания признака связи. 
        /// </summary>
        public DateValue DateEnd() 
        {
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEEND");
        }
        public Mark MarkRef() 
        {
               // If ToEntity returns null the cast yields null, while an entity of any other type
               // makes the cast throw InvalidCastException.
               return (Mark)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "N010Mark"));
        }
        public void SetMarkRef(Mark value) 
        {
               ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "N010Mark"), value);
        }


        public static MarkDiagnosis GetInstance(bool f = true, Session s = null)
        {
			return (s == null)? (MarkDiagnosis)EntityFactory.Create("IES.N012_MARK_DIAG", f) : (MarkDiagnosis)EntityLoader.Create(s, "IES.N012_MARK_DIAG", f);
        }

        public static MarkDiagnosis GetByKey(object f, Session s = null)
        {
			return (s == null)? (MarkDiagnosis)EntityCreator.GetByKey("IES.N012_MARK_DIAG", f) : (MarkDiagnosis)EntityFinder.GetByKey(s, "IES.N012_MARK_DIAG", f);
        }


        /// <summary>
        /// These keys repeat the literals the getters use instead of being used by them, so
        /// renaming a field means editing both places.
        /// </summary>
        public static FieldName MarkDiagIdKey = new FieldName("N012MarkDiagID");
        public static FieldName DiagLinkKey = new FieldName("ID_I_D");
        public static FieldName DsIghKey = new FieldName("DS_Igh");
        public static FieldName DiagDateBeginKey = new FieldName("DATEBEG");
        public static FieldName DiagDateEndKey = new FieldName("DATEEND");
        public static FieldName DiagMarkKey = new FieldName("N010Mark");

    }
}
