/*
 * Typed wrapper over a stored file record with data name IXRARIX.PFR_FILE, adding to
 * Storage.StoredFile a settable PfrPack reference kept in the object's data. Instances come from
 * GetPfrFile or GetPfrFileByKey, with or without a session.
 */
using System;
using System.Data;
using Runtime2;

namespace Pfr.File
{
	[System.SerializableAttribute()]
	public partial class PfrFile : Storage.StoredFile
	{
		public PfrFile()
			: base("IXRARIX.PFR_FILE")
		{
		}

		protected PfrFile(string DataName)
			: base(DataName)
		{
		}

		protected PfrFile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected PfrFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		protected override EntityModels.EntityInstance CreateWithData(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new PfrFile(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateCopy()
		{
			// Builds the copy under this instance's own data name, which may differ from
			// IXRARIX.PFR_FILE when the protected string constructor was used.
			return new PfrFile(EntityHelper.GetDataName(this));
		}


		public App.Packs.PfrPack PfrPack
		{
			get 
			{
				return (App.Packs.PfrPack)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetData(this), "PfrPack"));
			}
			set 
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "PfrPack"), value);
			}
		}


		public static PfrFile GetPfrFile(bool f = true, Domain.Session s = null)
		{
			return (PfrFile)(null == (object)s ? (object)EntityFactory.Create("IXRARIX.PFR_FILE", f) : EntityLoader.Create(s, "IXRARIX.PFR_FILE", f));
		}

		public static PfrFile GetPfrFileByKey(object f, Domain.Session s = null)
		{
			return (PfrFile)(null == (object)s ? (object)EntityCreator.FromKey("IXRARIX.PFR_FILE", f) : EntityFinder.FromKey(s, "IXRARIX.PFR_FILE", f));
		}

		static PfrFile()
		{
			// PfrPackColumn must name the same field string that the PfrPack property reads and
			// writes.
			PfrPackColumn = new FieldNames.FieldName("PfrPack");
		}
	}
}
