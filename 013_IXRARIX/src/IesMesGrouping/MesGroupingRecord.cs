/*
 * Maps entity data named "IES.MES_GROUPING" onto a persistent record built the same way as
 * MesRecord. Getters read named fields through FieldAccessor and cast them. The Mes property
 * points to a MesRecord, read through ValueConverter.ovy and written through ValueWriter. Open and
 * FromObject take a session-free path when no session is given and a session-bound one otherwise.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using System.Web;
using Data2;
using Common.Data;
using Runtime2;
using EntityModels;
using Domain;
using FieldNames;
using Types;
using __ne48c0643124cfecc19c98cff;
using d750f4b30bed4173934c2a4d543d0eb1;
using IesMes;

namespace IesMesGrouping
{
	[Serializable()]
	public class MesGroupingRecord : PersistentObjectBase
	{
		/// <summary>
		/// The base data name here must stay equal to the "IES.MES_GROUPING" string used in Open
		/// and FromObject.
		/// </summary>
		public MesGroupingRecord()
		: base("IES.MES_GROUPING")
		{
		}

		protected MesGroupingRecord(string DataName)
			: base(DataName)
		{
		}

		protected MesGroupingRecord(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected MesGroupingRecord(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		protected override EntityInstance CreateFromParts(ObjectDefinition f, Session s, object ap)
		{
			return new MesGroupingRecord(f, s, ap);
		}

		protected override EntityInstance CloneInstance()
		{
			// Goes through the string constructor, the only one-argument overload, with the value
			// EntityHelper.osj returns.
			return new MesGroupingRecord(EntityHelper.osj(this));
		}

		public IdValue GroupingId
		{
			get
			{
				// The property is named GroupingId but the stored field is "MesGroupingID". Only
				// this string ties the two together.
				return (IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MesGroupingID"));
			}
		}

		public TextValue MkbCode
		{
			get
			{
				return (TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MkbCode"));
			}
		}

		public TextValue Sur
		{
			get
			{
				return (TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Sur"));
			}
		}

		public TextValue MkbCode2
		{
			get
			{
				return (TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MkbCode2"));
			}
		}

		/// <summary>
		/// Age, Sex and Los are code fields that can only be read here, each through the same
		/// lookup-and-cast path.
		/// </summary>
		public CodeValue Age
		{
			get
			{
				return (CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Age"));
			}
		}

		public CodeValue Sex
		{
			get
			{
				return (CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Sex"));
			}
		}

		public CodeValue Los
		{
			get
			{
				return (CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Los"));
			}
		}

		public MesRecord Mes
		{
			get
			{
				// Mes is the only writable property. The getter converts the field value with
				// ValueConverter.ovy before casting to MesRecord.
				return (MesRecord)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mes")));
			}
			set
			{
				// The setter gives the field object for "Mes" and the new value to ValueWriter.
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mes"), value);
			}
		}

		public static MesGroupingRecord Open(bool f = true, Session s = null)
		{
			// With no session, EntityFactory receives the data name and flag. With a session,
			// EntityLoader also gets the session. The result is cast to MesGroupingRecord.
			if (s == null)
				return (MesGroupingRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MES_GROUPING", f));

			return (MesGroupingRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.MES_GROUPING", f));
		}

		public static MesGroupingRecord FromObject(object f, Session s = null)
		{
			// With no session, EntityCreator gets the data name and object f. With a session,
			// EntityFinder also gets the session.
			if (s == null)
				return (MesGroupingRecord)(EntityCreator.osz("IES.MES_GROUPING", f));

			return (MesGroupingRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.MES_GROUPING", f));
		}

#region Metadata

		/// <summary>
		/// These are the field names as stored. Each matches a getter string, so change both
		/// together.
		/// </summary>
		private static FieldName MesGroupingIDSpecification = new FieldName("MesGroupingID");
		private static FieldName MkbCodeSpecification = new FieldName("MkbCode");
		private static FieldName SurSpecification = new FieldName("Sur");
		private static FieldName MkbCode2Specification = new FieldName("MkbCode2");
		private static FieldName AgeSpecification = new FieldName("Age");
		private static FieldName SexSpecification = new FieldName("Sex");
		private static FieldName LosSpecification = new FieldName("Los");
		private static FieldName MesSpecification = new FieldName("Mes");
#endregion
	}
}
