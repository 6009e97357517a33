/*
 * Declares an empty context class deriving from IES_CONCERN, with a parameterless constructor.
 */
namespace Shared {
    public class SharedContext : IES_CONCERN {
        public SharedContext() {
        }
    }
}
