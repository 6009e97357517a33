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
    /// Объект базы данных: Возможный случай ФСС
    /// </summary>
    [Serializable]
    public class FSS_POTENTIAL_SLUCH : IESDataObject
    {
        /// <summary>
        /// Название поля: FssPotentialSluchID
        /// </summary>
        public const string aFssPotentialSluchID = "FssPotentialSluchID";
        /// <summary>
        /// Название поля: FssSluch
        /// </summary>
        public const string pFssSluch = "FssSluch";
        /// <summary>
        /// Название поля: SchetSluch
        /// </summary>
        public const string pSchetSluch = "SchetSluch";
        /// <summary>
        /// Название объекта: Возможный случай ФСС
        /// </summary>
        public const string ObjectDescription = "Возможный случай ФСС";
        /// <summary>
        /// Название сущности: IXRARIX.FSS_POTENTIAL_SLUCH
        /// </summary>
        public const string _Entity = "IXRARIX.FSS_POTENTIAL_SLUCH";

        /// <summary>
        /// Конструктор. Создает новый объект и инициализирует его
        /// </summary>
        public FSS_POTENTIAL_SLUCH() : base("IXRARIX.FSS_POTENTIAL_SLUCH") { }

        /// <summary>
        /// Конструктор. Создает объект с данным именем и инициализирует его
        /// </summary>
        protected FSS_POTENTIAL_SLUCH(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор. Создает объект на базе другого объекта
        /// </summary>
        protected FSS_POTENTIAL_SLUCH(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор. Создает сериализованный объект
        /// </summary>
        protected FSS_POTENTIAL_SLUCH(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Must return FSS_POTENTIAL_SLUCH so that the framework's objects for this entity can
            // be cast in GetInstance.
            return new FSS_POTENTIAL_SLUCH(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Passes through DataName so that a name given at construction survives object
            // creation.
            return new FSS_POTENTIAL_SLUCH(base.DataName);
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Идентификатор возможного случая ФСС
        /// </summary>
        public GuidField FssPotentialSluchID
        {
            // The identifier is a GuidField; the cast throws if the stored field type differs.
            get { return (GuidField)Fields[aFssPotentialSluchID]; }
        }

        /// <summary>
        /// Свойство: Экземпляр объектной ссылки: Случай ФСС
        /// </summary>
        public FSS_SLUCH FssSluch
        {
            // Links this candidate to its FSS_SLUCH; the parent lists such objects in
            // FssPotentialSluchs.
            get { return (FSS_SLUCH)Fields[pFssSluch].Value; }
            set { Fields[pFssSluch].Value = value; }
        }

        /// <summary>
        /// Свойство: Экземпляр объектной ссылки: Случай МП
        /// </summary>
        public SCHET_SLUCH SchetSluch
        {
            // The candidate is typed SCHET_SLUCH, the same type as FSS_SLUCH.SchetSluch, so a
            // chosen candidate can be assigned there directly.
            get { return (SCHET_SLUCH)Fields[pSchetSluch].Value; }
            // Assigning null clears the link; this setter does no validation.
            set { Fields[pSchetSluch].Value = value; }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Возможный случай ФСС
        /// </summary>
        /// <param name="isNew">If true, создается новый объект, иначе возвращается созданный ранее объект</param>		
        public static FSS_POTENTIAL_SLUCH GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // With isNew false an earlier-created object is returned instead of a new one.
                return (FSS_POTENTIAL_SLUCH)GetInstance(_Entity, isNew);
            }
            else
            {
                // The object is taken from the given apartment and not from the static registry.
                return (FSS_POTENTIAL_SLUCH)apartment.GetInstance(_Entity, isNew);
            }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Возможный случай ФСС
        /// </summary>
        /// <param name="primaryKey">Ключ возвращаемого экземпляра объекта в хранилище</param>
        public static FSS_POTENTIAL_SLUCH GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // Lookup by primary key; the cast fails if the key leads to another entity type.
                return (FSS_POTENTIAL_SLUCH)GetInstance(_Entity, primaryKey);
            }
            else
            {
                return (FSS_POTENTIAL_SLUCH)apartment.GetInstance(_Entity, primaryKey);
            }
        }

        /// <summary>
        /// These path-step texts must match the field-name constants above or expression paths stop
        /// resolving.
        /// </summary>
        public static readonly StepString siaFssPotentialSluchID = new StepString("FssPotentialSluchID");
        public static readonly StepString sipFssSluch = new StepString("FssSluch");
        public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
    }
}
