/*
 * Base entity for fact references whose paths are configured in the entity description rather than
 * in code. Each ISchetItemFact member looks for the first description attribute whose Custom
 * settings contain a fixed key (SchetPath, DateFromPath, DateToPath, CutGroupIdPath,
 * GetFactReference or SetFactReference). It then builds a two-step Path from DataName and that
 * attribute's name. If no attribute carries the key, it throws ClientInformationException with a
 * setup message. The paths, and CreateInstance, use DataName rather than _Entity, so an object
 * bound to another description works with that description's own attributes. ResolveIsMek returns
 * false for every reference.
 */
using System;
using System.Linq;

using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

using IXRARIX.Entities.PlanFact;
using RaldaVia.Exceptions;

namespace IXRARIX.Entities
{
    [Serializable]
    public class SCHET_ITEM_FAKT_CUSTOM : SCHET_ITEM_FAKT, ISchetItemFact<SCHET_ITEM_FAKT_CUSTOM>
    {
        #region Constants

        /// <summary>
        /// Описание сущности в коде
        /// </summary>
        public new const string ObjectDescription = "Базовая сущность для региональных ссылок на факт";

        /// <summary>
        /// Used only by the static GetInstance overloads; the interface members work from DataName.
        /// </summary>
        public new const string _Entity = "IXRARIX.SCHET_ITEM_FAKT_CUSTOM";

        #endregion

        #region Constructors

        /// <summary>
        /// Binds to the description named like _Entity; protected constructors let other
        /// descriptions reuse this class.
        /// </summary>
        public SCHET_ITEM_FAKT_CUSTOM() : base("IXRARIX.SCHET_ITEM_FAKT_CUSTOM")
        {
        }

        protected SCHET_ITEM_FAKT_CUSTOM(string DataName) : base(DataName) 
        { 
        }

        protected SCHET_ITEM_FAKT_CUSTOM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) 
        { 
        }

        protected SCHET_ITEM_FAKT_CUSTOM(
            System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        #endregion

        #region Override

        /// <summary>
        /// Factory hook that returns this concrete type, so that objects built by the framework can
        /// be used through ISchetItemFact.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new SCHET_ITEM_FAKT_CUSTOM(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new SCHET_ITEM_FAKT_CUSTOM(DataName);
        }

        #endregion

        #region Get instance

