using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Organisation level reference with a code and a name; it has no parent or child links.
	/// </summary>
	[Serializable]
	public class MO_TYPE : IESDataObject
	{
		/// <summary>
		/// Names must match the description, since accessors cast Fields entries by these strings.
		/// </summary>
		public const string aMoTypeID = "MoTypeID";
		public const string aCode = "Code";
		public const string aName = "Name";
		
		
		public const string ObjectDescription = "Уровень МО";
		public const string _Entity = "IES.MO_TYPE";
		
		#region Constructors
		
		/// <summary>
		/// Конструктор. Создает пустой объект с именем объекта "IES.MO_TYPE".
		/// </summary>
		public MO_TYPE() : base(_Entity) {}
		/// <summary>
		/// Конструктор. Создает пустой объект с заданным именем.
		/// </summary>
		protected MO_TYPE(string DataName) : base(DataName) {}
		/// <summary>
		/// Конструктор. Создает объект с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected MO_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		#endregion

		#region Serialization
		
		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected MO_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) {}
		
		#endregion
		#region Main implementation

		/// <summary>
		/// Возвращает экземпляр объекта с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so the base class builds MO_TYPE instances.
			return new MO_TYPE(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает экземпляр объекта с заданным именем объекта.
		/// </summary>
		protected override BaseObject KernelGetObject() {return new MO_TYPE(DataName);}
		
		#endregion

		#region Fields
		
		/// <summary>
		/// Code and Name are string fields; the casts fail if the description declares other types.
		/// </summary>
		public GuidField MoTypeID {get {return (GuidField) Fields[aMoTypeID];}}
		public StringField Code {get {return (StringField) Fields[aCode];}}
		public StringField Name {get {return (StringField) Fields[aName];}}
		
		#endregion

		#region Parents
		
		#endregion

		#region Children
		
		#endregion

		#region GetInstance
		
		/// <summary>
		/// Возвращает новый экземпляр объекта Классы медицинских организаций в указанном апартаменте.
		/// В том случае, если параметр apartment не указан, то объект должен быть "свежим", т.е. для этого параметра по умолчанию установлено значение true.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Null apartment uses the base factory; otherwise the apartment's rules apply.
			if (apartment == null) return (MO_TYPE) BaseObject.GetInstance(_Entity, isNew);
			return (MO_TYPE) apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Возвращает сохраненный экземпляр объекта Классы медицинских организаций из указанного апартамента.
		/// В том случае, если параметр apartment не указан, то объект должен соответствовать значению ObjectKey, в противном случае - соответствовать новому правилу Ключ объекта + Apartment.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Lookup by primary key, via the apartment when given.
			if (apartment == null) return (MO_TYPE) BaseObject.GetInstance(_Entity, primaryKey);
			return (MO_TYPE) apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion

		#region Static fields

		/// <summary>
		/// Static StepString forms of the attribute names.
		/// </summary>
		public static readonly StepString siaMoTypeID = new StepString(aMoTypeID);
		public static readonly StepString siaCode = new StepString(aCode);
		public static readonly StepString siaName = new StepString(aName);
		#endregion Static fields
	}
}
