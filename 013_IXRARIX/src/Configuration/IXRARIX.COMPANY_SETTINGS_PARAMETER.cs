/*
 * Maps one key/value parameter row that belongs to a company settings record, stored under the
 * data name "IXRARIX.COMPANY_SETTINGS_PARAMETER". Each property getter fetches a named field from
 * the object returned by EntityAccess.GetParent(this), so the string literals in the getters must
 * match the names in the static FieldName descriptors. The framework builds instances through the
 * CreateEntity and CloneEntity overrides. Callers get them through GetOrCreate or FindByKey, which
 * take a sessionless path when no Session is passed and a session-bound path otherwise.
 * SetCompanySettings is the one setter declared here.
 */
using System;
using Common.Data;
using CompanySettingsModel;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using TextTypes;
using Types;

namespace Configuration
{

	/// <summary>
	/// Класс IXRARIX.COMPANY_SETTINGS_PARAMETER.<br />
	/// Параметры настроек компаний
	/// </summary>
[Serializable]
public class CompanySettingsParameter : PersistentObjectBase
	{

	/// <summary>
	/// Descriptors are assigned once in the static constructor and carry the same field names the
	/// getters use as strings, including "CompanySettingsParameterID", which differs from the
	/// property name ParameterId.
	/// </summary>
	public static readonly FieldName ParameterIdDescriptor;
	public static readonly FieldName ParamKeyDescriptor;
	public static readonly FieldName ParamValueDescriptor;
	public static readonly FieldName CommentDescriptor;
	public static readonly FieldName CompanySettingsDescriptor;

	/// <summary>
	/// Инициализация типа <see cref="CompanySettingsParameter" />.
	/// </summary>
	public CompanySettingsParameter() : base("IXRARIX.COMPANY_SETTINGS_PARAMETER") { }

	/// <summary>
	/// Инициализация типа <see cref="CompanySettingsParameter" />.
	/// </summary>
	protected CompanySettingsParameter(string DataName) : base(DataName) { }

	/// <summary>
	/// Инициализация типа <see cref="CompanySettingsParameter" />.
	/// </summary>
	protected CompanySettingsParameter(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

	/// <summary>
	/// Инициализация типа <see cref="CompanySettingsParameter" />.
	/// </summary>
	protected CompanySettingsParameter(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

	/// <summary>
	/// Создаёт <see cref="CompanySettingsParameter" />.
	/// </summary>
	protected override EntityInstance CreateEntity(ObjectDefinition definition, Session session, object pkValue) { return new CompanySettingsParameter(definition, session, pkValue); }

	/// <summary>
	/// Создаёт <see cref="CompanySettingsParameter" />.
	/// </summary>
	protected override EntityInstance CloneEntity()
	{
		// The copy is built from this instance's data name rather than the default literal, so an
		// object created through the protected string constructor keeps that name in its clone.
		return new CompanySettingsParameter(EntityHelper.GetDataName(this));
	}

					/// <summary>
					/// ИД параметра
					/// </summary>
					#region Атрибут - CompanySettingsParameterID
					public IdValue ParameterId
					{
						// The stored field is "CompanySettingsParameterID", so renaming the
						// property does not change which field is read.
						get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "CompanySettingsParameterID"); }
					}
					#endregion
					/// <summary>
					/// Ключ параметра
					/// </summary>
					#region Атрибут - ParamKey
					public TextValue ParamKey
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "ParamKey"); }
					}
					#endregion
					/// <summary>
					/// Значение параметра
					/// </summary>
					#region Атрибут - ParamValue
					public TextValue ParamValue
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "ParamValue"); }
					}
					#endregion
					/// <summary>
					/// Комментарий
					/// </summary>
					#region Атрибут - Comment
					public TextValue Comment
					{
						get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetParent(this), "Comment"); }
					}
					#endregion
					/// <summary>
					/// Ссылка на таблицу COMPANY_SETTINGS
					/// </summary>
					#region Обратная ссылка - CompanySettings
					public CompanySettings2 CompanySettings
					{
						// The stored field holds a reference value. ValueConverter.ToEntity
						// resolves it to an entity before the cast to CompanySettings2.
						get { return (CompanySettings2)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetParent(this), "CompanySettings")); }
					}
					/// <summary>
					/// Writes through the same "CompanySettings" field the getter reads, so a later
					/// read of CompanySettings returns the entity resolved from this value.
					/// </summary>
					public void SetCompanySettings(CompanySettings2 value)
					{
						ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetParent(this), "CompanySettings"), value);
					}
					#endregion
					/// <summary>
					/// Получить экземпляр <see cref="CompanySettingsParameter" />.
					/// </summary>
					public static CompanySettingsParameter GetOrCreate(bool fixTheResult = true, Session session = null)
					{
						// With no session, a new object comes from EntityFactory.Create. With a
						// session, EntityLoader.Load ties it to that session. fixTheResult is
						// passed unchanged in both cases.
						if (session == null) {
							return (CompanySettingsParameter)EntityFactory.Create("IXRARIX.COMPANY_SETTINGS_PARAMETER", fixTheResult);
						}
						return (CompanySettingsParameter)EntityLoader.Load(session, "IXRARIX.COMPANY_SETTINGS_PARAMETER", fixTheResult);
					}

					/// <summary>
					/// Получить экземпляр <see cref="CompanySettingsParameter" /> по значению поля - пользовательского ключа.
					/// </summary>
					public static CompanySettingsParameter FindByKey(object value, Session session = null)
					{
						// Looks up by the user key value. Without a session
						// EntityCreator.FindByKey is used, otherwise EntityFinder.FindByKey
						// searches within the given session.
						if (session == null) {
							return (CompanySettingsParameter)EntityCreator.FindByKey("IXRARIX.COMPANY_SETTINGS_PARAMETER", value);
						}
						return (CompanySettingsParameter)EntityFinder.FindByKey(session, "IXRARIX.COMPANY_SETTINGS_PARAMETER", value);
					}

		/// <summary>
		/// Runs once before the type is first used, so the descriptors are set before any caller
		/// reads them.
		/// </summary>
		static CompanySettingsParameter()
		{
			ParameterIdDescriptor = new FieldName("CompanySettingsParameterID");
			ParamKeyDescriptor = new FieldName("ParamKey");
			ParamValueDescriptor = new FieldName("ParamValue");
			CommentDescriptor = new FieldName("Comment");
			CompanySettingsDescriptor = new FieldName("CompanySettings");
		}
		
}
}
