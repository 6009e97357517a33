/*
 * Maps one record of the IES.DICTIONARY_BASE definition to a typed object whose five fields are
 * read by name from the instance's field set and cast to id, year-code and month-code values. The
 * two static Fetch overloads create a new instance or fetch one by ID, using either the current
 * master-file session or a given one. The framework then builds the concrete object through
 * CreateInstance or CreateCopy. The static constructor fills the FieldName keys with the same
 * names the getters look up.
 */
namespace Ies.DictionaryBase
{
	using System;
	using System.Data.SqlClient;
	using System.Collections;
	using System.Runtime.Serialization;
	using Common.Data;
	using Data2;
	using Domain;
	using EntityModels;
	using FieldNames;
	using Runtime2;
	using Types;

	[Serializable]
	public partial class DictionaryBase2 : PersistentObjectBase
	{
		public DictionaryBase2() : base("IES.DICTIONARY_BASE")
		{
		}

		protected DictionaryBase2(string DataName) : base(DataName)
		{
		}

		protected DictionaryBase2(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected DictionaryBase2(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Builds the instance for an already-known definition, session and primary key value, so
		/// records the framework loads come back as DictionaryBase2 rather than the base type.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new DictionaryBase2(f, s, ap);
		}

		/// <summary>
		/// The copy takes this instance's data name rather than a fixed string, so it keeps
		/// whatever name a derived constructor passed in.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new DictionaryBase2(EntityHelper.GetDataName(this));
		}

		public IdValue DictionaryBaseId
		{
			get
			{
				// The looked-up name keeps the upper-case "ID" of the stored field, and the cast
				// throws InvalidCastException if the field holds another type.
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DictionaryBaseID");
			}
		}

		public YearCodes.CodeValue YearBegin
		{
			get
			{
				return (YearCodes.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "YearBegin");
			}
		}

		public YearCodes.CodeValue YearEnd
		{
			get
			{
				return (YearCodes.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "YearEnd");
			}
		}

		public MonthCodes.CodeValue MonthBegin
		{
			get
			{
				return (MonthCodes.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MonthBegin");
			}
		}

		public MonthCodes.CodeValue MonthEnd
		{
			get
			{
				return (MonthCodes.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MonthEnd");
			}
		}

		/// <summary>
		/// Создание экземпляра. Обязательно использовать для создания объектов сущностей вместо new.
		/// </summary>
		/// <param name="f">Генерировать ли новый ID записи</param>
		/// <param name="s">Сессия. Если null - используется текущая сессия мастер-файла</param>
		public static DictionaryBase2 Fetch(
			bool f = true, 
			Session s = null
		) {
			// Fetch() with no arguments binds to this overload, since all its parameters have
			// defaults; a null session goes through EntityFactory, any other through EntityLoader
			// inside s.
			if (s == null)
				return (DictionaryBase2)EntityFactory.Create("IES.DICTIONARY_BASE", f);
			else
				return (DictionaryBase2)EntityLoader.Create(s, "IES.DICTIONARY_BASE", f);
		}
	
		/// <summary>
		/// Получение экземпляра по ID.
		/// </summary>
		/// <param name="f">ID записи, экземпляр которой нужно получить.</param>
		/// <param name="s">Сессия. Если null - используется текущая сессия мастер-файла</param>
		public static DictionaryBase2 Fetch(
			object f, 
			Session s = null
		) {
			// Fetch(42) binds here as an ID lookup, but Fetch(true) binds to the creation
			// overload, because a bool argument matches bool exactly.
			if (s == null)
				return (DictionaryBase2)EntityCreator.Fetch("IES.DICTIONARY_BASE", f);
			else
				return (DictionaryBase2)EntityFinder.Fetch(s, "IES.DICTIONARY_BASE", f);
		}

		static DictionaryBase2()
		{
			DictionaryBaseIdKey = new FieldName("DictionaryBaseID");
			YearBeginKey = new FieldName("YearBegin");
			YearEndKey = new FieldName("YearEnd");
			MonthBeginKey = new FieldName("MonthBegin");
			MonthEndKey = new FieldName("MonthEnd");
		}
	}
}
