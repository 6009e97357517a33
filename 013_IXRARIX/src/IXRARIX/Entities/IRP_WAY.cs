using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;



using RaldaVia.Entities;


namespace IXRARIX.Entities
{
	///<summary>Классификатор способов обращения</summary>
	[System.Serializable()]
	public class IRP_WAY: IESDataObject

#region Атрибуты:

					{
		///<summary>Код</summary>
		public const string aCode = "Code";
		///<summary>Наименование</summary>
		public const string aName = "Name";
#endregion Атрибуты:

		#region Конструкторы:

		///<summary>Объектное описание объекта</summary>
		public const string ObjectDescription = "Классификатор способов обращения";

		///<summary>Сущность</summary>
		public const string _Entity = "IES.IRP_WAY";
		///<summary>The classifier is keyed by its Code (HANDLING and OTHER take the way of Code 0).</summary>
		public const string _PrimaryKey = aCode;

		///<summary>Конструктор объекта</summary>
		public IRP_WAY() :
			base("IES.IRP_WAY")

#endregion Конструкторы:

		{
		}
		
		
		#region Защищенные конструкторы:

		///<summary>Конструктор объекта</summary>
		protected IRP_WAY(string DataName) :
			base(DataName)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected IRP_WAY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
			base(od, apartment, pkValue)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected IRP_WAY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context) 
		{
		}

		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Must return IRP_WAY so the casts in GetInstance succeed.
			return new IRP_WAY(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject() 
		{
			// New empty copy with the same data name.
			return new IRP_WAY(this.DataName);
		}
		#endregion Защищенные конструкторы:


		#region Заполнитель полей:

		///<summary>Код</summary>
		public GEst.Common.Fields.IntField Code
		{
			get
			{
				// Code is an integer and also the key passed by OTHER.Initialize, which loads the
				// way with key 0.
				return ((GEst.Common.Fields.IntField)(this.Fields[aCode]));
			}
		}
		
		///<summary>Наименование</summary>
		public GEst.Common.Fields.StringField Name
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(this.Fields[aName]));
			}
		}
		#endregion Заполнитель полей:


		

		#region Static методы объекта:

		/// <summary>
		/// Возвращает экземлпяр сущности
		/// </summary>
		/// <param name="isNew">Будет ли данный экземпляр новой записью?</param>
		/// <param name="apartment">Задает область видимости экземпляра</param>
		/// <returns></returns>
		public static IRP_WAY GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
			{
				// Default scope is used when no apartment is supplied.
				return (IRP_WAY)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			return (IRP_WAY)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземлпяр сущности
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Задает область видимости экземпляра</param>
		/// <returns></returns>
		public static IRP_WAY GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
			{
				// Loads an existing way by key; OTHER relies on the record with key 0 existing.
				return (IRP_WAY)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (IRP_WAY)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion Static методы объекта:


		#region Перечисляемые типы:

		///<summary>Имена атрибутов для выражений</summary>
		public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString("Code");
		/// <summary>
		/// Expression names must equal the attribute constants.
		/// </summary>
		public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");
		#endregion Перечисляемые типы:


	}
	
}
