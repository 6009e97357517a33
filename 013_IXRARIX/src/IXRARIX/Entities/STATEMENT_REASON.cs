/*
 * Models the statement reason classifier: an integer code, a name, a string regional code and a
 * DateSince–DateAfter date pair. STATEMENT links to these entries through its Reason reference.
 * Typed properties cast the fields found under the constant names in the inherited Fields
 * collection, and the StepString statics repeat those names for expressions. KernelGetObject lets
 * the base class build objects of this type, and GetInstance creates or loads one either globally
 * or through a given apartment.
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
	///<summary>Классификатор причин обращения (заявление)</summary>
	[System.Serializable()]
	public class STATEMENT_REASON: IESDataObject

#region Атрибуты:

								{
		///<summary>Код</summary>
		public const string aCode = "Code";
		///<summary>Наименование</summary>
		public const string aName = "Name";
		///<summary>Код в ТФОМС</summary>
		public const string aRegionalCode = "RegionalCode";
		///<summary>Дата с</summary>
		public const string aDateSince = "DateSince";
		///<summary>Дата по</summary>
		public const string aDateAfter = "DateAfter";
#endregion Атрибуты:

		#region Конструкторы:

		///<summary>Объектное описание объекта</summary>
		public const string ObjectDescription = "Классификатор причин обращения (заявление)";

		///<summary>Сущность</summary>
		public const string _Entity = "IES.STATEMENT_REASON";

		///<summary>Конструктор объекта</summary>
		public STATEMENT_REASON() :
			base("IES.STATEMENT_REASON")

#endregion Конструкторы:

		{
		}
		
		
		#region Защищенные конструкторы:

		///<summary>Конструктор объекта</summary>
		protected STATEMENT_REASON(string DataName) :
			base(DataName)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected STATEMENT_REASON(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
			base(od, apartment, pkValue)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected STATEMENT_REASON(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context) 
		{
		}

		/// <summary>
		/// Lets the base class produce this concrete type from a description, an apartment and a
		/// key value.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new STATEMENT_REASON(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject() 
		{
			// The new object keeps the current DataName.
			return new STATEMENT_REASON(this.DataName);
		}
		#endregion Защищенные конструкторы:


		#region Заполнитель полей:

		///<summary>Код</summary>
		public GEst.Common.Fields.IntField Code
		{
			get
			{
				// Code is an IntField here, unlike the string codes of IRP_STATUS and
				// IRP_ORIGIN_ORGANIZATION. The cast throws InvalidCastException if the description
				// differs.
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
		
		///<summary>Код в ТФОМС</summary>
		public GEst.Common.Fields.StringField RegionalCode
		{
			get
			{
				// The regional code is held as a string, separate from the integer Code.
				return ((GEst.Common.Fields.StringField)(this.Fields[aRegionalCode]));
			}
		}
		
		///<summary>Дата с</summary>
		public GEst.Common.Fields.DateTimeField DateSince
		{
			get
			{
				// Start of the date pair, read and set through the returned field.
				return ((GEst.Common.Fields.DateTimeField)(this.Fields[aDateSince]));
			}
		}
		
		///<summary>Дата по</summary>
		public GEst.Common.Fields.DateTimeField DateAfter
		{
			get
			{
				// End of the date pair. Nothing in this class checks that it falls after
				// DateSince, or that either date is set.
				return ((GEst.Common.Fields.DateTimeField)(this.Fields[aDateAfter]));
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
		public static STATEMENT_REASON GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment uses the global BaseObject lookup. A bool argument selects this
			// overload.
			if (apartment == null)
			{
				return (STATEMENT_REASON)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			return (STATEMENT_REASON)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземлпяр сущности
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Задает область видимости экземпляра</param>
		/// <returns></returns>
		public static STATEMENT_REASON GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Any argument typed as object, such as a boxed int, resolves here and is passed on as
			// the key.
			if (apartment == null)
			{
				return (STATEMENT_REASON)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (STATEMENT_REASON)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion Static методы объекта:


		#region Перечисляемые типы:

		///<summary>Имена атрибутов для выражений</summary>
		public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString("Code");
		/// <summary>
		/// These literals mirror the a- constants and must be renamed together with them.
		/// </summary>
		public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");
		public static readonly GEst.Expression.StepString siaRegionalCode = new GEst.Expression.StepString("RegionalCode");
		public static readonly GEst.Expression.StepString siaDateSince = new GEst.Expression.StepString("DateSince");
		public static readonly GEst.Expression.StepString siaDateAfter = new GEst.Expression.StepString("DateAfter");
		#endregion Перечисляемые типы:


	}
	
}
