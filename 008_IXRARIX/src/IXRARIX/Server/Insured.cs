/*
 * Builds a flat snapshot of an insured person's policy record and converts it to and from a
 * string-keyed dictionary. The constructor can first fetch the RequiredAttributes paths onto the
 * INSURED_POLICY entity. It then copies names, document, policy and address values into plain
 * properties, with dates turned into short-date strings. Registration date and the medical
 * organisation code come from the separately passed ATTACHMENT_INFO. GetJsonObject writes the
 * properties under fixed keys, leaving out some when null, and FillFromJsonObject reads a subset
 * of those keys into an instance made with the parameterless constructor.
 */
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using IXRARIX.Entities;

namespace IXRARIX.Server
{
    public class Insured : IMessageObject
    {
        /// <summary>
        /// The only property without XmlIgnore, so it is all that XmlSerializer emits.
        /// GetJsonObject never writes it and FillFromJsonObject never sets it, so it does not
        /// survive a dictionary round trip.
        /// </summary>
        public Guid InsuredID { get; set; }

        /// <summary>
        /// XmlIgnore on this and the properties below keeps them out of XmlSerializer output; the
        /// dictionary built by GetJsonObject carries them instead.
        /// </summary>
        [XmlIgnore]
		public string LastName { get; set; }

        [XmlIgnore]
		public string FirstName { get; set; }

        [XmlIgnore]
		public string FatherName { get; set; }

        /// <summary>
        /// Stored as ToShortDateString output, which follows the current culture, so reading it
        /// back as a date depends on the same culture.
        /// </summary>
        [XmlIgnore]
		public string Birthday { get; set; }

        /// <summary>
        /// Numeric code taken from ip.Sex.IDPOL; GetJsonObject stores it as a boxed int, which
        /// FillFromJsonObject unboxes with an (int) cast.
        /// </summary>
        [XmlIgnore]
		public int Sex { get; set; }

        [XmlIgnore]
		public string RegDate { get; set; }

        [XmlIgnore]
		public string DateDeath { get; set; }

        [XmlIgnore]
        public string SNILS { get; set; }

        [XmlIgnore]
        public int RegState { get; set; }

        [XmlIgnore]
		public string DocNumber { get; set; }

        [XmlIgnore]
        public string DocSeria { get; set; }

        [XmlIgnore]
        public string DocType { get; set; }

        [XmlIgnore]
        public string DocDate { get; set; }

        [XmlIgnore]
        public string LpuCode { get; set; }

        [XmlIgnore]
        public string SmoCode { get; set; }

        [XmlIgnore]
        public string SPOL { get; set; }

        [XmlIgnore]
        public string NPOL { get; set; }

        /// <summary>
        /// When true, the constructor skips the ADDRES_P branch, so AddressReal stays null and only
        /// the legal address is carried.
        /// </summary>
        [XmlIgnore]
        public bool EqualAddresses { get; set; }

        /// <summary>
        /// Filled from ADDRES_P, and only when EqualAddresses is false.
        /// </summary>
        [XmlIgnore]
        public InsuredAddress AddressReal { get; set; }

        /// <summary>
        /// Filled from ADDRES_G whenever that navigation exists, whatever EqualAddresses says.
        /// </summary>
        [XmlIgnore]
        public InsuredAddress AddressLegal { get; set; }

