namespace IXRARIX.Server
{
    /// <summary>
    /// Plain holder for one address. Codes and names are kept as text, and House and Flat may carry
    /// a letter suffix.
    /// </summary>
    public class InsuredAddress
    {
        public string Address { get; set; }

        public string RegionCode { get; set; }

        public string RegionName { get; set; }

        public string RajonCode { get; set; }

        public string RajonName { get; set; }

        public string CityCode { get; set; }

        public string CityName { get; set; }

        public string StreetCode { get; set; }

        public string StreetName { get; set; }

        public string House { get; set; }

        public string Block { get; set; }

        public string Flat { get; set; }

        public InsuredAddress()
        {            
        }
    }
}
