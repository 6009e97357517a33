namespace IXRARIX.Server
{
    /// <summary>
    /// An error of an XML file's check against its schema (FLK): the check's code and text, where the
    /// reader stood (element, its value, the base element, line and depth) and the keys of the record
    /// it belongs to, set by the names of the elements read (SetAttribute).
    /// </summary>
    public interface IXmlError
    {
        string Code { get; set; }
        string Message { get; set; }
        int LineNumber { get; set; }
        int LinePosition { get; set; }
        int Depth { get; set; }
        string BaseElement { get; set; }
        string Name { get; set; }
        string LocalName { get; set; }
        string Value { get; set; }

        /// <summary>Keeps the value of the element named destination in the error's keys.</summary>
        void SetAttribute(string destination, string value);
    }
}
