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
	/// Специальность назначившего  врача
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_DEST_SP : IESDataObject
	{
		#region Описание полей объекта
	//	//Тип: GuidField
		public const string aSchetSluchDestSpID = "SchetSluchDestSpID";

	//Случай (N001_OMS_SCHET_SLUCH)	//Тип: OmsSchetSluch
		public const string pOmsSchetSluch = "OmsSchetSluch";

	//Специальность (V015_MEDSPEC)	//Тип: V015Medspec
		public const string pV015Medspec = "V015Medspec";


		#endregion //Описание полей объекта

		#region Описания ссылочных свойств

		/// <summary>Краткое описание объекта ID=SCHET_SLUCH_DEST_SP</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SP Специальность назначившего  врача</summary>
		public const string ObjectDescription="Специальность назначившего врача";

		/// <summary>Имя описания ID=SCHET_SLUCH_DEST_SP</summary>
		public const string _Entity="IES.SCHET_SLUCH_DEST_SP";

		#endregion //Описания ссылочных свойств

		#region constructors
		/// <summary>New: SCHET_SLUCH_DEST_SP</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SP Специальность назначившего  врача</summary>
		public SCHET_SLUCH_DEST_SP():
			base(_Entity)
		{
		}

		/// <summary>New: SCHET_SLUCH_DEST_SP</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SP Специальность назначившего  врача</summary>
		protected SCHET_SLUCH_DEST_SP(string DataName):
			base(DataName)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DEST_SP</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SP Специальность назначившего  врача</summary>
		protected SCHET_SLUCH_DEST_SP(IObjectDescription od,Apartment apartment,object pkValue):
			base(od,apartment,pkValue)
		{
		}

		/// <summary>Constructor: SCHET_SLUCH_DEST_SP</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SP Специальность назначившего  врача</summary>
		protected SCHET_SLUCH_DEST_SP(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DEST_SP</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SP Специальность назначившего  врача</summary>
		protected override BaseObject KernelGetObject(IObjectDescription od,Apartment apartment,object pkValue)
		{
			// Creates a loaded instance of this type for the base kernel.
			return new SCHET_SLUCH_DEST_SP(od,apartment,pkValue);
		}

		/// <summary>Constructor creation instance of CE: SCHET_SLUCH_DEST_SP</summary>
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SP Специальность назначившего  врача</summary>
		protected override BaseObject KernelGetObject()
		{
			// Copies only the DataName into a new blank object; no field values are carried over.
			return new SCHET_SLUCH_DEST_SP(this.DataName);
		}

		

		#endregion //constructors

		
		#region Свойства связи объекта

		/// <summary>
		/// Primary key field, read through the shared field collection.
		/// </summary>
		public GuidField SchetSluchDestSpID {get {return (GuidField)Fields[aSchetSluchDestSpID];}}

		#endregion //Свойства связи объекта

		#region Ссылочные свойства

	/// <summary>Описание ссылки на данные объекта Случай</summary>
		public OMS_SCHET_SLUCH OmsSchetSluch
		{
			get
			{
				// Returns the linked case or null; another object type makes the cast throw.
				return (OMS_SCHET_SLUCH) Fields[pOmsSchetSluch].Value;
			}
			set
			{
				Fields[pOmsSchetSluch].Value=value;
			}
		}

		
		
	/// <summary>Описание ссылки на данные объекта Специальность</summary>
		public V015_MEDSPEC V015Medspec
		{
			get
			{
				// Reads the specialty link of the referring doctor; null when unset.
				return (V015_MEDSPEC) Fields[pV015Medspec].Value;
			}
			set
			{
				Fields[pV015Medspec].Value=value;
			}
		}

		#endregion //Ссылочные свойства

		#region Пошаговый Доступ к данным объекта + Построитель выражений

		/// <summary>
		/// Step names mirror the field name constants and must be renamed together with them.
		/// </summary>
		public static readonly StepString siaSchetSluchDestSpID=new StepString("SchetSluchDestSpID");
		public static readonly StepString sipOmsSchetSluch=new StepString("OmsSchetSluch");
		public static readonly StepString sipV015Medspec=new StepString("V015Medspec");
		#endregion //Пошаговый Доступ к данным объекта + Построитель выражений

		#region More functions
		/// <summary>Creates a new class object of the CE: SCHET_SLUCH_DEST_SP Специальность назначившего  врача</summary>
		/// <param name="isNew">whether or not the object is new - defaults to true</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SP Специальность назначившего  врача</summary>
		public static SCHET_SLUCH_DEST_SP GetInstance(bool isNew=true,Apartment apartment=null)
		{
			// With no apartment given, the instance comes from the global BaseObject lookup.
			if (apartment==null)
				return (SCHET_SLUCH_DEST_SP) BaseObject.GetInstance("IES.SCHET_SLUCH_DEST_SP",isNew);
			return (SCHET_SLUCH_DEST_SP) apartment.GetInstance("IES.SCHET_SLUCH_DEST_SP",isNew);
		}
		/// <summary>Creates an existing class object of the CE: SCHET_SLUCH_DEST_SP Специальность назначившего  врача</summary>
		/// <param name="primaryKey">instance object of the class of the CE: SCHET_SLUCH_DEST_SP Специальность назначившего  врача</param >
		/// <param name="apartment">target apartment - defaults to search through all apartments</param >
		/// <summary>New apartment=New BaseObject=SCHET_SLUCH_DEST_SP Специальность назначившего  врача</summary>
		public static SCHET_SLUCH_DEST_SP GetInstance(object primaryKey,Apartment apartment=null)
		{
			// The entity name literal must match _Entity, or the cast to this type fails.
			if (apartment==null)
				return (SCHET_SLUCH_DEST_SP) BaseObject.GetInstance("IES.SCHET_SLUCH_DEST_SP",primaryKey);
			return (SCHET_SLUCH_DEST_SP) apartment.GetInstance("IES.SCHET_SLUCH_DEST_SP",primaryKey);
		}
		#endregion //More functions

		
	}
}
