using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Objects of the "IES.SCHET_USL_NAPR" type are declared by this class
	/// <para>SchetUslNapr</para>
	/// </summary>
	[Serializable()]
	public class SCHET_USL_NAPR: IESDataObject
	{
		#region FieldAlieses - псевдонимы полей объекта

		/// <summary>
		/// Identifier of SCHET_USL_NAPR object
		/// </summary>
		public const string aSchetUslNaprID = "SchetUslNaprID";

		/// <summary>
		/// Дата направления
		/// </summary>
		public const string aNAPR_DATE = "NAPR_DATE";

		/// <summary>
		/// Услуга, оказанная к дате направления
		/// </summary>
		public const string aNAPR_USL = "NAPR_USL";

		/// <summary>
		/// Номер направления
		/// </summary>
		public const string aNAPR_NUM = "NAPR_NUM";

		/// <summary>
		/// Вид направления
		/// </summary>
		public const string chNAPR_V = "NAPR_V";

		/// <summary>
		/// Метод диагностического исследования
		/// </summary>
		public const string chMET_ISSL = "MET_ISSL";

		/// <summary>
		/// Reference to the SCHET_SLUCH object
		/// <para>(Reference('IES.SCHET_SLUCH','SchetSluchID','Ссылка на состав законченного случая'))</para>
		/// </summary>
		public const string pSchetSluch = "SchetSluch";

		/// <summary>
		/// Reference to the Медицинская организация направившая на диагностическое исследование object
		/// <para>(Reference('IES.F003_MO','ID','Медицинская организация направившая на диагностическое исследование'))</para>
		/// </summary>
		public const string pNAPR_MO = "NAPR_MO";

		/// <summary>
		/// Description of the SCHET_USL_NAPR object
		/// </summary>
		public const string ObjectDescription = "Направления по онкологии";

		/// <summary>
		/// Entity name of the SCHET_USL_NAPR object
		/// </summary>
		public const string _Entity = "IES.SCHET_USL_NAPR";

		#endregion

		#region ClassConstructors - конструкторы класса

		/// <summary>
		/// Standard constructor
		/// </summary>
		public SCHET_USL_NAPR() : base(_Entity)
    	{
    	}
    	
    	/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="DataName">Unique data name</param>
    	protected SCHET_USL_NAPR(string DataName) : base(DataName)
    	{
    	}
    	
    	
		/// <summary>
		/// Constructor based on Primary Key(s) value(s)
		/// </summary>
		/// <param name="od">The ObjectDescription for this BaseObject</param>
		/// <param name="apartment">The Apartment of this BaseObject</param>
		/// <param name="pkValue">The primary key value of object to be retrieved</param>
		protected SCHET_USL_NAPR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		

    	/// <summary>
		/// Constructor based on serialized object
		/// </summary>
		/// <param name="info">The SerializationInfo structure that contains all the information necessary to serialize the object</param>
		/// <param name="context">The StreamingContext structure that contains the source and destination of the serialized stream associated with the object</param>
		protected SCHET_USL_NAPR( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
		}
    	
    	/// <summary>
    	/// Get new instance of SCHET_USL_NAPR type.
    	/// </summary>
    	/// <param name="od">The ObjentDescription of new object</param>
    	/// <param name="apartment">The Apartment of new object</param>
    	/// <param name="pkValue">Primary Key value of new object</param>
		/// <returns>New instance of SCHET_USL_NAPR</returns>
    	protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    	{
    	    // The kernel calls this to build a SCHET_USL_NAPR for a key. The typed GetInstance
    	    // casts depend on this type being returned.
    	    return new SCHET_USL_NAPR(od, apartment, pkValue);
    	} 
    	
    	/// <summary>
    	/// Get new instance of SCHET_USL_NAPR type.
    	/// </summary>
    	/// <returns>New instance of SCHET_USL_NAPR</returns>
    	protected override BaseObject KernelGetObject()
    	{
    	    // This factory creates the new object under this instance's DataName.
    	    return new SCHET_USL_NAPR(this.DataName);
    	}
        
		#endregion //ClassConstructors

	#region Fields

		/// <summary>
		/// Get Identifier of SCHET_USL_NAPR object
		/// <para>(GuidField)</para>
		/// </summary>
		public GuidField SchetUslNaprID
		{
			get
			{
				return (GuidField) this.Fields[aSchetUslNaprID];
			}
		}

		/// <summary>
		/// Get Дата направления
		/// <para>(DateTimeField)</para>
		/// </summary>
		public DateTimeField NAPR_DATE
		{
			get
			{
				return (DateTimeField) this.Fields[aNAPR_DATE];
			}
		}

		/// <summary>
		/// Get Услуга, оказанная к дате направления
		/// <para>(StringField)</para>
		/// </summary>
		public StringField NAPR_USL
		{
			get
			{
				return (StringField) this.Fields[aNAPR_USL];
			}
		}

		/// <summary>
		/// Get Номер направления
		/// <para>(StringField)</para>
		/// </summary>
		public StringField NAPR_NUM
		{
			get
			{
				return (StringField) this.Fields[aNAPR_NUM];
			}
		}

		/// <summary>
		/// Get Вид направления
		/// <para>(ChoiceField)</para>
		/// </summary>
		public ChoiceField NAPR_V
		{
			get
			{
				// NAPR_V is stored as a choice; its declared options are 1 to 4 in _NAPR_V.
				return (ChoiceField) this.Fields[chNAPR_V];
			}
		}

		/// <summary>
		/// Get Метод диагностического исследования
		/// <para>(ChoiceField)</para>
		/// </summary>
		public ChoiceField MET_ISSL
		{
			get
			{
				// MET_ISSL is stored as a choice; its declared options are 1 to 4 in _MET_ISSL.
				return (ChoiceField) this.Fields[chMET_ISSL];
			}
		}

		/// <summary>
		/// Get or set SCHET_SLUCH object.
		/// </summary>
		/// <value>The <see cref="SCHET_SLUCH"/> instance</value>
		[XmlIgnore()]
		public SCHET_SLUCH SchetSluch
		{
			get
			{
				// Links the referral to its SCHET_SLUCH. The getter returns null when no case is
				// set.
				return (SCHET_SLUCH) this.Fields[pSchetSluch].Value;
			}
			set
			{
				this.Fields[pSchetSluch].Value = value;
			}
		}

		/// <summary>
		/// Get or set Медицинская организация направившая на диагностическое исследование object.
		/// </summary>
		/// <value>The <see cref="F003_MO"/> instance</value>
		[XmlIgnore()]
		public F003_MO NAPR_MO
		{
			get
			{
				// Referring organisation from the F003_MO book. The cast throws if another object
				// type is stored.
				return (F003_MO) this.Fields[pNAPR_MO].Value;
			}
			set
			{
				this.Fields[pNAPR_MO].Value = value;
			}
		}

	#endregion //Fields

		/// <summary>
		/// Get strong typed reference to IESDataObject object by 'SchetUslNaprID' key
		/// <para>Objects of this class provide the functionality of Направления по онкологии object</para>
		/// </summary>
		/// <param name="isNew">True if there is no check for key value, <bf /> False otherwise</param>
		/// <param name="apartment">Apartment to search and return objects from. Current apartment if <bf />.</param>
		/// <returns>new or existing instance of IESDataObject.</returns>
		public static SCHET_USL_NAPR GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment makes the lookup use the static BaseObject, while a supplied
			// apartment does the lookup itself.
			if(apartment == null)
				return (SCHET_USL_NAPR) BaseObject.GetInstance(_Entity, isNew);
			else
				return (SCHET_USL_NAPR) apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Get strong typed reference to IESDataObject object by 'SchetUslNaprID' key
		/// <para>Objects of this class provide the functionality of Направления по онкологии object</para>
		/// </summary>
		/// <param name="primaryKey">Requested IESDataObject object primary key</param>
		/// <param name="apartment">Apartment to search and return object from. When <bf /> then the current Apartment will be used.</param>
		/// <returns>Existing instance of IESDataObject if it is found, otherwise <bf />.</returns>
		public static SCHET_USL_NAPR GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Lookup by key. The described result when nothing is found is null, which the cast
			// passes through.
			if(apartment == null)
				return (SCHET_USL_NAPR) BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (SCHET_USL_NAPR) apartment.GetInstance(_Entity, primaryKey);
		}
		#region StepAliases - указатели полей и навигационных свойст

		/// <summary>
		/// Указатель на поле Identifier of SCHET_USL_NAPR object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaSchetUslNaprID= new StepString("SchetUslNaprID");

		/// <summary>
		/// Указатель на поле Дата направления<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaNAPR_DATE= new StepString("NAPR_DATE");

		/// <summary>
		/// Указатель на поле Услуга, оказанная к дате направления<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaNAPR_USL= new StepString("NAPR_USL");

		/// <summary>
		/// Указатель на поле Номер направления<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaNAPR_NUM= new StepString("NAPR_NUM");

		/// <summary>
		/// Указатель на поле Вид направления<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sichNAPR_V= new StepString("NAPR_V");

		/// <summary>
		/// Указатель на поле Метод диагностического исследования<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sichMET_ISSL= new StepString("MET_ISSL");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the SCHET_SLUCH object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipSchetSluch= new StepString("SchetSluch");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Медицинская организация направившая на диагностическое исследование object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipNAPR_MO= new StepString("NAPR_MO");

		#endregion //StepAliases

		#region ConstantsValues - константы значений

		/// <summary>Values for MET_ISSL field of Метод диагностического исследования</summary>
		public static class _MET_ISSL
		{
			/// <summary>
			/// Option values for MET_ISSL. They must stay in step with the stored choices.
			/// </summary>
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}

		/// <summary>Values for NAPR_V field of Вид направления</summary>
		public static class _NAPR_V
		{
			/// <summary>
			/// Option values for NAPR_V. Changing them breaks any stored records that hold the old
			/// numbers.
			/// </summary>
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}

		#endregion //ConstantsValues
	}
}
