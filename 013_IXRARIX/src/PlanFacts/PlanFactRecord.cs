/*
 * An empty record type that adds only a public parameterless constructor to RecordBase.
 */
namespace PlanFacts {
  public class PlanFactRecord : RecordBase {
    public PlanFactRecord() {
    }
  }
}
