using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Выгрузка данных в XML</b>
	/// Хранимая процедура ProcedureName строит XML-файлы по объектам Entities, отобранным FilterLexem (ExportXmlProcessHandler).
	/// </summary>
	[Serializable]
	public class EXPORT_XML_DATA: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aExportXmlDataID = "ExportXmlDataID";
        /// <summary>
        /// Наименование
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// Хранимая процедура
        /// </summary>
        public const string aProcedureName = "ProcedureName";
        /// <summary>
        /// Условие отбора объектов (лексема)
        /// </summary>
        public const string aFilterLexem = "FilterLexem";
        /// <summary>
        /// Упаковывать в архив
        /// </summary>
        public const string aIsArchive = "IsArchive";
        /// <summary>
        /// Расширение архива
        /// </summary>
        public const string aArchiveExtension = "ArchiveExtension";
        /// <summary>
        /// Кодировка файлов
        /// </summary>
        public const string aEncoding = "Encoding";
        /// <summary>
        /// Тип выгружаемых объектов
        /// </summary>
        public const string pEntities = "Entities";
        /// <summary>
        /// Параметры процедуры
        /// </summary>
        public const string cExportXmlDataParamss = "ExportXmlDataParamss";
        /// <summary>
        /// Роли, которым доступна выгрузка
        /// </summary>
        public const string cExportXmlDataRoless = "ExportXmlDataRoless";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Выгрузка данных в XML";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.EXPORT_XML_DATA";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public EXPORT_XML_DATA(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected EXPORT_XML_DATA(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected EXPORT_XML_DATA(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected EXPORT_XML_DATA(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new EXPORT_XML_DATA(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new EXPORT_XML_DATA(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField ExportXmlDataID => (GuidField)Fields[aExportXmlDataID];
        public StringField Name => (StringField)Fields[aName];
        public StringField ProcedureName => (StringField)Fields[aProcedureName];
        public StringField FilterLexem => (StringField)Fields[aFilterLexem];
        public BoolField IsArchive => (BoolField)Fields[aIsArchive];
        public StringField ArchiveExtension => (StringField)Fields[aArchiveExtension];
        public StringField Encoding => (StringField)Fields[aEncoding];
        public RaldaVia.Entities.ENTITIES Entities
        { 
            get
            { 
                return (RaldaVia.Entities.ENTITIES)Fields[pEntities].Value;
            }
            set
            { 
                Fields[pEntities].Value = value;
            }
        }
        public ChildList ExportXmlDataParamss => (ChildList)Fields[cExportXmlDataParamss];
        public ChildList ExportXmlDataRoless => (ChildList)Fields[cExportXmlDataRoless];
        public static readonly StepString siaExportXmlDataID = new StepString(aExportXmlDataID);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaProcedureName = new StepString(aProcedureName);
        public static readonly StepString siaFilterLexem = new StepString(aFilterLexem);
        public static readonly StepString siaIsArchive = new StepString(aIsArchive);
        public static readonly StepString siaArchiveExtension = new StepString(aArchiveExtension);
        public static readonly StepString siaEncoding = new StepString(aEncoding);
        public static readonly StepString sipEntities = new StepString(pEntities);
        public static readonly StepString sicExportXmlDataParamss = new StepString(cExportXmlDataParamss);
        public static readonly StepString sicExportXmlDataRoless = new StepString(cExportXmlDataRoless);
        #endregion

        public static EXPORT_XML_DATA GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (EXPORT_XML_DATA) BaseObject.GetInstance(_Entity, isNew)
                    : (EXPORT_XML_DATA) apartment.GetInstance(_Entity, isNew);
        }

		public static EXPORT_XML_DATA GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (EXPORT_XML_DATA) BaseObject.GetInstance(_Entity, primaryKey)
                    : (EXPORT_XML_DATA) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
