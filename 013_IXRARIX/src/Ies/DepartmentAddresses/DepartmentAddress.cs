using System; // System
using System.Reflection; // System.Reflection.MethodBase
using System.Text; // System.Text.Encoding
using System.Collections.Generic; // System.Collections.Generic.IEnumerable
using System.Xml; // System.Xml.XmlDocument, System.Xml.XmlNode
using System.Runtime.Serialization; // System.Runtime.Serialization.SerializationInfo
using System.ComponentModel; // System.ComponentModel.ListSortDirection

using System.Data; // System.Data.IDbConnection, System.Data.IDbTransaction, System.Data.IDataReader

namespace Ies.DepartmentAddresses
{
/// <summary>
/// Класс для адресов подразделений
/// <br />(IES.MO_DEPARTMENT_ADDRESS).
/// </summary>
[Serializable]
public partial class DepartmentAddress : Common.Data.PersistentObjectBase
{
/// <summary>
/// Создаёт экземпляр класса <see cref="DepartmentAddress" />.
/// </summary>
public DepartmentAddress()
: base("IES.MO_DEPARTMENT_ADDRESS")
{
}

/// <summary>
/// Создаёт объект производного класса или возвращает данные сохранённого объекта
/// из указанного хранилища данных.
/// </summary>
/// <param name="DataName">Имя хранилища данных</param>
protected DepartmentAddress(string DataName)
: base(DataName)
{
}

/// <summary>
/// Создаёт объект производного класса по ключу.
/// </summary>
/// <param name="od">Описатель набора данных</param>
/// <param name="apartment">Описатель хранилища данных</param>
/// <param name="pkValue">Первичный ключ</param>
protected DepartmentAddress(Data2.ObjectDefinition od,
	Domain.Session apartment,
	object pkValue)
: base(od, apartment, pkValue)
{
}

/// <summary>
/// Инициализирует новый экземпляр класса <see cref="DepartmentAddress" /> со
/// свойствами, заданными параметрами <paramref name="info" /> и <paramref name="context" />.
/// </summary>
/// <param name="info">Объект, содержащий сериализованные данные</param>
/// <param name="context">Контекст сериализации</param>
protected DepartmentAddress(SerializationInfo info, StreamingContext context)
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
// Overridden so key-based loading yields DepartmentAddress objects, which the casts in the static
// getters rely on.
return new DepartmentAddress(f, s, ap);
}

/// <summary>
/// Создаёт копию данного экземпляра.
/// </summary>
/// <returns>Объект типа <see cref="EntityModels.EntityInstance" />
/// с копией данного экземпляра</returns>
protected override EntityModels.EntityInstance CreateCopy()
{
// The copy starts from the storage name given by osj for this instance, not from this record's
// key.
return new DepartmentAddress(Runtime2.EntityHelper.osj(this));
}

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT_ADDRESS</c>.
/// Идентификатор поля: <c>MoDepartmentAddressID</c>.</para>
/// </summary>
public Types.IdValue GetDepartmentAddressId() { return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MoDepartmentAddressID"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT_ADDRESS</c>.
/// Идентификатор поля: <c>MoDepartment</c>.</para>
/// </summary>
public Ies.Departments2.Department GetDepartment() 
{
// The "MoDepartment" reference is converted and cast to Department; the cast throws if the stored
// value is of another type.
return (Ies.Departments2.Department)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MoDepartment"));
}

/// <summary>
/// Установить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT_ADDRESS</c>.
/// Идентификатор поля: <c>MoDepartment</c>.</para>
/// </summary>
public void SetDepartment(Ies.Departments2.Department value) 
{
// Uses the same field name as the getter; both must stay in step with DepartmentColumn.
Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MoDepartment"), value);
}

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT_ADDRESS</c>.
/// Идентификатор поля: <c>MoAddress</c>.</para>
/// </summary>
public Addresses.MoAddress GetAddress() 
{
// The "MoAddress" reference is converted and cast to MoAddress, so a stored value of another type
// throws here.
return (Addresses.MoAddress)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MoAddress"));
}

/// <summary>
/// Установить поле.
/// <para>Идентификатор таблицы: <c>MO_DEPARTMENT_ADDRESS</c>.
/// Идентификатор поля: <c>MoAddress</c>.</para>
/// </summary>
public void SetAddress(Addresses.MoAddress value) 
{
// Writes the address reference through the same "MoAddress" field the getter reads.
Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MoAddress"), value);
}

/// <summary>
/// Создаёт объект <see cref="EntityModels.EntityInstance" />
/// представляемого класса или возвращает уже существующий объект.
/// </summary>
/// <param name="f"><c>true</c> - если необходимо создать новый объект, 
/// иначе - <c>false</c></param>
/// <param name="s">Описатель хранилища данных</param>
/// <returns>Объект представляемого класса</returns>
public static DepartmentAddress GetDepartmentAddress(bool f = true,
	Domain.Session s = null)
{
// A null session uses the default factory; otherwise the record is created or loaded inside the
// given session.
return (s == null) ?
	(DepartmentAddress)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MO_DEPARTMENT_ADDRESS", f) :
	(DepartmentAddress)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.MO_DEPARTMENT_ADDRESS", f);
}

/// <summary>
/// Создаёт объект представляемого класса по ключу.
/// </summary>
/// <param name="f">Объект того типа, который заявлен как тип первичного ключа</param>
/// <param name="s">Описатель хранилища данных</param>
/// <returns>Объект представляемого класса</returns>
public static DepartmentAddress GetDepartmentAddressByKey(object f,
	Domain.Session s = null)
{
// The key must already have the primary key type; it is passed through unchanged.
return (s == null) ?
	(DepartmentAddress)Runtime2.EntityCreator.osz("IES.MO_DEPARTMENT_ADDRESS", f) :
	(DepartmentAddress)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.MO_DEPARTMENT_ADDRESS", f);
}

/// <summary>
/// Column names must match the strings used by the accessors above.
/// </summary>
static DepartmentAddress()
{
DepartmentAddressIdColumn = new FieldNames.FieldName("MoDepartmentAddressID");
DepartmentColumn = new FieldNames.FieldName("MoDepartment");
AddressColumn = new FieldNames.FieldName("MoAddress");
}
}
}
