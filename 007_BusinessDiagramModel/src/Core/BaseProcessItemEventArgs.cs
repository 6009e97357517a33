using System;
using System.Reflection;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class BaseProcessItemEventArgs<TItem> 
        where TItem : BaseProcessItem, new()
    {
        /// <summary>
        /// Связанный объект процесса
        /// </summary>
        public TItem Item { get; set; }


        /// <summary>
        /// Произошедшие с объектом действие
        /// </summary>
        public ProcessItemAction Action { get; set; }
    }
}
