/*
 * Maps records stored under the data name "IES.O006_OKTMO" onto a typed entity with getter-only
 * properties. Every getter fetches the field set, selects one field by its string name and casts
 * it to TextValue, MoneyValue, DateValue or IdValue. A mismatch between the name or type here and
 * the stored definition therefore shows up only when the property is read. The static factories
 * use a session-bound lookup when a Session is passed and a session-free one otherwise.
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

namespace Ies.Oktmo
{
	[Serializable]
	public partial class OktmoEntity : PersistentObjectBase
	{
		public OktmoEntity() : base("IES.O006_OKTMO") { }

		protected OktmoEntity(string DataName) : base(DataName) { }

		protected OktmoEntity(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

		protected OktmoEntity(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Override that makes the framework construct OktmoEntity for records it loads by
		/// definition, session and key.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new OktmoEntity(f, s, ap);
		}

		/// <summary>
		/// The new entity takes this instance's data name, which need not be the default one.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new OktmoEntity(EntityHelper.GetDataName(this));
		}

		public IdValue OktmoId
		{
			get
			{
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OktmoID");
			}
		}

		public TextValue Ter
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Ter");
			}
		}

		public TextValue Kod1
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Kod1");
			}
		}

		public TextValue Kod2
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Kod2");
			}
		}

		public TextValue Kod3
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Kod3");
			}
		}

		/// <summary>
		/// The property name Kc differs in case from the field name "KC". The lookup uses this
		/// string, not the property name.
		/// </summary>
		public MoneyValue Kc
		{
			get
			{
				return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "KC");
			}
		}

		public TextValue Razdel
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Razdel");
			}
		}

		public TextValue Name11
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name11");
			}
		}

		public TextValue Name12
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name12");
			}
		}

		public TextValue Centrum
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Centrum");
			}
		}

		public TextValue NomDescr
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NomDescr");
			}
		}

		/// <summary>
		/// NomAkt and Status are MoneyValue fields, while the descriptive fields around them are
		/// TextValue. Changing a field's stored type means changing the cast here too.
		/// </summary>
		public MoneyValue NomAkt
		{
			get
			{
				return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NomAkt");
			}
		}

		public MoneyValue Status
		{
			get
			{
				return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Status");
			}
		}

		public DateValue DateUtv
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateUtv");
			}
		}

		public DateValue DateVved
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateVved");
			}
		}

		/// <summary>
		/// When s is null, EntityFactory is used; otherwise EntityLoader creates the instance
		/// inside that session. In both cases f is passed through.
		/// </summary>
		public static OktmoEntity GetInstance(bool f = true, Session s = null)
		{
			if (s == null) return (OktmoEntity)EntityFactory.GetInstance("IES.O006_OKTMO", f);
			return (OktmoEntity)EntityLoader.GetInstance(s, "IES.O006_OKTMO", f);
		}

		public static OktmoEntity GetInstanceByKey(object f, Session s = null)
		{
			if (s == null) return (OktmoEntity)EntityCreator.GetInstanceByKey("IES.O006_OKTMO", f);
			return (OktmoEntity)EntityFinder.GetInstanceByKey(s, "IES.O006_OKTMO", f);
		}

		/// <summary>
		/// The names here mix case, such as "KC" next to "Ter". Each one repeats exactly the string
		/// its getter uses.
		/// </summary>
		static OktmoEntity()
		{
			OktmoIdField = new FieldName("OktmoID");
			TerField = new FieldName("Ter");
			Kod1Field = new FieldName("Kod1");
			Kod2Field = new FieldName("Kod2");
			Kod3Field = new FieldName("Kod3");
			KcField = new FieldName("KC");
			RazdelField = new FieldName("Razdel");
			Name11Field = new FieldName("Name11");
			Name12Field = new FieldName("Name12");
			CentrumField = new FieldName("Centrum");
			NomDescrField = new FieldName("NomDescr");
			NomAktField = new FieldName("NomAkt");
			StatusField = new FieldName("Status");
			DateUtvField = new FieldName("DateUtv");
			DateVvedField = new FieldName("DateVved");
		}
	}
}
