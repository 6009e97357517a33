// Stands in for the framework's character set of a text column (RaldaVia.Expressions.Enums); 0 means none given.
namespace RaldaVia.Expressions.Enums
{
  public enum CharacterSet
  {
    Default = 0,
    Ansi = 1,
    Unicode = 2
  }
}
