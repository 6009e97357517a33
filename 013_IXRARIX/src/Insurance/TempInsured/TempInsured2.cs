/*
 * Declares a record type for the "IES.TEMP_INSURED" definition that adds no fields of its own and
 * gets all its attributes from InsuredPerson. Its static loaders take one path when the Session
 * argument is null and a session-bound one otherwise, and cast each result to TempInsured2.
 */
using System;
using System.Runtime.Serialization;
using Data2;
using Domain;
using EntityModels;
using Runtime2;
using Insured;

namespace Insurance.TempInsured
{
	/// <summary>
	/// Объект для хранения информации в памяти
	///
	/// </summary>
	[Serializable]
	public  class TempInsured2 : InsuredPerson
	{
	
		/// <summary>
		/// Создает экземпляр класса
		/// </summary>
		public TempInsured2(): base("IES.TEMP_INSURED")
		{}

		protected TempInsured2(string DataName):base(DataName)
		{}

		protected TempInsured2(ObjectDefinition od, Session apartment, object pkValue):base(od, apartment, pkValue)
		{}

		protected TempInsured2(SerializationInfo info, StreamingContext context):base(info, context)
		{}

		/// <summary>
		/// This base class uses CreateInstance and CreateClone, not CreateRecord and CloneRecord,
		/// and both return TempInsured2, so built and cloned objects keep this type.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new TempInsured2(f, s, ap);
		}	
		
		protected override EntityInstance CreateClone()
		{
			return new TempInsured2(EntityHelper.GetDataName(this));
		}	

	    #region Static methods
		
		public static TempInsured2 Load(bool f = true, Session s = null)
		{
			if(s==null)
			{
				return (TempInsured2)EntityFactory.Create(_TEMP_INSURED_NAME,f);
			}
			else
			{
				return (TempInsured2)EntityLoader.Create(s,_TEMP_INSURED_NAME,f);
			}
		}
		
		/// <summary>
		/// Named LoadByKey2, it uses EntityCreator.GetByKey without a session and
		/// EntityFinder.GetByKey with one.
		/// </summary>
		public static TempInsured2 LoadByKey2(object f , Session s = null)
		{
			if(s==null)
			{
				return (TempInsured2)EntityCreator.GetByKey(_TEMP_INSURED_NAME, f);
			}
			else
			{
				return (TempInsured2)EntityFinder.GetByKey(s, _TEMP_INSURED_NAME, f);
			}
		}

		#endregion Static methods
		
		#region constants
		//ObjectDefinition name
		public const string _TEMP_INSURED_NAME = "IES.TEMP_INSURED";

		#endregion  
	}	
}
