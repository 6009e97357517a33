/*
 * Maps one record of the IXRARIX.SCHET_PERIOD_HISTORY data definition to a typed entity whose
 * accessors read the named field from the base field set on every call. The period fields
 * (HistoryID, SchetPeriodID, Year, DateCreate, IsClosed, Month) are read only here, while User,
 * ChangeType and Changeset also have setters and go through a value converter or writer. Records
 * are created or fetched by key through the static loaders. Each loader picks the default path
 * when no session is given and the session-bound path otherwise. The framework builds instances
 * through the protected constructors and the two overrides.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Common.Data;
using b48ed280d5714673a5a2285833469aac;
using Types;
using Runtime2;
using Accounts;
using EntityModels;
using __n3bc8671d28339bdca1440b46;
using __na163638cd1d6a9b32a37540a;
using __n60129927f33ad0ebcf6a1002;
using Domain;
using FieldNames;
using Data2;
namespace App.SchetPeriodHistory
{
	/// <summary>
	/// Persistent history record for an accounting period, bound to IXRARIX.SCHET_PERIOD_HISTORY.
	/// It repeats the period's fields and adds a change type and changeset describing each recorded
	/// change.
	/// </summary>
	[Serializable]
	public class SchetPeriodHistory2 : PersistentObjectBase
	{
		/// <summary>
		/// These constants are not used by the accessors below, which repeat the same literal
		/// strings, so a rename must be made in both places.
		/// </summary>
		public static FieldName HistoryIdField = new FieldName("HistoryID");

		public static FieldName SchetPeriodIdField = new FieldName("SchetPeriodID");

		public static FieldName YearField = new FieldName("Year");

		public static FieldName DateCreateField = new FieldName("DateCreate");

		public static FieldName IsClosedField = new FieldName("IsClosed");

		public static FieldName MonthField = new FieldName("Month");

		public static FieldName UserField = new FieldName("User");

		public static FieldName ChangeTypeField = new FieldName("ChangeType");

		public static FieldName ChangesetField = new FieldName("Changeset");

		/// <summary>
		/// The public constructor binds to the same definition string that both static loaders
		/// pass.
		/// </summary>
		public SchetPeriodHistory2()
			: base("IXRARIX.SCHET_PERIOD_HISTORY")
		{
		}

		protected SchetPeriodHistory2(string DataName)
			: base(DataName)
		{
		}

		protected SchetPeriodHistory2(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected SchetPeriodHistory2(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Framework hook that builds an instance for a definition, session and primary key value
		/// while keeping this subclass type.
		/// </summary>
		protected override EntityInstance CreateWithParams(ObjectDefinition f, Session s, object ap)
		{
			return new SchetPeriodHistory2(f, s, ap);
		}

		/// <summary>
		/// The new instance takes the data name from this instance, not the fixed default, so it
		/// stays bound to whatever definition this one was built with.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new SchetPeriodHistory2(EntityHelper.GetDataName(this));
		}

		[SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetHistoryId()
		{
			// This returns the field object itself without conversion, unlike User, ChangeType and
			// Changeset, whose getters unwrap the value through ValueConverter.
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "HistoryID");
		}

		[SpecialName]
		public IdValue GetSchetPeriodId()
		{
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetPeriodID");
		}

		[SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetYear()
		{
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Year");
		}

		[SpecialName]
		public DateValue GetDateCreate()
		{
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateCreate");
		}

		[SpecialName]
		public FlagValue GetIsClosed()
		{
			return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsClosed");
		}

		[SpecialName]
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue GetMonth()
		{
			return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Month");
		}

		[SpecialName]
		public User GetUser()
		{
			// The converted value is cast to User, so a stored value of any other type makes this
			// throw.
			return (User)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "User"));
		}

		[SpecialName]
		public void SetUser(User value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "User"), value);
		}

		[SpecialName]
		public ChangeType GetChangeType()
		{
			return (ChangeType)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ChangeType"));
		}

		[SpecialName]
		public void SetChangeType(ChangeType value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ChangeType"), value);
		}

		[SpecialName]
		public ChangesetValue GetChangeset()
		{
			return (ChangesetValue)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Changeset"));
		}

		[SpecialName]
		public void SetChangeset(ChangesetValue value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Changeset"), value);
		}

		/// <summary>
		/// Without a session this creates the record through EntityFactory, and with one it creates
		/// it through EntityLoader in that session; f is passed on unchanged.
		/// </summary>
		public static SchetPeriodHistory2 LoadSchetPeriodHistory(bool f = true, Session s = null)
		{
			if (s == null)
			{
				return (SchetPeriodHistory2)EntityFactory.CreateNew("IXRARIX.SCHET_PERIOD_HISTORY", f);
			}
			return (SchetPeriodHistory2)EntityLoader.CreateNew(s, "IXRARIX.SCHET_PERIOD_HISTORY", f);
		}

		/// <summary>
		/// This follows the same session rule as the create loader: EntityCreator without a session
		/// and EntityFinder with one, where f is the key value.
		/// </summary>
		public static SchetPeriodHistory2 LoadSchetPeriodHistoryByKey(object f, Session s = null)
		{
			if (s == null)
			{
				return (SchetPeriodHistory2)EntityCreator.Load("IXRARIX.SCHET_PERIOD_HISTORY", f);
			}
			return (SchetPeriodHistory2)EntityFinder.Load(s, "IXRARIX.SCHET_PERIOD_HISTORY", f);
		}
	}
}
