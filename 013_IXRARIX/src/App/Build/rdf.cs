/*
 * Three persistent entity classes for build metadata, companies and company stop-list settings,
 * each bound to a fixed entity name. Each class uses the same pattern: typed accessors read a
 * field by its string name from the entity's field set and cast it, and static Find/FindByKey
 * methods either use the default factory or a given session. The framework calls the overrides to
 * create instances, fill defaults and validate. Field name keys are built once in each static
 * constructor and are used to attach validation errors to specific fields or to declare
 * dependencies.
 */
using System;

namespace App.Build {
	
	[System.Serializable]
	
	public partial class BuildFile: Persistence.PersistentEntity {
		
		public BuildFile()
			: base("IXRARIX.BUILD_FILE") {
		}
		
		protected BuildFile(string DataName)
			: base(DataName) {
		}
		
		protected BuildFile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
		:
		base(od, apartment, pkValue) {
		}
		
		protected BuildFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {
		}
		
		/// <summary>
		/// Called by the framework to make an instance bound to an object definition, a session and
		/// a primary key value, so loaded rows come back as BuildFile rather than the base type.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new App.Build.BuildFile(f, s, ap);
		}
		
		/// <summary>
		/// The copy is created through the data-name constructor with this instance's data name, so
		/// a copy keeps any non-default data name instead of falling back to "IXRARIX.BUILD_FILE".
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy() {
			return new App.Build.BuildFile(Runtime2.EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// Each accessor looks the field up by its exact string name and casts the result, so the
		/// string must match the name registered for the field, as in the keys built in the static
		/// constructor.
		/// </summary>
		public TextTypes.TextValue BuildVersion() {
			return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "BuildVersion");
		}
		
		public TextTypes.TextValue BuildDescription() {
			return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "BuildDescription");
		}
		
		public TextTypes.TextValue RequiredVersion() {
			return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "RequiredVersion");
		}
		
		public DateTypes.DateValue BuildDate() {
			return (DateTypes.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "BuildDate");
		}
		
		/// <summary>
		/// With no session, lookup goes through the default factory. With a session, it is scoped
		/// to that session. Both paths cast the result to BuildFile, so the entity name string must
		/// stay "IXRARIX.BUILD_FILE".
		/// </summary>
		public static App.Build.BuildFile Find(bool f = true, Domain.Session s = null) {
			if ((s==null)) {
				return (App.Build.BuildFile)Runtime2.EntityFactory.Find("IXRARIX.BUILD_FILE", f);
			}
			return (App.Build.BuildFile)Runtime2.EntityLoader.Find(s, "IXRARIX.BUILD_FILE", f);
		}
		
		public static App.Build.BuildFile FindByKey(object f, Domain.Session s = null) {
			if ((s==null)) {
				return (App.Build.BuildFile)Runtime2.EntityCreator.FindByKey("IXRARIX.BUILD_FILE", f);
			}
			return (App.Build.BuildFile)Runtime2.EntityFinder.FindByKey(s, "IXRARIX.BUILD_FILE", f);
		}
		
		/// <summary>
		/// Base initialization runs first, then BuildDate is set from the clock's Date part only,
		/// so a build made at 14:30 is stored as midnight of that same day.
		/// </summary>
		protected override void SetBuildDate() {
			Runtime2.EntityInitializer.Initialize(this);
			Runtime2.DateWriter.SetDate(Runtime2.BuildFileFields.GetBuildDate(this), Runtime2.Clock.Now().Date);
		}
		
		/// <summary>
		/// Runs once per type before first use and builds the field name keys, using the same
		/// strings as the accessors above.
		/// </summary>
		static BuildFile() {
			BuildVersionKey = new FieldNames.FieldName("BuildVersion");
			BuildDescriptionKey = new FieldNames.FieldName("BuildDescription");
			RequiredVersionKey = new FieldNames.FieldName("RequiredVersion");
			BuildDateKey = new FieldNames.FieldName("BuildDate");
		}
	}
}
namespace App.Company {
	
	[System.Serializable]
	
	public partial class Company2: Common.Data.PersistentObjectBase {
		
		public Company2()
			: base("IXRARIX.COMPANY") {
		}
		
		protected Company2(string DataName)
			: base(DataName) {
		}
		
		protected Company2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
		:
		base(od, apartment, pkValue) {
		}
		
