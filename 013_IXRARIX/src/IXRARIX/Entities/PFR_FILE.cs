using System;
using System.Runtime.Serialization;
using RaldaVia.Entities;
using GEst.Attributes;
using GEst.Expression;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Объект базы данных: Файл с работающими застраховаными от ПФР
    /// </summary>
    [Serializable]
    public class PFR_FILE : FILE
    {
        /// <summary>
        /// Название поля: PfrPack
        /// </summary>
        public const string pPfrPack = "PfrPack";
        /// <summary>
        /// Название объекта: Файл с работающими застраховаными от ПФР
        /// </summary>
        public const string ObjectDescription = "Файл с работающими застраховаными от ПФР";
        /// <summary>
        /// Название сущности: IXRARIX.PFR_FILE
        /// </summary>
        public const string _Entity = "IXRARIX.PFR_FILE";

        /// <summary>
        /// Конструктор. Создает новый объект и инициализирует его
        /// </summary>
        public PFR_FILE() : base("IXRARIX.PFR_FILE") { }

        /// <summary>
        /// Конструктор. Создает объект с данным именем и инициализирует его
        /// </summary>
        protected PFR_FILE(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор. Создает объект на базе другого объекта
        /// </summary>
        protected PFR_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор. Создает сериализованный объект
        /// </summary>
        protected PFR_FILE(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Must return PFR_FILE; returning another FILE subtype would make the casts in
            // GetInstance throw.
            return new PFR_FILE(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Passes DataName through unchanged so that the entity name is kept.
            return new PFR_FILE(base.DataName);
        }

        /// <summary>
        /// Свойство: Экземпляр объектной ссылки: Пакет от ПФР
        /// </summary>
        public PFR_PACK PfrPack
        {
            // Null when no pack is linked; callers must check before use.
            get { return (PFR_PACK)Fields[pPfrPack].Value; }
            set { Fields[pPfrPack].Value = value; }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Файл с работающими застраховаными от ПФР
        /// </summary>
        /// <param name="isNew">If true, создается новый объект, иначе возвращается созданный ранее объект</param>		
        public static PFR_FILE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // With isNew false an existing object is returned instead of a new one.
                return (PFR_FILE)GetInstance(_Entity, isNew);
            }
            else
            {
                // The object comes from the caller's apartment and not from the static registry.
                return (PFR_FILE)apartment.GetInstance(_Entity, isNew);
            }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Файл с работающими застраховаными от ПФР
        /// </summary>
        /// <param name="primaryKey">Ключ возвращаемого экземпляра объекта в хранилище</param>
        public static PFR_FILE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // The cast throws if the key belongs to PFR_ADDITIONAL_FILE or another FILE
                // subtype.
                return (PFR_FILE)GetInstance(_Entity, primaryKey);
            }
            else
            {
                return (PFR_FILE)apartment.GetInstance(_Entity, primaryKey);
            }
        }

        /// <summary>
        /// Must match pPfrPack, or path expressions on this field stop resolving.
        /// </summary>
        public static readonly StepString sipPfrPack = new StepString("PfrPack");
    }
}
