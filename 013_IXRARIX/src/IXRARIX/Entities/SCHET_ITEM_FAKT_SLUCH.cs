/*
 * Fact reference entity tied to one case of an account (SCHET_SLUCH), with every path written in
 * code. The account is reached through case, record and account; the dates come from the case's
 * DATE_1 and DATE_2; and the group comes from the case's SchetSluchAccomplished link.
 * SetFactReference takes only a SCHET_SLUCH and mirrors its ID into ObjectID. ResolveIsMek decides
 * from the case's payment code, or failing that from whether a payment reference exists.
 * GetFactReference loads a case by its ID through this object's apartment.
 */
using System;

using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

using IXRARIX.Entities.PlanFact;

namespace IXRARIX.Entities
{
    [Serializable]
    public class SCHET_ITEM_FAKT_SLUCH : SCHET_ITEM_FAKT, ISchetItemFact<SCHET_ITEM_FAKT_SLUCH>
    {
        #region Constants

        /// <summary>
        /// Описание сущности в коде
        /// </summary>
        public new const string ObjectDescription = "Ссылка на факт со случаем";

        #region Attribute string (system notations)

        /// <summary>
        /// Аттрибут ссылки на случай счёта
        /// </summary>
        public static readonly StepString sipSchetSluch = new("SchetSluch");

        #endregion

        #region Constants for dependency

        /// <summary>
        /// Key into Fields for the case reference; its text must equal sipSchetSluch.
        /// </summary>
        public const string pSchetSluch = "SchetSluch";

        #endregion

        /// <summary>
        /// EntityName is an alias of _Entity and hides the base value in the same way.
        /// </summary>
        public new const string _Entity = "IXRARIX.SCHET_ITEM_FAKT_SLUCH";
        public new const string EntityName = _Entity;

        #endregion

        #region Constructors

        public SCHET_ITEM_FAKT_SLUCH() : base("IXRARIX.SCHET_ITEM_FAKT_SLUCH")
        {
        }

        protected SCHET_ITEM_FAKT_SLUCH(string DataName) : base(DataName) 
        { 
        }

        protected SCHET_ITEM_FAKT_SLUCH(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) 
        { 
        }

        protected SCHET_ITEM_FAKT_SLUCH(
            System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        #endregion

        #region Override

        /// <summary>
        /// Factory hook that returns this concrete type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new SCHET_ITEM_FAKT_SLUCH(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new SCHET_ITEM_FAKT_SLUCH(DataName);
        }

        #endregion

        #region Dependency properties

        /// <summary>
        /// Ссылка на случай счёта
        /// </summary>
        public SCHET_SLUCH SchetSluch
        {
            get => (SCHET_SLUCH)Fields[pSchetSluch].Value;
            set => Fields[pSchetSluch].Value = value;
        }
        #endregion

        #region Get instance

        /// <summary>
        /// Получение экземпляра объекта SCHET_ITEM_FAKT_SLUCH
        /// </summary>
        /// <param name="isNew">Возвращать новый объект или пустой</param>
        /// <param name="apartment">Объект для работы в многопоточной среде</param>
        public static SCHET_ITEM_FAKT_SLUCH GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (SCHET_ITEM_FAKT_SLUCH)BaseObject.GetInstance(_Entity, isNew);
            else
                return (SCHET_ITEM_FAKT_SLUCH)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Получение экземпляра объекта SCHET_ITEM_FAKT_SLUCH
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа</param>
        /// <param name="apartment">Объект для работы в многопоточной среде</param>
        public static SCHET_ITEM_FAKT_SLUCH GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (SCHET_ITEM_FAKT_SLUCH)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (SCHET_ITEM_FAKT_SLUCH)apartment.GetInstance(_Entity, primaryKey);
        }

        #endregion

        #region ISchetItemFact

        /// <summary>
        /// Unlike the date and group paths, this one starts without a StepAs step and goes directly
        /// from the SchetSluch reference through the record to the account.
        /// </summary>
        Path ISchetItemFact.SchetPath => new(sipSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet);

        /// <summary>
        /// Uses the isNew overload with its default, so a new object is returned, created in the
        /// apartment when one is given.
        /// </summary>
        SCHET_ITEM_FAKT_SLUCH ISchetItemFact<SCHET_ITEM_FAKT_SLUCH>.CreateInstance(Apartment apartment) => GetInstance(apartment: apartment);

        /// <summary>
        /// Alias step on _Entity, then the case, then its DATE_1 attribute.
        /// </summary>
        Path ISchetItemFact.DateFromPath => new(
                new StepAs(_Entity),
                sipSchetSluch,
                SCHET_SLUCH.siaDATE_1);

        Path ISchetItemFact.DateToPath => new(
                new StepAs(_Entity),
                sipSchetSluch,
                SCHET_SLUCH.siaDATE_2);

        Path ISchetItemFact.CutGroupIdPath => new(
                new StepAs(_Entity),
                sipSchetSluch,
                SCHET_SLUCH.sipSchetSluchAccomplished);

        /// <summary>
        /// Public rather than an explicit member; it ignores the current object's data and uses
        /// factReferenceId as the primary key of a SCHET_SLUCH in this object's apartment.
        /// </summary>
        public BaseObject GetFactReference(Guid factReferenceId)
            => Apartment.GetInstance(SCHET_SLUCH._Entity, factReferenceId);

        void ISchetItemFact.SetFactReference(BaseObject factReference)
        {
            // Any other type, null included, is silently ignored and leaves both SchetSluch and
            // ObjectID unchanged.
            if (factReference is SCHET_SLUCH schetSluch)
            {
                SchetSluch = schetSluch;
                // ObjectID mirrors the case ID, so the two stay in step only when set through this
                // method.
                ObjectID.Value = schetSluch.SchetSluchID.Value;
            }
        }

        bool ISchetItemFact.ResolveIsMek(BaseObject factReference)
        {
            if (factReference is not SCHET_SLUCH schetSluch)
                return false;

            // Reads the payment code through the case's SchetOplata reference; GetAttribute
            // returns object, so the type is tested below.
            var slSchetOplata = schetSluch.GetAttribute(new Path(SCHET_SLUCH.sipSchetOplata, SCHET_OPLATA.sichSchetOplata));

            bool result = false;
            // Example: a code of 2 gives true and a code of 1 gives false. If the value is not an
            // int, for instance null, the result is true whenever the case still has a SchetOplata
            // reference.
            if (slSchetOplata is int codeSlOplata)
            {
                if (codeSlOplata == 2)
                {
                    result = true;
                }
            }
            else if (schetSluch.SchetOplata != null)
            {
                result = true;
            }

            return result;
        }

        #endregion
    }
}
