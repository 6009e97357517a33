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
	/// (joined from the other version's NsiUpdates/NsiUpdate.cs).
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

		public static readonly StepString siaNsiUpdateID = new StepString(aNsiUpdateID);
		public static readonly StepString siaDictionaryName = new StepString(aDictionaryName);
		public static readonly StepString siaProcedureName = new StepString(aProcedureName);
		public static readonly StepString siaEncoding = new StepString(aEncoding);
		public static readonly StepString siaUpdateDate = new StepString(aUpdateDate);
		public static readonly StepString siaXsdPath = new StepString(aXsdPath);
		public static readonly StepString siaXmlBulkPath = new StepString(aXmlBulkPath);
		public static readonly StepString sicNsiUpdateParameters = new StepString(cNsiUpdateParameters);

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
