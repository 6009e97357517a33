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
	/// Link row listing a data type allowed for a Q015 entry.
	/// </summary>
	[Serializable]
	public class Q015_FLK_MP_TYPE_MD : IESDataObject
	{
		/// <summary>
		/// Key attribute name; it must match the description used by the Fields lookup.
		/// </summary>
		public const string aQ015FlkMpTypeMdID = "Q015FlkMpTypeMdID";
		
		/// <summary>
		/// Parent names: the Q015 entry and the Q019 data type it allows.
		/// </summary>
		public const string pQ015FlkMp = "Q015FlkMp";
		public const string pQ019TypeDat = "Q019TypeDat";
		
		public const string ObjectDescription = "Допустимые типы передаваемых данных Q015";
		public const string _Entity = "IES.Q015_FLK_MP_TYPE_MD";
		
		#region Constructors
		
		/// <summary>
		/// Конструктор. Создает пустой объект с именем объекта "IES.Q015_FLK_MP_TYPE_MD".
		/// </summary>
		public Q015_FLK_MP_TYPE_MD() : base(_Entity) {}
		/// <summary>
		/// Конструктор. Создает пустой объект с заданным именем.
		/// </summary>
		protected Q015_FLK_MP_TYPE_MD(string DataName) : base(DataName) {}
		/// <summary>
		/// Конструктор. Создает объект с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected Q015_FLK_MP_TYPE_MD(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		#endregion

		#region Serialization
		
		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected Q015_FLK_MP_TYPE_MD(SerializationInfo info, StreamingContext context) : base(info, context) {}
		
		#endregion
		#region Main implementation

		/// <summary>
		/// Возвращает экземпляр объекта с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so the base class creates this concrete type.
			return new Q015_FLK_MP_TYPE_MD(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает экземпляр объекта с заданным именем объекта.
		/// </summary>
		protected override BaseObject KernelGetObject() {return new Q015_FLK_MP_TYPE_MD(DataName);}
		
		#endregion

		#region Fields
		
		/// <summary>
		/// The cast holds only while the key is a Guid field.
		/// </summary>
		public GuidField Q015FlkMpTypeMdID {get {return (GuidField) Fields[aQ015FlkMpTypeMdID];}}
		
		#endregion

		#region Parents
		
		/// <summary>
		/// Both parents are read and written through the field Value.
		/// </summary>
		public Q015_FLK_MP Q015FlkMp {get {return (Q015_FLK_MP) Fields[pQ015FlkMp].Value; } set { Fields[pQ015FlkMp].Value = value; }}
		public Q019_TYPE_DAT Q019TypeDat {get {return (Q019_TYPE_DAT) Fields[pQ019TypeDat].Value; } set { Fields[pQ019TypeDat].Value = value; }}
		
		#endregion

		#region Children
		
		#endregion

		#region GetInstance
		
		/// <summary>
		/// Возвращает новый экземпляр объекта Допустимые типы передаваемых данных Q015 в указанном апартаменте.
		/// В том случае, если параметр apartment не указан, то объект должен быть "свежим", т.е. для этого параметра по умолчанию установлено значение true.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static Q015_FLK_MP_TYPE_MD GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Null apartment uses the base factory; otherwise the apartment decides.
			if (apartment == null) return (Q015_FLK_MP_TYPE_MD) BaseObject.GetInstance(_Entity, isNew);
			return (Q015_FLK_MP_TYPE_MD) apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Возвращает сохраненный экземпляр объекта Допустимые типы передаваемых данных Q015 из указанного апартамента.
		/// В том случае, если параметр apartment не указан, то объект должен соответствовать значению ObjectKey, в противном случае - соответствовать новому правилу Ключ объекта + Apartment.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static Q015_FLK_MP_TYPE_MD GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Lookup by primary key, routed the same way as creation.
			if (apartment == null) return (Q015_FLK_MP_TYPE_MD) BaseObject.GetInstance(_Entity, primaryKey);
			return (Q015_FLK_MP_TYPE_MD) apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion

		#region Static fields

		/// <summary>
		/// Cached StepString names for the key and the parents.
		/// </summary>
		public static readonly StepString siaQ015FlkMpTypeMdID = new StepString(aQ015FlkMpTypeMdID);

		public static readonly StepString sipQ015FlkMp = new StepString(pQ015FlkMp);
		public static readonly StepString sipQ019TypeDat = new StepString(pQ019TypeDat);
		#endregion Static fields
	}
}
