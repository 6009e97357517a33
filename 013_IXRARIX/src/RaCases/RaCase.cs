using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;
using DateValues;
using TextValues;
using MoneyValues;
using Runtime2;
using HealthInsurer.Registry;
using Medical.OrgRegistry;
using Profiles;
using RaVictims;
using Insurance.Claims;

namespace RaCases
{
	/// <summary>
	/// Persistent entity bound to the data name "IXRARIX.RA_SLUCH"; every property reads or writes
	/// through the field set of this instance rather than through backing fields, so values live
	/// only in the entity's field storage.
	/// </summary>
	[Serializable]
	public class RaCase : PersistentObjectBase
	{
		/// <summary>
		/// Поле RaSluchID
		/// </summary>
		public static readonly FieldName RaSluchIDAttribute = new FieldName("RaSluchID");
		/// <summary>
		/// Поле DATE_1
		/// </summary>
		public static readonly FieldName DATE_1Attribute = new FieldName("DATE_1");
		/// <summary>
		/// Поле DATE_2
		/// </summary>
		public static readonly FieldName DATE_2Attribute = new FieldName("DATE_2");
		/// <summary>
		/// Поле DS1
		/// </summary>
		public static readonly FieldName DS1Attribute = new FieldName("DS1");
		/// <summary>
		/// Поле SUMP
		/// </summary>
		public static readonly FieldName SUMPAttribute = new FieldName("SUMP");
		/// <summary>
		/// Поле SMO_COD
		/// </summary>
		public static readonly FieldName SMO_CODAttribute = new FieldName("SMO_COD");
		/// <summary>
		/// Поле MO_COD
		/// </summary>
		public static readonly FieldName MO_CODAttribute = new FieldName("MO_COD");
		/// <summary>
		/// Поле PROFIL
		/// </summary>
		public static readonly FieldName PROFILAttribute = new FieldName("PROFIL");
		/// <summary>
		/// Поле RaVictim
		/// </summary>
		public static readonly FieldName RaVictimAttribute = new FieldName("RaVictim");
		/// <summary>
		/// Поле SchetSluch
		/// </summary>
		public static readonly FieldName SchetSluchAttribute = new FieldName("SchetSluch");
		/// <summary>
		/// Поле Mkb
		/// </summary>
		public static readonly FieldName MkbAttribute = new FieldName("Mkb");

		/// <summary>
		/// Создает новый экземпляр класса RaCase
		/// </summary>
		public RaCase() : base("IXRARIX.RA_SLUCH") {}
		protected RaCase(string DataName) : base(DataName) { }
		protected RaCase(ObjectDefinition od, Session apartment, Object pkValue) : base(od, apartment, pkValue) {}

		/// <summary>
		/// Serialization constructor required because the class is marked Serializable; removing it
		/// breaks deserialization of RaCase instances.
		/// </summary>
		protected RaCase(SerializationInfo info, StreamingContext context): base(info, context) {}

		/// <summary>
		/// The base class calls this to materialize loaded rows, so it must return a RaCase, or
		/// casts in OpenByKey and in related-entity getters fail.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, Object ap)
		{
			return new RaCase(f, s, ap);
		}

		/// <summary>
		/// The copy is created with the same data name as this instance, so a subclass or an
		/// instance bound to another data name keeps that binding rather than reverting to
		/// "IXRARIX.RA_SLUCH".
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new RaCase(EntityHelper.GetDataName(this));
		}

		/// <summary>Поле RaSluchID</summary>
		public IdValue RaSluchId
		{
			// Read-only: the identifier has no setter here, so it is assigned by the persistence
			// layer, not by callers.
			get { return (IdValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "RaSluchID"); }
		}

		/// <summary>Поле DATE_1</summary>
		public DateValue Date1
		{
			get { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DATE_1"); }
		}

		/// <summary>Поле DATE_2</summary>
		public DateValue Date2
		{
			get { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DATE_2"); }
		}

		/// <summary>Поле DS1</summary>
		public TextValue Ds1
		{
			get { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DS1"); }
		}

		/// <summary>Поле SUMP</summary>
		public MoneyValue Sump
		{
			get { return (MoneyValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SUMP"); }
		}

		/// <summary>Поле SMO_COD</summary>
		public SmoRecord SmoCode
		{
			// Reference fields are converted to entity objects on read and written through
			// ValueWriter; the field name string must match SMO_CODAttribute or the lookup targets
			// another field.
			get { return (SmoRecord) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SMO_COD")); }

			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SMO_COD"), value); }
		}

		/// <summary>Поле MO_COD</summary>
		public MedicalOrgForm MoCode
		{
			get { return (MedicalOrgForm) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MO_COD")); }

			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MO_COD"), value); }
		}

		/// <summary>Поле PROFIL</summary>
		public Profile Profile
		{
			get { return (Profile) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "PROFIL")); }

			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "PROFIL"), value); }
		}

		/// <summary>Поле RaVictim</summary>
		public RaVictim RaVictim
		{
			get { return (RaVictim) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "RaVictim")); }

			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "RaVictim"), value); }
		}

		/// <summary>Поле SchetSluch</summary>
		public AccountCase SchetSluch
		{
			get { return (AccountCase) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch")); }

			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value); }
		}

		/// <summary>
		/// With no session the entity is created through EntityFactory; with a session it is
		/// created inside that session, so objects meant to be saved together should share one
		/// session.
		/// </summary>
		public static RaCase Open(bool f = true, Session s = null)
		{
			if (s == null) return (RaCase)EntityFactory.Create("IXRARIX.RA_SLUCH", f);

			return (RaCase)EntityLoader.Create(s, "IXRARIX.RA_SLUCH", f);
		}

		/// <summary>
		/// The key is passed through unchanged; its type must match what the storage expects for
		/// RaSluchID.
		/// </summary>
		public static RaCase OpenByKey(Object f, Session s = null)
		{
			if (s == null) return (RaCase)EntityCreator.Open("IXRARIX.RA_SLUCH", f);

			return (RaCase)EntityFinder.Find(s, "IXRARIX.RA_SLUCH", f);
		}
	}
}
