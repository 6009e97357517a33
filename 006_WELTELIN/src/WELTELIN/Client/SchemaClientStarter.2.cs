using WELTELIN.Entities;

namespace WELTELIN.Client
{
	/// <summary>Стартер.</summary>
	public class SchemaClientStarter : AdvanceClientStarter
	{
		#region Constructor
		/// <summary>Конструктор.</summary>
		/// <param name="starter">Стартер клиента.</param>
		public SchemaClientStarter(ClientStarter starter) : base(starter)
		{
		}
		#endregion
		#region Key
		/// <summary>Ключ схемы.</summary>
		/// <returns>Ключ схемы.</returns>
		public override string GetSchemaKey()
		{
			// This key also forms the schema part of the command handler's key in GetModuleInfos.
			return "WELTELIN";
		}
		#endregion
		#region Entities
		/// <summary>Регистрация типов.</summary>
		public override void RegisterEntityTypes()
		{
			// Entity types go into the same ObjectTypes collection as the module types below.
			SchemaEntities.RegisterObjectTypes(ObjectTypes);
		}
		#endregion
		#region GetModuleInfos
		/// <summary>Получить описание модулей.</summary>
		public override void GetModuleInfos()
		{
			ObjectTypes.Add(DictionariesClientModule.Key, typeof(DictionariesClientModule));
			// The handler's key combines the schema key with the class name as a string, so
			// renaming the class or changing the schema key changes the key it is registered
			// under.
			ObjectTypes.Add(new ObjectTypeKey(GetSchemaKey(), "WELTELINClientCommandUIHandler"), typeof(WELTELINClientCommandUIHandler));
			ObjectTypes.Add(AdministratorClientModule.Key, typeof(AdministratorClientModule));
		}
		#endregion
		#region Уведомления планировщика.
		/// <summary>
		/// Уведомление о стадии начала загрузки планировщика заданий.
		/// </summary>
		public override void SchedulerLoadStarted() { }

		/// <summary>
		/// Уведомление о стадии инициализации планировщика заданий.
		/// </summary>
		public override void SchedulerInitialized() { }

		/// <summary>
		/// Уведомление о стадии завершения загрузки планировщика заданий.
		/// </summary>
		public override void SchedulerLoadCompleted() { }
		#endregion
	}
}
