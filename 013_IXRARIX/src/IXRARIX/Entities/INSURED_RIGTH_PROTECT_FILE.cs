/*
 * Models a file record that groups citizen complaint and appeal entries, built on the inherited
 * FILE entity. String constants name its attributes, its two references and one child collection.
 * Typed properties look those names up in the inherited Fields collection and cast the result, and
 * the StepString statics repeat the same names for building expressions. The KernelGetObject
 * overrides let the base class create objects of this concrete type, and the static GetInstance
 * overloads create or load one, either globally or inside a given apartment.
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
	///<summary>Файл жалоб и обращений граждан</summary>
	[System.Serializable()]
	public class INSURED_RIGTH_PROTECT_FILE: RaldaVia.Entities.FILE

#region Атрибуты:

										{
		///<summary>ГОД вставки по возрастанию</summary>
		public const string aYEAR = "YEAR";
		///<summary>Минимальная дата регистрации</summary>
		public const string aDATA = "DATA";
		///<summary>День вставки по возрастанию</summary>
		public const string aDAY = "DAY";
		///<summary>Дата приема обращения</summary>
		public const string aReceivedDate = "ReceivedDate";
		///<summary>Время поступления обращения</summary>
		public const string aReceivedTime = "ReceivedTime";
		///<summary>Месяц</summary>
		public const string chMONTH = "MONTH";
#endregion Атрибуты:

		
		#region Ссылки на объект:

		///<summary>Страховая медицинская организация</summary>
		public const string pF002Smo = "F002Smo";

		///<summary>Предложение</summary>
		public const string pInsuredRigthProtect = "InsuredRigthProtect";
		#endregion Ссылки на объект:


		#region Дочерние объекты:

		///<summary>Предложения</summary>
		public const string cInsuredRigthProtects = "InsuredRigthProtects";
		#endregion Дочерние объекты:


		#region Конструкторы:

		///<summary>Объектное описание объекта</summary>
		public const string ObjectDescription = "Файл жалоб и обращений граждан";

		///<summary>Сущность</summary>
		public const string _Entity = "IES.INSURED_RIGTH_PROTECT_FILE";

		///<summary>Конструктор объекта</summary>
		public INSURED_RIGTH_PROTECT_FILE() :
			base("IES.INSURED_RIGTH_PROTECT_FILE")

#endregion Конструкторы:

		{
		}
		
		
		#region Защищенные конструкторы:

		///<summary>Конструктор объекта</summary>
		protected INSURED_RIGTH_PROTECT_FILE(string DataName) :
			base(DataName)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected INSURED_RIGTH_PROTECT_FILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
			base(od, apartment, pkValue)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected INSURED_RIGTH_PROTECT_FILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context) 
		{
		}

		/// <summary>
		/// Factory used by the inherited object machinery to build this concrete type from a
		/// description, an apartment and a key value, so objects created through the base class
		/// come back as INSURED_RIGTH_PROTECT_FILE.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new INSURED_RIGTH_PROTECT_FILE(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject() 
		{
			// Passes this.DataName to the new object, so it keeps the data name of the object it
			// was requested from, including a subclass's name given through the protected
			// constructor.
			return new INSURED_RIGTH_PROTECT_FILE(this.DataName);
		}
		#endregion Защищенные конструкторы:


		#region Заполнитель полей:

		///<summary>ГОД вставки по возрастанию</summary>
		public GEst.Common.Fields.IntField YEAR
		{
			get
			{
				// Casts the field object itself, not its value. The explicit cast throws
				// InvalidCastException if the description declares YEAR as another field kind.
				return ((GEst.Common.Fields.IntField)(this.Fields[aYEAR]));
			}
		}
		
		///<summary>Минимальная дата регистрации</summary>
		public GEst.Common.Fields.DateTimeField DATA
		{
			get
			{
				// There is no setter here, so callers read and change the date through the
				// returned field.
				return ((GEst.Common.Fields.DateTimeField)(this.Fields[aDATA]));
			}
		}
		
		///<summary>День вставки по возрастанию</summary>
		public GEst.Common.Fields.IntField DAY
		{
			get
			{
				return ((GEst.Common.Fields.IntField)(this.Fields[aDAY]));
			}
		}
		
		///<summary>Дата приема обращения</summary>
		public GEst.Common.Fields.DateTimeField ReceivedDate
		{
			get
			{
				return ((GEst.Common.Fields.DateTimeField)(this.Fields[aReceivedDate]));
			}
		}
		
		///<summary>Время поступления обращения</summary>
		public GEst.Common.Fields.DateTimeField ReceivedTime
		{
			get
			{
				return ((GEst.Common.Fields.DateTimeField)(this.Fields[aReceivedTime]));
			}
		}
		
		///<summary>Месяц</summary>
		public GEst.Common.Fields.ChoiceField MONTH
		{
			get
			{
				// MONTH is a ChoiceField, and the integer constants in _MONTH are declared
				// alongside it.
				return ((GEst.Common.Fields.ChoiceField)(this.Fields[chMONTH]));
			}
		}
		#endregion Заполнитель полей:


		#region Свойства:

		///<summary>Страховая медицинская организация</summary>
		public F002_SMO F002Smo
		{
			get
			{
				// Unlike the field accessors, reference properties unwrap Fields[...].Value and
				// cast it. An empty reference casts to null, and an object of another type throws
				// InvalidCastException.
				return (F002_SMO)(this.Fields[pF002Smo].Value); 
			}
			set
			{
				// Stores the given organization, or null, directly as the reference value.
				this.Fields[pF002Smo].Value = value;
			}
		}

		///<summary>Предложение</summary>
		public INSURED_RIGTH_PROTECT InsuredRigthProtect
		{
			get
			{
				return (INSURED_RIGTH_PROTECT)(this.Fields[pInsuredRigthProtect].Value); 
			}
			set
			{
				this.Fields[pInsuredRigthProtect].Value = value;
			}
		}
		#endregion Свойства:


		#region Дочерние объекты:

		///<summary>Предложения</summary>
		public GEst.Common.Collections.ChildList InsuredRigthProtects
		{
			get
			{
				// Returns the field itself cast to ChildList, so callers add and remove child
				// entries through that collection rather than assigning a new one.
				return ((GEst.Common.Collections.ChildList)(this.Fields[cInsuredRigthProtects]));
			}
		}
		#endregion Дочерние объекты:


		#region Static методы объекта:

		/// <summary>
		/// Возвращает экземлпяр сущности
		/// </summary>
		/// <param name="isNew">Будет ли данный экземпляр новой записью?</param>
		/// <param name="apartment">Задает область видимости экземпляра</param>
		/// <returns></returns>
		public static INSURED_RIGTH_PROTECT_FILE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment routes the call through the static BaseObject.GetInstance by entity
			// name; otherwise the apartment resolves it. Because isNew defaults to true,
			// GetInstance() asks for a new record. Overloads are picked by static type:
			// GetInstance(false) lands here, while GetInstance(5) or any argument typed as object
			// goes to the key overload.
			if (apartment == null)
			{
				return (INSURED_RIGTH_PROTECT_FILE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			return (INSURED_RIGTH_PROTECT_FILE)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземлпяр сущности
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Задает область видимости экземпляра</param>
		/// <returns></returns>
		public static INSURED_RIGTH_PROTECT_FILE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Loads by primary key. The result is cast to this type, so a key that resolves to a
			// different entity type throws InvalidCastException.
			if (apartment == null)
			{
				return (INSURED_RIGTH_PROTECT_FILE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (INSURED_RIGTH_PROTECT_FILE)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion Static методы объекта:


		#region Перечисляемые типы:

		///<summary>Имена атрибутов для выражений</summary>
		public static readonly GEst.Expression.StepString siaYEAR = new GEst.Expression.StepString("YEAR");
		/// <summary>
		/// Each StepString repeats the literal of its matching constant instead of referencing it,
		/// so renaming an attribute means changing both.
		/// </summary>
		public static readonly GEst.Expression.StepString siaDATA = new GEst.Expression.StepString("DATA");
		public static readonly GEst.Expression.StepString siaDAY = new GEst.Expression.StepString("DAY");
		public static readonly GEst.Expression.StepString siaReceivedDate = new GEst.Expression.StepString("ReceivedDate");
		public static readonly GEst.Expression.StepString siaReceivedTime = new GEst.Expression.StepString("ReceivedTime");
		public static readonly GEst.Expression.StepString sichMONTH = new GEst.Expression.StepString("MONTH");

		///<summary>Имена ссылок для выражений</summary>
		public static readonly GEst.Expression.StepString sipF002Smo = new GEst.Expression.StepString("F002Smo");
		public static readonly GEst.Expression.StepString sipInsuredRigthProtect = new GEst.Expression.StepString("InsuredRigthProtect");

		///<summary>Имена дочерних коллекций для выражений</summary>
		public static readonly GEst.Expression.StepString sicInsuredRigthProtects = new GEst.Expression.StepString("InsuredRigthProtects");
		/// <summary>
		/// A C# identifier cannot start with a digit, so each value is named by its number with a
		/// leading underscore, running from _1 = 1 to _12 = 12.
		/// </summary>
		public static class _MONTH
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
			public const int _6 = 6;
			public const int _7 = 7;
			public const int _8 = 8;
			public const int _9 = 9;
			public const int _10 = 10;
			public const int _11 = 11;
			public const int _12 = 12;
		}
		#endregion Перечисляемые типы:


	}
	
}
