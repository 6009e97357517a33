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
	/// Сведения о ЛС
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_LS : IESDataObject
	{
		#region Описание полей объекта
	//Ид сведений о лекарственных препаратах	//Тип: GuidField
		public const string aSchetSluchLsID = "SchetSluchLsID";

	//Случай	//Тип: SchetSluch
		public const string pSchetSluch = "SchetSluch";


		#endregion //Описание полей объекта

		#region Описания ссылочных свойств

		/// <summary>Краткое описание объекта ID=SCHET_SLUCH_LS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_LS Сведения о ЛС</summary>
		public const string ObjectDescription="Сведения о лекарственных средствах";

		/// <summary>Имя описания ID=SCHET_SLUCH_LS</summary>
		public const string _Entity="IES.SCHET_SLUCH_LS";

		#endregion //Описания ссылочных свойств

		#region constructors
		/// <summary>New: SCHET_SLUCH_LS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_LS Сведения о ЛС</summary>
		public SCHET_SLUCH_LS():
			base(_Entity)
		{
		}

		/// <summary>New: SCHET_SLUCH_LS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_LS Сведения о ЛС</summary>
		protected SCHET_SLUCH_LS(string DataName):
			base(DataName)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_LS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_LS Сведения о ЛС</summary>
		protected SCHET_SLUCH_LS(IObjectDescription od,Apartment apartment,object pkValue):
			base(od,apartment,pkValue)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_LS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_LS Сведения о ЛС</summary>
		protected SCHET_SLUCH_LS(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_LS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_LS Сведения о ЛС</summary>
		protected override BaseObject KernelGetObject(IObjectDescription od,Apartment apartment,object pkValue)
		{
			// Creates a loaded drug record instance for the base kernel.
			return new SCHET_SLUCH_LS(od,apartment,pkValue);
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_LS</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_LS Сведения о ЛС</summary>
		protected override BaseObject KernelGetObject()
		{
			// Blank copy under this object's DataName.
			return new SCHET_SLUCH_LS(this.DataName);
		}

		
		#endregion //constructors

		
		#region Свойства связи объекта

	//Ид сведений о лекарственных препаратах
		public GuidField SchetSluchLsID {get {return (GuidField)Fields[aSchetSluchLsID];}}

		#endregion //Свойства связи объекта

		#region Ссылочные свойства

	/// <summary>Описание ссылки на данные объекта Случай</summary>
		public OMS_SCHET_SLUCH SchetSluch
		{
			// The property is named SchetSluch but stores OMS_SCHET_SLUCH; storing a SCHET_SLUCH
			// here makes this cast throw on read.
			get
			{
				return (OMS_SCHET_SLUCH) Fields[pSchetSluch].Value;
			}
			set
			{
				Fields[pSchetSluch].Value=value;
			}
		}

		#endregion //Ссылочные свойства

		#region Пошаговый Доступ к данным объекта + Построитель выражений

		/// <summary>
		/// Step names must stay equal to the field name constants.
		/// </summary>
		public static readonly StepString siaSchetSluchLsID=new StepString("SchetSluchLsID");
		public static readonly StepString sipSchetSluch=new StepString("SchetSluch");
		#endregion //Пошаговый Доступ к данным объекта + Построитель выражений

		#region More functions
		/// <summary>Creates a new class object of the CE: SCHET_SLUCH_LS Сведения о ЛС</summary>
		/// <param name="isNew">whether or not the object is new - defaults to true</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_LS Сведения о ЛС</summary>
		public static SCHET_SLUCH_LS GetInstance(bool isNew=true,Apartment apartment=null)
		{
			// With no apartment given, creation goes through the global BaseObject lookup.
			if (apartment==null)
				return (SCHET_SLUCH_LS) BaseObject.GetInstance("IES.SCHET_SLUCH_LS",isNew);
			return (SCHET_SLUCH_LS) apartment.GetInstance("IES.SCHET_SLUCH_LS",isNew);
		}
		/// <summary>Creates an existing class object of the CE: SCHET_SLUCH_LS Сведения о ЛС</summary>
		/// <param name="primaryKey">instance object of the class of the CE: SCHET_SLUCH_LS Сведения о ЛС</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_LS Сведения о ЛС</summary>
		public static SCHET_SLUCH_LS GetInstance(object primaryKey,Apartment apartment=null)
		{
			// The entity name literal must equal _Entity, or the cast to this type fails.
			if (apartment==null)
				return (SCHET_SLUCH_LS) BaseObject.GetInstance("IES.SCHET_SLUCH_LS",primaryKey);
			return (SCHET_SLUCH_LS) apartment.GetInstance("IES.SCHET_SLUCH_LS",primaryKey);
		}
		#endregion //More functions

		
	}
}
