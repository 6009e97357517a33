using System;
using System.Runtime.Serialization;
using System.Linq.Expressions;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using b1c603af8c644ee58514013cfeecb0ef;
using __ne48c0643124cfecc19c98cff;

namespace Ehr.MetIntro
{
	/// <summary>
	/// Справочник IES.EHR_MET_INTRO.
	/// </summary>
	[Serializable]
	public partial class EhrMetIntro : Common.Data.PersistentObjectBase
	{
		#region Инициализация

		/// <summary>
		/// Конструктор для создания нового экземпляра.
		/// </summary>
		public EhrMetIntro() : base("IES.EHR_MET_INTRO") { }
		
		/// <summary>
		/// Конструктор для хранилища.
		/// </summary>
		/// <param name="DataName">Кодовое имя хранилища данных.</param>
		protected EhrMetIntro(string DataName) : base(DataName) { }
		
		/// <summary>
		/// Конструктор копировальщика.
		/// </summary>
		/// <param name="od">Объект-источник.</param>
		/// <param name="apartment">Пространство, в котором создается объект.</param>
		/// <param name="pkValue">Идентификатор существующего объекта.</param>
		protected EhrMetIntro(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		
		/// <summary>
		/// Конструктор для восстановления после сохранения в файл.
		/// </summary>
		/// <param name="info">Объект для десериализации.</param>
		/// <param name="context">Объект для десериализации.</param>
		protected EhrMetIntro(SerializationInfo info, StreamingContext context) : base(info, context) { }
		
		/// <summary>
		/// Статический конструктор поиска существующего объекта.
		/// </summary>
		/// <param name="f">Возвращать первый объект из выборки.</param>
		/// <param name="s">Пространство, которое содержит этот объект.</param>
		/// <returns>Найденный по коллекции полей объект или первый из выборки, если объектов несколько, либо null, если объект не найден.</returns>
		public static EhrMetIntro Open(bool f = true, Session s = null)
		{
			// A null session routes the lookup through the default path, and a given session
			// routes it through the session-bound loader. Either way the storage name passed must
			// match the one in the public constructor, or the cast to EhrMetIntro can fail.
			if (s == null)
				return (EhrMetIntro) EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.EHR_MET_INTRO", f);
			else return (EhrMetIntro) EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.EHR_MET_INTRO", f);
		}
		
		/// <summary>
		/// Статический конструктор поиска существующего объекта.
		/// </summary>
		/// <param name="f">Критерий объекта: первичный ключ или выражение в поле строкового типа (экземпляр класса StringCondition или Expression{Func{T, bool}}). В выражении нужно явно указывать знак равенства, например: x =&gt; x.Name == &quot;Имя&quot;.</param>
		/// <param name="s">Пространство, которое содержит этот объект.</param>
		/// <returns>Найденный по коллекции полей объект или первый из выборки, если объектов несколько, либо null, если объект не найден.</returns>
		public static EhrMetIntro Open(object f, Session s = null)
		{
			// The criterion is either a primary key or a string-field condition. Lambda conditions
			// must spell out the equality explicitly, for example x => x.Name == "value". A null
			// result means no entry matched.
			if (s == null)
				return (EhrMetIntro) EntityCreator.osz("IES.EHR_MET_INTRO", f);
			else return (EhrMetIntro) EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.EHR_MET_INTRO", f);
		}
		
		/// <summary>
		/// Сгенерировать новую сущность этого класса.
		/// </summary>
		/// <param name="f">Объект для образца.</param>
		/// <param name="s">Пространство, в котором создается объект.</param>
		/// <param name="ap">Идентификатор существующего объекта.</param>
		/// <returns>Сущность.</returns>
		protected override EntityInstance __n257fd5094591df49c3e88436(ObjectDefinition f, Session s, object ap)
		{
			// The base class calls this factory so that loaded rows become EhrMetIntro rather than
			// a generic entity. Returning another type here would break the casts in Open and
			// Parent.
			return new EhrMetIntro(f, s, ap); 
		}
		
		/// <summary>
		/// Создать копию текущего объекта.
		/// </summary>
		/// <returns>Копия текущего объекта.</returns>
		protected override EntityInstance __nfb0a6755f8c573fc3697dc92() 
		{
			// The copy is built from the helper's result, so it shares no field objects with this
			// instance only as far as that helper ensures.
			return new EhrMetIntro(EntityHelper.osj(this));
		}
		
		/// <summary>
		/// The column names must match the stored field names exactly, including case.
		/// EhrMetIntroID is the storage identity, while ID is the catalogue code.
		/// </summary>
		static EhrMetIntro()
		{
			// Keep this name in step with the string used in EhrMetIntroId below.
			EhrMetIntroIdColumn = new FieldName("EhrMetIntroID");
			IdColumn = new FieldName("ID");
			NameRusColumn = new FieldName("NAME_RUS");
			NameEngColumn = new FieldName("NAME_ENG");
			NsiCodeEecColumn = new FieldName("NSI_CODE_EEC");
			NsiElementCodeEecColumn = new FieldName("NSI_ELEMENT_CODE_EEC");
			ParentColumn = new FieldName("PARENT");
		}
		
		#endregion
		#region Управляемые свойства (пакет IES)

		/// <summary>
		/// Значение поля EhrMetIntroID.
		/// </summary>
		public IdValue EhrMetIntroId()
		{
			// The field name string here and the one in the static constructor must agree. A
			// mismatch surfaces only at runtime.
			return (IdValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EhrMetIntroID");
		}

		/// <summary>
		/// Значение поля ID.
		/// </summary>
		public CodeValue Id()
		{
			return (CodeValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ID");
		}

		/// <summary>
		/// Значение поля NAME_RUS.
		/// </summary>
		public TextValue NameRus()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NAME_RUS");
		}

		/// <summary>
		/// Значение поля NAME_ENG.
		/// </summary>
		public TextValue NameEng()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NAME_ENG");
		}

		/// <summary>
		/// Значение поля NSI_CODE_EEC.
		/// </summary>
		public TextValue NsiCodeEec()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NSI_CODE_EEC");
		}

		/// <summary>
		/// Значение поля NSI_ELEMENT_CODE_EEC.
		/// </summary>
		public TextValue NsiElementCodeEec()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NSI_ELEMENT_CODE_EEC");
		}

		/// <summary>
		/// Родительский объект.
		/// </summary>
		public EhrMetIntro Parent()
		{
			// PARENT stores a reference that is converted back into an entry of this same
			// catalogue, so the hierarchy is self-referencing. An empty reference yields whatever
			// the converter returns for it.
			return (EhrMetIntro) ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PARENT"));
		}

		/// <summary>
		/// Установить родительский объект.
		/// </summary>
		/// <param name="value">Родительский объект.</param>
		public void SetParent(EhrMetIntro value)
		{
			// Writing goes through the same PARENT field object that Parent reads, so the new
			// value is seen by later Parent calls on this instance.
			ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PARENT"), value);
		}

		#endregion
	}
}
