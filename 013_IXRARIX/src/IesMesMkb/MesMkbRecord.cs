/*
 * Maps entity data named "IES.MES_MKB" onto a persistent record holding an id and two writable
 * references: Mes to a MesRecord and Mkb to an Mkb value. Each reference is read through
 * ValueConverter.ovy and written through ValueWriter. Construction, cloning, Open and FromObject
 * follow the same pattern as MesRecord.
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
using IesMes;
using MedicalCodes2;

namespace IesMesMkb
{
	[Serializable()]
	public class MesMkbRecord : PersistentObjectBase
	{
		/// <summary>
		/// Keep "IES.MES_MKB" identical to the string used in Open and FromObject.
		/// </summary>
		public MesMkbRecord()
		: base("IES.MES_MKB")
		{
		}

		protected MesMkbRecord(string DataName)
			: base(DataName)
		{
		}

		protected MesMkbRecord(ObjectDefinition od, Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected MesMkbRecord(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		protected override EntityInstance CreateFromParts(ObjectDefinition f, Session s, object ap)
		{
			return new MesMkbRecord(f, s, ap);
		}

		protected override EntityInstance CloneInstance()
		{
			// As in the other records, the value from EntityHelper.osj goes to the string
			// constructor.
			return new MesMkbRecord(EntityHelper.osj(this));
		}

		public IdValue MesMkbId
		{
			get
			{
				return (IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MesMkbID"));
			}
		}

		public MesRecord Mes
		{
			get
			{
				return (MesRecord)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mes")));
			}
			set
			{
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mes"), value);
			}
		}

		public Mkb Mkb
		{
			get
			{
				// Unlike MesRecord.Mkb, which is a text field, this is a reference. It is
				// converted with ValueConverter.ovy and then cast to the Mkb type.
				return (Mkb)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mkb")));
			}
			set
			{
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mkb"), value);
			}
		}

		public static MesMkbRecord Open(bool f = true, Session s = null)
		{
			// With no session, EntityFactory gets the data name and flag. With a session,
			// EntityLoader also gets the session.
			if (s == null)
				return (MesMkbRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MES_MKB", f));

			return (MesMkbRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.MES_MKB", f));
		}

		public static MesMkbRecord FromObject(object f, Session s = null)
		{
			// With no session, the object f goes to EntityCreator with the data name. With a
			// session, EntityFinder also gets the session. The result is cast to MesMkbRecord.
			if (s == null)
				return (MesMkbRecord)(EntityCreator.osz("IES.MES_MKB", f));

			return (MesMkbRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.MES_MKB", f));
		}

#region Metadata

		/// <summary>
		/// The stored spellings "MesMkbID", "Mes" and "Mkb" must match the strings used by the
		/// getters.
		/// </summary>
		private static FieldName MesMkbIDSpecification = new FieldName("MesMkbID");
		private static FieldName MesSpecification = new FieldName("Mes");
		private static FieldName MkbSpecification = new FieldName("Mkb");
#endregion
	}
}
