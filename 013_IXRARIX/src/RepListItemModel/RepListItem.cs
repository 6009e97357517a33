/*
 * Maps one row of "IXRARIX.REP_LIST_ITEM" to an object that holds five read-only scalar fields and
 * three settable references, to a RepList, an InsurancePolicyRecord and a PackedPolicyLink. It
 * also holds a getter-only collection stored under "RepListItemErrors". Every accessor passes
 * Runtime2.EntityAccess.phc(this) and a field-name literal to Runtime2.FieldAccessor. Setters hand
 * that same field object to Runtime2.ValueWriter with the new value. RepList.ComputeErrorLeft
 * casts each entity it iterates to this type. Get and GetByKey choose between a session-free and a
 * session-bound runtime call by whether session is null.
 */
using System;
using System.Runtime.Serialization;
namespace RepListItemModel
{	
	/// <summary>
	/// Persistent item of a report bound to "IXRARIX.REP_LIST_ITEM"; links one report to an insured
	/// policy and a packed policy link, with its own error collection.
	/// </summary>
	[Serializable]
	public class RepListItem : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// There are nine keys, each matching an accessor literal. The casing differs from
		/// RepListItemError: "Comment" here against "COMMENT" there, so the keys of the two classes
		/// are not interchangeable.
		/// </summary>
		public static readonly FieldNames.FieldName repListItemIdKey;
		public static readonly FieldNames.FieldName commentKey;
		public static readonly FieldNames.FieldName nRecKey;
		public static readonly FieldNames.FieldName statusKey;
		public static readonly FieldNames.FieldName codeErpKey;
		public static readonly FieldNames.FieldName repListKey;
		public static readonly FieldNames.FieldName insuredPolicyKey;
		public static readonly FieldNames.FieldName packedPolicyLinkKey;
		public static readonly FieldNames.FieldName repListItemErrorsKey;

		static RepListItem()
		{
			repListItemIdKey = new FieldNames.FieldName("RepListItemID");
			commentKey = new FieldNames.FieldName("Comment");
			nRecKey = new FieldNames.FieldName("N_REC");
			statusKey = new FieldNames.FieldName("Status");
			codeErpKey = new FieldNames.FieldName("CODE_ERP");
			repListKey = new FieldNames.FieldName("RepList");
			insuredPolicyKey = new FieldNames.FieldName("InsuredPolicy");
			packedPolicyLinkKey = new FieldNames.FieldName("PackedPolicyLink");
			repListItemErrorsKey = new FieldNames.FieldName("RepListItemErrors");
		}

		/// <summary>
		/// The public constructor always binds to "IXRARIX.REP_LIST_ITEM"; the protected overloads
		/// serve subclasses, loading and deserialization.
		/// </summary>
		public	RepListItem() : base("IXRARIX.REP_LIST_ITEM") {}
		protected RepListItem(string DataName) : base(DataName) { }
		
		/// <summary>
		/// CreateNew uses this overload; the argument named apartment becomes the session.
		/// </summary>
		protected RepListItem(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {}
				
		/// <summary>
		/// This is the constructor .NET serialization of ISerializable types calls; it only
		/// forwards to the base.
		/// </summary>
		protected RepListItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		protected override EntityModels.EntityInstance
		CreateNew(Data2.ObjectDefinition definition,
			Domain.Session session, object pkValue)
		{
			// The override makes instances created through this hook RepListItem objects.
			return new RepListItem(definition, session, pkValue);
		}
		
		protected override EntityModels.EntityInstance
		CreateCopy()
		{
			// The value osj yields goes to the DataName overload, the only one-argument
			// constructor; the call passes no field values.
			RepListItem o = new RepListItem(Runtime2.EntityHelper.osj(this));
			return o;
		}
		
		public Types.IdValue RepListItemId()
		{
			return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RepListItemID");
		} 
				
		public __ne48c0643124cfecc19c98cff.TextValue Comment()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Comment");
		} 
				
		public __ne48c0643124cfecc19c98cff.TextValue NRec()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N_REC");
		} 
				
		/// <summary>
		/// Status and CodeErp return a CodeValue from a different namespace than RepList.NRecords
		/// and NErr, so these values are not the same type as those.
		/// </summary>
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Status()
		{
			return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Status");
		} 
				
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue CodeErp()
		{
			return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CODE_ERP");
		} 
		
		public RepListModel.RepList RepList()
		{
			// Reference getters pass the accessor result through ValueConverter.ovy before
			// casting; scalar getters and the collection getter cast directly.
			return (RepListModel.RepList)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RepList"));
		}

		public void RepList(RepListModel.RepList value)
		{
			// The setter writes into the same field object the getter reads, found by the same
			// "RepList" literal.
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RepList"), value);
		}
		
		public App.InsurancePolicy.InsurancePolicyRecord InsuredPolicy()
		{
			return (App.InsurancePolicy.InsurancePolicyRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "InsuredPolicy"));
		}

		public void InsuredPolicy(App.InsurancePolicy.InsurancePolicyRecord value)
		{
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "InsuredPolicy"), value);
		}
				
		public Insurance.PackedPolicies.PackedPolicyLink PackedPolicyLink()
		{
			return (Insurance.PackedPolicies.PackedPolicyLink)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PackedPolicyLink"));
		}

		public void PackedPolicyLink(Insurance.PackedPolicies.PackedPolicyLink value)
		{
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PackedPolicyLink"), value);
		}
				
		public __nef40760483bc017dbaefce9e.EntityCollection RepListItemErrors()
		{
			// There is no setter, so the collection object itself cannot be replaced through this
			// class.
			return (__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RepListItemErrors");			
		}

		/// <summary>
		/// The flag is forwarded unchanged and defaults to true. A null session selects
		/// EntityFactory, and any other session selects EntityLoader with that session.
		/// </summary>
		public static RepListItem Get(bool flag = true, Domain.Session session = null)
		{
			if (null == session)
				return (RepListItem)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.REP_LIST_ITEM", flag);
			else
				return (RepListItem)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.REP_LIST_ITEM", flag);
		}

		/// <summary>
		/// A null session sends the key to EntityCreator.osz; otherwise EntityFinder looks it up in
		/// the given session.
		/// </summary>
		public static RepListItem GetByKey(object key, Domain.Session session = null)
		{
			if (null == session)
				return (RepListItem)Runtime2.EntityCreator.osz("IXRARIX.REP_LIST_ITEM", key);
			else
				return (RepListItem)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.REP_LIST_ITEM", key);
		}
	}
}
