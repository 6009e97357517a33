/*
 * Maps a visit history record onto twelve typed properties, one per FieldName constant. Each
 * property is fetched by name through FieldAccessor on this instance's EntityAccess handle. The
 * seven value and code fields are read-only casts of the accessor result. InsuredPolicy, Method,
 * FPolis, ChangeType and Changeset go through ValueConverter on read and ValueWriter on write. The
 * base class calls CreateRecord and CreateCopy to obtain instances of this exact type. The static
 * Create and Load choose a session-free or session-bound path by whether a Session is passed.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using __ne48c0643124cfecc19c98cff;
using b48ed280d5714673a5a2285833469aac;
using App.InsurancePolicy;
using Dictionary.ClaimMethod;
using Dictionary.PolicyForm;
using __n60129927f33ad0ebcf6a1002;

namespace Visits2
{
	/// <summary>
	/// Persistent record of one change to an insured person's policy and visit data, stored under
	/// "IXRARIX.VISIT_HISTORY". Each property reads or writes its field by name through the shared
	/// persistence layer, so the strings here must match the stored field names exactly.
	/// </summary>
	[Serializable]
	public class VisitHistory : PersistentObjectBase
	{
		/// <summary>
		/// These strings are written twice, here and in the property bodies, and must stay
		/// identical. They follow the stored casing, as in RSMO and FPOLIS, not the C# property
		/// names.
		/// </summary>
		public static readonly FieldName VisitIdField = new FieldName("VisitID");
		public static readonly FieldName DateVisitField = new FieldName("DateVisit");
		public static readonly FieldName NumberField = new FieldName("Number");
		public static readonly FieldName HistoryIdField = new FieldName("HistoryID");
		public static readonly FieldName PetitionField = new FieldName("Petition");
		public static readonly FieldName RsmoField = new FieldName("RSMO");
		public static readonly FieldName RpolisField = new FieldName("RPOLIS");
		public static readonly FieldName InsuredPolicyField = new FieldName("InsuredPolicy");
		public static readonly FieldName MethodField = new FieldName("Method");
		public static readonly FieldName FPolisField = new FieldName("FPOLIS");
		public static readonly FieldName ChangeTypeField = new FieldName("ChangeType");
		public static readonly FieldName ChangesetField = new FieldName("Changeset");

		public IdValue VisitId => (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "VisitID");
		public DateValue DateVisit => (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DateVisit");
		public TextValue Number => (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Number");
		/// <summary>
		/// HistoryId is cast to a different CodeValue type from Petition, Rsmo and Rpolis, which
		/// all share one.
		/// </summary>
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue HistoryId => (b1c603af8c644ee58514013cfeecb0ef.CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "HistoryID");
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Petition => (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Petition");
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Rsmo => (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RSMO");
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue Rpolis => (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RPOLIS");
		/// <summary>
		/// Reference properties pass the raw field through ValueConverter before the cast. A stored
		/// value of another type makes the cast throw InvalidCastException.
		/// </summary>
		public InsurancePolicyRecord InsuredPolicy
		{
			get => (InsurancePolicyRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "InsuredPolicy"));
			// The setter fetches the same field object the getter reads and hands it, with the new
			// value, to ValueWriter.
			set => ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "InsuredPolicy"), value);
		}

		public ClaimMethodEntry Method
		{
			get => (ClaimMethodEntry)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Method"));
			set => ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Method"), value);
		}

		/// <summary>
		/// The property is FPolis but the lookup string is FPOLIS, so the property can be renamed
		/// freely while the literal cannot.
		/// </summary>
		public PolicyFormEntry FPolis
		{
			get => (PolicyFormEntry)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FPOLIS"));
			set => ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FPOLIS"), value);
		}

		public __na163638cd1d6a9b32a37540a.ChangeType ChangeType
		{
			get => (__na163638cd1d6a9b32a37540a.ChangeType)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ChangeType"));
			set => ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ChangeType"), value);
		}

		public ChangesetValue Changeset
		{
			get => (ChangesetValue)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Changeset"));
			set => ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Changeset"), value);
		}

		/// <summary>
		/// The parameterless constructor binds to the "IXRARIX.VISIT_HISTORY" definition;
		/// subclasses pass their own data name through the protected constructor.
		/// </summary>
		public VisitHistory() : base("IXRARIX.VISIT_HISTORY")
		{
		}

		protected VisitHistory(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// CreateRecord forwards its three arguments here unchanged.
		/// </summary>
		protected VisitHistory(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected VisitHistory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap)
		{
			return new VisitHistory(f, s, ap);
		}

		protected override EntityInstance CreateCopy()
		{
			// One argument selects the protected data-name constructor, so the copy is built from
			// whatever osj returns for this instance.
			return new VisitHistory(EntityHelper.osj(this));
		}

		/// <summary>
		/// A null session takes the session-free factory path; otherwise the record is created in
		/// s. f is forwarded unchanged on both paths.
		/// </summary>
		public static VisitHistory Create(bool f = true, Session s = null)
		{
			if (s == null)
			{
				return (VisitHistory)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.VISIT_HISTORY", f);
			}

			return (VisitHistory)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.VISIT_HISTORY", f);
		}

		/// <summary>
		/// Load mirrors Create with a session-free lookup and a session-bound lookup. f is passed
		/// as given, together with the data name. A result of another type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public static VisitHistory Load(object f, Session s = null)
		{
			if (s == null)
			{
				return (VisitHistory)EntityCreator.osz("IXRARIX.VISIT_HISTORY", f);
			}

			return (VisitHistory)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.VISIT_HISTORY", f);
		}
	}
}
