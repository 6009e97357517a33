/*
 * Exposes one deleted-room record as typed properties. Each property hands this object, through
 * the AccessorHolder call, together with a literal column name to i.FieldAccessor.qq, then casts
 * what comes back to the property's type. Most properties are read-only. HouseGuid and NormDoc
 * also have setters, which pass the new value to the ValueWriter call for the same column. The
 * static LoadOrCreate and LoadByKey choose a partition-aware helper only when a Sessions.Partition
 * is supplied. CreateRecord and CloneRecord make instances that the base class builds or copies
 * come out as DeletedRoom.
 */
namespace WeltelinDeletedRooms {
    using System;
    
    
    /// <summary>
    /// Maps one row of the WELTELIN.DEL_ROOM table. Every accessor reads through the field accessor by
    /// a column name string, so renaming a property is harmless but changing a string breaks the
    /// binding to the table.
    /// </summary>
    [Serializable()]
    public class DeletedRoom : EntityBase.DataObjectBase {

        /// <summary>
        /// Key text is the mixed-case "RoomID", the same literal the RoomId getter passes.
        /// </summary>
        private static Metadata.PropertyKey RoomIdField = new Metadata.PropertyKey("RoomID");

        private static Metadata.PropertyKey RoomGuidField = new Metadata.PropertyKey("RoomGUID");

        /// <summary>
        /// Keys from here through NextIdField use upper-case column names, and the matching getters
        /// repeat the same upper-case literals.
        /// </summary>
        private static Metadata.PropertyKey RegionCodeField = new Metadata.PropertyKey("REGIONCODE");

        private static Metadata.PropertyKey FlatNumberField = new Metadata.PropertyKey("FLATNUMBER");

        private static Metadata.PropertyKey FlatTypeField = new Metadata.PropertyKey("FLATTYPE");

        private static Metadata.PropertyKey RoomNumberField = new Metadata.PropertyKey("ROOMNUMBER");

        private static Metadata.PropertyKey RoomTypeField = new Metadata.PropertyKey("ROOMTYPE");

        private static Metadata.PropertyKey PostalCodeField = new Metadata.PropertyKey("POSTALCODE");

        private static Metadata.PropertyKey UpdateDateField = new Metadata.PropertyKey("UPDATEDATE");

        private static Metadata.PropertyKey PrevIdField = new Metadata.PropertyKey("PREVID");

        private static Metadata.PropertyKey NextIdField = new Metadata.PropertyKey("NEXTID");

        /// <summary>
        /// From here on the keys go back to mixed case, such as "StartDate" and "Normdoc" with a
        /// lower-case d, and the getters use exactly these spellings.
        /// </summary>
        private static Metadata.PropertyKey StartDateField = new Metadata.PropertyKey("StartDate");

        private static Metadata.PropertyKey EndDateField = new Metadata.PropertyKey("EndDate");

        private static Metadata.PropertyKey CadNumField = new Metadata.PropertyKey("CadNum");

        private static Metadata.PropertyKey IsDeleteField = new Metadata.PropertyKey("IsDelete");

        private static Metadata.PropertyKey LiveStatusField = new Metadata.PropertyKey("LiveStatus");

        private static Metadata.PropertyKey HouseGuidField = new Metadata.PropertyKey("HouseGUID");

        private static Metadata.PropertyKey NormDocField = new Metadata.PropertyKey("Normdoc");
        
        /// <summary>
        /// The public constructor binds the record to "WELTELIN.DEL_ROOM", the same table name the
        /// static loaders pass, so both paths describe the same entity.
        /// </summary>
        public DeletedRoom() : 
                base("WELTELIN.DEL_ROOM") {
        }
        
        /// <summary>
        /// Passes a caller-chosen data name to the base instead of the fixed table name.
        /// CloneRecord builds its copy here, since this is the only constructor that takes a single
        /// argument.
        /// </summary>
        protected DeletedRoom(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// CreateRecord uses this three-argument form, which forwards the definition, partition and
        /// key value unchanged.
        /// </summary>
        protected DeletedRoom(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// If the base implements ISerializable, the runtime rebuilds instances of this
        /// [Serializable] type through this signature, and all state is left to the base.
        /// </summary>
        protected DeletedRoom(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Returns a DeletedRoom, so records the base creates through this hook carry this class's
        /// typed accessors.
        /// </summary>
        protected override Records.DataRecord CreateRecord(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue) {
            return new DeletedRoom(od, apartment, pkValue);
        }
        
        /// <summary>
        /// Passes this record to i.EntityCopier.qn and feeds the result to the data-name
        /// constructor, so the clone is a new DeletedRoom object rather than the same reference.
        /// </summary>
        protected override Records.DataRecord CloneRecord() {
            return new DeletedRoom(i.EntityCopier.qn(this));
        }
        
        /// <summary>
        /// Идентификатор помещения
        ///</summary>
        public Values.GuidValue RoomId {
            get {
                // Casting through object lets the code compile whatever the call's static type is.
                // A result of any other type still fails the cast at run time. Every read-only
                // getter below follows this shape and changes only the literal and the target
                // type.
                return (Values.GuidValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "RoomID"));
            }
        }
        
        /// <summary>
        /// GUID помещениия
        ///</summary>
        public Values.GuidValue RoomGuid {
            get {
                // RoomID and RoomGUID are both GuidValue columns, so swapping these two literals
                // would compile and quietly return the other column's value.
                return (Values.GuidValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "RoomGUID"));
            }
        }
        
        /// <summary>
        /// Код региона
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue RegionCode {
            get {
                // Text columns use the same call and differ only in the literal and the TextValue
                // cast.
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "REGIONCODE"));
            }
        }
        
