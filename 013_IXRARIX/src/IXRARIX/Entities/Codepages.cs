namespace IXRARIX.Entities
{
    /// <summary>
    /// The code pages of a scheduled load (ACTION_SCHEDULER.Encoding, its _Encoding values); a value not
    /// listed leaves the default CP866.
    /// </summary>
    public enum Сodepages
    {
        UnicodeLittle = 1,
        Utf8 = 2,
        Windows1251 = 3,
        Windows1252 = 4,
        Cyrillic = 6
    }
}
