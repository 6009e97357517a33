/*
 * Represents a department of a medical organization as an IESDataObject, with name constants,
 * matching StepString statics and typed properties over the inherited Fields collection. Code, the
 * names, Address, Fam_ruk_sp, Im_ruk_sp, Ot_ruk_sp and Phone_sp are string fields. Mo unwraps and
 * assigns a referenced F003_MO, while MoLicenses and MoDepartmentAddresss are child lists.
 * MO_DEPARTMENT_ADDRESS references this class together with MO_ADDRESS. Objects come from the
 * static GetInstance overloads, optionally through an Apartment.
 */
using System;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// ДАО таблицы Отделение.
    /// </summary>
    [Serializable]
    public class MO_DEPARTMENT: IESDataObject
    {
        #region Константы с названиями атрибутов

        /// <summary>
        /// Exact Fields keys read by the properties; a marks plain fields, p the reference, c the
        /// child lists.
        /// </summary>
        public const String aMoDepartmentID = "MoDepartmentID";
        public const String aCode = "Code";
        public const String aName = "Name";
        /// <summary>
        /// Address here is a plain string attribute, separate from the MO_ADDRESS objects that
        /// MO_DEPARTMENT_ADDRESS references.
        /// </summary>
        public const String aAddress = "Address";
        public const String aShortName = "ShortName";
        public const String aFam_ruk_sp = "Fam_ruk_sp";
        public const String aIm_ruk_sp = "Im_ruk_sp";
        public const String aOt_ruk_sp = "Ot_ruk_sp";
        public const String aPhone_sp = "Phone_sp";
        public const String pMo = "Mo";
        public const String cMoLicenses = "MoLicenses";
        public const String cMoDepartmentAddresss = "MoDepartmentAddresss";

		public const String ObjectDescription = "Отделение";
        /// <summary>
        /// Имя сущности в системе разработки.
        /// </summary>
        public const String _Entity = "IES.MO_DEPARTMENT";
        #endregion
        #region Статические экземпляры (классы) для работы с атрибутами
        
        /// <summary>
        /// StepString wrappers built from the same constants, so a renamed constant changes both.
        /// </summary>
        public static readonly StepString siaMoDepartmentID = new StepString(aMoDepartmentID);
        public static readonly StepString siaCode = new StepString(aCode);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaAddress = new StepString(aAddress);
        public static readonly StepString siaShortName = new StepString(aShortName);
        public static readonly StepString siaFam_ruk_sp = new StepString(aFam_ruk_sp);
        public static readonly StepString siaIm_ruk_sp = new StepString(aIm_ruk_sp);
        public static readonly StepString siaOt_ruk_sp = new StepString(aOt_ruk_sp);
        public static readonly StepString siaPhone_sp = new StepString(aPhone_sp);
        public static readonly StepString sipMo = new StepString(pMo);
        public static readonly StepString sicMoLicenses = new StepString(cMoLicenses);
        public static readonly StepString sicMoDepartmentAddresss = new StepString(cMoDepartmentAddresss);

        #endregion 
        #region Конструкторы
        
        /// <summary>
        /// Binds a new object to _Entity; the protected constructors serve the factory overrides
        /// and deserialization.
        /// </summary>
        public MO_DEPARTMENT(): base(_Entity){}
        protected MO_DEPARTMENT(String DataName): base(DataName) {}
        protected MO_DEPARTMENT(IObjectDescription od, Apartment apartment, Object pkValue): base(od, apartment, pkValue){}
        /// <summary>
        /// Passes serialized state to the base; the runtime looks for this signature on the
        /// concrete class when deserializing.
        /// </summary>
        protected MO_DEPARTMENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }      
        
        /// <summary>
        /// Returns an MO_DEPARTMENT for the given description, apartment and key, so objects made
        /// through this hook are of this type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
                return new MO_DEPARTMENT(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
                // Uses this object's DataName rather than _Entity, so the new instance keeps the
                // same data name.
                return new MO_DEPARTMENT(DataName);
        }
        #endregion
        #region Свойства
        
        /// <summary>
        /// Accessors return the field objects, read and written through .Value; a field of another
        /// type under the name makes the cast throw InvalidCastException.
        /// </summary>
        public  GuidField MoDepartmentID { get { return (GuidField)Fields[aMoDepartmentID]; } }
        public  StringField Code { get { return (StringField)Fields[aCode]; } }
        public  StringField Name { get { return (StringField)Fields[aName]; } }
        public  StringField Address { get { return (StringField)Fields[aAddress]; } }
        public  StringField ShortName { get { return (StringField)Fields[aShortName]; } }
        public  StringField Fam_ruk_sp { get { return (StringField)Fields[aFam_ruk_sp]; } }
        public  StringField Im_ruk_sp { get { return (StringField)Fields[aIm_ruk_sp]; } }
        public  StringField Ot_ruk_sp { get { return (StringField)Fields[aOt_ruk_sp]; } }
        /// <summary>
        /// Телефон специалиста, курирующего деятельность данного подразделения
        /// </summary>
        public  StringField Phone_sp { get { return (StringField)Fields[aPhone_sp]; } }
        /// <summary>
        /// Реестр Медицинских организаций в ТФОМС
        /// </summary>
        public  F003_MO Mo
        {
            get
            {
                // Unwraps the referenced F003_MO from the field's Value; a null Value gives null.
                return (F003_MO)Fields[pMo].Value;
            }
            set
            {
                // Writes the object into the same Value the getter reads.
                Fields[pMo].Value = value;
            }
        }
        public  ChildList MoLicenses { get { return (ChildList)Fields[cMoLicenses]; } }
        /// <summary>
        /// Shares its name with the child list on MO_ADDRESS.
        /// </summary>
        public  ChildList MoDepartmentAddresss { get { return (ChildList)Fields[cMoDepartmentAddresss]; } }
        #endregion Свойства
        #region Методы


    /// <summary>
    /// Получить объект данного типа.
    /// </summary>
    /// <param name="isNew">Создать ли новый объект. По умолчанию - true</param>
    /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MO_DEPARTMENT GetInstance(bool isNew=true, Apartment apartment=null)
        {
            // A null apartment uses the inherited lookup by entity name, otherwise the apartment's
            // own; a result of another type makes the cast throw.
            if(apartment==null)
                return (MO_DEPARTMENT)GetInstance(_Entity, isNew); 
            return (MO_DEPARTMENT)apartment.GetInstance(_Entity, isNew); 
        }

        /// <summary>
        /// Получить объект данного типа, находящийся в базе данных, по его
        /// уникальному идентификатору.
        /// </summary>
        /// <param name="primaryKey">Уникальный идентификатор объекта.</param>
        /// <param name="apartment">Признак квартиры. Если не указан, определяется автоматически.</param>
        public static MO_DEPARTMENT GetInstance(object primaryKey, Apartment apartment=null)
        {
            // A bool argument binds to the overload above, so only non-bool keys reach this
            // lookup.
            if(apartment==null)
                return (MO_DEPARTMENT)GetInstance(_Entity, primaryKey); 
            return (MO_DEPARTMENT)apartment.GetInstance(_Entity, primaryKey); 
        }
        #endregion Методы
    }
}
