/*
 * Models the organization an appeal came from as a plain record: a GUID identifier, a string code
 * and a name, with no references to other entities. Typed properties look the attributes up in the
 * inherited Fields collection by the constant names and cast them, and the StepString statics
 * repeat those names for expressions. KernelGetObject lets the base class create objects of this
 * type, and GetInstance creates or loads one globally or inside a given apartment.
 */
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
	///<summary>Организация направившая обращение</summary>
	[System.Serializable()]
	public class IRP_ORIGIN_ORGANIZATION: IESDataObject

#region Атрибуты:

						{
		///<summary>Идентификатор</summary>
		public const string aIrpOriginOrganizationID = "IrpOriginOrganizationID";
		///<summary>Код организации</summary>
		public const string aCode = "Code";
		///<summary>Наименование</summary>
		public const string aName = "Name";
#endregion Атрибуты:

		#region Конструкторы:

		///<summary>Объектное описание объекта</summary>
		public const string ObjectDescription = "Организация направившая обращение";

		///<summary>Сущность</summary>
		public const string _Entity = "IES.IRP_ORIGIN_ORGANIZATION";

		///<summary>Конструктор объекта</summary>
		public IRP_ORIGIN_ORGANIZATION() :
			base("IES.IRP_ORIGIN_ORGANIZATION")

#endregion Конструкторы:

		{
		}
		
		
		#region Защищенные конструкторы:

		///<summary>Конструктор объекта</summary>
		protected IRP_ORIGIN_ORGANIZATION(string DataName) :
			base(DataName)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected IRP_ORIGIN_ORGANIZATION(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
			base(od, apartment, pkValue)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected IRP_ORIGIN_ORGANIZATION(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context) 
		{
		}

		/// <summary>
		/// Factory the inherited code uses to obtain an object of this type for a description, an
		/// apartment and a key.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new IRP_ORIGIN_ORGANIZATION(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject() 
		{
			// The new object keeps the current DataName.
			return new IRP_ORIGIN_ORGANIZATION(this.DataName);
		}
		#endregion Защищенные конструкторы:


		#region Заполнитель полей:

		///<summary>Идентификатор</summary>
		public GEst.Common.Fields.GuidField IrpOriginOrganizationID
		{
			get
			{
				// Returns the identifier field itself. A field of another kind under this name
				// makes the cast throw InvalidCastException.
				return ((GEst.Common.Fields.GuidField)(this.Fields[aIrpOriginOrganizationID]));
			}
		}
		
		///<summary>Код организации</summary>
		public GEst.Common.Fields.StringField Code
		{
			get
			{
				// Code is a StringField here, while STATEMENT_REASON keeps its Code as an
				// IntField.
				return ((GEst.Common.Fields.StringField)(this.Fields[aCode]));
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
		public static IRP_ORIGIN_ORGANIZATION GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// With no apartment the global BaseObject lookup is used. Because isNew defaults to
			// true, a call with no arguments asks for a new record.
			if (apartment == null)
			{
				return (IRP_ORIGIN_ORGANIZATION)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			return (IRP_ORIGIN_ORGANIZATION)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземлпяр сущности
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Задает область видимости экземпляра</param>
		/// <returns></returns>
		public static IRP_ORIGIN_ORGANIZATION GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Any argument typed as object, a boxed Guid included, resolves to this overload,
			// while a bare bool selects the isNew one.
			if (apartment == null)
			{
				return (IRP_ORIGIN_ORGANIZATION)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (IRP_ORIGIN_ORGANIZATION)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion Static методы объекта:


		#region Перечисляемые типы:

		///<summary>Имена атрибутов для выражений</summary>
		public static readonly GEst.Expression.StepString siaIrpOriginOrganizationID = new GEst.Expression.StepString("IrpOriginOrganizationID");
		/// <summary>
		/// These literals duplicate aCode and aName, so all of them must be renamed together.
		/// </summary>
		public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString("Code");
		public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");
		#endregion Перечисляемые типы:


	}
	
}
