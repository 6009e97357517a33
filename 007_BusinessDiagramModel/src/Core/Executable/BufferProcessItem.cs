/*
 * Defines a process step that extends ProcessItem with two more parameters, a process count
 * defaulting to 1 and a sort lexeme with no default value. These are added after the base
 * constructor's UserFinished and StatusServiceAnswer parameters.
 */
using System.Reflection;

namespace BusinessDiagramModel.Core.Executable
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class BufferProcessItem : ProcessItem
    {
        /// <summary>
        /// ProcessItem.Create builds this class through Activator with the template item. The base
        /// constructor runs first and sets Type to "BufferProcessItem".
        /// </summary>
        public BufferProcessItem(BaseProcessItem other) : base(other)
        {
            CollectionHelper.TryAddToDictionary(Parameters, "ProcessCount", new ProcessItemParameter
            {
                Name = "ProcessCount",
                Description = "Количество запускаемых процессов",
                SystemType = typeof(int),
                Value = 1
            });

            // The parameter's type is read from MessageTools.Converter.LexemType at construction
            // time.
            CollectionHelper.TryAddToDictionary(Parameters, "OrderLexem", new ProcessItemParameter
            {
                Name = "OrderLexem",
                Description = "Лексема сортировки",
                SystemType = MessageTools.Converter.LexemType,
                Value = null
            });
        }

        public BufferProcessItem() : this(new BaseProcessItem())
        {
        }
    }
}
