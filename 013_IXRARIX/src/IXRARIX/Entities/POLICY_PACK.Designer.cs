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
	#region POLICY_PACK Class
    
	[Serializable]
	public class POLICY_PACK:IESDataObject
	{
		#region Attribute fields names
		public const string aPolicyPackID = "PolicyPackID";
		public const string aPolicyPackXml = "PolicyPackXml";
		public const string aFILENAME = "FILENAME";
		public const string aIsFinished = "IsFinished";
		public const string aRepXml = "RepXml";
		public const string aRepOutputPath = "RepOutputPath";
		#endregion
		#region Enumaration(s) fields names
		public const string chSource = "Source";
		public const string chStatusFOMS = "StatusFOMS";
		#endregion
		#region Parents fields names
		public const string pSMOCOD = "SMOCOD";
		public const string pPRZCOD = "PRZCOD";
		#endregion		
		#region Singular lnks fields names
		public const string lPackFileXml = "PackFileXml";
		public const string lRepFileXml = "RepFileXml";
		#endregion
		#region Collections links fields names
		public const string cPackedPolicyLinks = "PackedPolicyLinks";
		public const string cFomsPolicyPackLinks = "FomsPolicyPackLinks";
		public const string cRepLists = "RepLists";
		public const string cGosznakPolicyPackLinks = "GosznakPolicyPackLinks";
		#endregion
		#region Object description constant in case of mutiple languages
		public const string ObjectDescription = "Пакет полисов";
		#endregion
		#region Uniwap links names
		public const string _Entity = "IES.POLICY_PACK";
		#endregion

		#region .ctor
		public POLICY_PACK():base(_Entity)
		{
		} 

		protected POLICY_PACK(string DataName) : base(DataName)
		{
		}

		protected POLICY_PACK(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected POLICY_PACK(SerializationInfo info, StreamingContext context)
			:base(info , context)		{
		}
		#endregion
		#region Возможность создать объект нужного типа в случае наследования
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new POLICY_PACK(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new POLICY_PACK(DataName);
		}
		#endregion

		#region Access properties
		public GuidField PolicyPackID
		{
			get
			{
				return ( GuidField   )Fields[aPolicyPackID];
			}
		}

		public StringField PolicyPackXml
		{
			get
			{
				return ( StringField   )Fields[aPolicyPackXml];
			}
		}

		public StringField FILENAME
		{
			get
			{
				return ( StringField   )Fields[aFILENAME];
			}
		}

		public BoolField IsFinished
		{
			get
			{
				return ( BoolField   )Fields[aIsFinished];
			}
		}

		public StringField RepXml
		{
			get
			{
				return ( StringField   )Fields[aRepXml];
			}
		}

		public StringField RepOutputPath
		{
			get
			{
				return ( StringField   )Fields[aRepOutputPath];
			}
		}
		public ChoiceField Source
		{
			get
			{
				return ( ChoiceField  )Fields[chSource];
			}
		}

		public ChoiceField StatusFOMS
		{
			get
			{
				return ( ChoiceField  )Fields[chStatusFOMS];
			}
		}
		public F002_SMO SMOCOD
		{
			get
			{
				return ( F002_SMO )Fields[pSMOCOD].Value;
			}
			set
			{
				Fields[pSMOCOD].Value = value;
			}
		}

		public F013_ISSUING_POINT PRZCOD
		{
			get
			{
				return ( F013_ISSUING_POINT )Fields[pPRZCOD].Value;
			}
			set
			{
				Fields[pPRZCOD].Value = value;
			}
		}


		#region  Singular lnks properties

		public PACK_FILE_XML PackFileXml
		{
			get {
				return ( PACK_FILE_XML )Fields[lPackFileXml].Value;
			}
			set {
				Fields[lPackFileXml].Value = value;
			}
		}

		public REP_FILE_XML RepFileXml
		{
			get {
				return ( REP_FILE_XML )Fields[lRepFileXml].Value;
			}
			set {
				Fields[lRepFileXml].Value = value;
			}
		}
	    #endregion
		#region  Collections links properties

		public ChildList PackedPolicyLinks
		{
			get {
				return ( ChildList )Fields[cPackedPolicyLinks];
			}
		}

		public ChildList FomsPolicyPackLinks
		{
			get {
				return ( ChildList )Fields[cFomsPolicyPackLinks];
			}
		}

		public ChildList RepLists
		{
			get {
				return ( ChildList )Fields[cRepLists];
			}
		}

		public ChildList GosznakPolicyPackLinks
		{
			get {
				return ( ChildList )Fields[cGosznakPolicyPackLinks];
			}
		}
	    #endregion

		#endregion
		#region Getting instance methods

		public static POLICY_PACK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return ( POLICY_PACK ) POLICY_PACK.GetInstance (_Entity, isNew);
			else
				return ( POLICY_PACK ) apartment.GetInstance(_Entity, isNew);
		}

		public static POLICY_PACK GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return ( POLICY_PACK ) GetInstance(_Entity, primaryKey);
			else
				return ( POLICY_PACK ) apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region Инициализация объекта после создания
		protected override void Initialize()
		{
			base.Initialize();

			IsFinished.Value = false;
			if (LocalConfiguration.CurrentBrunch != null)
			{
				if (LocalConfiguration.CurrentSmo != null)
					SMOCOD = LocalConfiguration.CurrentSmo;
				PRZCOD = LocalConfiguration.CurrentBrunch.IssuingPoint;
			}
		}
		#endregion
		#region PathStep objects with paths on base attributes
		public static readonly StepString siaPolicyPackID = new StepString("PolicyPackID");  
		public static readonly StepString siaPolicyPackXml = new StepString("PolicyPackXml");  
		public static readonly StepString siaFILENAME = new StepString("FILENAME");  
		public static readonly StepString siaIsFinished = new StepString("IsFinished");  
		public static readonly StepString siaRepXml = new StepString("RepXml");  
		public static readonly StepString siaRepOutputPath = new StepString("RepOutputPath");  
		public static readonly StepString sichSource = new StepString("Source");  
		public static readonly StepString sichStatusFOMS = new StepString("StatusFOMS");  
		public static readonly StepString sipSMOCOD = new StepString("SMOCOD");
		public static readonly StepString sipPRZCOD = new StepString("PRZCOD");
		public static readonly StepString silPackFileXml = new StepString("PackFileXml");
		public static readonly StepString silRepFileXml = new StepString("RepFileXml");
		public static readonly StepString sicPackedPolicyLinks = new StepString("PackedPolicyLinks");
		public static readonly StepString sicFomsPolicyPackLinks = new StepString("FomsPolicyPackLinks");
		public static readonly StepString sicRepLists = new StepString("RepLists");
		public static readonly StepString sicGosznakPolicyPackLinks = new StepString("GosznakPolicyPackLinks");
		#endregion
		
	#region Choices

		#region _Enumware for field Source
		public static class _Source		{		
			public const int _0 = 0; // "Из регистра"
			
			public const int _1 = 1; // "Формирование из полисов в регистре"
			
			public const int _2 = 2; // "Формирование из заявок и заданий на новые полисы, заявок на замену"
			
			public const int _3 = 3; // "Формирование из заявок на восстановление и заданий на восстановление"
			
		}
		#endregion

		#region _Enumware for LifeStatus attribute
		public static class _StatusFOMS		{		
			public const int _0 = 0; // "Ожидает формирования"
			
			public const int _1 = 1; // "Отправлен в ФОМС"
			
			public const int _2 = 2; // "В работе у мед. организации"
			
			public const int _3 = 3; // "Получен в АСС"
			
			public const int _4 = 4; // "Импорт с проверкой"
			
			public const int _5 = 5; // "Завершен в ФОМС"
			
		}
		#endregion

		#endregion 
	}
	#endregion
}
