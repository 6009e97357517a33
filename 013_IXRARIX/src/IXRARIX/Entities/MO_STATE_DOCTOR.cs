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
	/// Doctor assigned to a district, with a post and a period of assignment.
	/// </summary>
	[Serializable]
	public class MO_STATE_DOCTOR : IESDataObject
	{
		/// <summary>
		/// Attribute names; they must match the description, as accessors cast by these strings.
		/// </summary>
		public const string aMoStateDoctorID = "MoStateDoctorID";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		
		/// <summary>
		/// Parent names: the district, the doctor and the doctor's post.
		/// </summary>
		public const string pMoState = "MoState";
		public const string pDoctor = "Doctor";
		public const string pDoctorPost = "DoctorPost";
		
		public const string ObjectDescription = "Участковый врач";
		public const string _Entity = "IES.MO_STATE_DOCTOR";
		
		#region Constructors
		
		/// <summary>
		/// Конструктор. Создает пустой объект с именем объекта "IES.MO_STATE_DOCTOR".
		/// </summary>
		public MO_STATE_DOCTOR() : base(_Entity) {}
		/// <summary>
		/// Конструктор. Создает пустой объект с заданным именем.
		/// </summary>
		protected MO_STATE_DOCTOR(string DataName) : base(DataName) {}
		/// <summary>
		/// Конструктор. Создает объект с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected MO_STATE_DOCTOR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		#endregion

		#region Serialization
		
		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected MO_STATE_DOCTOR(SerializationInfo info, StreamingContext context) : base(info, context) {}
		
		#endregion
		#region Main implementation

		/// <summary>
		/// Возвращает экземпляр объекта с заданным описанием, который привязан к заданному апартаменту.
		/// Если pkValue == null, то экземпляр объекта создается пустым, иначе он заполняется из базы данных.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so loading by description returns a MO_STATE_DOCTOR.
			return new MO_STATE_DOCTOR(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает экземпляр объекта с заданным именем объекта.
		/// </summary>
		protected override BaseObject KernelGetObject() {return new MO_STATE_DOCTOR(DataName);}
		
		#endregion

		#region Fields
		
		/// <summary>
		/// DateBegin and DateEnd bound the assignment; this class does not check their order.
		/// </summary>
		public GuidField MoStateDoctorID {get {return (GuidField) Fields[aMoStateDoctorID];}}
		public DateTimeField DateBegin {get {return (DateTimeField) Fields[aDateBegin];}}
		public DateTimeField DateEnd {get {return (DateTimeField) Fields[aDateEnd];}}
		
		#endregion

		#region Parents
		
		/// <summary>
		/// The district parent links the doctor back to MO_STATE, whose MoStateDoctors list holds
		/// these rows.
		/// </summary>
		public MO_STATE MoState {get {return (MO_STATE) Fields[pMoState].Value; } set { Fields[pMoState].Value = value; }}
		public T002_DOCTOR Doctor {get {return (T002_DOCTOR) Fields[pDoctor].Value; } set { Fields[pDoctor].Value = value; }}
		public T004_DOCTOR_POST DoctorPost {get {return (T004_DOCTOR_POST) Fields[pDoctorPost].Value; } set { Fields[pDoctorPost].Value = value; }}
		
		#endregion

		#region Children
		
		#endregion

		#region GetInstance
		
		/// <summary>
		/// Возвращает новый экземпляр объекта Состав участков МО в указанном апартаменте.
		/// В том случае, если параметр apartment не указан, то объект должен быть "свежим", т.е. для этого параметра по умолчанию установлено значение true.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_STATE_DOCTOR GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Null apartment uses the base factory; otherwise the apartment decides reuse or
			// creation.
			if (apartment == null) return (MO_STATE_DOCTOR) BaseObject.GetInstance(_Entity, isNew);
			return (MO_STATE_DOCTOR) apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Возвращает сохраненный экземпляр объекта Состав участков МО из указанного апартамента.
		/// В том случае, если параметр apartment не указан, то объект должен соответствовать значению ObjectKey, в противном случае - соответствовать новому правилу Ключ объекта + Apartment.
		/// В том случае, если параметр apartment указан, то используются правила получения экземпляра апартамента.
		/// </summary>
		public new static MO_STATE_DOCTOR GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Lookup by primary key, routed the same way.
			if (apartment == null) return (MO_STATE_DOCTOR) BaseObject.GetInstance(_Entity, primaryKey);
			return (MO_STATE_DOCTOR) apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion

		#region Static fields

		/// <summary>
		/// Cached StepString names for expression building.
		/// </summary>
		public static readonly StepString siaMoStateDoctorID = new StepString(aMoStateDoctorID);
		public static readonly StepString siaDateBegin = new StepString(aDateBegin);
		public static readonly StepString siaDateEnd = new StepString(aDateEnd);

		public static readonly StepString sipMoState = new StepString(pMoState);
		public static readonly StepString sipDoctor = new StepString(pDoctor);
		public static readonly StepString sipDoctorPost = new StepString(pDoctorPost);
		#endregion Static fields
	}
}
