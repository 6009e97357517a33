/*
 * Overrides two base methods with empty bodies, adding no behaviour beyond its base class.
 */
using __n740df6cb8cd85765770a9e22;
using c3f2c4c490b04bd98a6e92c7c2d6b60b;

namespace IXRARIX.Client
{
    public class SchemaClientStarter : __naff4f490b93b48e8a8b6deaf
    {
        public override void __neb65323983a8331af11b4278(){}

        public override void ad9254d450644074a360e0bf0083dce8() {}
    }
}
