/*
 * Exposes one deleted land-plot record as typed properties. Each getter hands this object, through
 * the AccessorHolder call, together with a literal column name to i.FieldAccessor.qq, then casts
 * the result. NormDoc is the only property with a setter, and it passes the new value to the
 * ValueWriter call. LoadOrCreate and LoadByKey fetch instances by the table name string and switch
 * to partition-aware helpers only when a Sessions.Partition is given. CreateRecord and CloneRecord
 * make records the base builds or copies come out as DeletedStead.
 */
namespace WeltelinDeletedSteads {
    using System;
    
    
    /// <summary>
    /// Maps one row of the WELTELIN.DEL_STEAD table for land plots. Its columns are mostly upper case,
    /// such as "STARTDATE" and "CADNUM", unlike the mixed-case names in DeletedRoom.
    /// </summary>
    [Serializable()]
    public class DeletedStead : EntityBase.DataObjectBase {

        /// <summary>
        /// Key text "STEADGUID" matches the upper-case literal the SteadGuid getter passes.
        /// </summary>
        private static Metadata.PropertyKey SteadGuidField = new Metadata.PropertyKey("STEADGUID");

        private static Metadata.PropertyKey NumberField = new Metadata.PropertyKey("NUMBER");

        private static Metadata.PropertyKey RegionCodeField = new Metadata.PropertyKey("REGIONCODE");

        private static Metadata.PropertyKey PostalCodeField = new Metadata.PropertyKey("POSTALCODE");

        /// <summary>
        /// The IFNSFL, TERRIFNSFL, IFNSUL and TERRIFNSUL keys differ only in their FL/UL endings
        /// and TERR prefix. All four getters return TextValue, so a swapped literal would still
        /// compile.
        /// </summary>
        private static Metadata.PropertyKey IfnsFlField = new Metadata.PropertyKey("IFNSFL");

        private static Metadata.PropertyKey TerrIfnsFlField = new Metadata.PropertyKey("TERRIFNSFL");

        private static Metadata.PropertyKey IfnsUlField = new Metadata.PropertyKey("IFNSUL");

        private static Metadata.PropertyKey TerrIfnsUlField = new Metadata.PropertyKey("TERRIFNSUL");

        /// <summary>
        /// OKATO and OKTMO differ by two letters and back two separate text properties.
        /// </summary>
        private static Metadata.PropertyKey OkatoField = new Metadata.PropertyKey("OKATO");

        private static Metadata.PropertyKey OktmoField = new Metadata.PropertyKey("OKTMO");

        private static Metadata.PropertyKey UpdateDateField = new Metadata.PropertyKey("UPDATEDATE");

        private static Metadata.PropertyKey ParentGuidField = new Metadata.PropertyKey("PARENTGUID");

        /// <summary>
        /// STEADID and STEADGUID are separate keys, and both getters return GuidValue.
        /// </summary>
        private static Metadata.PropertyKey SteadIdField = new Metadata.PropertyKey("STEADID");

        private static Metadata.PropertyKey PrevIdField = new Metadata.PropertyKey("PREVID");

        private static Metadata.PropertyKey NextIdField = new Metadata.PropertyKey("NEXTID");

        private static Metadata.PropertyKey OperStatusField = new Metadata.PropertyKey("OPERSTATUS");

        private static Metadata.PropertyKey StartDateField = new Metadata.PropertyKey("STARTDATE");

        private static Metadata.PropertyKey EndDateField = new Metadata.PropertyKey("ENDDATE");

        private static Metadata.PropertyKey CadNumField = new Metadata.PropertyKey("CADNUM");

        /// <summary>
        /// IsDelete keeps mixed case, the only key in this class not written in upper case. Its
        /// getter uses the same spelling.
        /// </summary>
        private static Metadata.PropertyKey IsDeleteField = new Metadata.PropertyKey("IsDelete");

        /// <summary>
        /// Upper-case "LIVESTATUS" here, while DeletedRoom uses "LiveStatus". Each class's getter
        /// matches its own spelling.
        /// </summary>
        private static Metadata.PropertyKey LiveStatusField = new Metadata.PropertyKey("LIVESTATUS");

        private static Metadata.PropertyKey DivTypeField = new Metadata.PropertyKey("DIVTYPE");

