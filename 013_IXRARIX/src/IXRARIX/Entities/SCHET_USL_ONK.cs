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
	/// Objects of the "IES.SCHET_USL_ONK" type are declared by this class
	/// <para>SchetUslOnk</para>
	/// </summary>
	[Serializable()]
	public class SCHET_USL_ONK: IESDataObject
	{
		#region FieldAlieses - псевдонимы полей объекта

		/// <summary>
		/// Identifier of SCHET_USL_ONK object
		/// </summary>
		public const string aSchetUslOnkID = "SchetUslOnkID";

		/// <summary>
		/// Порядковый номер услуги в перечне услуг в течение заболевания онкологического характера
		/// </summary>
		public const string aPPTR = "PPTR";

		/// <summary>
		/// Признак проведения консилиума
		/// </summary>
		public const string chPR_CONS = "PR_CONS";

		/// <summary>
		/// Reference to the Вид операции (N013) object
		/// <para>(Reference('IES.N013_TREAT_TYPE','ID','Вид операции (N013)'))</para>
		/// </summary>
		public const string pUSL_TIP = "USL_TIP";

		/// <summary>
		/// Reference to the Вид хирургического лечения (N014) object
		/// <para>(Reference('IES.N014_SURG_TREAT','ID','Вид хирургического лечения (N014)'))</para>
		/// </summary>
		public const string pHIR_TIP = "HIR_TIP";

		/// <summary>
		/// Reference to the Вид лекарственного лечения (N015) object
		/// <para>(Reference('IES.N015_DRUG_THERAPY_LINES','ID','Вид лекарственного лечения (N015)'))</para>
		/// </summary>
		public const string pLEK_TIP_L = "LEK_TIP_L";

		/// <summary>
		/// Reference to the Вид лекарственного лечения (N016) object
		/// <para>(Reference('IES.N016_DRUG_THERAPY_CYCLES','ID','Вид лекарственного лечения (N016)'))</para>
		/// </summary>
		public const string pLEK_TIP_V = "LEK_TIP_V";

		/// <summary>
		/// Reference to the Вид лучевой терапии (N017) object
		/// <para>(Reference('IES.N017_RADIATION_THERAPY_TYPES','ID','Вид лучевой терапии (N017)'))</para>
		/// </summary>
		public const string pLUCH_TIP = "LUCH_TIP";

		/// <summary>
		/// Reference to the SCHET_SLUCH_ONK object
		/// <para>(Reference('IES.SCHET_SLUCH_ONK','ID','SchetSluchOnk'))</para>
		/// </summary>
		public const string pSchetSluchOnk = "SchetSluchOnk";

		/// <summary>
		/// The collection of "Лекарственные схемы, применяемые при проведении SCHET_USL_ONK" child objects
		/// <para>(Referrer('IES','SCHET_USL_ONK_LEK_PR','SchetUslOnk','Лекарственные схемы, применяемые при проведении SCHET_USL_ONK'))</para>
		/// </summary>
		public const string cSchetUslOnkLekPrs = "SchetUslOnkLekPrs";

		/// <summary>
		/// Description of the SCHET_USL_ONK object
		/// </summary>
		public const string ObjectDescription = "Сведения об услуге при лечении онкологического заболевания";

		/// <summary>
		/// Entity name of the SCHET_USL_ONK object
		/// </summary>
		public const string _Entity = "IES.SCHET_USL_ONK";

		#endregion

		#region ClassConstructors - конструкторы класса

		/// <summary>
		/// Standard constructor
		/// </summary>
		public SCHET_USL_ONK() : base(_Entity)
    	{
    	}
    	
    	/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="DataName">Unique data name</param>
    	protected SCHET_USL_ONK(string DataName) : base(DataName)
    	{
    	}
    	
    	
		/// <summary>
		/// Constructor based on Primary Key(s) value(s)
		/// </summary>
		/// <param name="od">The ObjectDescription for this BaseObject</param>
		/// <param name="apartment">The Apartment of this BaseObject</param>
		/// <param name="pkValue">The primary key value of object to be retrieved</param>
		protected SCHET_USL_ONK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		

    	/// <summary>
		/// Constructor based on serialized object
		/// </summary>
		/// <param name="info">The SerializationInfo structure that contains all the information necessary to serialize the object</param>
		/// <param name="context">The StreamingContext structure that contains the source and destination of the serialized stream associated with the object</param>
		protected SCHET_USL_ONK( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
		}
    	
    	/// <summary>
    	/// Get new instance of SCHET_USL_ONK type.
    	/// </summary>
    	/// <param name="od">The ObjentDescription of new object</param>
    	/// <param name="apartment">The Apartment of new object</param>
    	/// <param name="pkValue">Primary Key value of new object</param>
		/// <returns>New instance of SCHET_USL_ONK</returns>
    	protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    	{
    	    // Kernel factory for SCHET_USL_ONK. It must return this type so the casts in
    	    // GetInstance succeed.
    	    return new SCHET_USL_ONK(od, apartment, pkValue);
    	} 
    	
    	/// <summary>
    	/// Get new instance of SCHET_USL_ONK type.
    	/// </summary>
    	/// <returns>New instance of SCHET_USL_ONK</returns>
    	protected override BaseObject KernelGetObject()
    	{
    	    // Builds the new object under this instance's DataName.
    	    return new SCHET_USL_ONK(this.DataName);
    	}
        
		#endregion //ClassConstructors

	#region Fields

		/// <summary>
		/// Get Identifier of SCHET_USL_ONK object
		/// <para>(GuidField)</para>
		/// </summary>
		public GuidField SchetUslOnkID
		{
			get
			{
				return (GuidField) this.Fields[aSchetUslOnkID];
			}
		}

		/// <summary>
		/// Get Порядковый номер услуги в перечне услуг в течение заболевания онкологического характера
		/// <para>(IntField)</para>
		/// </summary>
		public IntField PPTR
		{
			get
			{
				// An ordinal number kept as an IntField. Nothing in this class checks it for range
				// or uniqueness.
				return (IntField) this.Fields[aPPTR];
			}
		}

		/// <summary>
		/// Get Признак проведения консилиума
		/// <para>(ChoiceField)</para>
		/// </summary>
		public ChoiceField PR_CONS
		{
			get
			{
				// PR_CONS is a choice; its declared values are 1, 2 and 3 in _PR_CONS.
				return (ChoiceField) this.Fields[chPR_CONS];
			}
		}

		/// <summary>
		/// Get or set Вид операции (N013) object.
		/// </summary>
		/// <value>The <see cref="N013_TREAT_TYPE"/> instance</value>
		[XmlIgnore()]
		public N013_TREAT_TYPE USL_TIP
		{
			get
			{
				return (N013_TREAT_TYPE) this.Fields[pUSL_TIP].Value;
			}
			set
			{
				this.Fields[pUSL_TIP].Value = value;
			}
		}

		/// <summary>
		/// Get or set Вид хирургического лечения (N014) object.
		/// </summary>
		/// <value>The <see cref="N014_SURG_TREAT"/> instance</value>
		[XmlIgnore()]
		public N014_SURG_TREAT HIR_TIP
		{
			get
			{
				return (N014_SURG_TREAT) this.Fields[pHIR_TIP].Value;
			}
			set
			{
				this.Fields[pHIR_TIP].Value = value;
			}
		}

		/// <summary>
		/// Get or set Вид лекарственного лечения (N015) object.
		/// </summary>
		/// <value>The <see cref="N015_DRUG_THERAPY_LINES"/> instance</value>
		[XmlIgnore()]
		public N015_DRUG_THERAPY_LINES LEK_TIP_L
		{
			get
			{
				return (N015_DRUG_THERAPY_LINES) this.Fields[pLEK_TIP_L].Value;
			}
			set
			{
				this.Fields[pLEK_TIP_L].Value = value;
			}
		}

		/// <summary>
		/// Get or set Вид лекарственного лечения (N016) object.
		/// </summary>
		/// <value>The <see cref="N016_DRUG_THERAPY_CYCLES"/> instance</value>
		[XmlIgnore()]
		public N016_DRUG_THERAPY_CYCLES LEK_TIP_V
		{
			get
			{
				return (N016_DRUG_THERAPY_CYCLES) this.Fields[pLEK_TIP_V].Value;
			}
			set
			{
				this.Fields[pLEK_TIP_V].Value = value;
			}
		}

		/// <summary>
		/// Get or set Вид лучевой терапии (N017) object.
		/// </summary>
		/// <value>The <see cref="N017_RADIATION_THERAPY_TYPES"/> instance</value>
		[XmlIgnore()]
		public N017_RADIATION_THERAPY_TYPES LUCH_TIP
		{
			get
			{
				return (N017_RADIATION_THERAPY_TYPES) this.Fields[pLUCH_TIP].Value;
			}
			set
			{
				this.Fields[pLUCH_TIP].Value = value;
			}
		}

		/// <summary>
		/// Get or set SCHET_SLUCH_ONK object.
		/// </summary>
		/// <value>The <see cref="SCHET_SLUCH_ONK"/> instance</value>
		[XmlIgnore()]
		public SCHET_SLUCH_ONK SchetSluchOnk
		{
			get
			{
				// The parent record this oncology service belongs to. It is null when unset.
				return (SCHET_SLUCH_ONK) this.Fields[pSchetSluchOnk].Value;
			}
			set
			{
				this.Fields[pSchetSluchOnk].Value = value;
			}
		}

		/// <summary>
		/// Get Лекарственные схемы, применяемые при проведении SCHET_USL_ONK child objects collection.
		/// </summary>
		[XmlIgnore()]
		public ChildList SchetUslOnkLekPrs
		{
			get
			{
				// Drug schemes attached to this service, returned as a read-only property.
				return (ChildList) this.Fields[cSchetUslOnkLekPrs];
			}
		}

	#endregion //Fields

		/// <summary>
		/// Get strong typed reference to IESDataObject object by 'SchetUslOnkID' key
		/// <para>Objects of this class provide the functionality of Сведения об услуге при лечении онкологического заболевания object</para>
		/// </summary>
		/// <param name="isNew">True if there is no check for key value, <bf /> False otherwise</param>
		/// <param name="apartment">Apartment to search and return objects from. Current apartment if <bf />.</param>
		/// <returns>new or existing instance of IESDataObject.</returns>
		public static SCHET_USL_ONK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Same apartment fallback as in the other entity classes.
			if(apartment == null)
				return (SCHET_USL_ONK) BaseObject.GetInstance(_Entity, isNew);
			else
				return (SCHET_USL_ONK) apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Get strong typed reference to IESDataObject object by 'SchetUslOnkID' key
		/// <para>Objects of this class provide the functionality of Сведения об услуге при лечении онкологического заболевания object</para>
		/// </summary>
		/// <param name="primaryKey">Requested IESDataObject object primary key</param>
		/// <param name="apartment">Apartment to search and return object from. When <bf /> then the current Apartment will be used.</param>
		/// <returns>Existing instance of IESDataObject if it is found, otherwise <bf />.</returns>
		public static SCHET_USL_ONK GetInstance(object primaryKey, Apartment apartment = null)
		{
			// A key lookup that returns null when nothing is found.
			if(apartment == null)
				return (SCHET_USL_ONK) BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (SCHET_USL_ONK) apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Define Commands for this object by request type
		/// </summary>
		/// <param name="collection">Instance of Command collection. 
		/// If there is no required Command in this collection, then it should be added to it.</param>
		/// <param name="bo">BaseObject</param>
		/// <param name="context">Instance of Context on which Commands are created. For example, it can be «Список счетов».</param>
		/// <param name="requestType">Command type</param>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			// The base call must come first; it fills the collection that the two removals below
			// then trim.
			base.DefineCommands(collection, bo, context, requestType);
			// Both the delete and new commands are removed after the base builds the list, so
			// these records cannot be created or deleted from a command list. If this ran before
			// the base call, the base could add the commands back.
			collection.RemoveByName(DeleteObjectCommandName);
			collection.RemoveByName(NewObjectCommandName);
		}
		#region StepAliases - указатели полей и навигационных свойст

		/// <summary>
		/// Указатель на поле Identifier of SCHET_USL_ONK object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaSchetUslOnkID= new StepString("SchetUslOnkID");

		/// <summary>
		/// Указатель на поле Порядковый номер услуги в перечне услуг в течение заболевания онкологического характера<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString siaPPTR= new StepString("PPTR");

		/// <summary>
		/// Указатель на поле Признак проведения консилиума<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sichPR_CONS= new StepString("PR_CONS");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Вид операции (N013) object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipUSL_TIP= new StepString("USL_TIP");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Вид хирургического лечения (N014) object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipHIR_TIP= new StepString("HIR_TIP");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Вид лекарственного лечения (N015) object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipLEK_TIP_L= new StepString("LEK_TIP_L");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Вид лекарственного лечения (N016) object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipLEK_TIP_V= new StepString("LEK_TIP_V");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the Вид лучевой терапии (N017) object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipLUCH_TIP= new StepString("LUCH_TIP");

		/// <summary>
		/// Указатель на ссылочное поле Reference to the SCHET_SLUCH_ONK object<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sipSchetSluchOnk= new StepString("SchetSluchOnk");

		/// <summary>
		/// Указатель на коллекцию дочерних объектов Лекарственные схемы, применяемые при проведении SCHET_USL_ONK child objects collection<para>(GEst.Expression.StepString)</para>
		/// </summary>
		public static readonly StepString sicSchetUslOnkLekPrs= new StepString("SchetUslOnkLekPrs");

		#endregion //StepAliases

		#region ConstantsValues - константы значений

		/// <summary>Values for PR_CONS field of Признак проведения консилиума</summary>
		public static class _PR_CONS
		{
			/// <summary>
			/// Option values for PR_CONS. Stored records depend on these exact numbers.
			/// </summary>
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}

		#endregion //ConstantsValues
	}
}
