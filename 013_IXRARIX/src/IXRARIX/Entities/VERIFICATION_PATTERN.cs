/*
 * Typed wrapper for the entity "IES.VERIFICATION_PATTERN". It carries the pattern's scalar
 * attributes and two collections: FilePatterns holds FILE_PATTERN items and LoadSettingsPatternss
 * holds LOAD_SETTINGS_PATTERNS items. Both item types declare a "VerificationPattern" link, and
 * these collections are typed as FILE_PATTERNItemList and LOAD_SETTINGS_PATTERNSItemList. Scalar
 * properties cast the indexer value, while collection properties cast the indexer result itself
 * rather than a Value. Instances come from the CreateInstance overrides or from GetInstance, which
 * uses the given apartment, or the static DataObject factory when none is given.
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
	#region VERIFICATION_PATTERN
	[Serializable]
	public class VERIFICATION_PATTERN : IESDataObject
	{

		#region Объявление аттрибутов
		/// <summary>
		/// Attribute names used as indexer keys by the read-only properties below.
		/// </summary>
		public const string aVerificationPatternID = "VerificationPatternID";
		public const string aName = "Name";
		public const string aDescr = "Descr";
		public const string aVersion = "Version";
		public const string aIgnoreFileCount = "IgnoreFileCount";
		public const string aProcedure = "Procedure";
		public const string aIsBulk = "IsBulk";
		public const string aIsAdditional = "IsAdditional";
		#endregion

		#region Объявление дополнительных полей
		/// <summary>
		/// Collection names; the indexer returns the item list itself for these, without a Value.
		/// </summary>
		public const string cFilePatterns = "FilePatterns";
		public const string cLoadSettingsPatternss = "LoadSettingsPatternss";
		public const string ObjectDescription = "Паттерн проверки";
		public const string _Entity = "IES.VERIFICATION_PATTERN";
		#endregion


		#region Конструкторы

		/// <summary>
		/// Passes the entity name as a literal, which equals _Entity.
		/// </summary>
		public VERIFICATION_PATTERN()
			:
			base("IES.VERIFICATION_PATTERN")
		{
		}

		protected VERIFICATION_PATTERN(string DataName)
			:
			base(DataName)
		{
		}

		/// <summary>
		/// Used by CreateInstance(od, apartment, pkValue) for an object bound to an apartment and a
		/// primary key.
		/// </summary>
		protected VERIFICATION_PATTERN(ObjectDefinition od, Apartment apartment, object pkValue)
			:
			base(od, apartment, pkValue)
		{
		}

		protected VERIFICATION_PATTERN(SerializationInfo info, StreamingContext context)
			:
			base(info, context)
		{
		}
		#endregion

		#region Переопределение виртуальных функций
		protected override DataObject CreateInstance(ObjectDefinition od, Apartment apartment, object pkValue)
		{
			return new VERIFICATION_PATTERN(od, apartment, pkValue);
		}

		protected override DataObject CreateInstance()
		{
			// Calls the protected name constructor with _Entity, the same name the public
			// constructor uses.
			return new VERIFICATION_PATTERN(_Entity);
		}
		#endregion

		#region Типизированные значения аттрибутов
		public SIGNED_INT_4 VerificationPatternID
		{
			get { return (SIGNED_INT_4)this[aVerificationPatternID]; }
		}
		public VARCHAR_250 Name
		{
			get { return (VARCHAR_250)this[aName]; }
		}
		public VARCHAR_250 Descr
		{
			get { return (VARCHAR_250)this[aDescr]; }
		}
		public VARCHAR_250 Version
		{
			get { return (VARCHAR_250)this[aVersion]; }
		}
		/// <summary>
		/// BOOLEAN_4 flag attributes are cast the same way as the string attributes.
		/// </summary>
		public BOOLEAN_4 IgnoreFileCount
		{
			get { return (BOOLEAN_4)this[aIgnoreFileCount]; }
		}
		public VARCHAR_250 Procedure
		{
			get { return (VARCHAR_250)this[aProcedure]; }
		}
		public BOOLEAN_4 IsBulk
		{
			get { return (BOOLEAN_4)this[aIsBulk]; }
		}
		public BOOLEAN_4 IsAdditional
		{
			get { return (BOOLEAN_4)this[aIsAdditional]; }
		}
		#endregion

		#region Типизированные значения дополнительных полей
		public FILE_PATTERNItemList FilePatterns
		{
			// Casts the collection entry itself, so the call throws if the entry is not a
			// FILE_PATTERNItemList.
			get { return (FILE_PATTERNItemList)this[cFilePatterns]; }
		}
		public LOAD_SETTINGS_PATTERNSItemList LoadSettingsPatternss
		{
			// Same pattern for the LOAD_SETTINGS_PATTERNS items.
			get { return (LOAD_SETTINGS_PATTERNSItemList)this[cLoadSettingsPatternss]; }
		}
		#endregion

		#region Сведения об объекте
		/// <summary>
		/// isNew defaults to true; with no apartment the static DataObject factory creates the
		/// object.
		/// </summary>
		public static VERIFICATION_PATTERN GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (VERIFICATION_PATTERN)DataObject.GetInstance(_Entity, isNew);
			}
			return (VERIFICATION_PATTERN)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Gets an object by primary key; a bool argument binds to the overload above.
		/// </summary>
		public static VERIFICATION_PATTERN GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (VERIFICATION_PATTERN)DataObject.GetInstance(_Entity, primaryKey);
			}
			return (VERIFICATION_PATTERN)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Статические методы для работы с данными предопределенных типов

		#region Схема данных
		public static readonly ASTChangeAccessor siaVerificationPatternID = new ASTChangeAccessor("VerificationPatternID");
		public static readonly ASTChangeAccessor siaName = new ASTChangeAccessor("Name");
		public static readonly ASTChangeAccessor siaDescr = new ASTChangeAccessor("Descr");
		public static readonly ASTChangeAccessor siaVersion = new ASTChangeAccessor("Version");
		public static readonly ASTChangeAccessor siaIgnoreFileCount = new ASTChangeAccessor("IgnoreFileCount");
		public static readonly ASTChangeAccessor siaProcedure = new ASTChangeAccessor("Procedure");
		public static readonly ASTChangeAccessor siaIsBulk = new ASTChangeAccessor("IsBulk");
		public static readonly ASTChangeAccessor siaIsAdditional = new ASTChangeAccessor("IsAdditional");
		/// <summary>
		/// Collection accessors use the same names as cFilePatterns and cLoadSettingsPatternss and
		/// must change with them.
		/// </summary>
		public static readonly ASTChangeAccessor sicFilePatterns = new ASTChangeAccessor("FilePatterns");
		public static readonly ASTChangeAccessor sicLoadSettingsPatternss = new ASTChangeAccessor("LoadSettingsPatternss");
		#endregion

		#endregion
	}
	#endregion
}
