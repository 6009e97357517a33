using System;
using App.InsurancePolicy;
using Codes;
using Common.Data;
using Data2;
using Dates;
using Dictionary.ClaimMethod;
using Dictionary.PolicyForm;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Texts;
using Types;

namespace Visits
{
	/// <summary>
	/// Визит
	/// </summary>
	[Serializable]
	public class Visit : PersistentObjectBase
	{
		/// <summary>
		/// Binds the entity to IES.VISIT; the other constructors take the data name from the
		/// caller.
		/// </summary>
		public Visit() : base("IES.VISIT") { }
		protected Visit(string DataName) : base(DataName) { }
		protected Visit(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue) { }

		#region Serialization support

		protected Visit(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		#endregion Serialization support

		#region Overrides

		/// <summary>
		/// Called by the data layer so loaded rows become Visit instances.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new Visit(od, apartment, pkValue);
		}

		/// <summary>
		/// A copy keeps the data name of this instance, so it maps to IES.VISIT.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new Visit(EntityHelper.GetDataName(this));
		}

		#endregion Overrides

		#region Свойство VisitID(опорный ключ, класс: IXRARIX.VISIT)

		/// <summary>
		/// Класс: IES.VISIT
		/// </summary>
		public static readonly FieldName visitIdKey = new FieldName("VisitID");

		/// <summary>
		///  Возвращает свойство VisitID (опорный ключ, класс: IES.VISIT)
		/// </summary>
		public IdValue VisitId { get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "VisitID"); } }

		#endregion

		#region Свойство DateVisit(IXRARIX.VISIT)

		/// <summary>
		/// Класс: IES.VISIT
		/// </summary>
		public static readonly FieldName dateVisitKey = new FieldName("DateVisit");

		/// <summary>
		///  Возвращает свойство DateVisit (класс: IES.VISIT)
		/// </summary>
		public DateValue DateVisit { get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateVisit"); } }

		#endregion

		#region Свойство Number(IXRARIX.VISIT)

		/// <summary>
		/// Класс: IES.VISIT
		/// </summary>
		public static readonly FieldName numberKey = new FieldName("Number");

		/// <summary>
		///  Возвращает свойство Number (класс: IES.VISIT)
		/// </summary>
		public TextValue Number { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Number"); } }

		#endregion

		#region Свойство Petition(IXRARIX.VISIT)

		/// <summary>
		/// Класс: IES.VISIT
		/// </summary>
		public static readonly FieldName petitionKey = new FieldName("Petition");

		/// <summary>
		///  Возвращает свойство Petition (класс: IES.VISIT)
		/// </summary>
		public CodeValue Petition { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Petition"); } }

		#endregion

		#region Свойство RSMO(IXRARIX.VISIT)

		/// <summary>
		/// Класс: IES.VISIT
		/// </summary>
		public static readonly FieldName rsmoKey = new FieldName("RSMO");

		/// <summary>
		///  Возвращает свойство RSMO (класс: IES.VISIT)
		/// </summary>
		public CodeValue Rsmo { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RSMO"); } }

		#endregion

		#region Свойство RPOLIS(IXRARIX.VISIT)

		/// <summary>
		/// Класс: IES.VISIT
		/// </summary>
		public static readonly FieldName rpolisKey = new FieldName("RPOLIS");

		/// <summary>
		///  Возвращает свойство RPOLIS (класс: IES.VISIT)
		/// </summary>
		public CodeValue Rpolis { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RPOLIS"); } }

		#endregion

		#region Свойство InsuredPolicy(ссылка на объект, класс: IXRARIX.VISIT)

		/// <summary>
		/// Класс: IES.VISIT
		/// </summary>
		public static readonly FieldName insuredPolicyKey = new FieldName("InsuredPolicy");

		/// <summary>
		///  Возвращает или устанавливает свойство InsuredPolicy (ссылка на объект, класс: IES.VISIT)
		/// </summary>
		public InsurancePolicyRecord InsuredPolicy
		{
			// The reference is resolved on every read; nothing is cached in the object.
			get { return (InsurancePolicyRecord)ValueConverter.GetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredPolicy")); }
			// Assigning null clears the link to the policy.
			set { ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredPolicy"), value); }
		}

		#endregion

		#region Свойство Method(ссылка на объект, класс: IXRARIX.VISIT)

		/// <summary>
		/// Класс: IES.VISIT
		/// </summary>
		public static readonly FieldName methodKey = new FieldName("Method");

		/// <summary>
		///  Возвращает или устанавливает свойство Method (ссылка на объект, класс: IES.VISIT)
		/// </summary>
		public ClaimMethodEntry Method
		{
			get { return (ClaimMethodEntry)ValueConverter.GetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "Method")); }
			set { ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "Method"), value); }
		}

		#endregion

		#region Свойство FPOLIS(ссылка на объект, класс: IXRARIX.VISIT)

		/// <summary>
		/// Класс: IES.VISIT
		/// </summary>
		public static readonly FieldName fPolisKey = new FieldName("FPOLIS");

		/// <summary>
		///  Возвращает или устанавливает свойство FPOLIS (ссылка на объект, класс: IES.VISIT)
		/// </summary>
		public PolicyFormEntry FPolis
		{
			get { return (PolicyFormEntry)ValueConverter.GetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "FPOLIS")); }
			set { ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "FPOLIS"), value); }
		}

		#endregion

		/// <summary>
		/// Создает новый экземпляр объекта 
		/// </summary>
		/// <param name="fill">Создать поля объекта</param>
		/// <param name="_Apartment">Слой данных</param>
		/// <returns>ссылка на созданный объект</returns>
		public static Visit GetOrCreate(bool fill = true, Session _Apartment = null)
		{
			// Without a session the instance comes from the factory; with one it is created inside
			// that session.
			if (_Apartment == null)
				return (Visit)EntityFactory.CreateInstance("IES.VISIT", fill);
			else
				return (Visit)EntityLoader.CreateObject(_Apartment, "IES.VISIT", fill);
		}

		/// <summary> Создает новый экземпляр объекта на основе CoreObject
		/// </summary>
		/// <param name="sourceCore">CoreObject</param>
		/// <param name="_Apartment">Слой данных</param>
		/// <returns>ссылка на созданный объект</returns>
		public static Visit FindByKey(object sourceCore, Session _Apartment = null)
		{
			// Without a session the lookup goes through EntityCreator; with one it is limited to
			// that session.
			if (_Apartment == null)
				return (Visit)EntityCreator.Find("IES.VISIT", sourceCore);
			else
				return (Visit)EntityFinder.Find(_Apartment, "IES.VISIT", sourceCore);
		}

		/// <summary>
		/// Устанавливает дату визита и номер по счетчику года визита
		/// </summary>
		protected override void InitializeNew()
		{
			// Base initialization runs first so the fields exist before the date and number are
			// written.
			EntityInitializer.Initialize(this);
			// Only the date part of the current time is stored; the number below reads this field,
			// so this line must come first.
			DateWriter.SetValue(VisitFields.GetDateVisit(this), Clock.GetNow().Date);
			// The counter is keyed by the visit year, so numbering restarts each year, e.g. a
			// visit in 2024 draws from "Number_2024". Each new visit takes a counter value even if
			// it is never saved.
			TextValueWriter.SetValue(VisitNumberFields.GetNumber(this), Counters.GetNext("IES.VISIT", FormatHelper.Format("{0}_{1}", "Number", DateReader.GetValue(VisitFields.GetDateVisit(this)).Year)).ToString());
		}
	}
}
