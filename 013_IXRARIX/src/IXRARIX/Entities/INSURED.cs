/*
 * Defines the insured-person data object on the IESDataObject base. It holds attribute-name
 * constants and typed accessors over the inherited Fields store, and sets defaults, a calculated
 * attribute and validation rules. Every accessor reads the same Fields collection by its constant
 * name, so a constant and the object description must agree or the cast fails. The overrides give
 * the base its instances (KernelGetObject), defaults (Initialize), the CalcENPCore value
 * (CalculateAttribute, built by GenerateENPCore from birthday and sex) and SNILS checks
 * (InternalValidate: presence, uniqueness by query, format and checksum).
 */
using System;
using GEst.Common;
using GEst;
using GEst.Description;
using GEst.Expression;
namespace IXRARIX.Entities
{
	#region class INSURED
	/// <summary>
	/// Data object for the IES.INSURED entity; all values live in the Fields collection inherited
	/// from IESDataObject and are reached through the constants below.
	/// </summary>
	[Serializable()]
	/// <summary>
	/// Объект данных "Застрахованный".
	/// </summary>
	public class INSURED: IESDataObject
	{
		#region Фиксированные строковые значения
		/// <summary>
		/// Attribute names used as keys into Fields and in queries. Going by the accessors below,
		/// names starting with ch are read as ChoiceField, p and l as linked objects, and c as
		/// ChildList.
		/// </summary>
		public const string aInsuredID = @"InsuredID";
		public const string aLastName = @"LastName";
		public const string aFirstName = @"FirstName";
		public const string aPatronymic = @"Patronymic";
		public const string aSNILS = @"SNILS";
		public const string aTFOMS_ID = @"TFOMS_ID";
		public const string aBirthday = @"Birthday";
		public const string aDateDeath = @"DateDeath";
		public const string aPhoto = @"Photo";
		public const string aENP = @"ENP";
		public const string aFIO = @"FIO";
		public const string aSendSigned = @"SendSigned";
		public const string aUEC = @"UEC";
		public const string aUECStatus = @"UECStatus";
		public const string aCreateDateTime = @"CreateDateTime";
		public const string aEditDate = @"EditDate";
		public const string chTrueBirhday = @"TrueBirhday";
		public const string chDOST = @"DOST";
		public const string chRegistrationState = @"RegistrationState";
		public const string chInformationWays = @"InformationWays";
		public const string pSex = @"Sex";
		public const string pActualAttachment = @"ActualAttachment";
		public const string pActualInsuredPolicy = @"ActualInsuredPolicy";
		public const string lZagsDeadInfo = @"ZagsDeadInfo";
		public const string cAttachmentInfos = @"AttachmentInfos";
		public const string cInsuredContacts = @"InsuredContacts";
		public const string cInsuredPolicys = @"InsuredPolicys";
		public const string cEmployedInfos = @"EmployedInfos";
		public const string cDeathInfos = @"DeathInfos";
		public const string cAttachmentDataFiles = @"AttachmentDataFiles";
		public const string aCalcENPCore = @"CalcENPCore";

