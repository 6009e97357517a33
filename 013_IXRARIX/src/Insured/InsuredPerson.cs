/*
 * Models an insured-person record of the IES.INSURED entity on top of PersistentObjectBase. Typed
 * properties read and write named fields through EntityAccess.GetFields(this), and the static
 * FieldName members carry the same names for queries and validation messages. GetInstance and
 * LoadByKey create or load records through the session given, or through session-free factories
 * when it is null. SNILS validation checks for presence, a duplicate in the same table, the
 * XXX-XXX-XXX XX pattern and a checksum, adding every finding to one result. BuildDateCode turns
 * birthday and sex into a digit code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using App.InsurancePolicy;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Insurance.Attachments;
using Runtime2;
using Types;
using __n3bc8671d28339bdca1440b46;
using __n49c38766254cffbd1997f8d9;
using __n7ab8d4d0aaf6009e452c27f6;
using __n7ae0eef1e698266833c44911;
using __n868cf0965dbd158710e8fc04;
using __nbba38d68956decc36b190432;
using __ndeedc2f5d0110cb0f02f2eaa;
using __ne48c0643124cfecc19c98cff;
using __nef40760483bc017dbaefce9e;
using b48ed280d5714673a5a2285833469aac;
using d750f4b30bed4173934c2a4d543d0eb1;
using f6a2fba7917c427ebe00adcd6cdc52af;
using f7862eadbcc14a7e8b132812492a1e92;

namespace Insured
{
	/// <summary>
	/// Застрахованные
	/// </summary>
	[Serializable()]
	public class InsuredPerson : PersistentObjectBase
	{
		/// <summary>
		/// Field-name keys filled once in the static constructor; each holds the same string its
		/// property getter looks up, so queries and messages built from them address the same
		/// stored field.
		/// </summary>
		public static readonly FieldName InsuredIdField;
		public static readonly FieldName LastNameField;
		public static readonly FieldName FirstNameField;
		public static readonly FieldName PatronymicField;
		public static readonly FieldName SnilsField;
		public static readonly FieldName TfomsIdField;
		public static readonly FieldName BirthdayField;
		public static readonly FieldName DateDeathField;
		public static readonly FieldName PhotoField;
		public static readonly FieldName EnpField;
		public static readonly FieldName FioField;
		public static readonly FieldName SendSignedField;
		public static readonly FieldName UecField;
		public static readonly FieldName UecStatusField;
		public static readonly FieldName CreateDateTimeField;
		public static readonly FieldName EditDateField;
		public static readonly FieldName TrueBirthdayField;
		public static readonly FieldName DostField;
		public static readonly FieldName RegistrationStateField;
		public static readonly FieldName SexField;
		public static readonly FieldName ActualAttachmentField;
		public static readonly FieldName ActualInsuredPolicyField;
		public static readonly FieldName ZagsDeadInfoField;
		public static readonly FieldName AttachmentInfosField;
		public static readonly FieldName InsuredContactsField;
		public static readonly FieldName InsuredPoliciesField;
		public static readonly FieldName EmployedInfosField;
		public static readonly FieldName DeathInfosField;
		public static readonly FieldName CalcEnpCoreField;

		/// <summary>
		/// A plain new instance is bound to the IES.INSURED data name, the same name GetInstance
		/// and LoadByKey use.
		/// </summary>
		public InsuredPerson() : base("IES.INSURED")
		{
		}

		protected InsuredPerson(string DataName)
			: base(DataName)
		{
		}

		protected InsuredPerson(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected InsuredPerson(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Called by the base class when it materialises a stored row, so loaded records come back
		/// as InsuredPerson rather than the base type.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object primaryKey)
		{
			return new InsuredPerson(definition, session, primaryKey);
		}

		/// <summary>
		/// The clone reuses this record's data name, so a subclass created with another data name
		/// keeps it.
		/// </summary>
		protected override EntityInstance CreateClone()
		{
			return new InsuredPerson(EntityHelper.GetDataName(this));
		}

		/// <summary>
		/// Each getter fetches the field set of this record and looks the field up by its stored
		/// name, returning the typed value wrapper rather than a raw value; the name strings must
		/// match those in the static constructor.
		/// </summary>
		public IdValue InsuredId
		{
			get
			{
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredID");
			}
		}

		public TextValue LastName
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LastName");
			}
		}

		public TextValue FirstName
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FirstName");
			}
		}

		public TextValue Patronymic
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Patronymic");
			}
		}

		public TextValue Snils
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SNILS");
			}
		}

		public TextValue TfomsId
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "TFOMS_ID");
			}
		}

		public DateValue Birthday
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Birthday");
			}
		}

		public DateValue DateDeath
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateDeath");
			}
		}

		public BinaryProperty Photo
		{
			get
			{
				return (BinaryProperty)FieldAccessor.GetField(EntityAccess.GetFields(this), "Photo");
			}
		}

		public TextValue Enp
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ENP");
			}
		}

		public TextValue Fio
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FIO");
			}
		}

		public FlagValue SendSigned
		{
			get
			{
				return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SendSigned");
			}
		}

		public TextValue Uec
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "UEC");
			}
		}

		public TextValue UecStatus
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "UECStatus");
			}
		}

		public DateValue CreateDateTime
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CreateDateTime");
			}
		}

		public DateValue EditDate
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EditDate");
			}
		}

		public CodeValue TrueBirthday
		{
			get
			{
				return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "TrueBirhday");
			}
		}

		public CodeValue Dost
		{
			get
			{
				return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DOST");
			}
		}

		public CodeValue RegistrationState
		{
			get
			{
				return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RegistrationState");
			}
		}

		/// <summary>
		/// Reference-style members convert the stored field value to the domain object on read and
		/// hand the object to ValueWriter on write.
		/// </summary>
		public IesDictionaries.Sex Sex
		{
			get
			{
				return (IesDictionaries.Sex)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Sex"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Sex"), value);
			}
		}

		public ZagsDeadInfos.ZagsDeadInfo ZagsDeadInfo
		{
			get
			{
				return (ZagsDeadInfos.ZagsDeadInfo)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ZagsDeadInfo"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ZagsDeadInfo"), value);
			}
		}

		public EntityCollection AttachmentInfos
		{
			get
			{
				return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "AttachmentInfos");
			}
		}

		public EntityCollection InsuredContacts
		{
			get
			{
				return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredContacts");
			}
		}

		public EntityCollection InsuredPolicies
		{
			get
			{
				return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredPolicys");
			}
		}

		public EntityCollection EmployedInfos
		{
			get
			{
				return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "EmployedInfos");
			}
		}

		public EntityCollection DeathInfos
		{
			get
			{
				return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "DeathInfos");
			}
		}

		/// <summary>
		/// With fill left true the new record is created filled; with a session the record belongs
		/// to that session, otherwise it is made by EntityFactory without one.
		/// </summary>
		public static InsuredPerson GetInstance(bool fill = true, Session session = null)
		{
			if (session == null)
			{
				return (InsuredPerson)EntityFactory.Create("IES.INSURED", fill);
			}
			return (InsuredPerson)EntityLoader.Create(session, "IES.INSURED", fill);
		}

		/// <summary>
		/// With no session the key is loaded through EntityCreator; with one the record is looked
		/// up in that session through EntityFinder.
		/// </summary>
		public static InsuredPerson LoadByKey(object key, Session session = null)
		{
			if (session == null)
			{
				return (InsuredPerson)EntityCreator.Load("IES.INSURED", key);
			}
			return (InsuredPerson)EntityFinder.Find(session, "IES.INSURED", key);
		}

		/// <summary>
		/// Applies default values first and only then writes 1 and 0 into the first and second
		/// default fields, so those two writes are not replaced by the defaults.
		/// </summary>
		protected override void InitializeRelations()
		{
			DefaultValues.Apply(this);
			CodeWriter.Write(DefaultFieldAccess.GetFirstField(this), 1);
			CodeWriter.Write(DefaultFieldAccess.GetSecondField(this), 0);
		}

		/// <summary>
		/// The CalcENPCore field gets its value from CalculatedValues and returns early, skipping
		/// the default setter used for every other field.
		/// </summary>
		protected override void SetValueCore(FieldContext focusField, FieldName fieldName)
		{
			if (TextCompare.AreEqual(FieldNameText.GetText(FieldContextAccess.GetFieldName(focusField)), "CalcENPCore"))
			{
				ValueWriter.SetValue(focusField, CalculatedValues.GetValue(this));
				return;
			}
			DefaultValueSetter.SetValue(this, focusField, fieldName);
		}

		/// <summary>
		/// SnilsField is appended to the result only when the context is the validation-context
		/// type that ValidateSnils takes.
		/// </summary>
		public override f66a78535f394dee8f973086ff9aeca8.ValidationResult Validate(__n80f474ed0ca38e45698de3c5.ValidationContext context)
		{
			f66a78535f394dee8f973086ff9aeca8.ValidationResult result = QueryBuilder.Build(this, context);
			if (context is __nb4e874d8b55b362c48396b2b.ValidationContext)
			{
				MemberAppender.Append(result, SnilsField);
			}
			return result;
		}

		protected override __n7cd98456cb1672a09b5420af.ValidationResult ValidateSnils(__nb4e874d8b55b362c48396b2b.ValidationContext context)
		{
			__n7cd98456cb1672a09b5420af.ValidationResult result = BaseValidation.Validate(this, context);
			// Stays empty unless the SNILS is present and differs from the all-zero placeholder,
			// and the format checks below depend on that.
			string PropNameForCalc = string.Empty;
			if (!ValueChecks.IsEmpty(SnilsReader.Read(this)) && TextCompare.AreDifferent(StringFormatter.ToText(SnilsReader.Read(this)), "000-000-000 00"))
			{
				PropNameForCalc = StringFormatter.ToText(SnilsReader.Read(this));
				// Searches other insured records with the same SNILS (the person's own stored row is
				// left out). One row is enough to report a duplicate, and FIO is fetched only to name
				// the existing person in the message.
				RuleQuery snilssearch = new RuleQuery();
				QuerySetup.SetObjectName(snilssearch, "IES.INSURED");
				ParameterSet snilsCondition = new ParameterSet();
				// The condition is an exact match on the formatted SNILS text, so the same number
				// stored with different separators would not be found.
				snilsCondition.Add(new ConditionExpression((ParameterValue)SnilsField, (ParameterValue)new ConstantValue((object)PropNameForCalc)));
				snilsCondition.Add(new ConditionExpression((ParameterValue)InsuredIdField, (ParameterValue)new ConstantValue((object)InsuredId.Value), CompareOperator.NotEqual));
				((IExpressionHolder)snilssearch).Condition = snilsCondition;
				((IExpressionHolder)snilssearch).RowLimit = 1;
				snilssearch.ResultField = FioField;
				QueryResultSet found = QueryExecutor.Execute(snilssearch);
				if (((List<object[]>)found).Count > 0)
				{
					// Row 0, column 0 is the FIO, the only result field requested.
					ValidationMessages.Add(result, this, SnilsField, TextFormat.Format("Уже существует застрахованный с указанным СНИЛС-ом. ФИО: {0}", ResultReader.GetValue(found, 0, 0)));
				}
			}
			else if (ValueChecks.IsEmpty(SnilsReader.Read(this)))
			{
				// The message says SNILS is a required field; PropNameForCalc is still empty here,
				// so the final else also adds its format message.
				ValidationMessages.Add(result, this, SnilsField, "СНИЛС обязательное поле!");
			}
			// Blank after removing hyphens and spaces means empty or all-zero input, which falls
			// through to the format message in the else branch.
			if (!BlankCheck.IsBlank(TextCleaner.Clean(SeparatorRemover.Remove(PropNameForCalc, '-', ' '))) && TextCompare.AreDifferent(StringFormatter.ToText(SnilsReader.Read(this)), "000-000-000 00"))
			{
				// The pattern demands exactly three, three, three and two digits with a hyphen,
				// hyphen, and single space between them.
				if (!TextCompare.Matches(StringFormatter.ToText(SnilsReader.Read(this)), "^[0-9]{3}-[0-9]{3}-[0-9]{3} [0-9]{2}$"))
				{
					ValidationMessages.Add(result, this, SnilsField, "СНИЛС должен содержать только цифры в формате XXX-XXX-XXX XX");
				}
				else
				{
					// Splitting on the space and the hyphen turns a matched value such as
					// 123-456-789 01 into the four digit groups the checksum check takes.
					string[] snils_splt = TextSplitter.Split(PropNameForCalc, new char[] {
								' ',
								'-'});
					if (!SnilsChecksum.IsValid(NumberParser.Parse(snils_splt[0]), NumberParser.Parse(snils_splt[1]), NumberParser.Parse(snils_splt[2]), NumberParser.Parse(snils_splt[3])))
					{
						ValidationMessages.Add(result, this, SnilsField, "Неверно введен СНИЛС. Не совпадает контрольная сумма. Проверьте правильность ввода.");
					}
				}
			}
			else
			{
				// The message asks for the SNILS in the XXX-XXX-XXX XX format.
				ValidationMessages.Add(result, this, SnilsField, "Неправильный формат СНИЛСа. Введите СНИЛС в формате XXX-XXX-XXX XX.");
			}
			return result;
		}

		/// <summary>
		/// Returns null unless sex is set and a birthday is present.
		/// </summary>
		public string BuildDateCode()
		{
			if (ValuePresence.IsSet(FieldValueReader.Read(EntityAccess.GetFields(this), SexField)) && DatePresence.HasValue(BirthdayReader.Read(this)))
			{
				// Month plus 20 for years up to 1950, plus 40 for 1951–2000, unchanged after 2000,
				// then subtracted from 99. Example: March 1985 gives 3 + 40 = 43, then 99 - 43 =
				// 56.
				int ses = DateParts.GetMonth(BirthdayReader.Read(this));
				if (DateParts.GetYear(BirthdayReader.Read(this)) <= 1950)
				{
					ses += 20;
				}
				else if (DateParts.GetYear(BirthdayReader.Read(this)) <= 2000)
				{
					ses += 40;
				}
				ses = 99 - ses;
				// The day gets 50 added when the sex converts to 1, then is subtracted from 99.
				// Example: day 15 with sex 1 gives 65, then 34.
				int dy = DateConverter.ToDate(BirthdayReader.Read(this)).Day;
				if (NumberConverter.ToInt32(SexConverter.Convert(SexReader.Read(this))) == 1)
				{
					dy += 50;
				}
				dy = 99 - dy;
				StringBuilder sb = new StringBuilder();
				BuilderAppender.Append(sb, TextPadding.Pad(ses.ToString(), 2, '0'));
				// The year is subtracted from 9999, padded to four characters, and its characters
				// are written in reverse order. Example: 1985 gives 8014, written as 4108.
				char[] ch = CharConverter.ToChars(TextPadding.Pad((9999 - DateParts.GetYear(BirthdayReader.Read(this))).ToString(), 4, '0'));
				// Together with the month and day parts, the example birthday 15 March 1985 with
				// sex 1 yields 56410834.
				BuilderFormatter.AppendFormat(sb, "{0}{1}{2}{3}", new object[] { ch[3], ch[2], ch[1], ch[0] });
				BuilderAppender.Append(sb, TextPadding.Pad(dy.ToString(), 2, '0'));
				return BuilderText.ToText(sb);
			}
			return null;
		}

		public AttachmentInfo ActualAttachment
		{
			get
			{
				return (AttachmentInfo)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ActualAttachment"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ActualAttachment"), value);
			}
		}

		public InsurancePolicyRecord ActualInsuredPolicy
		{
			get
			{
				return (InsurancePolicyRecord)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ActualInsuredPolicy"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ActualInsuredPolicy"), value);
			}
		}

		/// <summary>
		/// Runs once before first use of the type, so the FieldName keys are set before any query
		/// or validation reads them; each string matches the key its property getter uses, e.g.
		/// InsuredPolicys for InsuredPoliciesField.
		/// </summary>
		static InsuredPerson()
		{
			InsuredIdField = new FieldName("InsuredID");
			LastNameField = new FieldName("LastName");
			FirstNameField = new FieldName("FirstName");
			PatronymicField = new FieldName("Patronymic");
			SnilsField = new FieldName("SNILS");
			TfomsIdField = new FieldName("TFOMS_ID");
			BirthdayField = new FieldName("Birthday");
			DateDeathField = new FieldName("DateDeath");
			PhotoField = new FieldName("Photo");
			EnpField = new FieldName("ENP");
			FioField = new FieldName("FIO");
			SendSignedField = new FieldName("SendSigned");
			UecField = new FieldName("UEC");
			UecStatusField = new FieldName("UECStatus");
			CreateDateTimeField = new FieldName("CreateDateTime");
			EditDateField = new FieldName("EditDate");
			TrueBirthdayField = new FieldName("TrueBirhday");
			DostField = new FieldName("DOST");
			RegistrationStateField = new FieldName("RegistrationState");
			SexField = new FieldName("Sex");
			ActualAttachmentField = new FieldName("ActualAttachment");
			ActualInsuredPolicyField = new FieldName("ActualInsuredPolicy");
			ZagsDeadInfoField = new FieldName("ZagsDeadInfo");
			AttachmentInfosField = new FieldName("AttachmentInfos");
			InsuredContactsField = new FieldName("InsuredContacts");
			InsuredPoliciesField = new FieldName("InsuredPolicys");
			EmployedInfosField = new FieldName("EmployedInfos");
			DeathInfosField = new FieldName("DeathInfos");
			CalcEnpCoreField = new FieldName("CalcENPCore");
		}
	}
}
