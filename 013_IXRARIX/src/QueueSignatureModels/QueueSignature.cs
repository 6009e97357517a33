/*
 * Maps a persisted record with the data name IES.QUEUE_SIGNATURE onto typed properties: a name, a
 * description, a thumbprint text and a link to an integration queue. Each is read by field name
 * from the entity's field collection. Instances come from the parameterless constructor or from
 * Load and LoadFromValue, which pick a session-free or a session-bound path.
 */
#pragma warning disable 1591

namespace QueueSignatureModels
{
	using System;
	using System.Data.SqlClient;
	using System.Runtime.CompilerServices;
	using Common.Data;
	using Data2;
	using Domain;
	using EntityModels;
	using FieldNames;
	using Integration.Queues;
	using Runtime2;
	using Types;

	/// <summary>
	/// Подписи
	/// </summary>
	
	[Serializable()]
	public partial class QueueSignature : PersistentObjectBase
	{
		/// <summary>
		/// The data name here must match the literal repeated in Load and LoadFromValue.
		/// </summary>
		public QueueSignature() : base("IES.QUEUE_SIGNATURE") {}
		protected QueueSignature(string DataName) : base(DataName) {}
		protected QueueSignature(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected QueueSignature(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		/// <summary>
		/// Returns a QueueSignature built from the definition, session and key value instead of a
		/// plain entity.
		/// </summary>
		protected override EntityInstance CreateObject(ObjectDefinition f, Session s, object ap)
		{
			return new QueueSignature(f, s, ap);
		}
		
		/// <summary>
		/// Creates an empty instance under this instance's data name; field values are not copied
		/// here.
		/// </summary>
		protected override EntityInstance CloneEntity()
		{
			return new QueueSignature(EntityHelper.GetDataName(this));
		}

		#region Model Adapter
		
		/// <summary>
		/// Идентификатор
		/// </summary>

		public IdValue QueueSignatureId {get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "QueueSignatureID"); }}

		/// <summary>
		/// Имя
		/// </summary>

		public TextValue Name {get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name"); }}

		/// <summary>
		/// Описание
		/// </summary>

		public TextValue Description {get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Description"); }}

		/// <summary>
		/// Thumb Print
		/// </summary>

		public TextValue ThumbPrint {get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ThumbPrint"); }}

		
		/// <summary>
		/// Обработка по очереди
		/// </summary>

		public IntegrationQueue IntegrationQueue
		{
			// Converts the stored field value to an entity and casts it to IntegrationQueue; the
			// setter writes the entity into the same field.
			get { return (IntegrationQueue)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "IntegrationQueue")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "IntegrationQueue"), value); }
		}
		
		#endregion
		
		#region Entity
		
		/// <summary>
		/// Static constructor
		/// </summary>
		
		static QueueSignature ()
		{
			// The names must match the strings the getters pass to FieldAccessor, including the
			// capital ID in QueueSignatureID.
			QueueSignatureIdField = new FieldName("QueueSignatureID");
			NameField = new FieldName("Name");
			DescriptionField = new FieldName("Description");
			ThumbPrintField = new FieldName("ThumbPrint");
			IntegrationQueueField = new FieldName("IntegrationQueue");
		}

		/// <summary>
		/// Gets instance of the 'QueueSignature'
		/// </summary>
		
		public static QueueSignature Load (bool f = true, Session s = null)
		{
			// Without a session the entity comes from EntityFactory, with one from EntityLoader in
			// that session; f is passed on unchanged.
			return s == null ? (QueueSignature)EntityFactory.Create("IES.QUEUE_SIGNATURE", f) : (QueueSignature)EntityLoader.Create(s, "IES.QUEUE_SIGNATURE", f);  
		}

		/// <summary>
		/// Gets instance (in condition) of the 'QueueSignature'
		/// </summary>
		
		public static QueueSignature LoadFromValue (object f, Session s = null)
		{
			// Same split as Load: EntityCreator without a session, EntityFinder with one, with f
			// forwarded as given.
			return s == null ? (QueueSignature)EntityCreator.Load("IES.QUEUE_SIGNATURE", f) : (QueueSignature)EntityFinder.Load(s, "IES.QUEUE_SIGNATURE", f);
		}
		
		#endregion
	}
}
