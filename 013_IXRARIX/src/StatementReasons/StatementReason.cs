/*
 * Defines a reference-data entity for statement reasons, bound to "IES.STATEMENT_REASON" and
 * derived from PersistentObjectBase rather than InsuredRightProtect. It exposes a code, a name, a
 * regional code and two date fields as typed value objects, each read by string key from the
 * entity's field set. Instances are created or loaded through Create and CreateFromKey, and
 * StatementRecord stores one of them in its Reason field.
 */
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
namespace StatementReasons
{
	[Serializable]
	public class StatementReason : PersistentObjectBase
	{
		
		/// <summary>
		/// Each FieldName constant is built in the static constructor from the same string key its
		/// accessor reads, so the two must be changed together.
		/// </summary>
		public static readonly FieldName CodeField;

		
		public static readonly FieldName NameField;

		
		public static readonly FieldName RegionalCodeField;

		
		public static readonly FieldName DateSinceField;

		
		public static readonly FieldName DateAfterField;

		
		public StatementReason() : base("IES.STATEMENT_REASON")
		{
		}

		
		protected StatementReason(string DataName) : base(DataName)
		{
		}

		
		protected StatementReason(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		
		protected StatementReason(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		
		protected override EntityInstance CreateInstance(ObjectDefinition od, Session apartment, object pkValue)
		{
			return new StatementReason(od, apartment, pkValue);
		}

		
		protected override EntityInstance CreateCopy()
		{
			return new StatementReason(EntityHelper.CopyData(this));
		}

		
		/// <summary>
		/// Each accessor returns the field object itself, cast to its value type, rather than a
		/// plain value. If the stored type does not match the cast, an InvalidCastException is
		/// thrown.
		/// </summary>
		[SpecialName]
		public CodeValue Code()
		{
			return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");
		}

		
		[SpecialName]
		public TextValue Name()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name");
		}

		
		[SpecialName]
		public TextValue RegionalCode()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RegionalCode");
		}

		
		[SpecialName]
		public DateValue DateSince()
		{
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateSince");
		}

		
		[SpecialName]
		public DateValue DateAfter()
		{
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateAfter");
		}

		
		public static StatementReason Create(bool loadFilters = true, Session Apartment = null)
		{
			if ((object)Apartment == null)
			{
				return (StatementReason)EntityFactory.Create("IES.STATEMENT_REASON", loadFilters);
			}
			return (StatementReason)EntityLoader.Load(Apartment, "IES.STATEMENT_REASON", loadFilters);
		}

		
		/// <summary>
		/// Without a session the entity is built from the key through EntityCreator. With a session
		/// it is looked up through EntityFinder in that session.
		/// </summary>
		public static StatementReason CreateFromKey(object primaryKeyValue, Session Apartment = null)
		{
			if ((object)Apartment == null)
			{
				return (StatementReason)EntityCreator.FromKey("IES.STATEMENT_REASON", primaryKeyValue);
			}
			return (StatementReason)EntityFinder.Find(Apartment, "IES.STATEMENT_REASON", primaryKeyValue);
		}

		static StatementReason()
		{
			CodeField = new FieldName("Code");
			NameField = new FieldName("Name");
			RegionalCodeField = new FieldName("RegionalCode");
			DateSinceField = new FieldName("DateSince");
			DateAfterField = new FieldName("DateAfter");
		}
	}
}
