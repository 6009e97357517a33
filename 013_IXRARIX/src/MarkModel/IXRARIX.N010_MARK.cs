/*
 * Maps one record of the IES.N010_MARK data set to a typed object whose getters look up a named
 * field on every call and cast it to an id, code, text or date value. The class holds no reference
 * fields, but MarkDiagnosis and MarkValue each point to it through their N010Mark field. Creation
 * and lookup go through static factories that use a passed Session when there is one and
 * session-free helpers when it is null.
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

namespace MarkModel
{
        /// <summary>
        /// Признаки МРТ.
/// </summary>
        [Serializable]
        public class Mark : PersistentObjectBase
{

        public Mark() : base("IES.N010_MARK")
        {
        }

        protected Mark(string DataName) : base(DataName)
        { }

        protected Mark(ObjectDefinition od, Session apartment, object pkValue) 
			: base(od, apartment, pkValue)
        {
        }

		protected Mark(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{	    
		}

		protected override EntityInstance CreateInstance(ObjectDefinition om, Session ap, object pkValue)
		{
			return new Mark(om, ap, pkValue);
		}

		protected override EntityInstance CloneInstance()
		{
			// Reuses the source instance's data name, so a subclass's clone stays bound to that
			// subclass's data set rather than IES.N010_MARK.
			return new Mark(EntityHelper.GetDataName(this));
		}




        public IdValue MarkId() 
        {
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "N010MarkID");
        }
        public CodeValue IdIgh() 
        {
                return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_Igh");
        }
        public TextValue KodIgh() 
        {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "KOD_Igh");
        }
        public TextValue IghName() 
        {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Igh_NAME");
        }
        /// <summary>
        /// Дата регистрации признака МРТ. 
        /// </summary>
        public DateValue DateBegin() 
        {
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEBEG");
        }
        /// <summary>
        /// Дата исключения признака МРТ. 
        /// </summary>
        public DateValue DateEnd() 
        {
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEEND");
        }


        public static Mark GetInstance(bool f = true, Session s = null)
        {
			// With s null the record comes from EntityFactory.Create without a session; otherwise
			// EntityLoader.Create ties it to s, and f is forwarded unchanged in both branches.
			return (s == null)? (Mark)EntityFactory.Create("IES.N010_MARK", f) : (Mark)EntityLoader.Create(s, "IES.N010_MARK", f);
        }

        public static Mark GetByKey(object f, Session s = null)
        {
			return (s == null)? (Mark)EntityCreator.GetByKey("IES.N010_MARK", f) : (Mark)EntityFinder.GetByKey(s, "IES.N010_MARK", f);
        }


        public static FieldName MarkIdKey = new FieldName("N010MarkID");
        public static FieldName IdIghKey = new FieldName("ID_Igh");
        public static FieldName KodIghKey = new FieldName("KOD_Igh");
        public static FieldName IghNameKey = new FieldName("Igh_NAME");
        /// <summary>
        /// These keys name the same DATEBEG and DATEEND fields as the date keys of the other record
        /// classes, only under different member names.
        /// </summary>
        public static FieldName MarkDateBeginKey = new FieldName("DATEBEG");
        public static FieldName MarkDateEndKey = new FieldName("DATEEND");

    }
}
