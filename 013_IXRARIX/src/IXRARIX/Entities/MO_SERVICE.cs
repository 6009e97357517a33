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
	/// Data object for a service allowed in an organisation, with a validity period.
	/// </summary>
	[Serializable]
	public class MO_SERVICE : IESDataObject
	{
		/// <summary>
		/// Names below must match the description, since every accessor looks fields up by these
		/// strings.
		/// </summary>
		public const string aMoServiceID = "MoServiceID";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		
		/// <summary>
		/// Parent names: the service entry and the organisation it is allowed in.
		/// </summary>
		public const string pService = "Service";
		public const string pMo = "Mo";
		
		public const string ObjectDescription = "Допустимая услуга в МО";
		public const string _Entity = "IES.MO_SERVICE";
		
		#region Constructors
		
		/// <summary>
		/// Конструктор. Создает пустой объект с именем объекта "IES.MO_SERVICE".
		/// </summary>
		public MO_SERVICE() : base(_Entity) {}
		/// <summary>
		/// Конструктор. Создает пустой объект с заданным именем.
		/// </summary>
		protected MO_SERVICE(string DataName) : base(DataName) {}
		/// <summary>
		/// Конструктор. Создает объект с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected MO_SERVICE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		#endregion

		#region Serialization
		
		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected MO_SERVICE(SerializationInfo info, StreamingContext context) : base(info, context) {}
		
		#endregion
		#region Main implementation

		/// <summary>
		/// Возвращает экземпляр объекта с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so loading by description returns a MO_SERVICE.
			return new MO_SERVICE(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает экземпляр объекта с заданным именем объекта.
		/// </summary>
		protected override BaseObject KernelGetObject() {return new MO_SERVICE(DataName);}
		
		#endregion

		#region Fields
		
		/// <summary>
		/// DateBegin and DateEnd hold the validity period; this class does not check their order.
		/// </summary>
		public GuidField MoServiceID {get {return (GuidField) Fields[aMoServiceID];}}
		public DateTimeField DateBegin {get {return (DateTimeField) Fields[aDateBegin];}}
		public DateTimeField DateEnd {get {return (DateTimeField) Fields[aDateEnd];}}
		
		#endregion

		#region Parents
		
		/// <summary>
		/// Property setters write straight into the parent field Value.
		/// </summary>
		public T001_SERVICES Service {get {return (T001_SERVICES) Fields[pService].Value; } set { Fields[pService].Value = value; }}
		public F003_MO Mo {get {return (F003_MO) Fields[pMo].Value; } set { Fields[pMo].Value = value; }}
		
		#endregion

		#region Children
		
		#endregion

		#region GetInstance
		
		/// <summary>
		/// Возвращает новый экземпляр объекта Услуги МО в указанном апартаменте.
		/// В том случае, если параметр apartment не указан, то объект должен быть "свежим", т.е. для этого параметра по умолчанию установлено значение true.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_SERVICE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the base static factory is used, otherwise the apartment's one.
			if (apartment == null) return (MO_SERVICE) BaseObject.GetInstance(_Entity, isNew);
			return (MO_SERVICE) apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Возвращает сохраненный экземпляр объекта Услуги МО из указанного апартамента.
		/// В том случае, если параметр apartment не указан, то объект должен соответствовать значению ObjectKey, в противном случае - соответствовать новому правилу Ключ объекта + Apartment.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_SERVICE GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Fetch by primary key, using the apartment when one is given.
			if (apartment == null) return (MO_SERVICE) BaseObject.GetInstance(_Entity, primaryKey);
			return (MO_SERVICE) apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion

		#region Static fields

		/// <summary>
		/// Precomputed StepString names for expression building.
		/// </summary>
		public static readonly StepString siaMoServiceID = new StepString(aMoServiceID);
		public static readonly StepString siaDateBegin = new StepString(aDateBegin);
		public static readonly StepString siaDateEnd = new StepString(aDateEnd);

		public static readonly StepString sipService = new StepString(pService);
		public static readonly StepString sipMo = new StepString(pMo);
		#endregion Static fields
	}
}
