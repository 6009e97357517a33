/*
 * Typed wrapper for "IXRARIX.POLITICAL_DISTRICT" records. Four field-name constants and four
 * getters share the same keys, and each getter reads through FieldAccessor.GetField and casts. The
 * static loaders pick a session-less or session-bound helper, and the overrides keep
 * framework-built instances typed as PoliticalDistrict. City is the only field with a setter and
 * is converted to a linked object when read.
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

namespace PoliticalDistricts
{
	/// <summary>
	/// Political district reference
	/// </summary>
	[Serializable]
	public class PoliticalDistrict : PersistentObjectBase
	{
		/// <summary>
		/// Set in the static constructor with the same strings the getters use.
		/// </summary>
		public static readonly FieldName PoliticalDistrictIdField;
		public static readonly FieldName NameField;
		public static readonly FieldName CodeField;
		public static readonly FieldName CityField;

		/// <summary>
		/// Binds a new record to "IXRARIX.POLITICAL_DISTRICT"; Load and LoadByKey use the same name
		/// and must stay in step with it.
		/// </summary>
		public PoliticalDistrict() : base ("IXRARIX.POLITICAL_DISTRICT")
		{
		}
		
		/// <summary>
		/// Lets CreateDefault copy this object's definition name instead of the fixed one.
		/// </summary>
		protected PoliticalDistrict(string DataName) : base (DataName)
		{
		}
		
		protected PoliticalDistrict(ObjectDefinition od, Session apartment, Object pkValue) : base (od, apartment, pkValue)
		{
		}
		protected PoliticalDistrict(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{ 
		}

		/// <summary>
		/// Framework hook that keeps records built from a definition, session and key typed as
		/// PoliticalDistrict.
		/// </summary>
		protected override EntityInstance CreateFromRecord(ObjectDefinition f, Session s, object a)
		{
			return new PoliticalDistrict(f, s, a);
		}
		protected override EntityInstance CreateDefault()
		{
			return new PoliticalDistrict(EntityHelper.GetDataName(this));
		}
		public IdValue PoliticalDistrictId
		{
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PoliticalDistrictID");}
		}
		
		public TextValue Name
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name");}
		}
		
		/// <summary>
		/// Code is cast to CodeValues.CodeValue, not TextValue, so a field stored as text here
		/// would fail the cast.
		/// </summary>
		public CodeValues.CodeValue Code
		{
			get { return (CodeValues.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");}
		}
		
		public Cities.City City
		{
			// ValueConverter.ToObject turns the stored field into the linked City before the cast;
			// the setter writes through ValueWriter under the same "City" key.
			get{return (Cities.City)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "City"));}
			set{ValueWriter.Write(FieldAccessor.GetField(EntityAccess.GetFields(this), "City"), value);}
		}

		/// <summary>
		/// A null session sends creation to EntityFactory; otherwise EntityLoader gets the session.
		/// readOnly defaults to true.
		/// </summary>
		public static PoliticalDistrict Load(bool readOnly = true, Session session = null)
		{
			if (session == null)
			{
				return (PoliticalDistrict)EntityFactory.Create("IXRARIX.POLITICAL_DISTRICT", readOnly);
			}
			else
			{
				return (PoliticalDistrict)EntityLoader.Create(session, "IXRARIX.POLITICAL_DISTRICT", readOnly);
			}
		}

		/// <summary>
		/// Looks up by key with EntityCreator.Find when there is no session and with
		/// EntityFinder.Find when there is one; a null result stays null.
		/// </summary>
		public static PoliticalDistrict LoadByKey(
			object pkValue, 
			Session session = null)
		{
			if (session == null)
			{
				return (PoliticalDistrict)EntityCreator.Find("IXRARIX.POLITICAL_DISTRICT", pkValue);
			}
			else
			{
				return (PoliticalDistrict)EntityFinder.Find(session, "IXRARIX.POLITICAL_DISTRICT", pkValue);
			}
		}

		static PoliticalDistrict()
		{
			PoliticalDistrictIdField = new FieldName("PoliticalDistrictID");
			NameField = new FieldName("Name");
			CodeField = new FieldName("Code");
			CityField = new FieldName("City");
		}
	}
}