        /// <summary>
        /// With needFetch false, ip must already hold every attribute read below. With true, ip's
        /// FetchAttributes is replaced by RequiredAttributes before Fetch(false). aai is read
        /// directly and is never fetched here.
        /// </summary>
        public Insured(INSURED_POLICY ip, ATTACHMENT_INFO aai, bool needFetch)
		{
            if (needFetch)
            {
                ip.FetchAttributes = new PathsCollection(RequiredAttributes);
                ip.Fetch(false);
            }

            // Values read below without an IsNull check must be populated on the entity: names,
            // birthday, sex, policy number, EqualAddresses, document number and type, and aai's
            // attach date and MCOD. Guarded values leave their property at null, or 0 for ints.
            InsuredID = ip.InsuredPolicyID.Value;

            LastName = ip.LastName.Value;
			FirstName = ip.FirstName.Value;
			if (!ip.Patronymic.IsNull)
				FatherName = ip.Patronymic.Value;
			Birthday = ip.Birhday.Value.ToShortDateString();
			Sex = ip.Sex.IDPOL.Value;
            // Tested with IsNullOrEmpty on the value rather than IsNull, so an empty SNILS leaves
            // the property null and GetJsonObject then omits the key.
            if (!string.IsNullOrEmpty(ip.Insured.SNILS.Value))
                SNILS = ip.Insured.SNILS.Value;
            // RegState stays 0 when the registration state is null.
            if(!ip.Insured.RegistrationState.IsNull)
                RegState = ip.Insured.RegistrationState.Value;
			// Taken from the attachment argument, not from ip.
			RegDate = aai.AttachDate.Value.ToShortDateString();
			if (!ip.Insured.DateDeath.IsNull)
				DateDeath = ip.Insured.DateDeath.Value.ToShortDateString();				
            // Without an ADDRES_G navigation, AddressLegal stays null and GetJsonObject writes no
            // Legal keys.
            if (ip.ADDRES_G != null)
            {
                var ia = new InsuredAddress();
                ia.Address = ip.ADDRES_G.AddressString;
                if (!ip.ADDRES_G.House.IsNull)
                    ia.House = ip.ADDRES_G.House.Value;
                // The letter suffix is appended to the house number: House "12" and HouseLet "A"
                // give "12A". If House was null, C# concatenation treats null as empty, so the
                // result is just "A".
                if (!ip.ADDRES_G.HouseLet.IsNull)
                    ia.House += ip.ADDRES_G.HouseLet.Value;
                if (!ip.ADDRES_G.Flat.IsNull)
                    ia.Flat = ip.ADDRES_G.Flat.Value;
                // Flat and FlatLet combine the same way, for example "5" and "B" give "5B".
                if (!ip.ADDRES_G.FlatLet.IsNull)
                    ia.Flat += ip.ADDRES_G.FlatLet.Value;
                if (!ip.ADDRES_G.Block.IsNull)
                    ia.Block = ip.ADDRES_G.Block.Value;
                if (ip.ADDRES_G.Street != null)
                {
                    // Codes are optional, but the name is read unconditionally once the street,
                    // city, rajon or region entry exists.
                    if (!ip.ADDRES_G.Street.Code.IsNull)
                        ia.StreetCode = ip.ADDRES_G.Street.Code.Value;
                    ia.StreetName = ip.ADDRES_G.Street.Name.Value;
                }
                if (ip.ADDRES_G.City != null)
                {
                    if (!ip.ADDRES_G.City.Code.IsNull)
                        ia.CityCode = ip.ADDRES_G.City.Code.Value;
                    ia.CityName = ip.ADDRES_G.City.Name.Value;
                    if (ip.ADDRES_G.City.Rajon != null)
                    {
                        if (!ip.ADDRES_G.City.Rajon.Code.IsNull)
                            ia.RajonCode = ip.ADDRES_G.City.Rajon.Code.Value;
                        ia.RajonName = ip.ADDRES_G.City.Rajon.Name.Value;
                    }
                    if (ip.ADDRES_G.City.Region != null)
                    {
                        if (!ip.ADDRES_G.City.Region.Code.IsNull)
                            ia.RegionCode = ip.ADDRES_G.City.Region.Code.Value;
                        ia.RegionName = ip.ADDRES_G.City.Region.Name.Value;
                    }
                }
                AddressLegal = ia;
            }
            // The policy series is optional and the number is required; GetJsonObject likewise
            // omits SPOL only when it is null.
            if (!ip.Policy.Series.IsNull)
				SPOL = ip.Policy.Series.Value;
			NPOL = ip.Policy.Number.Value;
            // Without an SMO, SmoCode stays null, but GetJsonObject still writes the key with a
            // null value.
            if (ip.SMO != null)
                SmoCode = ip.SMO.SMOCOD.Value;

            EqualAddresses = ip.EqualAddresses.Value;

			if (!EqualAddresses)
			{
				if (ip.ADDRES_P != null)
				{
                    var ia = new InsuredAddress();
                    ia.Address = ip.ADDRES_P.AddressString;
                    if (!ip.ADDRES_P.House.IsNull)
                        ia.House = ip.ADDRES_P.House.Value;
                    if (!ip.ADDRES_P.HouseLet.IsNull)
                        ia.House += ip.ADDRES_P.HouseLet.Value;
                    if (!ip.ADDRES_P.Flat.IsNull)
                        ia.Flat = ip.ADDRES_P.Flat.Value;
                    if (!ip.ADDRES_P.FlatLet.IsNull)
                        ia.Flat += ip.ADDRES_P.FlatLet.Value;
                    if (!ip.ADDRES_P.Block.IsNull)
                        ia.Block = ip.ADDRES_P.Block.Value;
                    if (ip.ADDRES_P.Street != null)
                    {
                        if (!ip.ADDRES_P.Street.Code.IsNull)
                            ia.StreetCode = ip.ADDRES_P.Street.Code.Value;
                        ia.StreetName = ip.ADDRES_P.Street.Name.Value;
                    }
                    if (ip.ADDRES_P.City != null)
                    {
                        if (!ip.ADDRES_P.City.Code.IsNull)
                            ia.CityCode = ip.ADDRES_P.City.Code.Value;
                        ia.CityName = ip.ADDRES_P.City.Name.Value;
                        if (ip.ADDRES_P.City.Rajon != null)
                        {
                            // Unlike the legal branch, rajon and region codes here are tested with
                            // IsNullOrEmpty on the value, so an empty code is skipped as well as a
                            // null one.
                            if (!string.IsNullOrEmpty(ip.ADDRES_P.City.Rajon.Code.Value))
                                ia.RajonCode = ip.ADDRES_P.City.Rajon.Code.Value;
                            ia.RajonName = ip.ADDRES_P.City.Rajon.Name.Value;
                        }
                        if (ip.ADDRES_P.City.Region != null)
                        {
                            if (!string.IsNullOrEmpty(ip.ADDRES_P.City.Region.Code.Value))
                                ia.RegionCode = ip.ADDRES_P.City.Region.Code.Value;
                            ia.RegionName = ip.ADDRES_P.City.Region.Name.Value;
                        }
                    }
                    AddressReal = ia;
                }
			}
            DocNumber = ip.Document.DocNumber.Value;			            
            if (!ip.Document.DocDate.IsNull)
                DocDate = ip.Document.DocDate.Value.ToShortDateString();
            // DocType holds the document type's IDDOC code, not its name.
            DocType = ip.Document.DocumentType.IDDOC.Value;
            if (!ip.Document.DocSeries.IsNull)
                DocSeria = ip.Document.DocSeries.Value;
            // LpuCode is the MCOD of the attachment's medical organisation, read from aai.
            LpuCode = aai.Mo.MCOD.Value;
		}

