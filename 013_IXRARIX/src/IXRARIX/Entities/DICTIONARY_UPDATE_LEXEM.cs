using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Лексемы обновления справочников</b>
	/// </summary>
	[Serializable]
	public class DICTIONARY_UPDATE_LEXEM: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aDictionatyUpdateLexemID = "DictionatyUpdateLexemID";
        /// <summary>
        /// Наименование
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// Лексема
        /// </summary>
        public const string aLexem = "Lexem";
        /// <summary>
        /// Индекс поля назначения
        /// </summary>
        public const string aDestinationIndex = "DestinationIndex";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Лексемы обновления справочников";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.DICTIONARY_UPDATE_LEXEM";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public DICTIONARY_UPDATE_LEXEM(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected DICTIONARY_UPDATE_LEXEM(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected DICTIONARY_UPDATE_LEXEM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected DICTIONARY_UPDATE_LEXEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new DICTIONARY_UPDATE_LEXEM(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new DICTIONARY_UPDATE_LEXEM(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField DictionatyUpdateLexemID => (GuidField)Fields[aDictionatyUpdateLexemID];
        public StringField Name => (StringField)Fields[aName];
        public StringField Lexem => (StringField)Fields[aLexem];
        public IntField DestinationIndex => (IntField)Fields[aDestinationIndex];
        public static readonly StepString siaDictionatyUpdateLexemID = new StepString(aDictionatyUpdateLexemID);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaLexem = new StepString(aLexem);
        public static readonly StepString siaDestinationIndex = new StepString(aDestinationIndex);
        #endregion

        public static DICTIONARY_UPDATE_LEXEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (DICTIONARY_UPDATE_LEXEM) BaseObject.GetInstance(_Entity, isNew)
                    : (DICTIONARY_UPDATE_LEXEM) apartment.GetInstance(_Entity, isNew);
        }

		public static DICTIONARY_UPDATE_LEXEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (DICTIONARY_UPDATE_LEXEM) BaseObject.GetInstance(_Entity, primaryKey)
                    : (DICTIONARY_UPDATE_LEXEM) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
