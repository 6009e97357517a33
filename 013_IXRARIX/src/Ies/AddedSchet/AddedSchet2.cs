namespace Ies.AddedSchet
{
	using System;
	using System.Data.SqlClient;
	using System.Runtime.Serialization;
	using App.InsurancePolicy;
	using Data2;
	using Domain;
	using EntityModels;
	using FieldNames;
	using MedicalBilling;
	using Runtime2;

	/// <summary>
	/// Счет на сборку и оплату
	/// </summary>
	[Serializable]
	public partial class AddedSchet2 : BillingStatement
	{
		/// <summary>
		/// The data name "IES.ADDED_SCHET" must match the string passed in both Fetch overloads, or
		/// the casts there would not line up with the created type.
		/// </summary>
		public AddedSchet2() : base("IES.ADDED_SCHET")
		{
		}

		protected AddedSchet2(string DataName) : base(DataName)
		{
		}

		protected AddedSchet2(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected AddedSchet2(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Overrides CreateRecord rather than CreateInstance because the base type is
		/// BillingStatement; it must return this type so Fetch casts succeed.
		/// </summary>
		protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap)
		{
			return new AddedSchet2(f, s, ap);
		}

		protected override EntityInstance CreateCopy()
		{
			return new AddedSchet2(EntityHelper.GetDataName(this));
		}

		/// <summary>
		/// Link to the insurance policy the bill is tied to; stored as a reference field named
		/// "InsuredPolicy".
		/// </summary>
		public InsurancePolicyRecord InsuredPolicy
		{
			get
			{
				return (InsurancePolicyRecord)ValueConverter.GetReference(
					FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredPolicy"));
			}
			set
			{
				ValueWriter.SetReference(
					FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredPolicy"), value);
			}
		}

		/// <summary>
		/// Создание экземпляра. Обязательно использовать для создания объектов сущностей вместо new.
		/// </summary>
		/// <param name="f">Генерировать ли новый ID записи</param>
		/// <param name="s">Сессия. Если null - используется текущая сессия мастер-файла</param>
		public static AddedSchet2 Fetch(
			bool f = true, 
			Session s = null
		) {
			if (s == null)
				return (AddedSchet2)EntityFactory.Create("IES.ADDED_SCHET", f);
			else
				return (AddedSchet2)EntityLoader.Create(s, "IES.ADDED_SCHET", f);
		}
	
		/// <summary>
		/// Получение экземпляра по ID.
		/// </summary>
		/// <param name="f">ID записи, экземпляр которой нужно получить.</param>
		/// <param name="s">Сессия. Если null - используется текущая сессия мастер-файла</param>
		public static AddedSchet2 Fetch(
			object f, 
			Session s = null
		) {
			if (s == null)
				return (AddedSchet2)EntityCreator.Fetch("IES.ADDED_SCHET", f);
			else
				return (AddedSchet2)EntityFinder.Fetch(s, "IES.ADDED_SCHET", f);
		}

		/// <summary>
		/// Инициализация полей "по-умолчанию"
		/// </summary>
		protected override void InitializeDefinitions()
		{
			// Base defaults run first so the assignments below override them rather than being
			// overwritten.
			BaseInitializer.InitializeDefinitions(this);
			// Stamps the system version string onto each new bill.
			TextSetter.SetValue(VersionAccessor.GetVersion(this), "3.1.3"); // Версия системы
			ValueSetter.Assign(StatementFields.GetFirstField(this), DefaultValueProvider.GetDefault());
			ValueSetter.Assign(StatementFields.GetSecondField(this), DefaultValueProvider.GetDefault());
			ValueSetter.Assign(StatementFields.GetThirdField(this), DefaultValueProvider.GetDefault());
			// Bill code and bill type both start at 0 until set explicitly.
			NumberSetter.SetValidValue(StatementCodes.GetSchetCode(this), 0);
			NumberSetter.SetValidValue(StatementCodes.GetSchetType(this), 0);
		}

		/// <summary>
		/// Registers the only field key this type adds to those of its base.
		/// </summary>
		static AddedSchet2()
		{
			InsuredPolicyKey = new FieldName("InsuredPolicy");
		}
	}
}
