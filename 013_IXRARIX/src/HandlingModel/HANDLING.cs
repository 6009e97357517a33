/*
 * Maps the IES.HANDLING record onto a typed entity that extends InsuredRightProtect, exposing
 * stored fields as properties that look each field up by name in the entity's field set. LoadOrNew
 * and LoadByKey obtain instances with or without a Session. SetDefaults attaches the IrpWay record
 * keyed 0, and the IrpWay id then decides how GetFieldValue derives DaysCount and which
 * finish-date rules Validate enforces.
 */
namespace HandlingModel
{
	[global::System.Serializable]
	public partial class Handling : global::InsuranceRecords.InsuredRightProtect
	{
		/// <summary>
		/// Binds new instances to the IES.HANDLING data name, the same name the static loaders pass
		/// to Runtime2.
		/// </summary>
		public Handling()
			: base("IES.HANDLING")
		{
		}
		
		protected Handling(string DataName)
			: base(DataName)
		{}

		protected Handling(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{}

		protected Handling(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{}

		/// <summary>
		/// Lets the framework build a record for a given definition, session and primary key
		/// through the protected constructor.
		/// </summary>
		protected override global::EntityModels.EntityInstance CreateInstance(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue)
		{
			return new global::HandlingModel.Handling( od, apartment, pkValue);
		}
		/// <summary>
		/// Builds the copy from the current data name alone, passing no session or key, so it goes
		/// through the DataName constructor.
		/// </summary>
		protected override global::EntityModels.EntityInstance CreateCopy()
		{
			return new global::HandlingModel.Handling( global::Runtime2.EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// Get-only: returns the field object itself, cast through object to its value type, unlike
		/// the settable properties below, which unwrap through ValueConverter.
		/// </summary>
		public global::__ne48c0643124cfecc19c98cff.TextValue Text
		{
			get
			{
				return (global::__ne48c0643124cfecc19c98cff.TextValue)(object)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "Text");
			}
		}
		public global::b48ed280d5714673a5a2285833469aac.DateValue RegistryDate
		{
			get
			{
				return (global::b48ed280d5714673a5a2285833469aac.DateValue)(object)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "RegistryDate");
			}
		}
		public global::__ne48c0643124cfecc19c98cff.TextValue Actions
		{
			get
			{
				return (global::__ne48c0643124cfecc19c98cff.TextValue)(object)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "Actions");
			}
		}
		public global::__n3bc8671d28339bdca1440b46.FlagValue IsDisp
		{
			get
			{
				return (global::__n3bc8671d28339bdca1440b46.FlagValue)(object)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "IsDisp");
			}
		}
		/// <summary>
		/// Backed by the stored field F003Mo, not MoCode; the getter unwraps through ValueConverter
		/// and the setter writes through ValueWriter, and the string must match MoCodeKey or the
		/// two refer to different fields.
		/// </summary>
		public global::Medical.OrgRegistry.MedicalOrgForm MoCode
		{
			get
			{
				return (global::Medical.OrgRegistry.MedicalOrgForm)(global::Runtime2.ValueConverter.GetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "F003Mo")));
			}
			set
			{
				global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "F003Mo"), value);
			}
		}
		/// <summary>
		/// Backed by the field USL_OK, matching ResultCodeKey.
		/// </summary>
		public global::IesMedicalTerms.MedicalTerm ResultCode
		{
			get
			{
				return (global::IesMedicalTerms.MedicalTerm)(global::Runtime2.ValueConverter.GetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "USL_OK")));
			}
			set
			{
				global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "USL_OK"), value);
			}
		}
		public global::HandlingReasons.HandlingReason Reason
		{
			get
			{
				return (global::HandlingReasons.HandlingReason)(global::Runtime2.ValueConverter.GetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "Reason")));
			}
			set
			{
				global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "Reason"), value);
			}
		}

		// Static methods
		public static global::HandlingModel.Handling LoadOrNew(bool f = true, global::Domain.Session s = null)
		{
			// With no session the entity comes from EntityFactory.Create; otherwise
			// EntityLoader.Create gets the session, and the flag f is passed through unchanged in
			// both cases.
			if (s == null)
			{
				return (global::HandlingModel.Handling)(object)global::Runtime2.EntityFactory.Create("IES.HANDLING", f);
			}
			return (global::HandlingModel.Handling)(object)global::Runtime2.EntityLoader.Create(s, "IES.HANDLING", f);
		}

		/// <summary>
		/// Same split as LoadOrNew: a null session uses EntityCreator.GetByKey, a given one uses
		/// EntityFinder.GetByKey, and the key f is passed as is.
		/// </summary>
		public static global::HandlingModel.Handling LoadByKey(object f, global::Domain.Session s = null)
		{
			if (s == null)
			{
				return (global::HandlingModel.Handling)(object)global::Runtime2.EntityCreator.GetByKey("IES.HANDLING", f);
			}
			return (global::HandlingModel.Handling)(object)global::Runtime2.EntityFinder.GetByKey(s, "IES.HANDLING", f);
		}

		#region Initialization
		/// <summary>
		/// Builds the field-name keys once per type; each string must equal the name used by the
		/// matching getter, and DaysCount has no property here because GetFieldValue computes it.
		/// </summary>
		static Handling()
		{
			TextKey = new global::FieldNames.FieldName("Text");
			RegistryDateKey = new global::FieldNames.FieldName("RegistryDate");
			ActionsKey = new global::FieldNames.FieldName("Actions");
			IsDispKey = new global::FieldNames.FieldName("IsDisp");
			MoCodeKey = new global::FieldNames.FieldName("F003Mo");
			ResultCodeKey = new global::FieldNames.FieldName("USL_OK");
			ReasonKey = new global::FieldNames.FieldName("Reason");
			DaysCountKey = new global::FieldNames.FieldName("DaysCount");
		}
		#endregion

		protected override void SetDefaults()
		{
			// Base initialization and general defaults run first, then the IrpWay is set, so the
			// record keyed 0 is the starting value that the id 0 branches below test for.
			global::Runtime2.EntityInitializer.InitializeBase(this);
			global::Runtime2.DefaultsWriter.ApplyDefault(this, global::Runtime2.DefaultsProvider.GetDefault());
			global::Runtime2.IrpWayWriter.SetIrpWay(this, (global::IrpWays.IrpWay)(object)global::Runtime2.EntityCreator.GetByKey("IES.IRP_WAY", (object)0));
		}

		protected override void GetFieldValue(global::__nbba38d68956decc36b190432.FieldContext p, global::FieldNames.FieldName s)
		{
			// Only the field whose descriptor is named DaysCount is computed here; every other
			// field falls through to BaseFieldCalculator at the end.
			if (global::Runtime2.TextComparer.AreEqual(global::Runtime2.DescriptorReader.GetName(global::Runtime2.FieldContextReader.GetDescriptor(p)), "DaysCount"))
			{
				// With no IrpWay or IrpWay id 0 the count runs from the registry date to today's
				// date; a registry date 12 days ago yields 12.
				if (global::Runtime2.NullChecker.IsNull(global::Runtime2.IrpWayReader.GetIrpWay(this)) || global::Runtime2.KeyReader.GetIntId(global::Runtime2.IrpWayReader.GetIrpWay(this)) == 0)
				{
					global::System.TimeSpan daysCount = global::Runtime2.DateMath.Subtract(global::Runtime2.Clock.GetNow().Date, global::Runtime2.DateConverter.ToCorrectDate(global::Runtime2.HandlingDates.GetRegistryDate(this)));
					global::Runtime2.ValueWriter.SetValue(p, daysCount.Days);
					return;
				}
				// Any other IrpWay counts from registry date to finish date, e.g. a finish 5 days
				// after registry gives 5; TimeSpan.Days keeps whole days only, so a finish earlier
				// than registry gives a negative count.
				global::System.TimeSpan daysCount1 = global::Runtime2.DateMath.Subtract(global::Runtime2.DateConverter.ToCorrectDate(global::Runtime2.HandlingDates.GetFinishDate(this)), global::Runtime2.DateConverter.ToCorrectDate(global::Runtime2.HandlingDates.GetRegistryDate(this)));
				global::Runtime2.ValueWriter.SetValue(p, daysCount1.Days);
				return;
			}
			global::Runtime2.BaseFieldCalculator.Calculate(this, p, s);
		}

		protected override global::__n7cd98456cb1672a09b5420af.ValidationResult Validate(global::__nb4e874d8b55b362c48396b2b.ValidationContext t)
		{
			// Starts from the base validation result and appends to it, so all three checks run
			// and each failure is reported against FinishDateKey.
			global::__n7cd98456cb1672a09b5420af.ValidationResult r = global::Runtime2.EntityValidator.GetValidationResult(this, t);
			// Applies only when both dates are present: a registry date later than the finish date
			// is an error.
			if (!global::Runtime2.NullChecker.IsNull(global::Runtime2.HandlingDates.GetRegistryDate(this)) && !global::Runtime2.NullChecker.IsNull(global::Runtime2.HandlingDates.GetFinishDate(this)) && global::Runtime2.DateComparer.IsLater(global::Runtime2.DateConverter.ToCorrectDate(global::Runtime2.HandlingDates.GetRegistryDate(this)), global::Runtime2.DateConverter.ToCorrectDate(global::Runtime2.HandlingDates.GetFinishDate(this))))
			{
				global::Runtime2.ValidationMessages.AddError(r, this, global::InsuranceRecords.InsuredRightProtect.FinishDateKey, "Дата завершения работы не может быть меньше даты обращения");
			}
			// IrpWay id 1 demands a finish date while id 0 forbids one; other ids and a missing
			// IrpWay impose neither rule.
			if (!global::Runtime2.NullChecker.IsNull(global::Runtime2.IrpWayReader.GetIrpWay(this)) && global::Runtime2.KeyReader.GetIntId(global::Runtime2.IrpWayReader.GetIrpWay(this)) == 1 && global::Runtime2.NullChecker.IsNull(global::Runtime2.HandlingDates.GetFinishDate(this)))
			{
				global::Runtime2.ValidationMessages.AddError(r, this, global::InsuranceRecords.InsuredRightProtect.FinishDateKey, "Если работа по обращению завершена, то должна быть указана соответствующая дата");
			}
			if (!global::Runtime2.NullChecker.IsNull(global::Runtime2.IrpWayReader.GetIrpWay(this)) && global::Runtime2.KeyReader.GetIntId(global::Runtime2.IrpWayReader.GetIrpWay(this)) == 0 && !global::Runtime2.NullChecker.IsNull(global::Runtime2.HandlingDates.GetFinishDate(this)))
			{
				global::Runtime2.ValidationMessages.AddError(r, this, global::InsuranceRecords.InsuredRightProtect.FinishDateKey, "Дата завершения указывается только если работа по обращению завершена");
			}
			return r;
		}
	}
}
