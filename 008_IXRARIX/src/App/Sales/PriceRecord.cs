/*
 * A price entry type that adds nothing to PriceEntryBase except an empty public constructor.
 */
using Diagram=BusinessDiagramModel.Diagram;

namespace App.Sales {
    public class PriceRecord : __na2ae19d9e8da6ba1bf80a1a7.PriceEntryBase {
        
        public PriceRecord() {
        }
    }
}
