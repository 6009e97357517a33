/*
 * Immutable description of one file to load: its name pattern, XSD scheme, XML-to-database scheme,
 * stored procedure and main-file flag, each fixed once by the constructor and stored as given,
 * with no check for null or empty.
 */
namespace IXRARIX.Server
{
    public class FileLoadTask
    {
        public string RegexPattern { get; }
        public string XsdScheme { get; }
        public string XmlToDBScheme { get; }
        public string StoredProcedure { get; }
        public bool IsMain { get; }

        public FileLoadTask(string regexPattern, string xsdScheme, string xmlToDBScheme, string storedProcedure, 
            bool isMain)
        {
            RegexPattern = regexPattern;
            XsdScheme = xsdScheme;
            XmlToDBScheme = xmlToDBScheme;
            StoredProcedure = storedProcedure;
            IsMain = isMain;
        }
    }
}
