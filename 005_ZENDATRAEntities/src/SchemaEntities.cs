using GEst.Common;
using RaldaVia.Entities;

namespace ZENDATRA.Entities
{
	/// <summary>
	/// Статический класс для регистрации схемы "ZENDATRA" и объектов для пакета
	/// </summary>
	public static class SchemaEntities
	{
		#region Поля
		/// <summary>
		/// Имя схемы
		/// </summary>
		public const string SchemaName = "ZENDATRA";
		#endregion

		#region Регистрация объектов
		/// <summary>
		/// Регистрация создаваемых типов объектов в Starter
		/// </summary>
		/// <param name="starter"></param>
		public static void RegisterObjectTypes(Starter starter)
		{
			// Registration order follows the types the entities depend on: settings and patterns
			// come before links and queues.
			starter.RegisterObjectType(LOAD_SETTINGS._Entity, typeof(LOAD_SETTINGS));
			starter.RegisterObjectType(VERIFICATION_PATTERN._Entity, typeof(VERIFICATION_PATTERN));
			starter.RegisterObjectType(FILE_PATTERN._Entity, typeof(FILE_PATTERN));
			starter.RegisterObjectType(LOAD_SETTINGS_PATTERNS._Entity, typeof(LOAD_SETTINGS_PATTERNS));
			starter.RegisterObjectType(INTEGRATION_QUEUE._Entity, typeof(INTEGRATION_QUEUE));
			// The history entity is mapped to ObjectHistoryRecord, not to
			// INTEGRATION_QUEUE_HISTORY, so its instances have the history commands and not the
			// typed accessors.
			starter.RegisterObjectType(INTEGRATION_QUEUE_HISTORY._Entity, typeof(ObjectHistoryRecord));
		}
		#endregion
	}
}
