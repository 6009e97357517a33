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
	/// Назначения - Данные о назначениях на дату формирования реестра счетов.
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_DEST : IESDataObject
	{
		#region Описание полей объекта
	//Ид назначения	//Тип: GuidField
		public const string aSchetSluchDestID = "SchetSluchDestID";

	//Случай	//Тип: OmsSchetSluch
		public const string pOmsSchetSluch = "OmsSchetSluch";

	//Тип назначения (Rf_N024Destination_Type)	//Тип: DestinationType
		public const string pDestinationType = "DestinationType";


		#endregion //Описание полей объекта

		#region Описания ссылочных свойств

		/// <summary>Краткое описание объекта ID=SCHET_SLUCH_DEST</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST Назначения</summary>
		public const string ObjectDescription="Назначения";

		/// <summary>Имя описания ID=SCHET_SLUCH_DEST</summary>
		public const string _Entity="IES.SCHET_SLUCH_DEST";

		#endregion //Описания ссылочных свойств

		#region constructors
		/// <summary>New: SCHET_SLUCH_DEST</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST Назначения</summary>
		public SCHET_SLUCH_DEST():
			base(_Entity)
		{
		}

		/// <summary>New: SCHET_SLUCH_DEST</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST Назначения</summary>
		protected SCHET_SLUCH_DEST(string DataName):
			base(DataName)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DEST</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST Назначения</summary>
		protected SCHET_SLUCH_DEST(IObjectDescription od,Apartment apartment,object pkValue):
			base(od,apartment,pkValue)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DEST</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST Назначения</summary>
		protected SCHET_SLUCH_DEST(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DEST</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST Назначения</summary>
		protected override BaseObject KernelGetObject(IObjectDescription od,Apartment apartment,object pkValue)
		{
			// Builds a loaded instance of this type for the base kernel from a description,
			// apartment and key.
			return new SCHET_SLUCH_DEST(od,apartment,pkValue);
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DEST</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST Назначения</summary>
		protected override BaseObject KernelGetObject()
		{
			// Keeps the DataName of this object when creating a blank copy.
			return new SCHET_SLUCH_DEST(this.DataName);
		}

		

		#endregion //constructors

		
		#region Свойства связи объекта

	//Ид назначения
		public GuidField SchetSluchDestID {get {return (GuidField)Fields[aSchetSluchDestID];}}

		#endregion //Свойства связи объекта

		#region Ссылочные свойства

	/// <summary>Описание ссылки на данные объекта Случай</summary>
		public OMS_SCHET_SLUCH OmsSchetSluch
		{
			get
			{
				// Cast throws on a value of the wrong type; null means the case is not set.
				return (OMS_SCHET_SLUCH) Fields[pOmsSchetSluch].Value;
			}
			set
			{
				Fields[pOmsSchetSluch].Value=value;
			}
		}

		
		
	/// <summary>Описание ссылки на данные объекта Тип назначения</summary>
		public DESTINATION_TYPE DestinationType
		{
			get
			{
				// Reads the linked destination type record; null when none is set.
				return (DESTINATION_TYPE) Fields[pDestinationType].Value;
			}
			set
			{
				Fields[pDestinationType].Value=value;
			}
		}

		#endregion //Ссылочные свойства

		#region Пошаговый Доступ к данным объекта + Построитель выражений

		/// <summary>
		/// Step names must stay equal to the field name constants, or expression paths stop
		/// resolving.
		/// </summary>
		public static readonly StepString siaSchetSluchDestID=new StepString("SchetSluchDestID");
		public static readonly StepString sipOmsSchetSluch=new StepString("OmsSchetSluch");
		public static readonly StepString sipDestinationType=new StepString("DestinationType");
		#endregion //Пошаговый Доступ к данным объекта + Построитель выражений

		#region More functions
		/// <summary>Creates a new class object of the CE: SCHET_SLUCH_DEST Назначения</summary>
		/// <param name="isNew">whether or not the object is new - defaults to true</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST Назначения</summary>
		public static SCHET_SLUCH_DEST GetInstance(bool isNew=true,Apartment apartment=null)
		{
			// A null apartment sends the request to the global BaseObject lookup instead of a
			// single apartment.
			if (apartment==null)
				return (SCHET_SLUCH_DEST) BaseObject.GetInstance("IES.SCHET_SLUCH_DEST",isNew);
			return (SCHET_SLUCH_DEST) apartment.GetInstance("IES.SCHET_SLUCH_DEST",isNew);
		}
		/// <summary>Creates an existing class object of the CE: SCHET_SLUCH_DEST Назначения</summary>
		/// <param name="primaryKey">instance object of the class of the CE: SCHET_SLUCH_DEST Назначения</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST Назначения</summary>
		public static SCHET_SLUCH_DEST GetInstance(object primaryKey,Apartment apartment=null)
		{
			// Looks up an existing record by primary key; the entity name string must equal
			// _Entity.
			if (apartment==null)
				return (SCHET_SLUCH_DEST) BaseObject.GetInstance("IES.SCHET_SLUCH_DEST",primaryKey);
			return (SCHET_SLUCH_DEST) apartment.GetInstance("IES.SCHET_SLUCH_DEST",primaryKey);
		}
		#endregion //More functions

		
	}
}
