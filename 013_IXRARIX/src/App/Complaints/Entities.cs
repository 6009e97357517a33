/*
 * Defines two persistent entity classes: a complaint record built on the insured-rights-protection
 * base, and a complaint initiator with a code and a name. Each class reads its stored fields
 * through typed properties and gets instances from static methods that go through a session when
 * one is passed. The complaint also works out derived fields on request in GetFieldValue, keeps a
 * cache of its item collection, and in Validate checks that the finished flag, finish date,
 * registration number and linked organizations agree. Static constructors build the FieldName keys
 * whose strings must match the field names those methods compare against.
 */
using System;
using System.Data;
using System.Xml.Schema;
using System.IO;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Linq;
#region BusinessObjects.IXRARIX.Complaint

namespace App.Complaints
{
	[Serializable]
	public partial class Complaint : InsuranceRecords.InsuredRightProtect 
	{
		public Complaint() : base("IXRARIX.COMPLAINT") {}
		
		protected Complaint(string DataName) : base(DataName) {}
		
		protected Complaint(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue) {}
		protected Complaint(SerializationInfo info, StreamingContext context) : base(info, context) {}
		
		/// <summary>
		/// Builds an instance of this concrete type so the base machinery can materialise rows as
		/// Complaint rather than as the base type.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new Complaint(f, s, ap);
		}
		
		/// <summary>
		/// The copy starts as a fresh instance with the same data name. It does not go through a
		/// session, so it is not bound to one.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new Complaint(Runtime2.EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// Reads the stored field named "RegestryDate"; RegistryDateKey in the static constructor
		/// uses the same string.
		/// </summary>
		public DateValues.DateValue RegistryDate
		{
			get
			{
				return (DateValues.DateValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "RegestryDate");
			}
		}
		
