/*
 * Defines five serializable persistent entity classes, each bound to a fixed data name that its
 * public constructor and static factories pass to the entity runtime. Every property reads one
 * named attribute through Runtime2.FieldAccessor on the instance's attribute provider and casts it
 * to a typed value. FlkSettingsItem's reference attributes are the exception: they are unwrapped
 * by ValueConverter and written by ValueWriter. FlkSettingsItem extends FlkSettings, so it carries
 * every settings attribute plus its own, and FlkSettings exposes its items as a collection
 * attribute. The static fetch methods use a global factory when no session is given and a
 * session-bound loader otherwise, while static constructors build a FieldName for each attribute
 * string.
 */
using System;

// ReSharper disable all CheckNamespace

#pragma warning disable 649

namespace FlkSettingsItems
{
	[Serializable]
	public partial class FlkSettingsItem : SettingsModels.FlkSettings
	{
		/// <summary>
		/// Passes its own data name to the protected FlkSettings(string) constructor, so a new item
		/// is bound to "IES.FLK_SETTINGS_ITEM" rather than the "IES.FLK_SETTINGS" name that the
		/// FlkSettings default constructor would use.
		/// </summary>
		public FlkSettingsItem()
			: base("IES.FLK_SETTINGS_ITEM")
		{
		}

		/// <summary>
		/// Lets a subclass or CreateCopy choose the data name; the value flows unchanged through
		/// FlkSettings down to the persistence base.
		/// </summary>
		protected FlkSettingsItem(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Builds an instance for an existing object definition, session and primary-key value;
		/// CreateInstance below uses this overload.
		/// </summary>
		protected FlkSettingsItem(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Forwards deserialization state to the base unchanged, so restoring an item runs the same
		/// path as restoring a FlkSettings.
		/// </summary>
		protected FlkSettingsItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}


		/// <summary>
		/// Returns the concrete class, so an instance made through this hook satisfies a cast to
		/// FlkSettingsItem.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new FlkSettingsItem(f, s, ap);
		}

		
		/// <summary>
		/// The copy is built with the string constructor, taking its data name from
		/// Runtime2.EntityHelper.GetLibrary(this) instead of the fixed default; this line passes
		/// only that name, no attribute values.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new FlkSettingsItem(Runtime2.EntityHelper.GetLibrary(this));
		}

		
 		/// <summary>
 		/// Returns the stored "OrderBy" attribute object itself rather than a converted value. As
 		/// in every getter here, the explicit cast passes null through but throws
 		/// InvalidCastException if the attribute holds another type.
 		/// </summary>
 		public NumberValues.CodeValue OrderBy
		{
			get
			{
				return (NumberValues.CodeValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "OrderBy");
			}
		}


		/// <summary>
		/// Unlike OrderBy, this passes the attribute through ValueConverter.GetValue to obtain the
		/// referenced schema object, then casts that result to FlkSchema2.
		/// </summary>
		public Schema.FlkSchema2 GetFlkSchema()
		{
			return (Schema.FlkSchema2) Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "FlkSchema"));
		}

		/// <summary>
		/// The attribute string must match the one GetFlkSchema reads, or the setter and getter
		/// address different attributes.
		/// </summary>
		public void SetFlkSchema(Schema.FlkSchema2 value)
		{
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "FlkSchema"), value);
		}

		/// <summary>
		/// Reads the "FlkSettings" reference attribute, which is separate from the settings
		/// attributes this item inherits by deriving from FlkSettings.
		/// </summary>
		public SettingsModels.FlkSettings GetFlkSettings()
		{
			return (SettingsModels.FlkSettings) Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "FlkSettings"));
		}

		public void SetFlkSettings(SettingsModels.FlkSettings value)
		{
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "FlkSettings"), value);
		}


		/////// NEW_STATIC_SECTION_ITEM ///////
		public static FlkSettingsItem Fetch3(bool extendedData = true, Domain.Session s = null)
		{
			// With no session the global EntityFactory creates the object; with one, EntityLoader
			// creates it inside that session, and extendedData passes through in both cases.
			// Calling FlkSettingsItem.Fetch instead would reach the inherited FlkSettings.Fetch,
			// which creates an "IES.FLK_SETTINGS" object, so items must be fetched through this
			// method.
			return (s == null) ? (FlkSettingsItem)Runtime2.EntityFactory.CreateAsUserData("IES.FLK_SETTINGS_ITEM", extendedData) : (FlkSettingsItem)Runtime2.EntityLoader.CreateAsUserData(s, "IES.FLK_SETTINGS_ITEM", extendedData);
		}

		public static FlkSettingsItem FetchByKey2(object PK, Domain.Session s = null)
		{
			// Same session split as Fetch3, looking the object up by primary key; the inherited
			// FlkSettings.FetchByKey would use the settings data name instead, so items need this
			// method.
			return (s == null) ? (FlkSettingsItem)Runtime2.EntityCreator.Create("IES.FLK_SETTINGS_ITEM", PK) : (FlkSettingsItem)Runtime2.EntityFinder.CreateNewInstance(s, "IES.FLK_SETTINGS_ITEM", PK);
		}

		/// <summary>
		/// Runs once before the class is first used and builds a FieldName for each attribute. The
		/// strings repeat those passed to GetAttribute above, so renaming an attribute means
		/// changing both places; the inherited settings keys are filled by the FlkSettings static
		/// constructor, not here.
		/// </summary>
		static FlkSettingsItem()
		{
			orderByKey = new FieldNames.FieldName("OrderBy");
			flkSchemaKey = new FieldNames.FieldName("FlkSchema");
			flkSettingsKey = new FieldNames.FieldName("FlkSettings");
		}
	}


}