        /// <summary>
        /// Upper-case "NORMDOC", unlike "Normdoc" in DeletedRoom, so the setter and getter literals
        /// are not interchangeable between the two classes.
        /// </summary>
        private static Metadata.PropertyKey NormDocField = new Metadata.PropertyKey("NORMDOC");
        
        /// <summary>
        /// Binds to "WELTELIN.DEL_STEAD", matching the name used by LoadOrCreate and LoadByKey.
        /// </summary>
        public DeletedStead() : 
                base("WELTELIN.DEL_STEAD") {
        }
        
        /// <summary>
        /// Passes a caller-chosen data name to the base. This is the constructor CloneRecord
        /// reaches, as the only single-argument one.
        /// </summary>
        protected DeletedStead(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// CreateRecord uses this constructor, which forwards definition, partition and key value
        /// unchanged.
        /// </summary>
        protected DeletedStead(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// If the base implements ISerializable, the runtime rebuilds this [Serializable] type
        /// through this signature, and state handling is left to the base.
        /// </summary>
        protected DeletedStead(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Returns a DeletedStead, so records created through this hook expose this class's
        /// accessors rather than only the base members.
        /// </summary>
        protected override Records.DataRecord CreateRecord(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue) {
            return new DeletedStead(od, apartment, pkValue);
        }
        
        protected override Records.DataRecord CloneRecord() {
            // Passes this record to i.EntityCopier.qn and builds a new DeletedStead from the
            // result through the data-name constructor, so the clone is a distinct object.
            return new DeletedStead(i.EntityCopier.qn(this));
        }
        
        /// <summary>
        /// GUID земельного участка
        ///</summary>
        public Values.GuidValue SteadGuid {
            get {
                // Casting through object lets this compile regardless of the call's static type. A
                // value of another type fails the cast at run time. Every read-only getter below
                // repeats this shape with its own literal and target type.
                return (Values.GuidValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "STEADGUID"));
            }
        }
        
        /// <summary>
        /// Номер земельного участка
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue Number {
            get {
                // The plot number is read as TextValue, not as a numeric wrapper, so values are
                // handled as text.
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "NUMBER"));
            }
        }
        
