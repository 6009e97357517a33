/*
 * Typed access to "IXRARIX.RAJON" records. Six keys are shared between the static FieldName
 * members and the getters, which read through FieldAccessor.GetField and cast. The static loaders
 * select a helper by whether a session is supplied, and the overrides keep framework-built
 * instances as Rajon. Region is the only writable field and is returned as a linked Regions.Region
 * object.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using TextValues;
using Types;

namespace Rajons
{
	/// <summary>
	/// Record type bound to "IXRARIX.RAJON" and linked to a Region; constructors, loaders and field
	/// names all depend on that string.
	/// </summary>
	[Serializable]
	public class Rajon : PersistentObjectBase
	{
		/// <summary>
		/// Assigned in the static constructor with the same strings the getters pass to
		/// FieldAccessor.GetField.
		/// </summary>
		public static readonly FieldName RajonIdField;
		public static readonly FieldName NameField;
		public static readonly FieldName CodeField;
		public static readonly FieldName OkatoField;
		public static readonly FieldName ActualStatusField;
		public static readonly FieldName RegionField;

		public Rajon() : base ("IXRARIX.RAJON")
		{
		}
		
		/// <summary>
		/// Lets CreateDefault build a blank Rajon under the current object's definition name.
		/// </summary>
		protected Rajon(string DataName) : base (DataName)
		{
		}
		
		protected Rajon(ObjectDefinition od, Session apartment, Object pkValue) : base (od, apartment, pkValue)
		{
		}
		protected Rajon(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{ 
		}

		/// <summary>
		/// Framework hook that returns a Rajon built from a definition, session and primary-key
		/// value.
		/// </summary>
		protected override EntityInstance CreateFromRecord(ObjectDefinition f, Session s, object a)
		{
			return new Rajon(f, s, a);
		}
		protected override EntityInstance CreateDefault()
		{
			return new Rajon(EntityHelper.GetDataName(this));
		}
		public IdValue RajonId
		{
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RajonID");}
		}
		
		public TextValue Name
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name");}
		}
		
		public TextValue Code
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");}
		}
		
		public TextValue Okato
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Okato");}
		}
		
		/// <summary>
		/// ActualStatus is a ReferenceValues.CodeValue, while Name, Code and Okato are read as
		/// TextValue; each cast must match the stored field type.
		/// </summary>
		public ReferenceValues.CodeValue ActualStatus
		{
			get { return (ReferenceValues.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ActualStatus");}
		}
		
		public Regions.Region Region
		{
			// ValueConverter.ToObject turns the stored field into the linked Region before the
			// cast; the setter writes the object back under the same "Region" key.
			get{return (Regions.Region)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "Region"));}
			set{ValueWriter.Write(FieldAccessor.GetField(EntityAccess.GetFields(this), "Region"), value);}
		}

		/// <summary>
		/// A null session uses EntityFactory; otherwise EntityLoader receives the session. readOnly
		/// defaults to true and is passed unchanged.
		/// </summary>
		public static Rajon Load(bool readOnly = true, Session session = null)
		{
			if (session == null)
			{
				return (Rajon)EntityFactory.Create("IXRARIX.RAJON", readOnly);
			}
			else
			{
				return (Rajon)EntityLoader.Create(session, "IXRARIX.RAJON", readOnly);
			}
		}

		/// <summary>
		/// Finds by key through EntityCreator.Find or, with a session, EntityFinder.Find; the cast
		/// leaves a null result as null.
		/// </summary>
		public static Rajon LoadByKey(
			object pkValue, 
			Session session = null)
		{
			if (session == null)
			{
				return (Rajon)EntityCreator.Find("IXRARIX.RAJON", pkValue);
			}
			else
			{
				return (Rajon)EntityFinder.Find(session, "IXRARIX.RAJON", pkValue);
			}
		}

		/// <summary>
		/// Runs once, before the type is first used, and is the only place the six static readonly
		/// names are assigned.
		/// </summary>
		static Rajon()
		{
			RajonIdField = new FieldName("RajonID");
			NameField = new FieldName("Name");
			CodeField = new FieldName("Code");
			OkatoField = new FieldName("Okato");
			ActualStatusField = new FieldName("ActualStatus");
			RegionField = new FieldName("Region");
		}
	}
}