namespace FlkSchema
{

	[Serializable]
	public partial class FlkSchemaType : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds new objects to "IES.FLK_SCHEMA_TYPE"; the other constructors and the two overrides
		/// follow the same pattern as FlkSettingsItem.
		/// </summary>
		public FlkSchemaType()
			: base("IES.FLK_SCHEMA_TYPE")
		{
		}
		protected FlkSchemaType(string DataName)
			: base(DataName)
		{
		}

		protected FlkSchemaType(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected FlkSchemaType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new FlkSchemaType(f, s, ap);
		}

		
		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new FlkSchemaType(Runtime2.EntityHelper.GetLibrary(this));
		}


		/// <summary>
		/// The attribute strings do not always match the property names in case or spelling, e.g.
		/// "FlkSchemaTypeID" here and "minInclusive" below; the string, not the property name,
		/// selects the attribute.
		/// </summary>
		public Types.IdValue FlkSchemaTypeId
		{
			get
			{
				return (Types.IdValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "FlkSchemaTypeID");
			}
		}
		public TextValues.TextValue Name
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "Name");
			}
		}
		/// <summary>
		/// The inclusive bounds come back as TextValue objects, not numeric values.
		/// </summary>
		public TextValues.TextValue MinInclusive
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "minInclusive");
			}
		}
		public TextValues.TextValue MaxInclusive
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "maxInclusive");
			}
		}
		public TextValues.TextValue Valid
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "Valid");
			}
		}
		/// <summary>
		/// Length, FractionDigits, MinLength and MaxLength are typed as NumberValues.CodeValue, the
		/// same type as FlkSettingsItem.OrderBy.
		/// </summary>
		public NumberValues.CodeValue Length
		{
			get
			{
				return (NumberValues.CodeValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "Length");
			}
		}
		public NumberValues.CodeValue FractionDigits
		{
			get
			{
				return (NumberValues.CodeValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "fractionDigits");
			}
		}
		public NumberValues.CodeValue MinLength
		{
			get
			{
				return (NumberValues.CodeValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "minLength");
			}
		}
		public NumberValues.CodeValue MaxLength
		{
			get
			{
				return (NumberValues.CodeValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "maxLength");
			}
		}
		public TextValues.TextValue DefaultValue
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "defaultValue");
			}
		}
		/// <summary>
		/// This CodeValue comes from ReferenceValues, a different type from the
		/// NumberValues.CodeValue above despite the shared short name, which is why each is written
		/// with its namespace.
		/// </summary>
		public ReferenceValues.CodeValue DataType
		{
			get
			{
				return (ReferenceValues.CodeValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "Data_type");
			}
		}

		/////// NEW_STATIC_SECTION_ITEM ///////
		public static FlkSchemaType Fetch(bool extendedData = true, Domain.Session s = null)
		{
			// A null session selects the global EntityFactory; otherwise EntityLoader creates the
			// object within the given session.
			return (s == null) ? (FlkSchemaType)Runtime2.EntityFactory.CreateAsUserData("IES.FLK_SCHEMA_TYPE", extendedData) : (FlkSchemaType)Runtime2.EntityLoader.CreateAsUserData(s, "IES.FLK_SCHEMA_TYPE", extendedData);
		}

		public static FlkSchemaType FetchByKey(object PK, Domain.Session s = null)
		{
			return (s == null) ? (FlkSchemaType)Runtime2.EntityCreator.Create("IES.FLK_SCHEMA_TYPE", PK) : (FlkSchemaType)Runtime2.EntityFinder.CreateNewInstance(s, "IES.FLK_SCHEMA_TYPE", PK);
		}

		/// <summary>
		/// Eleven keys, one for each attribute string read by the eleven properties above.
		/// </summary>
		static FlkSchemaType()
		{
			flkSchemaTypeIdKey = new FieldNames.FieldName("FlkSchemaTypeID");
			nameKey = new FieldNames.FieldName("Name");
			minInclusiveKey = new FieldNames.FieldName("minInclusive");
			maxInclusiveKey = new FieldNames.FieldName("maxInclusive");
			validKey = new FieldNames.FieldName("Valid");
			lengthKey = new FieldNames.FieldName("Length");
			fractionDigitsKey = new FieldNames.FieldName("fractionDigits");
			minLengthKey = new FieldNames.FieldName("minLength");
			maxLengthKey = new FieldNames.FieldName("maxLength");
			defaultValueKey = new FieldNames.FieldName("defaultValue");
			dataTypeKey = new FieldNames.FieldName("Data_type");
		}
	}

}

