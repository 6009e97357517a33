/*
 * Maps entity data named "IES.MES" onto a persistent record type. Each property reads one named
 * field through FieldAccessor on the object EntityAccess.phc returns for this instance, then casts
 * the result to a typed value. The scalar fields (an id, texts, codes, dates, a money value) are
 * read-only here. The Lpu and Kpg references pass through ValueConverter.ovy on read and
 * ValueWriter on write. The static Open and FromObject helpers each pick a session-free path or a
 * session-bound one, and the CreateFromParts and CloneInstance overrides make new instances come
 * back as MesRecord.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using System.Web;
using Data2;
using Common.Data;
using b1c603af8c644ee58514013cfeecb0ef;
using Runtime2;
using EntityModels;
using Domain;
using FieldNames;
using Types;
using __ne48c0643124cfecc19c98cff;
using b48ed280d5714673a5a2285833469aac;
using __nc5b769568b2452f55dc268ed;
using __nef40760483bc017dbaefce9e;
using Medical.OrgRegistry;
using Kpg;

namespace IesMes
{
	/// <summary>
	/// Serializable goes with the protected SerializationInfo constructor below, which passes all
	/// the state to the base.
	/// </summary>
	[Serializable()]
	public class MesRecord : PersistentObjectBase
	{
		/// <summary>
		/// The data name "IES.MES" given to the base here is the same string Open and FromObject
		/// pass, so keep all three identical.
		/// </summary>
		public MesRecord()
		: base("IES.MES")
		{
		}

		/// <summary>
		/// Lets a derived type supply another data name. CloneInstance also reaches this
		/// constructor, because it is the only one-argument overload.
		/// </summary>
		protected MesRecord(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// CreateFromParts uses this to build an instance tied to a definition, a session and a
		/// primary-key value.
		/// </summary>
		protected MesRecord(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected MesRecord(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Building through the protected three-part constructor makes the base receive a MesRecord
		/// rather than a plain EntityInstance.
		/// </summary>
		protected override EntityInstance CreateFromParts(ObjectDefinition f, Session s, object ap)
		{
			return new MesRecord(f, s, ap);
		}

		protected override EntityInstance CloneInstance()
		{
			// EntityHelper.osj(this) must yield a string, since the data-name constructor is the
			// only one-argument overload that can take it. The clone is built through that
			// constructor.
			return new MesRecord(EntityHelper.osj(this));
		}

		public IdValue MesId
		{
			get
			{
				// Every getter below has this shape: the field is looked up by its stored name and
				// the value is cast. The string must match the stored spelling, such as "MesID"
				// for MesId, and the cast assumes the stored value has that type.
				return (IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MesID"));
			}
		}

		public TextValue Code
		{
			get
			{
				return (TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Code"));
			}
		}

		public TextValue Name
		{
			get
			{
				return (TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Name"));
			}
		}

		public TextValue Description
		{
			get
			{
				// The stored field is spelled "Descr", not "Description", so a rename must change
				// this string and the Metadata entry together.
				return (TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Descr"));
			}
		}

		public TextValue Mkb
		{
			get
			{
				return (TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MKB"));
			}
		}

		/// <summary>
		/// Period1 to Period5 are five separate code fields read the same way, and none of them can
		/// be written through this type.
		/// </summary>
		public CodeValue Period1
		{
			get
			{
				return (CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Period1"));
			}
		}

		public CodeValue Period2
		{
			get
			{
				return (CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Period2"));
			}
		}

		public CodeValue Period3
		{
			get
			{
				return (CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Period3"));
			}
		}

		public CodeValue Period4
		{
			get
			{
				return (CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Period4"));
			}
		}

		public CodeValue Period5
		{
			get
			{
				return (CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Period5"));
			}
		}

		public DateValue DateBegin
		{
			get
			{
				return (DateValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DateBegin"));
			}
		}

		public DateValue DateEnd
		{
			get
			{
				return (DateValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DateEnd"));
			}
		}

		public MoneyValue Coefficient
		{
			get
			{
				return (MoneyValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Coefficient"));
			}
		}

		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue IsDs
		{
			get
			{
				// Uses the CodeValue type from the d750f4b30bed4173934c2a4d543d0eb1 namespace, not
				// the one Period1 to Period5 use, and reads the field spelled "IsDS".
				return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IsDS"));
			}
		}

		public MedicalOrgForm Lpu
		{
			get
			{
				// Unlike the scalar getters, reference getters pass the field value through
				// ValueConverter.ovy before the cast, here to MedicalOrgForm.
				return (MedicalOrgForm)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Lpu")));
			}
			set
			{
				// The setter hands the field object and the new value to ValueWriter. Lpu and Kpg
				// are the only writable properties of this type.
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Lpu"), value);
			}
		}

		public KpgRecord Kpg
		{
			get
			{
				return (KpgRecord)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Kpg")));
			}
			set
			{
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Kpg"), value);
			}
		}

		public EntityCollection MesMkbs
		{
			get
			{
				// MesMkbs, MesNomenclatures and MesGroupings cast the field value straight to
				// EntityCollection, with no converter step and no setter.
				return (EntityCollection)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MesMkbs"));
			}
		}

		public EntityCollection MesNomenclatures
		{
			get
			{
				return (EntityCollection)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MesNomenclatures"));
			}
		}

		public EntityCollection MesGroupings
		{
			get
			{
				return (EntityCollection)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MesGroupings"));
			}
		}

		public static MesRecord Open(bool f = true, Session s = null)
		{
			// With no session, the data name and flag f go to EntityFactory. With a session,
			// EntityLoader gets the session too. Either result is cast to MesRecord.
			if (s == null)
				return (MesRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MES", f));

			return (MesRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.MES", f));
		}

		public static MesRecord FromObject(object f, Session s = null)
		{
			// This makes the same split as Open: EntityCreator gets the data name and object f
			// when there is no session, and EntityFinder also gets the session when there is one.
			if (s == null)
				return (MesRecord)(EntityCreator.osz("IES.MES", f));

			return (MesRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.MES", f));
		}

#region Metadata

		/// <summary>
		/// There is one FieldName per field string used by the getters, spelled as stored (for
		/// example "MesID", "Descr", "IsDS"). Keep these in step with the getter strings.
		/// </summary>
		private static FieldName MesIDSpecification = new FieldName("MesID");
		private static FieldName CodeSpecification = new FieldName("Code");
		private static FieldName NameSpecification = new FieldName("Name");
		private static FieldName DescrSpecification = new FieldName("Descr");
		private static FieldName MKBSpecification = new FieldName("MKB");
		private static FieldName Period1Specification = new FieldName("Period1");
		private static FieldName Period2Specification = new FieldName("Period2");
		private static FieldName Period3Specification = new FieldName("Period3");
		private static FieldName Period4Specification = new FieldName("Period4");
		private static FieldName Period5Specification = new FieldName("Period5");
		private static FieldName DateBeginSpecification = new FieldName("DateBegin");
		private static FieldName DateEndSpecification = new FieldName("DateEnd");
		private static FieldName CoefficientSpecification = new FieldName("Coefficient");
		private static FieldName IsDSSpecification = new FieldName("IsDS");
		private static FieldName LpuSpecification = new FieldName("Lpu");
		private static FieldName KpgSpecification = new FieldName("Kpg");
		private static FieldName MesMkbsSpecification = new FieldName("MesMkbs");
		private static FieldName MesNomenclaturesSpecification = new FieldName("MesNomenclatures");
		private static FieldName MesGroupingsSpecification = new FieldName("MesGroupings");
#endregion
	}
}
