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
	/// Профили коек
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_DEST_PK : IESDataObject
	{
		#region Описание полей объекта
	//	//Тип: GuidField
		public const string aSchetSluchDestPkID = "SchetSluchDestPkID";

	//Случай (N001_OMS_SCHET_SLUCH)	//Тип: OmsSchetSluch
		public const string pOmsSchetSluch = "OmsSchetSluch";

	//Профиль кой (V020_BED_PROFILE)	//Тип: V020BedProfile
		public const string pV020BedProfile = "V020BedProfile";


		#endregion //Описание полей объекта

		#region Описания ссылочных свойств

		/// <summary>Краткое описание объекта ID=SCHET_SLUCH_DEST_PK</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PK Профили коек</summary>
		public const string ObjectDescription="Профили коек";

		/// <summary>Имя описания ID=SCHET_SLUCH_DEST_PK</summary>
		public const string _Entity="IES.SCHET_SLUCH_DEST_PK";

		#endregion //Описания ссылочных свойств

		#region constructors
		/// <summary>New: SCHET_SLUCH_DEST_PK</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PK Профили коек</summary>
		public SCHET_SLUCH_DEST_PK():
			base(_Entity)
		{
		}

		/// <summary>New: SCHET_SLUCH_DEST_PK</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PK Профили коек</summary>
		protected SCHET_SLUCH_DEST_PK(string DataName):
			base(DataName)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DEST_PK</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PK Профили коек</summary>
		protected SCHET_SLUCH_DEST_PK(IObjectDescription od,Apartment apartment,object pkValue):
			base(od,apartment,pkValue)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DEST_PK</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PK Профили коек</summary>
		protected SCHET_SLUCH_DEST_PK(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DEST_PK</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PK Профили коек</summary>
		protected override BaseObject KernelGetObject(IObjectDescription od,Apartment apartment,object pkValue)
		{
			// Lets the base kernel create a loaded instance of this exact type.
			return new SCHET_SLUCH_DEST_PK(od,apartment,pkValue);
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DEST_PK</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PK Профили коек</summary>
		protected override BaseObject KernelGetObject()
		{
			// The copy keeps this object's DataName, not the default _Entity.
			return new SCHET_SLUCH_DEST_PK(this.DataName);
		}

		

		#endregion //constructors

		
		#region Свойства связи объекта

		/// <summary>
		/// Primary key field; the cast throws if the description maps this name to another field
		/// type.
		/// </summary>
		public GuidField SchetSluchDestPkID {get {return (GuidField)Fields[aSchetSluchDestPkID];}}

		#endregion //Свойства связи объекта

		#region Ссылочные свойства

	/// <summary>Описание ссылки на данные объекта Случай</summary>
		public OMS_SCHET_SLUCH OmsSchetSluch
		{
			get
			{
				// Returns null when no case is linked; any other type makes the cast throw.
				return (OMS_SCHET_SLUCH) Fields[pOmsSchetSluch].Value;
			}
			set
			{
				Fields[pOmsSchetSluch].Value=value;
			}
		}

		
		
	/// <summary>Описание ссылки на данные объекта Профиль кой</summary>
		public V020_BED_PROFILE V020BedProfile
		{
			get
			{
				// Reads the bed profile link; null means no profile has been chosen.
				return (V020_BED_PROFILE) Fields[pV020BedProfile].Value;
			}
			set
			{
				Fields[pV020BedProfile].Value=value;
			}
		}

		#endregion //Ссылочные свойства

		#region Пошаговый Доступ к данным объекта + Построитель выражений

		/// <summary>
		/// Each step name repeats a field name constant and has to change together with it.
		/// </summary>
		public static readonly StepString siaSchetSluchDestPkID=new StepString("SchetSluchDestPkID");
		public static readonly StepString sipOmsSchetSluch=new StepString("OmsSchetSluch");
		public static readonly StepString sipV020BedProfile=new StepString("V020BedProfile");
		#endregion //Пошаговый Доступ к данным объекта + Построитель выражений

		#region More functions
		/// <summary>Creates a new class object of the CE: SCHET_SLUCH_DEST_PK Профили коек</summary>
		/// <param name="isNew">whether or not the object is new - defaults to true</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PK Профили коек</summary>
		public static SCHET_SLUCH_DEST_PK GetInstance(bool isNew=true,Apartment apartment=null)
		{
			// Without an apartment the new instance is requested through BaseObject across all
			// apartments.
			if (apartment==null)
				return (SCHET_SLUCH_DEST_PK) BaseObject.GetInstance("IES.SCHET_SLUCH_DEST_PK",isNew);
			return (SCHET_SLUCH_DEST_PK) apartment.GetInstance("IES.SCHET_SLUCH_DEST_PK",isNew);
		}
		/// <summary>Creates an existing class object of the CE: SCHET_SLUCH_DEST_PK Профили коек</summary>
		/// <param name="primaryKey">instance object of the class of the CE: SCHET_SLUCH_DEST_PK Профили коек</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PK Профили коек</summary>
		public static SCHET_SLUCH_DEST_PK GetInstance(object primaryKey,Apartment apartment=null)
		{
			// The entity name passed here must equal _Entity, or the cast to this type fails.
			if (apartment==null)
				return (SCHET_SLUCH_DEST_PK) BaseObject.GetInstance("IES.SCHET_SLUCH_DEST_PK",primaryKey);
			return (SCHET_SLUCH_DEST_PK) apartment.GetInstance("IES.SCHET_SLUCH_DEST_PK",primaryKey);
		}
		#endregion //More functions

		
	}
}