        /// <summary>
        /// Each get builds a new PathsCollection, so a caller can change the result without
        /// affecting later calls. The paths cover the attributes the constructor reads, reaching
        /// through Insured, Document, Policy, SMO and both addresses down to street, city, rajon
        /// and region. The constructor assigns them to FetchAttributes before Fetch.
        /// </summary>
        public static PathsCollection RequiredAttributes
		{
			get
			{
				PathsCollection paths = new PathsCollection(INSURED_POLICY.siaFirstName);
				paths.Add(INSURED_POLICY.siaLastName);
				paths.Add(INSURED_POLICY.siaPatronymic);
				paths.Add(INSURED_POLICY.siaBirhday);
                paths.Add(INSURED_POLICY.siaDateStop);
				paths.Add(new Path(INSURED_POLICY.sipSex, Step.All));
				paths.Add(new Path(INSURED_POLICY.sipInsured, INSURED.siaSNILS));
				paths.Add(new Path(INSURED_POLICY.sipInsured, INSURED.siaDateDeath));
				paths.Add(new Path(INSURED_POLICY.sipInsured, INSURED.sichRegistrationState));
				paths.Add(new Path(INSURED_POLICY.sipInsured, INSURED.sipActualAttachment, ATTACHMENT_INFO.siaAttachDate));
				paths.Add(new Path(INSURED_POLICY.sipInsured, INSURED.sipActualAttachment, ATTACHMENT_INFO.sipMo, F003_MO.siaMCOD));
				paths.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.siaDocNumber));
                paths.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.siaDocSeries));
                paths.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.sipDocumentType, F011_DOCUMENT_TYPE.siaDOCNAME));
                paths.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.sipDocumentType, F011_DOCUMENT_TYPE.siaIDDOC));
				paths.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.siaDocDate));
				paths.Add(new Path(INSURED_POLICY.sipPolicy, POLICY.siaSeries));
				paths.Add(new Path(INSURED_POLICY.sipPolicy, POLICY.siaNumber));
				paths.Add(new Path(INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD));
				paths.Add(new Path(INSURED_POLICY.siaEqualAddresses));
                
				paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaAddress));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaHouse));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaBlock));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaFlat));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.siaCode));
                paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.siaName));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.siaCityType));
                paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.siaCode));
                paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.siaName));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaCode));
                paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaName));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRegion, REGION.siaCode));
                paths.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRegion, REGION.siaName));
				
				paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaAddress));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaHouse));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaBlock));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaFlat));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.siaCode));
                paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.siaName));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.siaCityType));
                paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.siaCode));
                paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.siaName));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaCode));
                paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaName));
				paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRegion, REGION.siaCode));
                paths.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRegion, REGION.siaName));               
				
				return paths;
			}
		}

        /// <summary>
        /// Leaves every property at its default. Insureds.FillFromJsonObject uses it before filling
        /// an instance from a dictionary.
        /// </summary>
        public Insured() : base()
        {
        }

        public string TypeName => "Insured";       

        /// <summary>
        /// Writes the properties under fixed keys into an XmlSerializableDictionary. Required
        /// values are written even when null. Optional ones (FatherName, SNILS, DateDeath, SPOL,
        /// DocDate) are added only when non-null, and DocSeria only when non-empty.
        /// </summary>
        public IDictionary<string, object> GetJsonObject()
        {
            var obj = new IXRARIX.XmlSerializers.XmlSerializableDictionary<string, object>();
            obj["LastName"] = this.LastName;
            obj["FirstName"] = this.FirstName;
            if (this.FatherName != null)
                obj["FatherName"] = this.FatherName;
            // The key is spelled BirthDay, with a capital D, and FillFromJsonObject reads the same
            // spelling, so the two must change together.
            obj["BirthDay"] = this.Birthday;
            obj["Sex"] = this.Sex;
            if (this.SNILS != null)
                obj["SNILS"] = this.SNILS;
            obj["RegState"] = this.RegState;
            obj["RegDate"] = this.RegDate;

            if (this.DateDeath != null)
                obj["DateDeath"] = this.DateDeath;
            obj["SmoCode"] = this.SmoCode;
            obj["NPOL"] = this.NPOL;
            if (this.SPOL != null)
                obj["SPOL"] = this.SPOL;
            obj["EqualAddresses"] = this.EqualAddresses;
            // Legal address keys carry a Legal suffix and real address keys have none; both sets
            // can appear in one dictionary.
            if (this.AddressLegal != null)
            {
                obj["AddressLegal"] = this.AddressLegal.Address;
                obj["RegionCodeLegal"] = this.AddressLegal.RegionCode;
                obj["RegionNameLegal"] = this.AddressLegal.RegionName;
                obj["RajonCodeLegal"] = this.AddressLegal.RajonCode;
                obj["RajonNameLegal"] = this.AddressLegal.RajonName;
                obj["CityCodeLegal"] = this.AddressLegal.CityCode;
                obj["CityNameLegal"] = this.AddressLegal.CityName;
                obj["StreetCodeLegal"] = this.AddressLegal.StreetCode;
                obj["StreetNameLegal"] = this.AddressLegal.StreetName;
                obj["HouseLegal"] = this.AddressLegal.House;
                obj["FlatLegal"] = this.AddressLegal.Flat;
                obj["BlockLegal"] = this.AddressLegal.Block;
            }

            // Present only when EqualAddresses was false at construction. FillFromJsonObject takes
            // the plain Address key as the sign that this block exists.
            if (this.AddressReal != null)
            {
                obj["Address"] = this.AddressReal.Address;
                obj["RegionCode"] = this.AddressReal.RegionCode;
                obj["RegionName"] = this.AddressReal.RegionName;
                obj["RajonCode"] = this.AddressReal.RajonCode;
                obj["RajonName"] = this.AddressReal.RajonName;
                obj["CityCode"] = this.AddressReal.CityCode;
                obj["CityName"] = this.AddressReal.CityName;
                obj["StreetCode"] = this.AddressReal.StreetCode;
                obj["StreetName"] = this.AddressReal.StreetName;
                obj["House"] = this.AddressReal.House;
                obj["Flat"] = this.AddressReal.Flat;
                obj["Block"] = this.AddressReal.Block;                
            }

            obj["DocNumber"] = this.DocNumber;
            if (this.DocDate != null)
                obj["DocDate"] = this.DocDate;
            obj["DocType"] = this.DocType;
            // DocSeria is left out when empty as well as when null, while DocDate is tested for
            // null only.
            if (!string.IsNullOrEmpty(this.DocSeria))
                obj["DocSeria"] = this.DocSeria;

            obj["LpuCode"] = this.LpuCode;
            
            return obj;
        }

        /// <summary>
        /// Optional keys are guarded by ContainsKey. Every other key is indexed directly and throws
        /// KeyNotFoundException if it is absent, so the dictionary must come from GetJsonObject or
        /// match its keys.
        /// </summary>
        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            this.LastName = (string)obj["LastName"];
            this.FirstName = (string)obj["FirstName"];
            if (obj.ContainsKey("FatherName"))
                this.FatherName = (string)obj["FatherName"];            
            this.Birthday = (string)obj["BirthDay"];
            // These casts unbox, so the stored values must be exactly a boxed int and a boxed
            // bool; a boxed long, for example, throws InvalidCastException.
            this.Sex = (int)obj["Sex"];
            this.EqualAddresses = (bool)obj["EqualAddresses"];
            // Once the Address key exists, its companion keys are indexed directly. GetJsonObject
            // writes them all in the same block, some possibly null, and the string cast accepts a
            // null.
            if (obj.ContainsKey("Address"))
            {
                this.AddressReal = new InsuredAddress();
                this.AddressReal.Address = (string)obj["Address"];
                this.AddressReal.CityCode = (string)obj["CityCode"];
                this.AddressReal.CityName = (string)obj["CityName"];
                this.AddressReal.StreetCode = (string)obj["StreetCode"];
                this.AddressReal.StreetName = (string)obj["StreetName"];
                this.AddressReal.House = (string)obj["House"];
                this.AddressReal.Flat = (string)obj["Flat"];
                this.AddressReal.Block = (string)obj["Block"];
            }
            // The legal address is detected the same way, through its AddressLegal key, and
            // requires the matching Legal-suffixed keys.
            if (obj.ContainsKey("AddressLegal"))
            {
                this.AddressLegal = new InsuredAddress();
                this.AddressLegal.Address = (string)obj["AddressLegal"];
                this.AddressLegal.CityCode = (string)obj["CityCodeLegal"];
                this.AddressLegal.CityName = (string)obj["CityNameLegal"];
                this.AddressLegal.StreetCode = (string)obj["StreetCodeLegal"];
                this.AddressLegal.StreetName = (string)obj["StreetNameLegal"];
                this.AddressLegal.House = (string)obj["HouseLegal"];
                this.AddressLegal.Flat = (string)obj["FlatLegal"];
                this.AddressLegal.Block = (string)obj["BlockLegal"];
            }
            this.DocNumber = (string)obj["DocNumber"];
            if (obj.ContainsKey("DocDate"))
                this.DocDate = (string)obj["DocDate"];
            this.DocType = (string)obj["DocType"];
            if (obj.ContainsKey("DocSeria"))
                this.DocSeria = (string)obj["DocSeria"];
            this.LpuCode = (string)obj["LpuCode"];
        }
    }
}
