/*
 * Extends the expression converter so type names and types it cannot handle itself fall back to
 * the process-diagram entity registry. Both directions report success regardless of what that
 * registry lookup returns.
 */
using BusinessDiagramModel.Core;
using GEst.Expression;
using IXRARIX.Entities;
using System;

namespace IXRARIX.Server.ProcessDiagram
{
    public class BusinessDiagramConverter : Converter
    {
        public override Type LexemType => typeof(Lexem);

        public override bool TryDeserializeType(string type, out Type result)
        {
            if (base.TryDeserializeType(type, out result))
                return true;

            result = ProcessDiagramEntityManager.Type(type);
            return true;
        }

        public override bool TrySerializeType(Type type, out string result)
        {
            if (base.TrySerializeType(type, out result))
                return true;

            result = ProcessDiagramEntityManager.Type(type);
            return true;
        }
    }
}
