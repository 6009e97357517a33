/*
 * Maps the entity type IES.PERS_FIELDS onto a PersistentObjectBase subclass, with one typed
 * property per stored column. Each getter looks its column up on the entity's field set by a name
 * string and casts the result. Every column except the ID and the Entities collection comes back
 * as TextValue, including the ones named like dates. Instances come from the public constructor,
 * from the CreateEntity and CloneEntity overrides, or from the static GetInstance and
 * GetInstanceFrom helpers. Those helpers take a session-less path or a session-bound path
 * depending on whether a Session is passed. The type name string appears in the default
 * constructor and in both helpers, and it must stay identical in all three places.
 */
using System;
using __n515363ab2484adad2abe5726;
using __ne48c0643124cfecc19c98cff;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;

namespace PersFieldsModel
{
	[Serializable]
	public class PersFields : PersistentObjectBase
	{
		/// <summary>
		/// Column-name keys for the fields below. The property getters pass their own string
		/// literals rather than these keys, so renaming a column means editing both the key and the
		/// matching getter.
		/// </summary>
		public static readonly FieldName persFieldsIdKey = new FieldName("PersFieldsID");

		public static readonly FieldName famKey = new FieldName("FAM");

		public static readonly FieldName imKey = new FieldName("IM");

		public static readonly FieldName otKey = new FieldName("OT");

		public static readonly FieldName drKey = new FieldName("DR");

		public static readonly FieldName wKey = new FieldName("W");

		public static readonly FieldName spolisKey = new FieldName("SPOLIS");

		public static readonly FieldName npolisKey = new FieldName("NPOLIS");

		public static readonly FieldName vpolisKey = new FieldName("VPOLIS");

		public static readonly FieldName dateBeginKey = new FieldName("DateBegin");

		public static readonly FieldName dateEndKey = new FieldName("DateEnd");

		public static readonly FieldName smoKey = new FieldName("SMO");

		public static readonly FieldName docSerKey = new FieldName("DOCSER");

		public static readonly FieldName docNumKey = new FieldName("DOCNUM");

		public static readonly FieldName snilsKey = new FieldName("SNILS");

		public static readonly FieldName enpKey = new FieldName("ENP");

		public static readonly FieldName famPKey = new FieldName("FAM_P");

		public static readonly FieldName imPKey = new FieldName("IM_P");

		public static readonly FieldName otPKey = new FieldName("OT_P");

		public static readonly FieldName drPKey = new FieldName("DR_P");

		public static readonly FieldName wPKey = new FieldName("W_P");

		public static readonly FieldName identificatorKey = new FieldName("Identificator");

		public static readonly FieldName novorKey = new FieldName("NOVOR");

		public static readonly FieldName policyKey = new FieldName("Policy");

		public static readonly FieldName entitiesKey = new FieldName("Entities");

		// Methods
		public PersFields()
			: base("IES.PERS_FIELDS")
		{
		}

		/// <summary>
		/// Lets a subclass bind to a different type name. CloneEntity also reaches this overload,
		/// because it is the only single-argument constructor.
		/// </summary>
		protected PersFields(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// CreateEntity uses this overload to build an instance from a definition, a session and a
		/// primary-key value.
		/// </summary>
		protected PersFields(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor that forwards the serialized state unchanged to the base
		/// class's matching constructor.
		/// </summary>
		protected PersFields(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Overrides the base factory hook so that the instance produced is a PersFields and its
		/// typed properties are available.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, object ap)
		{
			return new PersFields(f, s, ap);
		}

		/// <summary>
		/// Clone hook: the single value derived from this instance binds to the string constructor,
		/// so the copy is built through that overload.
		/// </summary>
		protected override EntityInstance CloneEntity()
		{
			return new PersFields(EntityHelper.osj(this));
		}

		public IdValue PersFieldsId
		{
			get
			{
				// Exposed through a getter only. The explicit cast throws InvalidCastException if
				// the stored value is a non-null object of some other type.
				return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PersFieldsID");
			}
		}

		public TextValue Fam
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FAM");
			}
		}

		public TextValue Im
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IM");
			}
		}

		public TextValue Ot
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "OT");
			}
		}

		/// <summary>
		/// Like DateBegin and DateEnd, this column is read as TextValue, so any date parsing is
		/// left to the callers.
		/// </summary>
		public TextValue Dr
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DR");
			}
		}

		public TextValue W
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "W");
			}
		}

		public TextValue SPolis
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SPOLIS");
			}
		}

		public TextValue NPolis
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NPOLIS");
			}
		}

		public TextValue VPolis
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "VPOLIS");
			}
		}

		public TextValue DateBegin
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DateBegin");
			}
		}

		public TextValue DateEnd
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DateEnd");
			}
		}

		public TextValue Smo
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SMO");
			}
		}

		public TextValue DocSer
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DOCSER");
			}
		}

		public TextValue DocNum
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DOCNUM");
			}
		}

		public TextValue Snils
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SNILS");
			}
		}

		public TextValue Enp
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ENP");
			}
		}

		/// <summary>
		/// The _P columns form a second set of fields that parallels FAM, IM, OT, DR and W. Each
		/// one is read independently of its counterpart.
		/// </summary>
		public TextValue FamP
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FAM_P");
			}
		}

		public TextValue ImP
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IM_P");
			}
		}

		public TextValue OtP
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "OT_P");
			}
		}

		public TextValue DrP
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DR_P");
			}
		}

		public TextValue WP
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "W_P");
			}
		}

		public TextValue Identificator
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Identificator");
			}
		}

		public TextValue Novor
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NOVOR");
			}
		}

		public TextValue Policy
		{
			get
			{
				return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Policy");
			}
		}

		/// <summary>
		/// Unlike the scalar columns, this reference field is read through ValueConverter before
		/// the cast and written back through ValueWriter into the same field object. It is the only
		/// property in the class with a setter.
		/// </summary>
		public EntityCollection Entities
		{
			get
			{
				return (EntityCollection)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Entities"));
			}
			set
			{
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Entities"), value);
			}
		}
		// Methods
		public static PersFields GetInstance(bool f = true, Session s = null)
		{
			// Without a session, the instance comes from EntityFactory by type name; with one, it
			// comes from EntityLoader bound to that session. The flag f is forwarded unchanged on
			// both paths.
			if (s == null)
			{
				return (PersFields)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.PERS_FIELDS", f);
			}
			else
			{
				return (PersFields)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.PERS_FIELDS", f);
			}
		}

		/// <summary>
		/// Follows the same split as GetInstance: EntityCreator when no session is given,
		/// EntityFinder against the session otherwise. f is passed through as-is, so which forms it
		/// accepts depends on those calls.
		/// </summary>
		public static PersFields GetInstanceFrom(object f, Session s = null)
		{
			if (s == null)
			{
				return (PersFields)EntityCreator.osz("IES.PERS_FIELDS", f);
			}
			else
			{
				return (PersFields)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.PERS_FIELDS", f);
			}
		}
	}
}
