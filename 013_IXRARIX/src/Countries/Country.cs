/*
 * Represents an "IXRARIX.COUNTRY" record whose seven fields, from CountryID to Alpha3, have
 * getters only, so nothing in this class changes a country's values. Country has no reference or
 * collection fields of its own; City.Country returns this type. New and existing records come from
 * Load and LoadFrom, which pick the session-bound or session-less runtime call depending on
 * whether a session is passed.
 */
using System;
namespace Countries
{
	/// <summary>
	/// Persistent entity bound to "IXRARIX.COUNTRY". All of its properties are read-only scalar
	/// fields fetched by name from the runtime field set.
	/// </summary>
	[Serializable()]
	public class Country : Common.Data.PersistentObjectBase
	{

		#region Constructors
		public Country()
			:
				base("IXRARIX.COUNTRY")
		{}

		protected Country(string DataName)
			:
				base(DataName)
		{}

		/// <summary>
		/// This is the constructor CreateRecord calls, with its three arguments in the same order.
		/// </summary>
		protected Country(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			:
				base(od, apartment, pkValue)
		{}

		protected Country(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{}

		#endregion

		protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new Country(f, s, ap);
		}

		protected override EntityModels.EntityInstance CloneRecord()
		{
			// The copy takes this instance's data name, so a Country bound to another name through
			// the protected string constructor keeps that name. No field values are passed here.
			return new Country(Runtime2.EntityHelper.GetDataName(this));
		}

		#region Methods
		#endregion

		#region Properties
		#region CountryID property
		///<summary>
		///CountryID
		///</summary>
		public Types.IdValue CountryID
		{
			get
			{
				// Every getter fetches the field set again and casts the named field. A misspelt
				// name here is not caught at compile time.
				return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CountryID");
			}
		}

		#endregion
		#region Name property
		///<summary>
		///Name
		///</summary>
		public Texts.TextValue Name
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name");
			}
		}

		#endregion
		#region Code property
		///<summary>
		///Code
		///</summary>
		public Texts.TextValue Code
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code");
			}
		}

		#endregion
		#region Okato property
		///<summary>
		///Okato
		///</summary>
		public Texts.TextValue Okato
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Okato");
			}
		}

		#endregion
		#region FullName property
		///<summary>
		///FullName
		///</summary>
		public Texts.TextValue FullName
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FullName");
			}
		}

		#endregion
		#region Alpha2 property
		///<summary>
		///Alpha2
		///</summary>
		public Texts.TextValue Alpha2
		{
			get
			{
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Alpha2");
			}
		}

		#endregion
		#region Alpha3 property
		///<summary>
		///Alpha3
		///</summary>
		public Texts.TextValue Alpha3
		{
			get
			{
				// Alpha3 and Alpha2 are both plain TextValue fields, and no length or format is
				// checked in this class.
				return (Texts.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Alpha3");
			}
		}

		#endregion
		#endregion

		#region Package
		public static Country Load(bool f = true, Domain.Session s = null)
		{
			if(s == null)
			{
				// With no session, EntityFactory.Create gets the data name and flag f, which
				// defaults to true. A session routes the same arguments through
				// EntityLoader.Create.
				return (Country)Runtime2.EntityFactory.Create("IXRARIX.COUNTRY", f);
			}
			return (Country)Runtime2.EntityLoader.Create(s, "IXRARIX.COUNTRY", f);
		}

		public static Country LoadFrom(object f, Domain.Session s = null)
		{
			if(s == null)
			{
				// LoadFrom takes the key as object. The session-less path uses
				// EntityCreator.LoadByKey and the session path uses EntityFinder.FindByKey.
				return (Country)Runtime2.EntityCreator.LoadByKey("IXRARIX.COUNTRY", f);
			}
			return (Country)Runtime2.EntityFinder.FindByKey(s, "IXRARIX.COUNTRY", f);
		}

		#region Fields
		public readonly static FieldNames.FieldName CountryIdColumn = new FieldNames.FieldName("CountryID");

		public readonly static FieldNames.FieldName NameColumn = new FieldNames.FieldName("Name");

		public readonly static FieldNames.FieldName CodeColumn = new FieldNames.FieldName("Code");

		public readonly static FieldNames.FieldName OkatoColumn = new FieldNames.FieldName("Okato");

		public readonly static FieldNames.FieldName FullNameColumn = new FieldNames.FieldName("FullName");

		public readonly static FieldNames.FieldName Alpha2Column = new FieldNames.FieldName("Alpha2");

		public readonly static FieldNames.FieldName Alpha3Column = new FieldNames.FieldName("Alpha3");
		#endregion
		#endregion
	}
}
