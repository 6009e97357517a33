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
	/// Профили назначения
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_DEST_PROFILE : IESDataObject
	{
		#region Описание полей объекта
	//	//Тип: GuidField
		public const string aSchetSluchDestProfileID = "SchetSluchDestProfileID";

	//Случай (N001_OMS_SCHET_SLUCH)	//Тип: OmsSchetSluch
		public const string pOmsSchetSluch = "OmsSchetSluch";

	//Профиль медицинской помощи (V002_PROFILE)	//Тип: V002Profile
		public const string pV002Profile = "V002Profile";


		#endregion //Описание полей объекта

		#region Описания ссылочных свойств

		/// <summary>Краткое описание объекта ID=SCHET_SLUCH_DEST_PROFILE</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PROFILE Профиль назначения</summary>
		public const string ObjectDescription="Профиль назначения";

		/// <summary>Имя описания ID=SCHET_SLUCH_DEST_PROFILE</summary>
		public const string _Entity="IES.SCHET_SLUCH_DEST_PROFILE";

		#endregion //Описания ссылочных свойств

		#region constructors
		/// <summary>New: SCHET_SLUCH_DEST_PROFILE</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PROFILE Профиль назначения</summary>
		public SCHET_SLUCH_DEST_PROFILE():
			base(_Entity)
		{
		}

		/// <summary>New: SCHET_SLUCH_DEST_PROFILE</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PROFILE Профиль назначения</summary>
		protected SCHET_SLUCH_DEST_PROFILE(string DataName):
			base(DataName)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DEST_PROFILE</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PROFILE Профиль назначения</summary>
		protected SCHET_SLUCH_DEST_PROFILE(IObjectDescription od,Apartment apartment,object pkValue):
			base(od,apartment,pkValue)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DEST_PROFILE</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PROFILE Профиль назначения</summary>
		protected SCHET_SLUCH_DEST_PROFILE(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DEST_PROFILE</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PROFILE Профиль назначения</summary>
		protected override BaseObject KernelGetObject(IObjectDescription od,Apartment apartment,object pkValue)
		{
			// Gives the base kernel a loaded instance of this type for a description, apartment
			// and key.
			return new SCHET_SLUCH_DEST_PROFILE(od,apartment,pkValue);
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DEST_PROFILE</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PROFILE Профиль назначения</summary>
		protected override BaseObject KernelGetObject()
		{
			// Blank copy under the current DataName, which may differ from _Entity in a subclass.
			return new SCHET_SLUCH_DEST_PROFILE(this.DataName);
		}

		

		#endregion //constructors

		
		#region Свойства связи объекта

		/// <summary>
		/// Primary key accessor; it has no separate description comment in the field list.
		/// </summary>
		public GuidField SchetSluchDestProfileID {get {return (GuidField)Fields[aSchetSluchDestProfileID];}}

		#endregion //Свойства связи объекта

		#region Ссылочные свойства

	/// <summary>Описание ссылки на данные объекта Случай</summary>
		public OMS_SCHET_SLUCH OmsSchetSluch
		{
			get
			{
				// The case link is null when unset; the cast throws on any other object type.
				return (OMS_SCHET_SLUCH) Fields[pOmsSchetSluch].Value;
			}
			set
			{
				Fields[pOmsSchetSluch].Value=value;
			}
		}

		
		
	/// <summary>Описание ссылки на данные объекта Профиль медицинской помощи</summary>
		public V002_PROFILE V002Profile
		{
			get
			{
				// Reads the medical care profile link; null when none is set.
				return (V002_PROFILE) Fields[pV002Profile].Value;
			}
			set
			{
				Fields[pV002Profile].Value=value;
			}
		}

		#endregion //Ссылочные свойства

		#region Пошаговый Доступ к данным объекта + Построитель выражений

		/// <summary>
		/// Expression path names; these must stay equal to the field name constants.
		/// </summary>
		public static readonly StepString siaSchetSluchDestProfileID=new StepString("SchetSluchDestProfileID");
		public static readonly StepString sipOmsSchetSluch=new StepString("OmsSchetSluch");
		public static readonly StepString sipV002Profile=new StepString("V002Profile");
		#endregion //Пошаговый Доступ к данным объекта + Построитель выражений

		#region More functions
		/// <summary>Creates a new class object of the CE: SCHET_SLUCH_DEST_PROFILE Профиль назначения</summary>
		/// <param name="isNew">whether or not the object is new - defaults to true</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PROFILE Профиль назначения</summary>
		public static SCHET_SLUCH_DEST_PROFILE GetInstance(bool isNew=true,Apartment apartment=null)
		{
			// A null apartment routes creation through BaseObject rather than a specific
			// apartment.
			if (apartment==null)
				return (SCHET_SLUCH_DEST_PROFILE) BaseObject.GetInstance("IES.SCHET_SLUCH_DEST_PROFILE",isNew);
			return (SCHET_SLUCH_DEST_PROFILE) apartment.GetInstance("IES.SCHET_SLUCH_DEST_PROFILE",isNew);
		}
		/// <summary>Creates an existing class object of the CE: SCHET_SLUCH_DEST_PROFILE Профиль назначения</summary>
		/// <param name="primaryKey">instance object of the class of the CE: SCHET_SLUCH_DEST_PROFILE Профиль назначения</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_PROFILE Профиль назначения</summary>
		public static SCHET_SLUCH_DEST_PROFILE GetInstance(object primaryKey,Apartment apartment=null)
		{
			// The string literal duplicates _Entity and must be kept in step with it.
			if (apartment==null)
				return (SCHET_SLUCH_DEST_PROFILE) BaseObject.GetInstance("IES.SCHET_SLUCH_DEST_PROFILE",primaryKey);
			return (SCHET_SLUCH_DEST_PROFILE) apartment.GetInstance("IES.SCHET_SLUCH_DEST_PROFILE",primaryKey);
		}
		#endregion //More functions

		
	}
}
