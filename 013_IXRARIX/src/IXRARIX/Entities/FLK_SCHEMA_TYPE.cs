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
	/// Тип элемента
	/// </summary>
	[Serializable]
	public class FLK_SCHEMA_TYPE : IESDataObject
	{
		#region Constructors
		/// <summary>
		/// Parameterless constructor binds to IES.FLK_SCHEMA_TYPE.
		/// </summary>
		public FLK_SCHEMA_TYPE() : base(_Entity) 
		{
		}

		protected FLK_SCHEMA_TYPE(string DataName) : base(DataName) 
		{
		}

		protected FLK_SCHEMA_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Deserialization constructor for the Serializable class.
		/// </summary>
		protected FLK_SCHEMA_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}

        /// <summary>
        /// Base factory hook returning this concrete type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new FLK_SCHEMA_TYPE(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates an instance keeping this DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new FLK_SCHEMA_TYPE(DataName);
        }

		#endregion Constructors

		#region Constants

		/// <summary>
		/// Название атрибута "Идентификатор"
		/// </summary>
		public const string aFlkSchemaTypeID = "FlkSchemaTypeID";
		/// <summary>
		/// Название атрибута "Наименование"
		/// </summary>
		public const string aName = "Name";
		/// <summary>
		/// Название атрибута "minInclusive"
		/// </summary>
		public const string aminInclusive = "minInclusive";
		/// <summary>
		/// Название атрибута "maxInclusive"
		/// </summary>
		public const string amaxInclusive = "maxInclusive";
		/// <summary>
		/// Название атрибута "Регулярное выражение"
		/// </summary>
		public const string aValid = "Valid";
		/// <summary>
		/// Название атрибута "Длина"
		/// </summary>
		public const string aLength = "Length";
		/// <summary>
		/// Название атрибута "Дробная часть"
		/// </summary>
		public const string afractionDigits = "fractionDigits";
		/// <summary>
		/// Название атрибута "minLength"
		/// </summary>
		public const string aminLength = "minLength";
		/// <summary>
		/// Название атрибута "maxLength"
		/// </summary>
		public const string amaxLength = "maxLength";
		/// <summary>
		/// Название атрибута "Значение по умолчанию"
		/// </summary>
		public const string adefaultValue = "defaultValue";
		/// <summary>
		/// Название атрибута "Тип данных"
		/// </summary>
		public const string chData_type = "Data_type";

		/// <summary>
		/// Display caption; lookups use _Entity.
		/// </summary>
		public const string ObjectDescription = "Тип элемента";

		/// <summary>
		/// Имя сущности класса FLK_SCHEMA_TYPE.
		/// </summary>
		public const string _Entity = "IES.FLK_SCHEMA_TYPE";
		#endregion Constants

		#region Fields

		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField FlkSchemaTypeID { get { return(GuidField)base.Fields[aFlkSchemaTypeID]; } }
		/// <summary>
		/// Наименование
		/// </summary>
		public StringField Name { get { return(StringField)base.Fields[aName]; } }
		/// <summary>
		/// minInclusive
		/// </summary>
		public StringField minInclusive { get { return(StringField)base.Fields[aminInclusive]; } }
		/// <summary>
		/// maxInclusive
		/// </summary>
		public StringField maxInclusive { get { return(StringField)base.Fields[amaxInclusive]; } }
		/// <summary>
		/// Регулярное выражение
		/// </summary>
		public StringField Valid { get { return(StringField)base.Fields[aValid]; } }
		/// <summary>
		/// Длина
		/// </summary>
		public IntField Length { get { return(IntField)base.Fields[aLength]; } }
		/// <summary>
		/// Дробная часть
		/// </summary>
		public IntField fractionDigits { get { return(IntField)base.Fields[afractionDigits]; } }
		/// <summary>
		/// minLength
		/// </summary>
		public IntField minLength { get { return(IntField)base.Fields[aminLength]; } }
		/// <summary>
		/// maxLength
		/// </summary>
		public IntField maxLength { get { return(IntField)base.Fields[amaxLength]; } }
		/// <summary>
		/// Значение по умолчанию
		/// </summary>
		public StringField defaultValue { get { return(StringField)base.Fields[adefaultValue]; } }
		/// <summary>
		/// Тип данных
		/// </summary>
		public ChoiceField Data_type { get { return(ChoiceField)base.Fields[chData_type]; } }
		#endregion Fields

		#region static GetInstance
		/// <summary>
		/// Создает экземпляр класса с возможностью установки первичного ключа и получения значения из процесса приложения.
		/// </summary>
		/// <param name="isNew">новый (true) или ранее созданный (false)</param>
		/// <param name="apartment">Процесс приложения. Если не задан (null),
		/// экземпляр получается через BaseObject.</param>
		public static FLK_SCHEMA_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Global factory when apartment is null, otherwise the apartment's.
			if (apartment==null)
			{
				return (FLK_SCHEMA_TYPE)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (FLK_SCHEMA_TYPE)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр класса с возможностью установки первичного ключа и получения значения из процесса приложения.
		/// </summary>
		/// <param name="primaryKey">первичный ключ</param>
		/// <param name="apartment">Процесс приложения. Если не задан (null),
		/// экземпляр получается через BaseObject.</param>
		public static FLK_SCHEMA_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Same routing, loading by primary key.
			if (apartment==null)
			{
				return (FLK_SCHEMA_TYPE)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (FLK_SCHEMA_TYPE)apartment.GetInstance(_Entity, primaryKey);
			}
		}

		#endregion static GetInstance

		#region mandatories

		#region SItems
        /// <summary>
        /// Path items wrapping each attribute name constant.
        /// </summary>
        public new static readonly StepString siaFlkSchemaTypeID = new StepString(FLK_SCHEMA_TYPE.aFlkSchemaTypeID);
        public new static readonly StepString siaName = new StepString(FLK_SCHEMA_TYPE.aName);
        public new static readonly StepString siaminInclusive = new StepString(FLK_SCHEMA_TYPE.aminInclusive);
        public new static readonly StepString siamaxInclusive = new StepString(FLK_SCHEMA_TYPE.amaxInclusive);
        public new static readonly StepString siaValid = new StepString(FLK_SCHEMA_TYPE.aValid);
        public new static readonly StepString siaLength = new StepString(FLK_SCHEMA_TYPE.aLength);
        public new static readonly StepString siafractionDigits = new StepString(FLK_SCHEMA_TYPE.afractionDigits);
        public new static readonly StepString siaminLength = new StepString(FLK_SCHEMA_TYPE.aminLength);
        public new static readonly StepString siamaxLength = new StepString(FLK_SCHEMA_TYPE.amaxLength);
        public new static readonly StepString siadefaultValue = new StepString(FLK_SCHEMA_TYPE.adefaultValue);
        public new static readonly StepString sichData_type = new StepString(FLK_SCHEMA_TYPE.chData_type);
		#endregion SItems

        #region Choices
        /// <summary>
        /// Allowed codes 0 through 4 for Data_type.
        /// </summary>
        public static class _Data_type
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
        }

        #endregion Choices

		#endregion mandatories
    }
}
