/*
 * Maps records stored under the data name "IES.O005_OKOPF" onto an entity with getter-only
 * properties. Each getter looks a field up by its string name and casts it to a value type. The
 * static factories use EntityFactory or EntityCreator when no session is given, and EntityLoader
 * or EntityFinder when one is.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;

namespace Ies.Okopf
{
	[Serializable]
	public partial class OkopfEntity : PersistentObjectBase
	{
		public OkopfEntity() : base("IES.O005_OKOPF") { }

		protected OkopfEntity(string DataName) : base(DataName) { }

		protected OkopfEntity(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

		protected OkopfEntity(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Makes the framework materialize loaded records as OkopfEntity.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new OkopfEntity(f, s, ap);
		}

		protected override EntityInstance CreateCopy()
		{
			return new OkopfEntity(EntityHelper.GetDataName(this));
		}

		public IdValue OkopfId
		{
			get
			{
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OkopfID");
			}
		}

		public TextValue Kod
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "KOD");
			}
		}

		public TextValue Name1
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NAME1");
			}
		}

		public TextValue Alg
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ALG");
			}
		}

		public TextValue NoMakt
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NOMAKT");
			}
		}

		/// <summary>
		/// Status is cast to MoneyValue, so a field holding another value type makes this getter
		/// throw InvalidCastException when it is read.
		/// </summary>
		public MoneyValue Status
		{
			get
			{
				return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "STATUS");
			}
		}

		public DateValue DataUpd
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATA_UPD");
			}
		}

		public static OkopfEntity GetInstance(bool f = true, Session s = null)
		{
			if (s == null) return (OkopfEntity)EntityFactory.GetInstance("IES.O005_OKOPF", f);
			return (OkopfEntity)EntityLoader.GetInstance(s, "IES.O005_OKOPF", f);
		}

		/// <summary>
		/// A null session routes the key lookup to EntityCreator; otherwise EntityFinder searches
		/// within that session.
		/// </summary>
		public static OkopfEntity GetInstanceByKey(object f, Session s = null)
		{
			if (s == null) return (OkopfEntity)EntityCreator.GetInstanceByKey("IES.O005_OKOPF", f);
			return (OkopfEntity)EntityFinder.GetInstanceByKey(s, "IES.O005_OKOPF", f);
		}

		/// <summary>
		/// The upper-case names here repeat the strings used by the getters; keep both lists in
		/// step when adding or renaming a field.
		/// </summary>
		static OkopfEntity()
		{
			OkopfIdField = new FieldName("OkopfID");
			KodField = new FieldName("KOD");
			Name1Field = new FieldName("NAME1");
			AlgField = new FieldName("ALG");
			NoMaktField = new FieldName("NOMAKT");
			StatusField = new FieldName("STATUS");
			DataUpdField = new FieldName("DATA_UPD");
		}
	}
}
