using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	///  Базовый тариф
	///	<para>Служебный класс IES.AGREEMENT_TARIFF</para>
	/// <para>Постоянное имя класса IES.AGREEMENT_TARIFF</para>
	/// 
	/// </summary>
	[Serializable()]
	public class AGREEMENT_TARIFF : IESDataObject
	{
		/// <summary>
		/// Field keys for Fields[...]; each must match the attribute name in the entity
		/// description.
		/// </summary>
		public const string aAgreementTariffID = "AgreementTariffID";
		public const string aName = "Name";
		public const string aPriority = "Priority";
		public const string aTariff = "Tariff";
		public const string aCustomLexem = "CustomLexem";
		public const string aIsDays = "IsDays";
		public const string aIsNotCoefficients = "IsNotCoefficients";
		public const string aEditDate = "EditDate";
		public const string aTariffLexem = "TariffLexem";
		public const string aComment = "Comment";
		/// <summary>
		/// The "ch" prefix marks a choice field; it is copied through sichTariffType.
		/// </summary>
		public const string chTariffType = "TariffType";
		public const string pCoefficientLexem = "CoefficientLexem";
		public const string pTariffGroup = "TariffGroup";
		public const string pSchetTariffType = "SchetTariffType";
		public const string ObjectDescription = "Базовый тариф";
		public const string _Entity = "IES.AGREEMENT_TARIFF";

		/// <summary>
		/// Инициализирует новый экземпляр класса AGREEMENT_TARIFF.
		/// <para> Вызывает базовый конструктор по DataName</para>
		/// </summary>
		public AGREEMENT_TARIFF()
			: base("IES.AGREEMENT_TARIFF")
		{
		}
		
		/// <summary>
		/// Used by KernelGetObject() to make an empty copy under this instance's DataName.
		/// </summary>
		protected AGREEMENT_TARIFF(string DataName)
			: base(DataName)
		{
		}
		
		
		/// <summary>
		/// Framework constructor for an instance bound to an apartment and key.
		/// </summary>
		protected AGREEMENT_TARIFF(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		
		
		/// <summary>
		/// Deserialization constructor required by the Serializable attribute.
		/// </summary>
		protected AGREEMENT_TARIFF(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		
		/// <summary>
		/// Для внутреннего использования.
		/// <para>Создает дочерний исходя из имеющегося экземпляра</para>
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new AGREEMENT_TARIFF(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new AGREEMENT_TARIFF(DataName);
		}
		
		/// <summary>
		/// AgreementTariffID
		/// <para>Поле основного ключа</para>
		/// <para>Имя атрибута = AgreementTariffID</para>
		/// <para>Постоянное имя атрибута = AgreementTariffID</para>
		/// </summary>
		public GuidField AgreementTariffID { get { return (GuidField)Fields[aAgreementTariffID]; } }
		
		/// <summary>
		/// Name
		/// <para>Пользовательское имя атрибута = Название тарифа</para>
		/// <para>Имя атрибута = Name</para>
		/// <para>Постоянное имя атрибута = Name</para>
		/// </summary>
		public StringField Name { get { return (StringField)Fields[aName]; } }
		
		/// <summary>
		/// Priority
		/// <para>Пользовательское имя атрибута = Приоритет</para>
		/// <para>Имя атрибута = Priority</para>
		/// <para>Постоянное имя атрибута = Priority</para>
		/// </summary>
		public IntField Priority { get { return (IntField)Fields[aPriority]; } }
		
		/// <summary>
		/// Tariff
		/// <para>Пользовательское имя атрибута = Тариф</para>
		/// <para>Имя атрибута = Tariff</para>
		/// <para>Постоянное имя атрибута = Tariff</para>
		/// </summary>
		public DecimalField Tariff { get { return (DecimalField)Fields[aTariff]; } }
		
		/// <summary>
		/// CustomLexem
		/// <para>Пользовательское имя атрибута = Дополнительное условие</para>
		/// <para>Имя атрибута = CustomLexem</para>
		/// <para>Постоянное имя атрибута = CustomLexem</para>
		/// </summary>
		public StringField CustomLexem { get { return (StringField)Fields[aCustomLexem]; } }
		
		/// <summary>
		/// IsDays
		/// <para>Пользовательское имя атрибута = Количество </para>
		/// <para>Имя атрибута = IsDays</para>
		/// <para>Постоянное имя атрибута = IsDays</para>
		/// </summary>
		public BoolField IsDays { get { return (BoolField)Fields[aIsDays]; } }
		
		/// <summary>
		/// IsNotCoefficients
		/// <para>Пользовательское имя атрибута = Не использовать коэффиценты</para>
		/// <para>Имя атрибута = IsNotCoefficients</para>
		/// <para>Постоянное имя атрибута = IsNotCoefficients</para>
		/// </summary>
		public BoolField IsNotCoefficients { get { return (BoolField)Fields[aIsNotCoefficients]; } }
		
		/// <summary>
		/// EditDate
		/// <para>Пользовательское имя атрибута = Дата модификации</para>
		/// <para>Имя атрибута = EditDate</para>
		/// <para>Постоянное имя атрибута = EditDate</para>
		/// </summary>
		public DateTimeField EditDate { get { return (DateTimeField)Fields[aEditDate]; } }
		
		/// <summary>
		/// TariffLexem
		/// <para>Пользовательское имя атрибута = Вычислимый тариф</para>
		/// <para>Имя атрибута = TariffLexem</para>
		/// <para>Постоянное имя атрибута = TariffLexem</para>
		/// </summary>
		public StringField TariffLexem { get { return (StringField)Fields[aTariffLexem]; } }
		
		/// <summary>
		/// Comment
		/// <para>Пользовательское имя атрибута = Комментарий</para>
		/// <para>Имя атрибута = Comment</para>
		/// <para>Постоянное имя атрибута = Comment</para>
		/// </summary>
		public StringField Comment { get { return (StringField)Fields[aComment]; } }

        /// <summary>
        /// Allowed TariffType values; the field description says they are stored as strings.
        /// </summary>
        public static class _TariffType
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}
		/// <summary>
		/// TariffType
		/// <para>Пользовательское имя атрибута = Тип тарифа</para>
		/// <para>Имя атрибута = TariffType</para>
		/// <para>Постоянное имя атрибута = TariffType</para>
		/// <para>Хранимый тип = GEst.Common.Fields.FieldTypeNames.String</para>
		/// </summary>
		public ChoiceField TariffType { get { return (ChoiceField)Fields[chTariffType]; } }
		/// <summary>
		/// CoefficientLexem
		/// <para>Пользовательское имя связи = Ограничение для тарифа</para>
		/// <para>Постоянное имя связи = CoefficientLexem</para>
		/// <para>Внешняя сущность = IES.COEFFICIENT_LEXEM</para>
		/// </summary>
		public COEFFICIENT_LEXEM CoefficientLexem
		{
			// An unset restriction returns null; the cast fails on any other entity type.
			get { return (COEFFICIENT_LEXEM)Fields[pCoefficientLexem].Value; }
			set { Fields[pCoefficientLexem].Value = value; }
		}
		
		/// <summary>
		/// TariffGroup
		/// <para>Пользовательское имя связи = </para>
		/// <para>Постоянное имя связи = TariffGroup</para>
		/// <para>Внешняя сущность = IES.TARIFF_GROUP</para>
		/// </summary>
		public TARIFF_GROUP TariffGroup
		{
			get { return (TARIFF_GROUP)Fields[pTariffGroup].Value; }
			set { Fields[pTariffGroup].Value = value; }
		}
		
		/// <summary>
		/// SchetTariffType
		/// <para>Пользовательское имя связи = </para>
		/// <para>Постоянное имя связи = SchetTariffType</para>
		/// <para>Внешняя сущность = IES.SCHET_TARIFF_TYPE</para>
		/// </summary>
		public SCHET_TARIFF_TYPE SchetTariffType
		{
			get { return (SCHET_TARIFF_TYPE)Fields[pSchetTariffType].Value; }
			set { Fields[pSchetTariffType].Value = value; }
		}
		
		
		/// <summary>
		/// Получить экземпляр AGREEMENT_TARIFF
		/// </summary>
		/// <param name="isNew">Создавать новый экземпляр</param>
		/// <param name="apartment">Базовый объект для создания</param>
		public static AGREEMENT_TARIFF GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// With no apartment the global factory is used; otherwise the instance belongs to the
			// given apartment.
			if (apartment==null)
			return (AGREEMENT_TARIFF)BaseObject.GetInstance(_Entity, isNew);
			else
			return (AGREEMENT_TARIFF)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Loads an existing tariff by its key.
		/// </summary>
		public static AGREEMENT_TARIFF GetInstance(object primaryKey, Apartment apartment=null)
		{
			if (apartment==null)
			return (AGREEMENT_TARIFF)BaseObject.GetInstance(_Entity, primaryKey);
			else
			return (AGREEMENT_TARIFF)apartment.GetInstance(_Entity, primaryKey);
		}
		
		
		protected override void Initialize()
		{
			// Base initialization runs first so these defaults are not overwritten.
			base.Initialize();
			
			// New tariffs start with coefficients applied and without the IsDays flag set.
			IsNotCoefficients.Value = false;
			IsDays.Value = false;
			// The modification date starts as the creation time, taken from LocalConfiguration.
			EditDate.Value = LocalConfiguration.GetDateTime();
		}
		
		/// <summary>
		/// Получить список атрибутов, необходимых для данной операции (проверка, копирование и т.п.).
		/// </summary>
		/// <returns>Список атрибутов.</returns>
		public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
		{
			PathsCollection retVal = base.GetRequiredAttributes(context);
			// Validation needs both fields loaded because InternalValidate checks them together.
			if (context is GEst.ValidationContext)
			{
				retVal.Add(new Path(siaTariff));
				retVal.Add(new Path(siaTariffLexem));
			}
			
			else if (context is RaldaVia.Common.CopyFieldsContext)
			{
				
				// Fields copied when a tariff is duplicated; the key and EditDate are left out, so
				// the copy gets its own ID and a fresh date.
				retVal.Add(siaName);
				retVal.Add(siaPriority);
				retVal.Add(siaTariff);
				retVal.Add(siaCustomLexem);
				
				retVal.Add(siaIsDays);
				retVal.Add(siaIsNotCoefficients);
				retVal.Add(siaTariffLexem);
				// The linked restriction is copied with its own copy-field list, nested under
				// CoefficientLexem.
				retVal.GetCollection(sipCoefficientLexem).Add(BaseObject.GetRequiredAttributes(COEFFICIENT_LEXEM._Entity, context));
				retVal.Add(sipTariffGroup);
				retVal.Add(sipSchetTariffType);
				retVal.Add(sichTariffType);
				retVal.Add(siaComment);
			}
			return retVal;
		}
		
		/// <summary>
		/// Внутренний метод, в котором реализуется основная логика проверки данных.
		/// </summary>
		/// <param name="context">Контекст проверки данных.</param>
		/// <returns>Список ошибок/предупреждений. Может быть пустым, но не может быть null.</returns>
		protected override GEst.Common.ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
		{
			GEst.Common.ValidateErrorsCollection retVal = base.InternalValidate(context);
			
			// A tariff needs either a fixed amount or a formula; when both are set, validation
			// passes.
			if ((Tariff).IsNull && TariffLexem.IsEmpty)
			{
				// The error is attached to the formula field, since filling it resolves the
				// problem.
				retVal[this, siaTariffLexem] = "При не заполнении поля тарифа необходимо заполнить вычислимый тариф!";
			}
			return retVal;
		}
		
		#region Имена атрибутов в виде объектов для параметра SourceAttribute ValueHandler
		/// <summary>AgreementTariffID</summary>
		public static readonly StepString siaAgreementTariffID = new StepString(aAgreementTariffID);
		/// <summary>Name</summary>
		public static readonly StepString siaName = new StepString(aName);
		/// <summary>Priority</summary>
		public static readonly StepString siaPriority = new StepString(aPriority);
		/// <summary>Tariff</summary>
		public static readonly StepString siaTariff = new StepString(aTariff);
		/// <summary>CustomLexem</summary>
		public static readonly StepString siaCustomLexem = new StepString(aCustomLexem);
		/// <summary>IsDays</summary>
		public static readonly StepString siaIsDays = new StepString(aIsDays);
		/// <summary>IsNotCoefficients</summary>
		public static readonly StepString siaIsNotCoefficients = new StepString(aIsNotCoefficients);
		/// <summary>EditDate</summary>
		public static readonly StepString siaEditDate = new StepString(aEditDate);
		/// <summary>TariffLexem</summary>
		public static readonly StepString siaTariffLexem = new StepString(aTariffLexem);
		/// <summary>Comment</summary>
		public static readonly StepString siaComment = new StepString(aComment);
		/// <summary>TariffType</summary>
		public static readonly StepString sichTariffType = new StepString(chTariffType);
		#endregion

		
		#region Имена связей в виде объектов для параметра SourceAttribute ValueHandler
		/// <summary>CoefficientLexem</summary>
		public static readonly StepString sipCoefficientLexem = new StepString(pCoefficientLexem);
		/// <summary>TariffGroup</summary>
		public static readonly StepString sipTariffGroup = new StepString(pTariffGroup);
		/// <summary>SchetTariffType</summary>
		public static readonly StepString sipSchetTariffType = new StepString(pSchetTariffType);
		#endregion

	}
}
