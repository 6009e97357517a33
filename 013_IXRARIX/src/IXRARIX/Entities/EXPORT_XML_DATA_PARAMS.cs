using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Параметры выгрузки данных в XML</b>
	/// </summary>
	[Serializable]
	public class EXPORT_XML_DATA_PARAMS: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aExportXmlDataParamsID = "ExportXmlDataParamsID";
        /// <summary>
        /// Выгрузка
        /// </summary>
        public const string pExportXmlData = "ExportXmlData";
        /// <summary>
        /// Имя параметра процедуры
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// Описание параметра
        /// </summary>
        public const string aParamDescription = "ParamDescription";
        /// <summary>
        /// Значение параметра (лексема)
        /// </summary>
        public const string aParamValue = "ParamValue";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Параметры выгрузки данных в XML";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.EXPORT_XML_DATA_PARAMS";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public EXPORT_XML_DATA_PARAMS(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected EXPORT_XML_DATA_PARAMS(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected EXPORT_XML_DATA_PARAMS(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected EXPORT_XML_DATA_PARAMS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new EXPORT_XML_DATA_PARAMS(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new EXPORT_XML_DATA_PARAMS(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField ExportXmlDataParamsID => (GuidField)Fields[aExportXmlDataParamsID];
        public EXPORT_XML_DATA ExportXmlData
        { 
            get
            { 
                return (EXPORT_XML_DATA)Fields[pExportXmlData].Value;
            }
            set
            { 
                Fields[pExportXmlData].Value = value;
            }
        }
        public StringField Name => (StringField)Fields[aName];
        public StringField ParamDescription => (StringField)Fields[aParamDescription];
        public StringField ParamValue => (StringField)Fields[aParamValue];
        public static readonly StepString siaExportXmlDataParamsID = new StepString(aExportXmlDataParamsID);
        public static readonly StepString sipExportXmlData = new StepString(pExportXmlData);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaParamDescription = new StepString(aParamDescription);
        public static readonly StepString siaParamValue = new StepString(aParamValue);
        #endregion

        public static EXPORT_XML_DATA_PARAMS GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (EXPORT_XML_DATA_PARAMS) BaseObject.GetInstance(_Entity, isNew)
                    : (EXPORT_XML_DATA_PARAMS) apartment.GetInstance(_Entity, isNew);
        }

		public static EXPORT_XML_DATA_PARAMS GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (EXPORT_XML_DATA_PARAMS) BaseObject.GetInstance(_Entity, primaryKey)
                    : (EXPORT_XML_DATA_PARAMS) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
