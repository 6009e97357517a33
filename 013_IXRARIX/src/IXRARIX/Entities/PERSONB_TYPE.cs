/*
 * Typed wrapper over the entity "IES.PERSONB_TYPE", with the same shape as ISSUE_TYPE: a Guid key
 * plus Code and Name string fields fetched from Fields by constant key. Instances come from
 * BaseObject or a given Apartment through GetInstance, and the KernelGetObject overrides keep
 * copies typed as PERSONB_TYPE.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Description;

namespace IXRARIX.Entities
{	
	[Serializable]
	public class PERSONB_TYPE : IESDataObject
	{	
		public const string aPersonbTypeID = "PersonbTypeID";
		public const string aCode = "Code";
		public const string aName = "Name";
		public const string ObjectDescription = "Тип информации о застрахованном";
		public const string _Entity = "IES.PERSONB_TYPE";
		/// <summary>
		/// The base name literal duplicates _Entity. Keep the two identical so that direct
		/// construction and GetInstance work on the same entity.
		/// </summary>
		public PERSONB_TYPE() : base("IES.PERSONB_TYPE") { }
		protected PERSONB_TYPE(string DataName) : base(DataName) { }
		protected PERSONB_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected PERSONB_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) {}

		#region Наборы
		#endregion
		#region Обратные ссылки
		#endregion
		#region Методы

		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PERSONB_TYPE(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new PERSONB_TYPE(this.DataName);
		}

#endregion
#region Сгенерированные методы доступа к полям и связям объекта
	#region Поля

		/// <summary>
		/// Each accessor casts the looked-up field, so a field stored under one of these keys with
		/// another kind throws InvalidCastException when read.
		/// </summary>
		public GuidField PersonbTypeID { get { return (GuidField)(this.Fields[aPersonbTypeID]); } }
		public StringField Code { get { return (StringField)(this.Fields[aCode]); } }
		public StringField Name { get { return (StringField)(this.Fields[aName]); } }
		public static PERSONB_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (PERSONB_TYPE)BaseObject.GetInstance(_Entity, isNew);
			else
				return (PERSONB_TYPE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Fetched from BaseObject when apartment is null, otherwise from the supplied Apartment.
		/// The returned object is cast to PERSONB_TYPE before it is handed back.
		/// </summary>
		public static PERSONB_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (PERSONB_TYPE)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (PERSONB_TYPE)apartment.GetInstance(_Entity, primaryKey);
		}

	#endregion
	#endregion	

	#region Шаги идентификации для полей и связей объекта

		public static readonly StepString siaPersonbTypeID = new StepString(aPersonbTypeID);
		public static readonly StepString siaCode = new StepString(aCode);
		public static readonly StepString siaName = new StepString(aName);
	#endregion
	}
}
