/*
 * Defines the entity class for another stored message type. It follows the same accessor pattern:
 * code-valued fields are cast directly and are read-only; entity-reference fields pass through
 * ValueConverter.ovy and have setters; the two collections are returned as EntityCollection
 * objects with no setter. Create4 and CreateFromObject branch on whether a session is given.
 * GetValidationErrors is where the static name keys are used. It starts from the QueryBuilder
 * result for this instance and context, then passes column sets built from those keys to
 * PropertyAdder.omg; the number of sets depends on the context type.
 */
using System;
using System.Runtime.Serialization;
namespace FomsMessageTypesZp {
	/// <summary>
	/// Stored message type "IXRARIX.FOMS_MESSAGE_TYPE_ZP": insured persons in a package, with an
	/// invoice, identification, and collections of affiliations and their history.
	/// </summary>
	[Serializable]
	public class FomsMessageZp : FomsMessaging.FomsMessage {
		/// <summary>
		/// The type-name string here is the same one Create4, CreateFromObject and the column sets
		/// in GetValidationErrors use.
		/// </summary>
		public FomsMessageZp() : base("IXRARIX.FOMS_MESSAGE_TYPE_ZP") { }
		protected FomsMessageZp(string DataName) : base(DataName) { }
		protected FomsMessageZp(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected FomsMessageZp(SerializationInfo info, StreamingContext context) : base(info, context) { }
	
		protected override EntityModels.EntityInstance
			CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new FomsMessageZp(f, s, ap);
		}
	
