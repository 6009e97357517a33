#pragma warning disable
using MedicalOrganizations;
using System;

namespace MedicalOrganizations
{
	/// <summary>Объект с данными об МО.</summary>
	[System.Serializable()]
	public partial class MedicalOrganization : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Parameterless constructor binds the entity to the stored object name "IXRARIX.F030_MO";
		/// the same name is passed to Load and LoadFrom below, so a rename must change all three
		/// places together.
		/// </summary>
		public MedicalOrganization() : base("IXRARIX.F030_MO") {}
		/// <summary>
		/// For partial or derived classes that bind the same field layout to a different stored
		/// object name.
		/// </summary>
		protected MedicalOrganization(string DataName) :
			base(DataName)
		{
		}
		/// <summary>
		/// Used by CreateEntity when the persistence layer materializes a row; pkValue is the key
		/// of the loaded record.
		/// </summary>
		protected MedicalOrganization(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) :
			base(od, apartment, pkValue)		{}

		/// <summary>
		/// Needed because the class is marked Serializable; without it deserialization of a stored
		/// instance cannot rebuild the base state.
		/// </summary>
		protected MedicalOrganization(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context) {}

		/// <summary>
		/// Builds the field-name keys once per type. Each string must match the stored field name
		/// exactly, including case ("KPP", "Ogrn" and "F030MoID" differ in style from the rest),
		/// and must agree with the literal used in the matching property getter.
		/// </summary>
		static MedicalOrganization()
		{
			moIdKey = new FieldNames.FieldName("F030MoID");
			oktmoCodeKey = new FieldNames.FieldName("oktmo_code");
			uniqCodeKey = new FieldNames.FieldName("uniq_code");
			regCodeKey = new FieldNames.FieldName("reg_code");
			mopNameKey = new FieldNames.FieldName("nam_mop");
			mokNameKey = new FieldNames.FieldName("nam_mok");
			innKey = new FieldNames.FieldName("inn");
			kppKey = new FieldNames.FieldName("KPP");
			ogrnKey = new FieldNames.FieldName("Ogrn");
			frmoOidKey = new FieldNames.FieldName("frmo_oid");
			isOspKey = new FieldNames.FieldName("is_osp");
			activityTypeKey = new FieldNames.FieldName("activity_type");
			okopfNameKey = new FieldNames.FieldName("okopf_name");
			okfsCodeKey = new FieldNames.FieldName("okfs_code");
			okfsNameKey = new FieldNames.FieldName("okfs_name");
			founderKey = new FieldNames.FieldName("founder");
			addressJKey = new FieldNames.FieldName("addr_j");
			addressGuidKey = new FieldNames.FieldName("address_guid");
			phone1Key = new FieldNames.FieldName("phone1");
			eMail1Key = new FieldNames.FieldName("e_mail1");
			podrAddressKey = new FieldNames.FieldName("podr_address");
			podrAddressGuidKey = new FieldNames.FieldName("podr_address_guid");
			podrUniqCodeKey = new FieldNames.FieldName("podr_uniq_code");
			podrRegCodeKey = new FieldNames.FieldName("podr_reg_code");
			podrFullNameKey = new FieldNames.FieldName("podr_full_name");
			podrFrmoOidKey = new FieldNames.FieldName("podr_frmo_oid");
			podrVidKey = new FieldNames.FieldName("podr_vid");
			podrUslKey = new FieldNames.FieldName("podr_usl");
			podrProfKey = new FieldNames.FieldName("podr_prof");
			podrPhoneNumberKey = new FieldNames.FieldName("podr_phone_number");
			dBeginKey = new FieldNames.FieldName("d_begin");
			dEndKey = new FieldNames.FieldName("d_end");
			outReasonKey = new FieldNames.FieldName("out_reason");
			mcodKey = new FieldNames.FieldName("mcod");
			okopfKey = new FieldNames.FieldName("okopf");
		}

