/*
 * Static half of MoLicense: eight FieldName objects built once in the static constructor before
 * the type is first used. The strings match the literals that the accessors pass to GetField, so
 * any rename touches both parts.
 */
namespace MoLicenses
{
    public partial class MoLicense
    {
        
        private static readonly global::FieldNames.FieldName MoLicenseIdFieldName;
        private static readonly global::FieldNames.FieldName DocumentNumberFieldName;
        private static readonly global::FieldNames.FieldName StartDateFieldName;
        private static readonly global::FieldNames.FieldName EndDateFieldName;
        private static readonly global::FieldNames.FieldName TermDateFieldName;
        private static readonly global::FieldNames.FieldName MoCodeFieldName;
        private static readonly global::FieldNames.FieldName DepartmentFieldName;
        private static readonly global::FieldNames.FieldName LicenseConditionsFieldName;
        
        static MoLicense()
        {
            MoLicenseIdFieldName = new FieldNames.FieldName("MoLicenseID");
            DocumentNumberFieldName = new FieldNames.FieldName("N_DOC");
            StartDateFieldName = new FieldNames.FieldName("D_START");
            EndDateFieldName = new FieldNames.FieldName("DATA_E");
            TermDateFieldName = new FieldNames.FieldName("D_TERM");
            MoCodeFieldName = new FieldNames.FieldName("F003Mo");
            DepartmentFieldName = new FieldNames.FieldName("MoDepartment");
            // "MoLicenseUslOks" names the collection field read by LicenseConditions, not a single
            // value.
            LicenseConditionsFieldName = new FieldNames.FieldName("MoLicenseUslOks");
        }
    }
}
