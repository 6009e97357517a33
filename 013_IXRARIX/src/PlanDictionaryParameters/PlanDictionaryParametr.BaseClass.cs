using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace PlanDictionaryParameters
{
	/// <summary>
	/// <para xml:lang="ru">IES - БК - Расчет сметы укрупненным методом - Общ</para>
	/// </summary>
	[Serializable]
	public class PlanDictionaryParameter : PlanDictionaries.PlanDictionary 
	{
		#region Ctors
	
		/// <summary>
		/// This binds the parameter entity to "IES.PLAN_DICTIONARY_PARAMETR", the name used by
		/// Create13 and Load2, while it inherits every dictionary field.
		/// </summary>
		public PlanDictionaryParameter() : base("IES.PLAN_DICTIONARY_PARAMETR")
		{
		}
		
		protected PlanDictionaryParameter(string DataName) : base(DataName)
		{
		}
		
		/// <summary>
		/// The key and session go straight to PlanDictionary, which passes them on to the
		/// persistence base.
		/// </summary>
		protected PlanDictionaryParameter(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		protected PlanDictionaryParameter(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region DBObject overrides
			
		/// <summary>
		/// The override is needed because the inherited one would build a plain PlanDictionary, and
		/// the casts in Create13 and Load2 would then fail.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition od, Domain.Session systemApartment, object ap)
		{
			return new PlanDictionaryParameter(od, systemApartment, ap);
		}
		
		protected override EntityModels.EntityInstance CreateInstance()
		{
			return new PlanDictionaryParameter(Runtime2.EntityHelper.GetDataName(this));
		}

		#endregion

		#region Properties
				

		#endregion
		
		#region Predefined Fields

		#endregion
		
		#region Static Methods

		/// <summary>
		/// <para xml:lang="ru">Создает новый экземпляр <see cref="PlanDictionaryParameter" /> заряженый из базы</para>
		/// <param name="returningException">Захватывать ли исключения</param>
		/// <param name="s">Рабочая область</param>
		/// <returns>Поздне-связанная ссылка на <see cref="PlanDictionaryParameter" /></returns>
		/// </summary>
		public static PlanDictionaryParameter Create13(bool returningException = true, Domain.Session s = null)
		{
			// This has the same session split as PlanDictionary.Create, but with this class's data
			// name, so the result is cast to PlanDictionaryParameter.
			if (s == null)
				return (PlanDictionaryParameter) Runtime2.EntityFactory.Single("IES.PLAN_DICTIONARY_PARAMETR", returningException);
			else
				return (PlanDictionaryParameter) Runtime2.EntityLoader.GetInstanceFromDb(s, "IES.PLAN_DICTIONARY_PARAMETR", returningException);
		}

		/// <summary>
		/// <para xml:lang="ru">Создает новый экземпляр <see cref="PlanDictionaryParameter" /> заряженый из базы</para>
		/// <param name="id"></param>
		/// <param name="s">Рабочая область</param>
		/// <returns>Поздне-связанная ссылка на <see cref="PlanDictionaryParameter" /></returns>
		/// </summary>
		public static PlanDictionaryParameter Load2(object id, Domain.Session s = null)
		{
			// Static Load on the base class still loads under the dictionary's name; this method
			// is the one that returns a parameter instance.
			if (s == null)
				return (PlanDictionaryParameter) Runtime2.EntityCreator.GetInstance("IES.PLAN_DICTIONARY_PARAMETR", id);
			else
				return (PlanDictionaryParameter) Runtime2.EntityFinder.GetInstance(s, "IES.PLAN_DICTIONARY_PARAMETR", id);
		}

		#endregion
		
	}
}
