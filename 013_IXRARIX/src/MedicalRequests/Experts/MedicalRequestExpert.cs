using System;
using System.Runtime.Serialization;

using Data2;
using Domain;
using EntityModels;
using ExpertRecords;
using FieldNames;
using Runtime2;
using Types;
using Values.Collections;
using Values.Logical;

namespace MedicalRequests.Experts
{
	/// <summary>
	///     Эксперт запроса на проведение экспертизы
	/// </summary>
	[Serializable()]
	public class MedicalRequestExpert : Common.Data.PersistentObjectBase
	{
		#region Constructors

		/// <summary> Конструктор </summary>
		public MedicalRequestExpert()
			: base("IXRARIX.MEDICAL_REQUEST_EXPERT")
		{
		}

		/// <summary> Конструктор </summary>
		protected MedicalRequestExpert(String DataName)
			: base(DataName)
		{
		}

		/// <summary> Конструктор. Загрузка объекта из базы по идентификатору. </summary>
		/// <param name="od">Экземпляр класса ObjectDefinition описывающий данный объект.</param>
		/// <param name="apartment">Экземпляр класса Session представляющий контекст сессии.</param>
		/// <param name="pkValue">Идентификатор загружаемого объекта который будет преобразован к типу соответствующему типу первичного ключа.</param>
		protected MedicalRequestExpert(ObjectDefinition od, Session apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary> Конструктор. Десереализация. </summary>
		protected MedicalRequestExpert(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Constructors

		#region MetadataMethods

		/// <summary> Оболочка для конструктора CreateNewObject() </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition od, Session apartment, object ap)
		{
			return new MedicalRequestExpert(od, apartment, ap);
		}

		/// <summary> Оболочка для конструктора Clone() </summary>
		protected override EntityInstance CreateClone()
		{
			// The clone is built with this instance's data name, not the fixed default name.
			return new MedicalRequestExpert(EntityHelper.GetDataName(this));
		}

		#endregion MetadataMethods

		#region Properties

		/// <summary>
		///     Идентификатор записи
		/// </summary>
		public IdValue MedicalRequestExpertId
		{
			// The field name here ends in "ID" in capitals, matching MedicalRequestExpertIdField
			// but not the property name.
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestExpertID"); }
		}

		/// <summary>
		///     Основной эксперт
		/// </summary>
		public FlagValue IsMainExpert
		{
			get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsMainExpert"); }
		}

		/// <summary>
		///     Запрос
		/// </summary>

		public MedicalRequest MedicalRequest
		{
			get { return (MedicalRequest)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"), value); }
		}


		/// <summary>
		///     Ответ эксперта
		/// </summary>
		public ExpertEntity F004Expert
		{
			get { return (ExpertEntity)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "F004Expert")); }
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F004Expert"), value); }
		}

		/// <summary>
		///     Ошибки, выявленные в ходе экспертизы
		/// </summary>
		public EntityCollection MedicalErrors
		{
			// This is read-only; errors are added through the returned collection, not by
			// replacing it.
			get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalErrors"); }
		}

		/// <summary>
		///     Случаи запроса
		/// </summary>
		public EntityCollection MedicalRequestItemFacts
		{
			get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItemFacts"); }
		}



		#endregion Properties

		#region Methods

		#region StaticMethods

		/// <summary> Создать объект MEDICAL_REQUEST_EXPERT </summary>
		public static MedicalRequestExpert CreateNew(bool f = true, Session s = null)
		{
			// The same split applies here: creation without a session goes through EntityFactory,
			// and with a session it goes through EntityLoader.
			if (s == null)
				return (MedicalRequestExpert)EntityFactory.CreateNewObject("IXRARIX.MEDICAL_REQUEST_EXPERT", f);
			else
				return (MedicalRequestExpert)EntityLoader.CreateNewObject(s, "IXRARIX.MEDICAL_REQUEST_EXPERT", f);
		}

		/// <summary> Создать объект MEDICAL_REQUEST_EXPERT </summary>
		public static MedicalRequestExpert CreateFromKey(object f, Session s = null)
		{
			// A null session loads by key through EntityCreator; a given session loads through
			// EntityFinder.
			if (s == null)
				return (MedicalRequestExpert)EntityCreator.GetObject("IXRARIX.MEDICAL_REQUEST_EXPERT", f);
			else
				return (MedicalRequestExpert)EntityFinder.GetObject(s, "IXRARIX.MEDICAL_REQUEST_EXPERT", f);
		}

		#endregion StaticMethods

		/// <summary> Добавление метаданных </summary>
		public override Metadata.Results.ValidationResult CreateRelationMap(Metadata.ValidationContext f)
		{
			Metadata.Results.ValidationResult od = QueryBuilder.AddMetadata(this, f);
			// The reference attributes for the expert and the request are added only when the
			// context is a Validation.ValidationContext; for any other context the metadata is
			// returned without them.
			if (f is Validation.ValidationContext) {
				MemberAppender.AddReferAttribute(od, F004ExpertField);
				MemberAppender.AddReferAttribute(od, MedicalRequestField);
			}
			return od;
		}

		#region CheckMethods

		/// <summary> Первоначальная инициализация </summary>
		protected override void ApplyDefaults()
		{
			// The error collection is passed to CollectionLock.Lock with false before the object
			// goes into the cache, so the collection's state is set by the time other code reads
			// it from there.
			CollectionLock.Lock(this.MedicalErrors, false);
			// The cache update comes after the collection call, so what is cached already has that
			// collection state.
			ObjectCache.UpdateObjectCache(this);
		}

		/// <summary>
		/// Проверка данных перед сохранением.
		/// </summary>
		protected override Validation.Results.ValidationResult ValidateRequiredFields(Validation.ValidationContext f)
		{
			Validation.Results.ValidationResult cr = ResultFactory.NewResult(this, f);
			// The expert reference is the only required field checked here; the request, the
			// main-expert flag and the collections may be empty at save time.
			if (this.F004Expert == null) {
				ResultWriter.AddProperty(cr, this, F004ExpertField, "Обязательное поле");
			}
			return cr;
		}
		#endregion CheckMethods

		#endregion Methods

		#region FieldNames

		public static readonly FieldName MedicalRequestExpertIdField = new FieldName("MedicalRequestExpertID");
		public static readonly FieldName IsMainExpertField = new FieldName("IsMainExpert");
		public static readonly FieldName MedicalRequestField = new FieldName("MedicalRequest");
		public static readonly FieldName F004ExpertField = new FieldName("F004Expert");
		public static readonly FieldName MedicalErrorsField = new FieldName("MedicalErrors");
		public static readonly FieldName MedicalRequestItemFactsField = new FieldName("MedicalRequestItemFacts");

		#endregion FieldNames
	}
}
