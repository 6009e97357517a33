/*
 * Maps one row of the "IXRARIX.SCHET_ACT_ITEM" data set onto a persistent entity whose scalar
 * fields are read through the base indexer with the static FieldName labels, and whose references
 * go through mcAccessData by string name. The related ActItemErrors collection feeds four computed
 * fields in ReadField. Each of these fields sorts the errors by ErrorType, highest first, and then
 * joins their texts or picks the first error. Create and ByID use the given session when one is
 * supplied and fall back to EM or CommonTasks otherwise. InitializeLinks sets the money and flag
 * defaults that ResolveColor later reads when choosing a row colour.
 */
using System;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using Types;
using FieldNames;
using TextValues;
using FlagValues;
using MoneyValues;
using CodeValues;
using EntityCollections;
using ArchiveRules;
using KeyAttributes;
using ValidationContexts;
using FieldContexts;
using ColumnSets;
using ValidationResults;
using ParameterValues;
using SchetActs;
using Medical.Billing;
using Insurance.Claims;
using Ixrarix.Entities;
using HandAcceptedItems;
using UnacceptedItems;
using HandAddReasons;
using ItemChangeReasons;
using ActItems;
namespace MedicalBilling.ActItems
{
	#region Schet_act_item
	/// <include file='DocFiles/Doc.xml' path='//Entities[@name="SCHET_ACT_ITEM"]/*'/>
	[Serializable]
	public class ActItem : PersistentObjectBase
	{
		#region .ctor's
		/// <include file='DocFiles/Doc.xml' path='//ClsCtorHelp[@name="ctor_inh1"]/*'/>
		public ActItem () : base("IXRARIX.SCHET_ACT_ITEM")
		{
		}
		/// <include file='DocFiles/Doc.xml' path='//ClsCtorHelp[@name="ctor_inh2"]/*'/>
		protected ActItem(string DataName) : base(DataName)
		{
		}
		/// <include file='DocFiles/Doc.xml' path='//ClsCtorHelp[@name="ctor_inhlmdata"]/*'/>
		protected ActItem(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
        /// <summary>
        /// serialization constructor
        /// </summary>
        protected ActItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
		/// <summary>
		/// Overridden so that instances built through the base class's factory hook are ActItem
		/// objects carrying the definition, session and key value passed in.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object ap)
			{
				return new ActItem(od, apartment, ap);
			}

		/// <summary>
		/// Passes the current DataName rather than the fixed table name, so an instance built with
		/// the protected name constructor copies under that same name.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new ActItem(DataName);
		}
		#endregion
		#region Prop
		/// <summary>
		/// Scalar properties cast whatever the indexer holds for their label, so a stored object of
		/// another type throws InvalidCastException; values are changed through the wrapper's
		/// Value, as InitializeLinks does.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public IdValue SchetActItemID
		{
			get
			{
			return ((IdValue)(this[schetActItemIdProperty]));
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public TextValue Description
		{
			get
			{
			return ((TextValue)(this[descriptionProperty]));
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public FlagValue IsAddToAct
		{
			get
			{
			return ((FlagValue)(this[isAddToActProperty]));
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public MoneyValue FineSum
		{
			get
			{
			return ((MoneyValue)(this[fineSumProperty]));
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public MoneyValue RetentionSum
		{
			get
			{
			return ((MoneyValue)(this[retentionSumProperty]));
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public FlagValue ByMEK
		{
			get
			{
			return ((FlagValue)(this[byMekProperty]));
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public CodeValue ExpertiseType
		{
			get
			{
			return ((CodeValue)(this[expertiseTypeProperty]));
			}
		}
		/// <summary>
		/// Reference properties use a string key with the same text as the matching label in the
		/// Labels region; rename both together or the lookup and the label drift apart.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public SchetAct SchetAct
		{
			get
			{
			return ((SchetAct)mcAccessData.GetProperty("SchetAct"));
			}
			set
			{
			mcAccessData.SetProperty("SchetAct", value);
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public AccomplishedCaseInvoice SchetSluchAccomplished
		{
			get
			{
			return ((AccomplishedCaseInvoice)mcAccessData.GetProperty("SchetSluchAccomplished"));
			}
			set
			{
			mcAccessData.SetProperty("SchetSluchAccomplished", value);
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public AccountCase SchetSluch
		{
			get
			{
			return ((AccountCase)mcAccessData.GetProperty("SchetSluch"));
			}
			set
			{
			mcAccessData.SetProperty("SchetSluch", value);
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public ControlTypeEntity F006ControlType
		{
			get
			{
			return ((ControlTypeEntity)mcAccessData.GetProperty("F006ControlType"));
			}
			set
			{
			mcAccessData.SetProperty("F006ControlType", value);
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public HandAcceptedItem ItemAcceptedByHand
		{
			get
			{
			return ((HandAcceptedItem)mcAccessData.GetProperty("ItemAcceptedByHand"));
			}
			set
			{
			mcAccessData.SetProperty("ItemAcceptedByHand", value);
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public ItemUnacceptedByHand ItemUnacceptedByHand
		{
			get
			{
			return ((ItemUnacceptedByHand)mcAccessData.GetProperty("ItemUnacceptedByHand"));
			}
			set
			{
			mcAccessData.SetProperty("ItemUnacceptedByHand", value);
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public HandAddReasonItem ItemAddReasonByHand
		{
			get
			{
			return ((HandAddReasonItem)mcAccessData.GetProperty("ItemAddReasonByHand"));
			}
			set
			{
			mcAccessData.SetProperty("ItemAddReasonByHand", value);
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public ItemChangeReasonByHand ItemChangeReasonByHand
		{
			get
			{
			return ((ItemChangeReasonByHand)mcAccessData.GetProperty("ItemChangeReasonByHand"));
			}
			set
			{
			mcAccessData.SetProperty("ItemChangeReasonByHand", value);
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntityCollection ActItemErrors
		{
			get
			{
                // The foreign-key collection is fetched again on every access and is the single
                // source for the computed error fields in ReadField.
                return (EntityCollection)GetEntitiesForFK("ActItemErrors");
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// With no session the entity comes from the shared EM helper, otherwise from the given
		/// session; f is passed through unchanged.
		/// </summary>
		static public ActItem Create(bool f = true, Session s = null)
		{
			if (s == null)
				return (ActItem)EM.Create("IXRARIX.SCHET_ACT_ITEM", f);
			return (ActItem)s.Create("IXRARIX.SCHET_ACT_ITEM", f);
		}
		

		/// <summary>
		/// Looks the row up by key value f, again preferring the supplied session over CommonTasks.
		/// </summary>
		static public ActItem ByID(object f, Session s = null)
		{
			if (s == null)
				return (ActItem)CommonTasks.GetEntity("IXRARIX.SCHET_ACT_ITEM", f);
			return (ActItem)s.GetEntity("IXRARIX.SCHET_ACT_ITEM", f);
		}
		

		protected override void InitializeLinks()
		{
			// The base initialisation runs first so the wrappers exist before their values are set
			// below.
			base.InitializeLinks();
			// A fresh item starts with zero amounts and ByMEK false, so with no errors it colours
			// GREEN in ResolveColor.
			FineSum.Value = 0.00m;
			RetentionSum.Value = 0.00m;
			ByMEK.Value = false;
		}

		/// <summary>
		/// Intercepts four computed field names and hands every other name to the base. Example:
		/// errors with ErrorType 1, 3 and 2 and texts A, C and B give ErrorText "C; B; A; ", with a
		/// trailing separator. No errors give an empty string, or null for ActItemError.
		/// </summary>
		protected override void ReadField(FieldContext f, FieldName s)
		{
            String propName = f.Meta.Name;
			if (propName == "ErrorText")
			{
				StringBuilder sb = new StringBuilder();
				if (ActItemErrors.Count > 0)
				{
					// The errors are copied into an array so they can be sorted without reordering
					// the collection itself.
					var itms = new ActItemError[ActItemErrors.Count]; 
					ActItemErrors.CopyTo(itms, 0);
					// Negating CompareTo sorts by ErrorType in descending order; Array.Sort is not
					// stable, so errors with equal types may come out in any order.
					Array.Sort(itms, delegate (ActItemError fer, ActItemError ser) { return -fer.Obj().ErrorType.CompareTo(ser.Obj().ErrorType); });
					foreach (var e in itms)
						sb.Append(e.Obj().ErrorText).Append("; ");
				}
				f.Value = sb.ToString();
			}
			else if (propName == "ErrorCodeText")
			{
				StringBuilder sb = new StringBuilder();
				if (ActItemErrors.Count > 0)
				{
					var itms = new ActItemError[ActItemErrors.Count];
					ActItemErrors.CopyTo(itms, 0);
					Array.Sort(itms, delegate (ActItemError fer, ActItemError ser) { return -fer.Obj().ErrorType.CompareTo(ser.Obj().ErrorType); });
					foreach (var e in itms)
						sb.Append(e.Obj().ErrorCodeText).Append("; ");
				}
				f.Value = sb.ToString();
			}
			else if (propName == "F014CodeText")
			{
				StringBuilder sb = new StringBuilder();
				if (ActItemErrors.Count > 0)
				{
					var itms = new ActItemError[ActItemErrors.Count];
					ActItemErrors.CopyTo(itms, 0);
					Array.Sort(itms, delegate (ActItemError fer, ActItemError ser) { return -fer.Obj().ErrorType.CompareTo(ser.Obj().ErrorType); });
					foreach (var e in itms)
					{
						// Errors without an F014 code are skipped, so this field can be empty even
						// when errors exist.
						if (e.Obj().F014CodeText != null)
							sb.Append(e.Obj().F014CodeText).Append("; ");
					}
				}
				f.Value = sb.ToString();
			}
			else if (propName == "ActItemError")
			{
				if (ActItemErrors.Count > 0)
				{
					var itms = new ActItemError[ActItemErrors.Count];
					ActItemErrors.CopyTo(itms, 0);
					Array.Sort(itms, delegate (ActItemError fer, ActItemError ser) { return -fer.Obj().ErrorType.CompareTo(ser.Obj().ErrorType); });
					// Only the error with the highest ErrorType is returned, not the whole list.
					f.Value = itms[0];
				}
				else
					f.Value = null;
			}
			else
				base.ReadField(f, s);
		}

		public override ValidationResult BuildValidation(ValidationContext f)
		{
			// Every context gets the IsAddToAct criterion first.
			ValidationResult s = new ValidationResult(this, f);
			s.PrimaryEOnlineCriteriaConstructor(isAddToActProperty);
			// Archive rules also need the status reached through SchetAct and its schet, plus the
			// error collection, so these column sets are added only in that case.
			if (f is ArchiveRule)
			{
				s.SetPropCritList(new ColumnSet(new ParameterValue[] { schetActProperty, SchetAct.schetProperty, BillingStatement.statusKey }));
				s.SetPropCritList(new ColumnSet((KeyAttributeInfo)actItemErrorsProperty));
			}
			return s;
		}

		public override string ResolveColor(string propPath, string ColorType)
		{
			// For "COLOR_TYPE", GREEN is returned only when ByMEK is false and there are no
			// errors; any other state returns null, meaning no colour is applied here.
			if (propPath == "COLOR_TYPE")
			{
				if (!ByMEK.Value && ActItemErrors.Count == 0)
					return "GREEN";
				return null;
			}
			// Paths other than "COLOR_TYPE" fall through to the base resolution.
			return base.ResolveColor(propPath, ColorType);
		}
		#endregion
        #region Labels
        /// <summary>
        /// These labels are the keys for the indexer and for the validation column sets; the last
        /// four name the computed fields that ReadField builds from ActItemErrors.
        /// </summary>
        internal static readonly FieldName
            schetActItemIdProperty = new FieldName("SchetActItemID"),
            descriptionProperty = new FieldName("Description"),
            isAddToActProperty = new FieldName("IsAddToAct"),
            fineSumProperty = new FieldName("FineSum"),
            retentionSumProperty = new FieldName("RetentionSum"),
            byMekProperty = new FieldName("ByMEK"),
            expertiseTypeProperty = new FieldName("ExpertiseType"),
            schetActProperty = new FieldName("SchetAct"),
            schetSluchAccomplishedProperty = new FieldName("SchetSluchAccomplished"),
            schetSluchProperty = new FieldName("SchetSluch"),
            f006ControlTypeProperty = new FieldName("F006ControlType"),
            itemAcceptedByHandProperty = new FieldName("ItemAcceptedByHand"),
            itemUnacceptedByHandProperty = new FieldName("ItemUnacceptedByHand"),
            itemAddReasonByHandProperty = new FieldName("ItemAddReasonByHand"),
            itemChangeReasonByHandProperty = new FieldName("ItemChangeReasonByHand"),
            actItemErrorsProperty = new FieldName("ActItemErrors"),
            errorTextProperty = new FieldName("ErrorText"),
            errorCodeTextProperty = new FieldName("ErrorCodeText"),
            f014CodeTextProperty = new FieldName("F014CodeText"),
            actItemErrorProperty = new FieldName("ActItemError");

        #endregion
    }
	#endregion
}
