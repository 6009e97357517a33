/*
 * Typed wrapper over a stored file record with data name IXRARIX.PFR_ADDITIONAL_FILE; beyond what
 * Storage.StoredFile provides, it adds one settable PfrPack reference, read and written by field
 * name. The static methods create or find instances with or without a session.
 */
using System;
using System.Data;
using Runtime2;

namespace Pfr.Additional
{
	[System.SerializableAttribute()]
	public partial class PfrAdditionalFile : Storage.StoredFile
	{
		/// <summary>
		/// Both static factory methods use the same data name, so renaming it means changing all
		/// three places together.
		/// </summary>
		public PfrAdditionalFile()
			: base("IXRARIX.PFR_ADDITIONAL_FILE")
		{
		}

		protected PfrAdditionalFile(string DataName)
			: base(DataName)
		{
		}

		protected PfrAdditionalFile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected PfrAdditionalFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		protected override EntityModels.EntityInstance CreateWithData(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new PfrAdditionalFile(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new PfrAdditionalFile(EntityHelper.GetDataName(this));
		}


		public App.Packs.PfrPack PfrPack
		{
			get 
			{
				// ValueConverter turns the stored field into an entity, which is then cast to
				// PfrPack; a field holding another kind of entity fails that cast.
				return (App.Packs.PfrPack)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetData(this), "PfrPack"));
			}
			set 
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "PfrPack"), value);
			}
		}


		public static PfrAdditionalFile GetPfrAdditionalFile(bool f = true, Domain.Session s = null)
		{
			return (PfrAdditionalFile)(null == (object)s ? (object)EntityFactory.Create("IXRARIX.PFR_ADDITIONAL_FILE", f) : EntityLoader.Create(s, "IXRARIX.PFR_ADDITIONAL_FILE", f));
		}

		public static PfrAdditionalFile GetPfrAdditionalFileByKey(object f, Domain.Session s = null)
		{
			return (PfrAdditionalFile)(null == (object)s ? (object)EntityCreator.FromKey("IXRARIX.PFR_ADDITIONAL_FILE", f) : EntityFinder.FromKey(s, "IXRARIX.PFR_ADDITIONAL_FILE", f));
		}

		static PfrAdditionalFile()
		{
			PfrPackColumn = new FieldNames.FieldName("PfrPack");
		}
	}
}
