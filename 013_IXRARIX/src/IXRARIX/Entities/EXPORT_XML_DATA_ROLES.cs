using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	///	<b>Роли выгрузки данных в XML</b>
	/// </summary>
	[Serializable]
	public class EXPORT_XML_DATA_ROLES: IESDataObject
	{
        #region Названия Атрибутов
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public const string aExportXmlDataRolesID = "ExportXmlDataRolesID";
        /// <summary>
        /// Выгрузка
        /// </summary>
        public const string pExportXmlData = "ExportXmlData";
        /// <summary>
        /// Роль
        /// </summary>
        public const string pRoles = "Roles";
        #endregion
        /// <summary>
        ///	Описание объекта
        /// </summary>
        public new const string ObjectDescription = @"Роли выгрузки данных в XML";
        /// <summary>
        /// Имя объекта в БД
        /// </summary>
        public new const string _Entity = @"IES.EXPORT_XML_DATA_ROLES";

		#region Констркторы
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        public EXPORT_XML_DATA_ROLES(): base(_Entity)
        {
        }
        
        /// <summary>
        /// Конструктор для наследников класса
        /// </summary>
        protected EXPORT_XML_DATA_ROLES(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Конструктор вызывается при загрузке объекта из БД
        /// </summary>
        protected EXPORT_XML_DATA_ROLES(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue): base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор для дсериализации
        /// </summary>
        protected EXPORT_XML_DATA_ROLES(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region служебные методы
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new EXPORT_XML_DATA_ROLES(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() 
		{
			return new EXPORT_XML_DATA_ROLES(this.DataName);
		}

		#endregion
		#region Свойства доступа к полям
        public GuidField ExportXmlDataRolesID => (GuidField)Fields[aExportXmlDataRolesID];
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
        public RaldaVia.Entities.ROLES Roles
        { 
            get
            { 
                return (RaldaVia.Entities.ROLES)Fields[pRoles].Value;
            }
            set
            { 
                Fields[pRoles].Value = value;
            }
        }
        public static readonly StepString siaExportXmlDataRolesID = new StepString(aExportXmlDataRolesID);
        public static readonly StepString sipExportXmlData = new StepString(pExportXmlData);
        public static readonly StepString sipRoles = new StepString(pRoles);
        #endregion

        public static EXPORT_XML_DATA_ROLES GetInstance(bool isNew = true, Apartment apartment = null)
		{
            return apartment == null
                    ? (EXPORT_XML_DATA_ROLES) BaseObject.GetInstance(_Entity, isNew)
                    : (EXPORT_XML_DATA_ROLES) apartment.GetInstance(_Entity, isNew);
        }

		public static EXPORT_XML_DATA_ROLES GetInstance(object primaryKey, Apartment apartment = null)
		{
			return apartment == null
                    ? (EXPORT_XML_DATA_ROLES) BaseObject.GetInstance(_Entity, primaryKey)
                    : (EXPORT_XML_DATA_ROLES) apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
