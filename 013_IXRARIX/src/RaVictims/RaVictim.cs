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
using EntityCollections;
using Runtime2;
using RegressionActions;
using Insured;

namespace RaVictims
{
	/// <summary>
	/// Persistent entity bound to "IXRARIX.RA_VICTIM"; holds the injured person's data and is the
	/// parent side of the RaCase link through the RaSluchs collection.
	/// </summary>
	[Serializable]
	public class RaVictim : PersistentObjectBase
	{
		/// <summary>
		/// Поле RaVictimID
		/// </summary>
		public static readonly FieldName RaVictimIDAttribute = new FieldName("RaVictimID");
		/// <summary>
		/// Поле FAM_POST
		/// </summary>
		public static readonly FieldName FAM_POSTAttribute = new FieldName("FAM_POST");
		/// <summary>
		/// Поле NAME_POST
		/// </summary>
		public static readonly FieldName NAME_POSTAttribute = new FieldName("NAME_POST");
		/// <summary>
		/// Поле OT_POST
		/// </summary>
		public static readonly FieldName OT_POSTAttribute = new FieldName("OT_POST");
		/// <summary>
		/// Поле DATE_ROZH_POST
		/// </summary>
		public static readonly FieldName DATE_ROZH_POSTAttribute = new FieldName("DATE_ROZH_POST");
		/// <summary>
		/// Поле SPOLIS
		/// </summary>
		public static readonly FieldName SPOLISAttribute = new FieldName("SPOLIS");
		/// <summary>
		/// Поле NPOLIS
		/// </summary>
		public static readonly FieldName NPOLISAttribute = new FieldName("NPOLIS");
		/// <summary>
		/// Поле ENP
		/// </summary>
		public static readonly FieldName ENPAttribute = new FieldName("ENP");
		/// <summary>
		/// Поле Comment
		/// </summary>
		public static readonly FieldName CommentAttribute = new FieldName("Comment");
		/// <summary>
		/// Поле RegressionAction
		/// </summary>
		public static readonly FieldName RegressionActionAttribute = new FieldName("RegressionAction");
		/// <summary>
		/// Поле Insured
		/// </summary>
		public static readonly FieldName InsuredAttribute = new FieldName("Insured");
		/// <summary>
		/// Поле RaSluchs
		/// </summary>
		public static readonly FieldName RaSluchsAttribute = new FieldName("RaSluchs");

		/// <summary>
		/// Создает новый экземпляр класса RaVictim
		/// </summary>
		public RaVictim() : base("IXRARIX.RA_VICTIM") {}
		protected RaVictim(string DataName) : base(DataName) { }
		protected RaVictim(ObjectDefinition od, Session apartment, Object pkValue) : base(od, apartment, pkValue) {}

		/// <summary>
		/// Needed for Serializable; without it RaVictim objects cannot be deserialized.
		/// </summary>
		protected RaVictim(SerializationInfo info, StreamingContext context): base(info, context) {}

		/// <summary>
		/// Called by the base class when loading; returning another type would break the casts in
		/// Open, OpenByKey and RaCase.RaVictim.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, Object ap)
		{
			return new RaVictim(f, s, ap);
		}

		/// <summary>
		/// Uses this instance's own data name, so copies stay bound to the same storage definition.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new RaVictim(EntityHelper.GetDataName(this));
		}

		/// <summary>Поле RaVictimID</summary>
		public IdValue RaVictimId
		{
			// Identifier is read-only here; the persistence layer assigns it.
			get { return (IdValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "RaVictimID"); }
		}

		/// <summary>Поле FAM_POST</summary>
		public TextValue FamPost
		{
			get { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "FAM_POST"); }
		}

		/// <summary>Поле NAME_POST</summary>
		public TextValue NamePost
		{
			get { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "NAME_POST"); }
		}

		/// <summary>Поле OT_POST</summary>
		public TextValue OtPost
		{
			get { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "OT_POST"); }
		}

		/// <summary>Поле DATE_ROZH_POST</summary>
		public DateValue DateRozhPost
		{
			get { return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DATE_ROZH_POST"); }
		}

		/// <summary>Поле SPOLIS</summary>
		public TextValue Spolis
		{
			get { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SPOLIS"); }
		}

		/// <summary>Поле NPOLIS</summary>
		public TextValue Npolis
		{
			get { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "NPOLIS"); }
		}

		/// <summary>Поле ENP</summary>
		public TextValue Enp
		{
			get { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "ENP"); }
		}

		/// <summary>Поле Comment</summary>
		public TextValue Comment
		{
			get { return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Comment"); }
		}

		/// <summary>Поле RegressionAction</summary>
		public RegressionAction RegressionAction
		{
			// Reference properties convert the stored field to an entity on read and write through
			// ValueWriter; the string must stay equal to RegressionActionAttribute's name.
			get { return (RegressionAction) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "RegressionAction")); }

			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "RegressionAction"), value); }
		}

		/// <summary>Поле Insured</summary>
		public InsuredPerson Insured
		{
			get { return (InsuredPerson) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Insured")); }

			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Insured"), value); }
		}

		/// <summary>Возвращает множество объектов типа RaCase связанных с текущим полем Множество RaVictim</summary>
		/// <returns>Множество объектов</returns>
		public EntityCollection RaSluchs
		{
			// Returns the live collection from the field set, so changes made to it act on this
			// victim's linked cases rather than on a copy; it has no setter, so the collection
			// itself cannot be replaced.
			get
			{
				return (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "RaSluchs");
			}
		}

		/// <summary>
		/// Without a session the entity is created standalone; pass a session when it must be saved
		/// together with related RaCase objects.
		/// </summary>
		public static RaVictim Open(bool f = true, Session s = null)
		{
			if (s == null) return (RaVictim)EntityFactory.Create("IXRARIX.RA_VICTIM", f);

			return (RaVictim)EntityLoader.Create(s, "IXRARIX.RA_VICTIM", f);
		}

		/// <summary>
		/// Without a session the lookup goes through EntityCreator.Open; with a session,
		/// EntityFinder.Find searches within that session.
		/// </summary>
		public static RaVictim OpenByKey(Object f, Session s = null)
		{
			if (s == null) return (RaVictim)EntityCreator.Open("IXRARIX.RA_VICTIM", f);

			return (RaVictim)EntityFinder.Find(s, "IXRARIX.RA_VICTIM", f);
		}
	}
}
