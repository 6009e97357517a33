/*
 * Abstract base for objects bound to a process and to one of its items, converted to and from a
 * string-keyed dictionary by subclasses. TypeName is fixed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using BusinessDiagramModel.Core;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public abstract class BaseProcessObject
    {
        public Guid ProcessID { get; set; }


        public Guid ProcessItemID { get; set; }


        public string TypeName { get; } = "ProcessObject";


        public abstract IDictionary<string, object> GetJsonObject();


        public abstract void FillFromJsonObject(IDictionary<string, object> obj);
    }
}
