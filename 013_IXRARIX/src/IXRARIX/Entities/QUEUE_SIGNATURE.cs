/*
 * Declares the IES signing-certificate entry of an integration queue, which holds a Guid
 * identifier, a name, a description, a certificate thumbprint and a link to the queue. Field names
 * are string constants, StepString values wrap them as path steps, and typed properties read them
 * out of Fields. GetInstance creates or loads objects through the global BaseObject factory or a
 * given Apartment, and the KernelGetObject overrides build this class so the casts succeed. No
 * starting values or validation are added here.
 */
namespace IXRARIX.Entities
{
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Description;
	using GEst.Expression;
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	public class QUEUE_SIGNATURE : IESDataObject
	{
		/// <summary>
		/// Binds a new object to the IES.QUEUE_SIGNATURE key held in _Entity.
		/// </summary>
		public QUEUE_SIGNATURE() : base(_Entity) { }

		protected QUEUE_SIGNATURE(string DataName) : base(DataName) { }

		protected QUEUE_SIGNATURE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Deserialization constructor; all restoring is left to the base.
		/// </summary>
		protected QUEUE_SIGNATURE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// The loader's description, apartment and key reach the protected constructor
			// unchanged.
			return new QUEUE_SIGNATURE(od, apartment, pkValue);
		}

		/// <summary>
		/// The new object keeps the current instance's DataName.
		/// </summary>
		protected override BaseObject KernelGetObject() { return new QUEUE_SIGNATURE(DataName); }
		#region Атрибуты

		/// <summary>
		/// Field names, each used as the Fields key and as the text of the matching StepString.
		/// </summary>
		public const string aQueueSignatureID = "QueueSignatureID";                             /// <summary>Идентификатор</summary>                                                                                //'«|0|»
		public const string aName = "Name";                                                     /// <summary>Имя сертификата</summary>                                                                              //'«|1|»
		public const string aDescription = "Description";                                       /// <summary>Описание</summary>                                                                                     //'«|2|»
		/// <summary>
		/// The thumbprint is stored as a free string; this class checks neither its length nor its
		/// characters.
		/// </summary>
		public const string aThumbPrint = "ThumbPrint";                                         /// <summary>Отпечаток сертификата подписи</summary>                                                                //'«|3|»

		/// <summary>
		/// Points at the IES queue type, so the IntegrationQueue property below casts to this
		/// program's INTEGRATION_QUEUE subclass, not the ZENDATRA base.
		/// </summary>
		public const string pIntegrationQueue = "IntegrationQueue";                             /// <summary>Интеграционная очередь</summary>                                                                        //'«|4|»

		public const string ObjectDescription = "Подпись для автоматических ответов";																															//'«|5|»
		/// <summary>
		/// Entity key shared by the public constructor and both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.QUEUE_SIGNATURE";																																//'«|6|»

		#endregion
		#region Описание навигационных шагов

		/// <summary>
		/// One-step paths, static readonly, so each is built once for the type.
		/// </summary>
		public static readonly StepString siaQueueSignatureID = new StepString(aQueueSignatureID);                                                                                                //'«|7|»
		public static readonly StepString siaName = new StepString(aName);                                                                                                                        //'«|8|»
		public static readonly StepString siaDescription = new StepString(aDescription);                                                                                                          //'«|9|»
		public static readonly StepString siaThumbPrint = new StepString(aThumbPrint);                                                                                                            //'«|a|»

		public static readonly StepString sipIntegrationQueue = new StepString(pIntegrationQueue);                                                                                                //'«|b|»

		#endregion
		#region Описание полей аттрибутов

		/// <summary>
		/// Each property indexes Fields by its constant and casts the entry; a stored field of
		/// another type throws InvalidCastException when the property is read.
		/// </summary>
		public GEst.Common.Fields.GuidField QueueSignatureID { get { return (GuidField)Fields[aQueueSignatureID]; } }                                                                              //'«|c|»
		public GEst.Common.Fields.StringField Name { get { return (StringField)Fields[aName]; } }                                                                                                 //'«|d|»
		public GEst.Common.Fields.StringField Description { get { return (StringField)Fields[aDescription]; } }                                                                                   //'«|e|»
		public GEst.Common.Fields.StringField ThumbPrint { get { return (StringField)Fields[aThumbPrint]; } }                                                                                     //'«|f|»

		#endregion
		#region Описание полей навигации

		/// <summary>
		/// An empty link reads as null, and a linked object that is not this program's
		/// INTEGRATION_QUEUE throws on the cast; the setter writes into the same field.
		/// </summary>
		public INTEGRATION_QUEUE IntegrationQueue { get { return (INTEGRATION_QUEUE)Fields[pIntegrationQueue].Value; } set { Fields[pIntegrationQueue].Value = value; } } //'«|10|»

		#endregion
		/// <summary>
		/// With no apartment the global factory is used; otherwise the apartment's is used. A call
		/// with no arguments binds here and asks for a new object.
		/// </summary>
		public static QUEUE_SIGNATURE GetInstance(bool isNew = true, Apartment apartment = null)																//'«|11|»
		{																																						//'«|12|»
			if (apartment == null)																																//'«|13|»
				return (QUEUE_SIGNATURE)BaseObject.GetInstance(_Entity, isNew);																						//'«|14|»
			else																																				//'«|15|»
				return (QUEUE_SIGNATURE)apartment.GetInstance(_Entity, isNew);																						//'«|16|»
		}																																						//'«|17|»

		/// <summary>
		/// Loads by primary key with the same factory choice; an argument whose static type is bool
		/// binds to the overload above instead.
		/// </summary>
		public static QUEUE_SIGNATURE GetInstance(object primaryKey, Apartment apartment = null)																//'«|18|»
		{																																						//'«|19|»
			if (apartment == null)																																//'«|20|»
				return (QUEUE_SIGNATURE)BaseObject.GetInstance(_Entity, primaryKey);																				//'«|21|»
			else																																				//'«|22|»
				return (QUEUE_SIGNATURE)apartment.GetInstance(_Entity, primaryKey);																					//'«|23|»
		}																																						//'«|24|»
	}
}
