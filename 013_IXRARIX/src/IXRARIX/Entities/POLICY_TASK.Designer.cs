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
	#region POLICY_TASK Class
    
	[Serializable]
	public class POLICY_TASK:IESDataObject
	{
		#region Attribute fields names
		public const string aPolicyTaskID = "PolicyTaskID";
		public const string aDateCreate = "DateCreate";
		public const string aDateExecute = "DateExecute";
		public const string aStopListReason = "StopListReason";
		#endregion
		#region Enumaration(s) fields names
		public const string chTaskType = "TaskType";
		#endregion
		#region Parents fields names
		public const string pInsuredPolicy = "InsuredPolicy";
		public const string pR001ChangeReason = "R001ChangeReason";
		public const string pStopList = "StopList";
		public const string pFomsMessage = "FomsMessage";
		#endregion		
		#region Calculated fields names
		public const string chStatus = "Status";
		#endregion

		#region Object description constant in case of mutiple languages
		public const string ObjectDescription = "Задание для полиса в регистре";
		#endregion
		#region Uniwap links names
		public const string _Entity = "IES.POLICY_TASK";
		#endregion

		#region .ctor
		public POLICY_TASK():base(_Entity)
		{
		} 

		protected POLICY_TASK(string DataName) : base(DataName)
		{
		}

		protected POLICY_TASK(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected POLICY_TASK(SerializationInfo info, StreamingContext context)
			:base(info , context)		{
		}
		#endregion
		#region Возможность создать объект нужного типа в случае наследования
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new POLICY_TASK(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new POLICY_TASK(DataName);
		}
		#endregion

		#region Access properties
		public GuidField PolicyTaskID
		{
			get
			{
				return ( GuidField   )Fields[aPolicyTaskID];
			}
		}

		public DateTimeField DateCreate
		{
			get
			{
				return ( DateTimeField   )Fields[aDateCreate];
			}
		}

		public DateTimeField DateExecute
		{
			get
			{
				return ( DateTimeField   )Fields[aDateExecute];
			}
		}

		public StringField StopListReason
		{
			get
			{
				return ( StringField   )Fields[aStopListReason];
			}
		}
		public ChoiceField TaskType
		{
			get
			{
				return ( ChoiceField  )Fields[chTaskType];
			}
		}
		public INSURED_POLICY InsuredPolicy
		{
			get
			{
				return ( INSURED_POLICY )Fields[pInsuredPolicy].Value;
			}
			set
			{
				Fields[pInsuredPolicy].Value = value;
			}
		}

		public R001_CHANGE_REASON R001ChangeReason
		{
			get
			{
				return ( R001_CHANGE_REASON )Fields[pR001ChangeReason].Value;
			}
			set
			{
				Fields[pR001ChangeReason].Value = value;
			}
		}

		public STOP_LIST StopList
		{
			get
			{
				return ( STOP_LIST )Fields[pStopList].Value;
			}
			set
			{
				Fields[pStopList].Value = value;
			}
		}

		public FOMS_MESSAGE FomsMessage
		{
			get
			{
				return ( FOMS_MESSAGE )Fields[pFomsMessage].Value;
			}
			set
			{
				Fields[pFomsMessage].Value = value;
			}
		}
		#endregion
		#region Getting instance methods

		public static POLICY_TASK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return ( POLICY_TASK ) POLICY_TASK.GetInstance (_Entity, isNew);
			else
				return ( POLICY_TASK ) apartment.GetInstance(_Entity, isNew);
		}

		public static POLICY_TASK GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return ( POLICY_TASK ) POLICY_TASK.GetInstance(_Entity, primaryKey);
			else
				return ( POLICY_TASK ) apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region PathStep objects with paths on base attributes
		public static readonly StepString siaPolicyTaskID = new StepString("PolicyTaskID");  
		public static readonly StepString siaDateCreate = new StepString("DateCreate");  
		public static readonly StepString siaDateExecute = new StepString("DateExecute");  
		public static readonly StepString siaStopListReason = new StepString("StopListReason");  
		public static readonly StepString sichTaskType = new StepString("TaskType");  
		public static readonly StepString sipInsuredPolicy = new StepString("InsuredPolicy");
		public static readonly StepString sipR001ChangeReason = new StepString("R001ChangeReason");
		public static readonly StepString sipStopList = new StepString("StopList");
		public static readonly StepString sipFomsMessage = new StepString("FomsMessage");
		#endregion
		#region PathStep objects with paths on calculated attributes
		public static readonly StepString sichStatus = new StepString("Status");
		#endregion
		
	#region Choices

		#region _Enumware for LifeStatus attribute
		public static class _Status		{		
			public const int _0 = 0; // "Активно"
			
			public const int _1 = 1; // "Выполнено"
			
		}
		#endregion

		#region _Enumware for field TaskType
		public static class _TaskType		{		
			public const int _0 = 0; // "Новое задание"
			
			public const int _1 = 1; // "Задание на замену"
			
		}
		#endregion

		#endregion 
	
		#region _CalculateAttribute
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			switch(of.Description.Name)
			{
			case chStatus:
				if (DateExecute.IsNull)
					of.Value = POLICY_TASK._Status._0;
				else
					of.Value = POLICY_TASK._Status._1;
				return;
				
			}
			base.CalculateAttribute ( of, step );
		}
		#endregion
		#region RequestRequiredAttributes
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection paths = base.GetRequiredAttributes ( context );
			
			if( context is GEst.CommandValidationContext )
			{
				paths.Add(siaDateExecute);
			}
			
			return paths;
		}
		#endregion
		}
	#endregion
}
