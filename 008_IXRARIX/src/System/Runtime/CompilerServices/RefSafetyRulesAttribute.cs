/*
 * Declares a module-only attribute, not inherited and allowed once, whose constructor stores its
 * integer argument in Version.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, Inherited = false, AllowMultiple = false)]
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        public RefSafetyRulesAttribute(int version) => this.Version = version;
    }
}