namespace SettingsModels
{

    [Serializable]
	public partial class FlkSettings : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds to "IES.FLK_SETTINGS"; FlkSettingsItem bypasses this constructor and calls the
		/// string overload with its own name.
		/// </summary>
		public FlkSettings()
			: base("IES.FLK_SETTINGS")
		{
		}

		/// <summary>
		/// This protected overload is the route by which FlkSettingsItem substitutes its data name.
		/// </summary>
		protected FlkSettings(string DataName)
			: base(DataName)
		{
		}

		protected FlkSettings(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected FlkSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new FlkSettings(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new FlkSettings(Runtime2.EntityHelper.GetLibrary(this));
		}


		public Types.IdValue FlkSettingsId
		{
			get
			{
				return (Types.IdValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "FlkSettingsID");
			}
		}
 		public TextValues.TextValue Pattern
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "Pattern");
			}
		}
		/// <summary>
		/// Reads the lower-case attribute "version".
		/// </summary>
		public TextValues.TextValue Version
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "version");
			}
		}
		public TextValues.TextValue Procedure
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "Procedure");
			}
		}
		public TextValues.TextValue Name
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "Name");
			}
		}
		/// <summary>
		/// IsAdditional and IgnoreFileCount are FlagValue attributes, typed apart from the text
		/// values around them.
		/// </summary>
		public FlagValues.FlagValue IsAdditional
		{
			get
			{
				return (FlagValues.FlagValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "IsAdditional");
			}
		}
		public FlagValues.FlagValue IgnoreFileCount
		{
			get
			{
				return (FlagValues.FlagValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "IgnoreFileCount");
			}
		}
		public TextValues.TextValue NameLexem
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "NameLexem");
			}
		}
		public ReferenceValues.CodeValue SettingsType
		{
			get
			{
				return (ReferenceValues.CodeValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "SettingsType");
			}
		}

		/// <summary>
		/// Exposes the "FlkSettingsItems" attribute as an EntityCollection; this property does not
		/// type its elements as FlkSettingsItem.
		/// </summary>
		public EntityCollections.EntityCollection FlkSettingsItems
		{
			get
			{
				return (EntityCollections.EntityCollection) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "FlkSettingsItems");
			}
		}

		/////// NEW_STATIC_SECTION_ITEM ///////
		public static FlkSettings Fetch(bool extendedData = true, Domain.Session s = null)
		{
			// Static members are inherited by name, so FlkSettingsItem.Fetch and
			// FlkSettingsItem.FetchByKey resolve to these two methods and still use
			// "IES.FLK_SETTINGS".
			return (s == null) ? (FlkSettings)Runtime2.EntityFactory.CreateAsUserData("IES.FLK_SETTINGS", extendedData) : (FlkSettings)Runtime2.EntityLoader.CreateAsUserData(s, "IES.FLK_SETTINGS", extendedData);
		}

		public static FlkSettings FetchByKey(object PK, Domain.Session s = null)
		{
			return (s == null) ? (FlkSettings)Runtime2.EntityCreator.Create("IES.FLK_SETTINGS", PK) : (FlkSettings)Runtime2.EntityFinder.CreateNewInstance(s, "IES.FLK_SETTINGS", PK);
		}

		/// <summary>
		/// Ten keys matching the ten attribute strings above; FlkSettingsItem's static constructor
		/// leaves them alone.
		/// </summary>
		static FlkSettings()
		{
			flkSettingsIdKey = new FieldNames.FieldName("FlkSettingsID");
			patternKey = new FieldNames.FieldName("Pattern");
			versionKey = new FieldNames.FieldName("version");
			procedureKey = new FieldNames.FieldName("Procedure");
			nameKey = new FieldNames.FieldName("Name");
			isAdditionalKey = new FieldNames.FieldName("IsAdditional");
			ignoreFileCountKey = new FieldNames.FieldName("IgnoreFileCount");
			nameLexemKey = new FieldNames.FieldName("NameLexem");
			settingsTypeKey = new FieldNames.FieldName("SettingsType");
			flkSettingsItemsKey = new FieldNames.FieldName("FlkSettingsItems");
		}
	}


}

