using System;
using CodeTypes;
using Common.Data;
using CompanySettingsModel;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using TextTypes;
using Types;

namespace DeletionOptions
{

	/// <summary>
	/// Класс IXRARIX.DELETE_SCHET_OPTION.<br />
	/// объект описывает способы идентификации входных данных, на основании которых мы производим удаление записей из базы
	/// </summary>
[Serializable]
public class DeleteSchetOption : PersistentObjectBase
	{

	/// <summary>
	/// Field-name descriptors for this entity. "xPath" starts with a lower-case letter, in the
	/// descriptor and in the getter alike, and both must keep the same spelling.
	/// </summary>
	public static readonly FieldName DeleteSchetOptionIdDescriptor;
	public static readonly FieldName FieldLexemDescriptor;
	public static readonly FieldName XPathDescriptor;
	public static readonly FieldName KeyTypeDescriptor;
	public static readonly FieldName CompanySettingsDescriptor;

	/// <summary>
	/// Инициализация типа <see cref="DeleteSchetOption" />.
	/// </summary>
	public DeleteSchetOption() : base("IXRARIX.DELETE_SCHET_OPTION") { }

	/// <summary>
	/// Инициализация типа <see cref="DeleteSchetOption" />.
	/// </summary>
	protected DeleteSchetOption(string DataName) : base(DataName) { }

	/// <summary>
	/// Инициализация типа <see cref="DeleteSchetOption" />.
	/// </summary>
	protected DeleteSchetOption(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

	/// <summary>
	/// Инициализация типа <see cref="DeleteSchetOption" />.
	/// </summary>
	protected DeleteSchetOption(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

	/// <summary>
	/// Создаёт <see cref="DeleteSchetOption" />.
	/// </summary>
	protected override EntityInstance CreateEntity(ObjectDefinition definition, Session session, object pkValue) { return new DeleteSchetOption(definition, session, pkValue); }

	/// <summary>
	/// Создаёт <see cref="DeleteSchetOption" />.
	/// </summary>
	protected override EntityInstance CloneEntity()
	{
		// The clone keeps only the data name. Fields such as FieldLexem, XPath and KeyType are not
		// copied into it.
		return new DeleteSchetOption(EntityHelper.GetDataName(this));
	}

					#region Атрибут - DeleteSchetOptionId
					public IdValue DeleteSchetOptionId
					{
						// The identifier field is looked up by its string name, and this string
						// must match the name in the static constructor.
						get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "DeleteSchetOptionId"); }
					}
					#endregion
					/// <summary>
					/// лексема поля
					/// </summary>
					#region Атрибут - FieldLexem
					public TextValue FieldLexem
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "FieldLexem"); }
					}
					#endregion
					/// <summary>
					/// путь до поля, которое содержит идентификатор
					/// </summary>
					#region Атрибут - xPath
					public TextValue XPath
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "xPath"); }
					}
					#endregion
					/// <summary>
					/// тип идентификатора
					/// </summary>
					#region Атрибут - KeyType
					public CodeValue KeyType
					{
						// KeyType is a code value, so the allowed identifier types come from its
						// code list, not from this class.
						get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "KeyType"); }
					}
					#endregion
					/// <summary>
					/// Родительская таблица
					/// </summary>
					#region Обратная ссылка - CompanySettings
					public CompanySettings2 CompanySettings
					{
						// The link back to the parent settings record is resolved through
						// ValueConverter from the named field.
						get { return (CompanySettings2)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetParent(this), "CompanySettings")); }
					}
					public void SetCompanySettings(CompanySettings2 value)
					{
						// Sets the parent link through the same field the getter reads.
						ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetParent(this), "CompanySettings"), value);
					}
					#endregion
					/// <summary>
					/// Получить экземпляр <see cref="DeleteSchetOption" />.
					/// </summary>
					public static DeleteSchetOption GetOrCreate(bool fixTheResult = true, Session session = null)
					{
						if (session == null) {
							// Without a session a new instance is created; with one it is loaded
							// in that session.
							return (DeleteSchetOption)EntityFactory.Create("IXRARIX.DELETE_SCHET_OPTION", fixTheResult);
						}
						return (DeleteSchetOption)EntityLoader.Load(session, "IXRARIX.DELETE_SCHET_OPTION", fixTheResult);
					}

					/// <summary>
					/// Получить экземпляр <see cref="DeleteSchetOption" /> по значению поля - пользовательского ключа.
					/// </summary>
					public static DeleteSchetOption FindByKey(object value, Session session = null)
					{
						if (session == null) {
							// Searches by the user key. A session, if given, chooses the
							// session-bound finder.
							return (DeleteSchetOption)EntityCreator.FindByKey("IXRARIX.DELETE_SCHET_OPTION", value);
						}
						return (DeleteSchetOption)EntityFinder.FindByKey(session, "IXRARIX.DELETE_SCHET_OPTION", value);
					}

		/// <summary>
		/// Fills the descriptors once per type. The names must match the strings used in the
		/// getters.
		/// </summary>
		static DeleteSchetOption()
		{
			DeleteSchetOptionIdDescriptor = new FieldName("DeleteSchetOptionId");
			FieldLexemDescriptor = new FieldName("FieldLexem");
			XPathDescriptor = new FieldName("xPath");
			KeyTypeDescriptor = new FieldName("KeyType");
			CompanySettingsDescriptor = new FieldName("CompanySettings");
		}
		
}
}
