namespace Compat
{
    using __n0a59ccb1f07b1ae7691b7e09;
    internal class DefaultContext : SettingsBase
    {
    }
}
