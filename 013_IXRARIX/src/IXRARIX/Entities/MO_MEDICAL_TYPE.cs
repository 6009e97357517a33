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
	/// Data object linking a care type to an organisation and to its licence.
	/// </summary>
	[Serializable]
	public class MO_MEDICAL_TYPE : IESDataObject
	{
		/// <summary>
		/// Key attribute name; it must match the description, as the accessor below casts by this
		/// name.
		/// </summary>
		public const string aMoMedicalTypeID = "MoMedicalTypeID";
		
		/// <summary>
		/// Parent link names used by the properties in the Parents region.
		/// </summary>
		public const string pV008MedicalType = "V008MedicalType";
		public const string pF003Mo = "F003Mo";
		public const string pMoLicense = "MoLicense";
		
		public const string ObjectDescription = "ВМП оказываемые МО";
		public const string _Entity = "IES.MO_MEDICAL_TYPE";
		
		#region Constructors
		
		/// <summary>
		/// Конструктор. Создает пустой объект с именем объекта "IES.MO_MEDICAL_TYPE".
		/// </summary>
		public MO_MEDICAL_TYPE() : base(_Entity) {}
		/// <summary>
		/// Конструктор. Создает пустой объект с заданным именем.
		/// </summary>
		protected MO_MEDICAL_TYPE(string DataName) : base(DataName) {}
		/// <summary>
		/// Конструктор. Создает объект с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected MO_MEDICAL_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		#endregion

		#region Serialization
		
		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected MO_MEDICAL_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) {}
		
		#endregion
		#region Main implementation

		/// <summary>
		/// Возвращает экземпляр объекта с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Lets the base class create this concrete type for a given description, apartment and
			// key.
			return new MO_MEDICAL_TYPE(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает экземпляр объекта с заданным именем объекта.
		/// </summary>
		protected override BaseObject KernelGetObject() {return new MO_MEDICAL_TYPE(DataName);}
		
		#endregion

		#region Fields
		
		/// <summary>
		/// The cast to GuidField holds only while the key field is declared as a Guid in the
		/// description.
		/// </summary>
		public GuidField MoMedicalTypeID {get {return (GuidField) Fields[aMoMedicalTypeID];}}
		
		#endregion

		#region Parents
		
		/// <summary>
		/// Reading returns null when no parent is set; the cast fails if the field holds another
		/// type.
		/// </summary>
		public V008_MEDICAL_TYPE V008MedicalType {get {return (V008_MEDICAL_TYPE) Fields[pV008MedicalType].Value; } set { Fields[pV008MedicalType].Value = value; }}
		public F003_MO F003Mo {get {return (F003_MO) Fields[pF003Mo].Value; } set { Fields[pF003Mo].Value = value; }}
		public MO_LICENSE MoLicense {get {return (MO_LICENSE) Fields[pMoLicense].Value; } set { Fields[pMoLicense].Value = value; }}
		
		#endregion

		#region Children
		
		#endregion

		#region GetInstance
		
		/// <summary>
		/// Возвращает новый экземпляр объекта Виды мед. помощи, оказываемые МО в указанном апартаменте.
		/// В том случае, если параметр apartment не указан, то объект должен быть "свежим", т.е. для этого параметра по умолчанию установлено значение true.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_MEDICAL_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Null apartment goes to the base lookup; otherwise the apartment decides reuse or
			// creation.
			if (apartment == null) return (MO_MEDICAL_TYPE) BaseObject.GetInstance(_Entity, isNew);
			return (MO_MEDICAL_TYPE) apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Возвращает сохраненный экземпляр объекта Виды мед. помощи, оказываемые МО из указанного апартамента.
		/// В том случае, если параметр apartment не указан, то объект должен соответствовать значению ObjectKey, в противном случае - соответствовать новому правилу Ключ объекта + Apartment.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_MEDICAL_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Lookup by primary key, routed the same way as the creation overload.
			if (apartment == null) return (MO_MEDICAL_TYPE) BaseObject.GetInstance(_Entity, primaryKey);
			return (MO_MEDICAL_TYPE) apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion

		#region Static fields

		/// <summary>
		/// Static StepString forms of the names, for building expressions without new allocations.
		/// </summary>
		public static readonly StepString siaMoMedicalTypeID = new StepString(aMoMedicalTypeID);

		public static readonly StepString sipV008MedicalType = new StepString(pV008MedicalType);
		public static readonly StepString sipF003Mo = new StepString(pF003Mo);
		public static readonly StepString sipMoLicense = new StepString(pMoLicense);
		#endregion Static fields
	}
}
