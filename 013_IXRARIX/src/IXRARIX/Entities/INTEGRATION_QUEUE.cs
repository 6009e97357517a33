/*
 * Defines the IES integration queue on top of the ZENDATRA queue. String constants name its
 * fields. Static StepString values wrap those names as path steps, and typed properties cast the
 * fields out of the inherited Fields collection. The two GetInstance overloads create or load
 * objects through the global BaseObject factory or through a given Apartment, and they cast the
 * result to this class. Initialize sets the starting values, including a SignatureCheck value that
 * combines every _SignatureCheck code. GetRequiredAttributes adds paths for the load-history
 * context, and the ImportRecord setter keeps ImportRecordName in step with the linked record.
 */
namespace IXRARIX.Entities
{
    using System;
    using GEst;
    using GEst.Common;
    using GEst.Description;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
    using RaldaVia.Entities;
    using System.Runtime.Serialization;
	using GEst.Expression;

	/// <summary>
	/// Integration queue entity in the IES namespace. It extends the ZENDATRA queue with packing,
	/// signing, reply-saving and signature-check settings, and with child lists of reply templates,
	/// signing certificates and e-mail notifications.
	/// </summary>
	[Serializable]	
	public class INTEGRATION_QUEUE : ZENDATRA.Entities.INTEGRATION_QUEUE
	{
		/// <summary>
		/// Hands _Entity to the base, so an object built with new is bound to
		/// IES.INTEGRATION_QUEUE. The same constant drives both GetInstance overloads, so a change
		/// to it moves all three together.
		/// </summary>
		public INTEGRATION_QUEUE() : base(_Entity) {}

		/// <summary>
		/// Takes the data name explicitly; the parameterless KernelGetObject below uses it to build
		/// an object under the current instance's DataName.
		/// </summary>
		protected INTEGRATION_QUEUE(string DataName) : base(DataName){}
		 
		/// <summary>
		/// Loader constructor: KernelGetObject passes through the object description, the apartment
		/// the object belongs to and its primary key value, and this constructor adds nothing to
		/// them.
		/// </summary>
		protected INTEGRATION_QUEUE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue){}

		/// <summary>
		/// Deserialization constructor with the signature .NET serialization calls for
		/// ISerializable types; the class declares no instance state of its own, so all restoring
		/// is left to the base.
		/// </summary>
		protected INTEGRATION_QUEUE(SerializationInfo info, StreamingContext context) : base(info, context){}

