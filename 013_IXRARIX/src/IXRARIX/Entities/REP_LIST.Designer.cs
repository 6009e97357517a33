using System;
using System.Data.SqlClient;
using RaldaVia.Common;
using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
	#region REP_LIST Class
    
	[Serializable]
	public partial class REP_LIST:IESDataObject
	{
		#region Attribute fields names
		public const string aRepListID = "RepListID";
		public const string aFILENAME = "FILENAME";
		public const string aSMOCOD = "SMOCOD";
		public const string aPRZCOD = "PRZCOD";
		public const string aNRECORDS = "NRECORDS";
		public const string aLoadDate = "LoadDate";
		public const string aNERR = "NERR";
		#endregion
		#region Parents fields names
		public const string pXmlFile = "XmlFile";
		public const string pPolicyPack = "PolicyPack";
		#endregion		
		#region Collections links fields names
		public const string cRepListItems = "RepListItems";
		#endregion
		#region Calculated fields names
		public const string aErrorLeft = "ErrorLeft";
		#endregion

		#region Object description constant in case of mutiple languages
		public const string ObjectDescription = "Протокол обработки файла выгрузки полисов";
		#endregion
		#region Uniwap links names
		public const string _Entity = "IES.REP_LIST";
		#endregion

		#region .ctor
		public REP_LIST():base(_Entity)
		{
		} 

		protected REP_LIST(string DataName) : base(DataName)
		{
		}

		protected REP_LIST(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected REP_LIST(SerializationInfo info, StreamingContext context)
			:base(info , context)		{
		}
		#endregion
		#region Возможность создать объект нужного типа в случае наследования
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REP_LIST(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new REP_LIST(DataName);
		}
		#endregion

		#region Access properties
		public GuidField RepListID
		{
			get
			{
				return ( GuidField   )Fields[aRepListID];
			}
		}

		public StringField FILENAME
		{
			get
			{
				return ( StringField   )Fields[aFILENAME];
			}
		}

		public StringField SMOCOD
		{
			get
			{
				return ( StringField   )Fields[aSMOCOD];
			}
		}

		public StringField PRZCOD
		{
			get
			{
				return ( StringField   )Fields[aPRZCOD];
			}
		}

		public IntField NRECORDS
		{
			get
			{
				return ( IntField   )Fields[aNRECORDS];
			}
		}

		public DateTimeField LoadDate
		{
			get
			{
				return ( DateTimeField   )Fields[aLoadDate];
			}
		}

		public IntField NERR
		{
			get
			{
				return ( IntField   )Fields[aNERR];
			}
		}
		public RaldaVia.Entities.FILE XmlFile
		{
			get
			{
				return ( RaldaVia.Entities.FILE )Fields[pXmlFile].Value;
			}
			set
			{
				Fields[pXmlFile].Value = value;
			}
		}

		public POLICY_PACK PolicyPack
		{
			get
			{
				return ( POLICY_PACK )Fields[pPolicyPack].Value;
			}
			set
			{
				Fields[pPolicyPack].Value = value;
			}
		}


		#region  Collections links properties

		public ChildList RepListItems
		{
			get {
				return ( ChildList )Fields[cRepListItems];
			}
		}
	    #endregion

		#endregion
		#region Getting instance methods

		public static REP_LIST GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return ( REP_LIST ) REP_LIST.GetInstance (_Entity, isNew);
			else
				return ( REP_LIST ) apartment.GetInstance(_Entity, isNew);
		}

		public static REP_LIST GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return ( REP_LIST ) REP_LIST.GetInstance(_Entity, primaryKey);
			else
				return ( REP_LIST ) apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region PathStep objects with paths on base attributes
		public static readonly StepString siaRepListID = new StepString("RepListID");  
		public static readonly StepString siaFILENAME = new StepString("FILENAME");  
		public static readonly StepString siaSMOCOD = new StepString("SMOCOD");  
		public static readonly StepString siaPRZCOD = new StepString("PRZCOD");  
		public static readonly StepString siaNRECORDS = new StepString("NRECORDS");  
		public static readonly StepString siaLoadDate = new StepString("LoadDate");  
		public static readonly StepString siaNERR = new StepString("NERR");  
		public static readonly StepString sipXmlFile = new StepString("XmlFile");
		public static readonly StepString sipPolicyPack = new StepString("PolicyPack");
		public static readonly StepString sicRepListItems = new StepString("RepListItems");
		#endregion
		#region PathStep objects with paths on calculated attributes
		public static readonly StepString siaErrorLeft = new StepString("ErrorLeft");
		#endregion
		#region _CalculateAttribute
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			switch(of.Description.Name)
			{
			case aErrorLeft:
				int c = 0;
				foreach (IXRARIX.Entities.REP_LIST_ITEM l in RepListItems)
				{
					if (l.Status.Value == 0)
						c++;
				}
				of.Value = c;
				break;
			default:
				base.CalculateAttribute(of,step);
				break;
			}
		}
		#endregion
}
	#endregion
}
