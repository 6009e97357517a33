using System;
using System.Reflection;
using GEst.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Статический класс для регистрации схемы "IES" и объектов для пакета
	/// </summary>
	public static partial class SchemaEntities
	{
		#region Поля
		/// <summary>
		/// Имя схемы
		/// </summary>
		public const string SchemaName = "IES";

		/// <summary>
		/// The schema's other name: some entities and callers write "IXRARIX.X" for "IES.X".
		/// </summary>
		private const string OtherSchemaName = "IXRARIX";
		#endregion

		#region Регистрация объектов
		/// <summary>
		/// Регистрация создаваемых типов объектов в Starter: every entity class of this package
		/// under its _Entity name, and under the same name with the schema's other prefix.
		/// </summary>
		public static void RegisterObjectTypes(Starter starter)
		{
			foreach (Type type in typeof(SchemaEntities).Assembly.GetTypes())
			{
				FieldInfo entity = type.GetField("_Entity", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
				if (type.IsAbstract || entity == null || !entity.IsLiteral || !typeof(BaseObject).IsAssignableFrom(type))
				{
					continue;
				}
				string name = (string)entity.GetRawConstantValue();
				starter.RegisterObjectType(name, type);
				int dot = name.IndexOf('.');
				string schema = name.Substring(0, dot);
				string other = schema == SchemaName ? OtherSchemaName : schema == OtherSchemaName ? SchemaName : null;
				if (other != null)
				{
					starter.RegisterObjectType(other + name.Substring(dot), type);
				}
			}
		}
		#endregion
	}
}