        /// <summary>
        /// Номер квартиры (помещения)
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue FlatNumber {
            get {
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "FLATNUMBER"));
            }
        }
        
        /// <summary>
        /// Сокращенно наименование типа квартиры (помещения)
        ///</summary>
        public Statuses.SmallIntValue FlatType {
            get {
                // Cast to Statuses.SmallIntValue rather than TextValue, so callers handle a
                // different wrapper type here than for the neighbouring text columns.
                return (Statuses.SmallIntValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "FLATTYPE"));
            }
        }
        
        /// <summary>
        /// Номер комнаты
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue RoomNumber {
            get {
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "ROOMNUMBER"));
            }
        }
        
        /// <summary>
        /// Сокращенно наименование типа комнаты
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue RoomType {
            get {
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "ROOMTYPE"));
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
        /// Дата внесения записи
        ///</summary>
        public Dates.DateValue UpdateDate {
            get {
                // Date columns come from the same call and are cast to Dates.DateValue.
                return (Dates.DateValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "UPDATEDATE"));
            }
        }
        
        /// <summary>
        /// Идентификатор записи связывания с предыдушей исторической записью
        ///</summary>
        public Values.GuidValue PrevId {
            get {
                // PrevId and NextId share the GuidValue type, and only the literals "PREVID" and
                // "NEXTID" tell them apart.
                return (Values.GuidValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "PREVID"));
            }
        }
        
        /// <summary>
        /// Идентификатор записи связывания с последующей исторической записью
        ///</summary>
        public Values.GuidValue NextId {
            get {
                return (Values.GuidValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "NEXTID"));
            }
        }
        
        /// <summary>
        /// Начало действия записи
        ///</summary>
        public Dates.DateValue StartDate {
            get {
                // Uses the mixed-case "StartDate", unlike "UPDATEDATE" above. The literal has to
                // match the column text exactly as written.
                return (Dates.DateValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "StartDate"));
            }
        }
        
        /// <summary>
        /// Окончание действия записи
        ///</summary>
        public Dates.DateValue EndDate {
            get {
                return (Dates.DateValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "EndDate"));
            }
        }
        
        /// <summary>
        /// Кадастровый номер.
        ///</summary>
        public __n217da23f8c31af50beedc1dd.TextValue CadNum {
            get {
                return (__n217da23f8c31af50beedc1dd.TextValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "CadNum"));
            }
        }
        
        /// <summary>
        /// Flag column "IsDelete". It is read and cast through object to Flags.FlagValue, like the
        /// other read-only columns.
        /// </summary>
        public Flags.FlagValue IsDelete {
            get {
                return (Flags.FlagValue)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "IsDelete"));
            }
        }
        
        /// <summary>
        /// The cast to Types.DivisionType is the only place this column's type appears in the
        /// class.
        /// </summary>
        public Types.DivisionType LiveStatus {
            get {
                return (Types.DivisionType)(object)(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "LiveStatus"));
            }
        }
        
        /// <summary>
        /// Despite its name, this property yields a Weltelin.Houses.House, not a GUID. It is one of
        /// the class's two writable properties.
        /// </summary>
        public Weltelin.Houses.House HouseGuid {
            get {
                // Unlike the plain columns, the raw value first goes through i.ValueConverter.qs
                // and is then cast straight to House, with no object step in between.
                return ((Weltelin.Houses.House)(i.ValueConverter.qs(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "HouseGUID"))));
            }
            set {
                // Passes the result of the same FieldAccessor call for "HouseGUID", plus the
                // incoming value, to the ValueWriter call. A null value is forwarded as is.
                i.ValueWriter.d3b104e74a00465dafdda650dcd08a58(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "HouseGUID"), value);
            }
        }
        
        /// <summary>
        /// The property is NormDoc but the column literal is "Normdoc". The string, not the
        /// property name, selects the column.
        /// </summary>
        public NormDocs.NormDoc NormDoc {
            get {
                return ((NormDocs.NormDoc)(i.ValueConverter.qs(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "Normdoc"))));
            }
            set {
                // Mirrors the HouseGuid setter, but for the "Normdoc" column.
                i.ValueWriter.d3b104e74a00465dafdda650dcd08a58(i.FieldAccessor.qq(i.AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "Normdoc"), value);
            }
        }
        
        /// <summary>
        /// With no partition, this reads through i.TableLoader.qv by table name. With one, it goes
        /// through the ContextTableLoader call, passing the partition first. The flag f defaults to
        /// true and reaches either call unchanged. A null result casts to null instead of throwing.
        /// </summary>
        public static DeletedRoom LoadOrCreate(bool f=true, Sessions.Partition @as=null) {
            if ((@as == null)) {
                return ((DeletedRoom)(object)(i.TableLoader.qv("WELTELIN.DEL_ROOM", f)));
            }
            else {
                return ((DeletedRoom)(object)(i.ContextTableLoader.f4f5152662c445d180b8d4b96ade3de2(@as, "WELTELIN.DEL_ROOM", f)));
            }
        }
        
        /// <summary>
        /// The key object f is forwarded without checks. A null partition routes to i.TableFactory,
        /// and a non-null one to ContextTableFactory with the partition first. The cast through
        /// object fails at run time for anything but a DeletedRoom or null.
        /// </summary>
        public static DeletedRoom LoadByKey(object f, Sessions.Partition @as=null) {
            if ((@as == null)) {
                return ((DeletedRoom)(object)(i.TableFactory.f1fd9ec96fd94e0fbb322c30f31c9189("WELTELIN.DEL_ROOM", f)));
            }
            else {
                return ((DeletedRoom)(object)(i.ContextTableFactory.d4617c22e26c445cbce758a1946f6a0d(@as, "WELTELIN.DEL_ROOM", f)));
            }
        }
    }
}