		public const string ObjectDescription = @"Застрахованный";
		/// <summary>
		/// Entity name passed to the GetInstance factories and used as the query entity in
		/// InternalValidate; it matches the string the public constructor passes to the base.
		/// </summary>
		public const string _Entity = "IES.INSURED";
		#endregion
		#region Фиксированные степы
		/// <summary>
		/// Step forms of the attribute names, used to build the paths in GetRequiredAttributes and
		/// the criteria in InternalValidate.
		/// </summary>
		public static readonly StepString siaInsuredID = new StepString(aInsuredID);
		public static readonly StepString siaLastName = new StepString(aLastName);
		public static readonly StepString siaFirstName = new StepString(aFirstName);
		public static readonly StepString siaPatronymic = new StepString(aPatronymic);
		public static readonly StepString siaSNILS = new StepString(aSNILS);
		public static readonly StepString siaTFOMS_ID = new StepString(aTFOMS_ID);
		public static readonly StepString siaBirthday = new StepString(aBirthday);
		public static readonly StepString siaDateDeath = new StepString(aDateDeath);
		public static readonly StepString siaPhoto = new StepString(aPhoto);
		public static readonly StepString siaENP = new StepString(aENP);
		public static readonly StepString siaFIO = new StepString(aFIO);
		public static readonly StepString siaSendSigned = new StepString(aSendSigned);
		public static readonly StepString siaUEC = new StepString(aUEC);
		public static readonly StepString siaUECStatus = new StepString(aUECStatus);
		public static readonly StepString siaCreateDateTime = new StepString(aCreateDateTime);
		public static readonly StepString siaEditDate = new StepString(aEditDate);
		public static readonly StepString sichTrueBirhday = new StepString(chTrueBirhday);
		public static readonly StepString sichDOST = new StepString(chDOST);
		public static readonly StepString sichRegistrationState = new StepString(chRegistrationState);
		public static readonly StepString sichInformationWays = new StepString(chInformationWays);
		public static readonly StepString sipSex = new StepString(pSex);
		public static readonly StepString sipActualAttachment = new StepString(pActualAttachment);
		public static readonly StepString sipActualInsuredPolicy = new StepString(pActualInsuredPolicy);
		public static readonly StepString silZagsDeadInfo = new StepString(lZagsDeadInfo);
		public static readonly StepString sicAttachmentInfos = new StepString(cAttachmentInfos);
		public static readonly StepString sicInsuredContacts = new StepString(cInsuredContacts);
		public static readonly StepString sicInsuredPolicys = new StepString(cInsuredPolicys);
		public static readonly StepString sicEmployedInfos = new StepString(cEmployedInfos);
		public static readonly StepString sicDeathInfos = new StepString(cDeathInfos);
		public static readonly StepString sicAttachmentDataFiles = new StepString(cAttachmentDataFiles);
		public static readonly StepString siaCalcENPCore = new StepString(aCalcENPCore);
		#endregion
		#region Значения перечислений
		/// <summary>
		/// Allowed values for the choice fields. Each member name repeats its number, so a constant
		/// adds nothing beyond the value itself.
		/// </summary>
		public static class _TrueBirhday
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}
		public static class _DOST
		{
			public const int _2 = 2;
			public const int _4 = 4;
			public const int _8 = 8;
			public const int _16 = 16;
			public const int _32 = 32;
			public const int _64 = 64;
		}
		public static class _RegistrationState
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}
		public static class _InformationWays
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
		}
		#endregion
		#region Конструкторы
		/// <summary>
		/// Public constructor for a fresh IES.INSURED object. The protected ones serve the base:
		/// re-creation by data name, loading by description, apartment and key, and
		/// deserialization.
		/// </summary>
		public INSURED() : base("IES.INSURED") { }
		protected INSURED(string DataName) : base(DataName) { }
		protected INSURED(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected INSURED(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		#endregion
		#region Переопределение функций родителя
		/// <summary>
		/// Factory hooks that make the base build INSURED objects rather than a plain base object,
		/// passing on the data name or the description, apartment and key it was given.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new INSURED(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new INSURED(DataName); }
		#endregion
		#region Поля
		/// <summary>
		/// Each accessor casts the field stored under its constant; if the described field type
		/// differs from the cast, access throws InvalidCastException.
		/// </summary>
		public GEst.Common.Fields.GuidField InsuredID
		{
			get {return ((GEst.Common.Fields.GuidField) Fields[aInsuredID]);}
		}
		public GEst.Common.Fields.StringField LastName
		{
			get {return ((GEst.Common.Fields.StringField) Fields[aLastName]);}
		}
		public GEst.Common.Fields.StringField FirstName
		{
			get {return ((GEst.Common.Fields.StringField) Fields[aFirstName]);}
		}
		public GEst.Common.Fields.StringField Patronymic
		{
			get {return ((GEst.Common.Fields.StringField) Fields[aPatronymic]);}
		}
		public GEst.Common.Fields.StringField SNILS
		{
			get {return ((GEst.Common.Fields.StringField) Fields[aSNILS]);}
		}
		public GEst.Common.Fields.StringField TFOMS_ID
		{
			get {return ((GEst.Common.Fields.StringField) Fields[aTFOMS_ID]);}
		}
		public GEst.Common.Fields.DateTimeField Birthday
		{
			get {return ((GEst.Common.Fields.DateTimeField) Fields[aBirthday]);}
		}
		public GEst.Common.Fields.DateTimeField DateDeath
		{
			get {return ((GEst.Common.Fields.DateTimeField) Fields[aDateDeath]);}
		}
		public GEst.Common.Fields.ImageField Photo
		{
			get {return ((GEst.Common.Fields.ImageField) Fields[aPhoto]);}
		}
		public GEst.Common.Fields.StringField ENP
		{
			get {return ((GEst.Common.Fields.StringField) Fields[aENP]);}
		}
		public GEst.Common.Fields.StringField FIO
		{
			get {return ((GEst.Common.Fields.StringField) Fields[aFIO]);}
		}
		public GEst.Common.Fields.BoolField SendSigned
		{
			get {return ((GEst.Common.Fields.BoolField) Fields[aSendSigned]);}
		}
		public GEst.Common.Fields.StringField UEC
		{
			get {return ((GEst.Common.Fields.StringField) Fields[aUEC]);}
		}
		public GEst.Common.Fields.StringField UECStatus
		{
			get {return ((GEst.Common.Fields.StringField) Fields[aUECStatus]);}
		}
		public GEst.Common.Fields.DateTimeField CreateDateTime
		{
			get {return ((GEst.Common.Fields.DateTimeField) Fields[aCreateDateTime]);}
		}
		public GEst.Common.Fields.DateTimeField EditDate
		{
			get {return ((GEst.Common.Fields.DateTimeField) Fields[aEditDate]);}
		}
		public GEst.Common.Fields.ChoiceField TrueBirhday
		{
			get {return ((GEst.Common.Fields.ChoiceField) Fields[chTrueBirhday]);}
		}
		public GEst.Common.Fields.ChoiceField DOST
		{
			get {return ((GEst.Common.Fields.ChoiceField) Fields[chDOST]);}
		}
		public GEst.Common.Fields.ChoiceField RegistrationState
		{
			get {return ((GEst.Common.Fields.ChoiceField) Fields[chRegistrationState]);}
		}
		public GEst.Common.Fields.ChoiceField InformationWays
		{
			get {return ((GEst.Common.Fields.ChoiceField) Fields[chInformationWays]);}
		}
		#endregion
		#region Свойства связи с родителем
		/// <summary>
		/// Sex and ZagsDeadInfo store the linked object itself as the field value; the getter casts
		/// it, and a null value casts to null.
		/// </summary>
		public V005_SEX Sex
		{
			get {return (V005_SEX) Fields[pSex].Value;}
			set {Fields[pSex].Value = value;}
		}
		public ZAGS_DEAD_INFO ZagsDeadInfo
		{
			get {return (ZAGS_DEAD_INFO) Fields[lZagsDeadInfo].Value;}
			set {Fields[lZagsDeadInfo].Value = value;}
		}
		
		#endregion
		#region Свойства вложенных коллекций
		public GEst.Common.Collections.ChildList AttachmentInfos
		{
			get {return ((GEst.Common.Collections.ChildList) Fields[cAttachmentInfos]);}
		}
		public GEst.Common.Collections.ChildList InsuredContacts
		{
			get {return ((GEst.Common.Collections.ChildList) Fields[cInsuredContacts]);}
		}
		public GEst.Common.Collections.ChildList InsuredPolicys
		{
			get {return ((GEst.Common.Collections.ChildList) Fields[cInsuredPolicys]);}
		}
		public GEst.Common.Collections.ChildList EmployedInfos
		{
			get {return ((GEst.Common.Collections.ChildList) Fields[cEmployedInfos]);}
		}
		public GEst.Common.Collections.ChildList DeathInfos
		{
			get {return ((GEst.Common.Collections.ChildList) Fields[cDeathInfos]);}
		}
		public GEst.Common.Collections.ChildList AttachmentDataFiles
		{
			get {return ((GEst.Common.Collections.ChildList) Fields[cAttachmentDataFiles]);}
		}
		#endregion
		#region Методы фабрики
		/// <summary>
		/// With no apartment the object comes from the global BaseObject factory, otherwise from
		/// that apartment. The bool overload asks for a new or existing instance; the object
		/// overload loads by primary key.
		/// </summary>
		public static INSURED GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null) { return (apartment == null) ? ((INSURED) BaseObject.GetInstance(_Entity,isNew)) : (INSURED) apartment.GetInstance(_Entity, isNew);}
		public static INSURED GetInstance(object primaryKey, GEst.Common.Apartment apartment = null) { return (apartment == null) ? ((INSURED) BaseObject.GetInstance(_Entity,primaryKey)) : (INSURED) apartment.GetInstance(_Entity, primaryKey);}

		#endregion
		#region Переопределение методов инициализации и валидации
		/// <summary>
		/// Defaults are set after base.Initialize has run, so they are the last values written
		/// during setup.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			this.TrueBirhday.Value =  1 ;
			this.DOST.Value =  0 ;
			this.SendSigned.Value =  false ;
		}
		/// <summary>
		/// Dispatches on the field's description name. CalcENPCore is filled from GenerateENPCore
		/// and may become null; every other field falls through to the base calculation.
		/// </summary>
		protected override void CalculateAttribute(GEst.Common.IObjectField of, GEst.Expression.StepString step)
		{
			switch (of.Description.Name)
			{
				case aCalcENPCore : of.Value = GenerateENPCore(); break;
				default: base.CalculateAttribute(of, step); break;
			}
		}
		/// <summary>
		/// Extends the base list of required paths by context. Validation needs SNILS.
		/// ProvideInsuredContext needs the full name, birthday, ENP, and the policy series and
		/// number, reached through ActualInsuredPolicy and then its Policy link. Any other context
		/// gets the base list unchanged.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection collection = base.GetRequiredAttributes(context);
			switch (context)
			{
				case ValidationContext _ :
					collection.Add(siaSNILS);
					break;
				case RequiredAttributeContexts.ProvideInsuredContext _ :
					collection.Add(siaLastName);
					collection.Add(siaFirstName);
					collection.Add(siaPatronymic);
					collection.Add(siaBirthday);
					collection.Add(new Path(sipActualInsuredPolicy, INSURED_POLICY.sipPolicy, POLICY.siaSeries));
					collection.Add(new Path(sipActualInsuredPolicy, INSURED_POLICY.sipPolicy, POLICY.siaNumber));
					collection.Add(siaENP);
					break;
			}
			return collection;
		}
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			// Вызов базового метода валидации
			ValidateErrorsCollection validateErrors = base.InternalValidate(context);

			// Stays empty when SNILS is empty or is the placeholder 000-000-000 00. In both cases
			// the format check below ends in its last else branch and writes the format message to
			// the SNILS key.
			string SNILSValue = "";

			// The placeholder 000-000-000 00 is not checked for uniqueness.
			if ((!SNILS.IsEmpty) && (SNILS.Value != "000-000-000 00")) {
				SNILSValue = SNILS.Value;
				//Проверяем на уникальность
				QueryValue query = new QueryValue();
				query.EntityName = _Entity;
				// The insured's own saved record is no duplicate of itself.
				query.Condition = new Criteria { new Criterion(siaSNILS, new ConstOperand(SNILSValue)), new Criterion(siaInsuredID, new ConstOperand(InsuredID.Value), CriterionOperator.NotEqual) };
				// One row is enough to prove a duplicate. FIO is the queried value so the message
				// can name the other person, read back as q[0,0].
				query.Top = 1;
				query.Value = siaFIO;
				QueryValueResult q = query.Run();
				// Any other record with the same SNILS counts as a duplicate.
				if (q.Count > 0) {
					validateErrors[this, siaSNILS] = string.Format("Уже существует застрахованный с указанным СНИЛС-ом. ФИО: {0}", q[0,0]);
				}
			}
			else if (SNILS.IsEmpty) {
				validateErrors[this, siaSNILS] = "СНИЛС обязательное поле!";				
			}
			
			//Проверяем корректность СНИЛСА
			if ((!string.IsNullOrEmpty(SNILSValue.Replace('-', ' ').Trim()))
				&& (SNILS.Value != "000-000-000 00")) {
				// Reached only for a non-placeholder value with content besides dashes and spaces.
				// The pattern accepts 123-456-789 01 but rejects 123456789 01 or letters. Any
				// message set here goes to the same key as a duplicate message and is assigned
				// after it.
				if (System.Text.RegularExpressions.Regex.IsMatch(SNILS.Value, "^[0-9]{3}-[0-9]{3}-[0-9]{3} [0-9]{2}$") == false) {
					validateErrors[this, siaSNILS] = "СНИЛС должен содержать только цифры в формате XXX-XXX-XXX XX";
				}
				else {
					//Проводим валидацию контрольной суммы.
					string[] s1 = SNILSValue.Split(new char[] { ' ', '-' });
					// The regex guarantees four digit groups, so splitting 123-456-789 01 on space
					// and dash gives 123, 456, 789 and 01, and each Int32.Parse succeeds. The
					// groups reach Utils.ValidateSNILS as numbers, so leading zeros such as in 01
					// are dropped.
					if (!Utils.ValidateSNILS(Int32.Parse(s1[0]), Int32.Parse(s1[1]), Int32.Parse(s1[2]), Int32.Parse(s1[3]))) {
						validateErrors[this, siaSNILS] = "Неверно введен СНИЛС. Не совпадает контрольная сумма. Проверьте правильность ввода.";
					}
				}
			}
			else {
				// Also reached for an empty SNILS after the required-field message, and for the
				// placeholder value.
				validateErrors[this, siaSNILS] = "Неправильный формат СНИЛСа. Введите СНИЛС в формате XXX-XXX-XXX XX.";
			}
			return validateErrors;
		}
		#endregion

		#region МЕТОДЫ

		#region Генерация ENP core - половинки ЕНП без контрольной суммы.
		/// <summary>
		/// Расчет базы енп (8 цифр). 
		/// </summary>
		public string GenerateENPCore()
		{
			// Returns a value only when sex was read and linked and the birthday is set. Otherwise
			// the result is null.
			if (Fields[sipSex].WasReaded && Sex != null && Birthday.HasValue)
			{
				// Worked example for 15.03.1985 with IDPOL 1: month 3 plus 40 for 1951–2000 gives
				// 43, so value1 is 56. Day 15 plus 50 gives 65, so value2 is 34. Then 9999-1985 is
				// 8014, appended reversed as 4108, and the result is 56410834.
				int value1 = Birthday.Month;
				if (Birthday.Year <= 1950)
					value1 += 20;
				else if (Birthday.Year <= 2000)
					value1 += 40;
				// Subtracting from 99 keeps both parts at two digits for real dates. value1 is
				// 67–78 up to 1950, 47–58 for 1951–2000 and 87–98 after. value2 is 18–48 when
				// IDPOL is 1 and 68–98 otherwise.
				value1 = 99 - value1;
				int value2 = Birthday.Value.Day;
				if(Sex.IDPOL.Value == 1) 
					value2 += 50;
				value2 = 99 - value2;
				System.Text.StringBuilder builder = new System.Text.StringBuilder();

				builder.Append(value1.ToString().PadLeft(2, '0'));
				// 9999 minus the year is padded to four digits, then appended last digit first;
				// year 2005 gives 7994, written as 4997.
				char[] yearChar = (9999 - Birthday.Year).ToString().PadLeft(4, '0').ToCharArray();
				builder.AppendFormat("{0}{1}{2}{3}", yearChar[3], yearChar[2], yearChar[1], yearChar[0]);
				builder.Append(value2.ToString().PadLeft(2, '0'));
				return builder.ToString();
			}
			return null;
		}
		#endregion
		#region Свойства
		/// <summary>
		/// Read through GetAttribute and has no setter, unlike ActualInsuredPolicy below, which
		/// reads and writes the field value directly.
		/// </summary>
		public ATTACHMENT_INFO ActualAttachment
		{
			get { return (ATTACHMENT_INFO)this.GetAttribute(sipActualAttachment); }
		}
		public INSURED_POLICY ActualInsuredPolicy
		{
			get { return (INSURED_POLICY)Fields[pActualInsuredPolicy].Value; }
			set { Fields[pActualInsuredPolicy].Value = value; }
		}
		#endregion
		#endregion
	}
	#endregion
}
