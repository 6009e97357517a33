/*
 * Gives typed access to one record of the IES.PAYMENT_ORDER_PACK_FILE data class: a comment text,
 * a flag and a collection of related entities. Instances are fetched either through the default
 * factory or creator, or within a given Session through the loader or finder. The runtime creates
 * and clones instances through the overrides that call the protected constructors. Each of the
 * three accessors returns its field object cast to the expected type, and no setters are defined.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using Runtime2;
using TextValues;
using FlagValues;
using EntityCollections;
using Domain;

namespace Payments {
    /// <summary>
    /// Данные класса "PAYMENT_ORDER_PACK_FILE - Выходной файл для реестра в ТФОМС"
    /// </summary>
    [Serializable()]
    public partial class PaymentOrderPackFile : ObjectBases.DataObjectBase {
        
        /// <summary>
        /// Prepares the three field-name keys once per type, before first use. The strings match
        /// those the accessors read.
        /// </summary>
        static PaymentOrderPackFile() {
            commentKey = new FieldNames.FieldName("Comment");
            byUserKey = new FieldNames.FieldName("ByUser");
            paymentOrdersKey = new FieldNames.FieldName("PaymentOrders");
        }
        
        /// <param name="apartment">Имя раздельной базы данных</param>
        /// <param name="origin">FALSE - текущие данные, TRUE - исходные данные</param>
        /// <returns>Данные для указанного класса объекта</returns>
        public static PaymentOrderPackFile GetPaymentOrderPackFile(bool origin = true, Session apartment = null) {
            // A null session uses EntityFactory; otherwise EntityLoader reads within that session.
            // The direct cast means a result of the wrong type throws InvalidCastException.
            if ((apartment == null)) {
                return ((PaymentOrderPackFile)(EntityFactory.GetData("IES.PAYMENT_ORDER_PACK_FILE", origin)));
            }
            else {
                return ((PaymentOrderPackFile)(EntityLoader.GetData(apartment, "IES.PAYMENT_ORDER_PACK_FILE", origin)));
            }
        }
        
        /// <param name="apartment">Имя раздельной базы данных</param>
        /// <returns>Данные для указанного класса объекта</returns>
        public static PaymentOrderPackFile GetPaymentOrderPackFileByKey(object key, Session apartment = null) {
            // The key lookup follows the same split: EntityCreator without a session, EntityFinder
            // with one.
            if ((apartment == null)) {
                return ((PaymentOrderPackFile)(EntityCreator.GetByKey("IES.PAYMENT_ORDER_PACK_FILE", key)));
            }
            else {
                return ((PaymentOrderPackFile)(EntityFinder.GetByKey(apartment, "IES.PAYMENT_ORDER_PACK_FILE", key)));
            }
        }
        
        /// <summary>
        /// Fixes the data name that the static lookups also use.
        /// </summary>
        public PaymentOrderPackFile() : 
                base("IES.PAYMENT_ORDER_PACK_FILE") {
        }
        
        /// <lin>Конструктор</lin>
        protected PaymentOrderPackFile(string DataName) : 
                base(DataName) {
        }
        
        /// <lin>Конструктор для CreateEntity()</lin>
        protected PaymentOrderPackFile(Data2.ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <lin>Конструктор для десериализации</lin>
        protected PaymentOrderPackFile(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Called by the runtime to produce a typed instance for a given definition, session and
        /// primary-key value.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Session s, object ap) {
            return new PaymentOrderPackFile(f, s, ap);
        }
        
        /// <summary>
        /// Builds a fresh instance that carries only this object's data name; no field values are
        /// passed along here.
        /// </summary>
        protected override EntityModels.EntityInstance CloneEntity() {
            return new PaymentOrderPackFile(Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <lin>[Comment] Коментарий</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public TextValue Comment() {
            // Returns the field object cast to TextValue, with no entity conversion.
            return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "Comment")));
        }
        
        /// <lin>[ByUser] Кем создан</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public FlagValue ByUser() {
            return ((FlagValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "ByUser")));
        }
        
        /// <lin>[PaymentOrders] Платежные поручения (вкладыши)</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public EntityCollection PaymentOrders() {
            // The collection field is cast from the stored field object without going through
            // ValueConverter.
            return ((EntityCollection)(FieldAccessor.GetField(EntityAccess.GetFields(this), "PaymentOrders")));
        }
    }
}