		/// <summary>
		/// Factory overrides return this subclass rather than the ZENDATRA base type. Without them,
		/// objects loaded for IES.INTEGRATION_QUEUE could not be cast to INTEGRATION_QUEUE.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// The arguments reach the protected constructor unchanged, so the new object carries
			// the caller's description, apartment and key.
			return new INTEGRATION_QUEUE(od, apartment, pkValue);
		}

		/// <summary>
		/// Uses this object's DataName rather than _Entity, so an object made through this path
		/// keeps whatever data name the current instance was created with.
		/// </summary>
		protected override BaseObject KernelGetObject(){return new INTEGRATION_QUEUE(DataName);}
        #region Атрибуты

        /// <summary>
        /// Field names for the plain attributes; each constant is both the key into Fields used by
        /// the typed properties below and the text wrapped by the matching StepString.
        /// </summary>
        public const string aNameZipLexem = "NameZipLexem"; /// <summary>Лексема наименования ответного zip архива</summary>                                                                      //'«|0|»
		public const string aIsSignedContent = "IsSignedContent"; /// <summary>Упаковывать данные с подписью</summary>                                                                             //'«|1|»
		public const string aIsZipFLK = "IsZipFLK"; /// <summary>Упаковывать все данные в zip архив</summary>                                                                             //'«|2|»
		public const string aIsSignResonse = "IsSignResonse"; /// <summary>Подписывать все xml файлы результата</summary>                                                                      //'«|3|»
		/// <summary>
		/// ImportRecordName is written by the ImportRecord setter, which copies the linked record's
		/// ProcessName value into it or clears it when the link is cleared.
		/// </summary>
		public const string aImportRecordName = "ImportRecordName";                                                                                                                               //'«|4|»
        
		/// <summary>
		/// Names of the choice fields; each property below casts its entry to ChoiceField, and the
		/// int codes stored in them come from the nested constant classes further down.
		/// </summary>
		public const string chSignatureCheck = "SignatureCheck"; /// <summary>Проверки при верификации подписей</summary>                                                                            //'«|r|»
		public const string chSignatureRevocationMode = "SignatureRevocationMode";                                                                                                                //'«|s|»
		/// <summary>
		/// Initialize gives a starting value to every choice field listed here except
		/// SignatureType, whose codes are in _SignatureType.
		/// </summary>
		public const string chSignatureType = "SignatureType";                                                                                                                                    //'«|t|»
		public const string chSaveAnswers = "SaveAnswers";                                                                                                                                        //'«|u|»
		public const string chSaveFileLocation = "SaveFileLocation";                                                                                                                              //'«|v|»

		/// <summary>
		/// CompanySettings and Contact are read and written through Fields[...].Value, while
		/// ImportRecord goes through GetAttribute and SetAttribute so that its setter can also
		/// update ImportRecordName.
		/// </summary>
		public const string pCompanySettings = "CompanySettings";                                                                                                                                 //'«|w|»
		public const string pImportRecord = "ImportRecord";                                                                                                                                       //'«|x|»
		public const string pContact = "Contact";                                                                                                                                                 //'«|y|»

		/// <summary>
		/// Child lists of the queue; the properties below return each one as the ChildList stored
		/// in Fields.
		/// </summary>
		public const string cQueueResponses = "QueueResponses"; /// <summary>Ответы в интеграционной очереди</summary>                                                                             //'«|z|»
		public const string cQueueSignatures = "QueueSignatures"; /// <summary>Подписи для написания автоматических ответов</summary>                                                             //'«|10|»
		public const string cEmailNotifys = "EmailNotifys"; /// <summary>Настройка уведомления по e-mail после загрузки</summary>                                                               //'«|11|»

		/// <summary>
		/// These two names have no Fields-backed property; the read-only EntityType and
		/// AnswerEntityType properties at the end of the class read them with GetAttribute.
		/// </summary>
		public const string pEntityType = "EntityType";
		public const string pAnswerEntityType = "AnswerEntityType";

		/// <summary>
		/// Display text for the entity, kept apart from the _Entity key that the factories use.
		/// </summary>
		public const string ObjectDescription = "Интеграционная очередь";																															//'«|12|»
		/// <summary>
		/// Entity key; the public constructor and both GetInstance overloads use it, so all three
		/// resolve the same description.
		/// </summary>
		public const string _Entity = "IES.INTEGRATION_QUEUE";																																//'«|13|»

        #endregion
        #region Описание навигационных шагов

        /// <summary>
        /// Each StepString wraps one field name as a single-step path; GetAttribute, SetAttribute
        /// and the list in GetRequiredAttributes take these rather than raw strings. They are
        /// static readonly, so each is built once for the type.
        /// </summary>
        public static readonly StepString siaNameZipLexem = new StepString(aNameZipLexem);                                                                                                        //'«|14|»
		public static readonly StepString siaIsSignedContent = new StepString(aIsSignedContent);                                                                                                  //'«|15|»
		public static readonly StepString siaIsZipFLK = new StepString(aIsZipFLK);                                                                                                                //'«|16|»  
		public static readonly StepString siaIsSignResonse = new StepString(aIsSignResonse);                                                                                                      //'«|17|»
		public static readonly StepString siaImportRecordName = new StepString(aImportRecordName);                                                                                                //'«|18|»

		/// <summary>
		/// Choice-field steps; GetRequiredAttributes adds sichSaveFileLocation for the load-history
		/// context.
		/// </summary>
		public static readonly StepString sichSignatureCheck = new StepString(chSignatureCheck);                                                                                                  //'«|19|»
		public static readonly StepString sichSignatureRevocationMode = new StepString(chSignatureRevocationMode);                                                                                //'«|1a|»
		public static readonly StepString sichSignatureType = new StepString(chSignatureType);                                                                                                    //'«|1b|»
		public static readonly StepString sichSaveAnswers = new StepString(chSaveAnswers);                                                                                                        //'«|1c|»
		public static readonly StepString sichSaveFileLocation = new StepString(chSaveFileLocation);                                                                                              //'«|1d|»

		/// <summary>
		/// sipImportRecord is the step that both the getter and the setter of ImportRecord use.
		/// </summary>
		public static readonly StepString sipCompanySettings = new StepString(pCompanySettings);                                                                                                  //'«|1e|»
		public static readonly StepString sipImportRecord = new StepString(pImportRecord);                                                                                                        //'«|1f|»
		public static readonly StepString sipContact = new StepString(pContact);                                                                                                                  //'«|1g|»

		public static readonly StepString sicQueueResponses = new StepString(cQueueResponses);                                                                                                    //'«|1h|»
		public static readonly StepString sicQueueSignatures = new StepString(cQueueSignatures);                                                                                                  //'«|1i|»
		public static readonly StepString sicEmailNotifys = new StepString(cEmailNotifys);                                                                                                        //'«|1j|»

		/// <summary>
		/// Steps read by the EntityType and AnswerEntityType getters.
		/// </summary>
		public static readonly StepString sipEntityType = new StepString(pEntityType);                                                                                                             //'«|1k|»
		public static readonly StepString sipAnswerEntityType = new StepString(pAnswerEntityType);                                                                                                //'«|1l|»
        #endregion
        #region Описание полей аттрибутов

        /// <summary>
        /// Typed views of the plain fields. Each indexes Fields by its constant and casts the
        /// entry, so an entry of another field type throws InvalidCastException when the property
        /// is read, not when the object is built.
        /// </summary>
        public GEst.Common.Fields.StringField NameZipLexem { get { return (StringField)Fields[aNameZipLexem];} }                                                                                  //'«|1m|»
		public GEst.Common.Fields.BoolField IsSignedContent { get { return (BoolField)Fields[aIsSignedContent];} }                                                                                //'«|1n|»
		public GEst.Common.Fields.BoolField IsZipFLK { get { return (BoolField)Fields[aIsZipFLK];} }                                                                                              //'«|1o|»
		public GEst.Common.Fields.BoolField IsSignResonse { get { return (BoolField)Fields[aIsSignResonse];} }                                                                                    //'«|1p|»
		public GEst.Common.Fields.StringField ImportRecordName { get { return (StringField)Fields[aImportRecordName];} }                                                                          //'«|1q|»

		/// <summary>
		/// Choice fields hold int codes; assign the constants from _SignatureCheck,
		/// _SignatureRevocationMode, _SignatureType, _SaveAnswers or _SaveFileLocation rather than
		/// literal numbers.
		/// </summary>
		public GEst.Common.Fields.ChoiceField SignatureCheck { get { return (ChoiceField)Fields[chSignatureCheck];} }                                                                              //'«|1r|»
		public GEst.Common.Fields.ChoiceField SignatureRevocationMode { get { return (ChoiceField)Fields[chSignatureRevocationMode];} }                                                          //'«|1s|»
		public GEst.Common.Fields.ChoiceField SignatureType { get { return (ChoiceField)Fields[chSignatureType];} }                                                                              //'«|1t|»
		public GEst.Common.Fields.ChoiceField SaveAnswers { get { return (ChoiceField)Fields[chSaveAnswers];} }                                                                                  //'«|1u|»
		public GEst.Common.Fields.ChoiceField SaveFileLocation { get { return (ChoiceField)Fields[chSaveFileLocation];} }                                                                        //'«|1v|»
        #endregion
        #region Описание полей навигации

         /// <summary>
         /// The getter casts the field's Value, so an empty link comes back as null and a value of
         /// another type throws; the setter writes the object into the same field.
         /// </summary>
         public COMPANY_SETTINGS CompanySettings { get {return (COMPANY_SETTINGS)Fields[pCompanySettings].Value;} set {Fields[pCompanySettings].Value = value;}}                                //'«|1w|»
		public RaldaVia.Entities.CONTACT Contact { get {return (RaldaVia.Entities.CONTACT)Fields[pContact].Value;} set {Fields[pContact].Value = value;}}                                            //'«|1x|»

		/// <summary>
		/// Returns the ChildList object held in Fields itself, so adding to it or removing from it
		/// acts on the queue's own list.
		/// </summary>
		public GEst.Common.Collections.ChildList QueueResponses { get { return (ChildList)Fields[cQueueResponses];} }                                                                             //'«|1y|»
		public GEst.Common.Collections.ChildList QueueSignatures { get { return (ChildList)Fields[cQueueSignatures];} }                                                                           //'«|1z|»
		public GEst.Common.Collections.ChildList EmailNotifys { get { return (ChildList)Fields[cEmailNotifys];} }                                                                                 //'«|20|»
        #endregion

        /// <summary>
        /// Creates or fetches an object of this entity. With no apartment the global BaseObject
        /// factory is used; otherwise the given apartment's factory is used. The result is cast,
        /// which relies on KernelGetObject producing this class. A call with no arguments binds to
        /// this overload and asks for a new object, since the other overload needs a key.
        /// </summary>
        public static INTEGRATION_QUEUE GetInstance(bool isNew = true, Apartment apartment = null)                                                                                                //'«|24|»
		{                                                                                                                                                                                         //'«|25|»
			// null selects the shared factory; any other apartment receives the object through its
			// own GetInstance.
			if (apartment == null)                                                                                                                                                                //'«|26|»
				return (INTEGRATION_QUEUE)BaseObject.GetInstance(_Entity, isNew);                                                                                                                 //'«|27|»
			else                                                                                                                                                                                  //'«|28|»
				return (INTEGRATION_QUEUE)apartment.GetInstance(_Entity, isNew);                                                                                                                  //'«|29|»
		}                                                                                                                                                                                         //'«|30|»

		/// <summary>
		/// Loads the object with the given primary key and chooses the factory the same way as the
		/// overload above. An argument whose static type is bool binds to the isNew overload
		/// instead.
		/// </summary>
		public static INTEGRATION_QUEUE GetInstance(object primaryKey, Apartment apartment = null)                                                                                                //'«|31|»
		{                                                                                                                                                                                         //'«|32|»
			if (apartment == null)                                                                                                                                                                //'«|33|»
				return (INTEGRATION_QUEUE)BaseObject.GetInstance(_Entity, primaryKey);                                                                                                            //'«|34|»
			else                                                                                                                                                                                  //'«|35|»
				return (INTEGRATION_QUEUE)apartment.GetInstance(_Entity, primaryKey);                                                                                                             //'«|36|»
		}                                                                                                                                                                                         //'«|37|»

		/// <summary>
		/// Sets the starting values for this entity's own fields and for several inherited ones.
		/// </summary>
		protected override void Initialize()
		{
			// Base defaults run first, so every assignment below wins over any value the base sets
			// for the same field.
			base.Initialize();
			// State, ThreadCount and TimeOut are inherited fields. Here their starting values
			// become _State._1, one thread and 10.
			State.Value = _State._1;
			ThreadCount.Value = 1;
			TimeOut.Value = 10;
			// 4095 is 1+2+4+…+2048, the sum of all twelve _SignatureCheck codes. Read as a bit
			// set, it turns every listed check on, code 1 included.
			SignatureCheck.Value = 4095;
			// Starts at code 0, the first of the three _SignatureRevocationMode codes.
			SignatureRevocationMode.Value = _SignatureRevocationMode._0;
			// Zip packing, signed content and response signing all start switched off, so a queue
			// has to turn on each one explicitly.
			IsZipFLK.Value = false;
			IsSignedContent.Value = false;
			IsSignResonse.Value = false;
			// Answers start as not saved, and the save location starts at code 2 of
			// _SaveFileLocation.
			SaveAnswers.Value = _SaveAnswers._0;
			SaveFileLocation.Value = _SaveFileLocation._2;
		}

		#region Константы выбора по полю SignatureType
		/// <summary>
		/// Codes stored in SignatureType. They are plain ints, so the field itself does not limit
		/// which number is assigned.
		/// </summary>
		public static class _SignatureType
		{
			public const int _0 = 0; // прикрепленная
			public const int _1 = 1; // детатеченая
			public const int _2 = 2; // ГОСТ детатеч.
			public const int _3 = 3; // ГОСТ прикреп.
		}
		#endregion

		#region Константы выбора по полю SignatureCheck
		/// <summary>
		/// The codes are distinct powers of two, so several checks combine into one SignatureCheck
		/// value by bitwise OR. For example, 1024 | 2048 = 3072 selects the validity-period and
		/// chain checks, and all twelve together give the 4095 set in Initialize.
		/// </summary>
		public static class _SignatureCheck
		{
			public const int _1 = 1;     // Проверки по CRL отключены
			public const int _2 = 2;     // Проверять актуальность. СОС. сдедатель удостоверяющего центра
			public const int _4 = 4;       // Расширение 2.2. Базовые ограничения (2.5.29.19). 
			public const int _8 = 8;       // Расширение 4.2.1.9. Точки распространения списков отзыва сертификатов (CRL). 
			public const int _16 = 16;       // Расширение 4.2.1.2. Идентификатор ключа подписи.
			public const int _32 = 32;       // Расширение 4.2.1.1. Идентификатор ключа центра сертификатов.
			public const int _64 = 64;       // Комбинированный вызов функции CAPICOM_ KeyUsage_Verification.
			public const int _128 = 128;      // Проверять ключ, используемый для шифрования данных (KeyEncipherment). 
			public const int _256 = 256;      // Расширение 4.2.1.13. Список центров сертификации.
			public const int _512 = 512;      // Проверка корневого сертификата. 
			public const int _1024 = 1024;     // Проверка срока действия сертификата. 
			public const int _2048 = 2048;     // Проверка цепочки сертификатов. 
		}
		#endregion

		#region Константы выбора по полю SignatureRevocationMode
		/// <summary>
		/// Unlike the _SignatureCheck codes, these three are consecutive, not bit flags, so
		/// SignatureRevocationMode holds exactly one of them at a time.
		/// </summary>
		public static class _SignatureRevocationMode
		{
			public const int _0 = 0;  // Загружать только самый первый.
			public const int _1 = 1;  // Загружать все ссылки.
			public const int _2 = 2;  // Загружать все ссылки. Если по одной из ссылок не загрузились данные по списку (например, ошибка сети).
		}
		#endregion

		#region Константы выбора по полю SaveAnswers
		/// <summary>
		/// SaveAnswers holds one of these two codes, which makes it an on/off switch stored as a
		/// choice field.
		/// </summary>
		public static class _SaveAnswers
		{
			public const int _0 = 0; // Не сохранять ответы
			public const int _1 = 1; // Сохранять ответы
		}
		#endregion

		/// <summary>Where the import keeps the source file, by name (ImportDataHandler).</summary>
		public enum SaveFileLocationS { NoFile, BothNoOMS, OMSonly }

		#region Константы выбора по полю SaveFileLocation
		/// <summary>
		/// These codes are separate from the SaveFileLocationS enum above, whose members take 0, 1
		/// and 2 by declaration order; nothing in this class converts between the two.
		/// </summary>
		public static class _SaveFileLocation
		{
			public const int _0 = 0; // Сохранять ответы вместе с исходным файлом
			public const int _1 = 1; // Сохранять ответы вместе в папке процесса
			public const int _2 = 2; // Сохранять ответы в папке процесса по ТФОМС и дате
		}
		#endregion


		/************************** Сторожевые функции области ИОП ФЛК **************************/
		public override GEst.Expression.PathsCollection GetRequiredAttributes(RequiredAttributeContext context)				// «|AA|»
		{                                                                                                                       // «|AA|»
			// Starts from the base's required paths and adds to that same collection, so the
			// caller receives the base paths plus any added here.
			GEst.Expression.PathsCollection requiredPaths = base.GetRequiredAttributes(context);
            // Only the load-history context gets extra paths; every other context gets the base
            // list unchanged.
            if (context is RequiredAttributeContexts.LoadHistoryContext)                                                                          // «|AA|»
			{                                                                                                                   // «|AA|»
				// Loading history needs the queue's SaveFileLocation code.
				requiredPaths.Add(sichSaveFileLocation);													// «|AA|»
                // Two-step path: from the queue through the inherited LoadSettings step to the
                // LoadSettingsPatternss child list of the linked load settings, so that list is
                // requested along with the queue.
                requiredPaths.Add(new Path(new ILexem[] { INTEGRATION_QUEUE.sipLoadSettings, LOAD_SETTINGS.sicLoadSettingsPatternss }));           // «|CZ|»
			}                                                                                                                   // «|AA|»
			return requiredPaths;																				                // «|AA|»
		}                                                                                                                       // «|AA|»

		/// <summary>
		/// Link to the import record. It is kept through GetAttribute and SetAttribute rather than
		/// a Fields-backed property so that the setter can update ImportRecordName at the same
		/// time.
		/// </summary>
		public IMPORT_RECORD ImportRecord                                                                                       // «|AA|»
		{                                                                                                                       // «|AA|»
			// The as cast returns null both when no record is linked and when the stored value is
			// not an IMPORT_RECORD.
			get { return GetAttribute(sipImportRecord) as IMPORT_RECORD; }                                                   // «|AA|»
			set                                                                                                                 // «|AA|»
			{
				// The name is written before the link. A non-null record has its ProcessName value
				// copied into ImportRecordName, and null clears the name, so after this setter
				// runs the name matches the linked record.
				if (value != null)																								// «|AA|»
				{                                                                                                               // «|AA|»
					IMPORT_RECORD l_RecordValue = value;                                                                        // «|AA|»
					SetAttribute(siaImportRecordName, l_RecordValue.ProcessName.Value);											// «|AA|»
				}																												// «|AA|»
                else                                                                                                            
                {                                                                                                               
					SetAttribute(siaImportRecordName, null);																	// «|AA|»
				}																												// «|AA|»
				// The link is set last, after the name. Code that sets the link by any other route
				// has to update ImportRecordName itself.
				SetAttribute(sipImportRecord, value);                                                                           // «|AA|»
			}                                                                                                                   // «|AA|»
		}                                                                                                                       // «|AA|»

		/// <summary>
		/// Read-only view of the AnswerEntityType link; it has no setter.
		/// </summary>
		public ENTITIES AnswerEntityType														                                //'«|CY|»
		{																						                                //'«|CY|»
			// as yields null when nothing is linked or when the value is not ENTITIES.
			get {return GetAttribute(sipAnswerEntityType) as ENTITIES;}							                                //'«|CY|»
		}																						                                //'«|CY|»

		/// <summary>
		/// Read-only view of the EntityType link, read the same way as AnswerEntityType.
		/// </summary>
		public ENTITIES EntityType																                                //'«|CY|»
		{																						                                //'«|CY|»
			// Returns null for an empty link or for a value of another type.
			get {return GetAttribute(sipEntityType) as ENTITIES;}									                                //'«|CY|»
		}																						                                //'«|CY|»
	}
} 
