/*
 * Wraps one stored expert diploma record, kept under the data name "IES.EXPERT_DIPLOM", as a typed
 * object. Each accessor looks up a stored field by its string name in the record's field set and
 * casts it to the value type that field holds. New instances come from Load, and existing ones
 * from Get by key; both use a session-bound helper when a session is passed and a sessionless
 * helper otherwise. SetDefaults seeds a speciality text and type code 0. HandleAction answers the
 * computed "asString" field by building a one-line description from the stored fields.
 */
namespace ExpertDiplomas
{
        
        [System.Serializable()]
        public partial class ExpertDiploma : Common.Data.PersistentObjectBase
        {
            /// <summary>
            /// Binds the instance to the "IES.EXPERT_DIPLOM" data name. The same literal is
            /// repeated in Load and Get, so all three must change together.
            /// </summary>
            public ExpertDiploma() : 
                    base("IES.EXPERT_DIPLOM")
            {
            }
            
            /// <summary>
            /// Takes the data name from the caller; CreateFromSerialized uses it with the name read
            /// back from the current instance.
            /// </summary>
            protected ExpertDiploma(string DataName) : 
                    base(DataName)
            {
            }
            
            /// <summary>
            /// Builds an instance from a definition, a session and a primary key value;
            /// CreateFromParts reaches the base class through this constructor.
            /// </summary>
            protected ExpertDiploma(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                    base(od, apartment, pkValue)
            {
            }
            
            protected ExpertDiploma(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context)
            {
            }

            /// <summary>
            /// The base class calls this factory when it needs a new instance, and returning
            /// ExpertDiploma keeps the concrete type instead of the base type.
            /// </summary>
            protected override EntityModels.EntityInstance CreateFromParts(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey)
            {
                return new ExpertDiploma(definition, session, primaryKey);
            }
            
            protected override EntityModels.EntityInstance CreateFromSerialized()
            {
                // Passes this instance's own data name, so the new object is tied to the same
                // stored record type.
                return new ExpertDiploma(Runtime2.EntityHelper.GetDataName(this));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Types.IdValue ExpertDiplomId()
            {
                // Only a getter exists for the identifier. The stored name "ExpertDiplomID" must
                // match the one built in the static constructor.
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertDiplomID")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Texts.TextValue Diploma()
            {
                // Some stored names differ from the method names ("Diplom", and "Seria" and
                // "Univer" below). Lookups go by these strings, so renaming a method is harmless
                // but editing a string is not.
                return ((Texts.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Diplom")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Texts.TextValue Series()
            {
                return ((Texts.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Seria")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Texts.TextValue Number()
            {
                return ((Texts.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Texts.TextValue University()
            {
                return ((Texts.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Univer")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Texts.TextValue Speciality()
            {
                return ((Texts.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Speciality")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Dates.DateValue DateBegin()
            {
                // DateBegin and DateEnd hold full dates, while YearBegin and YearEnd hold years
                // alone. HandleAction prefers the date and falls back to the year.
                return ((Dates.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateBegin")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Dates.DateValue DateEnd()
            {
                return ((Dates.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateEnd")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Numbers.CodeValue YearBegin()
            {
                return ((Numbers.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "YearBegin")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Numbers.CodeValue YearEnd()
            {
                return ((Numbers.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "YearEnd")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public Codes.CodeValue DiplomType()
            {
                // HandleAction reads this type code to pick one of three titles, for 0, for 1, and
                // for any other value.
                return ((Codes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DiplomType")));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public SpecialityExperts.ExpertSpeciality ExpertSpeciality()
            {
                // A reference field, unlike the plain value fields, is turned into an entity by
                // ValueConverter.ToEntity before the cast. The paired setter writes an entity back
                // into the same stored field.
                return ((SpecialityExperts.ExpertSpeciality)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertSpeciality"))));
            }
            
            [System.Runtime.CompilerServices.SpecialName()]
            public void ExpertSpeciality(SpecialityExperts.ExpertSpeciality value)
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertSpeciality"), value);
            }
            
            public static ExpertDiploma Load(bool initialize = true, Domain.Session session = null)
            {
                // Without a session the sessionless factory creates the record, and with one the
                // session-bound loader does. The initialize flag is passed on in both cases.
                if ((session == null))
                {
                    return ((ExpertDiploma)(Runtime2.EntityFactory.Create("IES.EXPERT_DIPLOM", initialize)));
                }
                else
                {
                    return ((ExpertDiploma)(Runtime2.EntityLoader.Create(session, "IES.EXPERT_DIPLOM", initialize)));
                }
            }
            
            public static ExpertDiploma Get(object key, Domain.Session session = null)
            {
                // Key lookup uses the same session split as Load. The cast throws
                // InvalidCastException if the helper returns an object of another type.
                if ((session == null))
                {
                    return ((ExpertDiploma)(Runtime2.EntityCreator.Get("IES.EXPERT_DIPLOM", key)));
                }
                else
                {
                    return ((ExpertDiploma)(Runtime2.EntityFinder.Get(session, "IES.EXPERT_DIPLOM", key)));
                }
            }

            protected override void SetDefaults()
            {
                // Shared defaults are applied first, so the two values written after them are the
                // ones left in these fields.
                Runtime2.DefaultsHelper.ApplyBaseDefaults(this);
                Runtime2.TextValueWriter.SetValue(Runtime2.DiplomaTextFields.GetSpeciality(this), "Лечебное дело");
                // Type code 0 selects the first title in HandleAction, so a new diploma shows the
                // plain title until its type is changed.
                Runtime2.CodeValueWriter.SetValue(Runtime2.DiplomaTypeField.GetDiplomType(this), 0);
            }
            
            protected override void HandleAction(Fields.FieldContext context, FieldNames.FieldName fieldName)
            {
                // Only the computed "asString" field is handled here. Every other field name falls
                // through to the base handler at the end.
                if (Runtime2.TextCompare.AreEqual(Runtime2.FieldNameReader.GetName(Runtime2.FieldContextReader.GetFieldName(context)), "asString"))
                {
                    // The start year is the year of DateBegin if that is set, otherwise the
                    // YearBegin value if set, otherwise an empty string.
                    string yearBegin = !Runtime2.NullChecker.IsNull(Runtime2.DiplomaDateFields.GetDateBegin(this)) ?
                                    Runtime2.DateValueReader.GetValue(Runtime2.DiplomaDateFields.GetDateBegin(this)).Year.ToString() :
                                    !Runtime2.NullChecker.IsNull(Runtime2.DiplomaYearFields.GetYearBegin(this)) ?
Runtime2.YearValueReader.GetValue(Runtime2.DiplomaYearFields.GetYearBegin(this)).ToString() : string.Empty;
                    // The end year uses the same fallback, from DateEnd to YearEnd to an empty
                    // string.
                    string yearEnd = !Runtime2.NullChecker.IsNull(Runtime2.DiplomaDateFields.GetDateEnd(this)) ?
                                    Runtime2.DateValueReader.GetValue(Runtime2.DiplomaDateFields.GetDateEnd(this)).Year.ToString() : 
                                    !Runtime2.NullChecker.IsNull(Runtime2.DiplomaYearFields.GetYearEnd(this)) ?
Runtime2.YearValueReader.GetValue(Runtime2.DiplomaYearFields.GetYearEnd(this)).ToString() : string.Empty;
                    // Code 0 and code 1 pick two fixed titles. Every other code, including
                    // negative values and values above 1, picks the third title.
                    string diplomaTitle = (Runtime2.TypeCodeReader.GetValue(Runtime2.DiplomaTypeField.GetDiplomType(this)) == 0 ? "Диплом" : (Runtime2.TypeCodeReader.GetValue(Runtime2.DiplomaTypeField.GetDiplomType(this)) == 1 ? "Диплом с отличием" : "Диплом с отличием и золотой медалью"));
                    // The title ({6}) comes first, then series, number, the start-end year range,
                    // the university and the speciality. If neither dates nor years are set, both
                    // year strings are empty and the range shrinks to a bare "-".
                    string text = Runtime2.TextFormatter.Format("{6} {0} {1} {2}-{3} {4}. Специальность {5}", new object[] {
                                Runtime2.StringFormatter.ToText(Runtime2.DiplomaTextFields.GetSeries(this)),
                                Runtime2.StringFormatter.ToText(Runtime2.DiplomaTextFields.GetNumber(this)),
                                yearBegin,
                                yearEnd,
                                Runtime2.StringFormatter.ToText(Runtime2.DiplomaTextFields.GetUniversity(this)),
                                Runtime2.StringFormatter.ToText(Runtime2.DiplomaTextFields.GetSpeciality(this)),
                                diplomaTitle});
                    // The text goes into the context rather than into a stored field. The return
                    // keeps the base handler from also processing "asString".
                    Runtime2.ValueWriter.SetValue(context, text);
                    return;
                }
                Runtime2.BaseActions.HandleAction(this, context, fieldName);
            }
            /// <summary>
            /// Runs once before the type is first used. It builds a FieldName for each stored name
            /// the accessors read, plus the computed "asString" name.
            /// </summary>
            static ExpertDiploma()
            {
ExpertDiplomIdName = new FieldNames.FieldName("ExpertDiplomID");
DiplomName = new FieldNames.FieldName("Diplom");
SeriaName = new FieldNames.FieldName("Seria");
NumberName = new FieldNames.FieldName("Number");
UniverName = new FieldNames.FieldName("Univer");
SpecialityName = new FieldNames.FieldName("Speciality");
DateBeginName = new FieldNames.FieldName("DateBegin");
DateEndName = new FieldNames.FieldName("DateEnd");
YearBeginName = new FieldNames.FieldName("YearBegin");
YearEndName = new FieldNames.FieldName("YearEnd");
DiplomTypeName = new FieldNames.FieldName("DiplomType");
ExpertSpecialityName = new FieldNames.FieldName("ExpertSpeciality");
AsStringName = new FieldNames.FieldName("asString");
}
}
}
