/*
 * Holds the static half of ExpertDegree: one FieldName per stored field, each built once by the
 * static constructor before the type is first used. The strings repeat the literal names that the
 * accessors in the other part pass to GetField, so renaming a field means changing both places.
 */
namespace MedicalExpert
{
    public partial class ExpertDegree
    {
        
        private static readonly global::FieldNames.FieldName ExpertUchStIdFieldName;
        private static readonly global::FieldNames.FieldName SeriesFieldName;
        private static readonly global::FieldNames.FieldName NumberFieldName;
        private static readonly global::FieldNames.FieldName UniversityFieldName;
        private static readonly global::FieldNames.FieldName DateIssuedFieldName;
        private static readonly global::FieldNames.FieldName AcademicDegreeFieldName;
        private static readonly global::FieldNames.FieldName AcademicDegreeRefFieldName;
        private static readonly global::FieldNames.FieldName ExpertSpecialityFieldName;
        private static readonly global::FieldNames.FieldName AsStringFieldName;
        
        static ExpertDegree()
        {
            // Each name has exactly the same text as its matching GetField literal. "asString" is
            // the computed field that ResolveValue answers itself instead of reading a stored
            // value.
            ExpertUchStIdFieldName = new FieldNames.FieldName("ExpertUchStID");
            SeriesFieldName = new FieldNames.FieldName("Seria");
            NumberFieldName = new FieldNames.FieldName("Number");
            UniversityFieldName = new FieldNames.FieldName("Univer");
            DateIssuedFieldName = new FieldNames.FieldName("DateIssue");
            AcademicDegreeFieldName = new FieldNames.FieldName("Uchst");
            AcademicDegreeRefFieldName = new FieldNames.FieldName("R012Uchst");
            ExpertSpecialityFieldName = new FieldNames.FieldName("ExpertSpeciality");
            AsStringFieldName = new FieldNames.FieldName("asString");
        }
    }
}
