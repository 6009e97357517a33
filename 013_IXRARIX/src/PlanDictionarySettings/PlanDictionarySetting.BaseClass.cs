/*
 * Defines the persistent detail-settings entity stored under the data name
 * IES.PLAN_DICTIONARY_SETTING, a ClassificationSetting subclass that adds one link back to a
 * PlanDictionary. The link is read and written through the same runtime helpers as in
 * PlanDictionary, with GetMasterValue and SetMasterValue converting between the raw field and the
 * referenced entity. Create15 and Load choose between session-bound and session-free runtime
 * paths, and the CreateInstance overrides return PlanDictionarySetting objects.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace PlanDictionarySettings
{
	/// <summary>
	/// <para xml:lang="ru">Детальные настройки словаря</para>
	/// </summary>
	[Serializable]
	public class PlanDictionarySetting : Classification.ClassificationSetting 
	{
		#region Ctors
	
		/// <summary>
		/// Supplies this type's fixed data name to ClassificationSetting; the protected overloads
		/// let callers pass their own.
		/// </summary>
		public PlanDictionarySetting() : base("IES.PLAN_DICTIONARY_SETTING")
		{
		}
		
		protected PlanDictionarySetting(string DataName) : base(DataName)
		{
		}
		
		protected PlanDictionarySetting(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		protected PlanDictionarySetting(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region DBObject overrides
			
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition od, Domain.Session systemApartment, object ap)
		{
			return new PlanDictionarySetting(od, systemApartment, ap);
		}
		
		protected override EntityModels.EntityInstance CreateInstance()
		{
			return new PlanDictionarySetting(Runtime2.EntityHelper.GetDataName(this));
		}

		#endregion

		#region Properties
				
		/// <summary>
		/// <para xml:lang="ru">Настраиваемый справочник</para>
		/// </summary>
		public PlanDictionaries.PlanDictionary PlanDictionary()
		{
			// GetMasterValue turns the raw field into the referenced PlanDictionary. The literal
			// "PlanDictionary" must match PlanDictionaryField below.
			return (PlanDictionaries.PlanDictionary)Runtime2.ValueConverter.GetMasterValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetMainDataObject(this), "PlanDictionary"));
		}

		public void SetPlanDictionary(PlanDictionaries.PlanDictionary value)
		{
			// Sets only this side of the link; PlanDictionary.SetSetting is a separate write for
			// the reverse field.
			Runtime2.ValueWriter.SetMasterValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetMainDataObject(this), "PlanDictionary"), value);
		}
		
		#endregion
		
		#region Predefined Fields

		public static FieldNames.FieldName PlanDictionaryField = new FieldNames.FieldName("PlanDictionary");
		#endregion
		
		#region Static Methods

		/// <summary>
		/// <para xml:lang="ru">Создает новый экземпляр <see cref="PlanDictionarySetting" /> заряженый из базы</para>
		/// <param name="returningException">Захватывать ли исключения</param>
		/// <param name="s">Рабочая область</param>
		/// <returns>Поздне-связанная ссылка на <see cref="PlanDictionarySetting" /></returns>
		/// </summary>
		public static PlanDictionarySetting Create15(bool returningException = true, Domain.Session s = null)
		{
			// A null session uses EntityFactory, and any other session goes through EntityLoader;
			// returningException is passed unchanged to both.
			if (s == null)
				return (PlanDictionarySetting) Runtime2.EntityFactory.Single("IES.PLAN_DICTIONARY_SETTING", returningException);
			else
				return (PlanDictionarySetting) Runtime2.EntityLoader.GetInstanceFromDb(s, "IES.PLAN_DICTIONARY_SETTING", returningException);
		}

		/// <summary>
		/// <para xml:lang="ru">Создает новый экземпляр <see cref="PlanDictionarySetting" /> заряженый из базы</para>
		/// <param name="id"></param>
		/// <param name="s">Рабочая область</param>
		/// <returns>Поздне-связанная ссылка на <see cref="PlanDictionarySetting" /></returns>
		/// </summary>
		public static PlanDictionarySetting Load(object id, Domain.Session s = null)
		{
			// With a session the lookup goes through EntityFinder, otherwise through
			// EntityCreator. The cast throws InvalidCastException if the id resolves to an object
			// of another type.
			if (s == null)
				return (PlanDictionarySetting) Runtime2.EntityCreator.GetInstance("IES.PLAN_DICTIONARY_SETTING", id);
			else
				return (PlanDictionarySetting) Runtime2.EntityFinder.GetInstance(s, "IES.PLAN_DICTIONARY_SETTING", id);
		}

		#endregion
		
	}
}
