/*
 * Describes a queue of folders to be checked, built on IntegrationQueue and stored under
 * "IXRARIX.FOLDER_QUEUE". Its getters read named fields (file mask, fail and Flk paths, flags,
 * ordering code) from the object returned by EntityAccess.GetParent(this). InitializeFields runs
 * the shared queue setup and then adjusts two fields taken from queue helpers. ValidateState adds
 * a rule on top of the standard validation: when the queue address is filled in and valid, an
 * archive name mask must also be given, and the error is attached to IsZipResponse. Instances are
 * obtained through GetOrCreate or FindByKey.
 */
using System;
using CodeTypes;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using FlagTypes;
using Integration.Queues;
using Runtime2;
using TextTypes;
using Validation;
using ValidationContexts;

namespace FolderQueues
{

	/// <summary>
	/// Класс IXRARIX.FOLDER_QUEUE.<br />
	/// Очередь каталогов для проверки
	/// </summary>
[Serializable]
public class FolderQueue : IntegrationQueue
	{

	/// <summary>
	/// IsZipResponseDescriptor also serves ValidateState as the field the missing-mask error is
	/// reported against.
	/// </summary>
	public static readonly FieldName CreateSubfoldersDescriptor;
	public static readonly FieldName FileFilterDescriptor;
	public static readonly FieldName IsZipResponseDescriptor;
	public static readonly FieldName FailPathDescriptor;
	public static readonly FieldName IsUnloadOriginalDescriptor;
	public static readonly FieldName FlkPathDescriptor;
	public static readonly FieldName OrderingTypeDescriptor;

	/// <summary>
	/// Инициализация типа <see cref="FolderQueue" />.
	/// </summary>
	public FolderQueue() : base("IXRARIX.FOLDER_QUEUE") { }

	/// <summary>
	/// Инициализация типа <see cref="FolderQueue" />.
	/// </summary>
	protected FolderQueue(string DataName) : base(DataName) { }

