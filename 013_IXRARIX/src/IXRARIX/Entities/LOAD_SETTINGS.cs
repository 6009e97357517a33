/*
 * Declares the IES load-settings object over the ZENDATRA one, adding only a child list of
 * integration queues. As in the other entity classes here, a string constant names the field, a
 * static StepString wraps it as a path step, and a property casts it out of Fields. Two
 * GetInstance overloads create or load objects through the global factory or through a given
 * Apartment. The KernelGetObject overrides build this class, which the casts in GetInstance need.
 */
namespace IXRARIX.Entities
{
    using System;
    using GEst.Common;
    using GEst.Description;
	using GEst.Common.Collections;
    using System.Runtime.Serialization;
	using GEst.Expression;

	/// <summary>
	/// IES load settings entity, extending the ZENDATRA one with a child list of the integration queues
	/// that use it.
	/// </summary>
	[Serializable]	
	public class LOAD_SETTINGS : ZENDATRA.Entities.LOAD_SETTINGS
	{
		/// <summary>
		/// Binds a new object to the IES.LOAD_SETTINGS key held in _Entity.
		/// </summary>
		public LOAD_SETTINGS() : base(_Entity) {}

		protected LOAD_SETTINGS(string DataName) : base(DataName){}
		 
		protected LOAD_SETTINGS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue){}

		/// <summary>
		/// Deserialization constructor; with no instance state of its own, the class leaves all
		/// restoring to the base.
		/// </summary>
		protected LOAD_SETTINGS(SerializationInfo info, StreamingContext context) : base(info, context){}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Passes the loader's description, apartment and key straight to the protected
			// constructor.
			return new LOAD_SETTINGS(od, apartment, pkValue);
		}

		/// <summary>
		/// The new object keeps the current instance's DataName rather than _Entity.
		/// </summary>
		protected override BaseObject KernelGetObject(){return new LOAD_SETTINGS(DataName);}
        #region Атрибуты
		/// <summary>
		/// Field name used both as the Fields key and as the text of sicIntegrationQueues.
		/// </summary>
		public const string cIntegrationQueues = "IntegrationQueues"; /// <summary>Интеграционные очереди</summary>                                                                                 //'«|0|»

		public const string ObjectDescription = "Настройка загрузки";																															//'«|1|»
		/// <summary>
		/// Entity key shared by the public constructor and both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.LOAD_SETTINGS";																																//'«|2|»

        #endregion
        #region Описание навигационных шагов
		/// <summary>
		/// One-step path for the child list, built once because it is static readonly.
		/// </summary>
		public static readonly StepString sicIntegrationQueues = new StepString(cIntegrationQueues);                                                                                              //'«|3|»
        #endregion
        /// <summary>
        /// Returns the ChildList held in Fields itself, so changes made through it affect this
        /// object's list.
        /// </summary>
        public GEst.Common.Collections.ChildList IntegrationQueues { get { return (ChildList)Fields[cIntegrationQueues];} }                                                                       //'«|6|»
        /// <summary>
        /// With no apartment the global factory creates or fetches the object; otherwise the
        /// apartment does. A call with no arguments binds here and asks for a new object.
        /// </summary>
        public static LOAD_SETTINGS GetInstance(bool isNew = true, Apartment apartment = null)                                                                                                    //'«|8|»
		{                                                                                                                                                                                         //'«|9|»
			if (apartment == null)                                                                                                                                                                //'«|10|»
				return (LOAD_SETTINGS)BaseObject.GetInstance(_Entity, isNew);                                                                                                                    //'«|11|»
			else                                                                                                                                                                                  //'«|12|»
				return (LOAD_SETTINGS)apartment.GetInstance(_Entity, isNew);                                                                                                                     //'«|13|»
		}                                                                                                                                                                                         //'«|14|»

		/// <summary>
		/// Loads by primary key and chooses the factory the same way as the overload above; an
		/// argument whose static type is bool binds to that overload instead.
		/// </summary>
		public static LOAD_SETTINGS GetInstance(object primaryKey, Apartment apartment = null)                                                                                                    //'«|15|»
		{                                                                                                                                                                                         //'«|16|»
			if (apartment == null)                                                                                                                                                                //'«|17|»
				return (LOAD_SETTINGS)BaseObject.GetInstance(_Entity, primaryKey);                                                                                                                //'«|18|»
			else                                                                                                                                                                                  //'«|19|»
				return (LOAD_SETTINGS)apartment.GetInstance(_Entity, primaryKey);                                                                                                                 //'«|20|»
		}                                                                                                                                                                                         //'«|21|»
	}
} 
