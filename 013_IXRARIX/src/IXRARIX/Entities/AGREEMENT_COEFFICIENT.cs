using System;
using System.Linq;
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
	///  Коэффицент
	///	<para>Служебный класс IES.AGREEMENT_COEFFICIENT</para>
	/// <para>Постоянное имя класса IES.AGREEMENT_COEFFICIENT</para>
	/// 
	/// </summary>
	[Serializable()]
	public class AGREEMENT_COEFFICIENT : IESDataObject
	{
		/// <summary>
		/// Field keys for Fields[...]; each must match the attribute name in the entity
		/// description.
		/// </summary>
		public const string aAgreementCoefficientID = "AgreementCoefficientID";
		public const string aName = "Name";
		public const string aPriority = "Priority";
		public const string aCoefficient = "Coefficient";
		public const string aCustomCondition = "CustomCondition";
		public const string aIsRdop = "IsRdop";
		public const string aIsRvreat = "IsRvreat";
		public const string aIsMTR = "IsMTR";
		public const string aIsRound = "IsRound";
		public const string aDecimals = "Decimals";
		public const string aEditDate = "EditDate";
		public const string aCalcCoefficient = "CalcCoefficient";
		public const string aSysDescription = "SysDescription";
		public const string aEntPath = "EntPath";
		public const string aGroupName = "GroupName";
		public const string aComment = "Comment";
		public const string aIsKslp = "IsKslp";
		public const string aIsCalculateAndNotMultiply = "IsCalculateAndNotMultiply";
		public const string aIsSum = "IsSum";
		public const string aCoefficientType = "CoefficientType";
		public const string pCoefficientLexem = "CoefficientLexem";
		public const string pTariffAgreement = "TariffAgreement";
		public const string pLpu = "Lpu";
		public const string pEntities = "Entities";
		/// <summary>
		/// HRPath is not read through a typed property; its value is produced in
		/// CalculateAttribute.
		/// </summary>
		public const string aHRPath = "HRPath";
		public const string ObjectDescription = "Коэффицент";
		public const string _Entity = "IES.AGREEMENT_COEFFICIENT";

		/// <summary>
		/// Инициализирует новый экземпляр класса AGREEMENT_COEFFICIENT.
		/// <para> Вызывает базовый конструктор по DataName</para>
		/// </summary>
		public AGREEMENT_COEFFICIENT()
			: base("IES.AGREEMENT_COEFFICIENT")
		{
		}
		
		/// <summary>
		/// Used by KernelGetObject() to make an empty copy under this instance's DataName.
		/// </summary>
		protected AGREEMENT_COEFFICIENT(string DataName)
			: base(DataName)
		{
		}
		
		
		/// <summary>
		/// Framework constructor for an instance bound to an apartment and key.
		/// </summary>
		protected AGREEMENT_COEFFICIENT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		
		
		/// <summary>
		/// Deserialization constructor required by the Serializable attribute.
		/// </summary>
		protected AGREEMENT_COEFFICIENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		
		/// <summary>
		/// Для внутреннего использования.
		/// <para>Создает дочерний исходя из имеющегося экземпляра</para>
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new AGREEMENT_COEFFICIENT(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new AGREEMENT_COEFFICIENT(DataName);
		}
		
		/// <summary>
		/// AgreementCoefficientID
		/// <para>Поле основного ключа</para>
		/// <para>Имя атрибута = AgreementCoefficientID</para>
		/// <para>Постоянное имя атрибута = AgreementCoefficientID</para>
		/// </summary>
		public GuidField AgreementCoefficientID { get { return (GuidField)Fields[aAgreementCoefficientID]; } }
		
		/// <summary>
		/// Name
		/// <para>Пользовательское имя атрибута = Название коэффицента</para>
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
		/// Coefficient
		/// <para>Пользовательское имя атрибута = Коэффицент</para>
		/// <para>Имя атрибута = Coefficient</para>
		/// <para>Постоянное имя атрибута = Coefficient</para>
		/// </summary>
		public DecimalField Coefficient { get { return (DecimalField)Fields[aCoefficient]; } }
		
		/// <summary>
		/// CustomCondition
		/// <para>Пользовательское имя атрибута = Дополнительно (условия)</para>
		/// <para>Имя атрибута = CustomCondition</para>
		/// <para>Постоянное имя атрибута = CustomCondition</para>
		/// </summary>
		public StringField CustomCondition { get { return (StringField)Fields[aCustomCondition]; } }
		
		/// <summary>
		/// IsRdop
		/// <para>Пользовательское имя атрибута = Умножать на РДОП</para>
		/// <para>Имя атрибута = IsRdop</para>
		/// <para>Постоянное имя атрибута = IsRdop</para>
		/// </summary>
		public BoolField IsRdop { get { return (BoolField)Fields[aIsRdop]; } }
		
		/// <summary>
		/// IsRvreat
		/// <para>Пользовательское имя атрибута = Умножать на РВРЕАТ</para>
		/// <para>Имя атрибута = IsRvreat</para>
		/// <para>Постоянное имя атрибута = IsRvreat</para>
		/// </summary>
		public BoolField IsRvreat { get { return (BoolField)Fields[aIsRvreat]; } }
		
		/// <summary>
		/// IsMTR
		/// <para>Пользовательское имя атрибута = Умножать на РМТР</para>
		/// <para>Имя атрибута = IsMTR</para>
		/// <para>Постоянное имя атрибута = IsMTR</para>
		/// </summary>
		public BoolField IsMTR { get { return (BoolField)Fields[aIsMTR]; } }
		
		/// <summary>
		/// IsRound
		/// <para>Пользовательское имя атрибута = Округлять к меньшему</para>
		/// <para>Имя атрибута = IsRound</para>
		/// <para>Постоянное имя атрибута = IsRound</para>
		/// </summary>
		public BoolField IsRound { get { return (BoolField)Fields[aIsRound]; } }
		
		/// <summary>
		/// Decimals
		/// <para>Пользовательское имя атрибута = Округлять</para>
		/// <para>Имя атрибута = Decimals</para>
		/// <para>Постоянное имя атрибута = Decimals</para>
		/// </summary>
		public IntField Decimals { get { return (IntField)Fields[aDecimals]; } }
		
		/// <summary>
		/// EditDate
		/// <para>Пользовательское имя атрибута = Дата модификации</para>
		/// <para>Имя атрибута = EditDate</para>
		/// <para>Постоянное имя атрибута = EditDate</para>
		/// </summary>
		public DateTimeField EditDate { get { return (DateTimeField)Fields[aEditDate]; } }
		
		/// <summary>
		/// CalcCoefficient
		/// <para>Пользовательское имя атрибута = Вычислимый коэффицинет</para>
		/// <para>Имя атрибута = CalcCoefficient</para>
		/// <para>Постоянное имя атрибута = CalcCoefficient</para>
		/// </summary>
		public StringField CalcCoefficient { get { return (StringField)Fields[aCalcCoefficient]; } }
		
		/// <summary>
		/// SysDescription
		/// <para>Пользовательское имя атрибута = Описание(технические подробности)</para>
		/// <para>Имя атрибута = SysDescription</para>
		/// <para>Постоянное имя атрибута = SysDescription</para>
		/// </summary>
		public StringField SysDescription { get { return (StringField)Fields[aSysDescription]; } }
		
		/// <summary>
		/// EntPath
		/// <para>Пользовательское имя атрибута = </para>
		/// <para>Имя атрибута = EntPath</para>
		/// <para>Постоянное имя атрибута = EntPath</para>
		/// </summary>
		public StringField EntPath { get { return (StringField)Fields[aEntPath]; } }
		
		/// <summary>
		/// GroupName
		/// <para>Пользовательское имя атрибута = Имя группы</para>
		/// <para>Имя атрибута = GroupName</para>
		/// <para>Постоянное имя атрибута = GroupName</para>
		/// </summary>
		public StringField GroupName { get { return (StringField)Fields[aGroupName]; } }
		
		/// <summary>
		/// Comment
		/// <para>Пользовательское имя атрибута = Комментарий</para>
		/// <para>Имя атрибута = Comment</para>
		/// <para>Постоянное имя атрибута = Comment</para>
		/// </summary>
		public StringField Comment { get { return (StringField)Fields[aComment]; } }
		
		/// <summary>
		/// IsKslp
		/// <para>Пользовательское имя атрибута = Использовать по направленниям(КСЛП)</para>
		/// <para>Имя атрибута = IsKslp</para>
		/// <para>Постоянное имя атрибута = IsKslp</para>
		/// </summary>
		public BoolField IsKslp { get { return (BoolField)Fields[aIsKslp]; } }
		
		/// <summary>
		/// IsCalculateAndNotMultiply
		/// <para>Пользовательское имя атрибута = Посчитать результат, но не использовать коэффицент</para>
		/// <para>Имя атрибута = IsCalculateAndNotMultiply</para>
		/// <para>Постоянное имя атрибута = IsCalculateAndNotMultiply</para>
		/// </summary>
		public BoolField IsCalculateAndNotMultiply { get { return (BoolField)Fields[aIsCalculateAndNotMultiply]; } }
		
		/// <summary>
		/// IsSum
		/// <para>Пользовательское имя атрибута = Суммировать</para>
		/// <para>Имя атрибута = IsSum</para>
		/// <para>Постоянное имя атрибута = IsSum</para>
		/// </summary>
		public BoolField IsSum { get { return (BoolField)Fields[aIsSum]; } }
		
		/// <summary>
		/// CoefficientType
		/// <para>Пользовательское имя атрибута = Тип коэффицента</para>
		/// <para>Имя атрибута = CoefficientType</para>
		/// <para>Постоянное имя атрибута = CoefficientType</para>
		/// </summary>
		public StringField CoefficientType { get { return (StringField)Fields[aCoefficientType]; } }
		/// <summary>
		/// CoefficientLexem
		/// <para>Пользовательское имя связи = Связь с условием применение коэффицента</para>
		/// <para>Постоянное имя связи = CoefficientLexem</para>
		/// <para>Внешняя сущность = IES.COEFFICIENT_LEXEM</para>
		/// </summary>
		public COEFFICIENT_LEXEM CoefficientLexem
		{
			// An unset condition returns null; the cast fails on any other entity type.
			get { return (COEFFICIENT_LEXEM)Fields[pCoefficientLexem].Value; }
			set { Fields[pCoefficientLexem].Value = value; }
		}
		
		/// <summary>
		/// TariffAgreement
		/// <para>Пользовательское имя связи = Связь с таблицей TARIFF_AGREEMENT</para>
		/// <para>Постоянное имя связи = TariffAgreement</para>
		/// <para>Внешняя сущность = IES.TARIFF_AGREEMENT</para>
		/// </summary>
		public TARIFF_AGREEMENT TariffAgreement
		{
			get { return (TARIFF_AGREEMENT)Fields[pTariffAgreement].Value; }
			set { Fields[pTariffAgreement].Value = value; }
		}
		
		/// <summary>
		/// Lpu
		/// <para>Пользовательское имя связи = Связь с F003_MO</para>
		/// <para>Постоянное имя связи = Lpu</para>
		/// <para>Внешняя сущность = IES.F003_MO</para>
		/// </summary>
		public F003_MO Lpu
		{
			get { return (F003_MO)Fields[pLpu].Value; }
			set { Fields[pLpu].Value = value; }
		}
		
		/// <summary>
		/// Entities
		/// <para>Пользовательское имя связи = </para>
		/// <para>Постоянное имя связи = Entities</para>
		/// <para>Внешняя сущность = RaldaVia.ENTITIES</para>
		/// </summary>
		public RaldaVia.Entities.ENTITIES Entities
		{
			get { return (RaldaVia.Entities.ENTITIES)Fields[pEntities].Value; }
			set { Fields[pEntities].Value = value; }
		}
		
		
		/// <summary>
		/// Получить экземпляр AGREEMENT_COEFFICIENT
		/// </summary>
		/// <param name="isNew">Создавать новый экземпляр</param>
		/// <param name="apartment">Базовый объект для создания</param>
		public static AGREEMENT_COEFFICIENT GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// With no apartment the global factory is used; otherwise the instance belongs to the
			// given apartment.
			if (apartment==null)
			return (AGREEMENT_COEFFICIENT)BaseObject.GetInstance(_Entity, isNew);
			else
			return (AGREEMENT_COEFFICIENT)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Loads an existing coefficient by its key.
		/// </summary>
		public static AGREEMENT_COEFFICIENT GetInstance(object primaryKey, Apartment apartment=null)
		{
			if (apartment==null)
			return (AGREEMENT_COEFFICIENT)BaseObject.GetInstance(_Entity, primaryKey);
			else
			return (AGREEMENT_COEFFICIENT)apartment.GetInstance(_Entity, primaryKey);
		}
		
		
		protected override void Initialize()
		{
			// Base initialization runs first so these defaults are not overwritten.
			base.Initialize();
			
			// All flags start false rather than null, so code reading them sees a definite value.
			IsRdop.Value = false;
			IsRvreat.Value = false;
			IsMTR.Value = false;
			IsKslp.Value = false;
			// Results are rounded to 2 decimal places by default, for example 1.23456 becomes
			// 1.23.
			Decimals.Value = 2;
			IsRound.Value = false;
			IsCalculateAndNotMultiply.Value = false;
			IsSum.Value = false;
			// Binds the coefficient to the IES.SCHET_SLUCH entity by looking up its description
			// index; EntPath is later parsed against that same entity in CalculateAttribute.
			Entities = (RaldaVia.Entities.ENTITIES)BaseObject.GetInstance("RaldaVia.ENTITIES", BaseObject.GetObjectDescription("IES.SCHET_SLUCH").Index);
			// The modification date starts as the creation time, taken from LocalConfiguration.
			EditDate.Value = LocalConfiguration.GetDateTime();
		}
		
		/// <summary>
		/// Получить список атрибутов, необходимых для данной операции (проверка, копирование и т.п.).
		/// </summary>
		/// <returns>Список атрибутов.</returns>
		public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
		{
			// The base list is extended, not replaced, so base requirements are kept.
			PathsCollection retVal = base.GetRequiredAttributes(context);
			// Validation needs both fields loaded because InternalValidate checks them together.
			if (context is GEst.ValidationContext)
			{
				retVal.Add(new Path(siaCoefficient));
				retVal.Add(new Path(siaCalcCoefficient));
			}
			
			else if (context is RaldaVia.Common.CopyFieldsContext)
			{
				
				// Fields copied when a coefficient is duplicated; the key, EditDate and HRPath are
				// left out, so the copy gets its own ID and a fresh date from Initialize.
				retVal.Add(siaName);
				retVal.Add(siaPriority);
				retVal.Add(siaCoefficient);
				retVal.Add(siaCustomCondition);
				
				retVal.Add(siaIsRdop);
				retVal.Add(siaIsRvreat);
				retVal.Add(siaIsMTR);
				
				retVal.Add(siaIsRound);
				retVal.Add(siaDecimals);
				retVal.Add(siaCalcCoefficient);
				retVal.Add(siaSysDescription);
				retVal.Add(siaEntPath);
				retVal.Add(siaGroupName);
				// The linked condition is copied with its own copy-field list, nested under the
				// CoefficientLexem relation.
				retVal.GetCollection(sipCoefficientLexem).Add(BaseObject.GetRequiredAttributes(COEFFICIENT_LEXEM._Entity, context));
				retVal.Add(sipTariffAgreement);
				retVal.Add(sipLpu);
				retVal.Add(sipEntities);
				retVal.Add(siaComment);
				
				retVal.Add(siaIsKslp);
				retVal.Add(siaIsCalculateAndNotMultiply);
				retVal.Add(siaIsSum);
				retVal.Add(siaCoefficientType);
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
			// Errors are added to the base result, so base checks are kept.
			GEst.Common.ValidateErrorsCollection retVal = base.InternalValidate(context);
			
			// At least one of the fixed coefficient or the formula must be given; when both are
			// set, validation passes.
			if ((Coefficient).IsNull && CalcCoefficient.IsEmpty)
			{
				// The error is attached to the formula field, since filling it resolves the
				// problem.
				retVal[this, siaCalcCoefficient] = "При не заполнении поля коэффицента необходимо заполнить вычислимый коэффицент!";
			}
			return retVal;
		}
		
		protected override void CalculateAttribute(GEst.Common.IObjectField of, GEst.Expression.StepString step)
		{
			// Only HRPath is handled here; every other attribute falls through to the base.
			switch (of.Description.Name)
			{
				case aHRPath:
					// Without a bound entity or a path there is nothing to render, so HRPath
					// becomes an empty string rather than null.
					if (Entities != null && !EntPath.IsEmpty)
					{
						// EntPath holds an expression path, rendered as readable text relative to
						// IES.SCHET_SLUCH.
						Path path = GEst.Expression.LexemProcessor.ParseToPath(EntPath.Value);
						of.Value = Lexem.ToHRString(path, GetObjectDescription("IES.SCHET_SLUCH"));
					}
					else
					{
						of.Value = string.Empty;
					}
					// Return early so the base calculation does not overwrite the value just set.
					return;
			}
			base.CalculateAttribute(of, step);
		}
		
		#region Имена атрибутов в виде объектов для параметра SourceAttribute ValueHandler
		/// <summary>AgreementCoefficientID</summary>
		public static readonly StepString siaAgreementCoefficientID = new StepString(aAgreementCoefficientID);
		/// <summary>Name</summary>
		public static readonly StepString siaName = new StepString(aName);
		/// <summary>Priority</summary>
		public static readonly StepString siaPriority = new StepString(aPriority);
		/// <summary>Coefficient</summary>
		public static readonly StepString siaCoefficient = new StepString(aCoefficient);
		/// <summary>CustomCondition</summary>
		public static readonly StepString siaCustomCondition = new StepString(aCustomCondition);
		/// <summary>IsRdop</summary>
		public static readonly StepString siaIsRdop = new StepString(aIsRdop);
		/// <summary>IsRvreat</summary>
		public static readonly StepString siaIsRvreat = new StepString(aIsRvreat);
		/// <summary>IsMTR</summary>
		public static readonly StepString siaIsMTR = new StepString(aIsMTR);
		/// <summary>IsRound</summary>
		public static readonly StepString siaIsRound = new StepString(aIsRound);
		/// <summary>Decimals</summary>
		public static readonly StepString siaDecimals = new StepString(aDecimals);
		/// <summary>EditDate</summary>
		public static readonly StepString siaEditDate = new StepString(aEditDate);
		/// <summary>CalcCoefficient</summary>
		public static readonly StepString siaCalcCoefficient = new StepString(aCalcCoefficient);
		/// <summary>SysDescription</summary>
		public static readonly StepString siaSysDescription = new StepString(aSysDescription);
		/// <summary>EntPath</summary>
		public static readonly StepString siaEntPath = new StepString(aEntPath);
		/// <summary>GroupName</summary>
		public static readonly StepString siaGroupName = new StepString(aGroupName);
		/// <summary>Comment</summary>
		public static readonly StepString siaComment = new StepString(aComment);
		/// <summary>IsKslp</summary>
		public static readonly StepString siaIsKslp = new StepString(aIsKslp);
		/// <summary>IsCalculateAndNotMultiply</summary>
		public static readonly StepString siaIsCalculateAndNotMultiply = new StepString(aIsCalculateAndNotMultiply);
		/// <summary>IsSum</summary>
		public static readonly StepString siaIsSum = new StepString(aIsSum);
		/// <summary>CoefficientType</summary>
		public static readonly StepString siaCoefficientType = new StepString(aCoefficientType);
		#endregion

		
		#region Имена связей в виде объектов для параметра SourceAttribute ValueHandler
		/// <summary>CoefficientLexem</summary>
		public static readonly StepString sipCoefficientLexem = new StepString(pCoefficientLexem);
		/// <summary>TariffAgreement</summary>
		public static readonly StepString sipTariffAgreement = new StepString(pTariffAgreement);
		/// <summary>Lpu</summary>
		public static readonly StepString sipLpu = new StepString(pLpu);
		/// <summary>Entities</summary>
		public static readonly StepString sipEntities = new StepString(pEntities);
		#endregion

	
		/// <summary>HRPath</summary>
		public static readonly StepString siaHRPath = new StepString(aHRPath);
	}
}
