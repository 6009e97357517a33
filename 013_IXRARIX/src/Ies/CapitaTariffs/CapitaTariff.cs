using System; // System
using System.Reflection; // System.Reflection.MethodBase
using System.Text; // System.Text.Encoding
using System.Collections.Generic; // System.Collections.Generic.IEnumerable
using System.Xml; // System.Xml.XmlDocument, System.Xml.XmlNode
using System.Runtime.Serialization; // System.Runtime.Serialization.SerializationInfo
using System.ComponentModel; // System.ComponentModel.ListSortDirection

using System.Data; // System.Data.IDbConnection, System.Data.IDbTransaction, System.Data.IDataReader

namespace Ies.CapitaTariffs
{
/// <summary>
/// Класс для тарифов по подушевому нормативу финансирования
/// <br />(IES.MO_CAPITA_TARIFF).
/// </summary>
[Serializable]
public partial class CapitaTariff : Common.Data.PersistentObjectBase
{
/// <summary>
/// Создаёт экземпляр класса <see cref="CapitaTariff" />.
/// </summary>
public CapitaTariff()
: base("IES.MO_CAPITA_TARIFF")
{
}

/// <summary>
/// Создаёт объект производного класса или возвращает данные сохранённого объекта
/// из указанного хранилища данных.
/// </summary>
/// <param name="DataName">Имя хранилища данных</param>
protected CapitaTariff(string DataName)
: base(DataName)
{
}

/// <summary>
/// Создаёт объект производного класса по ключу.
/// </summary>
/// <param name="od">Описатель набора данных</param>
/// <param name="apartment">Описатель хранилища данных</param>
/// <param name="pkValue">Первичный ключ</param>
protected CapitaTariff(Data2.ObjectDefinition od,
	Domain.Session apartment,
	object pkValue)
: base(od, apartment, pkValue)
{
}

/// <summary>
/// Инициализирует новый экземпляр класса <see cref="CapitaTariff" /> со
/// свойствами, заданными параметрами <paramref name="info" /> и <paramref name="context" />.
/// </summary>
/// <param name="info">Объект, содержащий сериализованные данные</param>
/// <param name="context">Контекст сериализации</param>
protected CapitaTariff(SerializationInfo info, StreamingContext context)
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
// Used by the base class when it materialises a stored record, so records loaded by key come back
// as CapitaTariff rather than the base type; a subclass must override this again or its loaded
// records lose their derived type.
return new CapitaTariff(f, s, ap);
}

/// <summary>
/// Создаёт копию данного экземпляра.
/// </summary>
/// <returns>Объект типа <see cref="EntityModels.EntityInstance" />
/// с копией данного экземпляра</returns>
protected override EntityModels.EntityInstance CreateCopy()
{
// The copy is built through the string constructor, so it starts from whatever osj returns for
// this instance rather than from this object's key; field values are not copied here.
return new CapitaTariff(Runtime2.EntityHelper.osj(this));
}

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_CAPITA_TARIFF</c>.
/// Идентификатор поля: <c>MoCapitaTariffID</c>.</para>
/// </summary>
public Types.IdValue GetCapitaTariffId() { return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MoCapitaTariffID"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_CAPITA_TARIFF</c>.
/// Идентификатор поля: <c>Tariff</c>.</para>
/// </summary>
public __nc5b769568b2452f55dc268ed.MoneyValue GetTariff() { return (__nc5b769568b2452f55dc268ed.MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Tariff"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_CAPITA_TARIFF</c>.
/// Идентификатор поля: <c>DateBegin</c>.</para>
/// </summary>
public b48ed280d5714673a5a2285833469aac.DateValue GetDateBegin() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DateBegin"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_CAPITA_TARIFF</c>.
/// Идентификатор поля: <c>PeopleCount</c>.</para>
/// </summary>
public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetPeopleCount() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PeopleCount"); }

/// <summary>
/// Получить поле.
/// <para>Идентификатор таблицы: <c>MO_CAPITA_TARIFF</c>.
/// Идентификатор поля: <c>Mo</c>.</para>
/// </summary>
public Medical.OrgRegistry.MedicalOrgForm GetMedicalOrganization() 
{
// The stored "Mo" value is converted and then cast, so a value that is not a MedicalOrgForm fails
// with an InvalidCastException here rather than at write time.
return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Mo"));
}

/// <summary>
/// Установить поле.
/// <para>Идентификатор таблицы: <c>MO_CAPITA_TARIFF</c>.
/// Идентификатор поля: <c>Mo</c>.</para>
/// </summary>
public void SetMedicalOrganization(Medical.OrgRegistry.MedicalOrgForm value) 
{
// Writes through the same "Mo" field accessor the getter reads, so the field name must stay
// identical in both methods and in MedicalOrganizationColumn.
Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Mo"), value);
}

/// <summary>
/// Создаёт объект <see cref="EntityModels.EntityInstance" />
/// представляемого класса или возвращает уже существующий объект.
/// </summary>
/// <param name="f"><c>true</c> - если необходимо создать новый объект, 
/// иначе - <c>false</c></param>
/// <param name="s">Описатель хранилища данных</param>
/// <returns>Объект представляемого класса</returns>
public static CapitaTariff GetCapitaTariff(bool f = true,
	Domain.Session s = null)
{
// With no session the record comes from the default factory; with a session it is loaded within
// that session, so objects from the two paths are not tied to the same session.
return (s == null) ?
	(CapitaTariff)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.MO_CAPITA_TARIFF", f) :
	(CapitaTariff)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.MO_CAPITA_TARIFF", f);
}

/// <summary>
/// Создаёт объект представляемого класса по ключу.
/// </summary>
/// <param name="f">Объект того типа, который заявлен как тип первичного ключа</param>
/// <param name="s">Описатель хранилища данных</param>
/// <returns>Объект представляемого класса</returns>
public static CapitaTariff GetCapitaTariffByKey(object f,
	Domain.Session s = null)
{
// The key is passed on untyped; it must match the declared primary key type, because nothing here
// converts or checks it before the cast.
return (s == null) ?
	(CapitaTariff)Runtime2.EntityCreator.osz("IES.MO_CAPITA_TARIFF", f) :
	(CapitaTariff)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.MO_CAPITA_TARIFF", f);
}

/// <summary>
/// Column names here must match the strings used by the accessors above, since both address the
/// same stored fields; renaming one side alone breaks lookups by column.
/// </summary>
static CapitaTariff()
{
CapitaTariffIdColumn = new FieldNames.FieldName("MoCapitaTariffID");
TariffColumn = new FieldNames.FieldName("Tariff");
DateBeginColumn = new FieldNames.FieldName("DateBegin");
PeopleCountColumn = new FieldNames.FieldName("PeopleCount");
MedicalOrganizationColumn = new FieldNames.FieldName("Mo");
}
}
}
