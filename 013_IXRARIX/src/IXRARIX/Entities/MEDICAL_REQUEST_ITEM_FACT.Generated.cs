using System;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Expression;
using RaldaVia.Entities;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Entity class for a finding recorded while a review request item is examined; the framework
	/// builds instances through the KernelGetObject overrides below, so they must keep returning
	/// this exact type.
	/// </summary>
	[Serializable]
	public class  MEDICAL_REQUEST_ITEM_FACT : IESDataObject
	{	
		public const string aMedicalRequestItemFactID = "MedicalRequestItemFactID";
		public const string aComment = "Comment";
		public const string pMedicalRequestItem = "MedicalRequestItem";
		public const string pMedicalRequestExpert = "MedicalRequestExpert";
		public const string pSchetSluch = "SchetSluch";
		public const string pMedicalDescription = "MedicalDescription";
		/// <summary>
		/// The description and entity name constants are read by the framework, so renaming _Entity
		/// breaks every GetInstance lookup for this type.
		/// </summary>
		public const string ObjectDescription = "Факт проведения МД ЭКМП";
		/// <summary>
		/// The entity name must match the string passed to the base constructor and the one
		/// GetInstance resolves, or casts in GetInstance fail.
		/// </summary>
		public const string _Entity = "IES.MEDICAL_REQUEST_ITEM_FACT";
		
		public MEDICAL_REQUEST_ITEM_FACT():
			base("IES.MEDICAL_REQUEST_ITEM_FACT")
			{
			}

		protected MEDICAL_REQUEST_ITEM_FACT(string DataName):
			base(DataName)
			{
			}

		/// <summary>
		/// Used by the framework when loading a stored object by primary key inside a given
		/// apartment.
		/// </summary>
		protected MEDICAL_REQUEST_ITEM_FACT(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue):
			base(od, apartment, pkValue)
			{
			}

		/// <summary>
		/// Required for [Serializable] so that instances can be rebuilt from serialized data.
		/// </summary>
		protected  MEDICAL_REQUEST_ITEM_FACT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):
			base(info, context)
			{
			}

		/// <summary>
		/// Factory hook: the framework calls this to make a loaded instance, so it must return this
		/// class and not a base type.
		/// </summary>
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
			{
			return new MEDICAL_REQUEST_ITEM_FACT(od, apartment, pkValue);
			}

		/// <summary>
		/// Creates an empty instance with the same data name, which keeps derived entities that
		/// pass their own name working.
		/// </summary>
		protected override BaseObject KernelGetObject()
			{
			return new MEDICAL_REQUEST_ITEM_FACT(DataName);
			}

		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_ITEM_FACT:MedicalRequestItemFactID</summary>
		public GuidField MedicalRequestItemFactID
			{
			get { return ((GEst.Common.Fields.GuidField)Fields[aMedicalRequestItemFactID]); }
			}

		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_ITEM_FACT:Comment</summary>
		public StringField Comment
			{
			get { return ((GEst.Common.Fields.StringField)Fields[aComment]); }
			}

		/// <summary>Элемент заявки</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_ITEM_FACT:MedicalRequestItem</summary>
		public MEDICAL_REQUEST_ITEM MedicalRequestItem
			{
			get 
				{
				// The cast assumes the field holds a MEDICAL_REQUEST_ITEM or null; a value of
				// another type throws InvalidCastException.
				return (MEDICAL_REQUEST_ITEM)Fields[pMedicalRequestItem].Value;
				}
			set 
				{
				Fields[pMedicalRequestItem].Value = value;
				}
			}

		/// <summary>Эксперт определивший факт</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_ITEM_FACT:MedicalRequestExpert</summary>
		public MEDICAL_REQUEST_EXPERT MedicalRequestExpert
			{
			get 
				{
				return (MEDICAL_REQUEST_EXPERT)Fields[pMedicalRequestExpert].Value;
				}
			set 
				{
				Fields[pMedicalRequestExpert].Value = value;
				}
			}

		/// <summary>Случай оплаты обнаруженный при проведении экспертизы</summary>
		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_ITEM_FACT:SchetSluch</summary>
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

		/// <summary>
		/// Создает экземпляр объекта. Параметры:
		/// isNew - должен ли быть создан новый объект или выбран из кеша,
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  MEDICAL_REQUEST_ITEM_FACT GetInstance(bool isNew = true, Apartment apartment = null)
			{
			// With no apartment, the default shared context of BaseObject is used.
			if (apartment == null)
				{
				return (MEDICAL_REQUEST_ITEM_FACT)BaseObject.GetInstance(_Entity, isNew);
				}
			else return (MEDICAL_REQUEST_ITEM_FACT)apartment.GetInstance(_Entity, isNew);
			}

		/// <summary>
		/// Создает экземпляр объекта и пытается инициализировть его первичным ключем primaryKey. Параметры:
		/// apartment - в какой площадке создавать объект.
		/// </summary>
		public static  MEDICAL_REQUEST_ITEM_FACT GetInstance(object primaryKey, Apartment apartment = null)
			{
			if (apartment == null)
				{
				return (MEDICAL_REQUEST_ITEM_FACT)BaseObject.GetInstance(_Entity, primaryKey);
				}
			else return (MEDICAL_REQUEST_ITEM_FACT)apartment.GetInstance(_Entity, primaryKey);
			}

		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_ITEM_FACT:MedicalRequestItemFactID</summary>
 		public static readonly StepString siaMedicalRequestItemFactID = new StepString("MedicalRequestItemFactID");

		/// <summary>Full qualified field name: IES.MEDICAL_REQUEST_ITEM_FACT:Comment</summary>
 		public static readonly StepString siaComment = new StepString("Comment");


		/// <summary>Элемент заявки 
		/// Full qualified property name: IES.MEDICAL_REQUEST_ITEM_FACT:MedicalRequestItem</summary>
		public static readonly StepString sipMedicalRequestItem = new StepString("MedicalRequestItem");


		/// <summary>Эксперт определивший факт 
		/// Full qualified property name: IES.MEDICAL_REQUEST_ITEM_FACT:MedicalRequestExpert</summary>
		public static readonly StepString sipMedicalRequestExpert = new StepString("MedicalRequestExpert");


		/// <summary>Случай оплаты обнаруженный при проведении экспертизы 
		/// Full qualified property name: IES.MEDICAL_REQUEST_ITEM_FACT:SchetSluch</summary>
		public static readonly StepString sipSchetSluch = new StepString("SchetSluch");


		/// <summary>Full qualified property name: IES.MEDICAL_REQUEST_ITEM_FACT:MedicalDescription</summary>
		public static readonly StepString sipMedicalDescription = new StepString("MedicalDescription");
		
	}
}
