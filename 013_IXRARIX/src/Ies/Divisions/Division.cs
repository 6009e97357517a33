using System; // System
using System.Reflection; // System.Reflection.MethodBase
using System.Text; // System.Text.Encoding
using System.Collections.Generic; // System.Collections.Generic.IEnumerable
using System.Xml; // System.Xml.XmlDocument, System.Xml.XmlNode
using System.Runtime.Serialization; // System.Runtime.Serialization.SerializationInfo
using System.ComponentModel; // System.ComponentModel.ListSortDirection

using System.Data; // System.Data.IDbConnection, System.Data.IDbTransaction, System.Data.IDataReader

namespace Ies.Divisions
{
/// <summary>
/// Класс для отделений
/// <br />(IES.MO_DIVISION).
/// </summary>
[Serializable]
public partial class Division : Common.Data.PersistentObjectBase
{
/// <summary>
/// Создаёт экземпляр класса <see cref="Division" />.
/// </summary>
public Division()
: base("IES.MO_DIVISION")
{
}

/// <summary>
/// Создаёт объект производного класса или возвращает данные сохранённого объекта
/// из указанного хранилища данных.
/// </summary>
/// <param name="DataName">Имя хранилища данных</param>
protected Division(string DataName)
: base(DataName)
{
}

/// <summary>
/// Создаёт объект производного класса по ключу.
/// </summary>
/// <param name="od">Описатель набора данных</param>
/// <param name="apartment">Описатель хранилища данных</param>
/// <param name="pkValue">Первичный ключ</param>
protected Division(Data2.ObjectDefinition od,
	Domain.Session apartment,
	object pkValue)
: base(od, apartment, pkValue)
{
}

/// <summary>
/// Инициализирует новый экземпляр класса <see cref="Division" /> со
/// свойствами, заданными параметрами <paramref name="info" /> и <paramref name="context" />.
/// </summary>
/// <param name="info">Объект, содержащий сериализованные данные</param>
/// <param name="context">Контекст сериализации</param>
protected Division(SerializationInfo info, StreamingContext context)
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
// Overridden so records loaded by key come back as Division, as the static getters' casts expect.
return new Division(f, s, ap);
}

/// <summary>
/// Создаёт копию данного экземпляра.
/// </summary>
/// <returns>Объект типа <see cref="EntityModels.EntityInstance" />
/// с копией данного экземпляра</returns>
protected override EntityModels.EntityInstance CreateCopy()
{
// The copy is built from the storage name given by osj, not from this record's key.
return new Division(Runtime2.EntityHelper.osj(this));
}

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DIVISION</c>.
/// Идентификатор поля: <c>MoDivisionID</c>.</para>
/// </summary>
public Types.IdValue GetDivisionId() { return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MoDivisionID"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DIVISION</c>.
/// Идентификатор поля: <c>Code</c>.</para>
/// </summary>
public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetCode() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Code"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DIVISION</c>.
/// Идентификатор поля: <c>Name</c>.</para>
/// </summary>
public __ne48c0643124cfecc19c98cff.TextValue GetName() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Name"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_DIVISION</c>.
/// Идентификатор поля: <c>USL_OK</c>.</para>
/// </summary>
public IesMedicalTerms.MedicalTerm GetUslOk() 
{
// The "USL_OK" value is converted and cast to MedicalTerm; a stored value of another type throws
// here.
return (IesMedicalTerms.MedicalTerm)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "USL_OK"));
}

/// <summary>
/// Установить поле.
/// <para>Идентификатор таблицы: <c>MO_DIVISION</c>.
/// Идентификатор поля: <c>USL_OK</c>.</para>
/// </summary>
public void SetUslOk(IesMedicalTerms.MedicalTerm value) 
{
// The setter and getter share the "USL_OK" field name, which must also match UslOkColumn.
Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "USL_OK"), value);
}

/// <summary>
/// Создаёт объект <see cref="EntityModels.EntityInstance" />
/// представляемого класса или возвращает уже существующий объект.
/// </summary>
/// <param name="f"><c>true</c> - если необходимо создать новый объект, 
/// иначе - <c>false</c></param>
/// <param name="s">Описатель хранилища данных</param>
/// <returns>Объект представляемого класса</returns>
public static Division GetDivision(bool f = true,
	Domain.Session s = null)
{
// A null session uses the default factory; otherwise the record is created or loaded within that
// session.
return (s == null) ?
	(Division)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MO_DIVISION", f) :
	(Division)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.MO_DIVISION", f);
}

/// <summary>
/// Создаёт объект представляемого класса по ключу.
/// </summary>
/// <param name="f">Объект того типа, который заявлен как тип первичного ключа</param>
/// <param name="s">Описатель хранилища данных</param>
/// <returns>Объект представляемого класса</returns>
public static Division GetDivisionByKey(object f,
	Domain.Session s = null)
{
// The key is passed on as given and must already be of the primary key type.
return (s == null) ?
	(Division)Runtime2.EntityCreator.osz("IES.MO_DIVISION", f) :
	(Division)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.MO_DIVISION", f);
}

/// <summary>
/// Code here is a CodeValue, unlike the TextValue code in Department; column names must match the
/// accessor strings above.
/// </summary>
static Division()
{
DivisionIdColumn = new FieldNames.FieldName("MoDivisionID");
CodeColumn = new FieldNames.FieldName("Code");
NameColumn = new FieldNames.FieldName("Name");
UslOkColumn = new FieldNames.FieldName("USL_OK");
}
}
}