	/// <summary>
	/// Инициализация типа <see cref="FolderQueue" />.
	/// </summary>
	protected FolderQueue(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

	/// <summary>
	/// Инициализация типа <see cref="FolderQueue" />.
	/// </summary>
	protected FolderQueue(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

	/// <summary>
	/// Создаёт <see cref="FolderQueue" />.
	/// </summary>
	protected override EntityInstance CreateEntity(ObjectDefinition definition, Session session, object pkValue) { return new FolderQueue(definition, session, pkValue); }

	/// <summary>
	/// Создаёт <see cref="FolderQueue" />.
	/// </summary>
	protected override EntityInstance CloneEntity()
	{
		// The clone keeps this instance's data name, which can differ from "IXRARIX.FOLDER_QUEUE"
		// when the protected string constructor was used.
		return new FolderQueue(EntityHelper.GetDataName(this));
	}

					/// <summary>
					/// Возможные значения: Создавать подкаталоги
					/// </summary>
					#region Атрибут - CreateSubfolders
					public FlagValue CreateSubfolders
					{
						get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "CreateSubfolders"); }
					}
					#endregion
					/// <summary>
					/// маска для поиска необходимых файлов
					/// </summary>
					#region Атрибут - FileFilter
					public TextValue FileFilter
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "FileFilter"); }
					}
					#endregion
					/// <summary>
					/// Возможные значения: Архивировать ответы
					/// </summary>
					#region Атрибут - IsZipResponse
					public FlagValue IsZipResponse
					{
						get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "IsZipResponse"); }
					}
					#endregion
					/// <summary>
					/// путь до каталога ошибок
					/// </summary>
					#region Атрибут - FailPath
					public TextValue FailPath
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "FailPath"); }
					}
					#endregion
					/// <summary>
					/// выгружать оригинальный файл
					/// </summary>
					#region Атрибут - IsUnloadOriginal
					public FlagValue IsUnloadOriginal
					{
						get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "IsUnloadOriginal"); }
					}
					#endregion
					/// <summary>
					/// путь к каталогу Flk
					/// </summary>
					#region Атрибут - FlkPath
					public TextValue FlkPath
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "FlkPath"); }
					}
					#endregion
					/// <summary>
					/// очередность обработки файлов в каталоге
					/// </summary>
					#region Атрибут - OrderingType
					public CodeValue OrderingType
					{
						// Returned as a raw CodeValue, and nothing here maps its codes to an
						// order, so that interpretation lives with the code that processes the
						// folder.
						get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "OrderingType"); }
					}
					#endregion
					/// <summary>
					/// Получить экземпляр <see cref="FolderQueue" />.
					/// </summary>
					public static FolderQueue GetOrCreate(bool fixTheResult = true, Session session = null)
					{
						// Without a session a new object is created through EntityFactory. With
						// one it is loaded into that session. fixTheResult is forwarded either
						// way.
						if (session == null) {
							return (FolderQueue)EntityFactory.Create("IXRARIX.FOLDER_QUEUE", fixTheResult);
						}
						return (FolderQueue)EntityLoader.Load(session, "IXRARIX.FOLDER_QUEUE", fixTheResult);
					}

					/// <summary>
					/// Получить экземпляр <see cref="FolderQueue" /> по значению поля - пользовательского ключа.
					/// </summary>
					public static FolderQueue FindByKey(object value, Session session = null)
					{
						// Searches by user key, either globally or inside the given session.
						if (session == null) {
							return (FolderQueue)EntityCreator.FindByKey("IXRARIX.FOLDER_QUEUE", value);
						}
						return (FolderQueue)EntityFinder.FindByKey(session, "IXRARIX.FOLDER_QUEUE", value);
					}
		
		/// <summary>
		/// QueueInitializer.Initialize runs first, so the two adjustments below are the last values
		/// this method sets for those fields.
		/// </summary>
		protected override void InitializeFields()
		{
			QueueInitializer.Initialize(this);
			// Sets a maximum length of 0 on the field returned by FolderQueueFields.GetQueueField.
			// EmailQueue instead clears a flag on its own queue field.
			FieldLimits.SetMaxLength(FolderQueueFields.GetQueueField(this), 0);
			// Clears the flag on the queue address field, the same field ValidateState later
			// inspects.
			FieldOptions.SetFlag(QueueAddress.GetAddress(this), false);
		}
		
		/// <summary>
		/// Starts from the standard result of EntityValidator.Validate and may add one error to it.
		/// </summary>
		protected override ValidationResult ValidateState(ValidationContext context)
		{
			ValidationResult results = EntityValidator.Validate(this, context);
			// The archive check applies only when the address is non-empty and passes
			// AddressChecks.IsValid. An empty or invalid address returns the base results
			// unchanged.
			if (!ValueChecks.IsEmpty(QueueAddress.GetAddress(this)) && AddressChecks.IsValid(QueueAddress.GetAddress(this)))
			{
				// The mask counts as missing when it is empty or its text equals string.Empty, so
				// a value that is set but renders as empty text also fails. The IsZipResponse flag
				// itself is not read, yet the error is reported against that field.
				if (ValueChecks.IsEmpty(ZipMaskAccess.GetZipMask(this)) || TextComparer.AreEqual(StringFormatter.ToText(ZipMaskAccess.GetZipMask(this)), string.Empty)) {
					ValidationHelper.AddError(results, this, IsZipResponseDescriptor, "Нужно указать шаблон имени архива ниже");
				}
			}
			// Errors are only collected here, and the caller decides what to do with them.
			return results;
		}

		/// <summary>
		/// Fills the descriptors once before the type is first used. Each name must match the
		/// corresponding getter's string.
		/// </summary>
		static FolderQueue()
		{
			CreateSubfoldersDescriptor = new FieldName("CreateSubfolders");
			FileFilterDescriptor = new FieldName("FileFilter");
			IsZipResponseDescriptor = new FieldName("IsZipResponse");
			FailPathDescriptor = new FieldName("FailPath");
			IsUnloadOriginalDescriptor = new FieldName("IsUnloadOriginal");
			FlkPathDescriptor = new FieldName("FlkPath");
			OrderingTypeDescriptor = new FieldName("OrderingType");
		}
		
}
}
