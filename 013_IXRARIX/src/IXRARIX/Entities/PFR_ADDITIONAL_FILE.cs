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
    /// Объект базы данных: Файл от ПФР с расширенной информацией
    /// </summary>
    [Serializable]
    public class PFR_ADDITIONAL_FILE : FILE
    {
        /// <summary>
        /// Название поля: PfrPack
        /// </summary>
        public const string pPfrPack = "PfrPack";
        /// <summary>
        /// Название объекта: Файл от ПФР с расширенной информацией
        /// </summary>
        public const string ObjectDescription = "Файл от ПФР с расширенной информацией";
        /// <summary>
        /// Название сущности: IXRARIX.PFR_ADDITIONAL_FILE
        /// </summary>
        public const string _Entity = "IXRARIX.PFR_ADDITIONAL_FILE";

        /// <summary>
        /// Конструктор. Создает новый объект и инициализирует его
        /// </summary>
        public PFR_ADDITIONAL_FILE() : base("IXRARIX.PFR_ADDITIONAL_FILE") { }

        /// <summary>
        /// Конструктор. Создает объект с данным именем и инициализирует его
        /// </summary>
        protected PFR_ADDITIONAL_FILE(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор. Создает объект на базе другого объекта
        /// </summary>
        protected PFR_ADDITIONAL_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор. Создает сериализованный объект
        /// </summary>
        protected PFR_ADDITIONAL_FILE(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Must return PFR_ADDITIONAL_FILE so that GetInstance casts succeed; FILE is the
            // shared base, but each entity is its own type.
            return new PFR_ADDITIONAL_FILE(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Passes DataName through so that the entity name given at construction is kept.
            return new PFR_ADDITIONAL_FILE(base.DataName);
        }

        /// <summary>
        /// Свойство: Экземпляр объектной ссылки: Пакет от ПФР
        /// </summary>
        public PFR_PACK PfrPack
        {
            // Null when no pack is linked. PFR_FILE has the same field name, but the two entity
            // types are separate.
            get { return (PFR_PACK)Fields[pPfrPack].Value; }
            // The value is stored as given; this setter makes no check that a pack is set.
            set { Fields[pPfrPack].Value = value; }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Файл от ПФР с расширенной информацией
        /// </summary>
        /// <param name="isNew">If true, создается новый объект, иначе возвращается созданный ранее объект</param>		
        public static PFR_ADDITIONAL_FILE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // With isNew false an earlier-created object is returned instead of a new one.
                return (PFR_ADDITIONAL_FILE)GetInstance(_Entity, isNew);
            }
            else
            {
                // The object is taken from the given apartment and not from the static registry.
                return (PFR_ADDITIONAL_FILE)apartment.GetInstance(_Entity, isNew);
            }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Файл от ПФР с расширенной информацией
        /// </summary>
        /// <param name="primaryKey">Ключ возвращаемого экземпляра объекта в хранилище</param>
        public static PFR_ADDITIONAL_FILE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // The cast throws if the key refers to a PFR_FILE or any other FILE subtype.
                return (PFR_ADDITIONAL_FILE)GetInstance(_Entity, primaryKey);
            }
            else
            {
                return (PFR_ADDITIONAL_FILE)apartment.GetInstance(_Entity, primaryKey);
            }
        }

        /// <summary>
        /// Must match pPfrPack, or paths built from this step will not resolve.
        /// </summary>
        public static readonly StepString sipPfrPack = new StepString("PfrPack");
    }
}
