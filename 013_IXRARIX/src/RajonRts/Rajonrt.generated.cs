/*
 * Typed wrapper whose three getters read fields by string key through FieldAccessor.GetField and
 * cast them. Static Load and LoadByKey pick a session-less or session-bound helper, and the
 * CreateFromRecord and CreateDefault overrides keep framework-built instances typed as RajonRt.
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

namespace RajonRts
{
	/// <summary>
	/// Record type bound to "IXRARIX.RAJONRT", holding only an id, name and code with no links to
	/// other records.
	/// </summary>
	[Serializable]
	public class RajonRt : PersistentObjectBase
	{
		/// <summary>
		/// The id key is spelled "RajonrtID", which differs in case from the property name; the
		/// getter and the static constructor must use the same spelling.
		/// </summary>
		public static readonly FieldName RajonRtIdField;
		public static readonly FieldName NameField;
		public static readonly FieldName CodeField;

		public RajonRt() : base ("IXRARIX.RAJONRT")
		{
		}
		
		/// <summary>
		/// Used by CreateDefault to reuse the current object's definition name.
		/// </summary>
		protected RajonRt(string DataName) : base (DataName)
		{
		}
		
		protected RajonRt(ObjectDefinition od, Session apartment, Object pkValue) : base (od, apartment, pkValue)
		{
		}
		protected RajonRt(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{ 
		}

		protected override EntityInstance CreateFromRecord(ObjectDefinition f, Session s, object a)
		{
			return new RajonRt(f, s, a);
		}
		protected override EntityInstance CreateDefault()
		{
			return new RajonRt(EntityHelper.GetDataName(this));
		}
		public IdValue RajonRtId
		{
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RajonrtID");}
		}
		
		public TextValue Name
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name");}
		}
		
		/// <summary>
		/// Code is read as TextValue, not as a CodeValue, so it is cast to that type only.
		/// </summary>
		public TextValue Code
		{
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");}
		}
		

		/// <summary>
		/// A null session uses EntityFactory; otherwise EntityLoader gets the session. readOnly
		/// defaults to true.
		/// </summary>
		public static RajonRt Load(bool readOnly = true, Session session = null)
		{
			if (session == null)
			{
				return (RajonRt)EntityFactory.Create("IXRARIX.RAJONRT", readOnly);
			}
			else
			{
				return (RajonRt)EntityLoader.Create(session, "IXRARIX.RAJONRT", readOnly);
			}
		}

		/// <summary>
		/// Lookup by key goes to EntityCreator.Find without a session or EntityFinder.Find with
		/// one.
		/// </summary>
		public static RajonRt LoadByKey(
			object pkValue, 
			Session session = null)
		{
			if (session == null)
			{
				return (RajonRt)EntityCreator.Find("IXRARIX.RAJONRT", pkValue);
			}
			else
			{
				return (RajonRt)EntityFinder.Find(session, "IXRARIX.RAJONRT", pkValue);
			}
		}

		/// <summary>
		/// Runs once before the type is first used; this is the only place the static readonly
		/// names are assigned.
		/// </summary>
		static RajonRt()
		{
			RajonRtIdField = new FieldName("RajonrtID");
			NameField = new FieldName("Name");
			CodeField = new FieldName("Code");
		}
	}
}