		/// <summary>
		/// Built through the one-argument data-name constructor from the EntityHelper.osj result;
		/// no field is copied in this method.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy() {
			return new FomsMessageZp(Runtime2.EntityHelper.osj(this));
		}
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue
				GetYear() {
			// Year uses a different CodeValue type from MessageIdentificators, Period and Status,
			// so the casts are not interchangeable; a mismatched stored value throws
			// InvalidCastException.
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752
					(Runtime2.EntityAccess.phc(this), "Year");
		}
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue
				GetMessageIdentificators() {
			return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752
					(Runtime2.EntityAccess.phc(this), "MessageIdentificators");
		}
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue
				GetPeriod() {
			return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752
					(Runtime2.EntityAccess.phc(this), "Period");
		}
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue
				GetStatus() {
			return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752
					(Runtime2.EntityAccess.phc(this), "Status");
		}
		public InsuranceClaimsExport.InvoiceRecord
				GetSchetZap() {
			return (InsuranceClaimsExport.InvoiceRecord)
					Runtime2.ValueConverter.ovy
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetZap"));
		}
		/// <summary>
		/// The invoice reference is written through ValueWriter with no null or type check in this
		/// class.
		/// </summary>
		public void SetSchetZap(InsuranceClaimsExport.InvoiceRecord value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetZap"), value);
		}
		public Insurance.PackedPolicies.PackedPolicyLink
				GetPackedPolicyLink() {
			return (Insurance.PackedPolicies.PackedPolicyLink)
					Runtime2.ValueConverter.ovy
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PackedPolicyLink"));
		}
		public void SetPackedPolicyLink(Insurance.PackedPolicies.PackedPolicyLink value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PackedPolicyLink"), value);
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
		public Identification.FomsIdentification
				GetFomsIdentification() {
			return (Identification.FomsIdentification)
					Runtime2.ValueConverter.ovy
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FomsIdentification"));
		}
		public void SetFomsIdentification(Identification.FomsIdentification value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FomsIdentification"), value);
		}
		/// <summary>
		/// The stored field name is spelled "InsuranceAffilatiions", both here and in
		/// InsuranceAffiliationsKey, unlike the method name; a lookup with any other spelling names
		/// a different field.
		/// </summary>
		public __nef40760483bc017dbaefce9e.EntityCollection
				GetInsuranceAffiliations() {
			return (__nef40760483bc017dbaefce9e.EntityCollection)
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752
					(Runtime2.EntityAccess.phc(this), "InsuranceAffilatiions");
		}
		/// <summary>
		/// Returns the collection object itself, with no setter; callers change its contents
		/// through that object.
		/// </summary>
		public __nef40760483bc017dbaefce9e.EntityCollection
				GetInsuranceAffiliationHistorys() {
			return (__nef40760483bc017dbaefce9e.EntityCollection)
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752
					(Runtime2.EntityAccess.phc(this), "InsuranceAffiliationHistorys");
		}
		/// <summary>
		/// No session: EntityFactory with the type name and flag. Session: EntityLoader with all
		/// three. Create4() uses the factory path with true.
		/// </summary>
		static public FomsMessageZp Create4(bool f = true, Domain.Session s = null) {
			if (s == null) {
				return (FomsMessageZp)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1
						("IXRARIX.FOMS_MESSAGE_TYPE_ZP", f);
			}
			return (FomsMessageZp)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.FOMS_MESSAGE_TYPE_ZP", f);
		}

		/// <summary>
		/// The object argument goes to EntityCreator.osz when no session is given and to
		/// EntityFinder with the session otherwise; the result is cast to this class, so a result
		/// of another type throws InvalidCastException.
		/// </summary>
		static public FomsMessageZp CreateFromObject(object f, Domain.Session s = null) {
			if (s == null) {
				return (FomsMessageZp)Runtime2.EntityCreator.osz
						("IXRARIX.FOMS_MESSAGE_TYPE_ZP", f);
			}
			return (FomsMessageZp)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.FOMS_MESSAGE_TYPE_ZP", f);
		}

		/// <summary>
		/// These keys hold the same strings as the accessor literals; GetValidationErrors reads
		/// MessageIdentificatorsKey and StatusKey from this group.
		/// </summary>
		static private readonly FieldNames.FieldName YearKey =
				new FieldNames.FieldName("Year");

		static private readonly FieldNames.FieldName MessageIdentificatorsKey =
				new FieldNames.FieldName("MessageIdentificators");

		static private readonly FieldNames.FieldName PeriodKey =
				new FieldNames.FieldName("Period");

		static private readonly FieldNames.FieldName StatusKey =
				new FieldNames.FieldName("Status");

		static private readonly FieldNames.FieldName SchetZapKey =
				new FieldNames.FieldName("SchetZap");

		static private readonly FieldNames.FieldName PackedPolicyLinkKey =
				new FieldNames.FieldName("PackedPolicyLink");

		static private readonly FieldNames.FieldName TempInsuredPolicyKey =
				new FieldNames.FieldName("TempInsuredPolicy");

		static private readonly FieldNames.FieldName FomsIdentificationKey =
				new FieldNames.FieldName("FomsIdentification");

		/// <summary>
		/// Keeps the "InsuranceAffilatiions" spelling so it names the same stored field as
		/// GetInsuranceAffiliations.
		/// </summary>
		static private readonly FieldNames.FieldName InsuranceAffiliationsKey =
				new FieldNames.FieldName("InsuranceAffilatiions");

		static private readonly FieldNames.FieldName InsuranceAffiliationHistorysKey =
				new FieldNames.FieldName("InsuranceAffiliationHistorys");
		public override f66a78535f394dee8f973086ff9aeca8.ValidationResult
				GetValidationErrors(__n80f474ed0ca38e45698de3c5.ValidationContext f) {
			// Every column set below is applied to this result object, which the method returns
			// after the additions.
			f66a78535f394dee8f973086ff9aeca8.ValidationResult s = Runtime2.QueryBuilder.f9f8cdbda45740908e971e320e8c48ea(this, f);

			// Only under an ArchiveRule context are three more column sets added, in this order:
			// message type, identificators, status. Each pairs this type's name reference with one
			// key.
			if (f is __n1e16b0b1f461f5f1fadf38be.ArchiveRule) {
				Runtime2.PropertyAdder.omg(s, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(
						new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] { new __nbe0d2b6b39e01693149caa5a.EntityNameRef("IXRARIX.FOMS_MESSAGE_TYPE_ZP"),
							MessageTypeKey }));
				Runtime2.PropertyAdder.omg(s, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(
						new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] { new __nbe0d2b6b39e01693149caa5a.EntityNameRef("IXRARIX.FOMS_MESSAGE_TYPE_ZP"),
							MessageIdentificatorsKey }));
				Runtime2.PropertyAdder.omg(s, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(
						new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] { new __nbe0d2b6b39e01693149caa5a.EntityNameRef("IXRARIX.FOMS_MESSAGE_TYPE_ZP"),
							StatusKey }));
			}

			// This pack-file column set is passed for every context, so an ArchiveRule context
			// leads to four PropertyAdder.omg calls and any other context to one.
			Runtime2.PropertyAdder.omg(s, new d6d118a0234a4d72ba085a2eb52bc70c.ColumnSet(
					new f7862eadbcc14a7e8b132812492a1e92.ParameterValue[] { FomsMessagePackKey, FomsPacks.FomsMessagePack.MessagePackUprak2FileKey }));
			return s;
		}
	}
}
