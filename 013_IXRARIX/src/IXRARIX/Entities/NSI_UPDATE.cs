using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Обновление справочника: the dictionary, the procedure that loads it and the file settings
	/// (joined from the other version's NsiUpdates/NsiUpdate.cs, with the
	/// load settings its kinds and the loader read).
	/// </summary>
	[Serializable]
	public class NSI_UPDATE : IESDataObject
	{
		public const string aNsiUpdateID = "NsiUpdateID";
		public const string aDictionaryName = "DictionaryName";
		public const string aProcedureName = "ProcedureName";
		public const string aEncoding = "Encoding";
		public const string aUpdateDate = "UpdateDate";
		public const string aXsdPath = "XsdPath";
		public const string aXmlBulkPath = "XmlBulkPath";
		public const string cNsiUpdateParameters = "NsiUpdateParameters";
		public const string aIsBulkLoad = "IsBulkLoad";
		public const string aSkipRowCount = "SkipRowCount";
		public const string aSQLDbName = "SQLDbName";
		public const string aSQLSchemaName = "SQLSchemaName";
		public const string aDestinationTable = "DestinationTable";
		public const string aFileNameColumn = "FileNameColumn";
		public const string aDropExistingTables = "DropExistingTables";
		public const string aPathToHash = "PathToHash";
		public const string pEntities = "Entities";

		public const string ObjectDescription = @"Обновление справочников";
		public const string _Entity = "IES.NSI_UPDATE";

		public NSI_UPDATE() : base(_Entity) { }
		protected NSI_UPDATE(string DataName) : base(DataName) { }
		protected NSI_UPDATE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected NSI_UPDATE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new NSI_UPDATE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new NSI_UPDATE(DataName); }

		public GuidField NsiUpdateID => (GuidField)Fields[aNsiUpdateID];
		public StringField DictionaryName => (StringField)Fields[aDictionaryName];
		public StringField ProcedureName => (StringField)Fields[aProcedureName];
		public IntField Encoding => (IntField)Fields[aEncoding];
		public DateTimeField UpdateDate => (DateTimeField)Fields[aUpdateDate];
		public StringField XsdPath => (StringField)Fields[aXsdPath];
		public StringField XmlBulkPath => (StringField)Fields[aXmlBulkPath];
		public ChildList NsiUpdateParameters => (ChildList)Fields[cNsiUpdateParameters];
		public BoolField IsBulkLoad => (BoolField)Fields[aIsBulkLoad];
		public IntField SkipRowCount => (IntField)Fields[aSkipRowCount];
		public StringField SQLDbName => (StringField)Fields[aSQLDbName];
		public StringField SQLSchemaName => (StringField)Fields[aSQLSchemaName];
		public StringField DestinationTable => (StringField)Fields[aDestinationTable];
		public StringField FileNameColumn => (StringField)Fields[aFileNameColumn];
		public BoolField DropExistingTables => (BoolField)Fields[aDropExistingTables];
		/// <summary>The hash expression (serialized) of a history-kept dictionary's rows.</summary>
		public StringField PathToHash => (StringField)Fields[aPathToHash];
		public RaldaVia.Entities.ENTITIES Entities { get { return (RaldaVia.Entities.ENTITIES)Fields[pEntities].Value; } set { Fields[pEntities].Value = value; } }

		public static readonly StepString siaNsiUpdateID = new StepString(aNsiUpdateID);
		public static readonly StepString siaDictionaryName = new StepString(aDictionaryName);
		public static readonly StepString siaProcedureName = new StepString(aProcedureName);
		public static readonly StepString siaEncoding = new StepString(aEncoding);
		public static readonly StepString siaUpdateDate = new StepString(aUpdateDate);
		public static readonly StepString siaXsdPath = new StepString(aXsdPath);
		public static readonly StepString siaXmlBulkPath = new StepString(aXmlBulkPath);
		public static readonly StepString sicNsiUpdateParameters = new StepString(cNsiUpdateParameters);
		public static readonly StepString siaIsBulkLoad = new StepString(aIsBulkLoad);
		public static readonly StepString siaSkipRowCount = new StepString(aSkipRowCount);
		public static readonly StepString siaSQLDbName = new StepString(aSQLDbName);
		public static readonly StepString siaSQLSchemaName = new StepString(aSQLSchemaName);
		public static readonly StepString siaDestinationTable = new StepString(aDestinationTable);
		public static readonly StepString siaFileNameColumn = new StepString(aFileNameColumn);
		public static readonly StepString siaDropExistingTables = new StepString(aDropExistingTables);
		public static readonly StepString siaPathToHash = new StepString(aPathToHash);
		public static readonly StepString sipEntities = new StepString(pEntities);

		public static NSI_UPDATE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (NSI_UPDATE)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static NSI_UPDATE GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (NSI_UPDATE)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