		public FlagValues.FlagValue NeedMEE
		{
			get
			{
				return (FlagValues.FlagValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NeedMEE");
			}
		}
		
		public FlagValues.FlagValue NeedEKMP
		{
			get
			{
				return (FlagValues.FlagValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NeedEKMP");
			}
		}
		
		public FlagValues.FlagValue UnloadSSTU
		{
			get
			{
				return (FlagValues.FlagValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "UnloadSSTU");
			}
		}
		
		public EntityCollections.EntityCollection ComplaintOrganizations
		{
			get
			{
				return (EntityCollections.EntityCollection) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ComplaintOrganizations");
			}
		}
		
		/// <summary>
		/// Despite the name, this returns an empty instance from GetEmpty: with no session it comes
		/// from the factory, otherwise from a loader bound to the given session.
		/// </summary>
		public static Complaint FindComplaint(bool f = true, Domain.Session s = null)
		{
			if (s == null)
				return (Complaint) Runtime2.EntityFactory.GetEmpty("IXRARIX.COMPLAINT", f);
			return (Complaint) Runtime2.EntityLoader.GetEmpty(s, "IXRARIX.COMPLAINT", f);
		}
		/// <summary>
		/// Looks up by key, through the session's finder when a session is passed, otherwise
		/// through the session-less creator.
		/// </summary>
		public static Complaint FindComplaintByKey(object f, Domain.Session s = null)
		{
			if (s == null)
				return (Complaint) Runtime2.EntityCreator.Get("IXRARIX.COMPLAINT", f);
			return (Complaint) Runtime2.EntityFinder.Find(s, "IXRARIX.COMPLAINT", f);
		}
		
		/// <summary>
		/// Default values are applied first and the default object type is set after, so the type
		/// assignment is not replaced by the defaults.
		/// </summary>
		protected override void SetDefaults()
		{
			Runtime2.DefaultValues.Apply(this);
			Runtime2.ObjectTypeSetter.SetObjectType(this, Runtime2.ObjectTypes.GetDefault());
		}
		
		/// <summary>
		/// Validated members of the base class are appended only when the context is a
		/// ValidationContexts.ValidationContext; other metadata contexts get just the built result.
		/// </summary>
		public override Metadata.ValidationResult BuildMetadata(MetadataContexts.ValidationContext f)
		{
			Metadata.ValidationResult s = Runtime2.MetadataBuilder.Build(this, f);
			if (f is ValidationContexts.ValidationContext)
			{
				Runtime2.MemberAppender.Append(s, InsuranceRecords.InsuredRightProtect.ValidatedMembers);
			}
			return s;
		}
		
		/// <summary>
		/// Four field names are computed here and every other name is passed to the base
		/// implementation, so a new derived field needs its own branch before the final else.
		/// </summary>
		protected override void GetFieldValue(FieldContexts.FieldContext f, FieldNames.FieldName s)
		{
			string fieldName = Runtime2.TextConverter.ToText(Runtime2.FieldContextAccess.GetName(f));
			if (Runtime2.TextCompare.AreEqual(fieldName, "DaysCount"))
			{
				// An unfinished complaint is one whose WorkFinished is empty or 0. Its age is
				// counted from OperDate up to today's date at midnight.
				if (Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintFields.GetWorkFinished(this)) || Runtime2.IntConverter.ToInt(Runtime2.ComplaintFields.GetWorkFinished(this)) == 0)
				{
					System.DateTime now = Runtime2.Clock.Now();
					// For example, an OperDate ten days before today gives 10; TimeSpan.Days keeps
					// only the whole days.
					System.TimeSpan interval = Runtime2.DateMath.Subtract(now.Date, Runtime2.DateConverter.ToDate(Runtime2.ComplaintDates.GetOperDate(this)));
					Runtime2.ValueWriter.SetValue(f, (object) interval.Days);
					return;
				}
				// A finished complaint counts from OperDate to FinishDate. This path does not
				// check that FinishDate is set; Validate reports when it is missing.
				System.TimeSpan duration = Runtime2.DateMath.Subtract(Runtime2.DateConverter.ToDate(Runtime2.ComplaintDates.GetFinishDate(this)), Runtime2.DateConverter.ToDate(Runtime2.ComplaintDates.GetOperDate(this)));
				Runtime2.ValueWriter.SetValue(f, (object) duration.Days);
			}
			else 
			{
				if (Runtime2.TextCompare.AreEqual(fieldName, "CodesasString"))
				{
					string codes = string.Empty;
					foreach (global::ComplaintOrganizations.ComplaintOrganization organization in Runtime2.ComplaintAccess.GetOrganizations(this))
					{
						foreach (App.Complaints2.ComplaintItem item in Runtime2.OrganizationAccess.GetItems(organization))
						{
							// The "; " separator is added only once the accumulated text is
							// non-empty, so items with codes A and B give "A; B" with nothing
							// before the first code.
							codes = Runtime2.TextFormat.Format("{0}{1}{2}", codes, Runtime2.TextChecks.IsNullOrEmpty(codes) ? string.Empty : "; ", Runtime2.CodeConverter.ToCode(Runtime2.ReferenceCodes.GetCode(Runtime2.ComplaintItemAccess.GetReference(item))));
						}
					}
					Runtime2.ValueWriter.SetValue(f, codes);
				}
				else 
				{
					if (Runtime2.TextCompare.AreEqual(fieldName, "NamesasString"))
					{
						string names = string.Empty;
						foreach (global::ComplaintOrganizations.ComplaintOrganization organization in Runtime2.ComplaintAccess.GetOrganizations(this))
						{
							foreach (App.Complaints2.ComplaintItem item in Runtime2.OrganizationAccess.GetItems(organization))
							{
								// Built the same way as the codes list, but from the names of each
								// item's reference, across all items of all organizations.
								names = Runtime2.TextFormat.Format("{0}{1}{2}", names, Runtime2.TextChecks.IsNullOrEmpty(names) ? string.Empty : "; ", Runtime2.StringFormatter.ToText(Runtime2.ReferenceNames.GetName(Runtime2.ComplaintItemAccess.GetReference(item))));
							}
						}
						Runtime2.ValueWriter.SetValue(f, names);
					}
					else 
					{
						if (Runtime2.TextCompare.AreEqual(fieldName, "MOasString"))
						{
							string organizations = string.Empty;
							foreach (global::ComplaintOrganizations.ComplaintOrganization organization in Runtime2.ComplaintAccess.GetOrganizations(this))
							{
								// Organizations with no medical organization, or whose medical
								// organization has an empty name, are skipped, so they add no
								// empty entries and no separators.
								if (Runtime2.OrganizationLinks.GetMedicalOrganization(organization) != null && !Runtime2.TextValueChecks.IsEmpty(Runtime2.MedicalOrganizationAccess.GetName(Runtime2.OrganizationLinks.GetMedicalOrganization(organization))))
								{
									organizations = Runtime2.TextFormat.Format("{0}{1}{2}", organizations, Runtime2.TextChecks.IsNullOrEmpty(organizations) ? string.Empty : "; ", Runtime2.StringFormatter.ToText(Runtime2.MedicalOrganizationAccess.GetName(Runtime2.OrganizationLinks.GetMedicalOrganization(organization))));
								}
							}
							Runtime2.ValueWriter.SetValue(f, organizations);
						}
						else 
						{
							if (Runtime2.TextCompare.AreEqual(fieldName, "ComplaintItems"))
							{
								// On the first request the collection value itself becomes the
								// cache and is filled with every item of every organization. Later
								// requests copy the cached items into the current value and do not
								// read the organizations again.
								if (complaintItemsCache == null)
								{
									complaintItemsCache = (EntityCollections.EntityCollection) Runtime2.ValueConverter.GetValue(f);
									EntityEditing.CollectionEditor editor = Runtime2.CollectionEditors.Create(complaintItemsCache);
									foreach (global::ComplaintOrganizations.ComplaintOrganization organization in Runtime2.ComplaintAccess.GetOrganizations(this))
									{
										foreach (App.Complaints2.ComplaintItem item in Runtime2.OrganizationAccess.GetItems(organization))
										{
											Runtime2.CollectionEditorAccess.Add(editor, item);
										}
									}
								}
								else 
								{
									EntityEditing.CollectionEditor editor = Runtime2.CollectionEditors.Create((EntityCollections.EntityCollection) Runtime2.ValueConverter.GetValue(f));
									foreach (EntityModels.EntityInstance item in complaintItemsCache)
									{
										Runtime2.CollectionEditorAccess.Add(editor, item);
									}
								}
							}
							else 
							{
								Runtime2.BaseFieldValues.GetFieldValue(this, f, s);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Runs base validation first, then adds field-bound errors to the same result. Each rule
		/// is checked on its own, so one complaint can get several errors.
		/// </summary>
		protected override Validation.ValidationResult Validate(ValidationContexts.ValidationContext f)
		{
			Validation.ValidationResult s = Runtime2.BaseValidation.Validate(this, f);
			// A finished flag of 1 requires a finish date. An empty flag skips this rule and the
			// next one.
			if (!Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintFields.GetWorkFinished(this)) && Runtime2.IntConverter.ToInt(Runtime2.ComplaintFields.GetWorkFinished(this)) == 1 && Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintDates.GetFinishDate(this)))
			{
				Runtime2.ValidationErrors.Add(s, this, InsuranceRecords.InsuredRightProtect.FinishDateKey, "Если работа по обращению завершена, то должна быть указана соответствующая дата");
			}
			// The reverse rule: with the flag at 0 no finish date may be set.
			if (!Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintFields.GetWorkFinished(this)) && Runtime2.IntConverter.ToInt(Runtime2.ComplaintFields.GetWorkFinished(this)) == 0 && !Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintDates.GetFinishDate(this)))
			{
				Runtime2.ValidationErrors.Add(s, this, InsuranceRecords.InsuredRightProtect.FinishDateKey, "Дата завершения указывается только если работа по обращению завершена");
			}
			// A registration number is required only when all of these hold: letter type is 1, the
			// finished flag is 1 and a finish date is set.
			if (Runtime2.IntConverter.ToInt(Runtime2.ComplaintFields.GetLetterType(this)) == 1 && !Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintFields.GetWorkFinished(this)) && Runtime2.IntConverter.ToInt(Runtime2.ComplaintFields.GetWorkFinished(this)) == 1 && !Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintDates.GetFinishDate(this)) && Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintRegistration.GetRegNumber(this)))
			{
				Runtime2.ValidationErrors.Add(s, this, InsuranceRecords.InsuredRightProtect.RegNumberKey, "Не указан регистрационный номер у завершенного письменного обращения");
			}
			// An error is added only for an editable entity that has neither items in
			// ComplaintOrganizations nor a single linked organization. The error is bound to
			// ComplaintOrganizationsKey.
			if (Runtime2.CollectionCount.Count(Runtime2.ComplaintAccess.GetOrganizations(this)) == 0 && Runtime2.ComplaintLinks.GetOrganization(this) == null && Runtime2.EntityState.IsEditable(this))
			{
				Runtime2.ValidationErrors.Add(s, this, ComplaintOrganizationsKey, "Должна быть указана хотябы одна организация");
			}
			return s;
		}
		
