/*
 * Models a complaint by extending INSURED_RIGTH_PROTECT with a registration date, flags and a
 * child list of complaint organisations. Several attributes have no stored property and are filled
 * on demand by CalculateAttribute: the day count, text joins of reason codes, reason names and
 * organisation names, and a flat list of the complaint items of all organisations. Initialize
 * stamps the creating user. GetRequiredAttributes makes CreationDate mandatory during validation.
 * InternalValidate adds rules that tie WorkStatus, CloseDate, NumIRP and the organisations
 * together.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using RaldaVia;
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using System.Xml.Serialization;

namespace IXRARIX.Entities
{
	/// <summary> Объект  - Жалоба
	/// </summary>
	[Serializable]
	public class COMPLAINT : INSURED_RIGTH_PROTECT
	{
		public const string aRegestryDate = "RegestryDate";
		public static readonly StepString siaRegestryDate = new StepString(aRegestryDate);
			
		public const string aNeedMEE = "NeedMEE";
		public static readonly StepString siaNeedMEE = new StepString(aNeedMEE);
			
		public const string aNeedEKMP = "NeedEKMP";
		public static readonly StepString siaNeedEKMP = new StepString(aNeedEKMP);
			
		public const string aUnloadSSTU = "UnloadSSTU";
		public static readonly StepString siaUnloadSSTU = new StepString(aUnloadSSTU);
			
		public const string cComplaintOrganizations = "ComplaintOrganizations";
		public static readonly StepString sicComplaintOrganizations = new StepString(cComplaintOrganizations);

		/// <summary>
		/// The attributes from here to cComplaintItems have no property of their own. Their values
		/// come from CalculateAttribute, which matches on these exact names.
		/// </summary>
		public const string aDaysCount = "DaysCount";
		public static readonly StepString siaDaysCount = new StepString(aDaysCount);

		public const string aCodesasString = "CodesasString";
		public static readonly StepString siaCodesasString = new StepString(aCodesasString);

		public const string aNamesasString = "NamesasString";
		public static readonly StepString siaNamesasString = new StepString(aNamesasString);

		public const string aMOasString = "MOasString";
		public static readonly StepString siaMOasString = new StepString(aMOasString);

		public const string cComplaintItems = "ComplaintItems";
		public static readonly StepString sicComplaintItems = new StepString(cComplaintItems);

		public const string ObjectDescription = "Жалоба";
		public const string _Entity = "IES.COMPLAINT";
	
		public COMPLAINT() :base("IES.COMPLAINT")
		{ }

		protected COMPLAINT(string DataName) :base(DataName)
		{ }

		protected COMPLAINT(IObjectDescription od, Apartment apartment, object pkValue) :base(od, apartment, pkValue)
		{ }

		protected COMPLAINT(SerializationInfo info, StreamingContext context) :base(info, context)
		{ }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new COMPLAINT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new COMPLAINT(DataName);
		}
		
		#region свойства

		public DateTimeField RegestryDate 
		{ 
			get { return (DateTimeField)Fields[aRegestryDate]; }
		}
		public BoolField NeedMEE 
		{ 
			get { return (BoolField)Fields[aNeedMEE]; }
		}
		/// <summary>Копию сохранить в БД "Запросы в СМО по оплате МО за истекший период"</summary>
		public BoolField NeedEKMP 
		{ 
			get { return (BoolField)Fields[aNeedEKMP]; }
		}
		/// <summary>Выгружать в РС</summary>
		public BoolField UnloadSSTU 
		{ 
			get { return (BoolField)Fields[aUnloadSSTU]; }
		}
		public ChildList ComplaintOrganizations 
		{ 
			get { return (ChildList)Fields[cComplaintOrganizations]; }
		}
		#endregion  свойства

		#region GetInstance
		public static COMPLAINT GetInstance(
			bool isNew = true,Apartment apartment = null
			) 
		{			
			if (apartment == null) return (COMPLAINT)BaseObject.GetInstance(_Entity, isNew);
			else return (COMPLAINT)apartment.GetInstance(_Entity, isNew);
		}

		public static COMPLAINT GetInstance(
			object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (COMPLAINT)BaseObject.GetInstance(_Entity, primaryKey);
			else return (COMPLAINT)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Кэширование
		/// <summary>
		/// Holds the ComplaintItems list from its last calculation; whether it is still null tells
		/// CalculateAttribute if this is the first calculation.
		/// </summary>
		private ChildList icComplaintItemList = null;
		#endregion
		#region Переопределение методов

		protected override void Initialize()
		{
			base.Initialize();

			// Runs after base initialization and records the current user as the creator of the
			// complaint.
			CreatorUser = LocalConfiguration.CurrentUser;
		}

		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			var ret = base.GetRequiredAttributes(context);
			// CreationDate becomes required only in a validation context, and DaysCount depends on
			// it because it subtracts from that date.
			if (context is ValidationContext)
			{
				ret.Add(siaCreationDate);
			}
			return ret;
		}

		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			switch (of.Description.Name)
			{
				case aDaysCount:
					// An unfinished complaint (WorkStatus null or 0) counts days up to today's
					// date, and any other status counts up to CloseDate. Days truncates: a
					// complaint created at 18:00 ten calendar days ago gives 9 days 6 hours, so
					// the result is 9.
					if (WorkStatus.IsNull || WorkStatus.Value == 0)
					{
						DateTime CurrentDateTime = LocalConfiguration.GetDateTime();
						TimeSpan dtTime = CurrentDateTime.Date - CreationDate.Value;
						of.Value = dtTime.Days;
					}
					else
					{
						TimeSpan dtTime = CloseDate.Value - CreationDate.Value;
						of.Value = dtTime.Days;
					}
					break;

				case aCodesasString:
					// Joins the reason codes of every item of every organisation with "; " and
					// keeps duplicates, so codes 3, 7, 3 give "3; 7; 3". The separator depends on
					// whether the text so far is empty, so an empty leading code adds no
					// separator. With no organisations the result is an empty string.
					string temCodesString = string.Empty;
					foreach (COMPLAINT_ORGANIZATION c in ComplaintOrganizations)
						foreach (COMPLAINT_ITEM i in c.ComplaintItems)
							temCodesString = $"{temCodesString}{(string.IsNullOrEmpty(temCodesString) ? string.Empty : "; ")}{i.ComplaintReason.Code.Value}";
					of.Value = temCodesString;
					break;

				case aNamesasString:
					// Same join as for the codes, using each reason's Name.
					string temNamesString = string.Empty;
					foreach (COMPLAINT_ORGANIZATION c in ComplaintOrganizations)
						foreach (COMPLAINT_ITEM i in c.ComplaintItems)
							temNamesString = $"{temNamesString}{(string.IsNullOrEmpty(temNamesString) ? string.Empty : "; ")}{i.ComplaintReason.Name.Value}";
					of.Value = temNamesString;
					break;

				case aMOasString:
					string temMOString = string.Empty;
					// Only organisations with a linked F003Mo whose NAM_MOK is not empty
					// contribute; the others are skipped without leaving a gap in the separators.
					foreach (COMPLAINT_ORGANIZATION c in ComplaintOrganizations)
						if (c.F003Mo != null && !c.F003Mo.NAM_MOK.IsEmpty)
							temMOString = $"{temMOString}{(string.IsNullOrEmpty(temMOString) ? string.Empty : "; ")}{c.F003Mo.NAM_MOK.Value}";
					of.Value = temMOString;
					break;

				case cComplaintItems:
					// The first calculation keeps the list object and fills it with the items of
					// all organisations. Later calculations refill the list from the current
					// organisations, so items added or removed afterwards are reflected.
					if (icComplaintItemList == null)
					{
						icComplaintItemList = (ChildList)of.Value;
						var realList = icComplaintItemList.GetRealList();
						foreach (COMPLAINT_ORGANIZATION co in ComplaintOrganizations)
							foreach (COMPLAINT_ITEM I in co.ComplaintItems)
								realList.Add(I);
					}
					else
					{
						// Clearing first keeps the items from being added again on every
						// recalculation.
						icComplaintItemList = (ChildList)of.Value;
						var realList = icComplaintItemList.GetRealList();
						realList.Clear();
						foreach (COMPLAINT_ORGANIZATION co in ComplaintOrganizations)
							foreach (COMPLAINT_ITEM I in co.ComplaintItems)
								realList.Add(I);
					}
					break;

				default:
					// Every other attribute is calculated by the base class.
					base.CalculateAttribute(of, step);
					break;
			}
		}

		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			var ret = base.InternalValidate(context);
			// WorkStatus 1 requires a CloseDate and WorkStatus 0 forbids one; a null status passes
			// both checks.
			if (!WorkStatus.IsNull && WorkStatus.Value == 1 && CloseDate.IsNull)
				ret[this, siaCloseDate] = "Если работа по обращению завершена, то должна быть указана соответствующая дата";
			if (!WorkStatus.IsNull && WorkStatus.Value == 0 && !CloseDate.IsNull)
				ret[this, siaCloseDate] = "Дата завершения указывается только если работа по обращению завершена";
			// When Type is 1 and the complaint is finished with a close date, NumIRP must be
			// filled.
			if (Type.Value == 1 && !WorkStatus.IsNull && WorkStatus.Value == 1 && !CloseDate.IsNull && NumIRP.IsNull)
				ret[this, siaNumIRP] = "Не указан регистрационный номер у завершенного письменного обращения";
			// At least one organisation is required only for a new complaint with no control
			// registration card; saved complaints are not checked.
			if(ComplaintOrganizations.Count == 0 && ControlRegistrationCard == null && IsNew)
				ret[this, sicComplaintOrganizations] = "Должна быть указана хотябы одна организация";
			return ret;
		}

		#endregion
	}
		
}
