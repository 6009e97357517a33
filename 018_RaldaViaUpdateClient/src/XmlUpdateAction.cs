/*
 * Names the edit an XML update item makes, parsed from its action attribute.
 */
using System.Reflection;

namespace RaldaVia.Update.Client
{
    [Obfuscation(ApplyToMembers=true, Exclude=true)]
    public enum XmlUpdateAction
    {
        UpdateAttribute,
        InsertElement,
        DeleteNode
    }
}
