/*
 * Defines the persistent plan dictionary entity stored under the data name IES.PLAN_DICTIONARY,
 * with its identifier, code, name, validity dates and a link to a PlanDictionarySetting. Each
 * getter reads a named field from the entity's main data object, and the static FieldName members
 * repeat those names. Instances come from Create and Load, which pick a session-bound or
 * session-free path, or from the CreateInstance overrides.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace PlanDictionaries
{
	/// <summary>
	/// <para xml:lang="ru">Словарь плана/нормативов НИОКР</para>
	/// </summary>
	[Serializable]
	public class PlanDictionary : Common.Data.PersistentObjectBase 
	{
		#region Ctors
	
		/// <summary>
		/// Fixes the data name to IES.PLAN_DICTIONARY; subclasses such as PlanDictionaryParameter
		/// use the protected string overload to supply their own.
		/// </summary>
		public PlanDictionary() : base("IES.PLAN_DICTIONARY")
		{
		}
		
		protected PlanDictionary(string DataName) : base(DataName)
		{
		}
		
		/// <summary>
		/// CreateInstance builds through this constructor, so a subclass needs its own override to
		/// get its own type back.
		/// </summary>
		protected PlanDictionary(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		/// <summary>
		/// Deserialization constructor for the [Serializable] type; it only forwards to the base.
		/// </summary>
		protected PlanDictionary(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region DBObject overrides
			
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition od, Domain.Session systemApartment, object ap)
		{
			return new PlanDictionary(od, systemApartment, ap);
		}
		
		protected override EntityModels.EntityInstance CreateInstance()
		{
			// Uses the data name obtained from this instance rather than the literal used by the
			// public constructor.
			return new PlanDictionary(Runtime2.EntityHelper.GetDataName(this));
		}

		#endregion

		#region Properties
				
		/// <summary>
		/// <para xml:lang="ru">Идентификатор словаря</para>
		/// </summary>
		public Types.IdValue PlanDictionaryId()
		{
			// Each accessor re-reads the main data object on every call and casts the raw field to
			// its value type. A field stored with another type makes the cast throw
			// InvalidCastException.
			return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetMainDataObject(this), "PlanDictionaryID");
		}

		/// <summary>
		/// <para xml:lang="ru">Код словаря</para>
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue Code()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetMainDataObject(this), "Code");
		}

		/// <summary>
		/// <para xml:lang="ru">Название словаря</para>
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue Name()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetMainDataObject(this), "Name");
		}

		/// <summary>
		/// <para xml:lang="ru">Дата начала актуальности справочника</para>
		/// </summary>
		public b48ed280d5714673a5a2285833469aac.DateValue DateBegin()
		{
			return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetMainDataObject(this), "DateBegin");
		}

		/// <summary>
		/// <para xml:lang="ru">Дата окончания актуальности справочника</para>
		/// </summary>
		public b48ed280d5714673a5a2285833469aac.DateValue DateEnd()
		{
			return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetMainDataObject(this), "DateEnd");
		}
		
		/// <summary>
		/// <para xml:lang="ru">Settings</para>
		/// </summary>
		public PlanDictionarySettings.PlanDictionarySetting Setting()
		{
			// The setting is a reference to another entity, so GetMasterValue turns the raw field
			// into that object before the cast.
			return (PlanDictionarySettings.PlanDictionarySetting)Runtime2.ValueConverter.GetMasterValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetMainDataObject(this), "PlanDictionarySetting"));
		}

		public void SetSetting(PlanDictionarySettings.PlanDictionarySetting value)
		{
			// Writes only this object's link; PlanDictionarySetting keeps its own PlanDictionary
			// field with a separate setter.
			Runtime2.ValueWriter.SetMasterValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetMainDataObject(this), "PlanDictionarySetting"), value);
		}
		
		#endregion
		
		#region Predefined Fields

		/// <summary>
		/// These strings must stay identical to the literals used by the accessors above.
		/// </summary>
		public static FieldNames.FieldName PlanDictionaryIDField = new FieldNames.FieldName("PlanDictionaryID");
		public static FieldNames.FieldName CodeField = new FieldNames.FieldName("Code");
		public static FieldNames.FieldName NameField = new FieldNames.FieldName("Name");
		public static FieldNames.FieldName DateBeginField = new FieldNames.FieldName("DateBegin");
		public static FieldNames.FieldName DateEndField = new FieldNames.FieldName("DateEnd");
		public static FieldNames.FieldName PlanDictionarySettingField = new FieldNames.FieldName("PlanDictionarySetting");
		#endregion
		
		#region Static Methods

		/// <summary>
		/// <para xml:lang="ru">Создает новый экземпляр <see cref="PlanDictionary" /> заряженый из базы</para>
		/// <param name="returningException">Захватывать ли исключения</param>
		/// <param name="s">Рабочая область</param>
		/// <returns>Поздне-связанная ссылка на <see cref="PlanDictionary" /></returns>
		/// </summary>
		public static PlanDictionary Create(bool returningException = true, Domain.Session s = null)
		{
			// A null session takes the EntityFactory path, and any other session loads through
			// EntityLoader. In both cases returningException is passed through unchanged.
			if (s == null)
				return (PlanDictionary) Runtime2.EntityFactory.Single("IES.PLAN_DICTIONARY", returningException);
			else
				return (PlanDictionary) Runtime2.EntityLoader.GetInstanceFromDb(s, "IES.PLAN_DICTIONARY", returningException);
		}

		/// <summary>
		/// <para xml:lang="ru">Создает новый экземпляр <see cref="PlanDictionary" /> заряженый из базы</para>
		/// <param name="id"></param>
		/// <param name="s">Рабочая область</param>
		/// <returns>Поздне-связанная ссылка на <see cref="PlanDictionary" /></returns>
		/// </summary>
		public static PlanDictionary Load(object id, Domain.Session s = null)
		{
			// Uses the same session split as Create, keyed by id. The cast passes a null result
			// through, and a non-null object of another type throws InvalidCastException.
			if (s == null)
				return (PlanDictionary) Runtime2.EntityCreator.GetInstance("IES.PLAN_DICTIONARY", id);
			else
				return (PlanDictionary) Runtime2.EntityFinder.GetInstance(s, "IES.PLAN_DICTIONARY", id);
		}

		#endregion
		
	}
}
