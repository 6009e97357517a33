/*
 * Gives typed, read-only access to the four fields of an "IXRARIX.ALTER_NAMES" record, plus static
 * entry points that create a record or look one up by key, with or without a session. The static
 * FieldName members carry the same strings the getters use, so renaming a field means changing
 * both places.
 */
using System;
namespace AlterNames
{
	/// <summary>
	/// Persistent entity bound to the "IXRARIX.ALTER_NAMES" data name. Each property reads its
	/// value through the runtime field accessor by name, so a property's string must match the
	/// stored field name exactly.
	/// </summary>
	[Serializable()]
	public class AlterName : Common.Data.PersistentObjectBase
	{

		#region Constructors
		/// <summary>
		/// The public constructor fixes the data name. The protected string constructor lets
		/// CloneRecord, and any subclass, bind the same shape to another data name.
		/// </summary>
		public AlterName()
			:
				base("IXRARIX.ALTER_NAMES")
		{}

		protected AlterName(string DataName)
			:
				base(DataName)
		{}

		protected AlterName(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			:
				base(od, apartment, pkValue)
		{}

		protected AlterName(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{}

		#endregion

		protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			// Forwards the definition, session and key unchanged to the protected constructor, so
			// records built through this override are AlterName instances rather than the base
			// type.
			return new AlterName(f, s, ap);
		}

		protected override EntityModels.EntityInstance CloneRecord()
		{
			return new AlterName(Runtime2.EntityHelper.GetDataName(this));
		}

		#region Methods
		#endregion

		#region Properties
		#region AlterNamesID property
		///<summary>
		///AlterNamesID
		///</summary>
		public Types.IdValue AlterNamesID
		{
			get
			{
				// The field set is fetched anew on every read. A null field passes the cast as
				// null, while a field of another type throws InvalidCastException.
				return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "AlterNamesID");
			}
		}

		#endregion
		#region OldCode property
		///<summary>
		///OldCode
		///</summary>
		public Texts.TextValue OldCode
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OldCode");
			}
		}

		#endregion
		#region NewCode property
		///<summary>
		///NewCode
		///</summary>
		public Texts.TextValue NewCode
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NewCode");
			}
		}

		#endregion
		#region Level property
		///<summary>
		///Level
		///</summary>
		public Codes.CodeValue Level
		{
			get
			{
				return (Codes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Level");
			}
		}

		#endregion
		#endregion

		#region Package
		/// <summary>
		/// With no session, the factory gets only the data name and f. With a session, the loader
		/// also receives the session. f defaults to true and is passed on as is.
		/// </summary>
		public static AlterName Load(bool f = true, Domain.Session s = null)
		{
			if(s == null)
			{
				return (AlterName)Runtime2.EntityFactory.Create("IXRARIX.ALTER_NAMES", f);
			}
			return (AlterName)Runtime2.EntityLoader.Create(s, "IXRARIX.ALTER_NAMES", f);
		}

		public static AlterName LoadFrom(object f, Domain.Session s = null)
		{
			if(s == null)
			{
				return (AlterName)Runtime2.EntityCreator.LoadByKey("IXRARIX.ALTER_NAMES", f);
			}
			return (AlterName)Runtime2.EntityFinder.FindByKey(s, "IXRARIX.ALTER_NAMES", f);
		}

		#region Fields
		public readonly static FieldNames.FieldName AlterNamesIdColumn = new FieldNames.FieldName("AlterNamesID");

		public readonly static FieldNames.FieldName OldCodeColumn = new FieldNames.FieldName("OldCode");

		public readonly static FieldNames.FieldName NewCodeColumn = new FieldNames.FieldName("NewCode");

		public readonly static FieldNames.FieldName LevelColumn = new FieldNames.FieldName("Level");
		#endregion
		#endregion
	}
}
