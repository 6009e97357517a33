/*
 * Gives typed, read-only access to one IES.DICTIONARY_TYPE record: its id, description, code and
 * the DictionaryLists collection, each looked up by field name and cast. Instances are created, or
 * fetched by ID, through the static Fetch overloads, with or without an explicit session. The
 * framework builds them through CreateInstance and CreateCopy.
 */
namespace Ies.DictionaryType
{
	using System;
	using System.Data.SqlClient;
	using System.Runtime.Serialization;
	using Common.Data;
	using Data2;
	using Domain;
	using EntityCollections;
	using EntityModels;
	using FieldNames;
	using Runtime2;
	using TextValues;
	using Types;

	[Serializable]
	public partial class DictionaryType2 : PersistentObjectBase
	{
		public DictionaryType2() : base("IES.DICTIONARY_TYPE")
		{
		}

		protected DictionaryType2(string DataName) : base(DataName)
		{
		}

		protected DictionaryType2(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected DictionaryType2(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Called by the framework with a definition, session and key, so that loaded records are
		/// typed as DictionaryType2.
		/// </summary>
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new DictionaryType2(f, s, ap);
		}

		protected override EntityInstance CreateCopy()
		{
			return new DictionaryType2(EntityHelper.GetDataName(this));
		}

		public IdValue DictionaryTypeId
		{
			get
			{
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DictionaryTypeID");
			}
		}

		public TextValue Description
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Description");
			}
		}

		public TextValue Code
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");
			}
		}

		public EntityCollection DictionaryLists
		{
			get
			{
				// The field holds a related collection rather than a single value, and its name
				// must match DictionaryListsKey set in the static constructor.
				return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "DictionaryLists");
			}
		}

		/// <summary>
		/// Создание экземпляра. Обязательно использовать для создания объектов сущностей вместо new.
		/// </summary>
		/// <param name="f">Генерировать ли новый ID записи</param>
		/// <param name="s">Сессия. Если null - используется текущая сессия мастер-файла</param>
		public static DictionaryType2 Fetch(
			bool f = true, 
			Session s = null
		) {
			// Fetch(false) stays on this overload rather than the by-ID one, because a bool
			// argument matches bool exactly.
			if (s == null)
				return (DictionaryType2)EntityFactory.Create("IES.DICTIONARY_TYPE", f);
			else
				return (DictionaryType2)EntityLoader.Create(s, "IES.DICTIONARY_TYPE", f);
		}
	
		/// <summary>
		/// Получение экземпляра по ID.
		/// </summary>
		/// <param name="f">ID записи, экземпляр которой нужно получить.</param>
		/// <param name="s">Сессия. Если null - используется текущая сессия мастер-файла</param>
		public static DictionaryType2 Fetch(
			object f, 
			Session s = null
		) {
			if (s == null)
				return (DictionaryType2)EntityCreator.Fetch("IES.DICTIONARY_TYPE", f);
			else
				return (DictionaryType2)EntityFinder.Fetch(s, "IES.DICTIONARY_TYPE", f);
		}

		/// <summary>
		/// Runs once before the type is first used and sets each key to the same string its getter
		/// looks up, so renaming a stored field means changing both places.
		/// </summary>
		static DictionaryType2()
		{
			DictionaryTypeIdKey = new FieldName("DictionaryTypeID");
			DescriptionKey = new FieldName("Description");
			CodeKey = new FieldName("Code");
			DictionaryListsKey = new FieldName("DictionaryLists");
		}
	}
}
