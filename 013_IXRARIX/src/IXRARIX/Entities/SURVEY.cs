using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Анкетирование</b>
	/// </summary>
	[Serializable]
	public class SURVEY: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aSurveyID = "SurveyID";
        /// <summary>
        /// Дата создания
        /// </summary>
        public const string aDateCreate = "DateCreate";
        /// <summary>
        /// Пользователь
        /// </summary>
        public const string pUsers = "Users";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Анкетирование";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.SURVEY";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public SURVEY(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected SURVEY(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected SURVEY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected SURVEY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new SURVEY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new SURVEY(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField SurveyID => (GuidField)Fields[aSurveyID];
        public DateTimeField DateCreate => (DateTimeField)Fields[aDateCreate];
        public USERS Users
        { 
            get
            { 
                return (USERS)Fields[pUsers].Value;
            }
            set
            { 
                Fields[pUsers].Value = value;
            }
        }
        public static readonly StepString siaSurveyID = new StepString(aSurveyID);
        public static readonly StepString siaDateCreate = new StepString(aDateCreate);
        public static readonly StepString sipUsers = new StepString(pUsers);
        #endregion

        public static SURVEY GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (SURVEY) BaseObject.GetInstance(_Entity, isNew)
                    : (SURVEY) apartment.GetInstance(_Entity, isNew);
        }

		public static SURVEY GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (SURVEY) BaseObject.GetInstance(_Entity, primaryKey)
                    : (SURVEY) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
