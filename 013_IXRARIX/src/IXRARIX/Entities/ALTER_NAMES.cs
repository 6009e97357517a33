using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Адресные объекты изменившие название
    /// </summary>
    [Serializable]
    public class ALTER_NAMES : IESDataObject
    {
        /// <summary>
        /// These names index Fields and must match the attribute names in the description exactly.
        /// </summary>
        public const string
            aAlterNamesID = "AlterNamesID",
            aOldCode = "OldCode",
            aNewCode = "NewCode",
            aLevel = "Level";

        /// <summary>
        /// _Entity is the key that both GetInstance overloads and the public constructor use to
        /// create and load these objects.
        /// </summary>
        public const string
            ObjectDescription = @"Адресные объекты изменившие название",
            _Entity = @"IES.ALTER_NAMES";

        /// <summary>
        /// Создает новый объект типа <see cref="ALTER_NAMES"/>
        /// </summary>
        public ALTER_NAMES()
            : base(_Entity)
        {

        }

        /// <summary>
        /// Создает новый объект типа <see cref="ALTER_NAMES"/> с указанным набором данных.
        /// </summary>
        /// <param name="DataName">Имя набора данных, которому принадлежит объект.</param>
        protected ALTER_NAMES(System.String DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// KernelGetObject uses this constructor to bind an instance to a description, apartment
        /// and key.
        /// </summary>
        protected ALTER_NAMES(IObjectDescription od, Apartment apartment, System.Object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="ALTER_NAMES"/> сериализованными данными.
        /// </summary>
        /// <param name="info">Объект <see cref="T:System.Runtime.Serialization.SerializationInfo"/>, содержащий сериализованные данные, необходимые для инициализации нового экземпляра.</param>
        /// <param name="context">Объект <see cref="T:System.Runtime.Serialization.StreamingContext"/>, содержащий контекстную информацию, связанную с сериализацией.</param>
        protected ALTER_NAMES(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// This override makes loads by key produce ALTER_NAMES objects, so the casts in
        /// GetInstance hold.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ALTER_NAMES(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            // The new object is kept in the same data set as the current one.
            return new ALTER_NAMES(base.DataName);
        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.GuidField" /> - описатель поля объекта <see cref="ALTER_NAMES"/> для атрибута AlterNamesID.
        /// </summary>
        public GEst.Common.Fields.GuidField AlterNamesID
        {
            get
            {
                return (GEst.Common.Fields.GuidField)base.Fields[ALTER_NAMES.aAlterNamesID];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="ALTER_NAMES"/> для атрибута OldCode.
        /// </summary>
        public GEst.Common.Fields.StringField OldCode
        {
            get
            {
                // OldCode and NewCode are separate string fields. Nothing here checks that they
                // differ.
                return (GEst.Common.Fields.StringField)base.Fields[ALTER_NAMES.aOldCode];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="ALTER_NAMES"/> для атрибута NewCode.
        /// </summary>
        public GEst.Common.Fields.StringField NewCode
        {
            get
            {
                return (GEst.Common.Fields.StringField)base.Fields[ALTER_NAMES.aNewCode];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.IntField" /> - описатель поля объекта <see cref="ALTER_NAMES"/> для атрибута Level.
        /// </summary>
        public GEst.Common.Fields.IntField Level
        {
            get
            {
                // The cast throws InvalidCastException if Level is not described as an IntField.
                return (GEst.Common.Fields.IntField)base.Fields[ALTER_NAMES.aLevel];
            }

        }

        /// <summary>
        /// Возвращает экземпляр объекта ALTER_NAMES.
        /// </summary>
        public new static ALTER_NAMES GetInstance(System.Boolean isNew = true, GEst.Common.Apartment apartment = null)
        {
            // Without an apartment, the static factory is used. Otherwise creation goes through
            // the given apartment.
            if (apartment is null)
            {
                return (ALTER_NAMES)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            else return (ALTER_NAMES)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Возвращает экземпляр объекта ALTER_NAMES.
        /// </summary>
        public new static ALTER_NAMES GetInstance(System.Object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment is null)
            {
                // The cast assumes the key refers to an ALTER_NAMES record. Any other type throws
                // InvalidCastException.
                return (ALTER_NAMES)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (ALTER_NAMES)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Путь к атрибуту объекта AlterNamesID.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaAlterNamesID = new GEst.Expression.StepString("AlterNamesID");

        /// <summary>
        /// Путь к атрибуту объекта OldCode.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaOldCode = new GEst.Expression.StepString("OldCode");

        /// <summary>
        /// Путь к атрибуту объекта NewCode.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaNewCode = new GEst.Expression.StepString("NewCode");

        /// <summary>
        /// Путь к атрибуту объекта Level.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaLevel = new GEst.Expression.StepString("Level");

    }

}
