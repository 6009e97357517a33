/*
 * Models an appeal status as a small record: an integer identifier, a string code and a name, with
 * no references. Typed properties cast the fields found in the inherited Fields collection under
 * the constant names, and the StepString statics repeat those names for expressions.
 * KernelGetObject lets the base class produce objects of this type, and GetInstance creates or
 * loads one either globally or through a given apartment.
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
	///<summary>Статус обращения</summary>
	[System.Serializable()]
	public class IRP_STATUS: IESDataObject

#region Атрибуты:

						{
		///<summary>Идентификатор</summary>
		public const string aIrpStatusID = "IrpStatusID";
		///<summary>Код</summary>
		public const string aCode = "Code";
		///<summary>Наименование</summary>
		public const string aName = "Name";
#endregion Атрибуты:

		#region Конструкторы:

		///<summary>Объектное описание объекта</summary>
		public const string ObjectDescription = "Статус обращения";

		///<summary>Сущность</summary>
		public const string _Entity = "IES.IRP_STATUS";

		///<summary>Конструктор объекта</summary>
		public IRP_STATUS() :
			base("IES.IRP_STATUS")

#endregion Конструкторы:

		{
		}
		
		
		#region Защищенные конструкторы:

		///<summary>Конструктор объекта</summary>
		protected IRP_STATUS(string DataName) :
			base(DataName)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected IRP_STATUS(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
			base(od, apartment, pkValue)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected IRP_STATUS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context) 
		{
		}

		/// <summary>
		/// Builds this concrete type for the base class from a description, an apartment and a key
		/// value.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new IRP_STATUS(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject() 
		{
			// The new object keeps the current DataName.
			return new IRP_STATUS(this.DataName);
		}
		#endregion Защищенные конструкторы:


		#region Заполнитель полей:

		///<summary>Идентификатор</summary>
		public GEst.Common.Fields.IntField IrpStatusID
		{
			get
			{
				// The identifier is an IntField here, whereas IRP_ATTACHMENT_DOC and
				// IRP_ORIGIN_ORGANIZATION use GuidField identifiers. The cast throws
				// InvalidCastException if the description differs.
				return ((GEst.Common.Fields.IntField)(this.Fields[aIrpStatusID]));
			}
		}
		
		///<summary>Код</summary>
		public GEst.Common.Fields.StringField Code
		{
			get
			{
				// Code is held as a string, not a number.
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
		public static IRP_STATUS GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment means the global BaseObject lookup is used. GetInstance(true) or
			// GetInstance() lands here.
			if (apartment == null)
			{
				return (IRP_STATUS)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			return (IRP_STATUS)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземлпяр сущности
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Задает область видимости экземпляра</param>
		/// <returns></returns>
		public static IRP_STATUS GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// An int passed as the key cannot convert to bool, so GetInstance(3) resolves to this
			// key overload.
			if (apartment == null)
			{
				return (IRP_STATUS)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (IRP_STATUS)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion Static методы объекта:


		#region Перечисляемые типы:

		///<summary>Имена атрибутов для выражений</summary>
		public static readonly GEst.Expression.StepString siaIrpStatusID = new GEst.Expression.StepString("IrpStatusID");
		/// <summary>
		/// These repeat the attribute literals, so they must follow any rename of aCode or aName.
		/// </summary>
		public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString("Code");
		public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");
		#endregion Перечисляемые типы:


	}
	
}
