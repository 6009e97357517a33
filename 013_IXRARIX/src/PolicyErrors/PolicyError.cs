/*
 * Maps IES.POLICY_ERROR onto a PersistentObjectBase subclass with the same layout as PersFields:
 * column keys, constructors, factory and clone hooks, typed getters and static GetInstance
 * helpers. It adds an InitializeMetadata override. It exposes two links, a PackedPolicyLink and an
 * ExpertiseError, that can be both read and assigned. The ID, text, date and code columns have
 * getters only.
 */
using System;
using __ne48c0643124cfecc19c98cff;
using b48ed280d5714673a5a2285833469aac;
using d750f4b30bed4173934c2a4d543d0eb1;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using Expertise2;
using FieldNames;
using Insurance.PackedPolicies;
using Runtime2;
using Types;

namespace PolicyErrors
{
	[Serializable]
	public class PolicyError : PersistentObjectBase
	{
		public static readonly FieldName policyErrorIdKey = new FieldName("PolicyErrorID");

		/// <summary>
		/// The property is named ErrorText but the stored column is AlriToErrorText; lookups use the
		/// column name.
		/// </summary>
		public static readonly FieldName errorTextKey = new FieldName("AlriToErrorText");

		public static readonly FieldName errorDateTimeKey = new FieldName("ErrorDateTime");

		/// <summary>
		/// The key is named after the ErrorType property but holds the column name Type, which is
		/// the name the getter looks up.
		/// </summary>
		public static readonly FieldName errorTypeKey = new FieldName("Type");

		public static readonly FieldName packedPolicyLinkKey = new FieldName("PackedPolicyLink");

		public static readonly FieldName expertiseErrorKey = new FieldName("ExpertiseError");

		// Methods
		public PolicyError()
			: base("IES.POLICY_ERROR")
		{
		}

		/// <summary>
		/// This is the only single-argument constructor, so the call in CloneEntity binds here.
		/// </summary>
		protected PolicyError(string DataName)
			: base(DataName)
		{
		}

		protected PolicyError(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Forwards the serialized state to the base class's deserialization constructor.
		/// </summary>
		protected PolicyError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, object ap)
		{
			return new PolicyError(f, s, ap);
		}

		protected override EntityInstance CloneEntity()
		{
			return new PolicyError(EntityHelper.osj(this));
		}

		/// <summary>
		/// Replaces the base metadata step with two calls on this instance, made in this order.
		/// PersFields has no such override and keeps the inherited behaviour.
		/// </summary>
		protected override void InitializeMetadata()
		{
			ata.oly(this);
			fb03b050487941fcae2fb3e00c7ecbf3.phl(bcv.pup(this), atk.ona());
		}

		public IdValue PolicyErrorId
		{
			get
			{
				return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PolicyErrorID");
			}
		}

		public TextValue ErrorText
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AlriToErrorText");
			}
		}

		/// <summary>
		/// Returned as DateValue, unlike the text-typed date columns of PersFields.
		/// </summary>
		public DateValue ErrorDateTime
		{
			get
			{
				return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ErrorDateTime");
			}
		}

		public CodeValue ErrorType
		{
			get
			{
				return (CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Type");
			}
		}

		/// <summary>
		/// Reference fields pass through ValueConverter on read and ValueWriter on write, the same
		/// pattern as PersFields.Entities.
		/// </summary>
		public PackedPolicyLink PackedPolicyLink
		{
			get
			{
				return (PackedPolicyLink)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PackedPolicyLink"));
			}
			set
			{
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PackedPolicyLink"), value);
			}
		}

		public ExpertiseError ExpertiseError
		{
			get
			{
				return (ExpertiseError)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ExpertiseError"));
			}
			set
			{
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ExpertiseError"), value);
			}
		}
		// Methods
		public static PolicyError GetInstance(bool f = true, Session s = null)
		{
			// Uses the same session split as PersFields.GetInstance: EntityFactory without a
			// session, EntityLoader with one. Both are keyed by the type name that the default
			// constructor also uses.
			if (s == null)
			{
				return (PolicyError)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.POLICY_ERROR", f);
			}
			else
			{
				return (PolicyError)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.POLICY_ERROR", f);
			}
		}

		/// <summary>
		/// Calls EntityCreator or EntityFinder depending on whether a session is given. f is
		/// forwarded unchanged.
		/// </summary>
		public static PolicyError GetInstanceFrom(object f, Session s = null)
		{
			if (s == null)
			{
				return (PolicyError)EntityCreator.osz("IES.POLICY_ERROR", f);
			}
			else
			{
				return (PolicyError)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.POLICY_ERROR", f);
			}
		}
	}
}
