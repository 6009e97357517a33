/*
 * Describes a mail queue built on IntegrationQueue and stored under "IXRARIX.EMAIL_QUEUE". It
 * holds POP and SMTP host names and ports, a password, a filter, two flags and an administrator
 * address. Each getter reads a named field from the object returned by
 * EntityAccess.GetParent(this), and the ports are text values rather than numbers.
 * InitializeFields runs the shared queue setup and then clears a flag on one queue field. Unlike
 * FolderQueue, this class declares no ValidateState override. Instances are obtained through
 * GetOrCreate or FindByKey, with or without a session.
 */
using System;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using FlagTypes;
using Integration.Queues;
using Runtime2;
using TextTypes;

namespace Mailing
{

	/// <summary>
	/// Класс IXRARIX.EMAIL_QUEUE.<br />
	/// Очередь писем
	/// </summary>
[Serializable]
public class EmailQueue : IntegrationQueue
	{

	/// <summary>
	/// These nine descriptors match the getters' field names one to one and are assigned in the
	/// static constructor.
	/// </summary>
	public static readonly FieldName HostNamePopDescriptor;
	public static readonly FieldName PasswordDescriptor;
	public static readonly FieldName PortPopDescriptor;
	public static readonly FieldName FilterDescriptor;
	public static readonly FieldName CreateSubfoldersDescriptor;
	public static readonly FieldName IsZipResponseDescriptor;
	public static readonly FieldName HostNameSmtpDescriptor;
	public static readonly FieldName PortSmtpDescriptor;
	public static readonly FieldName AdminEmailDescriptor;

	/// <summary>
	/// Инициализация типа <see cref="EmailQueue" />.
	/// </summary>
	public EmailQueue() : base("IXRARIX.EMAIL_QUEUE") { }

	/// <summary>
	/// Инициализация типа <see cref="EmailQueue" />.
	/// </summary>
	protected EmailQueue(string DataName) : base(DataName) { }

	/// <summary>
	/// Инициализация типа <see cref="EmailQueue" />.
	/// </summary>
	protected EmailQueue(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

	/// <summary>
	/// Инициализация типа <see cref="EmailQueue" />.
	/// </summary>
	protected EmailQueue(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

	/// <summary>
	/// Создаёт <see cref="EmailQueue" />.
	/// </summary>
	protected override EntityInstance CreateEntity(ObjectDefinition definition, Session session, object pkValue) { return new EmailQueue(definition, session, pkValue); }

	/// <summary>
	/// Создаёт <see cref="EmailQueue" />.
	/// </summary>
	protected override EntityInstance CloneEntity()
	{
		// The clone reuses this instance's data name rather than the default literal.
		return new EmailQueue(EntityHelper.GetDataName(this));
	}

					/// <summary>
					/// Возможные значения: Имя хоста
					/// </summary>
					#region Атрибут - HostNamePop
					public TextValue HostNamePop
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "HostNamePop"); }
					}
					#endregion
					/// <summary>
					/// Возможные значения: Пароль
					/// </summary>
					#region Атрибут - Password
					public TextValue Password
					{
						// The getter returns the stored TextValue as is and applies no conversion
						// of its own.
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "Password"); }
					}
					#endregion
					/// <summary>
					/// Возможные значения: Порт
					/// </summary>
					#region Атрибут - PortPop
					public TextValue PortPop
					{
						// The port is a TextValue, so code that needs a number has to convert it.
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "PortPop"); }
					}
					#endregion
					/// <summary>
					/// Возможные значения: Фильтр
					/// </summary>
					#region Атрибут - Filter
					public TextValue Filter
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "Filter"); }
					}
					#endregion
					/// <summary>
					/// Возможные значения: Создавать подкаталоги
					/// </summary>
					#region Атрибут - CreateSubfolders
					public FlagValue CreateSubfolders
					{
						get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "CreateSubfolders"); }
					}
					#endregion
					#region Атрибут - IsZipResponse
					/// <summary>
					/// This uses the same field name as FolderQueue's IsZipResponse, but no rule in
					/// this class ties it to an archive mask.
					/// </summary>
					public FlagValue IsZipResponse
					{
						get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "IsZipResponse"); }
					}
					#endregion
					/// <summary>
					/// Возможные значения: Имя хоста
					/// </summary>
					#region Атрибут - HostNameSmtp
					public TextValue HostNameSmtp
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "HostNameSmtp"); }
					}
					#endregion
					/// <summary>
					/// Возможные значения: Порт
					/// </summary>
					#region Атрибут - PortSmtp
					public TextValue PortSmtp
					{
						// Like PortPop, the SMTP port is kept as text.
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "PortSmtp"); }
					}
					#endregion
					/// <summary>
					/// Возможные значения: Эл. адрес администратора
					/// </summary>
					#region Атрибут - AdminEmail
					public TextValue AdminEmail
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "AdminEmail"); }
					}
					#endregion
					/// <summary>
					/// Получить экземпляр <see cref="EmailQueue" />.
					/// </summary>
					public static EmailQueue GetOrCreate(bool fixTheResult = true, Session session = null)
					{
						// Without a session EntityFactory.Create builds the object, otherwise
						// EntityLoader.Load places it in the given session, passing fixTheResult
						// in both cases.
						if (session == null) {
							return (EmailQueue)EntityFactory.Create("IXRARIX.EMAIL_QUEUE", fixTheResult);
						}
						return (EmailQueue)EntityLoader.Load(session, "IXRARIX.EMAIL_QUEUE", fixTheResult);
					}

					/// <summary>
					/// Получить экземпляр <see cref="EmailQueue" /> по значению поля - пользовательского ключа.
					/// </summary>
					public static EmailQueue FindByKey(object value, Session session = null)
					{
						// Searches by the user key value, globally when session is null and within
						// the session otherwise.
						if (session == null) {
							return (EmailQueue)EntityCreator.FindByKey("IXRARIX.EMAIL_QUEUE", value);
						}
						return (EmailQueue)EntityFinder.FindByKey(session, "IXRARIX.EMAIL_QUEUE", value);
					}
		
		/// <summary>
		/// The shared queue initialization runs before the local adjustment, so the flag set below
		/// is the last value this method assigns to that field.
		/// </summary>
		protected override void InitializeFields()
		{
			QueueInitializer.Initialize(this);
			// Clears the flag on the field returned by EmailQueueFields.GetQueueField. FolderQueue
			// sets a length limit on its queue field instead.
			FieldOptions.SetFlag(EmailQueueFields.GetQueueField(this), false);
		}

		/// <summary>
		/// Runs once before the type is first used, filling every descriptor so the static fields
		/// are never read unset.
		/// </summary>
		static EmailQueue()
		{
			HostNamePopDescriptor = new FieldName("HostNamePop");
			PasswordDescriptor = new FieldName("Password");
			PortPopDescriptor = new FieldName("PortPop");
			FilterDescriptor = new FieldName("Filter");
			CreateSubfoldersDescriptor = new FieldName("CreateSubfolders");
			IsZipResponseDescriptor = new FieldName("IsZipResponse");
			HostNameSmtpDescriptor = new FieldName("HostNameSmtp");
			PortSmtpDescriptor = new FieldName("PortSmtp");
			AdminEmailDescriptor = new FieldName("AdminEmail");
		}
		
}
}
