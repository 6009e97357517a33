using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using Runtime2;
using Outer.Errors;
using Billing.SchetIn;
using SchetSluch;
using App.InsurancePolicy;
using Types;
using Domain;

namespace Results {
    /// <summary>
    /// Данные класса "SCHET_RESULTS - Результат выгрузки данных SCHET в ТФОМС"
    /// </summary>
    [Serializable()]
    public partial class SchetResults : Common.Data.PersistentObjectBase {
        
        /// <summary>
        /// One key object per field is made before first use; the five names must match the field
        /// names the accessors read.
        /// </summary>
        static SchetResults() {
            schetResultsIdKey = new FieldNames.FieldName("SchetResultsID");
            mtrSchetInKey = new FieldNames.FieldName("MtrSchetIn");
            schetSluchMainKey = new FieldNames.FieldName("SchetSluchMain");
            schetSluchAcceptedKey = new FieldNames.FieldName("SchetSluchAccepted");
            insuredPolicyKey = new FieldNames.FieldName("InsuredPolicy");
        }
        
        /// <param name="apartment">Имя раздельной базы данных</param>
        /// <param name="origin">FALSE - текущие данные, TRUE - исходные данные</param>
        /// <returns>Данные для указанного класса объекта</returns>
        public static SchetResults GetSchetResults(bool origin = true, Session apartment = null) {
            // A null session reads from the default context, a given one from its separate
            // database; origin chooses original (true, the default) or current data.
            if ((apartment == null)) {
                return ((SchetResults)(EntityFactory.GetData("IES.SCHET_RESULTS", origin)));
            }
            else {
                return ((SchetResults)(EntityLoader.GetData(apartment, "IES.SCHET_RESULTS", origin)));
            }
        }
        
        /// <param name="apartment">Имя раздельной базы данных</param>
        /// <returns>Данные для указанного класса объекта</returns>
        public static SchetResults GetSchetResultsByKey(object key, Session apartment = null) {
            // Key lookup splits on the session the same way as GetSchetResults.
            if ((apartment == null)) {
                return ((SchetResults)(EntityCreator.GetByKey("IES.SCHET_RESULTS", key)));
            }
            else {
                return ((SchetResults)(EntityFinder.GetByKey(apartment, "IES.SCHET_RESULTS", key)));
            }
        }
        
        /// <summary>
        /// The data name must equal the one used in the static getters so new and loaded instances
        /// share one definition.
        /// </summary>
        public SchetResults() : 
                base("IES.SCHET_RESULTS") {
        }
        
        /// <lin>Конструктор</lin>
        protected SchetResults(string DataName) : 
                base(DataName) {
        }
        
        /// <lin>Конструктор для CreateEntity()</lin>
        protected SchetResults(Data2.ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <lin>Конструктор для десериализации</lin>
        protected SchetResults(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Called by the base to give loaded records the SchetResults type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Session s, object ap) {
            return new SchetResults(f, s, ap);
        }
        
        /// <summary>
        /// The copy is made from the data name alone; field values are not passed here.
        /// </summary>
        protected override EntityModels.EntityInstance CloneEntity() {
            return new SchetResults(Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <lin>[SchetResultsID] Идентификатор из счета (числовой)</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public IdValue SchetResultsID() {
            return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetResultsID")));
        }
        
        /// <lin>Изменение - счет (выгруженный реестр) - путь к "Счет (выгруженный реестр)"</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public MtrSchetIn MtrSchetIn() {
            return ((MtrSchetIn)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MtrSchetIn"))));
        }
        
        /// <lin>Изменение - счет (выгруженный реестр) - путь к "Счет (выгруженный реестр)"</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetMtrSchetIn(MtrSchetIn value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MtrSchetIn"), value);
        }
        
        /// <lin>Основной человек-счет - путь к "Основной человек-счет(выгруж.)"</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public SchetSluch2 SchetSluchMain() {
            // SchetSluchMain and SchetSluchAccepted both hold SchetSluch2 but are separate fields;
            // each accessor must keep its own field name.
            return ((SchetSluch2)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchMain"))));
        }
        
        /// <lin>Основной человек-счет - путь к "Основной человек-счет(выгруж.)"</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSchetSluchMain(SchetSluch2 value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchMain"), value);
        }
        
        /// <lin>Основной человек-счет (выгруж. со всеми параметрами) - путь к "Основной человек-счет (выгруж. со всем.)"</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public SchetSluch2 SchetSluchAccepted() {
            // The accepted case is stored apart from the main one, so setting one never changes
            // the other.
            return ((SchetSluch2)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccepted"))));
        }
        
        /// <lin>Основной человек-счет (выгруж. со всеми параметрами) - путь к "Основной человек-счет (выгруж. со всем.)"</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSchetSluchAccepted(SchetSluch2 value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccepted"), value);
        }
        
        /// <lin>Полис страховой - путь к "Полис страховой"</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public InsurancePolicyRecord InsuredPolicy() {
            // The stored value is converted to the linked policy entity before the cast.
            return ((InsurancePolicyRecord)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredPolicy"))));
        }
        
        /// <lin>Полис страховой - путь к "Полис страховой"</lin>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetInsuredPolicy(InsurancePolicyRecord value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredPolicy"), value);
        }
    }
}
