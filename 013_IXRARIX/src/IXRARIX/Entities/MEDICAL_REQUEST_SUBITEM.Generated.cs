using System;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Expression;
using RaldaVia.Entities;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Sub-item of a review request item; it adds required paths for validation and styling,
	/// highlight colours and menu commands.
	/// </summary>
	[Serializable]
	public class  MEDICAL_REQUEST_SUBITEM : IESDataObject
	{	
		/// <summary>
		/// The field name keeps the spelling "Reqest", which must match the stored attribute name,
		/// so do not correct it here alone.
		/// </summary>
		public const string aMedicalReqestSubitemID = "MedicalReqestSubitemID";
		public const string aMEEcost = "MEEcost";
		public const string aEKMPcost = "EKMPcost";
		public const string aMainSubItem = "MainSubItem";
		public const string pMedicalRequestItem = "MedicalRequestItem";
		public const string pSchetSluchSum = "SchetSluchSum";
		public const string pSchetSluch = "SchetSluch";
		public const string pMedicalRequest = "MedicalRequest";
		public const string ObjectDescription = "Подчиненная запись заявки";
		public const string _Entity = "IES.MEDICAL_REQUEST_SUBITEM";
		
		public MEDICAL_REQUEST_SUBITEM():
			base("IES.MEDICAL_REQUEST_SUBITEM")
			{
			}

		protected MEDICAL_REQUEST_SUBITEM(string DataName):
			base(DataName)
			{
			}

		protected MEDICAL_REQUEST_SUBITEM(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue):
			base(od, apartment, pkValue)
			{
			}

		protected  MEDICAL_REQUEST_SUBITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):
			base(info, context)
			{
			}

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
			{
			return new MEDICAL_REQUEST_SUBITEM(od, apartment, pkValue);
			}

		protected override BaseObject KernelGetObject()
			{
			return new MEDICAL_REQUEST_SUBITEM(DataName);
			}

		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SUBITEM:MedicalReqestSubitemID</summary>
		public GuidField MedicalReqestSubitemID
			{
			get { return ((GEst.Common.Fields.GuidField)Fields[aMedicalReqestSubitemID]); }
			}

		/// <summary>Сумма по МЭЭ в подчиненной записи заявки.
		/// Если пустое или 0, то в мэк сумма определяется, как сумма в составе случаев</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SUBITEM:MEEcost</summary>
		public DecimalField MEEcost
			{
			get { return ((GEst.Common.Fields.DecimalField)Fields[aMEEcost]); }
			}

		/// <summary>Сумма по ЭКМП в подчиненной записи заявки.
		/// Если пустое или 0, то в ЭКМП сумма определяется, как сумма в составе случаев</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SUBITEM:EKMPcost</summary>
		public DecimalField EKMPcost
			{
			get { return ((GEst.Common.Fields.DecimalField)Fields[aEKMPcost]); }
			}

		/// <summary>Признак, что данная запись подчиненной записи заявки должна быть основной.</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SUBITEM:MainSubItem</summary>
		public BoolField MainSubItem
			{
			get { return ((GEst.Common.Fields.BoolField)Fields[aMainSubItem]); }
			}

		/// <summary>Элемент заявки</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SUBITEM:MedicalRequestItem</summary>
		public MEDICAL_REQUEST_ITEM MedicalRequestItem
			{
			get 
				{
				return (MEDICAL_REQUEST_ITEM)Fields[pMedicalRequestItem].Value;
				}
			set 
				{
				Fields[pMedicalRequestItem].Value = value;
				}
			}

		/// <summary>Сумма по случаю в подчиненной записи заявки. Если пустое, то берется
		///  сумма по случаю выгружавшаяся в заявке</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SUBITEM:SchetSluchSum</summary>
		public SCHET_SLUCH_SUM SchetSluchSum
			{
			get 
				{
				return (SCHET_SLUCH_SUM)Fields[pSchetSluchSum].Value;
				}
			set 
				{
				Fields[pSchetSluchSum].Value = value;
				}
			}

		/// <summary>Случай оплаты обнаруженный при проведении экспертизы</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SUBITEM:SchetSluch</summary>
		public SCHET_SLUCH SchetSluch
			{
			get 
				{
				return (SCHET_SLUCH)Fields[pSchetSluch].Value;
				}
			set 
				{
				Fields[pSchetSluch].Value = value;
				}
			}

		/// <summary>Заявка на проведения ЭКМП</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SUBITEM:MedicalRequest</summary>
		public MEDICAL_REQUEST MedicalRequest
			{
			get 
				{
				return (MEDICAL_REQUEST)Fields[pMedicalRequest].Value;
				}
			set 
				{
				Fields[pMedicalRequest].Value = value;
				}
			}

		/// <summary>
		/// Создает экземпляр объекта. Параметры:
		/// isNew - должен ли быть создан новый объект или выбран из кеша,
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  MEDICAL_REQUEST_SUBITEM GetInstance(bool isNew = true, Apartment apartment = null)
			{
			if (apartment == null)
				{
				return (MEDICAL_REQUEST_SUBITEM)BaseObject.GetInstance(_Entity, isNew);
				}
			else return (MEDICAL_REQUEST_SUBITEM)apartment.GetInstance(_Entity, isNew);
			}

		/// <summary>
		/// Создает экземпляр объекта и пытается инициализировть его первичным ключем primaryKey. Параметры:
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  MEDICAL_REQUEST_SUBITEM GetInstance(object primaryKey, Apartment apartment = null)
			{
			if (apartment == null)
				{
				return (MEDICAL_REQUEST_SUBITEM)BaseObject.GetInstance(_Entity, primaryKey);
				}
			else return (MEDICAL_REQUEST_SUBITEM)apartment.GetInstance(_Entity, primaryKey);
			}

		/// <summary>
		/// Возвращает массив путей для обязательных атрибутов.
		/// Если переопределено, то обычно вызывается родительский метод.
		/// Пользовательские атрибуты должны быть доступны во всех словарях.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
			{
			// The base list is extended, not replaced, so attributes required by the parent class
			// are kept.
			PathsCollection list = base.GetRequiredAttributes(context);
			// Under command validation the paths reach through the item to its request, folder,
			// accomplished case, acts and errors, so those values are loaded before commands are
			// checked.
			if (context is GEst.CommandValidationContext)
				{
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.sichFolderType));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaIsMultiEKMP));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_1));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
				// This path passes through two collections, cases and then their errors, so every
				// error of every case is loaded.
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipMedicalActEKMP, MEDICAL_ACT.siaIsConfirm));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.siaIsConfirm));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipMedicalActMEK, MEDICAL_ACT.siaIsConfirm));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.siaIsMEK));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.siaIsMEE));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.siaIsEKMP));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipWorker));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.siaSmoStrafOsn));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sichReExpCompareResult));
				}
			else if (context is GEst.StyleContext)
				{
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.siaIsMEK));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.siaIsMEE));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.siaIsEKMP));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sicMedicalErrors));
				list.Add(new Path(sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sicMDEKMPFacts));
				}
			// Any other context gets just the base paths.
			return list;
			}

		/// <summary>
		/// Возвращает строку типа стилевого оформления.
		/// Если стиль не определен, то возвращается: null.
		/// Имена типов: COLOR_TYPE или BACKGROUND_TYPE.
		/// Context - контекст использования, например контроллер визуализации,
		/// если стиль определяется для визуализации
		/// </summary>
		public override string GetStyle(string styleType, string context)
			{
			// COLOR_TYPE and COLOR_TYPE2 get the same answer; other style types go to the base
			// class.
			if (styleType == "COLOR_TYPE" || styleType == "COLOR_TYPE2")
				{
				// Green needs at least one check flag or fact and no errors; with errors the row
				// is purple whatever the flags. With nothing at all, no colour is returned.
				// MedicalRequestItem is dereferenced without a null check, so a sub-item must have
				// an item here.
				if (((MedicalRequestItem.IsMEK.Value || MedicalRequestItem.IsMEE.Value || MedicalRequestItem.IsEKMP.Value || MedicalRequestItem.MDEKMPFacts.Count > 0) && MedicalRequestItem.MedicalErrors.Count == 0))
					{
					return "GREEN";
					}
				else if (MedicalRequestItem.MedicalErrors.Count > 0)
					{
					return "PURPLE";
					}
					// Returning null means no colour from this class, and for these style types
					// the base is not consulted.
					return null;
				}
			return base.GetStyle(styleType, context);
			}
		
		/// <summary>
		/// Метод является точкой входа в подсистему определения команд объекта.
		/// </summary>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
			{
			// The base commands are built first so that its create and delete commands exist to be
			// removed.
			base.DefineCommands(collection, bo, context, requestType);
			// Sub-items cannot be created or deleted by hand from the menu.
			collection.RemoveByName(BaseObject.NewObjectCommandName);
			collection.RemoveByName(BaseObject.DeleteObjectCommandName);
			// A null context is treated as empty, so the check is false instead of throwing; the
			// match is on the ending of the context string only.
			if ((context ?? "").EndsWith("IES.MEDICAL_REQUEST"))
				{
				// The description command is offered only when the sub-item is shown in the
				// context of a review request.
				collection.AddToMenu(GEst.Common.ProcessCommand.CreateForObject("Описание нарушения", "WriteDescription"), null, null);
				}
			}

		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_SUBITEM:MedicalReqestSubitemID</summary>
 		public static readonly StepString siaMedicalReqestSubitemID = new StepString("MedicalReqestSubitemID");

		/// <summary>Сумма по МЭЭ в подчиненной записи заявки.
		/// Если пустое или 0, то в мэк сумма определяется, как сумма в составе случаев 
		/// Full qualified property name: IES.MEDICAL_REQUEST_SUBITEM:MEEcost</summary>
		public static readonly StepString siaMEEcost = new StepString("MEEcost");

		/// <summary>Сумма по ЭКМП в подчиненной записи заявки.
		/// Если пустое или 0, то в ЭКМП сумма определяется, как сумма в составе случаев 
		/// Full qualified property name: IES.MEDICAL_REQUEST_SUBITEM:EKMPcost</summary>
		public static readonly StepString siaEKMPcost = new StepString("EKMPcost");

		/// <summary>Признак, что данная запись подчиненной записи заявки должна быть основной. 
		/// Full qualified property name: IES.MEDICAL_REQUEST_SUBITEM:MainSubItem</summary>
		public static readonly StepString siaMainSubItem = new StepString("MainSubItem");


		/// <summary>Элемент заявки 
		/// Full qualified property name: IES.MEDICAL_REQUEST_SUBITEM:MedicalRequestItem</summary>
		public static readonly StepString sipMedicalRequestItem = new StepString("MedicalRequestItem");


		/// <summary>Сумма по случаю в подчиненной записи заявки. Если пустое, то берется
		///  сумма по случаю выгружавшаяся в заявке 
		/// Full qualified property name: IES.MEDICAL_REQUEST_SUBITEM:SchetSluchSum</summary>
		public static readonly StepString sipSchetSluchSum = new StepString("SchetSluchSum");


		/// <summary>Случай оплаты обнаруженный при проведении экспертизы 
		/// Full qualified property name: IES.MEDICAL_REQUEST_SUBITEM:SchetSluch</summary>
		public static readonly StepString sipSchetSluch = new StepString("SchetSluch");


		/// <summary>Заявка на проведения ЭКМП 
		/// Full qualified property name: IES.MEDICAL_REQUEST_SUBITEM:MedicalRequest</summary>
		public static readonly StepString sipMedicalRequest = new StepString("MedicalRequest");
		
	}
}