        /// <summary>
        /// Получение экземпляра объекта SCHET_ITEM_FAKT_CUSTOM
        /// </summary>
        /// <param name="isNew">Возвращать новый объект или пустой</param>
        /// <param name="apartment">Объект для работы в многопоточной среде</param>
        public static new SCHET_ITEM_FAKT_CUSTOM GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (SCHET_ITEM_FAKT_CUSTOM)BaseObject.GetInstance(_Entity, isNew);
            else
                return (SCHET_ITEM_FAKT_CUSTOM)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Получение экземпляра объекта SCHET_ITEM_FAKT_CUSTOM
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа</param>
        /// <param name="apartment">Объект для работы в многопоточной среде</param>
        public static new SCHET_ITEM_FAKT_CUSTOM GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (SCHET_ITEM_FAKT_CUSTOM)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (SCHET_ITEM_FAKT_CUSTOM)apartment.GetInstance(_Entity, primaryKey);
        }

        #endregion

        #region ISchetItemFact

        /// <summary>
        /// The path is rebuilt, and the description scanned, on every read. Example: an attribute
        /// named SCHET that carries the SchetPath key gives StepAs(DataName) followed by
        /// StepString("SCHET").
        /// </summary>
        Path ISchetItemFact.SchetPath
        {
            get
            {
                // If several attributes carry the key, the first one in Description.Attributes
                // order wins; the throw happens only when none does.
                var attr = Description.Attributes.FirstOrDefault(a => a.Custom.AllKeys.Contains("SchetPath"))
                    ?? throw new ClientInformationException(
                            $"Для корректной работы сущности расчёта факта {DataName} " +
                            "следует отметить поле счёта настройкой SchetPath");

                return new Path(
                    new StepAs(DataName),
                    new StepString(attr.Name));
            }
        }

        Path ISchetItemFact.DateFromPath
        {
            get
            {
                // Same lookup as SchetPath, with the DateFromPath key marking the start-date
                // attribute.
                IAttributeDescription attr = Description.Attributes.FirstOrDefault(a => a.Custom.AllKeys.Contains("DateFromPath"))
                    ?? throw new ClientInformationException(
                            $"Для корректной работы сущности расчёта факта {DataName} " +
                            "следует отметить поле даты с настройкой DateFromPath");

                return new Path(
                    new StepAs(DataName),
                    new StepString(attr.Name));
            }
        }

        Path ISchetItemFact.DateToPath
        {
            get
            {
                // Same lookup, with the DateToPath key marking the end-date attribute.
                IAttributeDescription attr = Description.Attributes.FirstOrDefault(a => a.Custom.AllKeys.Contains("DateToPath"))
                    ?? throw new ClientInformationException(
                            $"Для корректной работы сущности расчёта факта {DataName} " +
                            "следует отметить поле даты по настройкой DateToPath");

                return new Path(
                    new StepAs(DataName),
                    new StepString(attr.Name));
            }
        }

        Path ISchetItemFact.CutGroupIdPath
        {
            get
            {
                // Same lookup, with the CutGroupIdPath key marking the grouping attribute.
                IAttributeDescription attr = Description.Attributes.FirstOrDefault(a => a.Custom.AllKeys.Contains("CutGroupIdPath"))
                    ?? throw new ClientInformationException(
                            $"Для корректной работы сущности расчёта факта {DataName} " +
                            "следует отметить поле группы настройкой CutGroupIdPath");

                return new Path(
                    new StepAs(DataName),
                    new StepString(attr.Name));
            }
        }

        /// <summary>
        /// Creates a new object from DataName, not _Entity, so a subclass gets an instance of its
        /// own description, through the apartment when one is given.
        /// </summary>
        SCHET_ITEM_FAKT_CUSTOM ISchetItemFact<SCHET_ITEM_FAKT_CUSTOM>.CreateInstance(Apartment apartment)
            => apartment == null
            ? (SCHET_ITEM_FAKT_CUSTOM)BaseObject.GetInstance(DataName, true)
            : (SCHET_ITEM_FAKT_CUSTOM)apartment.GetInstance(DataName, true);

        /// <summary>
        /// Reads the attribute marked GetFactReference on this object; the result is returned if it
        /// is a BaseObject and null otherwise, and factReferenceId takes no part.
        /// </summary>
        BaseObject ISchetItemFact.GetFactReference(Guid factReferenceId)
        {
            var attr = Description.Attributes.FirstOrDefault(a => a.Custom.AllKeys.Contains("GetFactReference"))
                ?? throw new ClientInformationException(
                        $"Для корректной работы сущности расчёта факта {DataName} " +
                        "следует отметить поле ссылки настройкой GetFactReference");

            return GetAttribute(new Path(
                new StepAs(DataName),
                new StepString(attr.Name))) as BaseObject;
        }

        /// <summary>
        /// No reference of this entity is resolved as MEK.
        /// </summary>
        bool ISchetItemFact.ResolveIsMek(BaseObject factReference)
            => false;

        /// <summary>
        /// Writes the reference into the attribute marked SetFactReference and then copies its key
        /// into ObjectID; with null, reading PrimaryKey throws NullReferenceException.
        /// </summary>
        void ISchetItemFact.SetFactReference(BaseObject factReference)
        {
            var attr = Description.Attributes.FirstOrDefault(a => a.Custom.AllKeys.Contains("SetFactReference"))
                ?? throw new ClientInformationException(
                        $"Для корректной работы сущности расчёта факта {DataName} " +
                        "следует отметить поле ссылки настройкой SetFactReference");

            SetAttribute(
                new Path(
                    new StepAs(DataName), 
                    new StepString(attr.Name)),
                factReference);

            // The cast requires the primary key to be a boxed Guid and throws InvalidCastException
            // otherwise; this runs after SetAttribute, so a failure here leaves the attribute
            // already set.
            ObjectID.Value = (Guid)factReference.PrimaryKey;
        }

        #endregion
    }
}
