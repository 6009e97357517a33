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
	/// Data object for a care condition included in an organisation licence; fields are reached by
	/// name through the base Fields collection.
	/// </summary>
	[Serializable]
	public class MO_LICENSE_USL_OK : IESDataObject
	{
		/// <summary>
		/// Attribute names below must match the field names in the object description, because each
		/// accessor casts Fields[name] and a mismatch fails only at run time.
		/// </summary>
		public const string aMoLicenseUslOkID = "MoLicenseUslOkID";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		
		/// <summary>
		/// Parent link names; the matching properties read and write the referenced object through
		/// the field Value.
		/// </summary>
		public const string pMoLicense = "MoLicense";
		public const string pMedicalTerms = "MedicalTerms";
		public const string pMedicalType = "MedicalType";
		
		/// <summary>
		/// Name of the child list holding the profiles of this licence condition.
		/// </summary>
		public const string cMoLicenseProfiles = "MoLicenseProfiles";
		
		public const string ObjectDescription = "Условия оказания МП включенные в лицензию";
		public const string _Entity = "IES.MO_LICENSE_USL_OK";
		
		#region Constructors
		
		/// <summary>
		/// Конструктор. Создает пустой объект с именем объекта "IES.MO_LICENSE_USL_OK".
		/// </summary>
		public MO_LICENSE_USL_OK() : base(_Entity) {}
		/// <summary>
		/// Конструктор. Создает пустой объект с заданным именем.
		/// </summary>
		protected MO_LICENSE_USL_OK(string DataName) : base(DataName) {}
		/// <summary>
		/// Конструктор. Создает объект с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected MO_LICENSE_USL_OK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		#endregion

		#region Serialization
		
		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected MO_LICENSE_USL_OK(SerializationInfo info, StreamingContext context) : base(info, context) {}
		
		#endregion
		#region Main implementation

		/// <summary>
		/// Возвращает экземпляр объекта с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Kernel factory override, so the base class can create this concrete type when
			// loading by description and key.
			return new MO_LICENSE_USL_OK(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает экземпляр объекта с заданным именем объекта.
		/// </summary>
		protected override BaseObject KernelGetObject() {return new MO_LICENSE_USL_OK(DataName);}
		
		#endregion

		#region Fields
		
		public GuidField MoLicenseUslOkID {get {return (GuidField) Fields[aMoLicenseUslOkID];}}
		public DateTimeField DateBegin {get {return (DateTimeField) Fields[aDateBegin];}}
		public DateTimeField DateEnd {get {return (DateTimeField) Fields[aDateEnd];}}
		
		#endregion

		#region Parents
		
		/// <summary>
		/// Setting a parent writes through to the field Value; reading casts, so the field must
		/// hold a MO_LICENSE or null.
		/// </summary>
		public MO_LICENSE MoLicense {get {return (MO_LICENSE) Fields[pMoLicense].Value; } set { Fields[pMoLicense].Value = value; }}
		public V006_MEDICAL_TERMS MedicalTerms {get {return (V006_MEDICAL_TERMS) Fields[pMedicalTerms].Value; } set { Fields[pMedicalTerms].Value = value; }}
		public V008_MEDICAL_TYPE MedicalType {get {return (V008_MEDICAL_TYPE) Fields[pMedicalType].Value; } set { Fields[pMedicalType].Value = value; }}
		
		#endregion

		#region Children
		
		/// <summary>
		/// Cast to ChildList is valid only while the description declares this name as a child
		/// collection.
		/// </summary>
		public ChildList MoLicenseProfiles {get {return (ChildList) Fields[cMoLicenseProfiles]; }}
		
		#endregion

		#region GetInstance
		
		/// <summary>
		/// Возвращает новый экземпляр объекта Оказание МП в лицензии МО в указанном апартаменте.
		/// В том случае, если параметр apartment не указан, то объект должен быть "свежим", т.е. для этого параметра по умолчанию установлено значение true.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_LICENSE_USL_OK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the base static lookup is used; with one, the apartment applies
			// its own instance rules.
			if (apartment == null) return (MO_LICENSE_USL_OK) BaseObject.GetInstance(_Entity, isNew);
			return (MO_LICENSE_USL_OK) apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Возвращает сохраненный экземпляр объекта Оказание МП в лицензии МО из указанного апартамента.
		/// В том случае, если параметр apartment не указан, то объект должен соответствовать значению ObjectKey, в противном случае - соответствовать новому правилу Ключ объекта + Apartment.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_LICENSE_USL_OK GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Same split as above, but the instance is looked up by primary key.
			if (apartment == null) return (MO_LICENSE_USL_OK) BaseObject.GetInstance(_Entity, primaryKey);
			return (MO_LICENSE_USL_OK) apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion

		#region Static fields

		/// <summary>
		/// Cached StepString wrappers of the names above, kept static so expressions do not build
		/// them each time.
		/// </summary>
		public static readonly StepString siaMoLicenseUslOkID = new StepString(aMoLicenseUslOkID);
		public static readonly StepString siaDateBegin = new StepString(aDateBegin);
		public static readonly StepString siaDateEnd = new StepString(aDateEnd);

		public static readonly StepString sipMoLicense = new StepString(pMoLicense);
		public static readonly StepString sipMedicalTerms = new StepString(pMedicalTerms);
		public static readonly StepString sipMedicalType = new StepString(pMedicalType);
		
		public static readonly StepString sicMoLicenseProfiles = new StepString(cMoLicenseProfiles);
		#endregion Static fields
	}
}
