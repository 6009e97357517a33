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
	#region REP_LIST_ITEM_ERROR Class
    
	[Serializable]
	public class REP_LIST_ITEM_ERROR:IESDataObject
	{
		#region Attribute fields names
		public const string aRepListItemErrorID = "RepListItemErrorID";
		public const string aIM_POL = "IM_POL";
		public const string aCOMMENT = "COMMENT";
		#endregion
		#region Parents fields names
		public const string pRepListItem = "RepListItem";
		public const string pRepListError = "RepListError";
		#endregion		

		#region Object description constant in case of mutiple languages
		public const string ObjectDescription = "Ошибка ФЛК";
		#endregion
		#region Uniwap links names
		public const string _Entity = "IES.REP_LIST_ITEM_ERROR";
		#endregion

		#region .ctor
		public REP_LIST_ITEM_ERROR():base(_Entity)
		{
		} 

		protected REP_LIST_ITEM_ERROR(string DataName) : base(DataName)
		{
		}

		protected REP_LIST_ITEM_ERROR(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected REP_LIST_ITEM_ERROR(SerializationInfo info, StreamingContext context)
			:base(info , context)		{
		}
		#endregion
		#region Возможность создать объект нужного типа в случае наследования
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REP_LIST_ITEM_ERROR(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new REP_LIST_ITEM_ERROR(DataName);
		}
		#endregion

		#region Access properties
		public GuidField RepListItemErrorID
		{
			get
			{
				return ( GuidField   )Fields[aRepListItemErrorID];
			}
		}

		public StringField IM_POL
		{
			get
			{
				return ( StringField   )Fields[aIM_POL];
			}
		}

		public StringField COMMENT
		{
			get
			{
				return ( StringField   )Fields[aCOMMENT];
			}
		}
		public REP_LIST_ITEM RepListItem
		{
			get
			{
				return ( REP_LIST_ITEM )Fields[pRepListItem].Value;
			}
			set
			{
				Fields[pRepListItem].Value = value;
			}
		}

		public REP_LIST_ERROR RepListError
		{
			get
			{
				return ( REP_LIST_ERROR )Fields[pRepListError].Value;
			}
			set
			{
				Fields[pRepListError].Value = value;
			}
		}
		#endregion
		#region Getting instance methods

		public static REP_LIST_ITEM_ERROR GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return ( REP_LIST_ITEM_ERROR ) REP_LIST_ITEM_ERROR.GetInstance (_Entity, isNew);
			else
				return ( REP_LIST_ITEM_ERROR ) apartment.GetInstance(_Entity, isNew);
		}

		public static REP_LIST_ITEM_ERROR GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return ( REP_LIST_ITEM_ERROR ) REP_LIST_ITEM_ERROR.GetInstance(_Entity, primaryKey);
			else
				return ( REP_LIST_ITEM_ERROR ) apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region PathStep objects with paths on base attributes
		public static readonly StepString siaRepListItemErrorID = new StepString("RepListItemErrorID");  
		public static readonly StepString siaIM_POL = new StepString("IM_POL");  
		public static readonly StepString siaCOMMENT = new StepString("COMMENT");  
		public static readonly StepString sipRepListItem = new StepString("RepListItem");
		public static readonly StepString sipRepListError = new StepString("RepListError");
		#endregion
		}
	#endregion
}
