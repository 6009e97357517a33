namespace IXRARIX.Entities
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Data.SqlTypes;
    using RaldaVia;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using GEst.Common;

    /// <summary>
    /// Класс объекта IES.NSI_UPDATE_PARAMETERS Параметры обновления справочника Параметры обновления справочника
    /// </summary>
    [Serializable]
    public class NSI_UPDATE_PARAMETERS : RaldaVia.Entities.LEXEM_PARAMETER
    {
        /// <summary>
        /// Указатель NsiUpdate
        /// </summary>
        public const string pNsiUpdate = "NsiUpdate";


        /// <summary>
        /// Human-readable name of this object type, kept apart from the type name used for lookup.
        /// </summary>
        public const string ObjectDescription = @"Параметры обновления справочника";
        /// <summary>
        /// Type name passed to the base constructor and to every GetInstance lookup, so it must
        /// match the registered object description exactly.
        /// </summary>
        public const string _Entity = "IES.NSI_UPDATE_PARAMETERS";

        /// <summary>
        /// Конструктор для создания объекта IES.NSI_UPDATE_PARAMETERS
        /// </summary>
        public NSI_UPDATE_PARAMETERS()
            : base(_Entity)
        { }
        
        /// <summary>
        /// Конструктор для создания объектов, наследующихся от IES.NSI_UPDATE_PARAMETERS
        /// </summary>
        /// <param name="DataName">Имя типа объектов IES.NSI_UPDATE_PARAMETERS</param>
        protected NSI_UPDATE_PARAMETERS(string DataName)
            : base(DataName)
        { }
        
        /// <summary>
        /// Конструктор для создания объекта IES.NSI_UPDATE_PARAMETERS при его чтении
        /// </summary>
        /// <param name="od">Описание объекта IES.NSI_UPDATE_PARAMETERS</param>
        /// <param name="apartment">Коллекция</param>
        /// <param name="pkValue">Значение первичного ключа объекта (необходимо указывать, если исходный объект был с первичным ключом)</param>
        protected NSI_UPDATE_PARAMETERS(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        { }
        
        /// <summary>
        /// Конструктор для сериализации контейнера
        /// </summary>
        protected NSI_UPDATE_PARAMETERS(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        
        /// <summary>
        /// Called when an existing object is read; it must return this class so the casts in
        /// GetInstance succeed.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            //Загружаем объект с диска
            return new NSI_UPDATE_PARAMETERS(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            //Создаем новый объект
            return new NSI_UPDATE_PARAMETERS(DataName);
        }
        /// <summary>
        /// Указатель NsiUpdate
        /// </summary>
        public NSI_UPDATE NsiUpdate
        {
            // Owning update. InternalValidate goes through it, so it must be set before
            // validation.
            get { return (NSI_UPDATE)Fields[pNsiUpdate].Value; }
            set { Fields[pNsiUpdate].Value = value; }
        }

        /// <summary>
        /// Path step used in GetRequiredAttributes to reach the owner's parameter collection.
        /// </summary>
        public static readonly GEst.Expression.StepString sipNsiUpdate = new GEst.Expression.StepString(pNsiUpdate);
        
        /// <summary>
        /// Возвращает экземпляр объекта IES.NSI_UPDATE_PARAMETERS
        /// </summary>
        /// <param name="isNew">Если true, будет создан новый объект, иначе объект будет в состоянии ReadOnly</param>
        /// <returns>Новый экземпляр объкта IES.NSI_UPDATE_PARAMETERS</returns>
        public static new NSI_UPDATE_PARAMETERS GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With no apartment the global instance factory is used, otherwise the apartment
            // builds the object so it belongs to that collection.
            if (apartment == null)
                return (NSI_UPDATE_PARAMETERS)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else
                return (NSI_UPDATE_PARAMETERS)apartment.GetInstance(_Entity, isNew);
        }
        
        /// <summary>
        /// Возвращает экземпляр объекта IES.NSI_UPDATE_PARAMETERS
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта IES.NSI_UPDATE_PARAMETERS</returns>
        public static new NSI_UPDATE_PARAMETERS GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // Same choice of factory as above, but the object is looked up by primary key instead
            // of created.
            if (apartment == null)
                return (NSI_UPDATE_PARAMETERS)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (NSI_UPDATE_PARAMETERS)apartment.GetInstance(_Entity, primaryKey);
        }
        /// <summary>
        /// Adds the paths needed by the duplicate-name check: every parameter of the owning update
        /// and its name.
        /// </summary>
        public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
        {
            GEst.Expression.PathsCollection requiredAttributes = base.GetRequiredAttributes(context);
            // The extra paths are added for validation only; other contexts get just the base set.
            if (context is GEst.ValidationContext)
            {
                // All sibling parameters must be loaded, because InternalValidate compares names
                // across the whole collection.
                requiredAttributes.Add(new GEst.Expression.Path(sipNsiUpdate, NSI_UPDATE.sicNsiUpdateParameters));
                requiredAttributes.Add(new GEst.Expression.Path(LEXEM_PARAMETER.siaParamName));
            }
            return requiredAttributes;
        }
        /// <summary>
        /// Reports an error when two parameters of the same update share a name, ignoring case:
        /// "Code" and "CODE" clash.
        /// </summary>
        protected override GEst.Common.ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
        {
            GEst.Common.ValidateErrorsCollection validateErrors = base.InternalValidate(context);
            // Names are stored lowercased, so the check ignores case.
            var usedNames = new System.Collections.Generic.HashSet<string>();
            // The collection includes this object, so it is compared with its siblings rather than
            // checked on its own.
            foreach (NSI_UPDATE_PARAMETERS uXP in NsiUpdate.NsiUpdateParameters)
            {
                // A null ParamName value would throw here; the name is listed as required for
                // validation.
                if (usedNames.Contains(uXP.ParamName.Value.ToLower()))
                {
                    // Repeated hits write to the same key, so a single message is recorded for
                    // this object however many duplicates there are.
                    validateErrors[this, pNsiUpdate] = "Нельзя добавить параметры с одинаковыми наименованиями";
                }
                else
                {
                    usedNames.Add(uXP.ParamName.Value.ToLower());
                }
            }
            return validateErrors;
        }
    }

}
