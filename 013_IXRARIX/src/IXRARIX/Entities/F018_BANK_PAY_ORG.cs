/*
 * Maps one record of the IES.F018_BANK_PAY_ORG entity to typed properties. Most are string fields
 * read from the base Fields collection; PersonalAccountIncomeAdmin is a boolean, DateBeg and
 * DateEnd are dates, and AccountType is a choice. OrgCod and BillCod differ: they return the Value
 * of their fields cast to F019_PERS_ACC_ORG and F017_BILL_TYPES, which links this record to those
 * entities. Instances come from the GetInstance overloads, globally or per Apartment, and
 * Initialize sets PersonalAccountIncomeAdmin to false after the base setup. Unlike the other three
 * entities here, it is not declared IFederalDictionary.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using Newtonsoft.Json;

namespace IXRARIX.Entities
{
	[Serializable()]
	public class F018_BANK_PAY_ORG : IESDataObject
	{
		/// <summary>
		/// Name constants for Fields lookups. The a prefix marks plain fields, ch marks the
		/// AccountType choice, and p marks the two fields whose Value holds a linked entity.
		/// </summary>
		public const string aF018BankPayOrgID = "F018BankPayOrgID";
		public const string aIDZAP = "IDZAP";
		public const string aTF_OKATO = "TF_OKATO";
		public const string aAccountNum = "AccountNum";
		public const string aBankBik = "BankBik";
		public const string aCorrAccount = "CorrAccount";
		public const string aBankName = "BankName";
		public const string aInn = "Inn";
		public const string aKPP = "KPP";
		public const string aSta_Character = "Sta_Character";
		public const string aTofkBik = "TofkBik";
		public const string aTofkCode = "TofkCode";
		public const string aTofkName = "TofkName";
		public const string aPersonalAccount = "PersonalAccount";
		public const string aFunctionPersonalAccount = "FunctionPersonalAccount";
		public const string aNameAgency = "NameAgency";
		public const string aPersonalAccountIncomeAdmin = "PersonalAccountIncomeAdmin";
		public const string aInnIncomeAdmin = "InnIncomeAdmin";
		public const string aNameIncomeAdmin = "NameIncomeAdmin";
		public const string aCodeTofk = "CodeTofk";
		public const string aKppIncomeAdmin = "KppIncomeAdmin";
		public const string aDateBeg = "DateBeg";
		public const string aDateEnd = "DateEnd";
		public const string chAccountType = "AccountType";
		public const string pOrgCod = "OrgCod";
		public const string pBillCod = "BillCod";
		public const string ObjectDescription = @"Справочник реквизитов организаций, осуществляющх оплату медицинской помощи по обязательному медицинскому страхованию";
		public const string _Entity = @"IES.F018_BANK_PAY_ORG";

		public F018_BANK_PAY_ORG()
			: base(_Entity)
		{
		}

		protected F018_BANK_PAY_ORG(string DataName)
			: base(DataName)
		{
		}

		protected F018_BANK_PAY_ORG(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Forwards runtime deserialization data unchanged to the base constructor.
		/// </summary>
		protected F018_BANK_PAY_ORG(System.Runtime.Serialization.SerializationInfo info, StreamingContext context):
		 base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F018_BANK_PAY_ORG(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// Builds an empty object under this instance's DataName rather than _Entity, so an
			// object created through the protected string constructor keeps its own entity name.
			return new F018_BANK_PAY_ORG(this.DataName);
		}

		public GuidField F018BankPayOrgID
		{
			get
			{
				return (GuidField)this.Fields[aF018BankPayOrgID];
			}
		}

		/// <summary>
		/// Accessors like this return the field object itself, so callers read or assign through
		/// its Value, as Initialize does.
		/// </summary>
		public StringField IDZAP
		{
			get
			{
				return (StringField)this.Fields[aIDZAP];
			}
		}

		public StringField TF_OKATO
		{
			get
			{
				return (StringField)this.Fields[aTF_OKATO];
			}
		}

		public StringField AccountNum
		{
			get
			{
				return (StringField)this.Fields[aAccountNum];
			}
		}

		public StringField BankBik
		{
			get
			{
				return (StringField)this.Fields[aBankBik];
			}
		}

		public StringField CorrAccount
		{
			get
			{
				return (StringField)this.Fields[aCorrAccount];
			}
		}

		public StringField BankName
		{
			get
			{
				return (StringField)this.Fields[aBankName];
			}
		}

		public StringField Inn
		{
			get
			{
				return (StringField)this.Fields[aInn];
			}
		}

		public StringField KPP
		{
			get
			{
				return (StringField)this.Fields[aKPP];
			}
		}

		public StringField Sta_Character
		{
			get
			{
				return (StringField)this.Fields[aSta_Character];
			}
		}

		public StringField TofkBik
		{
			get
			{
				return (StringField)this.Fields[aTofkBik];
			}
		}

		public StringField TofkCode
		{
			get
			{
				return (StringField)this.Fields[aTofkCode];
			}
		}

		public StringField TofkName
		{
			get
			{
				return (StringField)this.Fields[aTofkName];
			}
		}

		public StringField PersonalAccount
		{
			get
			{
				return (StringField)this.Fields[aPersonalAccount];
			}
		}

		public StringField FunctionPersonalAccount
		{
			get
			{
				return (StringField)this.Fields[aFunctionPersonalAccount];
			}
		}

		public StringField NameAgency
		{
			get
			{
				return (StringField)this.Fields[aNameAgency];
			}
		}

		/// <summary>
		/// The only boolean field here, and the one Initialize gives a default.
		/// </summary>
		public BoolField PersonalAccountIncomeAdmin
		{
			get
			{
				return (BoolField)this.Fields[aPersonalAccountIncomeAdmin];
			}
		}

		public StringField InnIncomeAdmin
		{
			get
			{
				return (StringField)this.Fields[aInnIncomeAdmin];
			}
		}

		public StringField NameIncomeAdmin
		{
			get
			{
				return (StringField)this.Fields[aNameIncomeAdmin];
			}
		}

		public StringField CodeTofk
		{
			get
			{
				return (StringField)this.Fields[aCodeTofk];
			}
		}

		public StringField KppIncomeAdmin
		{
			get
			{
				return (StringField)this.Fields[aKppIncomeAdmin];
			}
		}

		public DateTimeField DateBeg
		{
			get
			{
				return (DateTimeField)this.Fields[aDateBeg];
			}
		}

		public DateTimeField DateEnd
		{
			get
			{
				return (DateTimeField)this.Fields[aDateEnd];
			}
		}

		public ChoiceField AccountType
		{
			get
			{
				return (ChoiceField)this.Fields[chAccountType];
			}
		}

		/// <summary>
		/// Reads the field's Value, not the field object. A null Value casts to null, while a Value
		/// of another type throws InvalidCastException.
		/// </summary>
		public F019_PERS_ACC_ORG OrgCod
		{
			get
			{
				return (F019_PERS_ACC_ORG)this.Fields[pOrgCod].Value;
			}
			set
			{
				// Stores the entity object itself in the field's Value, which the getter casts
				// back.
				this.Fields[pOrgCod].Value = value;
			}
		}

		/// <summary>
		/// Same pattern as OrgCod, linking to an F017_BILL_TYPES record.
		/// </summary>
		public F017_BILL_TYPES BillCod
		{
			get
			{
				return (F017_BILL_TYPES)this.Fields[pBillCod].Value;
			}
			set
			{
				this.Fields[pBillCod].Value = value;
			}
		}

		/// <summary>
		/// GetInstance() binds here with isNew true and no apartment, going to
		/// BaseObject.GetInstance. With an apartment, the request goes to apartment.GetInstance
		/// instead.
		/// </summary>
		public static F018_BANK_PAY_ORG GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (F018_BANK_PAY_ORG)BaseObject.GetInstance(_Entity, isNew);
			
			return (F018_BANK_PAY_ORG)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by key. Because primaryKey is typed object, a bool passed directly binds to the
		/// overload above instead.
		/// </summary>
		public static F018_BANK_PAY_ORG GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (F018_BANK_PAY_ORG)BaseObject.GetInstance(_Entity, primaryKey);

			return (F018_BANK_PAY_ORG)apartment.GetInstance(_Entity, primaryKey);
		}

			protected override void Initialize()
		{
			// Base initialization runs first, so the false default is set last and stays in place
			// whatever the base step assigned.
			base.Initialize();
            PersonalAccountIncomeAdmin.Value = false;
		}

		/// <summary>
		/// These are the same names as the constants above but as separate literals, including
		/// sichAccountType and the sip entries for the linked fields. Keep them in step when
		/// renaming.
		/// </summary>
		public static readonly StepString siaF018BankPayOrgID = new StepString("F018BankPayOrgID");
		public static readonly StepString siaIDZAP = new StepString("IDZAP");
		public static readonly StepString siaTF_OKATO = new StepString("TF_OKATO");
		public static readonly StepString siaAccountNum = new StepString("AccountNum");
		public static readonly StepString siaBankBik = new StepString("BankBik");
		public static readonly StepString siaCorrAccount = new StepString("CorrAccount");
		public static readonly StepString siaBankName = new StepString("BankName");
		public static readonly StepString siaInn = new StepString("Inn");
		public static readonly StepString siaKPP = new StepString("KPP");
		public static readonly StepString siaSta_Character = new StepString("Sta_Character");
		public static readonly StepString siaTofkBik = new StepString("TofkBik");
		public static readonly StepString siaTofkCode = new StepString("TofkCode");
		public static readonly StepString siaTofkName = new StepString("TofkName");
		public static readonly StepString siaPersonalAccount = new StepString("PersonalAccount");
		public static readonly StepString siaFunctionPersonalAccount = new StepString("FunctionPersonalAccount");
		public static readonly StepString siaNameAgency = new StepString("NameAgency");
		public static readonly StepString siaPersonalAccountIncomeAdmin = new StepString("PersonalAccountIncomeAdmin");
		public static readonly StepString siaInnIncomeAdmin = new StepString("InnIncomeAdmin");
		public static readonly StepString siaNameIncomeAdmin = new StepString("NameIncomeAdmin");
		public static readonly StepString siaCodeTofk = new StepString("CodeTofk");
		public static readonly StepString siaKppIncomeAdmin = new StepString("KppIncomeAdmin");
		public static readonly StepString siaDateBeg = new StepString("DateBeg");
		public static readonly StepString siaDateEnd = new StepString("DateEnd");
		public static readonly StepString sichAccountType = new StepString("AccountType");
		public static readonly StepString sipOrgCod = new StepString("OrgCod");
		public static readonly StepString sipBillCod = new StepString("BillCod");

				/// <summary>
				/// Integer values of the AccountType choice; only 1 and 2 are listed.
				/// </summary>
				public static class _AccountType
		{
		        public const int _1 = 1;
		        public const int _2 = 2;
		}
	}

	
}
