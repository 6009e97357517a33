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
	/// Data object tying a profile to a service within an organisation.
	/// </summary>
	[Serializable]
	public class MO_SERVICE_PROFILE : IESDataObject
	{
		/// <summary>
		/// Key attribute name; it must match the description used by the base Fields lookup.
		/// </summary>
		public const string aMoServiceProfileID = "MoServiceProfileID";
		

		/// <summary>
		/// Parent names for organisation, service and profile.
		/// </summary>
		public const string pMo = "Mo";
		public const string pServices = "Services";
		public const string pProfile = "Profile";
		
		public const string ObjectDescription = "Профиль доступный по услуге";
		public const string _Entity = "IES.MO_SERVICE_PROFILE";
		
		#region Constructors
		
		/// <summary>
		/// Конструктор. Создает пустой объект с именем объекта "IES.MO_SERVICE_PROFILE".
		/// </summary>
		public MO_SERVICE_PROFILE() : base(_Entity) {}
		/// <summary>
		/// Конструктор. Создает пустой объект с заданным именем.
		/// </summary>
		protected MO_SERVICE_PROFILE(string DataName) : base(DataName) {}
		/// <summary>
		/// Конструктор. Создает объект с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected MO_SERVICE_PROFILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		#endregion

		#region Serialization
		
		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected MO_SERVICE_PROFILE(SerializationInfo info, StreamingContext context) : base(info, context) {}
		
		#endregion
		#region Main implementation

		/// <summary>
		/// Возвращает экземпляр объекта с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so the base class builds this concrete type.
			return new MO_SERVICE_PROFILE(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает экземпляр объекта с заданным именем объекта.
		/// </summary>
		protected override BaseObject KernelGetObject() {return new MO_SERVICE_PROFILE(DataName);}
		
		#endregion

		#region Fields
		
		/// <summary>
		/// Cast holds only while the key is a Guid field in the description.
		/// </summary>
		public GuidField MoServiceProfileID {get {return (GuidField) Fields[aMoServiceProfileID];}}
		
		#endregion

		#region Parents
		
		/// <summary>
		/// Parents are read and written via the field Value; a wrong stored type breaks the cast.
		/// </summary>
		public F003_MO Mo {get {return (F003_MO) Fields[pMo].Value; } set { Fields[pMo].Value = value; }}
		public T001_SERVICES Services {get {return (T001_SERVICES) Fields[pServices].Value; } set { Fields[pServices].Value = value; }}
		public V002_PROFILE Profile {get {return (V002_PROFILE) Fields[pProfile].Value; } set { Fields[pProfile].Value = value; }}
		
		#endregion

		#region Children
		
		#endregion

		#region GetInstance
		
		/// <summary>
		/// Возвращает новый экземпляр объекта Профиль услуг в указанном апартаменте.
		/// В том случае, если параметр apartment не указан, то объект должен быть "свежим", т.е. для этого параметра по умолчанию установлено значение true.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_SERVICE_PROFILE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Null apartment uses the base factory; otherwise the apartment's instance rules
			// apply.
			if (apartment == null) return (MO_SERVICE_PROFILE) BaseObject.GetInstance(_Entity, isNew);
			return (MO_SERVICE_PROFILE) apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Возвращает сохраненный экземпляр объекта Профиль услуг из указанного апартамента.
		/// В том случае, если параметр apartment не указан, то объект должен соответствовать значению ObjectKey, в противном случае - соответствовать новому правилу Ключ объекта + Apartment.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_SERVICE_PROFILE GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Lookup by key, routed the same way as creation.
			if (apartment == null) return (MO_SERVICE_PROFILE) BaseObject.GetInstance(_Entity, primaryKey);
			return (MO_SERVICE_PROFILE) apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion

		#region Static fields

		/// <summary>
		/// Cached StepString names for the attributes and parents above.
		/// </summary>
		public static readonly StepString siaMoServiceProfileID = new StepString(aMoServiceProfileID);

		public static readonly StepString sipMo = new StepString(pMo);
		public static readonly StepString sipServices = new StepString(pServices);
		public static readonly StepString sipProfile = new StepString(pProfile);
		#endregion Static fields
	}
}
