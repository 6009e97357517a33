// Stand-in for the framework's entities of the XML import history (GEst.Entities.ImportLog, ImportLogItem): one
// import of an entity's objects by a user, and each object it created, changed or deleted.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;

namespace GEst.Entities
{
	[Serializable]
	public partial class ImportLog : BaseObject
	{
		public const string ObjectDescription = "Журнал импорта";
		public const string _Entity = "GEst.IMPORT_LOG";
		/// <summary>The import log's entity index in the framework's metadata (ImportLog.GetInstance(96, true)).</summary>
		public const int EntityIndex = 96;

		public ImportLog() : base(_Entity) { }
		protected ImportLog(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ImportLog(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ImportLog(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new ImportLog(); }

		public const string aImportLogID = "ImportLogID";
		public const string aStartDate = "StartDate";
		public const string aStopDate = "StopDate";
		public const string pEntityID = "EntityID";
		public const string pUserID = "UserID";
		public const string cImportLogItems = "ImportLogItems";
		public static readonly StepString sicImportLogItems = new StepString(cImportLogItems);

		public GuidField ImportLogID { get { return (GuidField)Fields[aImportLogID]; } }
		public DateTimeField StartDate { get { return (DateTimeField)Fields[aStartDate]; } }
		public DateTimeField StopDate { get { return (DateTimeField)Fields[aStopDate]; } }
		public ENTITIES EntityID { get { return (ENTITIES)Fields[pEntityID].Value; } set { Fields[pEntityID].Value = value; } }
		public BASE_USERS UserID { get { return (BASE_USERS)Fields[pUserID].Value; } set { Fields[pUserID].Value = value; } }
		/// <summary>The objects of the import (their entity made known first, so that the list finds its parent attribute).</summary>
		public ChildList Items
		{
			get
			{
				ObjectDescriptionHelper.CurrentSet.GetObjectDescription(ImportLogItem._Entity);
				return (ChildList)Fields[cImportLogItems];
			}
		}

		/// <summary>A new (isNew) object of the entity with the framework's index: the import log's own index gives an import log.</summary>
		public static BaseObject GetInstance(int entityIndex, bool isNew)
		{
			if (entityIndex == EntityIndex)
				return Apartment.Root.GetInstance(_Entity, isNew);
			return Apartment.Root.GetInstance(GetObjectDescription(entityIndex).Name, isNew);
		}
	}

	[Serializable]
	public partial class ImportLogItem : BaseObject
	{
		public const string ObjectDescription = "Объект журнала импорта";
		public const string _Entity = "GEst.IMPORT_LOG_ITEM";

		public ImportLogItem() : base(_Entity) { }
		protected ImportLogItem(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ImportLogItem(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ImportLogItem(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new ImportLogItem(); }

		public const string aImportLogItemID = "ImportLogItemID";
		public const string chAction = "Action";
		public const string aPrimaryKeyInt = "PrimaryKeyInt";
		public const string aPrimaryKeyGuid = "PrimaryKeyGuid";
		public const string aDispName = "DispName";
		public const string pImportLog = "ImportLog";

		public GuidField ImportLogItemID { get { return (GuidField)Fields[aImportLogItemID]; } }
		public ChoiceField Action { get { return (ChoiceField)Fields[chAction]; } }
		public IntField PrimaryKeyInt { get { return (IntField)Fields[aPrimaryKeyInt]; } }
		public GuidField PrimaryKeyGuid { get { return (GuidField)Fields[aPrimaryKeyGuid]; } }
		public StringField DispName { get { return (StringField)Fields[aDispName]; } }
		public ImportLog ImportLog { get { return (ImportLog)Fields[pImportLog].Value; } set { Fields[pImportLog].Value = value; } }
	}
}
