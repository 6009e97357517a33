/*
 * Maps one record of the IES.N011_MARK_VALUE data set to a typed object whose getters fetch a
 * named field from the record's field collection on every call and cast it to an id, code, text or
 * date value. Each record links to one Mark through the N010Mark reference field, the same field
 * name MarkDiagnosis uses, so both resolve their link to Mark objects. Records are created or
 * looked up through static factories that take a Session when one is passed and session-free
 * helpers otherwise.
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

namespace MarkValueModel
{
        /// <summary>
        /// Значения признаков МРТ.
/// </summary>
        [Serializable]
        public class MarkValue : PersistentObjectBase
{

        public MarkValue() : base("IES.N011_MARK_VALUE")
        {
        }

        protected MarkValue(string DataName) : base(DataName)
        { }

        protected MarkValue(ObjectDefinition od, Session apartment, object pkValue) 
			: base(od, apartment, pkValue)
        {
        }

		protected MarkValue(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{	    
		}

		protected override EntityInstance CreateInstance(ObjectDefinition om, Session ap, object pkValue)
		{
			return new MarkValue(om, ap, pkValue);
		}

		protected override EntityInstance CloneInstance()
		{
			// The data name comes from the instance being cloned, so a subclass made through the
			// protected string constructor is not reset to IES.N011_MARK_VALUE.
			return new MarkValue(EntityHelper.GetDataName(this));
		}




        public IdValue MarkValueId() 
        {
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "N011MarkValueID");
        }
        public CodeValue IdRi() 
        {
                return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_R_I");
        }
        public TextValue KodRi() 
        {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "KOD_R_I");
        }
        public TextValue RiName() 
        {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "R_I_NAME");
        }
        /// <summary>
        /// Дата регистрации значения признака МРТ. 
        /// </summary>
        public DateValue DateBegin() 
        {
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEBEG");
        }
        /// <summary>
        /// Дата исключения значения признака МРТ. 
        /// </summary>
        public DateValue DateEnd() 
        {
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEEND");
        }
        public Mark MarkRef() 
        {
               // The field is converted to an entity before the cast; a null result stays null,
               // while an entity of another type throws InvalidCastException.
               return (Mark)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "N010Mark"));
        }
        public void SetMarkRef(Mark value) 
        {
               // The setter writes into the same field object the getter reads, so both must keep
               // the N010Mark name or a written link would not be read back.
               ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "N010Mark"), value);
        }


        public static MarkValue GetInstance(bool f = true, Session s = null)
        {
			return (s == null)? (MarkValue)EntityFactory.Create("IES.N011_MARK_VALUE", f) : (MarkValue)EntityLoader.Create(s, "IES.N011_MARK_VALUE", f);
        }

        public static MarkValue GetByKey(object f, Session s = null)
        {
			// Looks a record up by primary key f: with no session it goes to
			// EntityCreator.GetByKey, otherwise to EntityFinder.GetByKey scoped to s.
			return (s == null)? (MarkValue)EntityCreator.GetByKey("IES.N011_MARK_VALUE", f) : (MarkValue)EntityFinder.GetByKey(s, "IES.N011_MARK_VALUE", f);
        }


        public static FieldName MarkValueIdKey = new FieldName("N011MarkValueID");
        public static FieldName IdRiKey = new FieldName("ID_R_I");
        public static FieldName KodRiKey = new FieldName("KOD_R_I");
        public static FieldName RiNameKey = new FieldName("R_I_NAME");
        public static FieldName ValueDateBeginKey = new FieldName("DATEBEG");
        public static FieldName ValueDateEndKey = new FieldName("DATEEND");
        /// <summary>
        /// MarkKey names the same field as MarkDiagnosis.DiagMarkKey, so a query on either key
        /// targets the link to Mark.
        /// </summary>
        public static FieldName MarkKey = new FieldName("N010Mark");

    }
}
