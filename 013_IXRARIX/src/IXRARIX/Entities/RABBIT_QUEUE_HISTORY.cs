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
    /// Интеграционная очередь RabbitMQ - история изменений
    /// </summary>
    [Serializable]
    public class RABBIT_QUEUE_HISTORY : INTEGRATION_QUEUE_HISTORY
    {
        /// <summary>
        /// These names are new to this class, so they carry no `new` modifier. Each must still
        /// match an attribute name in the description.
        /// </summary>
        public const string
            aServerName = "ServerName",
            aUserName = "UserName",
            aIsRPC = "IsRPC",
            aIsUsingHolder = "IsUsingHolder",
            aIsUsingForLPU = "IsUsingForLPU",
            chMessageContentType = "MessageContentType";

        /// <summary>
        /// The prefix c marks a child-list field. It is read as a ChildList, not as a value.
        /// </summary>
        public const string
            cRabbitRedirects = "RabbitRedirects";

        /// <summary>
        /// These constants shadow the base class constants of the same name. The public constructor
        /// therefore passes this class's _Entity up through the base DataName constructor, not the
        /// base entity key.
        /// </summary>
        public const string
            ObjectDescription = @"Интеграционная очередь RabbitMQ - история изменений",
            _Entity = @"IES.RABBIT_QUEUE_HISTORY";

        /// <summary>
        /// Создает новый объект типа <see cref="RABBIT_QUEUE_HISTORY"/>
        /// </summary>
        public RABBIT_QUEUE_HISTORY()
            : base(_Entity)
        {

        }

        /// <summary>
        /// Создает новый объект типа <see cref="RABBIT_QUEUE_HISTORY"/> с указанным набором данных.
        /// </summary>
        /// <param name="DataName">Имя набора данных, которому принадлежит объект.</param>
        protected RABBIT_QUEUE_HISTORY(System.String DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// The framework uses this constructor through KernelGetObject when it loads a queue record
        /// by key.
        /// </summary>
        protected RABBIT_QUEUE_HISTORY(IObjectDescription od, Apartment apartment, System.Object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="RABBIT_QUEUE_HISTORY"/> сериализованными данными.
        /// </summary>
        /// <param name="info">Объект <see cref="T:System.Runtime.Serialization.SerializationInfo"/>, содержащий сериализованные данные, необходимые для инициализации нового экземпляра.</param>
        /// <param name="context">Объект <see cref="T:System.Runtime.Serialization.StreamingContext"/>, содержащий контекстную информацию, связанную с сериализацией.</param>
        protected RABBIT_QUEUE_HISTORY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Without this override, loading by key would produce the base type, and casts to
            // RABBIT_QUEUE_HISTORY would fail.
            return new RABBIT_QUEUE_HISTORY(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            // The new object is kept in the same data set as this one.
            return new RABBIT_QUEUE_HISTORY(base.DataName);
        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="RABBIT_QUEUE_HISTORY"/> для атрибута ServerName.
        /// </summary>
        public GEst.Common.Fields.StringField ServerName
        {
            get
            {
                return (GEst.Common.Fields.StringField)base.Fields[RABBIT_QUEUE_HISTORY.aServerName];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="RABBIT_QUEUE_HISTORY"/> для атрибута UserName.
        /// </summary>
        public GEst.Common.Fields.StringField UserName
        {
            get
            {
                return (GEst.Common.Fields.StringField)base.Fields[RABBIT_QUEUE_HISTORY.aUserName];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.BoolField" /> - описатель поля объекта <see cref="RABBIT_QUEUE_HISTORY"/> для атрибута IsRPC.
        /// </summary>
        public GEst.Common.Fields.BoolField IsRPC
        {
            get
            {
                // IsRPC is a BoolField descriptor, so callers use Value to read or change the
                // flag.
                return (GEst.Common.Fields.BoolField)base.Fields[RABBIT_QUEUE_HISTORY.aIsRPC];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.BoolField" /> - описатель поля объекта <see cref="RABBIT_QUEUE_HISTORY"/> для атрибута IsUsingHolder.
        /// </summary>
        public GEst.Common.Fields.BoolField IsUsingHolder
        {
            get
            {
                return (GEst.Common.Fields.BoolField)base.Fields[RABBIT_QUEUE_HISTORY.aIsUsingHolder];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.BoolField" /> - описатель поля объекта <see cref="RABBIT_QUEUE_HISTORY"/> для атрибута IsUsingForLPU.
        /// </summary>
        public GEst.Common.Fields.BoolField IsUsingForLPU
        {
            get
            {
                return (GEst.Common.Fields.BoolField)base.Fields[RABBIT_QUEUE_HISTORY.aIsUsingForLPU];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.ChoiceField" /> - описатель поля объекта <see cref="RABBIT_QUEUE_HISTORY"/> для атрибута MessageContentType.
        /// </summary>
        public GEst.Common.Fields.ChoiceField MessageContentType
        {
            get
            {
                // The stored value is one of the _MessageContentType constants, 0 or 1.
                return (GEst.Common.Fields.ChoiceField)base.Fields[RABBIT_QUEUE_HISTORY.chMessageContentType];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Collections.ChildList" />, содержащий объекты типа <see cref="RABBIT_REDIRECTS" /> - описатель подчиненного связного списка.
        /// </summary>
        public GEst.Common.Collections.ChildList RabbitRedirects
        {
            get
            {
                // This returns the child list container itself. Items are added to or removed from
                // it, not assigned.
                return (GEst.Common.Collections.ChildList)base.Fields[RABBIT_QUEUE_HISTORY.cRabbitRedirects];
            }

        }



        /// <summary>
        /// Возвращает экземпляр объекта RABBIT_QUEUE_HISTORY.
        /// </summary>
        public new static RABBIT_QUEUE_HISTORY GetInstance(System.Boolean isNew = true, GEst.Common.Apartment apartment = null)
        {
            // Without an apartment, the static factory is used. With one, creation goes through
            // that apartment.
            if (apartment is null)
            {
                return (RABBIT_QUEUE_HISTORY)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            else return (RABBIT_QUEUE_HISTORY)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Возвращает экземпляр объекта RABBIT_QUEUE_HISTORY.
        /// </summary>
        public new static RABBIT_QUEUE_HISTORY GetInstance(System.Object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment is null)
            {
                // The cast assumes the key refers to a RABBIT_QUEUE_HISTORY record. Any other type
                // throws InvalidCastException.
                return (RABBIT_QUEUE_HISTORY)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (RABBIT_QUEUE_HISTORY)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Путь к атрибуту объекта ServerName.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString siaServerName = new GEst.Expression.StepString("ServerName");

        /// <summary>
        /// Путь к атрибуту объекта UserName.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString siaUserName = new GEst.Expression.StepString("UserName");

        /// <summary>
        /// Путь к атрибуту объекта IsRPC.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString siaIsRPC = new GEst.Expression.StepString("IsRPC");

        /// <summary>
        /// Путь к атрибуту объекта IsUsingHolder.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString siaIsUsingHolder = new GEst.Expression.StepString("IsUsingHolder");

        /// <summary>
        /// Путь к атрибуту объекта IsUsingForLPU.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString siaIsUsingForLPU = new GEst.Expression.StepString("IsUsingForLPU");

        /// <summary>
        /// Путь к атрибуту объекта MessageContentType.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString sichMessageContentType = new GEst.Expression.StepString("MessageContentType");

        /// <summary>
        /// Путь к подчиненной связной таблице RabbitRedirects.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public new static readonly GEst.Expression.StepString sicRabbitRedirects= new GEst.Expression.StepString("RabbitRedirects");

        /// <exclude/>
        /// <summary>
        /// Определяет константы доступные для поля "MessageContentType".
        /// </summary>
        public new static class _MessageContentType
        {
            /// <summary>
            /// Only 0 and 1 are defined for MessageContentType.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
        }

    }

}
