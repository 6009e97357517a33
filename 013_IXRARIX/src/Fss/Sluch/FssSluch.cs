/*
 * Maps one persistent record with data name IXRARIX.FSS_SLUCH onto typed properties, each reading
 * its field by name from the object's data through FieldAccessor. The id, date, text and code
 * fields and the FssPotentialSluchs collection are read-only here, while the FssZap, SchetSluch
 * and InsuredPolicy references can also be set. Instances come from GetFssSluch or
 * GetFssSluchByKey, with or without a session, and the base class calls CreateWithData and
 * CreateCopy to build objects of this exact type.
 */
using System;
using System.Data;
using Runtime2;

namespace Fss.Sluch
{
	[System.SerializableAttribute()]
	public partial class FssSluch : Common.Data.PersistentObjectBase
	{
		public FssSluch()
			: base("IXRARIX.FSS_SLUCH")
		{
		}

		protected FssSluch(string DataName)
			: base(DataName)
		{
		}

		protected FssSluch(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected FssSluch(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		protected override EntityModels.EntityInstance CreateWithData(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new FssSluch(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateCopy()
		{
			// Uses this instance's own data name rather than the default, so a copy of an object
			// built through the protected string constructor stays on that name.
			return new FssSluch(EntityHelper.GetDataName(this));
		}


		public Types.IdValue FssSluchID
		{
			get 
			{
				// The double cast through object lets the conversion compile; if the field has
				// another runtime type, an InvalidCastException is thrown here.
				return (Types.IdValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "FssSluchID");
			}
		}

		public DateTypes.DateValue DL
		{
			get 
			{
				return (DateTypes.DateValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "DL");
			}
		}

		public TextTypes.TextValue MONAIM
		{
			get 
			{
				return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "MONAIM");
			}
		}

		public TextTypes.TextValue MOADR
		{
			get 
			{
				return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "MOADR");
			}
		}

		public CodeTypes.CodeValue Status
		{
			get 
			{
				return (CodeTypes.CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "Status");
			}
		}

		public Fss.Zap.FssZap FssZap
		{
			get 
			{
				// ValueConverter turns the stored reference field into an entity; the setter
				// writes into that same field object through ValueWriter rather than replacing it.
				return (Fss.Zap.FssZap)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetData(this), "FssZap"));
			}
			set 
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "FssZap"), value);
			}
		}

		public Insurance.Claims.AccountCase SchetSluch
		{
			get 
			{
				return (Insurance.Claims.AccountCase)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetData(this), "SchetSluch"));
			}
			set 
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "SchetSluch"), value);
			}
		}

		public App.InsurancePolicy.InsurancePolicyRecord InsuredPolicy
		{
			get 
			{
				return (App.InsurancePolicy.InsurancePolicyRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetData(this), "InsuredPolicy"));
			}
			set 
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "InsuredPolicy"), value);
			}
		}

		public CollectionTypes.EntityCollection FssPotentialSluchs
		{
			get 
			{
				return (CollectionTypes.EntityCollection)(object)FieldAccessor.GetField(EntityAccess.GetData(this), "FssPotentialSluchs");
			}
		}


		public static FssSluch GetFssSluch(bool f = true, Domain.Session s = null)
		{
			// A null session makes EntityFactory create the entity; otherwise EntityLoader creates
			// it within s. The cast on the first branch gives both branches the type object, so
			// the conditional compiles, and f is passed on unchanged.
			return (FssSluch)(null == (object)s ? (object)EntityFactory.Create("IXRARIX.FSS_SLUCH", f) : EntityLoader.Create(s, "IXRARIX.FSS_SLUCH", f));
		}

		public static FssSluch GetFssSluchByKey(object f, Domain.Session s = null)
		{
			return (FssSluch)(null == (object)s ? (object)EntityCreator.FromKey("IXRARIX.FSS_SLUCH", f) : EntityFinder.FromKey(s, "IXRARIX.FSS_SLUCH", f));
		}

		static FssSluch()
		{
			// Each name must equal the string its property getter looks up, because nothing checks
			// the two against each other at compile time.
			FssSluchIdColumn = new FieldNames.FieldName("FssSluchID");
			DlColumn = new FieldNames.FieldName("DL");
			MonaimColumn = new FieldNames.FieldName("MONAIM");
			MoadrColumn = new FieldNames.FieldName("MOADR");
			StatusColumn = new FieldNames.FieldName("Status");
			FssZapColumn = new FieldNames.FieldName("FssZap");
			SchetSluchColumn = new FieldNames.FieldName("SchetSluch");
			InsuredPolicyColumn = new FieldNames.FieldName("InsuredPolicy");
			FssPotentialSluchsColumn = new FieldNames.FieldName("FssPotentialSluchs");
		}
	}
}
