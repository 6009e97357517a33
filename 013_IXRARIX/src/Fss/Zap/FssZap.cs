/*
 * Maps one persistent record with data name IXRARIX.FSS_ZAP onto typed properties, following the
 * same by-name field lookup as the FSS_SLUCH entity. The id, text and date fields are read-only,
 * FssFile is a settable reference, and FssSluchs exposes a collection of related entities.
 * GetFssZap and GetFssZapByKey create or find instances with or without a session, and the base
 * class builds concrete objects through CreateWithData and CreateCopy.
 */
using System;
using System.Data;
using Runtime2;

namespace Fss.Zap
{
	[System.SerializableAttribute()]
	public partial class FssZap : Common.Data.PersistentObjectBase
	{
		public FssZap()
			: base("IXRARIX.FSS_ZAP")
		{
		}

		protected FssZap(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Called from CreateWithData when the base class materialises a record for a definition,
		/// session and primary key value.
		/// </summary>
		protected FssZap(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Required because the class is marked serializable; all of the work is passed to the base
		/// constructor.
		/// </summary>
		protected FssZap(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		protected override EntityModels.EntityInstance CreateWithData(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new FssZap(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new FssZap(EntityHelper.GetDataName(this));
		}


		public Types.IdValue FssZapID
		{
			get 
			{
				// Has no setter; the cast fails at run time if the field stored under this name
				// has another type.
				return (Types.IdValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "FssZapID");
			}
		}

		public TextTypes.TextValue FAM
		{
			get 
			{
				return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "FAM");
			}
		}

		public TextTypes.TextValue IM
		{
			get 
			{
				return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "IM");
			}
		}

		public TextTypes.TextValue OT
		{
			get 
			{
				return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "OT");
			}
		}

		public DateTypes.DateValue DR
		{
			get 
			{
				return (DateTypes.DateValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "DR");
			}
		}

		public TextTypes.TextValue SUDL
		{
			get 
			{
				return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "SUDL");
			}
		}

		public TextTypes.TextValue NUDL
		{
			get 
			{
				return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "NUDL");
			}
		}

		public TextTypes.TextValue DUDL
		{
			get 
			{
				return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "DUDL");
			}
		}

		public TextTypes.TextValue VUDL
		{
			get 
			{
				return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "VUDL");
			}
		}

		public DateTypes.DateValue DS
		{
			get 
			{
				return (DateTypes.DateValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "DS");
			}
		}

		public TextTypes.TextValue STRAH
		{
			get 
			{
				return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "STRAH");
			}
		}

		public TextTypes.TextValue DIAG
		{
			get 
			{
				return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "DIAG");
			}
		}

		public global::FssFiles.FssFile FssFile
		{
			get 
			{
				// Read and write both look up the field by the string FssFile, which must stay
				// equal to the name given to FssFileColumn.
				return (global::FssFiles.FssFile)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetData(this), "FssFile"));
			}
			set 
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "FssFile"), value);
			}
		}

		public CollectionTypes.EntityCollection FssSluchs
		{
			get 
			{
				// Only a getter exists, so the collection object itself cannot be swapped through
				// this property.
				return (CollectionTypes.EntityCollection)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "FssSluchs");
			}
		}


		public static FssZap GetFssZap(bool f = true, Domain.Session s = null)
		{
			// A null session selects EntityFactory; any other session routes creation through
			// EntityLoader with that session, and f is forwarded in both cases.
			return (FssZap)(null == (object)s ? (object)EntityFactory.Create("IXRARIX.FSS_ZAP", f) : EntityLoader.Create(s, "IXRARIX.FSS_ZAP", f));
		}

		public static FssZap GetFssZapByKey(object f, Domain.Session s = null)
		{
			// Key lookups split the same way, between EntityCreator and EntityFinder.
			return (FssZap)(null == (object)s ? (object)EntityCreator.FromKey("IXRARIX.FSS_ZAP", f) : EntityFinder.FromKey(s, "IXRARIX.FSS_ZAP", f));
		}

		static FssZap()
		{
			// Runs once before the type is first used; these strings must match those in the
			// getters.
			FssZapIdColumn = new FieldNames.FieldName("FssZapID");
			FamColumn = new FieldNames.FieldName("FAM");
			ImColumn = new FieldNames.FieldName("IM");
			OtColumn = new FieldNames.FieldName("OT");
			DrColumn = new FieldNames.FieldName("DR");
			SudlColumn = new FieldNames.FieldName("SUDL");
			NudlColumn = new FieldNames.FieldName("NUDL");
			DudlColumn = new FieldNames.FieldName("DUDL");
			VudlColumn = new FieldNames.FieldName("VUDL");
			DsColumn = new FieldNames.FieldName("DS");
			StrahColumn = new FieldNames.FieldName("STRAH");
			DiagColumn = new FieldNames.FieldName("DIAG");
			FssFileColumn = new FieldNames.FieldName("FssFile");
			FssSluchsColumn = new FieldNames.FieldName("FssSluchs");
		}
	}
}
