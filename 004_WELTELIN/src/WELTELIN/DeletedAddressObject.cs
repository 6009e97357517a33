/*
 * Defines a serializable record class for rows of the WELTELIN.DEL_ADDROBJ table, built on
 * EntityBase.DataObjectBase. Each getter gets this record's accessor from
 * Internals.AccessorHolder, looks up one column by its string name through
 * Internals.FieldAccessor.GetField, and casts the result to that column's value type. NORMDOC is
 * handled differently: it goes through entity conversion and is the only column with a setter.
 * GetTable and GetTableFrom return an instance either without a partition or inside a given
 * Sessions.Partition. The static PropertyKey fields repeat the same column names so they can be
 * used as metadata keys.
 */
namespace Weltelin
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The attribute works with the protected (SerializationInfo, StreamingContext) constructor
    /// below. That constructor passes everything to the base, and this class declares only static
    /// fields, so it adds no serialized state of its own.
    /// </summary>
    [System.Serializable]
    public class DeletedAddressObject : EntityBase.DataObjectBase
    {
        /// <summary>
        /// The parameterless constructor binds the entity to the WELTELIN.DEL_ADDROBJ table; GetTable
        /// and GetTableFrom use the same name, and all three must change together.
        /// </summary>
        public DeletedAddressObject()
            : base("WELTELIN.DEL_ADDROBJ")
        {

        }

        /// <summary>
        /// Sends any table name to the base, so a derived class can reuse every accessor here
        /// against a table other than WELTELIN.DEL_ADDROBJ.
        /// </summary>
        protected DeletedAddressObject(string DataName)
            : base(DataName)
        {

        }

        /// <summary>
        /// This is the constructor that CreateInstance uses, so records built by the base from a
        /// definition, partition and key come out as this concrete type.
        /// </summary>
        protected DeletedAddressObject(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue)
            : base(od, apartment, pkValue)
        {

        }

        protected DeletedAddressObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The base calls this factory when it needs a new record. Because it returns a
        /// DeletedAddressObject, the explicit casts in GetTable and GetTableFrom can succeed for
        /// records the base builds.
        /// </summary>
        protected override Records.DataRecord CreateInstance(Domain.ObjectDefinition definition, Sessions.Partition partition, object key)
        {
            return new DeletedAddressObject(definition, partition, key);
        }

        /// <summary>
        /// Copies this record with Internals.EntityCopier and wraps the copy in a new instance.
        /// Which constructor overload runs depends on the static type that Copy returns.
        /// </summary>
        protected override Records.DataRecord CreateCopy()
        {
            return new DeletedAddressObject(Internals.EntityCopier.Copy(this));
        }

        /// <summary>
        /// Every getter follows one pattern: resolve the accessor, fetch the field named by the
        /// string literal, then cast. The literal must match the column and the matching
        /// PropertyKey below, and a mismatch is not caught at compile time. Casting null gives
        /// null, while a field of another type throws InvalidCastException.
        /// </summary>
        public Values.GuidValue AoGuid()
        {
            return (Values.GuidValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "AOGUID");
        }

        public Texts.TextValue FormalName()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "FORMALNAME");
        }

        public Texts.TextValue RegionCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "REGIONCODE");
        }

        public Texts.TextValue AutoCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "AUTOCODE");
        }

        public Texts.TextValue AreaCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "AREACODE");
        }

        public Texts.TextValue CityCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "CITYCODE");
        }

        public Texts.TextValue CtarCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "CTARCODE");
        }

        public Texts.TextValue PlaceCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "PLACECODE");
        }

        public Texts.TextValue PlanCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "PLANCODE");
        }

        public Texts.TextValue StreetCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "STREETCODE");
        }

        public Texts.TextValue ExtraCode()
        {
            // Here the method name and the column literal differ: ExtraCode reads "EXTRCODE" and
            // SubExtraCode reads "SEXTCODE". Search by the literal, not by the method name, when
            // tracing a column.
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "EXTRCODE");
        }

        public Texts.TextValue SubExtraCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "SEXTCODE");
        }

        public Texts.TextValue OfficialName()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "OFFNAME");
        }

        public Texts.TextValue PostalCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "POSTALCODE");
        }

        public Texts.TextValue TaxOfficeForIndividuals()
        {
            // TaxOfficeForIndividuals and TaxOfficeForLegal read "IFNSFL" and "IFNSUL". The two
            // territorial variants below read the same literals with a "TERR" prefix, so edit each
            // pair together.
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "IFNSFL");
        }

        public Texts.TextValue TaxOfficeForLegal()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "IFNSUL");
        }

        public Texts.TextValue TerritorialTaxOfficeForIndividuals()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "TERRIFNSFL");
        }

        public Texts.TextValue TerritorialTaxOfficeForLegal()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "TERRIFNSUL");
        }

        public Texts.TextValue OkatoCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "OKATO");
        }

        public Texts.TextValue OktmoCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "OKTMO");
        }

        /// <summary>
        /// UpdateDate, StartDate and EndDate are the only getters cast to Dates.DateValue. Any
        /// other stored type in these columns fails at the cast.
        /// </summary>
        public Dates.DateValue UpdateDate()
        {
            return (Dates.DateValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "UPDATEDATE");
        }

        public Texts.TextValue ShortName()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "SHORTNAME");
        }

        /// <summary>
        /// AddressLevel and the three status getters further down cast to Statuses.SmallIntValue
        /// and not to a text value, so callers get a number wrapper.
        /// </summary>
        public Statuses.SmallIntValue AddressLevel()
        {
            return (Statuses.SmallIntValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "AOLEVEL");
        }

        public Values.GuidValue ParentGuid()
        {
            return (Values.GuidValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "PARENTGUID");
        }

        public Values.GuidValue AddressObjectId()
        {
            return (Values.GuidValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "AOID");
        }

        public Values.GuidValue PreviousId()
        {
            return (Values.GuidValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "PREVID");
        }

        public Values.GuidValue NextId()
        {
            return (Values.GuidValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "NEXTID");
        }

        public Texts.TextValue Code()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "CODE");
        }

        public Texts.TextValue PlainCode()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "PLAINCODE");
        }

        public Statuses.SmallIntValue CenterStatus()
        {
            return (Statuses.SmallIntValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "CENTSTATUS");
        }

        public Statuses.SmallIntValue OperationStatus()
        {
            return (Statuses.SmallIntValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "OPERSTATUS");
        }

        public Statuses.SmallIntValue CurrentStatus()
        {
            return (Statuses.SmallIntValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "CURRSTATUS");
        }

        public Dates.DateValue StartDate()
        {
            return (Dates.DateValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "STARTDATE");
        }

        public Dates.DateValue EndDate()
        {
            return (Dates.DateValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "ENDDATE");
        }

        public Texts.TextValue CadastralNumber()
        {
            return (Texts.TextValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "CADNUM");
        }

        /// <summary>
        /// The column literal "IsDelete" is mixed case, unlike every other column here. Keep its
        /// exact spelling, because this class does not show whether the lookup ignores case.
        /// </summary>
        public Flags.FlagValue IsDeleted()
        {
            return (Flags.FlagValue)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "IsDelete");
        }

        /// <summary>
        /// ActualityStatus, LiveStatus and DivisionType all cast to Types.DivisionType, so three
        /// distinct columns share one value type.
        /// </summary>
        public Types.DivisionType ActualityStatus()
        {
            return (Types.DivisionType)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "ACTSTATUS");
        }

        public Types.DivisionType LiveStatus()
        {
            return (Types.DivisionType)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "LIVESTATUS");
        }

        /// <summary>
        /// A method in this class is named DivisionType, so inside the class that name means the
        /// method. The return type therefore has to be written as Types.DivisionType.
        /// </summary>
        public Types.DivisionType DivisionType()
        {
            return (Types.DivisionType)Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "DIVTYPE");
        }

        /// <summary>
        /// Unlike the other getters, this one passes the raw field through
        /// Internals.ValueConverter.ToEntity before casting. It therefore returns the referenced
        /// NormDocs.NormDoc entity rather than the field wrapper.
        /// </summary>
        public NormDocs.NormDoc NormativeDoc()
        {
            return (NormDocs.NormDoc)Internals.ValueConverter.ToEntity(Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "NORMDOC"));
        }

        /// <summary>
        /// The only setter in the class. It fetches the same NORMDOC field object the getter uses
        /// and hands it, with the new entity, to Internals.ValueWriter.SetEntity. A later
        /// NormativeDoc() call reads the result back through ToEntity.
        /// </summary>
        public void SetNormativeDoc(NormDocs.NormDoc value)
        {
            Internals.ValueWriter.SetEntity(Internals.FieldAccessor.GetField(Internals.AccessorHolder.GetAccessor(this), "NORMDOC"), value);
        }

        /// <summary>
        /// With a null partition, the table loads through Internals.TableLoader. Otherwise it loads
        /// through Internals.ContextTableLoader, scoped to that partition. For example, GetTable()
        /// becomes TableLoader.Load("WELTELIN.DEL_ADDROBJ", true), and the load flag is passed
        /// through unchanged.
        /// </summary>
        public static DeletedAddressObject GetTable(bool load = true, Sessions.Partition partition = null)
        {
            if (partition == null)
            {
                return (DeletedAddressObject)Internals.TableLoader.Load("WELTELIN.DEL_ADDROBJ", load);
            }
            else
            {
                return (DeletedAddressObject)Internals.ContextTableLoader.Load(partition, "WELTELIN.DEL_ADDROBJ", load);
            }
        }

        /// <summary>
        /// Splits on the partition the same way as GetTable, but asks the table factories for an
        /// instance built from source and passes source along unchanged. A returned object of
        /// another type throws at the cast.
        /// </summary>
        public static DeletedAddressObject GetTableFrom(object source, Sessions.Partition partition = null)
        {
            if (partition == null)
            {
                return (DeletedAddressObject)Internals.TableFactory.Get("WELTELIN.DEL_ADDROBJ", source);
            }
            else
            {
                return (DeletedAddressObject)Internals.ContextTableFactory.Get(partition, "WELTELIN.DEL_ADDROBJ", source);
            }
        }

        /// <summary>
        /// Each key wraps the same column literal as its getter; for example, AoGuidKey and
        /// AoGuid() both use "AOGUID". Renaming a column means changing the getter literal and the
        /// key together.
        /// </summary>
        public static Metadata.PropertyKey AoGuidKey = new Metadata.PropertyKey("AOGUID");

        public static Metadata.PropertyKey FormalNameKey = new Metadata.PropertyKey("FORMALNAME");

        public static Metadata.PropertyKey RegionCodeKey = new Metadata.PropertyKey("REGIONCODE");

        public static Metadata.PropertyKey AutoCodeKey = new Metadata.PropertyKey("AUTOCODE");

        public static Metadata.PropertyKey AreaCodeKey = new Metadata.PropertyKey("AREACODE");

        public static Metadata.PropertyKey CityCodeKey = new Metadata.PropertyKey("CITYCODE");

        public static Metadata.PropertyKey CtarCodeKey = new Metadata.PropertyKey("CTARCODE");

        public static Metadata.PropertyKey PlaceCodeKey = new Metadata.PropertyKey("PLACECODE");

        public static Metadata.PropertyKey PlanCodeKey = new Metadata.PropertyKey("PLANCODE");

        public static Metadata.PropertyKey StreetCodeKey = new Metadata.PropertyKey("STREETCODE");

        public static Metadata.PropertyKey ExtraCodeKey = new Metadata.PropertyKey("EXTRCODE");

        public static Metadata.PropertyKey SubExtraCodeKey = new Metadata.PropertyKey("SEXTCODE");

        public static Metadata.PropertyKey OfficialNameKey = new Metadata.PropertyKey("OFFNAME");

        public static Metadata.PropertyKey PostalCodeKey = new Metadata.PropertyKey("POSTALCODE");

        /// <summary>
        /// Key names drop the "For" that the matching getters use: TaxOfficeIndividualsKey pairs
        /// with TaxOfficeForIndividuals(), both on "IFNSFL".
        /// </summary>
        public static Metadata.PropertyKey TaxOfficeIndividualsKey = new Metadata.PropertyKey("IFNSFL");

        public static Metadata.PropertyKey TaxOfficeLegalKey = new Metadata.PropertyKey("IFNSUL");

        public static Metadata.PropertyKey TerritorialTaxOfficeIndividualsKey = new Metadata.PropertyKey("TERRIFNSFL");

        public static Metadata.PropertyKey TerritorialTaxOfficeLegalKey = new Metadata.PropertyKey("TERRIFNSUL");

        public static Metadata.PropertyKey OkatoKey = new Metadata.PropertyKey("OKATO");

        public static Metadata.PropertyKey OktmoKey = new Metadata.PropertyKey("OKTMO");

        public static Metadata.PropertyKey UpdateDateKey = new Metadata.PropertyKey("UPDATEDATE");

        public static Metadata.PropertyKey ShortNameKey = new Metadata.PropertyKey("SHORTNAME");

        public static Metadata.PropertyKey AddressLevelKey = new Metadata.PropertyKey("AOLEVEL");

        public static Metadata.PropertyKey ParentGuidKey = new Metadata.PropertyKey("PARENTGUID");

        public static Metadata.PropertyKey AddressObjectIdKey = new Metadata.PropertyKey("AOID");

        public static Metadata.PropertyKey PreviousIdKey = new Metadata.PropertyKey("PREVID");

        public static Metadata.PropertyKey NextIdKey = new Metadata.PropertyKey("NEXTID");

        public static Metadata.PropertyKey CodeKey = new Metadata.PropertyKey("CODE");

        public static Metadata.PropertyKey PlainCodeKey = new Metadata.PropertyKey("PLAINCODE");

        public static Metadata.PropertyKey CenterStatusKey = new Metadata.PropertyKey("CENTSTATUS");

        public static Metadata.PropertyKey OperationStatusKey = new Metadata.PropertyKey("OPERSTATUS");

        public static Metadata.PropertyKey CurrentStatusKey = new Metadata.PropertyKey("CURRSTATUS");

        public static Metadata.PropertyKey StartDateKey = new Metadata.PropertyKey("STARTDATE");

        public static Metadata.PropertyKey EndDateKey = new Metadata.PropertyKey("ENDDATE");

        public static Metadata.PropertyKey CadastralNumberKey = new Metadata.PropertyKey("CADNUM");

        /// <summary>
        /// Keeps the mixed-case "IsDelete" spelling so that it matches the IsDeleted() getter
        /// literal exactly.
        /// </summary>
        public static Metadata.PropertyKey IsDeletedKey = new Metadata.PropertyKey("IsDelete");

        public static Metadata.PropertyKey ActualityStatusKey = new Metadata.PropertyKey("ACTSTATUS");

        public static Metadata.PropertyKey LiveStatusKey = new Metadata.PropertyKey("LIVESTATUS");

        public static Metadata.PropertyKey DivisionTypeKey = new Metadata.PropertyKey("DIVTYPE");

        /// <summary>
        /// Names the only column that is both read through entity conversion and written through
        /// SetNormativeDoc.
        /// </summary>
        public static Metadata.PropertyKey NormativeDocKey = new Metadata.PropertyKey("NORMDOC");
    }
}
