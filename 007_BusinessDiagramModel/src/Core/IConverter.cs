/*
 * Converts values and types to and from strings. Each method reports success as a bool and gives
 * its result in an out parameter; LexemType types the sort lexeme parameter.
 */
using System;
using System.Reflection;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public interface IConverter
    {
        Type LexemType { get; }

        bool TryDeserialize(Type type, string value, out object result);

        bool TryDeserializeType(string type, out Type result);

        bool TrySerialize(Type type, object value, out string result);

        bool TrySerializeType(Type type, out string result);
    }
}
