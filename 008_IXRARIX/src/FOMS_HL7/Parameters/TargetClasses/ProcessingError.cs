/*
 * Wraps an ErrorHL7 code and optional message in the shared error template, defaulting to no
 * error.
 */
using FOMS_HL7.Enumerations;
using IXRARIX.Entities;
using IXRARIX.Entities.Attributes;

namespace FOMS_HL7.Parameters.TargetClasses
{
    public sealed class ProcessingError : BaseErrorTemplate<ErrorHL7>
    {
        public ProcessingError (ErrorHL7 Code = ErrorHL7.None, string Message = null)
            : base(Code, Message)
        { }
    }
}
