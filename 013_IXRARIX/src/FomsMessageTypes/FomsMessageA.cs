/*
 * Defines the entity class for one stored message type, named by the type-name string that the
 * constructor, Create12 and CreateFromObject share. Every accessor looks up its field by a literal
 * name through FieldAccessor, applied to the object EntityAccess.phc returns for this instance.
 * The four reference-valued fields go through ValueConverter.ovy before the cast and have setters;
 * ChangeReason is cast directly and is read-only here. The factory methods take one of two runtime
 * paths depending on whether a session is passed. The CreateInstance and CreateCopy overrides
 * return this subclass rather than the base type.
 */
using System;
using System.Runtime.Serialization;
namespace FomsMessageTypes {
	/// <summary>
	/// Stored message type "IXRARIX.FOMS_MESSAGE_TYPE_A": links a policy change to packed,
	/// temporary and issued policy records and to a registry death record.
	/// </summary>
	[Serializable]
	public class FomsMessageA : FomsMessaging.FomsMessage {
		/// <summary>
		/// Passes the same type-name string that Create12 and CreateFromObject use, so all three
		/// name one stored type.
		/// </summary>
		public FomsMessageA() : base("IXRARIX.FOMS_MESSAGE_TYPE_A") { }
		protected FomsMessageA(string DataName) : base(DataName) { }
		protected FomsMessageA(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected FomsMessageA(SerializationInfo info, StreamingContext context) : base(info, context) { }
	
		protected override EntityModels.EntityInstance
			CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new FomsMessageA(f, s, ap);
		}
	
		protected override EntityModels.EntityInstance CreateCopy() {
			// The only one-argument constructor takes a data name, so the copy is built from
			// whatever EntityHelper.osj returns for this instance; no field values are set in this
			// method.
			return new FomsMessageA(Runtime2.EntityHelper.osj(this));
		}
		public __ne48c0643124cfecc19c98cff.TextValue
				GetChangeReason() {
			// Cast straight from the accessor result with no ValueConverter step. A null result
			// casts to null, and a value of any other type throws InvalidCastException.
			return (__ne48c0643124cfecc19c98cff.TextValue)
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752
					(Runtime2.EntityAccess.phc(this), "ChangeReason");
		}
		public Insurance.PackedPolicies.PackedPolicyLink
				GetPackedPolicyLink() {
			return (Insurance.PackedPolicies.PackedPolicyLink)
					Runtime2.ValueConverter.ovy
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PackedPolicyLink"));
		}
		/// <summary>
		/// The value is handed to ValueWriter as given, null included, with no check here; it uses
		/// the same literal field name as GetPackedPolicyLink.
		/// </summary>
		public void SetPackedPolicyLink(Insurance.PackedPolicies.PackedPolicyLink value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PackedPolicyLink"), value);
		}
		public ZagsDeadInfos.ZagsDeadInfo
				GetZagsDeadInfo() {
			return (ZagsDeadInfos.ZagsDeadInfo)
					Runtime2.ValueConverter.ovy
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ZagsDeadInfo"));
		}
		public void SetZagsDeadInfo(ZagsDeadInfos.ZagsDeadInfo value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ZagsDeadInfo"), value);
		}
		public Insurance4.TempInsuredPolicy
				GetTempInsuredPolicy() {
			return (Insurance4.TempInsuredPolicy)
					Runtime2.ValueConverter.ovy
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TempInsuredPolicy"));
		}
		public void SetTempInsuredPolicy(Insurance4.TempInsuredPolicy value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TempInsuredPolicy"), value);
		}
		public App.InsurancePolicy.InsurancePolicyRecord
				GetInsuredPolicy() {
			return (App.InsurancePolicy.InsurancePolicyRecord)
					Runtime2.ValueConverter.ovy
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "InsuredPolicy"));
		}
		public void SetInsuredPolicy(App.InsurancePolicy.InsurancePolicyRecord value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "InsuredPolicy"), value);
		}
		/// <summary>
		/// With no session the type name and flag go to EntityFactory; with a session they go to
		/// EntityLoader together with it. The flag defaults to true, so Create12() takes the
		/// factory path with true.
		/// </summary>
		static public FomsMessageA Create12(bool f = true, Domain.Session s = null) {
			if (s == null) {
				return (FomsMessageA)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1
						("IXRARIX.FOMS_MESSAGE_TYPE_A", f);
			}
			return (FomsMessageA)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.FOMS_MESSAGE_TYPE_A", f);
		}

		/// <summary>
		/// Same session split as Create12, but the object argument is passed on instead of a flag:
		/// EntityCreator.osz without a session, EntityFinder with one.
		/// </summary>
		static public FomsMessageA CreateFromObject(object f, Domain.Session s = null) {
			if (s == null) {
				return (FomsMessageA)Runtime2.EntityCreator.osz
						("IXRARIX.FOMS_MESSAGE_TYPE_A", f);
			}
			return (FomsMessageA)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.FOMS_MESSAGE_TYPE_A", f);
		}

		/// <summary>
		/// Each key holds the same string as the literal its accessor passes to FieldAccessor, so a
		/// renamed field has to change both.
		/// </summary>
		static private readonly FieldNames.FieldName ChangeReasonKey =
				new FieldNames.FieldName("ChangeReason");

		static private readonly FieldNames.FieldName PackedPolicyLinkKey =
				new FieldNames.FieldName("PackedPolicyLink");

		static private readonly FieldNames.FieldName ZagsDeadInfoKey =
				new FieldNames.FieldName("ZagsDeadInfo");

		static private readonly FieldNames.FieldName TempInsuredPolicyKey =
				new FieldNames.FieldName("TempInsuredPolicy");

		static private readonly FieldNames.FieldName InsuredPolicyKey =
				new FieldNames.FieldName("InsuredPolicy");
}
}
