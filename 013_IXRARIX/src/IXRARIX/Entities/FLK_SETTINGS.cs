using System;
using System.Runtime.Serialization;
using System.Data.Common;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Настройки ФЛК
	/// </summary>
	[Serializable]
	public class FLK_SETTINGS : IESDataObject
	{
		#region Constructors
		/// <summary>
		/// Parameterless constructor binds to IES.FLK_SETTINGS.
		/// </summary>
		public FLK_SETTINGS() : base(_Entity) 
		{
		}

		protected FLK_SETTINGS(string DataName) : base(DataName) 
		{
		}

		protected FLK_SETTINGS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Deserialization constructor for the Serializable class.
		/// </summary>
		protected FLK_SETTINGS(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

        /// <summary>
        /// Base factory hook returning this concrete type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new FLK_SETTINGS(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates an instance keeping this DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new FLK_SETTINGS(DataName);
        }

		#endregion Constructors

		#region Constants

		/// <summary>
		/// Название атрибута "Идентификатор"
		/// </summary>
		public const string aFlkSettingsID = "FlkSettingsID";
		/// <summary>
		/// Название атрибута "Шаблон"
		/// </summary>
		public const string aPattern = "Pattern";
		/// <summary>
		/// Название атрибута "Версия"
		/// </summary>
		public const string aversion = "version";
		/// <summary>
		/// Название атрибута "Хранимая процедура"
		/// </summary>
		public const string aProcedure = "Procedure";
		/// <summary>
		/// Название атрибута "Наименование"
		/// </summary>
		public const string aName = "Name";
		/// <summary>
		/// Название атрибута "Признак, что это дополнительные настройки"
		/// </summary>
		public const string aIsAdditional = "IsAdditional";
		/// <summary>
		/// Название атрибута "Служебное"
		/// </summary>
		public const string aIgnoreFileCount = "IgnoreFileCount";
		/// <summary>
		/// Название атрибута "Лексема"
		/// </summary>
		public const string aNameLexem = "NameLexem";
		/// <summary>
		/// Название атрибута "Тип объекта"
		/// </summary>
		public const string chSettingsType = "SettingsType";
		/// <summary>
		/// Название атрибута "Настройки ФЛК→Настройки ФЛК"
		/// </summary>
		public const string cFlkSettingsItems = "FlkSettingsItems";

		/// <summary>
		/// Display caption; lookups use _Entity.
		/// </summary>
		public const string ObjectDescription = "Настройки ФЛК";

		/// <summary>
		/// Имя сущности класса FLK_SETTINGS.
		/// </summary>
		public const string _Entity = "IES.FLK_SETTINGS";
		#endregion Constants

		#region Fields

		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField FlkSettingsID { get { return(GuidField)base.Fields[aFlkSettingsID]; } }
		/// <summary>
		/// Шаблон
		/// </summary>
		public StringField Pattern { get { return(StringField)base.Fields[aPattern]; } }
		/// <summary>
		/// Версия
		/// </summary>
		public StringField version { get { return(StringField)base.Fields[aversion]; } }
		/// <summary>
		/// Хранимая процедура
		/// </summary>
		public StringField Procedure { get { return(StringField)base.Fields[aProcedure]; } }
		/// <summary>
		/// Наименование
		/// </summary>
		public StringField Name { get { return(StringField)base.Fields[aName]; } }
		/// <summary>
		/// Признак, что это дополнительные настройки
		/// </summary>
		public BoolField IsAdditional { get { return(BoolField)base.Fields[aIsAdditional]; } }
		/// <summary>
		/// Служебное
		/// </summary>
		public BoolField IgnoreFileCount { get { return(BoolField)base.Fields[aIgnoreFileCount]; } }
		/// <summary>
		/// Лексема
		/// </summary>
		public StringField NameLexem { get { return(StringField)base.Fields[aNameLexem]; } }
		/// <summary>
		/// Тип объекта
		/// </summary>
		public ChoiceField SettingsType { get { return(ChoiceField)base.Fields[chSettingsType]; } }
		/// <summary>
		/// Настройки ФЛК
		/// </summary>
		public ChildList FlkSettingsItems { get { return(ChildList)base.Fields[cFlkSettingsItems]; } }
		#endregion Fields

		#region static GetInstance
		/// <summary>
		/// Создает экземпляр класса с возможностью установки первичного ключа и получения значения из процесса приложения.
		/// </summary>
		/// <param name="isNew">новый (true) или ранее созданный (false)</param>
		/// <param name="apartment">Процесс приложения. Если не задан (null),
		/// экземпляр получается через BaseObject.</param>
		public static FLK_SETTINGS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Global factory when apartment is null, otherwise the apartment's.
			if (apartment==null)
			{
				return (FLK_SETTINGS)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (FLK_SETTINGS)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр класса с возможностью установки первичного ключа и получения значения из процесса приложения.
		/// </summary>
		/// <param name="primaryKey">первичный ключ</param>
		/// <param name="apartment">Процесс приложения. Если не задан (null),
		/// экземпляр получается через BaseObject.</param>
		public static FLK_SETTINGS GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Same routing, loading by primary key.
			if (apartment==null)
			{
				return (FLK_SETTINGS)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (FLK_SETTINGS)apartment.GetInstance(_Entity, primaryKey);
			}
		}

		#endregion static GetInstance

		#region mandatories

		#region SItems
        /// <summary>
        /// Path items wrapping each attribute name constant, hiding base members with new.
        /// </summary>
        public new static readonly StepString siaFlkSettingsID = new StepString(FLK_SETTINGS.aFlkSettingsID);
        public new static readonly StepString siaPattern = new StepString(FLK_SETTINGS.aPattern);
        public new static readonly StepString siaversion = new StepString(FLK_SETTINGS.aversion);
        public new static readonly StepString siaProcedure = new StepString(FLK_SETTINGS.aProcedure);
        public new static readonly StepString siaName = new StepString(FLK_SETTINGS.aName);
        public new static readonly StepString siaIsAdditional = new StepString(FLK_SETTINGS.aIsAdditional);
        public new static readonly StepString siaIgnoreFileCount = new StepString(FLK_SETTINGS.aIgnoreFileCount);
        public new static readonly StepString siaNameLexem = new StepString(FLK_SETTINGS.aNameLexem);
        public new static readonly StepString sichSettingsType = new StepString(FLK_SETTINGS.chSettingsType);
        public new static readonly StepString sicFlkSettingsItems = new StepString(FLK_SETTINGS.cFlkSettingsItems);
		#endregion SItems

        #region Choices
        /// <summary>
        /// Unlike the other choice sets, these codes do not start at zero; the field is expected to
        /// hold exactly 836 or 837.
        /// </summary>
        public static class _SettingsType
        {
            public const int _836 = 836;
            public const int _837 = 837;
        }

        #endregion Choices

		#endregion mandatories
    }
}
