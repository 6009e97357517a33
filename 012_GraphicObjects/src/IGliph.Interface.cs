/*
 * Requires a settable Parent of type Gliph and a read-only Children GliphList.
 */
namespace GraphicObjects
{
  public interface IGliph
  {
    Gliph Parent { get; set;}
    GliphList Children { get; }
  }
}