		/// <summary>
		/// The key strings must match the names GetFieldValue compares against and the stored field
		/// names, including "RegestryDate" and the "asString" spellings.
		/// </summary>
		static Complaint()
		{
			RegistryDateKey = new FieldNames.FieldName("RegestryDate");
			NeedMEEKey = new FieldNames.FieldName("NeedMEE");
			NeedEKMPKey = new FieldNames.FieldName("NeedEKMP");
			UnloadSSTUKey = new FieldNames.FieldName("UnloadSSTU");
			ComplaintOrganizationsKey = new FieldNames.FieldName("ComplaintOrganizations");
			DaysCountKey = new FieldNames.FieldName("DaysCount");
			CodesAsStringKey = new FieldNames.FieldName("CodesasString");
			NamesAsStringKey = new FieldNames.FieldName("NamesasString");
			MOAsStringKey = new FieldNames.FieldName("MOasString");
			ComplaintItemsKey = new FieldNames.FieldName("ComplaintItems");
		}
	}
}

#endregion BusinessObjects.IXRARIX.Complaint

#region BusinessObjects.IXRARIX.ComplaintInitiator

namespace App.Initiators
{
	[Serializable]
	public partial class ComplaintInitiator : Common.Data.PersistentObjectBase 
	{
		public ComplaintInitiator() : base("IXRARIX.COMPLAINT_INITIATOR") {}
		