		protected Company2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {
		}
		
		/// <summary>
		/// Same factory hook as in BuildFile: it binds a new Company2 to a definition, session and
		/// key.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new App.Company.Company2(f, s, ap);
		}
		
		protected override EntityModels.EntityInstance CreateCopy() {
			return new App.Company.Company2(Runtime2.EntityHelper.GetDataName(this));
		}
		
		public Types.IdValue CompanyId() {
			return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CompanyID");
		}
		
		public TextTypes.TextValue Name() {
			return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name");
		}
		
		public TextTypes.TextValue ShortName() {
			return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ShortName");
		}
		
		/// <summary>
		/// CompanyType is read as a code value; Validate converts it to an int and expects 0, 1 or
		/// 2 to pick which directory link is required.
		/// </summary>
		public CodeTypes.CodeValue CompanyType() {
			return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CompanyType");
		}
		
		/// <summary>
		/// Reference fields are stored as field values and turned into entities by the converter;
		/// the matching setter writes through the same named field, so the getter and setter always
		/// refer to the same field.
		/// </summary>
		public global::Tfoms.Reporting.TerritorialFundRecord Tfoms() {
			return (global::Tfoms.Reporting.TerritorialFundRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Tfoms"));
		}
		
		public void SetTfoms(global::Tfoms.Reporting.TerritorialFundRecord value) {
			Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Tfoms"), value);
		}
		
		public global::HealthInsurer.Registry.SmoRecord Smo() {
			return (global::HealthInsurer.Registry.SmoRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Smo"));
		}
		
		public void SetSmo(global::HealthInsurer.Registry.SmoRecord value) {
			Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Smo"), value);
		}
		
		public global::Medical.OrgRegistry.MedicalOrgForm Mo() {
			return (global::Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Mo"));
		}
		
		public void SetMo(global::Medical.OrgRegistry.MedicalOrgForm value) {
			Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Mo"), value);
		}
		
		/// <summary>
		/// Returns the field itself cast to a collection, not a converted entity, so changes to the
		/// collection act on the entity's own field.
		/// </summary>
		public EntityCollections.EntityCollection Branchs() {
			return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Branchs");
		}
		
		/// <summary>
		/// Same lookup split as BuildFile.Find: no session means the default factory, otherwise the
		/// lookup is scoped to the given session.
		/// </summary>
		public static App.Company.Company2 Find(bool f = true, Domain.Session s = null) {
			if ((s==null)) {
				return (App.Company.Company2)Runtime2.EntityFactory.Find("IXRARIX.COMPANY", f);
			}
			return (App.Company.Company2)Runtime2.EntityLoader.Find(s, "IXRARIX.COMPANY", f);
		}
		
		public static App.Company.Company2 FindByKey(object f, Domain.Session s = null) {
			if ((s==null)) {
				return (App.Company.Company2)Runtime2.EntityCreator.FindByKey("IXRARIX.COMPANY", f);
			}
			return (App.Company.Company2)Runtime2.EntityFinder.FindByKey(s, "IXRARIX.COMPANY", f);
		}
		
		/// <summary>
		/// New companies start with CompanyType 0, so under Validate a fresh company fails until
		/// Smo is set or the type is changed.
		/// </summary>
		protected override void InitializeDefaults() {
			Runtime2.ObjectInitializer.Initialize(this);
			Runtime2.CodeWriter.SetCode(Runtime2.CompanyFields.GetCompanyType(this), 0);
		}
		
		/// <summary>
		/// Base validation runs first and its result collects every extra error. The type selects
		/// one required link: 0 needs Smo, 1 needs Tfoms, 2 needs Mo. Each error is attached to the
		/// missing field's key with the same message. Any other type value adds no error, so at
		/// most one extra error is added per call.
		/// </summary>
		protected override Validation.ValidationResult Validate(Validation.Contexts.ValidationContext f) {
			Validation.ValidationResult s = Runtime2.EntityValidator.Validate(this, f);
			if ((0==System.Convert.ToInt32(Runtime2.CompanyFields.GetCompanyType(this)))
						&& (null==Runtime2.SmoFields.GetSmo(this))) {
				Runtime2.ValidationErrors.Add(s, this, SmoKey, "Не установлено соответсвие компании федеральному справочнику");
			}
			if ((1==System.Convert.ToInt32(Runtime2.CompanyFields.GetCompanyType(this)))
						&& (null==Runtime2.TfomsFields.GetTfoms(this))) {
				Runtime2.ValidationErrors.Add(s, this, TfomsKey, "Не установлено соответсвие компании федеральному справочнику");
			}
			if ((2==System.Convert.ToInt32(Runtime2.CompanyFields.GetCompanyType(this)))
						&& (null==Runtime2.MoFields.GetMo(this))) {
				Runtime2.ValidationErrors.Add(s, this, MoKey, "Не установлено соответсвие компании федеральному справочнику");
			}
			return s;
		}
		
		/// <summary>
		/// SmoKey, TfomsKey and MoKey built here are the keys Validate uses to point errors at the
		/// missing link.
		/// </summary>
		static Company2() {
			CompanyIdKey = new FieldNames.FieldName("CompanyID");
			NameKey = new FieldNames.FieldName("Name");
			ShortNameKey = new FieldNames.FieldName("ShortName");
			CompanyTypeKey = new FieldNames.FieldName("CompanyType");
			TfomsKey = new FieldNames.FieldName("Tfoms");
			SmoKey = new FieldNames.FieldName("Smo");
			MoKey = new FieldNames.FieldName("Mo");
			BranchsKey = new FieldNames.FieldName("Branchs");
		}
	}
}
namespace App.CompanyStopList {
	
	[System.Serializable]
	
	public partial class CompanyStopListSettings: Common.Data.PersistentObjectBase {
		
		public CompanyStopListSettings()
			: base("IXRARIX.COMPANY_STOP_LIST_SETTINGS") {
		}
		
		protected CompanyStopListSettings(string DataName)
			: base(DataName) {
		}
		
		protected CompanyStopListSettings(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
		:
		base(od, apartment, pkValue) {
		}
		
		protected CompanyStopListSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {
		}
		
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new App.CompanyStopList.CompanyStopListSettings(f, s, ap);
		}
		
		protected override EntityModels.EntityInstance CreateCopy() {
			return new App.CompanyStopList.CompanyStopListSettings(Runtime2.EntityHelper.GetDataName(this));
		}
		
		public Types.IdValue CompanyStopListSettingsId() {
			return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CompanyStopListSettingsID");
		}
		
		/// <summary>
		/// The stored field name is upper-case "REASON", and ReasonKey in the static constructor
		/// uses that same spelling.
		/// </summary>
		public CodeTypes.CodeValue Reason() {
			return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "REASON");
		}
		
		public CodeTypes.CodeValue ActionType() {
			return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ActionType");
		}
		
		public global::Dictionary.ChangeReason.ChangeReasonEntry R001ChangeReason() {
			return (global::Dictionary.ChangeReason.ChangeReasonEntry)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "R001ChangeReason"));
		}
		
