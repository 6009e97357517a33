/*
 * Typed access to "IXRARIX.REGION" records. Seven keys are shared between the static FieldName
 * members and the getters, which read each field through EntityAccess.GetFields and
 * FieldAccessor.GetField and cast it. Static Load and LoadByKey choose between a session-less and
 * a session-bound helper, and CreateFromRecord and CreateDefault keep framework-built instances
 * typed as Region. Country is the only field with a setter and comes back as a linked
 * Countries.Country object.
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

namespace Regions
{
	/// <summary>
	/// Region
	/// </summary>
	[Serializable]
	public class Region : PersistentObjectBase
	{
		/// <summary>
		/// Assigned in the static constructor with the same strings the getters use, so a rename
		/// must touch both.
		/// </summary>
		public static readonly FieldName RegionIdField;
		public static readonly FieldName NameField;
		public static readonly FieldName CodeField;
		public static readonly FieldName OkatoField;
		public static readonly FieldName RegionTypeField;
		public static readonly FieldName ActualStatusField;
		public static readonly FieldName CountryField;

		/// <summary>
		/// Binds a new record to "IXRARIX.REGION"; the loaders use the same name string.
		/// </summary>
		public Region() : base ("IXRARIX.REGION")
		{
		}
		
		/// <summary>
		/// CreateDefault calls this so that a blank copy keeps the current object's definition
		/// name.
		/// </summary>
		protected Region(string DataName) : base (DataName)
		{
		}
		
		protected Region(ObjectDefinition od, Session apartment, Object pkValue) : base (od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Deserialization constructor for the [Serializable] class; the base class restores all
		/// state.
		/// </summary>
		protected Region(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{ 
		}

		/// <summary>
		/// Framework hook that keeps records built from a definition, session and key typed as
		/// Region.
		/// </summary>
		protected override EntityInstance CreateFromRecord(ObjectDefinition f, Session s, object a)
		{
			return new Region(f, s, a);
		}
		protected override EntityInstance CreateDefault()
		{
			return new Region(EntityHelper.GetDataName(this));
		}
		public IdValue RegionId
		{
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RegionID");}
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
		/// RegionType is read as TextValue, unlike ActualStatus, which is cast to
		/// ReferenceValues.CodeValue.
		/// </summary>
		public TextValue RegionType
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RegionType");}
		}
		
		public ReferenceValues.CodeValue ActualStatus
		{
			get { return (ReferenceValues.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ActualStatus");}
		}
		
		public Countries.Country Country
		{
			// ValueConverter.ToObject turns the stored field into the linked Country before the
			// cast; the setter writes through ValueWriter under the same "Country" key.
			get{return (Countries.Country)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "Country"));}
			set{ValueWriter.Write(FieldAccessor.GetField(EntityAccess.GetFields(this), "Country"), value);}
		}

		/// <summary>
		/// A null session sends creation to EntityFactory; otherwise EntityLoader gets the session.
		/// readOnly defaults to true.
		/// </summary>
		public static Region Load(bool readOnly = true, Session session = null)
		{
			if (session == null)
			{
				return (Region)EntityFactory.Create("IXRARIX.REGION", readOnly);
			}
			else
			{
				return (Region)EntityLoader.Create(session, "IXRARIX.REGION", readOnly);
			}
		}

		/// <summary>
		/// Looks up by key with EntityCreator.Find when there is no session and with
		/// EntityFinder.Find when there is one; the cast leaves a null result as null.
		/// </summary>
		public static Region LoadByKey(
			object pkValue, 
			Session session = null)
		{
			if (session == null)
			{
				return (Region)EntityCreator.Find("IXRARIX.REGION", pkValue);
			}
			else
			{
				return (Region)EntityFinder.Find(session, "IXRARIX.REGION", pkValue);
			}
		}

		/// <summary>
		/// Runs once, before the type is first used, and is the only place the seven static
		/// readonly names are assigned.
		/// </summary>
		static Region()
		{
			RegionIdField = new FieldName("RegionID");
			NameField = new FieldName("Name");
			CodeField = new FieldName("Code");
			OkatoField = new FieldName("Okato");
			RegionTypeField = new FieldName("RegionType");
			ActualStatusField = new FieldName("ActualStatus");
			CountryField = new FieldName("Country");
		}
	}
}
