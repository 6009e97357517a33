/*
 * Gives typed access to one record of the IES.OUTER_ERROR_SL data class. The static lookups use
 * the default factory or creator when no Session is given, and the session-bound loader or finder
 * when one is. The runtime builds and clones instances through the CreateEntity and CloneEntity
 * overrides, which lead back to the protected constructors. The accessors fetch a field by name
 * from the entity's field set. Reference fields pass through ValueConverter.ToEntity on read and
 * ValueWriter.SetValue on write.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using Runtime2;
using Outer.Errors;
using Types;
using Insurance.Claims;
using Domain;

namespace Errors {
    /// <summary>
    /// Данные класса "OUTER_ERROR_SL - Ошибка счетов"
    /// </summary>
    [Serializable()]
    public partial class OuterErrorSl : Common.Data.PersistentObjectBase {
        
        /// <summary>
        /// Runs once, before the type is first used, so the field-name keys exist before any
        /// instance code needs them. Each string must match the name the accessors pass to
        /// FieldAccessor.GetField.
        /// </summary>
        static OuterErrorSl() {
            outerErrorSlIdKey = new FieldNames.FieldName("OuterErrorSlID");
            outerErrorKey = new FieldNames.FieldName("OuterError");
            schetSluchKey = new FieldNames.FieldName("SchetSluch");
        }
        
        /// <param name="apartment">Имя раздельной базы данных</param>
        /// <param name="origin">FALSE - текущие данные, TRUE - исходные данные</param>
        /// <returns>Данные для указанного класса объекта</returns>
        public static OuterErrorSl GetOuterErrorSl(bool origin = true, Session apartment = null) {
            // A null session takes the default EntityFactory path; any other session makes
            // EntityLoader read within that session. Both results are cast directly, so an object
            // of another type throws InvalidCastException, while a null result stays null.
            if ((apartment == null)) {
                return ((OuterErrorSl)(EntityFactory.GetData("IES.OUTER_ERROR_SL", origin)));
            }
            else {
                return ((OuterErrorSl)(EntityLoader.GetData(apartment, "IES.OUTER_ERROR_SL", origin)));
            }
        }
        
        /// <param name="apartment">Имя раздельной базы данных</param>
        /// <returns>Данные для указанного класса объекта</returns>
        public static OuterErrorSl GetOuterErrorSlByKey(object key, Session apartment = null) {
            // Same split as GetOuterErrorSl: EntityCreator looks the key up without a session, and
            // EntityFinder looks it up within the given one.
            if ((apartment == null)) {
                return ((OuterErrorSl)(EntityCreator.GetByKey("IES.OUTER_ERROR_SL", key)));
            }
            else {
                return ((OuterErrorSl)(EntityFinder.GetByKey(apartment, "IES.OUTER_ERROR_SL", key)));
            }
        }
        
        /// <summary>
        /// Binds a new instance to the same fixed data name the static lookups use.
        /// </summary>
        public OuterErrorSl() : 
                base("IES.OUTER_ERROR_SL") {
        }
        
        /// <lin>Конструктор</lin>
        protected OuterErrorSl(string DataName) : 
                base(DataName) {
        }
        
        /// <lin>Конструктор для CreateEntity()</lin>
        protected OuterErrorSl(Data2.ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <lin>Конструктор для десериализации</lin>
        protected OuterErrorSl(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Lets the runtime build a typed instance from a definition, a session and a primary-key
        /// value instead of a base-class object.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Session s, object ap) {
            return new OuterErrorSl(f, s, ap);
        }
        
        /// <summary>
        /// The clone gets only this instance's data name, through the string constructor; nothing
        /// here copies field values.
        /// </summary>
        protected override EntityModels.EntityInstance CloneEntity() {
            return new OuterErrorSl(Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <lin>Ключ - [OuterErrorSlID]</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public IdValue OuterErrorSlID() {
            return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterErrorSlID")));
        }
        
        /// <lin>[OuterError] Код ошибки (по справочнику F010) SCHET_OUTER_ERROR</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public OuterError OuterError() {
            // Reference fields go through ValueConverter.ToEntity before the cast, unlike the key
            // field, which is cast straight from the field object.
            return ((OuterError)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterError"))));
        }
        
        /// <lin>[OuterError] Код ошибки (по справочнику F010) SCHET_OUTER_ERROR</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetOuterError(OuterError value) {
            // Writes to the same named field object that the getter reads, so the getter and
            // setter stay paired by that string.
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterError"), value);
        }
        
        /// <lin>Основной человек-счет - путь к "Основной человек-счет"</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public AccountCase SchetSluch() {
            return ((AccountCase)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"))));
        }
        
        /// <lin>Основной человек-счет - путь к "Основной человек-счет"</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSchetSluch(AccountCase value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
        }
    }
}
