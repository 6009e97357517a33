using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Expression;
using GEst.Description;
using GEst.Common.Fields;

/// <summary>
/// Describers of estimator Entity Types
/// </summary>
namespace IXRARIX.Entities
{
	/// <summary>
	/// Данные о проведении консилиума
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_CONS : IESDataObject
	{
		#region Описание полей объекта
	//Ид сведений о проведении консилиума	//Тип: GuidField
		public const string aSchetSluchConsID = "SchetSluchConsID";

	//Дата проведения консилиума	//Тип: DateTimeField
		public const string aDT_CONS = "DT_CONS";

	//Сведения о проведении консилиума (Rf_N019Onk_Cons)	//Тип: N019_ONK_CONS
		public const string pN019OnkCons = "N019OnkCons";

	//Сведения по случаю	//Тип: SchetSluch
		public const string pSchetSluch = "SchetSluch";


		#endregion //Описание полей объекта

		#region Описания ссылочных свойств

		/// <summary>Краткое описание объекта ID=SCHET_SLUCH_CONS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_CONS Сведения о проведении консилиума</summary>
		public const string ObjectDescription="Сведения о проведении консилиума";

		/// <summary>Имя описания ID=SCHET_SLUCH_CONS</summary>
		public const string _Entity="IES.SCHET_SLUCH_CONS";

		#endregion //Описания ссылочных свойств

		#region constructors
		/// <summary>New: SCHET_SLUCH_CONS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_CONS Сведения о проведении консилиума</summary>
		public SCHET_SLUCH_CONS():
			base(_Entity)
		{
		}

		/// <summary>New: SCHET_SLUCH_CONS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_CONS Сведения о проведении консилиума</summary>
		protected SCHET_SLUCH_CONS(string DataName):
			base(DataName)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_CONS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_CONS Сведения о проведении консилиума</summary>
		protected SCHET_SLUCH_CONS(IObjectDescription od,Apartment apartment,object pkValue):
			base(od,apartment,pkValue)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_CONS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_CONS Сведения о проведении консилиума</summary>
		protected SCHET_SLUCH_CONS(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_CONS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_CONS Сведения о проведении консилиума</summary>
		protected override BaseObject KernelGetObject(IObjectDescription od,Apartment apartment,object pkValue)
		{
			// Builds an instance already bound to a description, an apartment and a primary key,
			// so the base kernel can create a loaded object of this exact type rather than a plain
			// BaseObject.
			return new SCHET_SLUCH_CONS(od,apartment,pkValue);
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_CONS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_CONS Сведения о проведении консилиума</summary>
		protected override BaseObject KernelGetObject()
		{
			// Creates a blank copy under the same DataName as this object, so a subclass
			// registered under another name keeps that name in the copy.
			return new SCHET_SLUCH_CONS(this.DataName);
		}

		

		#endregion //constructors

		
		#region Свойства связи объекта

	//Ид сведений о проведении консилиума
		public GuidField SchetSluchConsID {get {return (GuidField)Fields[aSchetSluchConsID];}}

	//Дата проведения консилиума
		public DateTimeField DT_CONS {get {return (DateTimeField)Fields[aDT_CONS];}}

		#endregion //Свойства связи объекта

		#region Ссылочные свойства

	/// <summary>Описание ссылки на данные объекта Сведения о проведении консилиума</summary>
		public N019_ONK_CONS N019OnkCons
		{
			// The cast throws if the field holds an object of some other type; null passes through
			// as no linked record.
			get
			{
				return (N019_ONK_CONS) Fields[pN019OnkCons].Value;
			}
			// Writes through the field collection, so the link is tracked like any other field
			// value.
			set
			{
				Fields[pN019OnkCons].Value=value;
			}
		}

		
		
	/// <summary>Описание ссылки на данные объекта Сведения по случаю</summary>
		public SCHET_SLUCH SchetSluch
		{
			// Links to SCHET_SLUCH, while the referral entities in this register link to
			// OMS_SCHET_SLUCH instead.
			get
			{
				return (SCHET_SLUCH) Fields[pSchetSluch].Value;
			}
			set
			{
				Fields[pSchetSluch].Value=value;
			}
		}

		#endregion //Ссылочные свойства

		#region Пошаговый Доступ к данным объекта + Построитель выражений

		/// <summary>
		/// These step names must match the field name constants above; a rename in one place but
		/// not the other breaks expression paths.
		/// </summary>
		public static readonly StepString siaSchetSluchConsID=new StepString("SchetSluchConsID");
		public static readonly StepString siaDT_CONS=new StepString("DT_CONS");
		public static readonly StepString sipN019OnkCons=new StepString("N019OnkCons");
		public static readonly StepString sipSchetSluch=new StepString("SchetSluch");
		#endregion //Пошаговый Доступ к данным объекта + Построитель выражений

		#region More functions
		/// <summary>Creates a new class object of the CE: SCHET_SLUCH_CONS Сведения о проведении консилиума</summary>
		/// <param name="isNew">whether or not the object is new - defaults to true</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_CONS Сведения о проведении консилиума</summary>
		public static SCHET_SLUCH_CONS GetInstance(bool isNew=true,Apartment apartment=null)
		{
			// With no apartment given the lookup goes through BaseObject, which searches all
			// apartments.
			if (apartment==null)
				return (SCHET_SLUCH_CONS) BaseObject.GetInstance("IES.SCHET_SLUCH_CONS",isNew);
			return (SCHET_SLUCH_CONS) apartment.GetInstance("IES.SCHET_SLUCH_CONS",isNew);
		}
		/// <summary>Creates an existing class object of the CE: SCHET_SLUCH_CONS Сведения о проведении консилиума</summary>
		/// <param name="primaryKey">instance object of the class of the CE: SCHET_SLUCH_CONS Сведения о проведении консилиума</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_CONS Сведения о проведении консилиума</summary>
		public static SCHET_SLUCH_CONS GetInstance(object primaryKey,Apartment apartment=null)
		{
			// The primary key is passed as an object, so its type must match what the description
			// expects for this entity.
			if (apartment==null)
				return (SCHET_SLUCH_CONS) BaseObject.GetInstance("IES.SCHET_SLUCH_CONS",primaryKey);
			return (SCHET_SLUCH_CONS) apartment.GetInstance("IES.SCHET_SLUCH_CONS",primaryKey);
		}
		#endregion //More functions

		
	}
}
