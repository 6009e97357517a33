/*
**Файл описания классов сущностей информационной системы
*/

using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;
using ZENDATRA.Entities;
#pragma warning disable CS1591

namespace IXRARIX.Entities
{
    /// <summary>
    /// Marked serializable; the protected serialization constructor below is needed to restore
    /// instances from a stream.
    /// </summary>
    [Serializable]
    public class TREATMENT_TYPE : IESDataObject
    {
        /* Поля объекта */
        public const String ObjectDescription = "Вид обращения";
        /// <summary>
        /// Field keys used to index Fields; the property getters cast by these names, so renaming
        /// one breaks the matching accessor.
        /// </summary>
        public const String aID = "ID";
        public const String aCode = "Code";
        public const String aName = "Name";
        #region Операторы доступа к полям объекта
        /// <summary>Первичный ключ таблицы</summary>
        public IntField ID
        {
            get { return (IntField)Fields[aID]; }
        }
        /// <summary>Код обращения</summary>
        public StringField Code
        {
            get { return (StringField)Fields[aCode]; }
        }
        /// <summary>Наименование</summary>
        public StringField Name
        {
            get { return (StringField)Fields[aName]; }
        }
        #endregion

        #region Шаги прохождения выражения
        /// <summary>
        /// Expression steps use the same field names as the keys above and must stay in step with
        /// them.
        /// </summary>
        public static readonly StepString siaID = new StepString("ID");
        public static readonly StepString siaCode = new StepString("Code");
        public static readonly StepString siaName = new StepString("Name");
        #endregion

        /// <summary>
        /// Entity name passed to every factory call; it must equal the name given to the
        /// parameterless constructor, or lookups and casts will not match.
        /// </summary>
        public  const String _Entity = @"IES.TREATMENT_TYPE";

        #region Конструкторы класса
        /// <summary>Создает объект, не привязанный к реквизитам объекта общей схемы. Правильный способ создания объектов.</summary>
        /// <param name="od">Объект описания объекта прикладного объекта</param>
        /// <param name="apartment">Раздел базы данных, которому принадлежит объект</param>
        /// <param name="pkValue">Значение первичного ключа объекта</param>
        protected TREATMENT_TYPE(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue)
        {
        }
        /// <summary>Конструктор объекта</summary>
        public TREATMENT_TYPE() :
            base(@"IES.TREATMENT_TYPE")
        {
        } /* TREATMENT_TYPE() */
         
        /// <summary>Конструирует объект типа TREATMENT_TYPE</summary>
        /// <param name="DataName">Имя данного, необходимое для целей ведения объекта (используется объектом схемы данных)</param>
        protected TREATMENT_TYPE(String DataName): base(DataName)
        {
        } /* GEst.Common.BaseObject(String DataName) */

        /// <summary>Конструирует объект типа TREATMENT_TYPE на основе объекта, считанного из сериализованного потока</summary>
        /// <param name="info">Информация, необходимая для сериализации объекта</param>
        /// <param name="context">Контекст потоков для сериализации объекта</param>
        protected TREATMENT_TYPE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        } /* base(info, context) */
        #endregion
        /// <summary>Создает объект прикладной задачи</summary>
        /// <param name="od">Объект описания объекта прикладного объекта</param>
        /// <param name="apartment">Раздел базы данных, которому принадлежит объект</param>
        /// <param name="pkValue">Значение первичного ключа объекта</param>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            // Called by the framework to build a keyed instance, so every factory path produces
            // this type and not the base class.
            return new TREATMENT_TYPE(od, apartment, pkValue); 
        } /* KernelGetObject() */

        protected override BaseObject KernelGetObject()
        {
            // Rebuilds an instance under the same DataName, keeping it tied to its data-schema
            // entry.
            return new TREATMENT_TYPE(DataName); 
        } /* KernelGetObject() */
        /// <summary>
        /// With no apartment the instance comes from the global BaseObject factory; otherwise from
        /// the given database partition. isNew defaults to true, so a bare call yields a new
        /// record. The cast assumes the factory returns a TREATMENT_TYPE for _Entity.
        /// </summary>
        public new static TREATMENT_TYPE GetInstance(Boolean isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (TREATMENT_TYPE)BaseObject.GetInstance(_Entity, isNew); 
            }
            else
            {
                return (TREATMENT_TYPE)apartment.GetInstance(_Entity, isNew); 
            } /* if */
        } /* GetInstance() */

        /// <summary>
        /// Loads the record with this primary key, from the given partition if one is passed,
        /// otherwise through the global factory. Overload choice matters: a Boolean argument binds
        /// to the isNew overload, not to this one.
        /// </summary>
        public new static TREATMENT_TYPE GetInstance(Object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (TREATMENT_TYPE)BaseObject.GetInstance(_Entity, primaryKey); 
            }
            else
            {
                return (TREATMENT_TYPE)apartment.GetInstance(_Entity, primaryKey); 
            } /* if */
        } /* GetInstance() */
    }  //  TREATMENT_TYPE
} /* IES.Entities */
#pragma warning restore CS1591
