/*
 * Enumerates two serialization formats, Binary (0) and Document (1).
 */
namespace GraphicObjects.XML
{
  public enum SerializedFormat
  {
    Binary,
    Document
  }
}
