/*
 * Extends FILE and declares only a "LoadHistory" link name, a description, its entity name and a
 * matching accessor. All behaviour, constructors included, comes from FILE.
 */
using System;
using RaldaVia.Common;
using RaldaVia.Entities;
using System.Data.SqlTypes;
using System.Web.Script.Serialization;
using IXRARIX.Common;

namespace IXRARIX.Entities
{
	#region LOAD_HISTORY_FILE
	[Serializable]
	public class LOAD_HISTORY_FILE : FILE
	{

		#region Объявление полей
		public const string pLoadHistory = "LoadHistory";
		#endregion

		#region Объявление дополнительных полей
		public const string ObjectDescription = "Загруженный файл";
		public const string _Entity = "IES.LOAD_HISTORY_FILE";
		#endregion


		#region Статические методы для работы с данными предопределенных типов

		#region Схема данных
		/// <summary>
		/// The literal repeats pLoadHistory and must change together with it.
		/// </summary>
		public static readonly ASTChangeAccessor sipLoadHistory = new ASTChangeAccessor("LoadHistory");
		#endregion

		#endregion

	}
	#endregion
}
