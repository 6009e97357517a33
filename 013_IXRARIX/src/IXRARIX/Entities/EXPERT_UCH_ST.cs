/*
 * Maps a record of the IES.EXPERT_UCH_ST entity, an academic-degree diploma, onto a GEst data
 * object. It follows the same pattern as EXPERT_SPECIALITY: name constants, typed accessors over
 * Fields, StepString keys and two GetInstance factories. The ExpertSpeciality reference points to
 * an EXPERT_SPECIALITY record, and that class reads R012Uchst from items of its ExpertUchSts list
 * to build NAIM_STEP. CalculateAttribute here computes asString, a one-line diploma text made from
 * the series, number, issue date, degree description and issuing institution.
 */
using System;
using System.Runtime.CompilerServices;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Ученая степень эксперта ЭКМП</b>
	/// </summary>
	[Serializable]
	public class EXPERT_UCH_ST: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aExpertUchStID = "ExpertUchStID";
        /// <summary>
        /// Серия диплома
        /// </summary>
        public const string aSeria = "Seria";
        /// <summary>
        /// Номер диплома
        /// </summary>
        public const string aNumber = "Number";
        /// <summary>
        /// Учреждение выдавшее диплом
        /// </summary>
        public const string aUniver = "Univer";
        /// <summary>
        /// Дата выдачи диплома
        /// </summary>
        public const string aDateIssue = "DateIssue";
        /// <summary>
        /// Тип ученой степени
        /// </summary>
        public const string aUchst = "Uchst";

        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string pR012Uchst = "R012Uchst";
        /// <summary>
        /// Ссылка на запись в таблице ЭКСПЕРТ_СПЕЦИАЛИЗ.dbf
        /// </summary>
        public const string pExpertSpeciality = "ExpertSpeciality";
        /// <summary>
        /// Строковое представление
        /// </summary>
        public const string aasString = "asString";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Ученая степень эксперта ЭКМП";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.EXPERT_UCH_ST";

		#region Конструкторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public EXPERT_UCH_ST(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected EXPERT_UCH_ST(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        /// <param name="od">Описание объекта, для которого создается экземпляр BaseObject</param>
        /// <param name="apartment">Контейнер, в котором создавался объект</param>
        /// <param name="pkValue">Уникальный идентификатор в таблице</param>
        protected EXPERT_UCH_ST(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected EXPERT_UCH_ST(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion
        #region служебные методы
        /// <summary>
        /// Creates this class through the loading constructor, forwarding the description,
        /// apartment and key.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new EXPERT_UCH_ST(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a blank instance that keeps this instance's DataName, so a subclass keeps its
		/// entity name.
		/// </summary>
		protected override BaseObject KernelGetObject() 
		{
			return new EXPERT_UCH_ST(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        /// <summary>
        /// Each cast must match the field type stored under that name, or InvalidCastException is
        /// thrown.
        /// </summary>
        public GuidField ExpertUchStID => (GuidField)Fields[aExpertUchStID];
        public StringField Seria => (StringField)Fields[aSeria];
        public StringField Number => (StringField)Fields[aNumber];
        public StringField Univer => (StringField)Fields[aUniver];
        public DateTimeField DateIssue => (DateTimeField)Fields[aDateIssue];
        public StringField Uchst => (StringField)Fields[aUchst];
        /// <summary>
        /// Degree-type reference. Its Opis supplies the degree wording in asString and also the
        /// items that EXPERT_SPECIALITY joins into NAIM_STEP.
        /// </summary>
        public R012_UCHST R012Uchst
        { 
            get
            { 
                return (R012_UCHST)Fields[pR012Uchst].Value;
            }
            set
            { 
                Fields[pR012Uchst].Value = value;
            }
        }
        /// <summary>
        /// Reference to an EXPERT_SPECIALITY record, held as the object itself in the field's
        /// Value.
        /// </summary>
        public EXPERT_SPECIALITY ExpertSpeciality
        { 
            get
            { 
                return (EXPERT_SPECIALITY)Fields[pExpertSpeciality].Value;
            }
            set
            { 
                Fields[pExpertSpeciality].Value = value;
            }
        }

        public static readonly StepString siaExpertUchStID = new StepString(aExpertUchStID);
        public static readonly StepString siaSeria = new StepString(aSeria);
        public static readonly StepString siaNumber = new StepString(aNumber);
        public static readonly StepString siaUniver = new StepString(aUniver);
        public static readonly StepString siaDateIssue = new StepString(aDateIssue);
        public static readonly StepString siaUchst = new StepString(aUchst);
        public static readonly StepString sipR012Uchst = new StepString(pR012Uchst);
        public static readonly StepString sipExpertSpeciality = new StepString(pExpertSpeciality);
        /// <summary>
        /// asString has a key but no typed property. Its value is produced by CalculateAttribute.
        /// </summary>
        public static readonly StepString siaasString = new StepString(aasString);
        #endregion

        /// <summary>
        /// Uses the given apartment if there is one and the static BaseObject factory otherwise,
        /// passing isNew through.
        /// </summary>
        public static EXPERT_UCH_ST GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (EXPERT_UCH_ST) BaseObject.GetInstance(_Entity, isNew)
                    : (EXPERT_UCH_ST) apartment.GetInstance(_Entity, isNew);
        }

		/// <summary>
		/// Loads by primary key through the same routing. A bool argument binds to the other
		/// overload instead.
		/// </summary>
		public static EXPERT_UCH_ST GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (EXPERT_UCH_ST) BaseObject.GetInstance(_Entity, primaryKey)
                    : (EXPERT_UCH_ST) apartment.GetInstance(_Entity, primaryKey);
		}

        /// <summary>
        /// Only asString is handled here; all other attributes go to the base.
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            // d holds the formatted issue date and is assigned only in the asString case. The
            // default case returns before d would be read.
            string d;
            switch (of.Description.Name)
            {
                case aasString:
                    // A null issue date becomes an empty string, so the text keeps its shape with
                    // a blank where the date would be. Otherwise the dd.MM.yyyy format gives day,
                    // month and four-digit year separated by literal dots.
                    d = DateIssue.IsNull ? string.Empty : DateIssue.Value.ToString(@"dd.MM.yyyy");
                    break;

                default:
                    base.CalculateAttribute(of, step);
                    return;
            }

            // Placeholders 0 to 4 hold the series, number, date, degree description and
            // institution. For example, series AB, number 17 and no date give "AB 17" followed by
            // two spaces before the degree phrase.
            string value = string.Format(@"Диплом {0} {1} {2} присвоена степень {3} медицинских наук, {4}",
                                          Seria.Value, Number.Value, d,
                                          R012Uchst.Opis.Value, Univer.Value);

            of.Value = value;
        }
    }
}
