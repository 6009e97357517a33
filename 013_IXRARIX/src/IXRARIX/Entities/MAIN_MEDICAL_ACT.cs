/*
 * Defines the GEst data object for a summary medical expertise act. It provides attribute-name
 * constants, typed accessors over the base Fields collection, factory methods, creation defaults,
 * required load paths and a trimmed command set. Its calculated attributes aggregate over the
 * child MedicalActs. MainActType picks which request-item list of each child is read: 0 reads MEK,
 * 1 reads MEE and 2 reads EKMP. Each result is cached in an instance field on its first
 * calculation, and later calculations reuse that cache instead of walking the children again.
 */
using System;
using GEst;
using GEst.Expression;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities 
{
	[Serializable]
	public class MAIN_MEDICAL_ACT : IESDataObject
	{
		#region Constants

		/// <summary>
		/// The prefix follows the kind of field the name is cast to below: a for scalar fields, ch
		/// for choice fields, p for object references and c for child lists.
		/// </summary>
		public const string aMainMedicalActID = "MainMedicalActID";

		public const string aNumber = "Number";

		public const string aIsConfirm = "IsConfirm";

		public const string aDatePost = "DatePost";

		public const string aDateConfirm = "DateConfirm";

		public const string aDateOfPay = "DateOfPay";

		public const string aIsArchive = "IsArchive";

		public const string aExpertiseDate = "ExpertiseDate";

		public const string aAdditionalNumber = "AdditionalNumber";

		public const string aNumberByTypeInYear = "NumberByTypeInYear";

		public const string aNumberInYear = "NumberInYear";

		public const string chMainActType = "MainActType";

		public const string pMedicalRequest = "MedicalRequest";

		public const string pF006ControlType = "F006ControlType";

		public const string pWorker = "Worker";

		public const string cMedicalActs = "MedicalActs";

		/// <summary>
		/// ItemsCount, ActSum, MedicalRequestItems, MedicalErrors and IsSended have no accessor
		/// here, and their values are produced only in CalculateAttribute.
		/// </summary>
		public const string aItemsCount = "ItemsCount";

		public const string aActSum = "ActSum";

		public const string cMedicalRequestItems = "MedicalRequestItems";

		public const string cMedicalErrors = "MedicalErrors";

		public const string chIsSended = "IsSended";

		#endregion

		#region Static Fields

		/// <summary>
		/// StepString forms of the same names, used to build Path entries such as those in
		/// GetRequiredAttributes.
		/// </summary>
		public static readonly StepString siaMainMedicalActID = new StepString(aMainMedicalActID);

		public static readonly StepString siaNumber = new StepString(aNumber);

		public static readonly StepString siaIsConfirm = new StepString(aIsConfirm);

		public static readonly StepString siaDatePost = new StepString(aDatePost);

		public static readonly StepString siaDateConfirm = new StepString(aDateConfirm);

		public static readonly StepString siaDateOfPay = new StepString(aDateOfPay);

		public static readonly StepString siaIsArchive = new StepString(aIsArchive);

		public static readonly StepString siaExpertiseDate = new StepString(aExpertiseDate);

		public static readonly StepString siaAdditionalNumber = new StepString(aAdditionalNumber);

		public static readonly StepString siaNumberByTypeInYear = new StepString(aNumberByTypeInYear);

		public static readonly StepString siaNumberInYear = new StepString(aNumberInYear);

		public static readonly StepString sichMainActType = new StepString(chMainActType);

		public static readonly StepString sipMedicalRequest = new StepString(pMedicalRequest);

		public static readonly StepString sipF006ControlType = new StepString(pF006ControlType);

		public static readonly StepString sipWorker = new StepString(pWorker);

		public static readonly StepString sicMedicalActs = new StepString(cMedicalActs);

		public static readonly StepString siaItemsCount = new StepString(aItemsCount);

		public static readonly StepString siaActSum = new StepString(aActSum);

		public static readonly StepString sicMedicalRequestItems = new StepString(cMedicalRequestItems);

		public static readonly StepString sicMedicalErrors = new StepString(cMedicalErrors);

		public static readonly StepString sichIsSended = new StepString(chIsSended);

		#endregion

		#region Public Static Constants

		/// <summary>
		/// Values written to the calculated IsSended choice: 1 when a Worker is set, 0 otherwise.
		/// </summary>
		public static class _IsSended
		{
			public const int
				_0 = 0,
				_1 = 1;
		} 

		/// <summary>
		/// MainActType choices as tested in CalculateAttribute: 0 selects the MEK lists, 1 the MEE
		/// lists and 2 the EKMP lists.
		/// </summary>
		public static class _MainActType
		{
			public const int
				_0 = 0,
				_1 = 1,
				_2 = 2;
		} 

		#endregion

		#region Object Model

		public const string ObjectDescription = "Акт медицинской экспертизы (Сводный)";

		/// <summary>
		/// Entity name passed to the static GetInstance factories, the same string the
		/// parameterless constructor gives to the base.
		/// </summary>
		public const string _Entity = "IXRARIX.MAIN_MEDICAL_ACT";

		#endregion

		#region Constructors

		public MAIN_MEDICAL_ACT() 
			: base("IXRARIX.MAIN_MEDICAL_ACT")
		{
		}

		/// <summary>
		/// Used by the parameterless KernelGetObject, so a new object keeps this instance's
		/// DataName rather than always using _Entity.
		/// </summary>
		protected MAIN_MEDICAL_ACT(string DataName) 
			: base(DataName)
		{
		} 

		protected MAIN_MEDICAL_ACT(IObjectDescription od, Apartment apartment, object pkValue) 
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Serialization constructor that pairs with the [Serializable] attribute and forwards to
		/// the base.
		/// </summary>
		protected MAIN_MEDICAL_ACT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
			: base(info, context)
		{
		}

		#endregion

		#region Kernel overloads 

		/// <summary>
		/// Base-class hooks that create objects of this concrete type when it builds or loads an
		/// instance.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new MAIN_MEDICAL_ACT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new MAIN_MEDICAL_ACT(this.DataName);
		}

		#endregion

		#region Fields
		
		/// <summary>
		/// Первичный ключ
		/// </summary>
		 
		public GuidField MainMedicalActID 
		{
			get { return ((GEst.Common.Fields.GuidField)Fields[aMainMedicalActID]); }
		}
		/// <summary>
		/// Номер
		/// </summary>
		 
		public StringField Number 
		{
			get { return ((GEst.Common.Fields.StringField)Fields[aNumber]); }
		}
		/// <summary>
		/// Подтвержден
		/// </summary>
		 
		public BoolField IsConfirm 
		{
			get { return ((GEst.Common.Fields.BoolField)Fields[aIsConfirm]); }
		}
		/// <summary>
		/// Дата форм.
		/// </summary>
		 
		public DateTimeField DatePost 
		{
			get { return ((GEst.Common.Fields.DateTimeField)Fields[aDatePost]); }
		}
		/// <summary>
		/// Дата подтв.
		/// </summary>
		 
		public DateTimeField DateConfirm 
		{
			get { return ((GEst.Common.Fields.DateTimeField)Fields[aDateConfirm]); }
		}
		/// <summary>
		/// Дата оплаты
		/// </summary>
		 
		public DateTimeField DateOfPay 
		{
			get { return ((GEst.Common.Fields.DateTimeField)Fields[aDateOfPay]); }
		}
		/// <summary>
		/// Архивный
		/// </summary>
		 
		public BoolField IsArchive 
		{
			get { return ((GEst.Common.Fields.BoolField)Fields[aIsArchive]); }
		}
		/// <summary>
		/// Дата экспертизы
		/// </summary>
		 
		public DateTimeField ExpertiseDate 
		{
			get { return ((GEst.Common.Fields.DateTimeField)Fields[aExpertiseDate]); }
		}
		/// <summary>
		/// Дополнительный номер
		/// </summary>
		 
		public StringField AdditionalNumber 
		{
			get { return ((GEst.Common.Fields.StringField)Fields[aAdditionalNumber]); }
		}
		/// <summary>
		/// Номер по типу в год
		/// </summary>
		 
		public StringField NumberByTypeInYear 
		{
			get { return ((GEst.Common.Fields.StringField)Fields[aNumberByTypeInYear]); }
		}
		/// <summary>
		/// Номер в году
		/// </summary>
		 
		public StringField NumberInYear 
		{
			get { return ((GEst.Common.Fields.StringField)Fields[aNumberInYear]); }
		}
		/// <summary>
		/// Тип сводного акта
		/// </summary>
		 
		public ChoiceField MainActType 
		{
			get { return ((GEst.Common.Fields.ChoiceField)Fields[chMainActType]); }
		}
		/// <summary>
		/// Медицинская заявка
		/// </summary>
		 
		public MEDICAL_REQUEST MedicalRequest 
		{
			// The getter casts the stored Value, so it returns null when no request is set.
			get { return ((MEDICAL_REQUEST)(Fields[pMedicalRequest].Value)); }
			set { Fields[pMedicalRequest].Value = value; }
		}
		/// <summary>
		/// Тип контроля
		/// </summary>
		 
		public F006_CONTROL_TYPE F006ControlType 
		{
			get { return ((F006_CONTROL_TYPE)(Fields[pF006ControlType].Value)); }
			set { Fields[pF006ControlType].Value = value; }
		}
		/// <summary>
		/// Сотрудник, отправивший акт на экспертизу
		/// </summary>
		 
		public WORKER Worker 
		{
			// The IsSended calculation tests this getter for null.
			get { return ((WORKER)(Fields[pWorker].Value)); }
			set { Fields[pWorker].Value = value; }
		}

		/// <summary>
		/// Медицинские акты
		/// </summary>
		 
		public ChildList MedicalActs
		{
			get { return ((ChildList)Fields[cMedicalActs]); }
		}
		#endregion

		#region Instance managment

		/// <summary>
		/// Without an apartment the static BaseObject factory is used; otherwise the given
		/// apartment creates the instance.
		/// </summary>
		public static MAIN_MEDICAL_ACT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (MAIN_MEDICAL_ACT)(BaseObject.GetInstance(_Entity, isNew));
			else
				return (MAIN_MEDICAL_ACT)(apartment.GetInstance(_Entity, isNew));
		}

		/// <summary>
		/// Loads by primary key. A bool argument binds to the overload above, because bool matches
		/// exactly before any conversion to object.
		/// </summary>
		public static MAIN_MEDICAL_ACT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (MAIN_MEDICAL_ACT)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (MAIN_MEDICAL_ACT)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Calcutable Support

		/// <summary>
		/// Caches for the calculated attributes. A null list or a zero number means "not yet
		/// computed", so a real total or count of zero is recomputed on every request.
		/// </summary>
		ChildList icMedicalRequestList = null;

		ChildList icMedicalErrorList = null;

		decimal iaSum = 0;

		int iaCount = 0;

		#endregion

		#region Initialize

		protected override void Initialize()
		{
			base.Initialize();

			// New acts start unarchived and unconfirmed, with DatePost set to the time from
			// LocalConfiguration.
			IsArchive.Value = false;
			IsConfirm.Value = false;
			DatePost.Value = LocalConfiguration.GetDateTime();
		}

		#endregion

		#region Required Attributes

		/// <summary>
		/// Worker, IsArchive and IsConfirm are always required. Only under a
		/// CommandValidationContext does it also require each child act's MtrSchetOutLinks and the
		/// Status of the SCHET reached through each link's MtrSchetOut.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			var list = base.GetRequiredAttributes(context);

			list.Add(sipWorker);
			list.Add(siaIsArchive);
			list.Add(siaIsConfirm);

			if (context is CommandValidationContext)
			{
				list.Add(new Path(sicMedicalActs, MEDICAL_ACT.sicMtrSchetOutLinks));
				list.Add(new Path(sicMedicalActs, MEDICAL_ACT.sicMtrSchetOutLinks, MTR_SCHET_OUT_LINK.sipMtrSchetOut, SCHET.sichStatus));
			}

			return list;
		}

		#endregion

		#region Commands

		/// <summary>
		/// Starts from the base command set and removes the command named NewObjectCommandName, so
		/// this entity offers no new-object command.
		/// </summary>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			base.DefineCommands(collection, bo, context, requestType);
			collection.RemoveByName(NewObjectCommandName);

		}

		#endregion

		#region Calculation Support

		/// <summary>
		/// Dispatches on the attribute's name. Names not handled here fall through to the base
		/// calculation.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			switch (of.Description.Name)
			{
				case cMedicalRequestItems:
					// On the first call the field's own ChildList becomes the cache and is filled
					// from the children. Later calls copy the cached items into whatever list the
					// field then holds. Example: with type 1 and two acts holding 3 and 2 MEE
					// items, the list gets 5 items.
					if (icMedicalRequestList == null)
					{
						icMedicalRequestList = (ChildList)of.Value;

						foreach (MEDICAL_ACT item in MedicalActs)
						{
							// A MainActType outside 0, 1 and 2 adds nothing, leaving the list
							// empty.
							if (MainActType.Value == 1)
							{
								foreach (MEDICAL_REQUEST_ITEM request in item.MedicalRequestItemsMEE)
								{ 
									icMedicalRequestList.Add(request);
								}
							}
							else if (MainActType.Value == 2)
							{
								foreach (MEDICAL_REQUEST_ITEM request in item.MedicalRequestItemsEKMP)
								{
									icMedicalRequestList.Add(request);
								}
							}
							else if (MainActType.Value == 0)
							{
								foreach (MEDICAL_REQUEST_ITEM request in item.MedicalRequestItemsMEK)
								{
									icMedicalRequestList.Add(request);
								}
							}
						}
					}
					else
					{
						var bo = (ChildList)of.Value;

						foreach (BaseObject item in icMedicalRequestList)
						{ 
							bo.Add(item);
						}
					}
					break;
					
				// Same caching scheme as the request items, one level deeper: every MedicalError
				// of every selected request item is collected.
				case cMedicalErrors:
					if (icMedicalErrorList == null)
					{
						icMedicalErrorList = (ChildList)of.Value;

						foreach (MEDICAL_ACT item in MedicalActs)
						{
							if (MainActType.Value == 1)
							{
								foreach (MEDICAL_REQUEST_ITEM request in item.MedicalRequestItemsMEE)
								{
									foreach (MEDICAL_ERROR error in request.MedicalErrors)
									{
										icMedicalErrorList.Add(error);
									}
								}
							}
							else if (MainActType.Value == 2)
							{
								foreach (MEDICAL_REQUEST_ITEM request in item.MedicalRequestItemsEKMP)
								{
									foreach (MEDICAL_ERROR error in request.MedicalErrors)
									{
										icMedicalErrorList.Add(error);
									}
								}
							}
							else if (MainActType.Value == 0)
							{
								foreach (MEDICAL_REQUEST_ITEM request in item.MedicalRequestItemsMEK)
								{
									foreach (MEDICAL_ERROR error in request.MedicalErrors)
									{
										icMedicalErrorList.Add(error);
									}
								}
							}
						}
					}
					else
					{
						var ls = (ChildList)of.Value;

						foreach (BaseObject item in icMedicalErrorList)
						{
							ls.Add(item);
						}
					}
					break;

				// The total is each child's ActSum, plus FineSum of each MEE item for type 1 or
				// each EKMP item for type 2. Type 0 adds no fines. Example: acts of 100 and 50,
				// type 1, with fines of 10 and null give 160.
				case aActSum:
					if (iaSum == 0) 
					{
						foreach (MEDICAL_ACT item in MedicalActs)
						{
							iaSum += item.ActSum.Value;

							if (MainActType.Value == 1)
							{
								foreach (MEDICAL_REQUEST_ITEM request in item.MedicalRequestItemsMEE)
								{
									// Fines that are missing or null are skipped rather than
									// added.
									if(request.FineSum != null && !request.FineSum.IsNull)
									iaSum += request.FineSum.Value;
								}
							}
							else if (MainActType.Value == 2)
							{
								foreach (MEDICAL_REQUEST_ITEM request in item.MedicalRequestItemsEKMP)
								{
									if(request.FineSum != null && !request.FineSum.IsNull)
									iaSum += request.FineSum.Value;
								}
							}
						}
						of.Value = iaSum;
					}
					else
					{
						of.Value = iaSum;
					}
					
					break;

				case aItemsCount:
					// Counts the items of the list that MainActType selects. Example: type 0 with
					// children holding 4 and 0 MEK items gives 4.
					if (iaCount == 0)
					{ 
						foreach(MEDICAL_ACT item in MedicalActs)
						{
							if (MainActType.Value == 1)
							{
								iaCount = iaCount + item.MedicalRequestItemsMEE.Count;
							}
							else if (MainActType.Value == 2)
							{
								iaCount = iaCount + item.MedicalRequestItemsEKMP.Count;
							}
							else if (MainActType.Value == 0)
							{
								iaCount = iaCount + item.MedicalRequestItemsMEK.Count;
							}
						}
						of.Value = iaCount;
					}
					else
					{ 
						of.Value = iaCount;
					}
					break;

				case chIsSended:
					// Being sent is judged only by whether a Worker reference is set.
					if (Worker != null)
					{
						of.Value = _IsSended._1;
					}
					else 
					{
						of.Value = _IsSended._0; 
					}
					break;
				// Every attribute without a case above keeps the base class's calculation.
				default:
					base.CalculateAttribute(of, step);
					break;
			}
		}

		#endregion
	}
}
