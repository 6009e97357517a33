/*
 * InsuredHistory is a persistent business object tied to the "IES.INSURED_HISTORY" data name. Each
 * accessor gets the entity's data through EntityAccess.GetData, looks up one field by its string
 * name with FieldAccessor.GetProperty, and casts the result to a typed value wrapper. The Sex,
 * ChangeType and Changeset fields are read through ValueConverter.ToEnum and written through
 * ValueWriter.SetValue. The static Create and CreateFromValue methods use session-free factories
 * when no Session is given and session-bound loaders otherwise. The constructors pass their
 * arguments to the base class, and the CreateInstance and CreateCopy overrides let the base class
 * produce new objects of this type.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using IesDictionaries;
using Texts;
using Dates;
using Binaries;
using ChangeTypes;
using Changesets;

namespace Insurance2
{
	#region Entity Partials

	/// <summary>
	/// InsuredHistory business object
	/// </summary>
    [System.Serializable]
	public class InsuredHistory : PersistentObjectBase
	{
		/// <summary>
		/// New InsuredHistory object.
		/// </summary>
		public InsuredHistory():base("IES.INSURED_HISTORY")
		{
		}

		/// <summary>
		/// New InsuredHistory object.
		/// </summary>
		/// <param name="DataName">The data Name.</param>
		protected InsuredHistory(string DataName):base(DataName){}

		/// <summary>
		/// New InsuredHistory object.
		/// </summary>
		/// <param name="od">The od.</param>
		/// <param name="apartment">The apartment.</param>
		/// <param name="pkValue">The pk value.</param>
		protected InsuredHistory(ObjectDefinition od, Session apartment, object pkValue):base(od, apartment, pkValue){}

		/// <summary>
		/// New InsuredHistory object.
		/// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected InsuredHistory(
                    System.Runtime.Serialization.SerializationInfo info,
                    System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
	    /// New Object using different apartment.
	    /// </summary>
	    /// <param name="definition"></param>
	    /// <param name="session"></param>
	    /// <param name="pkValue"></param>
	    /// <returns></returns>
	    protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object pkValue)
		      { return new InsuredHistory(definition, session, pkValue); }

        /// <summary>
        /// Clone this object.
        /// </summary>
        /// <returns></returns>
        protected override EntityInstance CreateCopy()
			{ return new InsuredHistory(EntityHelper.GetDataName(this)); }

		/// <summary>
		/// Each typed accessor looks up its field by name on every call and uses a direct cast, so
		/// a returned object of another type throws InvalidCastException here rather than later.
		/// </summary>
		public IdValue InsuredId() { return (IdValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "InsuredID"); }
		public TextValue LastName() { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "LastName"); }
		public TextValue FirstName() { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "FirstName"); }
		public TextValue Patronymic() { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "Patronymic"); }
		public TextValue Snils() { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "SNILS"); }
		public TextValue TfomsId() { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "TFOMS_ID"); }
		public DateValue Birthday() { return (DateValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "Birthday"); }
		public DateValue DateDeath() { return (DateValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "DateDeath"); }
		/// <summary>
		/// Photo is returned as a BinaryProperty wrapper, not as raw bytes.
		/// </summary>
		public BinaryProperty Photo() { return (BinaryProperty)FieldAccessor.GetProperty(EntityAccess.GetData(this), "Photo"); }
		public TextValue Enp() { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "ENP"); }
		public TextValue Fio() { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "FIO"); }
		public Codes.CodeValue HistoryId() { return (Codes.CodeValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "HistoryID"); }
		/// <summary>
		/// The field name string "TrueBirhday" is used as stored, and TrueBirthdayField below uses
		/// the same spelling; any change has to keep them identical.
		/// </summary>
		public Flags.CodeValue TrueBirthday() { return (Flags.CodeValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "TrueBirhday"); }
		public Flags.CodeValue DostCode() { return (Flags.CodeValue)FieldAccessor.GetProperty(EntityAccess.GetData(this), "DOST"); }

		public Sex Sex() { 
			// The stored value is first turned into an enum by ValueConverter.ToEnum and then cast
			// to Sex, so the conversion result must fit the Sex type.
			return (Sex)ValueConverter.ToEnum(FieldAccessor.GetProperty(EntityAccess.GetData(this), "Sex"));
		}
		public void SetSex(Sex value) { 
			// The setter looks up the same "Sex" field as the getter and hands the value to
			// ValueWriter.SetValue; if the name strings drift apart, reads and writes will hit
			// different fields.
			ValueWriter.SetValue(FieldAccessor.GetProperty(EntityAccess.GetData(this), "Sex"), value);
		}
		public ChangeType ChangeType() { 
			return (ChangeType)ValueConverter.ToEnum(FieldAccessor.GetProperty(EntityAccess.GetData(this), "ChangeType"));
		}
		public void SetChangeType(ChangeType value) { 
			ValueWriter.SetValue(FieldAccessor.GetProperty(EntityAccess.GetData(this), "ChangeType"), value);
		}
		public ChangesetValue Changeset() { 
			// Changeset is read through the same ToEnum path as the other enum-backed fields, and
			// the result is cast to ChangesetValue.
			return (ChangesetValue)ValueConverter.ToEnum(FieldAccessor.GetProperty(EntityAccess.GetData(this), "Changeset"));
		}
		public void SetChangeset(ChangesetValue value) { 
			ValueWriter.SetValue(FieldAccessor.GetProperty(EntityAccess.GetData(this), "Changeset"), value);
		}

		/// <summary>
		/// With no session, EntityFactory.Create builds the object from the data name alone; with a
		/// session, EntityLoader.Create builds it within that session. The initialize flag is
		/// passed through unchanged in both branches.
		/// </summary>
		public static InsuredHistory Create(bool initialize = true, Session session = null)
		{
			if (session == null)
			{
				return (InsuredHistory)EntityFactory.Create("IES.INSURED_HISTORY", initialize);
			}
			return (InsuredHistory)EntityLoader.Create(session, "IES.INSURED_HISTORY", initialize);
		}

		/// <summary>
		/// With no session, EntityCreator.FromValue builds the object from the key; with a session,
		/// EntityFinder.Find looks the key up in that session. In both cases the result is cast to
		/// InsuredHistory.
		/// </summary>
		public static InsuredHistory CreateFromValue(object key, Session session = null)
		{
			if (session == null)
			{
				return (InsuredHistory)EntityCreator.FromValue("IES.INSURED_HISTORY", key);
			}
			return (InsuredHistory)EntityFinder.Find(session, "IES.INSURED_HISTORY", key);
		}

		#region Fields

        /// <summary>
        /// These FieldName instances carry the same names that the accessors above pass as literal
        /// strings, so a renamed field has to be changed in both places.
        /// </summary>
        private static readonly FieldName InsuredIdField = new FieldName("InsuredID");
        private static readonly FieldName LastNameField = new FieldName("LastName");
        private static readonly FieldName FirstNameField = new FieldName("FirstName");
        private static readonly FieldName PatronymicField = new FieldName("Patronymic");
        private static readonly FieldName SnilsField = new FieldName("SNILS");
        private static readonly FieldName TfomsIdField = new FieldName("TFOMS_ID");
        private static readonly FieldName BirthdayField = new FieldName("Birthday");
        private static readonly FieldName DateDeathField = new FieldName("DateDeath");
        private static readonly FieldName PhotoField = new FieldName("Photo");
        private static readonly FieldName EnpField = new FieldName("ENP");
        private static readonly FieldName FioField = new FieldName("FIO");
        private static readonly FieldName HistoryIdField = new FieldName("HistoryID");
        private static readonly FieldName TrueBirthdayField = new FieldName("TrueBirhday");
        private static readonly FieldName DostField = new FieldName("DOST");
        private static readonly FieldName SexField = new FieldName("Sex");
        private static readonly FieldName ChangeTypeField = new FieldName("ChangeType");
        private static readonly FieldName ChangesetField = new FieldName("Changeset");
		#endregion
	}
	#endregion

}
