/*
 * Maps rows of the "WELTELIN.NORMDOC" table to a record type built on DataObjectBase. Typed
 * getters read each column by its string name from the record's field set and cast it. The static
 * constructor builds one property key per column from the same strings. The static finders either
 * load the table or find one row by primary key, using a partition-scoped loader when a partition
 * is given.
 */
using System;
using System.Runtime.Serialization;
using RaldaVia.Entities;
using Helpers;
namespace NormDocs
{
	[Serializable]
	public partial class NormDoc : EntityBase.DataObjectBase
	{
		/// <summary>
		/// Binds the record to the "WELTELIN.NORMDOC" table; Load and LoadByKey use the same name, so
		/// all three must change together.
		/// </summary>
		public NormDoc() : base("WELTELIN.NORMDOC")
		{
		}
		
		/// <summary>
		/// Lets CloneEntity build a copy under the source's data name instead of the fixed table
		/// name.
		/// </summary>
		protected NormDoc(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Called by CreateWithKey; passes the definition, partition and key to the base unchanged.
		/// </summary>
		protected NormDoc(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor with the standard signature; the base restores all state.
		/// </summary>
		protected NormDoc(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}

		protected override Records.DataRecord CreateWithKey(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue)
		{
			return new NormDoc(od, apartment, pkValue);
		}
		protected override Records.DataRecord CloneEntity()
		{
			return new NormDoc(EntityCopier.GetDataName(this));
		}

		#region Property
		[System.Runtime.CompilerServices.SpecialName]
		public Values.GuidValue NormDocId()
		{
			// Each getter looks the field up by name on every call, and the name should match the
			// key built in the static constructor. The cast throws if the stored field has another
			// type.
			return (Values.GuidValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "NormDocID");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Texts.TextValue DocName()
		{
			return (Texts.TextValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "DocName");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Dates.DateValue DocDate()
		{
			return (Dates.DateValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "DocDate");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Texts.TextValue DocNum()
		{
			return (Texts.TextValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "DocNum");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Statuses.SmallIntValue DocType()
		{
			return (Statuses.SmallIntValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "DocType");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Texts.TextValue DocImgId()
		{
			return (Texts.TextValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "DocIMGID");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Flags.FlagValue IsDelete()
		{
			return (Flags.FlagValue)FieldAccessor.GetField(AccessorHolder.GetFields(this), "IsDelete");
		}
		#endregion
		
		static NormDoc()
		{
			normDocIdKey = new Metadata.PropertyKey("NormDocID");
			docNameKey = new Metadata.PropertyKey("DocName");
			docDateKey = new Metadata.PropertyKey("DocDate");
			docNumKey = new Metadata.PropertyKey("DocNum");
			docTypeKey = new Metadata.PropertyKey("DocType");
			docImgIdKey = new Metadata.PropertyKey("DocIMGID");
			isDeleteKey = new Metadata.PropertyKey("IsDelete");
		}

		#region Finder
		public static NormDoc Load(bool isAttached = true, Sessions.Partition parent = null)
		{
			// A null partition uses the global loader, and any other value scopes the load to that
			// partition. LoadByKey splits the same way.
			if(parent==null)
				return (NormDoc)TableLoader.Load("WELTELIN.NORMDOC", isAttached);
			else
				return (NormDoc)ContextTableLoader.Load(parent, "WELTELIN.NORMDOC", isAttached);
		}
		public static NormDoc LoadByKey(object pkValue, Sessions.Partition apartment = null)
		{
			if(apartment == null)
				return (NormDoc)TableFactory.Find("WELTELIN.NORMDOC", pkValue);
			else
				return (NormDoc)ContextTableFactory.Find(apartment, "WELTELIN.NORMDOC", pkValue);
		}
		#endregion
	}
}
