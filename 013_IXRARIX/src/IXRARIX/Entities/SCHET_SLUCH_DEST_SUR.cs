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
	/// Обследования
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_DEST_SUR : IESDataObject
	{
		#region Описание полей объекта
	//	//Тип: GuidField
		public const string aSchetSluchDestSurID = "SchetSluchDestSurID";

	//Случай (N001_OMS_SCHET_SLUCH)	//Тип: OmsSchetSluch
		public const string pOmsSchetSluch = "OmsSchetSluch";

	//Тип обследования (Rf_N021Destination_Survey_Type)	//Тип: DestinationSurveyType
		public const string pDestinationSurveyType = "DestinationSurveyType";


		#endregion //Описание полей объекта

		#region Описания ссылочных свойств

		/// <summary>Краткое описание объекта ID=SCHET_SLUCH_DEST_SUR</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SUR Обследования</summary>
		public const string ObjectDescription="Обследования";

		/// <summary>Имя описания ID=SCHET_SLUCH_DEST_SUR</summary>
		public const string _Entity="IES.SCHET_SLUCH_DEST_SUR";

		#endregion //Описания ссылочных свойств

		#region constructors
		/// <summary>New: SCHET_SLUCH_DEST_SUR</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SUR Обследования</summary>
		public SCHET_SLUCH_DEST_SUR():
			base(_Entity)
		{
		}

		/// <summary>New: SCHET_SLUCH_DEST_SUR</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SUR Обследования</summary>
		protected SCHET_SLUCH_DEST_SUR(string DataName):
			base(DataName)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DEST_SUR</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SUR Обследования</summary>
		protected SCHET_SLUCH_DEST_SUR(IObjectDescription od,Apartment apartment,object pkValue):
			base(od,apartment,pkValue)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DEST_SUR</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SUR Обследования</summary>
		protected SCHET_SLUCH_DEST_SUR(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DEST_SUR</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SUR Обследования</summary>
		protected override BaseObject KernelGetObject(IObjectDescription od,Apartment apartment,object pkValue)
		{
			// Lets the base kernel build a loaded instance of this type.
			return new SCHET_SLUCH_DEST_SUR(od,apartment,pkValue);
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DEST_SUR</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SUR Обследования</summary>
		protected override BaseObject KernelGetObject()
		{
			// Blank copy under this object's DataName.
			return new SCHET_SLUCH_DEST_SUR(this.DataName);
		}

		

		#endregion //constructors

		
		#region Свойства связи объекта

		/// <summary>
		/// Primary key accessor; the cast throws if the described field is not a GuidField.
		/// </summary>
		public GuidField SchetSluchDestSurID {get {return (GuidField)Fields[aSchetSluchDestSurID];}}

		#endregion //Свойства связи объекта

		#region Ссылочные свойства

	/// <summary>Описание ссылки на данные объекта Случай</summary>
		public OMS_SCHET_SLUCH OmsSchetSluch
		{
			get
			{
				// Returns null when no case is linked.
				return (OMS_SCHET_SLUCH) Fields[pOmsSchetSluch].Value;
			}
			set
			{
				Fields[pOmsSchetSluch].Value=value;
			}
		}

		
		
	/// <summary>Описание ссылки на данные объекта Тип обследования</summary>
		public DESTINATION_SURVEY_TYPE DestinationSurveyType
		{
			get
			{
				// Reads the survey type link; the cast throws on any other stored type.
				return (DESTINATION_SURVEY_TYPE) Fields[pDestinationSurveyType].Value;
			}
			set
			{
				Fields[pDestinationSurveyType].Value=value;
			}
		}

		#endregion //Ссылочные свойства

		#region Пошаговый Доступ к данным объекта + Построитель выражений

		/// <summary>
		/// Expression path names; each must equal its field name constant.
		/// </summary>
		public static readonly StepString siaSchetSluchDestSurID=new StepString("SchetSluchDestSurID");
		public static readonly StepString sipOmsSchetSluch=new StepString("OmsSchetSluch");
		public static readonly StepString sipDestinationSurveyType=new StepString("DestinationSurveyType");
		#endregion //Пошаговый Доступ к данным объекта + Построитель выражений

		#region More functions
		/// <summary>Creates a new class object of the CE: SCHET_SLUCH_DEST_SUR Обследования</summary>
		/// <param name="isNew">whether or not the object is new - defaults to true</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SUR Обследования</summary>
		public static SCHET_SLUCH_DEST_SUR GetInstance(bool isNew=true,Apartment apartment=null)
		{
			// A null apartment sends creation through BaseObject, which searches all apartments.
			if (apartment==null)
				return (SCHET_SLUCH_DEST_SUR) BaseObject.GetInstance("IES.SCHET_SLUCH_DEST_SUR",isNew);
			return (SCHET_SLUCH_DEST_SUR) apartment.GetInstance("IES.SCHET_SLUCH_DEST_SUR",isNew);
		}
		/// <summary>Creates an existing class object of the CE: SCHET_SLUCH_DEST_SUR Обследования</summary>
		/// <param name="primaryKey">instance object of the class of the CE: SCHET_SLUCH_DEST_SUR Обследования</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SUR Обследования</summary>
		public static SCHET_SLUCH_DEST_SUR GetInstance(object primaryKey,Apartment apartment=null)
		{
			// Looks up an existing examination record by primary key; the literal must equal
			// _Entity.
			if (apartment==null)
				return (SCHET_SLUCH_DEST_SUR) BaseObject.GetInstance("IES.SCHET_SLUCH_DEST_SUR",primaryKey);
			return (SCHET_SLUCH_DEST_SUR) apartment.GetInstance("IES.SCHET_SLUCH_DEST_SUR",primaryKey);
		}
		#endregion //More functions

		
	}
}