		/// <summary>
		/// Factory hook for the persistence layer; it must return this concrete type, or the casts
		/// in Load and LoadFrom fail.
		/// </summary>
		protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new MedicalOrganization(f, s, ap);
		}

		/// <summary>
		/// Copy goes through the shared helper and then the DataName constructor, so the copy
		/// carries whatever name the helper returns rather than a fixed one.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new MedicalOrganization(Runtime2.EntityHelper.Copy(this));
		}

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemF030_MO_ID - Идентификатор</summary>
        public Types.IdValue MoId
        {
            // Read-only: the key is assigned by the persistence layer, and the property exposes no
            // setter.
            get { return (Types.IdValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "F030MoID"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemOKTMO_CODE - ОКТМО</summary>
        public TextTypes.TextValue OktmoCode
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "oktmo_code"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemUNIQ_CODE - Уникальный код орагнизации</summary>
        public TextTypes.TextValue UniqCode
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "uniq_code"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemREG_CODE - Регистрационный код МО</summary>
        public TextTypes.TextValue RegCode
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "reg_code"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemNAM_MOP - Название орагнизации(ПЛАТ)</summary>
        public TextTypes.TextValue MopName
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "nam_mop"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemNAM_MOK - Название орагнизации(КОРОТКОЕ)</summary>
        public TextTypes.TextValue MokName
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "nam_mok"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemINN - Инн код организации</summary>
        public TextTypes.TextValue Inn
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "inn"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemKPP - Кпп код организации</summary>
        public TextTypes.TextValue Kpp
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "KPP"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemOGRN - Огрн код организации</summary>
        public TextTypes.TextValue Ogrn
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "Ogrn"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemFRMO_OID - ФРМО ИД</summary>
        public TextTypes.TextValue FrmoOid
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "frmo_oid"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemIS_OSP - Является ли ОСП</summary>
        public FlagTypes.FlagValue IsOsp
        {
            get { return (FlagTypes.FlagValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "is_osp"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemACTIVITY_TYPE - Вид деятельности организации на основании лицензии</summary>
        public TextTypes.TextValue ActivityType
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "activity_type"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemOKOPF_NAME - Наименование организационно-правовой формы</summary>
        public TextTypes.TextValue OkopfName
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "okopf_name"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemOKFS_CODE - 
		/// Код формы собственности</summary>
        public CodeTypes.CodeValue OkfsCode
        {
            get { return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "okfs_code"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemOKFS_NAME - 
		/// Наименвоание формы собственности</summary>
        public TextTypes.TextValue OkfsName
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "okfs_name"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemFOUNDER - 
		/// Учредитель</summary>
        public TextTypes.TextValue Founder
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "founder"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemADDR_J - 
		/// АДРЕС ЮРИДИЧЕСКИЙ(ПОЛНЫЙ)</summary>
        public TextTypes.TextValue AddressJ
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "addr_j"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemADDRESS_GUID - 
		/// АДРЕС(GUID из ФИАС)</summary>
        public Types.IdValue AddressGuid
        {
            // Typed as an identifier, while the subdivision address GUID below is stored as text;
            // converting between them needs explicit handling.
            get { return (Types.IdValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "address_guid"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemPHONE1 - 
		/// ТЕЛЕФОН(гор.)</summary>
        public TextTypes.TextValue Phone1
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "phone1"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemE_MAIL1 - 
		/// ЭЛЕКТРОННАЯ ПОЧТА</summary>
        public TextTypes.TextValue EMail1
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "e_mail1"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemPODR_ADDRESS - 
		/// АДРЕС (ПОДРАЗДЕЛЕНИЯ)</summary>
        public TextTypes.TextValue PodrAddress
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "podr_address"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemPODR_ADDRESS_GUID - 
		/// АДРЕС (ПОДРАЗДЕЛЕНИЯ - GUID)</summary>
        public TextTypes.TextValue PodrAddressGuid
        {
            // Text, not IdValue, unlike AddressGuid; comparisons with AddressGuid are not direct.
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "podr_address_guid"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemPODR_UNIQ_CODE - 
		/// ПОДРАЗДЕЛЕНИЕ, УНИКАЛЬНЫЙ КОД ОРГАНИЗАЦИИ</summary>
        public TextTypes.TextValue PodrUniqCode
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "podr_uniq_code"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemPODR_REG_CODE - 
		/// ПОДРАЗДЕЛЕНИЕ, РЕГИСТРАЦИОННЫЙ КОД МЕДИЦИНСКОЙ ОРГАНИЗАЦИИ</summary>
        public TextTypes.TextValue PodrRegCode
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "podr_reg_code"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemPODR_FULL_NAME - 
		/// ПОДРАЗДЕЛЕНИЕ, ПОЛНОЕ НАИМЕНОВАНИЕ</summary>
        public TextTypes.TextValue PodrFullName
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "podr_full_name"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemPODR_FRMO_OID - 
		/// ПОДРАЗДЕЛЕНИЕ, ИДЕНТИФИКАТОР ИЗ СФЕРЫ</summary>
        public TextTypes.TextValue PodrFrmoOid
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "podr_frmo_oid"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemPODR_VID - 
		/// ВИД ПОДРАЗДЕЛЕНИЯ</summary>
        public TextTypes.TextValue PodrVid
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "podr_vid"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemPODR_USL - 
		/// УСЛОВИЯ ОКАЗАНИЯ</summary>
        public TextTypes.TextValue PodrUsl
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "podr_usl"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemPODR_PROF - 
		/// ПОДРАЗДЕЛЕНИЕ, ПРОФИЛЬ</summary>
        public TextTypes.TextValue PodrProf
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "podr_prof"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemPODR_PHONE_NUMBER - 
		/// ПИ «Подразделение», контактный телефон</summary>
        public TextTypes.TextValue PodrPhoneNumber
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "podr_phone_number"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemD_BEGIN - 
		/// ДАТА НАЧАЛА</summary>
        public DateTypes.DateValue DBegin
        {
            // DBegin and DEnd bound the record's validity period; neither is checked against the
            // other here.
            get { return (DateTypes.DateValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "d_begin"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemD_END - 
		/// ДАТА ОКОНЧАНИЯ</summary>
        public DateTypes.DateValue DEnd
        {
            get { return (DateTypes.DateValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "d_end"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemOUT_REASON - 
		/// ПРИЧИНА ВЫБЫТИЯ</summary>
        public TextTypes.TextValue OutReason
        {
            get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "out_reason"); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemMCOD - 
		/// Код медицинской организации</summary>
        public Medical.OrgRegistry.MedicalOrgForm Mcod
        {
            // Reference field: the stored value is converted to the linked entity, so the cast
            // fails if the field points at an object of a different type.
            get { return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "mcod")); }
            // Writes through the field accessor; this and Okopf are the only settable properties,
            // and all other fields are read-only from this class.
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "mcod"), value); }
        }

		/// <summary>Атрибут AgrValue объекта IXRARIX.F030_MO.ElemOKOPF - 
		/// Код организационно-правовой формы</summary>
        public Ixrarix.Okopf.OkopfEntity Okopf
        {
            // Same pattern as Mcod: the stored reference is resolved to the linked entity on read.
            get { return (Ixrarix.Okopf.OkopfEntity)Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "okopf")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetFields(this), "okopf"), value); }
        }

		/// <summary>Получение объекта IXRARIX.F030_MO</summary>
		/// <param name="Unlock">Признак снятия блокировки объекта.</param>
		/// <param name="DBConnection">Соединение к БД для получения данных напрямую из БД.</param>
		/// <returns>Объект IXRARIX.F030_MO</returns>
		public static MedicalOrganization Load(System.Boolean Unlock = true, Domain.Session DBConnection = null)
		{
			// With no session, loading goes through the shared factory; with a session, it reads
			// through that connection directly. Unlock defaults to true, so the lock on the object
			// is released unless the caller asks otherwise.
			if(DBConnection == null)
				return (MedicalOrganization)Runtime2.EntityFactory.Load("IXRARIX.F030_MO", Unlock);
			else
				return (MedicalOrganization)Runtime2.EntityLoader.Load(DBConnection, "IXRARIX.F030_MO", Unlock);
		}

		/// <summary>Поиск объекта IXRARIX.F030_MO по его идентификаторма</summary>
		/// <param name="pkValue">Идентификатор.</param>
		/// <param name="DBConnection">Соединение к БД для получения данных напрямую из БД.</param>
		/// <returns>Объект IXRARIX.F030_MO с указанным pkValue или null</returns>
		public static MedicalOrganization LoadFrom(object pkValue, Domain.Session DBConnection = null)
		{
			// Returns null when no record has the given key. The key is passed untyped, so it must
			// already match the key field's stored type.
			if(DBConnection == null)
				return (MedicalOrganization)Runtime2.EntityCreator.Find("IXRARIX.F030_MO", pkValue);
			else
				return (MedicalOrganization)Runtime2.EntityFinder.Find(DBConnection, "IXRARIX.F030_MO", pkValue);
		}
	}
}
