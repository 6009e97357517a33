/*
 * Maps one record of the IES.N009_MRT_DS data set to a typed object. Its getters fetch a named
 * field from the record's field collection on every call and cast it to an id, code, text or date
 * value. Unlike the Mark-based records, it links to an Mrf through the N007Mrf reference field,
 * read by MrfRef and written by SetMrfRef. Static factories create or load records through a
 * passed Session, or through session-free helpers when it is null.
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
using MrfModel;

namespace MrtDataSetModel
{
        [Serializable]
        public class MrtDataSet : PersistentObjectBase
{

        public MrtDataSet() : base("IES.N009_MRT_DS")
        {
        }

        protected MrtDataSet(string DataName) : base(DataName)
        { }

        protected MrtDataSet(ObjectDefinition od, Session apartment, object pkValue) 
			: base(od, apartment, pkValue)
        {
        }

		protected MrtDataSet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{	    
		}

		protected override EntityInstance CreateInstance(ObjectDefinition om, Session ap, object pkValue)
		{
			return new MrtDataSet(om, ap, pkValue);
		}

		protected override EntityInstance CloneInstance()
		{
			// Takes the data name from this instance, so the clone keeps the data set of whatever
			// subclass it was copied from.
			return new MrtDataSet(EntityHelper.GetDataName(this));
		}




        public IdValue MrtDsId() 
        {
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "N009MrtDsID");
        }
        public CodeValue IdMD() 
        {
                return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_M_D");
        }
        public TextValue DsMrf() 
        {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DS_Mrf");
        }
        public DateValue DateBegin() 
        {
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEBEG");
        }
        public DateValue DateEnd() 
        {
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATEEND");
        }
        public Mrf MrfRef() 
        {
               // A null entity from ToEntity passes the cast as null; an entity that is not an Mrf
               // makes the cast throw InvalidCastException.
               return (Mrf)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "N007Mrf"));
        }
        public void SetMrfRef(Mrf value) 
        {
               ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "N007Mrf"), value);
        }


        public static MrtDataSet GetInstance(bool f = true, Session s = null)
        {
			return (s == null)? (MrtDataSet)EntityFactory.Create("IES.N009_MRT_DS", f) : (MrtDataSet)EntityLoader.Create(s, "IES.N009_MRT_DS", f);
        }

        public static MrtDataSet GetByKey(object f, Session s = null)
        {
			// With s null the lookup by key f goes to EntityCreator.GetByKey; otherwise
			// EntityFinder.GetByKey searches within s.
			return (s == null)? (MrtDataSet)EntityCreator.GetByKey("IES.N009_MRT_DS", f) : (MrtDataSet)EntityFinder.GetByKey(s, "IES.N009_MRT_DS", f);
        }


        public static FieldName MrtDsIdKey = new FieldName("N009MrtDsID");
        public static FieldName IdMDKey = new FieldName("ID_M_D");
        public static FieldName DsMrfKey = new FieldName("DS_Mrf");
        /// <summary>
        /// Here the date keys are named plainly DateBeginKey and DateEndKey, yet they name the same
        /// DATEBEG and DATEEND fields as the prefixed date keys in the Mark-based classes.
        /// </summary>
        public static FieldName DateBeginKey = new FieldName("DATEBEG");
        public static FieldName DateEndKey = new FieldName("DATEEND");
        public static FieldName MrfKey = new FieldName("N007Mrf");

    }
}
