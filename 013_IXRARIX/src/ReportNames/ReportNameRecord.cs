/*
 * Wraps one "IXRARIX.REPORT_NAME" record. Its id, ReportName and Lexem are returned as raw field
 * objects, while its Entities collection is read through ValueConverter and written through
 * ValueWriter. Create and OpenByKey choose session-aware or session-free helpers depending on
 * whether a session is passed. The framework calls CreateInstance and CloneEntity back to build
 * further instances of this class.
 */
using System;
using Runtime2;

namespace ReportNames
{
	[Serializable]
	public partial class ReportNameRecord : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Bound to "IXRARIX.REPORT_NAME"; the string is repeated in Create and OpenByKey and all
		/// copies must agree.
		/// </summary>
		public ReportNameRecord() : 
				base("IXRARIX.REPORT_NAME")
		{
		}
		
		protected ReportNameRecord(string DataName) : 
				base(DataName)
		{
		}
		
		protected ReportNameRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}
		
		protected ReportNameRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
		{
			// The framework calls this back with a definition, session and key. Building the
			// object here keeps the instances it makes typed as ReportNameRecord.
			return new ReportNameRecord(definition, session, pkValue);
		}
		
		protected override EntityModels.EntityInstance CloneEntity()
		{
			// Only the data name read from this instance is passed on, and the copy is built
			// through the protected string constructor.
			return new ReportNameRecord(EntityHelper.GetDataName(this));
		}

		public Types.IdValue GetReportNameId()
		{
			return (Types.IdValue)(object)(FieldAccessor.GetField(EntityAccess.GetFields(this), "ReportNameID"));
		}
		
		public TextValues.TextValue GetReportName()
		{
			return (TextValues.TextValue)(object)(FieldAccessor.GetField(EntityAccess.GetFields(this), "ReportName"));
		}
		
		public TextValues.TextValue GetLexem()
		{
			return (TextValues.TextValue)(object)(FieldAccessor.GetField(EntityAccess.GetFields(this), "Lexem"));
		}
		
		public EntityCollections.EntityCollection GetEntities()
		{
			// Entities is the only field here with a setter. Its getter unwraps the stored value
			// before casting it to EntityCollection.
			return (EntityCollections.EntityCollection)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Entities")));
		}
		
		public void SetEntities(EntityCollections.EntityCollection value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Entities"), value);
		}

		public static ReportNameRecord Create(bool initialize = true, Domain.Session session = null)
		{
			// A null session routes through EntityFactory; otherwise EntityLoader gets the
			// session. The initialize flag is forwarded unchanged.
			if (session == null)
			{
				return (ReportNameRecord)(object)(EntityFactory.Create("IXRARIX.REPORT_NAME", initialize));
			}
			
			return (ReportNameRecord)(object)(EntityLoader.Create(session, "IXRARIX.REPORT_NAME", initialize));
		}
		
		public static ReportNameRecord OpenByKey(object key, Domain.Session session = null)
		{
			// Same split as Create: EntityCreator is used without a session and EntityFinder with
			// one.
			if (session == null)
			{
				return (ReportNameRecord)(object)(EntityCreator.OpenByKey("IXRARIX.REPORT_NAME", key));
			}
			
			return (ReportNameRecord)(object)(EntityFinder.OpenByKey(session, "IXRARIX.REPORT_NAME", key));
		}
		
		static ReportNameRecord()
		{
			// These strings must equal the names the accessors pass to FieldAccessor.GetField.
			ReportNameIdField = new FieldNames.FieldName("ReportNameID");
			ReportNameField = new FieldNames.FieldName("ReportName");
			LexemField = new FieldNames.FieldName("Lexem");
			EntitiesField = new FieldNames.FieldName("Entities");
		}
	}
}
