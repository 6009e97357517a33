/*
 * Maps one accounting period of the IXRARIX.SCHET_PERIOD data definition to a typed entity whose
 * getters read fields from the base field set on every call; only User has a setter. The static
 * loaders create a record or fetch one by key. They use the default path when no session is passed
 * and the session-bound path otherwise. When defaults are initialized, the entity's fields are set
 * up first. Its owner is then bound to the default provider, and the current user is stored as its
 * default user.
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
using Domain;
using FieldNames;
using Data2;
namespace App.SchetPeriods
{
	/// <summary>
	/// Persistent entity for one accounting period, bound to the IXRARIX.SCHET_PERIOD data
	/// definition; field values live in the base field set, not in members of this class.
	/// </summary>
	[Serializable]
	public class SchetPeriod : PersistentObjectBase
	{
		/// <summary>
		/// The accessors use their own literal strings rather than these constants, so both must
		/// change together.
		/// </summary>
		public static FieldName SchetPeriodIdField = new FieldName("SchetPeriodID");

		public static FieldName YearField = new FieldName("Year");

		public static FieldName DateCreateField = new FieldName("DateCreate");

		public static FieldName IsClosedField = new FieldName("IsClosed");

		public static FieldName MonthField = new FieldName("Month");

		public static FieldName UserField = new FieldName("User");

		public SchetPeriod()
			: base("IXRARIX.SCHET_PERIOD")
		{
		}

		protected SchetPeriod(string DataName)
			: base(DataName)
		{
		}

		protected SchetPeriod(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected SchetPeriod(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		protected override EntityInstance CreateWithParams(ObjectDefinition f, Session s, object ap)
		{
			return new SchetPeriod(f, s, ap);
		}

		protected override EntityInstance CreateCopy()
		{
			// The new instance keeps this instance's data name, so it is built under the same
			// definition.
			return new SchetPeriod(EntityHelper.GetDataName(this));
		}

		[SpecialName]
		public IdValue GetSchetPeriodId()
		{
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetPeriodID");
		}

		[SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetYear()
		{
			// Year and Month are cast to CodeValue types from two different namespaces, so the two
			// are not interchangeable.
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
			return (User)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "User"));
		}

		[SpecialName]
		public void SetUser(User value)
		{
			// User is the only writable field on a period; the other fields are exposed through
			// getters only.
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "User"), value);
		}

		public static SchetPeriod LoadSchetPeriod(bool f = true, Session s = null)
		{
			if (s == null)
			{
				// The flag f is forwarded unchanged to whichever creator is chosen by the session
				// check.
				return (SchetPeriod)EntityFactory.CreateNew("IXRARIX.SCHET_PERIOD", f);
			}
			return (SchetPeriod)EntityLoader.CreateNew(s, "IXRARIX.SCHET_PERIOD", f);
		}

		public static SchetPeriod LoadSchetPeriodByKey(object f, Session s = null)
		{
			if (s == null)
			{
				// With no session the key lookup goes through EntityCreator, and with a session it
				// goes through EntityFinder scoped to it.
				return (SchetPeriod)EntityCreator.Load("IXRARIX.SCHET_PERIOD", f);
			}
			return (SchetPeriod)EntityFinder.Load(s, "IXRARIX.SCHET_PERIOD", f);
		}

		protected override void InitializeDefaults()
		{
			// Fields are initialized before the owner binding and the default user are applied to
			// them.
			EntityInitializer.InitializeFields(this);
			OwnerBinder.Bind(OwnerAccess.GetOwner(this), OwnerProviders.GetDefault());
			// The current user is resolved at the moment defaults run, so each new period records
			// whoever is current then.
			DefaultUserSetter.SetDefaultUser(this, (User)ValueResolver.Resolve(CurrentUserSource.Get()));
		}
	}
}
