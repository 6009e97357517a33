/*
 * Extends FILE with a single reference, ExpertRequest, held in the field keyed by pExpertRequest
 * and typed as EXPERT_REQUEST. Instances come from the GetInstance overloads, which use the given
 * Apartment or, when none is passed, the BaseObject factory, both with the name in _Entity. The
 * constructors and KernelGetObject overrides let the inherited machinery build this subclass
 * instead of a plain FILE.
 */
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Сущность файла заявки, обработанной экспертом
    /// </summary>
    [System.Serializable]
    public class EXPERT_REQUEST_FILE : FILE
    {
        #region Конструкторы
        /// <summary>
        /// FILE's constructor receives this subclass's entity name, which must match _Entity.
        /// </summary>
        public EXPERT_REQUEST_FILE() : base("IES.EXPERT_REQUEST_FILE") { }
        protected EXPERT_REQUEST_FILE(string DataName) : base(DataName) { }
        protected EXPERT_REQUEST_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected EXPERT_REQUEST_FILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new EXPERT_REQUEST_FILE(od, apartment, pkValue); }
        /// <summary>
        /// Passes the current DataName, so an object made this way keeps the name its source was
        /// built with rather than the default literal.
        /// </summary>
        protected override BaseObject KernelGetObject() { return new EXPERT_REQUEST_FILE(DataName); }
        #endregion

        #region Текстовые константы
        public const string pExpertRequest = "ExpertRequest";
        #endregion

        #region Свойства
        public EXPERT_REQUEST ExpertRequest
        {
            // A null Value casts to null, so an unlinked file returns null, while a stored object
            // of another type throws InvalidCastException.
            get { return (EXPERT_REQUEST)Fields[pExpertRequest].Value; }
            set { Fields[pExpertRequest].Value = value;}
        }
        #endregion

        #region Методы класса
        public static EXPERT_REQUEST_FILE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null) return (EXPERT_REQUEST_FILE)BaseObject.GetInstance(_Entity, isNew);
            else return (EXPERT_REQUEST_FILE)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// The cast lets a null result through unchanged but throws if the factory returns another
        /// entity type.
        /// </summary>
        public static EXPERT_REQUEST_FILE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null) return (EXPERT_REQUEST_FILE)BaseObject.GetInstance(_Entity, primaryKey);
            else return (EXPERT_REQUEST_FILE)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        #region Шаблонные выражения
        public static readonly StepString sipExpertRequest = new StepString(pExpertRequest);
        #endregion

        // Хелп
        public const string ObjectDescription = "Файл заявки, обработанной экспертом";
        // Сущность
        public const string _Entity = "IES.EXPERT_REQUEST_FILE";
    }
}