		protected ComplaintInitiator(string DataName) : base(DataName) {}
		
		protected ComplaintInitiator(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue) {}
		protected ComplaintInitiator(SerializationInfo info, StreamingContext context) : base(info, context) {}
		
		/// <summary>
		/// Same role as in Complaint: builds a ComplaintInitiator when the base machinery
		/// materialises a row of this type.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new ComplaintInitiator(f, s, ap);
		}
		
		/// <summary>
		/// The copy is a fresh instance with the same data name and is not attached to a session.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new ComplaintInitiator(Runtime2.EntityHelper.GetDataName(this));
		}
		
		public CodeValues.CodeValue Code
		{
			get
			{
				return (CodeValues.CodeValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code");
			}
		}
		
		public TextValues.TextValue Name
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name");
			}
		}
		
		/// <summary>
		/// Returns an empty initiator, through the session's loader when a session is passed and
		/// through the factory otherwise.
		/// </summary>
		public static ComplaintInitiator FindInitiator(bool f = true, Domain.Session s = null)
		{
			if (s == null)
				return (ComplaintInitiator) Runtime2.EntityFactory.GetEmpty("IXRARIX.COMPLAINT_INITIATOR", f);
			return (ComplaintInitiator) Runtime2.EntityLoader.GetEmpty(s, "IXRARIX.COMPLAINT_INITIATOR", f);
		}
		/// <summary>
		/// Looks up by key, through the session's finder when a session is passed, otherwise
		/// through the session-less creator.
		/// </summary>
		public static ComplaintInitiator FindInitiatorByKey(object f, Domain.Session s = null)
		{
			if (s == null)
				return (ComplaintInitiator) Runtime2.EntityCreator.Get("IXRARIX.COMPLAINT_INITIATOR", f);
			return (ComplaintInitiator) Runtime2.EntityFinder.Find(s, "IXRARIX.COMPLAINT_INITIATOR", f);
		}
		
		/// <summary>
		/// The keys use the same strings as the Code and Name properties read.
		/// </summary>
		static ComplaintInitiator()
		{
			CodeKey = new FieldNames.FieldName("Code");
			NameKey = new FieldNames.FieldName("Name");
		}
	}
}

#endregion BusinessObjects.IXRARIX.ComplaintInitiator
