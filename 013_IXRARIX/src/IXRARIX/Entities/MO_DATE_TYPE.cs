/*
 * Maps a record of the IES.MO_DATE_TYPE entity onto a GEst data object. The record holds a start
 * date, DateBegin, together with references to an F003_MO organisation, a MO_TYPE and a
 * V006_MEDICAL_TERMS entry. Attribute name constants key the inherited Fields collection, typed
 * properties cast the fields back, and StepString statics name the same attributes. Instances come
 * from the two GetInstance factories, by isNew flag or by primary key, through either an apartment
 * or BaseObject. The class adds no validation and no calculated attributes.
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
	///	<b>Уровень МО на дату</b>
	/// </summary>
	[Serializable]
	public class MO_DATE_TYPE: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aMoDateTypeID = "MoDateTypeID";
        /// <summary>
        /// Дата начала действия
        /// </summary>
        public const string aDateBegin = "DateBegin";

        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string pF003Mo = "F003Mo";
        /// <summary>
        /// Ссылка на тип мо
        /// </summary>
        public const string pMoType = "MoType";
        /// <summary>
        /// Медицинская деятельность
        /// </summary>
        public const string pV006MedicalTerms = "V006MedicalTerms";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Уровень МО на дату";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.MO_DATE_TYPE";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public MO_DATE_TYPE(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected MO_DATE_TYPE(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        /// <param name="od">Описание объекта, для которого создается экземпляр BaseObject</param>
        /// <param name="apartment">Контейнер, в котором создавался объект</param>
        /// <param name="pkValue">Уникальный идентификатор в таблице</param>
        protected MO_DATE_TYPE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MO_DATE_TYPE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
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
			return new MO_DATE_TYPE(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a blank instance with this instance's DataName, so a subclass keeps its own
		/// entity name.
		/// </summary>
		protected override BaseObject KernelGetObject() 
		{
			return new MO_DATE_TYPE(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        /// <summary>
        /// Scalar accessors: the identifier as a GuidField and the start date as a DateTimeField. A
        /// cast fails with InvalidCastException if the stored field type differs.
        /// </summary>
        public GuidField MoDateTypeID => (GuidField)Fields[aMoDateTypeID];
        public DateTimeField DateBegin => (DateTimeField)Fields[aDateBegin];
        /// <summary>
        /// Reference accessors store the referenced object in the field's Value and cast it back on
        /// read, so a null Value reads as null.
        /// </summary>
        public F003_MO F003Mo
        { 
            get
            { 
                return (F003_MO)Fields[pF003Mo].Value;
            }
            set
            { 
                Fields[pF003Mo].Value = value;
            }
        }
        /// <summary>
        /// Setting MoType replaces the object held in the MoType field.
        /// </summary>
        public MO_TYPE MoType
        { 
            get
            { 
                return (MO_TYPE)Fields[pMoType].Value;
            }
            set
            { 
                Fields[pMoType].Value = value;
            }
        }
        /// <summary>
        /// Follows the same pattern for the V006_MEDICAL_TERMS reference.
        /// </summary>
        public V006_MEDICAL_TERMS V006MedicalTerms
        { 
            get
            { 
                return (V006_MEDICAL_TERMS)Fields[pV006MedicalTerms].Value;
            }
            set
            { 
                Fields[pV006MedicalTerms].Value = value;
            }
        }
        /// <summary>
        /// These five keys are built from the constants above, so renaming a constant changes its
        /// key as well.
        /// </summary>
        public static readonly StepString siaMoDateTypeID = new StepString(aMoDateTypeID);
        public static readonly StepString siaDateBegin = new StepString(aDateBegin);
        public static readonly StepString sipF003Mo = new StepString(pF003Mo);
        public static readonly StepString sipMoType = new StepString(pMoType);
        public static readonly StepString sipV006MedicalTerms = new StepString(pV006MedicalTerms);
        #endregion

        /// <summary>
        /// With no apartment it uses the static BaseObject factory, and otherwise the apartment's.
        /// isNew is passed through and the result is cast to MO_DATE_TYPE.
        /// </summary>
        public static MO_DATE_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (MO_DATE_TYPE) BaseObject.GetInstance(_Entity, isNew)
                    : (MO_DATE_TYPE) apartment.GetInstance(_Entity, isNew);
        }

		/// <summary>
		/// Loads by primary key with the same routing. A bool argument binds to the other overload
		/// instead.
		/// </summary>
		public static MO_DATE_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (MO_DATE_TYPE) BaseObject.GetInstance(_Entity, primaryKey)
                    : (MO_DATE_TYPE) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
