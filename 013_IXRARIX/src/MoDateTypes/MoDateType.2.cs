/*
 * Static field-name table for MoDateType, filled once by the static constructor. Each string
 * equals the literal that the matching accessor in the other part passes to GetField, so a renamed
 * field must change in both parts.
 */
namespace MoDateTypes
{
    public partial class MoDateType
    {
        
        private static readonly global::FieldNames.FieldName MoDateTypeIdFieldName;
        private static readonly global::FieldNames.FieldName DateBeginFieldName;
        private static readonly global::FieldNames.FieldName MoCodeFieldName;
        private static readonly global::FieldNames.FieldName MoCategoryFieldName;
        private static readonly global::FieldNames.FieldName MedicalTermsFieldName;
        
        static MoDateType()
        {
            MoDateTypeIdFieldName = new FieldNames.FieldName("MoDateTypeID");
            DateBeginFieldName = new FieldNames.FieldName("DateBegin");
            MoCodeFieldName = new FieldNames.FieldName("F003Mo");
            MoCategoryFieldName = new FieldNames.FieldName("MoType");
            MedicalTermsFieldName = new FieldNames.FieldName("V006MedicalTerms");
        }
    }
}
