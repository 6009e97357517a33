using System;
using System.Data;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Класс <c>BUILD_FILE</c> реализует описание сущности <c>BUILD_FILE</c>.
	/// </summary>
	[Serializable]
	public class BUILD_FILE : FILE
	{
		#region Атрибуты
		/// <summary>
		/// Attribute names must match the entity description, since the field accessors look them
		/// up by these strings.
		/// </summary>
		public const string aBuildVersion = "BuildVersion";
		public const string aBuildDescription = "BuildDescription";
		public const string aRequiredVersion = "RequiredVersion";
		public const string aBuildDate = "BuildDate";
		#endregion

		public const string ObjectDescription = "Файл обновления";
		/// <summary>
		/// new hides the base FILE entity name, so this class registers and creates the BUILD_FILE
		/// entity.
		/// </summary>
		public new const string _Entity = "IXRARIX.BUILD_FILE";

		#region Constructors
		/// <summary>
		/// Конструктор класса <c>BUILD_FILE</c>
		/// </summary>
		public BUILD_FILE() : base(_Entity)
		{ /* empty */ }
		/// <summary>
		/// Конструктор класса <c>BUILD_FILE</c>
		/// </summary>
		/// <param name="DataName">Имя объекта</param>
		protected BUILD_FILE(string DataName)
			: base(DataName)
		{ /* empty */ }
		/// <summary>
		/// Конструктор класса <c>BUILD_FILE</c>
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Коллекция в которой создаётся объект</param>
		/// <param name="pkValue">Первичный ключ или если значение равно null - объект создаётся со значениями по умолчанию</param>
		protected BUILD_FILE(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{ /* empty */ }
		/// <summary>
		/// Конструктор класса <c>BUILD_FILE</c>, предназначенный для десериализации.
		/// </summary>
		protected BUILD_FILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{ /* empty */ }
		#endregion

		#region Get object methods
		/// <summary>
		/// Метод, создающий экземпляр данного класса.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory used by the framework to create instances of this exact type.
			return new BUILD_FILE(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий экземпляр данного класса.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new BUILD_FILE(DataName);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Версия обновления.
		/// </summary>
		public StringField BuildVersion
		{
			get { return (StringField)Fields[aBuildVersion]; }
		}
		/// <summary>
		/// Примечания к обновлению.
		/// </summary>
		public StringField BuildDescription
		{
			get { return (StringField)Fields[aBuildDescription]; }
		}
		/// <summary>
		/// Требуемая версия ПО.
		/// </summary>
		public StringField RequiredVersion
		{
			get { return (StringField)Fields[aRequiredVersion]; }
		}
		/// <summary>
		/// Дата Обновления.
		/// </summary>
		public DateTimeField BuildDate
		{
			get { return (DateTimeField)Fields[aBuildDate]; }
        }
        #endregion

        #region Внешние методы
        /// <summary>
        /// Статический метод экземпляра для получения нового объекта.
        /// </summary>
        public static BUILD_FILE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the object is created through the global factory and belongs to
			// no shared collection.
			if (apartment == null)
				return (BUILD_FILE)GetInstance(_Entity, isNew);
			else
				return (BUILD_FILE)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		///  Статический метод экземпляра для получения объекта с заранее заполненным первичным ключом.
		/// </summary>
		public static BUILD_FILE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (BUILD_FILE)GetInstance(_Entity, primaryKey);
			else
				return (BUILD_FILE)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Атрибуты
		/// <summary>
		/// Версия обновления.
		/// </summary>
		public static readonly StepString siaBuildVersion = new StepString(aBuildVersion);
		/// <summary>
		/// Примечания к обновлению.
		/// </summary>
		public static readonly StepString siaBuildDescription = new StepString(aBuildDescription);
		/// <summary>
		/// Требуемая версия ПО.
		/// </summary>
		public static readonly StepString siaRequiredVersion = new StepString(aRequiredVersion);
		/// <summary>
		/// Дата Обновления.
		/// </summary>
		public static readonly StepString siaBuildDate = new StepString(aBuildDate);
		#endregion

		#region Переопределенные методы
		/// <summary>
		/// Виртуальный метод получения нового экземпляра объекта по умолчанию.
		/// </summary>
		protected override void Initialize()
        {
            base.Initialize();
            // New build files get today's date with the time part cut off, taken from the local
            // configuration clock.
            BuildDate.Value = LocalConfiguration.GetDateTime().Date;
        }
        #endregion
    }
}
