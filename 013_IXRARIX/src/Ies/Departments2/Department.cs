using System; // System
using System.Reflection; // System.Reflection.MethodBase
using System.Text; // System.Text.Encoding
using System.Collections.Generic; // System.Collections.Generic.IEnumerable
using System.Xml; // System.Xml.XmlDocument, System.Xml.XmlNode
using System.Runtime.Serialization; // System.Runtime.Serialization.SerializationInfo
using System.ComponentModel; // System.ComponentModel.ListSortDirection

using System.Data; // System.Data.IDbConnection, System.Data.IDbTransaction, System.Data.IDataReader

namespace Ies.Departments2
{
/// <summary>
/// Класс для подразделений медицинской организации
/// <br />(IES.MO_DEPARTMENT).
/// </summary>
[Serializable]
public partial class Department : Common.Data.PersistentObjectBase
{
/// <summary>
/// Создаёт экземпляр класса <see cref="Department" />.
/// </summary>
public Department()
: base("IES.MO_DEPARTMENT")
{
}

/// <summary>
/// Создаёт объект производного класса или возвращает данные сохранённого объекта
/// из указанного хранилища данных.
/// </summary>
/// <param name="DataName">Имя хранилища данных</param>
protected Department(string DataName)
: base(DataName)
{
}

/// <summary>
/// Создаёт объект производного класса по ключу.
/// </summary>
/// <param name="od">Описатель набора данных</param>
/// <param name="apartment">Описатель хранилища данных</param>
/// <param name="pkValue">Первичный ключ</param>
protected Department(Data2.ObjectDefinition od,
	Domain.Session apartment,
	object pkValue)
: base(od, apartment, pkValue)
{
}

/// <summary>
/// Инициализирует новый экземпляр класса <see cref="Department" /> со
/// свойствами, заданными параметрами <paramref name="info" /> и <paramref name="context" />.
/// </summary>
/// <param name="info">Объект, содержащий сериализованные данные</param>
/// <param name="context">Контекст сериализации</param>
protected Department(SerializationInfo info, StreamingContext context)
: base(info, context)
{
}

/// <summary>
/// Создаёт объект представляемого класса по ключу.
/// </summary>
/// <param name="f">Описатель набора данных</param>
/// <param name="s">Описатель хранилища данных</param>
/// <param name="ap">Первичный ключ</param>
/// <returns>Объект представляемого класса</returns>
protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f,
	Domain.Session s,
	object ap)
{
// Overridden so that records the base class creates by key are Department instances, which the
// casts in the static getters depend on.
return new Department(f, s, ap);
}

/// <summary>
/// Создаёт копию данного экземпляра.
/// </summary>
/// <returns>Объект типа <see cref="EntityModels.EntityInstance" />
/// с копией данного экземпляра</returns>
protected override EntityModels.EntityInstance CreateCopy()
{
// Builds the copy from the storage name that osj gives for this instance, not from its key, so the
// copy does not carry this record's identity by construction.
return new Department(Runtime2.EntityHelper.osj(this));
}

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>MoDepartmentID</c>.</para>
/// </summary>
public Types.IdValue GetDepartmentId() { return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MoDepartmentID"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>Code</c>.</para>
/// </summary>
public __ne48c0643124cfecc19c98cff.TextValue GetCode() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Code"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>Name</c>.</para>
/// </summary>
public __ne48c0643124cfecc19c98cff.TextValue GetName() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Name"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>Address</c>.</para>
/// </summary>
public __ne48c0643124cfecc19c98cff.TextValue GetAddress() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Address"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>ShortName</c>.</para>
/// </summary>
public __ne48c0643124cfecc19c98cff.TextValue GetShortName() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ShortName"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>Fam_ruk_sp</c>.</para>
/// </summary>
public __ne48c0643124cfecc19c98cff.TextValue GetHeadFamilyName() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Fam_ruk_sp"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>Im_ruk_sp</c>.</para>
/// </summary>
public __ne48c0643124cfecc19c98cff.TextValue GetHeadFirstName() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Im_ruk_sp"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>Ot_ruk_sp</c>.</para>
/// </summary>
public __ne48c0643124cfecc19c98cff.TextValue GetHeadMiddleName() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Ot_ruk_sp"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>Phone_sp</c>.</para>
/// </summary>
public __ne48c0643124cfecc19c98cff.TextValue GetPhone() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Phone_sp"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>Mo</c>.</para>
/// </summary>
public Medical.OrgRegistry.MedicalOrgForm GetMedicalOrganization() 
{
// Converts the stored "Mo" reference and casts it; a stored value of another type throws here, not
// when it was written.
return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Mo"));
}

/// <summary>
/// Установить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>Mo</c>.</para>
/// </summary>
public void SetMedicalOrganization(Medical.OrgRegistry.MedicalOrgForm value) 
{
// The setter and getter both go through the "Mo" field name; changing it in one place only would
// make writes and reads address different fields.
Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Mo"), value);
}

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>MoLicenses</c>.</para>
/// </summary>
public __nef40760483bc017dbaefce9e.EntityCollection GetLicenses() { return (__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MoLicenses"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT</c>.
/// Идентификатор поля: <c>MoDepartmentAddresss</c>.</para>
/// </summary>
public __nef40760483bc017dbaefce9e.EntityCollection GetDepartmentAddresses() { return (__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MoDepartmentAddresss"); }

/// <summary>
/// Создаёт объект <see cref="EntityModels.EntityInstance" />
/// представляемого класса или возвращает уже существующий объект.
/// </summary>
/// <param name="f"><c>true</c> - если необходимо создать новый объект, 
/// иначе - <c>false</c></param>
/// <param name="s">Описатель хранилища данных</param>
/// <returns>Объект представляемого класса</returns>
public static Department GetDepartment(bool f = true,
	Domain.Session s = null)
{
// The session decides the source: null uses the default factory, otherwise the record is loaded
// inside the given session, so pass the same session to keep related records together.
return (s == null) ?
	(Department)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MO_DEPARTMENT", f) :
	(Department)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.MO_DEPARTMENT", f);
}

/// <summary>
/// Создаёт объект представляемого класса по ключу.
/// </summary>
/// <param name="f">Объект того типа, который заявлен как тип первичного ключа</param>
/// <param name="s">Описатель хранилища данных</param>
/// <returns>Объект представляемого класса</returns>
public static Department GetDepartmentByKey(object f,
	Domain.Session s = null)
{
// The key is an untyped object and must already be of the primary key type; a mismatched key is
// not converted here and the result is cast to Department.
return (s == null) ?
	(Department)Runtime2.EntityCreator.osz("IES.MO_DEPARTMENT", f) :
	(Department)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.MO_DEPARTMENT", f);
}

/// <summary>
/// These names must equal the strings in the accessors above, including "MoDepartmentAddresss" with
/// its triple s, or column based lookups miss the field.
/// </summary>
static Department()
{
DepartmentIdColumn = new FieldNames.FieldName("MoDepartmentID");
CodeColumn = new FieldNames.FieldName("Code");
NameColumn = new FieldNames.FieldName("Name");
AddressColumn = new FieldNames.FieldName("Address");
ShortNameColumn = new FieldNames.FieldName("ShortName");
HeadFamilyNameColumn = new FieldNames.FieldName("Fam_ruk_sp");
HeadFirstNameColumn = new FieldNames.FieldName("Im_ruk_sp");
HeadMiddleNameColumn = new FieldNames.FieldName("Ot_ruk_sp");
PhoneColumn = new FieldNames.FieldName("Phone_sp");
MedicalOrganizationColumn = new FieldNames.FieldName("Mo");
// Licences and addresses are collection fields read through the same accessor as scalar fields and
// have no setters in this class.
LicensesColumn = new FieldNames.FieldName("MoLicenses");
DepartmentAddressesColumn = new FieldNames.FieldName("MoDepartmentAddresss");
}
}
}
