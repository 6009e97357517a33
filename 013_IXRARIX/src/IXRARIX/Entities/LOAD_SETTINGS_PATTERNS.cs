/*
 * Typed wrapper for the link entity "IES.LOAD_SETTINGS_PATTERNS". Each record pairs one
 * LOAD_SETTINGS object with one VERIFICATION_PATTERN object and has its own integer ID. Both links
 * are exposed as settable properties backed by the Value of a link field. Instances come from the
 * CreateInstance overrides or from the static GetInstance methods, which use the given apartment,
 * or the static DataObject factory when none is given.
 */
using System;
using RaldaVia.Common;
using RaldaVia.Entities;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Data.SqlTypes;
using System.Web.Script.Serialization;
using IXRARIX.Common;

namespace IXRARIX.Entities
{
	#region LOAD_SETTINGS_PATTERNS
	[Serializable]
	public class LOAD_SETTINGS_PATTERNS : IESDataObject
	{

		#region Объявление аттрибутов
		/// <summary>
		/// Name of the record's own ID attribute, used as the indexer key by
		/// LoadSettingsPatternsID.
		/// </summary>
		public const string aLoadSettingsPatternsID = "LoadSettingsPatternsID";
		#endregion

		#region Объявление полей
		public const string pLoadSettings = "LoadSettings";
		/// <summary>
		/// Same link name that FILE_PATTERN uses for its verification pattern.
		/// </summary>
		public const string pVerificationPattern = "VerificationPattern";
		#endregion

		#region Объявление дополнительных полей
		public const string ObjectDescription = "Загрузка настроек паттернов";
		public const string _Entity = "IES.LOAD_SETTINGS_PATTERNS";
		#endregion

		#region Конструкторы

		/// <summary>
		/// Passes the entity name as a literal, which equals _Entity.
		/// </summary>
		public LOAD_SETTINGS_PATTERNS()
			:
			base("IES.LOAD_SETTINGS_PATTERNS")
		{
		}

		protected LOAD_SETTINGS_PATTERNS(string DataName)
			:
			base(DataName)
		{
		}

		protected LOAD_SETTINGS_PATTERNS(ObjectDefinition od, Apartment apartment, object pkValue)
			:
			base(od, apartment, pkValue)
		{
		}

		protected LOAD_SETTINGS_PATTERNS(SerializationInfo info, StreamingContext context)
			:
			base(info, context)
		{
		}
		#endregion

		#region Переопределение виртуальных функций
		protected override DataObject CreateInstance(ObjectDefinition od, Apartment apartment, object pkValue)
		{
			return new LOAD_SETTINGS_PATTERNS(od, apartment, pkValue);
		}

		protected override DataObject CreateInstance()
		{
			// Calls the protected name constructor with _Entity, which gives the same entity name
			// as the public constructor.
			return new LOAD_SETTINGS_PATTERNS(_Entity);
		}
		#endregion

		#region Типизированные значения аттрибутов
		public SIGNED_INT_4 LoadSettingsPatternsID
		{
			get { return (SIGNED_INT_4)this[aLoadSettingsPatternsID]; }
		}
		#endregion

		#region Типизированные значения полей
		public LOAD_SETTINGS LoadSettings
		{
			// The cast throws if the field's Value holds an object of another entity type.
			get { return (LOAD_SETTINGS)this[pLoadSettings].Value; }
			set { this[pLoadSettings].Value = value; }
		}
		public VERIFICATION_PATTERN VerificationPattern
		{
			get { return (VERIFICATION_PATTERN)this[pVerificationPattern].Value; }
			set { this[pVerificationPattern].Value = value; }
		}
		#endregion

		#region Сведения об объекте
		/// <summary>
		/// isNew defaults to true; with no apartment the static DataObject factory creates the
		/// object.
		/// </summary>
		public static LOAD_SETTINGS_PATTERNS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (LOAD_SETTINGS_PATTERNS)DataObject.GetInstance(_Entity, isNew);
			}
			return (LOAD_SETTINGS_PATTERNS)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Gets an object by primary key; a bool argument binds to the overload above instead.
		/// </summary>
		public static LOAD_SETTINGS_PATTERNS GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (LOAD_SETTINGS_PATTERNS)DataObject.GetInstance(_Entity, primaryKey);
			}
			return (LOAD_SETTINGS_PATTERNS)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Статические методы для работы с данными предопределенных типов

		#region Схема данных
		/// <summary>
		/// The accessor strings repeat the constants, so a rename must change both places.
		/// </summary>
		public static readonly ASTChangeAccessor siaLoadSettingsPatternsID = new ASTChangeAccessor("LoadSettingsPatternsID");
		public static readonly ASTChangeAccessor sipLoadSettings = new ASTChangeAccessor("LoadSettings");
		public static readonly ASTChangeAccessor sipVerificationPattern = new ASTChangeAccessor("VerificationPattern");
		#endregion

		#endregion

	}
	#endregion
}
