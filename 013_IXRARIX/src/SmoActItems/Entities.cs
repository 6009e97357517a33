/*
 * Defines two persistent entity classes, each bound by its constructor to a fixed data name. Each
 * exposes its stored fields through methods that look a field up by its string name in the
 * instance's field set and cast the result to a typed value. Scalar fields get read-only getters.
 * Reference fields pair a getter, which turns the stored value into an entity through
 * ValueConverter.ToEntity, with a setter that writes through ValueWriter.SetValue on the same
 * field object. Static Create and CreateFrom pick a creation path by whether a Session is passed,
 * and static FieldName members repeat the same name strings. SmoActItemExpert points to a
 * SmoActItem through its "SmoActItem" field.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using Types;
using FieldNames;
using Runtime2;

namespace SmoActItems {
#region IXRARIX.SMO_ACT_ITEM

[Serializable]
	public class SmoActItem : PersistentObjectBase {
	/// <summary>
	/// The public constructor binds the instance to "IES.SMO_ACT_ITEM", the same string both
	/// factory methods pass, so changing one without the others would make the factories and direct
	/// construction target different definitions.
	/// </summary>
	public SmoActItem() : base("IES.SMO_ACT_ITEM") {}
	protected SmoActItem(string DataName) : base(DataName) {}
	protected SmoActItem(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {}
	/// <summary>
	/// Deserialization constructor for the [Serializable] type; it hands the stored state straight
	/// to the base class and sets nothing itself.
	/// </summary>
	protected SmoActItem(SerializationInfo info, StreamingContext context) : base(info, context) {}
	/// <summary>
	/// Returns the concrete SmoActItem type built from the definition, session and key, so
	/// instances produced through this override can be cast to SmoActItem.
	/// </summary>
	protected override EntityInstance CreateWith(ObjectDefinition f, Session s, object ap) {
		return new SmoActItem(f, s, ap);
	}
	/// <summary>
	/// Builds a fresh instance from the data name alone; no field values of this instance are
	/// passed to the new one here.
	/// </summary>
	protected override EntityInstance Clone() {
		return new SmoActItem(EntityHelper.GetDataName(this));
	}

	#region Fields

	/// <summary>
	/// Each accessor fetches the field set again on every call and looks the field up by a string
	/// that must equal the matching FieldName below; if the stored value is not of the cast type,
	/// the cast throws InvalidCastException.
	/// </summary>
	public IdValue SmoActItemId() { return (IdValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoActItemID"); }
	public MoneyValue Strafe() { return (MoneyValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "STRAFE"); }
	public TextValue Expert() { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "EXPERT"); }
	public TextValue Comment() { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "COMENTSL"); }
	public MoneyValue Sank() { return (MoneyValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SANK"); }
	public TextValue Description() { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DESCR"); }
	public MoneyValue SumMee() { return (MoneyValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SUM_MEE"); }
	public MoneyValue SumEkmp() { return (MoneyValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SUM_EKMP"); }
	public MoneyValue SumBank() { return (MoneyValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SUM_BANK"); }
	public DateValue DateBank() { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DATE_BANK"); }
	public MoneyValue SumMek() { return (MoneyValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SUM_MEK"); }
	/// <summary>
	/// Reference getters convert the stored field value into an entity with ValueConverter.ToEntity
	/// before casting, unlike the scalar getters above, which cast the field object itself.
	/// </summary>
	public Billing.OmsCases.OmsCase OmsCaseAccount() { return (Billing.OmsCases.OmsCase) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "OmsSchetSluch")); }
	/// <summary>
	/// Writes through the same "OmsSchetSluch" field object the getter reads, so a value set here
	/// is what OmsCaseAccount converts on the next read.
	/// </summary>
	public void SetOmsCaseAccount(Billing.OmsCases.OmsCase value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "OmsSchetSluch"), value);
	}
	public Medical.Smo.SmoAct SmoAct() { return (Medical.Smo.SmoAct) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoAct")); }
	public void SetSmoAct(Medical.Smo.SmoAct value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoAct"), value);
	}
	public Ies.Entities.ControlTypeEntity ControlType() { return (Ies.Entities.ControlTypeEntity) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "F006ControlType")); }
	public void SetControlType(Ies.Entities.ControlTypeEntity value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F006ControlType"), value);
	}
	public Medical.Billing.AccomplishedCaseInvoice SchetSluchAccomplished() { return (Medical.Billing.AccomplishedCaseInvoice) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished")); }
	public void SetSchetSluchAccomplished(Medical.Billing.AccomplishedCaseInvoice value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished"), value);
	}
	public MedicalExpertise.MedicalExpertiseSchetSluchAccomplished MedicalExpertiseAccomplished() { return (MedicalExpertise.MedicalExpertiseSchetSluchAccomplished) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseSchetSluchAccomplished")); }
	public void SetMedicalExpertiseAccomplished(MedicalExpertise.MedicalExpertiseSchetSluchAccomplished value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalExpertiseSchetSluchAccomplished"), value);
	}
	public MedicalRequests2.MedicalRequestItem MedicalRequestItem() { return (MedicalRequests2.MedicalRequestItem) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItem")); }
	public void SetMedicalRequestItem(MedicalRequests2.MedicalRequestItem value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItem"), value);
	}
	/// <summary>
	/// Collection fields are cast directly to EntityCollection with no ValueConverter step and have
	/// no setter, so callers change the returned collection rather than replace it.
	/// </summary>
	public EntityCollection Refreasons() { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "Refreasons"); }
	public EntityCollection SchetSluchSanks() { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSanks"); }
	public EntityCollection SmoActItemExperts() { return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoActItemExperts"); }
	#endregion

	#region Factory methods

	/// <summary>
	/// With no session, creation goes through EntityFactory. With a session, it goes through
	/// EntityLoader bound to that session. The flag f is forwarded unchanged on both paths and
	/// defaults to true.
	/// </summary>
	public static SmoActItem Create(bool f = true, Session s = null) {
		if (s == null)
			return (SmoActItem) EntityFactory.CreateEntity("IES.SMO_ACT_ITEM", f);
		return (SmoActItem) EntityLoader.CreateEntity(s, "IES.SMO_ACT_ITEM", f);
	}

	/// <summary>
	/// Same session split as Create: EntityCreator without a session, EntityFinder with one. The
	/// argument f is passed through untouched as the lookup value, and the result is cast to
	/// SmoActItem.
	/// </summary>
	public static SmoActItem CreateFrom(object f, Session s = null) {
		if (s == null)
			return (SmoActItem) EntityCreator.GetEntity("IES.SMO_ACT_ITEM", f);
		return (SmoActItem) EntityFinder.GetEntity(s, "IES.SMO_ACT_ITEM", f);
	}
	#endregion

	#region Symbol items names

	/// <summary>
	/// Public static and not readonly, so any code can reassign them. Each string duplicates the
	/// one used in the matching accessor, and both must be renamed together.
	/// </summary>
	public static FieldName SmoActItemIdFieldName = new FieldName("SmoActItemID");
	public static FieldName StrafeFieldName = new FieldName("STRAFE");
	public static FieldName ExpertFieldName = new FieldName("EXPERT");
	public static FieldName CommentFieldName = new FieldName("COMENTSL");
	public static FieldName SankFieldName = new FieldName("SANK");
	public static FieldName DescriptionFieldName = new FieldName("DESCR");
	public static FieldName SumMeeFieldName = new FieldName("SUM_MEE");
	public static FieldName SumEkmpFieldName = new FieldName("SUM_EKMP");
	public static FieldName SumBankFieldName = new FieldName("SUM_BANK");
	public static FieldName DateBankFieldName = new FieldName("DATE_BANK");
	public static FieldName SumMekFieldName = new FieldName("SUM_MEK");
	/// <summary>
	/// Several names here differ from their member names, for example OmsCaseAccount maps to
	/// "OmsSchetSluch" and ControlType to "F006ControlType". Go by the string, not the method name,
	/// when matching stored fields.
	/// </summary>
	public static FieldName OmsCaseAccountFieldName = new FieldName("OmsSchetSluch");
	public static FieldName SmoActFieldName = new FieldName("SmoAct");
	public static FieldName ControlTypeFieldName = new FieldName("F006ControlType");
	public static FieldName SchetSluchAccomplishedFieldName = new FieldName("SchetSluchAccomplished");
	public static FieldName MedicalExpertiseAccomplishedFieldName = new FieldName("MedicalExpertiseSchetSluchAccomplished");
	public static FieldName MedicalRequestItemFieldName = new FieldName("MedicalRequestItem");
	public static FieldName RefreasonsFieldName = new FieldName("Refreasons");
	public static FieldName SchetSluchSanksFieldName = new FieldName("SchetSluchSanks");
	public static FieldName SmoActItemExpertsFieldName = new FieldName("SmoActItemExperts");
	#endregion

	}
	#endregion
}

namespace SmoActItemExperts {
#region IXRARIX.SMO_ACT_ITEM_EXPERT

[Serializable]
	public class SmoActItemExpert : PersistentObjectBase {
	/// <summary>
	/// Binds to "IES.SMO_ACT_ITEM_EXPERT", the string also used by this class's Create and
	/// CreateFrom.
	/// </summary>
	public SmoActItemExpert() : base("IES.SMO_ACT_ITEM_EXPERT") {}
	protected SmoActItemExpert(string DataName) : base(DataName) {}
	protected SmoActItemExpert(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {}
	protected SmoActItemExpert(SerializationInfo info, StreamingContext context) : base(info, context) {}
	protected override EntityInstance CreateWith(ObjectDefinition f, Session s, object ap) {
		return new SmoActItemExpert(f, s, ap);
	}
	/// <summary>
	/// As in SmoActItem, the clone receives only the data name and none of this instance's field
	/// values.
	/// </summary>
	protected override EntityInstance Clone() {
		return new SmoActItemExpert(EntityHelper.GetDataName(this));
	}

	#region Fields

	public IdValue SmoActItemExpertId() { return (IdValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoActItemExpertID"); }
	public TextValue ExpertNumber() { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertNumber"); }
	/// <summary>
	/// Reads the "SmoActItem" field as a SmoActItem, the entity this expert row belongs to; the
	/// setter below writes the same field.
	/// </summary>
	public SmoActItems.SmoActItem SmoActItemLink() { return (SmoActItems.SmoActItem) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoActItem")); }
	public void SetSmoActItemLink(SmoActItems.SmoActItem value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoActItem"), value);
	}
	public ExpertRecords.ExpertEntity F004Expert() { return (ExpertRecords.ExpertEntity) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "F004_Expert")); }
	public void SetF004Expert(ExpertRecords.ExpertEntity value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F004_Expert"), value);
	}
	#endregion

	#region Factory methods

	/// <summary>
	/// Follows the same session-dependent split as SmoActItem.Create, with the expert data name.
	/// </summary>
	public static SmoActItemExpert Create(bool f = true, Session s = null) {
		if (s == null)
			return (SmoActItemExpert) EntityFactory.CreateEntity("IES.SMO_ACT_ITEM_EXPERT", f);
		return (SmoActItemExpert) EntityLoader.CreateEntity(s, "IES.SMO_ACT_ITEM_EXPERT", f);
	}

	public static SmoActItemExpert CreateFrom(object f, Session s = null) {
		if (s == null)
			return (SmoActItemExpert) EntityCreator.GetEntity("IES.SMO_ACT_ITEM_EXPERT", f);
		return (SmoActItemExpert) EntityFinder.GetEntity(s, "IES.SMO_ACT_ITEM_EXPERT", f);
	}
	#endregion

	/// <summary>
	/// Runs the shared EntityInitializer first with all four arguments, then registers the
	/// Editable, Deletable and Insertable flags with the change context f. SmoActItem has no such
	/// override, so these three registrations are specific to this class.
	/// </summary>
	public override void InitializeFields(ChangeContext f, EntityInstance s, string ap, ChangeInfo @as) {
		EntityInitializer.Initialize(this, f, s, ap, @as);
		FieldRegistry.Register(f, EntityInstance.Editable);
		FieldRegistry.Register(f, EntityInstance.Deletable);
		FieldRegistry.Register(f, EntityInstance.Insertable);
	}
	#region Symbol items names

	/// <summary>
	/// Public, static and reassignable. "SmoActItem" here names the link field read by
	/// SmoActItemLink, not the SmoActItem class.
	/// </summary>
	public static FieldName SmoActItemExpertIdFieldName = new FieldName("SmoActItemExpertID");
	public static FieldName ExpertNumberFieldName = new FieldName("ExpertNumber");
	public static FieldName SmoActItemLinkFieldName = new FieldName("SmoActItem");
	public static FieldName F004ExpertFieldName = new FieldName("F004_Expert");
	#endregion

	}
	#endregion

}
