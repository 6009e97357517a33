/*
 * Represents a persisted service entity bound to the stored name
 * IXRARIX.COMPANY_DICTIONARY_SERVICE that carries one field, CompanySettings, which is read and
 * written by name through the base class's field accessors. Instances come from the static
 * getters, which use the given session when one is passed and otherwise go through the factory or
 * creator helpers. The static constructor registers the field's name once, before any instance is
 * used.
 */
using System;
using System.Linq;
using Domain;
using EntityModels;
using Data2;
using Runtime2;
 








namespace App.Services
{
    [Serializable]
    public partial class CompanyDictionaryService : ba18b1979c3e4715893f14e5c0493822.ServiceEntityBase
    {

        /// <summary>
        /// Binds new instances to the persisted name IXRARIX.COMPANY_DICTIONARY_SERVICE; the static
        /// getters pass the same string.
        /// </summary>
        public CompanyDictionaryService() : base("IXRARIX.COMPANY_DICTIONARY_SERVICE") { } 
        /// <summary>
        /// Lets a subclass bind to a persisted name other than the one the public constructor uses.
        /// </summary>
        protected CompanyDictionaryService(String DataName) : base(DataName) { }
        /// <summary>
        /// CreateInstance below calls this constructor to build an instance for a given definition,
        /// session and key value.
        /// </summary>
        protected CompanyDictionaryService(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// Needed so the [Serializable] type can be rebuilt from SerializationInfo, which is handed
        /// on to the base.
        /// </summary>
        protected CompanyDictionaryService(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new CompanyDictionaryService(f,s,ap); }
        /// <summary>
        /// Builds the copy through the String constructor above, passing it the result of
        /// EntityHelper.osj(this).
        /// </summary>
        protected override EntityModels.EntityInstance CopyEntity() { return new CompanyDictionaryService(EntityHelper.osj(this)); }

        /// <summary>
        /// Property of CompanySettings.
        /// </summary>
        public CompanySettingsModel.CompanySettings2 CompanySettings
        {
            // The field is looked up by the string "CompanySettings", which must match the name
            // registered in the static constructor; a stored value of any other type makes the
            // cast throw.
            get { return (CompanySettingsModel.CompanySettings2)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CompanySettings")); }
            set { ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CompanySettings"), value); }
        }

        /// <summary>
        /// Get the instance of CompanyDictionaryService, from the given session if there is one.
        /// </summary>
        public static CompanyDictionaryService GetCompanyDictionaryService(bool f = true, Domain.Session s = null)
        {  return s == null ? (CompanyDictionaryService)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.COMPANY_DICTIONARY_SERVICE", f) : (CompanyDictionaryService)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.COMPANY_DICTIONARY_SERVICE", f); }
        /// <summary>
        /// Get an instance of CompanyDictionaryService using a key and an optional session.
        /// </summary>
        public static CompanyDictionaryService GetCompanyDictionaryServiceByKey(object f, Domain.Session s = null)
        {  return (CompanyDictionaryService) (s == null ? EntityCreator.osz("IXRARIX.COMPANY_DICTIONARY_SERVICE", f) : EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.COMPANY_DICTIONARY_SERVICE", f)); }

        /// <summary>
        /// Runs once per AppDomain, before the type is first used.
        /// </summary>
        static CompanyDictionaryService()
        {

            companySettingsProperty = new FieldNames.FieldName("CompanySettings");
        }
    }

}
