/*
 * Typed wrapper for the stored entity "IES.FILE_PATTERN". String constants name its attributes and
 * its link to a verification pattern. Read-only properties cast the untyped indexer values to
 * their column types, and VerificationPattern reads and writes the linked object through the
 * field's Value. Instances come from the base class through the CreateInstance overrides, or from
 * the static GetInstance methods. Those methods use the given apartment, or the static DataObject
 * factory when no apartment is given. The static ASTChangeAccessor fields repeat the same names
 * for code that refers to the schema.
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
	#region FILE_PATTERN
	[Serializable]
	public class FILE_PATTERN : IESDataObject
	{

		#region Объявление аттрибутов
		/// <summary>
		/// The attribute names are used as indexer keys, so each must equal the stored attribute
		/// name.
		/// </summary>
		public const string aFilePatternID = "FilePatternID";
		public const string aPattern = "Pattern";
		public const string aXsdSchema = "XsdSchema";
		public const string aLoadSchema = "LoadSchema";
		public const string aProcedure = "Procedure";
		public const string aVersion = "Version";
		public const string aIsRequired = "IsRequired";
		#endregion

		#region Объявление полей
		/// <summary>
		/// Names a link field: its indexer entry holds the related object in Value rather than a
		/// plain column value.
		/// </summary>
		public const string pVerificationPattern = "VerificationPattern";
		#endregion

		#region Объявление дополнительных полей
		public const string ObjectDescription = "Паттерн файлов";
		/// <summary>
		/// Entity name used by GetInstance; it must stay equal to the literal passed by the public
		/// constructor.
		/// </summary>
		public const string _Entity = "IES.FILE_PATTERN";
		#endregion

		#region Конструкторы

		public FILE_PATTERN()
			:
			base("IES.FILE_PATTERN")
		{
		}

		protected FILE_PATTERN(string DataName)
			:
			base(DataName)
		{
		}

		/// <summary>
		/// Used by CreateInstance(od, apartment, pkValue) to build an object bound to an apartment
		/// and a primary key.
		/// </summary>
		protected FILE_PATTERN(ObjectDefinition od, Apartment apartment, object pkValue)
			:
			base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Used when the object is deserialized through SerializationInfo.
		/// </summary>
		protected FILE_PATTERN(SerializationInfo info, StreamingContext context)
			:
			base(info, context)
		{
		}
		#endregion

		#region Переопределение виртуальных функций
		/// <summary>
		/// Lets the base class create a FILE_PATTERN rather than a plain DataObject when it
		/// materialises rows.
		/// </summary>
		protected override DataObject CreateInstance(ObjectDefinition od, Apartment apartment, object pkValue)
		{
			return new FILE_PATTERN(od, apartment, pkValue);
		}

		protected override DataObject CreateInstance()
		{
			return new FILE_PATTERN();
		}
		#endregion

		#region Типизированные значения аттрибутов
		public SIGNED_INT_4 FilePatternID
		{
			// An explicit cast, so the call throws if the indexer holds a value of another type.
			get { return (SIGNED_INT_4)this[aFilePatternID]; }
		}
		public VARCHAR_250 Pattern
		{
			get { return (VARCHAR_250)this[aPattern]; }
		}
		public VARCHAR_250 XsdSchema
		{
			get { return (VARCHAR_250)this[aXsdSchema]; }
		}
		public VARCHAR_250 LoadSchema
		{
			get { return (VARCHAR_250)this[aLoadSchema]; }
		}
		public VARCHAR_250 Procedure
		{
			get { return (VARCHAR_250)this[aProcedure]; }
		}
		public VARCHAR_250 Version
		{
			get { return (VARCHAR_250)this[aVersion]; }
		}
		public BOOLEAN_4 IsRequired
		{
			get { return (BOOLEAN_4)this[aIsRequired]; }
		}
		#endregion

		#region Типизированные значения полей
		public VERIFICATION_PATTERN VerificationPattern
		{
			// Returns the object held in the link field's Value; the setter writes into that same
			// Value.
			get { return (VERIFICATION_PATTERN)this[pVerificationPattern].Value; }
			set { this[pVerificationPattern].Value = value; }
		}
		#endregion

		#region Сведения об объекте
		/// <summary>
		/// Creates an object of this entity, with isNew true by default; with no apartment the
		/// static DataObject factory is used instead.
		/// </summary>
		public static FILE_PATTERN GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (FILE_PATTERN)DataObject.GetInstance(_Entity, isNew);
			}
			return (FILE_PATTERN)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Gets an object by primary key; a bool argument binds to the overload above, so a boolean
		/// key must be cast to object to reach this one.
		/// </summary>
		public static FILE_PATTERN GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (FILE_PATTERN)DataObject.GetInstance(_Entity, primaryKey);
			}
			return (FILE_PATTERN)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Статические методы для работы с данными предопределенных типов

		#region Схема данных
		/// <summary>
		/// The accessor strings repeat the constants above, so renaming an attribute means changing
		/// both places.
		/// </summary>
		public static readonly ASTChangeAccessor siaFilePatternID = new ASTChangeAccessor("FilePatternID");
		public static readonly ASTChangeAccessor siaPattern = new ASTChangeAccessor("Pattern");
		public static readonly ASTChangeAccessor siaXsdSchema = new ASTChangeAccessor("XsdSchema");
		public static readonly ASTChangeAccessor siaLoadSchema = new ASTChangeAccessor("LoadSchema");
		public static readonly ASTChangeAccessor siaProcedure = new ASTChangeAccessor("Procedure");
		public static readonly ASTChangeAccessor siaVersion = new ASTChangeAccessor("Version");
		public static readonly ASTChangeAccessor siaIsRequired = new ASTChangeAccessor("IsRequired");
		public static readonly ASTChangeAccessor sipVerificationPattern = new ASTChangeAccessor("VerificationPattern");
		#endregion

		#endregion

	}
	#endregion
}
