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
	#region REP_LIST_ITEM Class
    
	[Serializable]
	public class REP_LIST_ITEM:IESDataObject
	{
		#region Attribute fields names
		public const string aRepListItemID = "RepListItemID";
		public const string aComment = "Comment";
		public const string aN_REC = "N_REC";
		#endregion
		#region Enumaration(s) fields names
		public const string chStatus = "Status";
		public const string chCODE_ERP = "CODE_ERP";
		#endregion
		#region Parents fields names
		public const string pRepList = "RepList";
		public const string pInsuredPolicy = "InsuredPolicy";
		public const string pPackedPolicyLink = "PackedPolicyLink";
		#endregion		
		#region Collections links fields names
		public const string cRepListItemErrors = "RepListItemErrors";
		#endregion

		#region Object description constant in case of mutiple languages
		public const string ObjectDescription = "Запись файла протокола обработки";
		#endregion
		#region Uniwap links names
		public const string _Entity = "IES.REP_LIST_ITEM";
		#endregion

		#region .ctor
		public REP_LIST_ITEM():base(_Entity)
		{
		} 

		protected REP_LIST_ITEM(string DataName) : base(DataName)
		{
		}

		protected REP_LIST_ITEM(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected REP_LIST_ITEM(SerializationInfo info, StreamingContext context)
			:base(info , context)		{
		}
		#endregion
		#region Возможность создать объект нужного типа в случае наследования
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REP_LIST_ITEM(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new REP_LIST_ITEM(DataName);
		}
		#endregion

		#region Access properties
		public GuidField RepListItemID
		{
			get
			{
				return ( GuidField   )Fields[aRepListItemID];
			}
		}

		public StringField Comment
		{
			get
			{
				return ( StringField   )Fields[aComment];
			}
		}

		public StringField N_REC
		{
			get
			{
				return ( StringField   )Fields[aN_REC];
			}
		}
		public ChoiceField Status
		{
			get
			{
				return ( ChoiceField  )Fields[chStatus];
			}
		}

		public ChoiceField CODE_ERP
		{
			get
			{
				return ( ChoiceField  )Fields[chCODE_ERP];
			}
		}
		public REP_LIST RepList
		{
			get
			{
				return ( REP_LIST )Fields[pRepList].Value;
			}
			set
			{
				Fields[pRepList].Value = value;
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

		public PACKED_POLICY_LINK PackedPolicyLink
		{
			get
			{
				return ( PACKED_POLICY_LINK )Fields[pPackedPolicyLink].Value;
			}
			set
			{
				Fields[pPackedPolicyLink].Value = value;
			}
		}


		#region  Collections links properties

		public ChildList RepListItemErrors
		{
			get {
				return ( ChildList )Fields[cRepListItemErrors];
			}
		}
	    #endregion

		#endregion
		#region Getting instance methods

		public static REP_LIST_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return ( REP_LIST_ITEM ) REP_LIST_ITEM.GetInstance (_Entity, isNew);
			else
				return ( REP_LIST_ITEM ) apartment.GetInstance(_Entity, isNew);
		}

		public static REP_LIST_ITEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return ( REP_LIST_ITEM ) REP_LIST_ITEM.GetInstance(_Entity, primaryKey);
			else
				return ( REP_LIST_ITEM ) apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region PathStep objects with paths on base attributes
		public static readonly StepString siaRepListItemID = new StepString("RepListItemID");  
		public static readonly StepString siaComment = new StepString("Comment");  
		public static readonly StepString siaN_REC = new StepString("N_REC");  
		public static readonly StepString sichStatus = new StepString("Status");  
		public static readonly StepString sichCODE_ERP = new StepString("CODE_ERP");  
		public static readonly StepString sipRepList = new StepString("RepList");
		public static readonly StepString sipInsuredPolicy = new StepString("InsuredPolicy");
		public static readonly StepString sipPackedPolicyLink = new StepString("PackedPolicyLink");
		public static readonly StepString sicRepListItemErrors = new StepString("RepListItemErrors");
		#endregion
		
	#region Choices

		#region _Enumware for field CODE_ERP
		public static class _CODE_ERP		{		
			public const int _0 = 0; // "ошибки не найдены"
			
			public const int _1 = 1; // "ошибки найдены - правильные"
			
			public const int _2 = 2; // "ошибки найдены - ошибочные"
			
		}
		#endregion

		#region _Enumware for LifeStatus attribute
		public static class _Status		{		
			public const int _0 = 0; // "В работе"
			
			public const int _1 = 1; // "Обработана"
			
		}
		#endregion

		#endregion 
	}
	#endregion
}