namespace FirstNames
{

    [Serializable]
	public partial class FirstName : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds to "IES.FIRST_NAME"; the remaining members follow the same pattern as the classes
		/// above.
		/// </summary>
		public FirstName()
			: base("IES.FIRST_NAME")
		{
		}

		protected FirstName(string DataName)
			: base(DataName)
		{
		}

		protected FirstName(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected FirstName(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new FirstName(f, s, ap);
		}

		
		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new FirstName(Runtime2.EntityHelper.GetLibrary(this));
		}


		/// <summary>
		/// The identifier is a KeyValues.KeyValue read from "ID", unlike the IdValue identifiers of
		/// the settings and schema classes.
		/// </summary>
		public KeyValues.KeyValue Id
		{
			get
			{
				return (KeyValues.KeyValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "ID");
			}
		}
		public TextValues.TextValue Im
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "IM");
			}
		}

		/////// NEW_STATIC_SECTION_ITEM ///////
		public static FirstName Fetch(bool extendedData = true, Domain.Session s = null)
		{
			// A null session selects EntityFactory; a given session selects EntityLoader.
			return (s == null) ? (FirstName)Runtime2.EntityFactory.CreateAsUserData("IES.FIRST_NAME", extendedData) : (FirstName)Runtime2.EntityLoader.CreateAsUserData(s, "IES.FIRST_NAME", extendedData);
		}

		public static FirstName FetchByKey(object PK, Domain.Session s = null)
		{
			return (s == null) ? (FirstName)Runtime2.EntityCreator.Create("IES.FIRST_NAME", PK) : (FirstName)Runtime2.EntityFinder.CreateNewInstance(s, "IES.FIRST_NAME", PK);
		}

		/// <summary>
		/// Two keys, "ID" and "IM", matching the two accessors.
		/// </summary>
		static FirstName()
		{
			idKey = new FieldNames.FieldName("ID");
			imKey = new FieldNames.FieldName("IM");
		}
	}



}

namespace LastNames
{

    [Serializable]
	public partial class LastName : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds to "IES.LAST_NAME"; the class has the same shape as FirstName.
		/// </summary>
		public LastName()
			: base("IES.LAST_NAME")
		{
		}

		protected LastName(string DataName)
			: base(DataName)
		{
		}

		protected LastName(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected LastName(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new LastName(f, s, ap);
		}


		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new LastName(Runtime2.EntityHelper.GetLibrary(this));
		}


		public KeyValues.KeyValue Id
		{
			get
			{
				return (KeyValues.KeyValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "ID");
			}
		}
		/// <summary>
		/// Reads "FAM"; as in FirstName, Id is a KeyValue read from "ID".
		/// </summary>
		public TextValues.TextValue Fam
		{
			get
			{
				return (TextValues.TextValue) Runtime2.FieldAccessor.GetAttribute(Runtime2.EntityAccess.GetAttributeProvider(this), "FAM");
			}
		}
		
		
		/////// NEW_STATIC_SECTION_ITEM ///////
		public static LastName Fetch(bool extendedData = true, Domain.Session s = null)
		{
			return (s == null) ? (LastName)Runtime2.EntityFactory.CreateAsUserData("IES.LAST_NAME", extendedData) : (LastName)Runtime2.EntityLoader.CreateAsUserData(s, "IES.LAST_NAME", extendedData);
		}

		public static LastName FetchByKey(object PK, Domain.Session s = null)
		{
			// With no session EntityCreator.Create builds the object from the key; otherwise
			// EntityFinder.CreateNewInstance does so within the session.
			return (s == null) ? (LastName)Runtime2.EntityCreator.Create("IES.LAST_NAME", PK) : (LastName)Runtime2.EntityFinder.CreateNewInstance(s, "IES.LAST_NAME", PK);
		}

		/// <summary>
		/// Keys for "ID" and "FAM", matching the two accessors.
		/// </summary>
		static LastName()
		{
			idKey = new FieldNames.FieldName("ID");
			famKey = new FieldNames.FieldName("FAM");
		}
	}



}
