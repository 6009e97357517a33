using GEst.Common;

namespace WELTELIN.Entities
{
	/// <summary>
	/// Регистрация схемы "WELTELIN" и её типов объектов
	/// </summary>
	public static class SchemaEntities
	{
		/// <summary>
		/// Имя схемы
		/// </summary>
		public const string SchemaName = "WELTELIN";

		/// <summary>
		/// Регистрация создаваемых типов объектов в Starter
		/// </summary>
		public static void RegisterObjectTypes(Starter starter)
		{
			starter.RegisterObjectType(ADDHOUSE_TYPES._Entity, typeof(ADDHOUSE_TYPES));
			starter.RegisterObjectType(ADDROBJ._Entity, typeof(ADDROBJ));
			starter.RegisterObjectType(ADDR_OBJ._Entity, typeof(ADDR_OBJ));
			starter.RegisterObjectType(ADDR_OBJ_DIVISION._Entity, typeof(ADDR_OBJ_DIVISION));
			starter.RegisterObjectType(ADDR_OBJ_PARAMS._Entity, typeof(ADDR_OBJ_PARAMS));
			starter.RegisterObjectType(ADDR_OBJ_TYPES._Entity, typeof(ADDR_OBJ_TYPES));
			starter.RegisterObjectType(ADM_HIERARCHY._Entity, typeof(ADM_HIERARCHY));
			starter.RegisterObjectType(DEL_ADDROBJ._Entity, typeof(DEL_ADDROBJ));
			starter.RegisterObjectType(DEL_HOUSE._Entity, typeof(DEL_HOUSE));
			starter.RegisterObjectType(DEL_NORMDOC._Entity, typeof(DEL_NORMDOC));
			starter.RegisterObjectType(DEL_ROOM._Entity, typeof(DEL_ROOM));
			starter.RegisterObjectType(DEL_STEAD._Entity, typeof(DEL_STEAD));
			starter.RegisterObjectType(FullADDR._Entity, typeof(FullADDR));
			starter.RegisterObjectType(FullADDR2._Entity, typeof(FullADDR2));
			starter.RegisterObjectType(GAR_VERSION._Entity, typeof(GAR_VERSION));
			starter.RegisterObjectType(HOUSE._Entity, typeof(HOUSE));
			starter.RegisterObjectType(HOUSES._Entity, typeof(HOUSES));
			starter.RegisterObjectType(HOUSES_PARAMS._Entity, typeof(HOUSES_PARAMS));
			starter.RegisterObjectType(HOUSE_TYPES._Entity, typeof(HOUSE_TYPES));
			starter.RegisterObjectType(MUN_HIERARCHY._Entity, typeof(MUN_HIERARCHY));
			starter.RegisterObjectType(NORMDOC._Entity, typeof(NORMDOC));
			starter.RegisterObjectType(OBJECT_LEVELS._Entity, typeof(OBJECT_LEVELS));
			starter.RegisterObjectType(OPERATION_TYPES._Entity, typeof(OPERATION_TYPES));
			starter.RegisterObjectType(PARAM_TYPES._Entity, typeof(PARAM_TYPES));
			starter.RegisterObjectType(ROOM._Entity, typeof(ROOM));
			starter.RegisterObjectType(WELTELIN_FILE._Entity, typeof(WELTELIN_FILE));
			starter.RegisterObjectType(SteadEntity._Entity, typeof(SteadEntity));
		}
	}
}
