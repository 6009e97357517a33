/*
 * Declares EntityStub, a QueryProviderDuplex subclass that adds no members.
 */
namespace EntityStubs
{
    public class EntityStub : QueryProviderDuplex
    {
        public EntityStub()
        {
        }
    }
}
