/*
 * A server component with only a constructor, adding nothing to its base.
 */
namespace Billing.Placeholder {
    
    internal sealed class NoOpHandler : ServerComponent {
        
        public NoOpHandler() {
        }
    }
}