        /// <summary>
        /// Код региона
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue RegionCode {
            get {
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "REGIONCODE"));
            }
        }
        
        /// <summary>
        /// Почтовый индекс
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue PostalCode {
            get {
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "POSTALCODE"));
            }
        }
        
        /// <summary>
        /// Код НО ФЛ
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue IfnsFl {
            get {
                // IfnsFl and the next three getters share the TextValue type, and only their
                // literals pick the column.
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "IFNSFL"));
            }
        }
        
        /// <summary>
        /// Код тер. органа ФЛ
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue TerrIfnsFl {
            get {
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "TERRIFNSFL"));
            }
        }
        
        /// <summary>
        /// Код НО ЮЛ
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue IfnsUl {
            get {
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "IFNSUL"));
            }
        }
        
        /// <summary>
        /// Код тер. органа ЮЛ
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue TerrIfnsUl {
            get {
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "TERRIFNSUL"));
            }
        }
        
        /// <summary>
        /// OKATO
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue Okato {
            get {
                // Okato and Oktmo are read the same way, with only the literal differing.
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "OKATO"));
            }
        }
        
        /// <summary>
        /// OKTMO
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue Oktmo {
            get {
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "OKTMO"));
            }
        }
        
        /// <summary>
        /// Дата внесения записи
        ///</summary>
        public Dates.DateValue UpdateDate {
            get {
                // Dates.DateValue cast, used by UpdateDate, StartDate and EndDate.
                return (Dates.DateValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "UPDATEDATE"));
            }
        }
        
        /// <summary>
        /// GUID родительского объекта
        ///</summary>
        public Values.GuidValue ParentGuid {
            get {
                // PARENTGUID is returned as a plain GuidValue with no conversion step, unlike
                // DeletedRoom's HouseGuid, which goes through i.ValueConverter.qs.
                return (Values.GuidValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "PARENTGUID"));
            }
        }
        
        /// <summary>
        /// Идентификатор земельного участка
        ///</summary>
        public Values.GuidValue SteadId {
            get {
                // SteadId and SteadGuid both return GuidValue from different columns, so swapping
                // "STEADID" and "STEADGUID" would compile and return the wrong value.
                return (Values.GuidValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "STEADID"));
            }
        }
        
        /// <summary>
        /// Идентификатор записи связывания с предыдушей исторической записью
        ///</summary>
        public Values.GuidValue PrevId {
            get {
                // PrevId and NextId are distinguished only by "PREVID" and "NEXTID".
                return (Values.GuidValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "PREVID"));
            }
        }
        
        /// <summary>
        /// Идентификатор записи  связывания с последующей исторической записью
        ///</summary>
        public Values.GuidValue NextId {
            get {
                return (Values.GuidValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "NEXTID"));
            }
        }
        
        /// <summary>
        /// Статус действия объекта
        ///</summary>
        public Statuses.SmallIntValue OperStatus {
            get {
                // Cast to Statuses.SmallIntValue, the one column in this class with that wrapper
                // type.
                return (Statuses.SmallIntValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "OPERSTATUS"));
            }
        }
        
        /// <summary>
        /// Начало действия записи
        ///</summary>
        public Dates.DateValue StartDate {
            get {
                // Upper-case "STARTDATE", whereas DeletedRoom reads "StartDate". The literal must
                // match the text this class uses.
                return (Dates.DateValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "STARTDATE"));
            }
        }
        
        /// <summary>
        /// Окончание действия записи
        ///</summary>
        public Dates.DateValue EndDate {
            get {
                return (Dates.DateValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "ENDDATE"));
            }
        }
        
        /// <summary>
        /// Кадастровый номер.
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue CadNum {
            get {
                // Upper-case "CADNUM", unlike DeletedRoom's "CadNum".
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "CADNUM"));
            }
        }
        
        /// <summary>
        /// Flag column, read with the mixed-case "IsDelete" and cast through object to
        /// Flags.FlagValue.
        /// </summary>
        public Flags.FlagValue IsDelete {
            get {
                return (Flags.FlagValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "IsDelete"));
            }
        }
        
        /// <summary>
        /// LiveStatus and DivType are both cast to Types.DivisionType, so only the literals
        /// "LIVESTATUS" and "DIVTYPE" separate them.
        /// </summary>
        public Types.DivisionType LiveStatus {
            get {
                return (Types.DivisionType)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "LIVESTATUS"));
            }
        }
        
        public Types.DivisionType DivType {
            get {
                return (Types.DivisionType)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "DIVTYPE"));
            }
        }
        
        /// <summary>
        /// The only writable property of the class. Reads and writes both go through the "NORMDOC"
        /// column literal.
        /// </summary>
        public NormDocs.NormDoc NormDoc {
            get {
                // The raw value passes through i.ValueConverter.qs before being cast straight to
                // NormDocs.NormDoc, without the object step the plain columns use.
                return ((NormDocs.NormDoc)(i.ValueConverter.qs(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "NORMDOC"))));
            }
            set {
                // Hands the FieldAccessor result for "NORMDOC" and the new value to the
                // ValueWriter call. A null value is passed along unchanged.
                i.ValueWriter.d3b104e74a00465dafdda650dcd08a58(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "NORMDOC"), value);
            }
        }
        
        /// <summary>
        /// A null partition reads through i.TableLoader.qv by table name. Otherwise the
        /// ContextTableLoader call receives the partition first. The flag f defaults to true and is
        /// forwarded as is to both branches. A null result casts to null rather than throwing.
        /// </summary>
        public static DeletedStead LoadOrCreate(bool f=true, Sessions.Partition @as=null) {
            if ((@as == null)) {
                return ((DeletedStead)(object)(i.TableLoader.qv("WELTELIN.DEL_STEAD", f)));
            }
            else {
                return ((DeletedStead)(object)(i.ContextTableLoader.f4f5152662c445d180b8d4b96ade3de2(@as, "WELTELIN.DEL_STEAD", f)));
            }
        }
        
        /// <summary>
        /// The key object f is passed on without checks, to i.TableFactory when there is no
        /// partition and to ContextTableFactory otherwise. Anything returned other than a
        /// DeletedStead or null fails the cast at run time.
        /// </summary>
        public static DeletedStead LoadByKey(object f, Sessions.Partition @as=null) {
            if ((@as == null)) {
                return ((DeletedStead)(object)(i.TableFactory.f1fd9ec96fd94e0fbb322c30f31c9189("WELTELIN.DEL_STEAD", f)));
            }
            else {
                return ((DeletedStead)(object)(i.ContextTableFactory.d4617c22e26c445cbce758a1946f6a0d(@as, "WELTELIN.DEL_STEAD", f)));
            }
        }
    }
}
