namespace IXRARIX.Common
{
    /// <summary>
    /// Константы для справочника адресов
    /// </summary>
    public class AdrConsts
    {
        /// <summary>
        /// Название России в справочнике адресов
        /// </summary>
        public const string RussiaCountryName = "РОССИЯ";

        /// <summary>
        /// Название Татарстана в справочнике адресов
        /// </summary>
        public const string TatarstanRegionName = "Татарстан";

        /// <summary>
        /// Код Казани в справочнике адресов
        /// </summary>
        public const string KazanCityCode = "16000001000";

        /// <summary>
        /// Код МО АК барс в реестре
        /// </summary>
        public const string AKBarsMedCode = "51";
    }
}
