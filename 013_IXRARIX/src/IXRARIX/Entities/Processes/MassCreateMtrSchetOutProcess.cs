/*
 * Holds two compile-time string constants under one static class.
 */
namespace IXRARIX.Entities.Processes
{
    public static class MassCreateMtrSchetOutProcess
    {
        /// <summary>
        /// Const values are copied into callers when they compile, so any assembly that uses them
        /// must be rebuilt after a change.
        /// </summary>
        public const string Name = "MassCreateMtrSchetOut";
        public const string LexemParametr = "LexemParametr";
    }
}