		public void SetR001ChangeReason(global::Dictionary.ChangeReason.ChangeReasonEntry value) {
			Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "R001ChangeReason"), value);
		}
		
		public global::CompanySettingsModel.CompanySettings2 CompanySettings() {
			return (global::CompanySettingsModel.CompanySettings2)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CompanySettings"));
		}
		
		public void SetCompanySettings(global::CompanySettingsModel.CompanySettings2 value) {
			Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CompanySettings"), value);
		}
		
		public static App.CompanyStopList.CompanyStopListSettings Find(bool f = true, Domain.Session s = null) {
			if ((s==null)) {
				return (App.CompanyStopList.CompanyStopListSettings)Runtime2.EntityFactory.Find("IXRARIX.COMPANY_STOP_LIST_SETTINGS", f);
			}
			return (App.CompanyStopList.CompanyStopListSettings)Runtime2.EntityLoader.Find(s, "IXRARIX.COMPANY_STOP_LIST_SETTINGS", f);
		}
		
		public static App.CompanyStopList.CompanyStopListSettings FindByKey(object f, Domain.Session s = null) {
			if ((s==null)) {
				return (App.CompanyStopList.CompanyStopListSettings)Runtime2.EntityCreator.FindByKey("IXRARIX.COMPANY_STOP_LIST_SETTINGS", f);
			}
			return (App.CompanyStopList.CompanyStopListSettings)Runtime2.EntityFinder.FindByKey(s, "IXRARIX.COMPANY_STOP_LIST_SETTINGS", f);
		}
		
		/// <summary>
		/// After base initialization, CompanySettings is taken from the shared settings store,
		/// keyed by the key of the company in the current session context. This needs a current
		/// session with a company. ActionType then defaults to 0.
		/// </summary>
		protected override void InitializeDefaults() {
			Runtime2.ObjectInitializer.Initialize(this);
			Runtime2.CompanySettingsWriter.SetCompanySettings(this, ((global::Storage.KeyedEntryStore<string, global::CompanySettingsModel.CompanySettings2>)global::App.CompanySettings.CompanySettingsHolder.Entries).GetValue(Runtime2.EntityHelper.GetKey(Runtime2.CompanyLookup.GetCompany(Runtime2.SessionContext.Current()))));
			Runtime2.CodeWriter.SetCode(Runtime2.StopListFields.GetActionType(this), 0);
		}
		
		/// <summary>
		/// The base dependency result is always returned. For validation contexts only, the link to
		/// company settings, the stop-list key of those settings and Reason are added as one column
		/// set, which covers the values Validate reads when it compares siblings. Other contexts
		/// get the base result unchanged.
		/// </summary>
		public override Dependencies.ValidationResult ConfigureDependencies(Dependencies.Contexts.ValidationContext f) {
			Dependencies.ValidationResult s = Runtime2.QueryBuilder.GetDependencies(this, f);
			if ((f is Validation.Contexts.ValidationContext)) {
				Runtime2.PropertyAdder.Add(s, new Columns.ColumnSet(new Parameters.ParameterValue[] {
                    CompanySettingsKey, 
                    global::CompanySettingsModel.CompanySettings2.CompanyStopListSettingsKey, 
                    ReasonKey}));
			}
			return s;
		}
		
		/// <summary>
		/// When Reason is null, the duplicate check is skipped and only base validation applies.
		/// </summary>
		protected override Validation.ValidationResult Validate(Validation.Contexts.ValidationContext f) {
			Validation.ValidationResult s = Runtime2.EntityValidator.Validate(this, f);
			if ((!Runtime2.ValueChecks.IsNull(Runtime2.StopListFields.GetReason(this)))) {
				// The using block disposes the sibling enumerator even if a cast or a lookup
				// throws during the loop.
				using (System.Collections.Generic.IEnumerator<EntityModels.EntityInstance> enum1 = Runtime2.EnumeratorFactory.GetEnumerator(Runtime2.CollectionAccess.GetItems(Runtime2.SiblingAccess.GetSiblings(this)))) {
					while (enum1.MoveNext()) {
						App.CompanyStopList.CompanyStopListSettings item = ((App.CompanyStopList.CompanyStopListSettings)(enum1.Current));
						// A sibling counts as a duplicate when its change reason code equals this
						// one's and both Reason values convert to the same int. For example, a
						// sibling with change reason A and Reason 3 clashes with this entry at A
						// and 3, but not with B and 3. A sibling with a null Reason never matches,
						// and each matching sibling adds its own error on ReasonKey.
						if ((object.Equals(Runtime2.ChangeReasonCodes.GetCode(Runtime2.ChangeReasonFields.GetChangeReasonOf(item)), Runtime2.ChangeReasonCodes.GetCode(Runtime2.ChangeReasonFields.GetChangeReason(this))))
									&& (!Runtime2.ValueChecks.IsNull(Runtime2.StopListFields.GetReasonOf(item)))
									&& (System.Convert.ToInt32(Runtime2.StopListFields.GetReasonOf(item))==System.Convert.ToInt32(Runtime2.StopListFields.GetReason(this)))) {
							Runtime2.ValidationErrors.Add(s, this, ReasonKey, "Дубликат соответсвия для причины стоп-листа");
						}
					}
				}
			}
			return s;
		}
		
		/// <summary>
		/// Runs once per type; the key strings match the ones the accessors use, including
		/// "REASON".
		/// </summary>
		static CompanyStopListSettings() {
			CompanyStopListSettingsIdKey = new FieldNames.FieldName("CompanyStopListSettingsID");
			ReasonKey = new FieldNames.FieldName("REASON");
			ActionTypeKey = new FieldNames.FieldName("ActionType");
			R001ChangeReasonKey = new FieldNames.FieldName("R001ChangeReason");
			CompanySettingsKey = new FieldNames.FieldName("CompanySettings");
		}
	}
}
