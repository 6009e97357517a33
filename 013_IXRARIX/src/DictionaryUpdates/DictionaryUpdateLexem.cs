/*
 * Maps a persisted record under the data name IXRARIX.DICTIONARY_UPDATE_LEXEM to a typed object
 * that holds an ID, Name, Lexem, DestinationIndex and a DictionaryUpdate collection. Every
 * property looks up its value by field-name string in the base class's field set, and only
 * DictionaryUpdate can be written back. Get and Fetch take a session-free or a session-bound path,
 * depending on whether a Session is supplied, and ToString renders the object as text.
 */
namespace DictionaryUpdates
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class DictionaryUpdateLexem.<br />
    /// <br />
    /// </summary>
    [Serializable]
    public class DictionaryUpdateLexem : Common.Data.PersistentObjectBase
    {
        #region Instance Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DictionaryUpdateLexem()
            : base("IXRARIX.DICTIONARY_UPDATE_LEXEM")
        {

        }


        /// <summary>
        /// Lets Clone build an instance under the data name of the object being cloned.
        /// </summary>
        protected DictionaryUpdateLexem(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Read constructor. <br />
        /// </summary>
        protected DictionaryUpdateLexem(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
          : base(od, apartment, pkValue)
        {
        }

        protected DictionaryUpdateLexem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion


        /// <summary>
        /// Base-class hook that keeps instances created through the base typed as
        /// DictionaryUpdateLexem.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new DictionaryUpdateLexem(f, s, ap);
        }

        /// <summary>
        /// Only the data name is carried over to the new instance; this code passes no field
        /// values.
        /// </summary>
        protected override EntityModels.EntityInstance Clone()
        {
            return new DictionaryUpdateLexem(Runtime2.EntityHelper.GetDataName(this));
        }



        /// <summary>
        /// The string that LexemId uses must match this constant's text character for character,
        /// because lookups go by the string and not by the constant.
        /// </summary>
        public static readonly FieldNames.FieldName JDICTIONATYUPDATELEXEMID = new FieldNames.FieldName("DictionatyUpdateLexemID");
        public Types.IdValue LexemId { get { return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DictionatyUpdateLexemID"); } }

        public static readonly FieldNames.FieldName JNAME = new FieldNames.FieldName("Name");
        public TextTypes.TextValue Name { get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name"); } }

        public static readonly FieldNames.FieldName JLEXEM = new FieldNames.FieldName("Lexem");
        public TextTypes.TextValue Lexem { get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Lexem"); } }

        public static readonly FieldNames.FieldName JDESTINATIONINDEX = new FieldNames.FieldName("DestinationIndex");
        /// <summary>
        /// Read-only, like Name and Lexem; the raw field value is cast to CodeValue with no
        /// conversion step.
        /// </summary>
        public CodeTypes.CodeValue DestinationIndex { get { return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DestinationIndex"); } }

        public static readonly FieldNames.FieldName JDICTIONARYUPDATE = new FieldNames.FieldName("DictionaryUpdate");
        /// <summary>
        /// Unlike the text fields, the stored value goes through ToEntity before it is cast to the
        /// collection type, and the setter writes to the same field object that the getter reads.
        /// </summary>
        public DictionaryUpdateModels.DictionaryUpdateCollection DictionaryUpdate { get { return (DictionaryUpdateModels.DictionaryUpdateCollection)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DictionaryUpdate")); } set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DictionaryUpdate"), value); } }



        #region Static Method


        public static DictionaryUpdateLexem Get(bool f = true, Domain.Session s = null)
        {
            if (s == null)
            {
                return (DictionaryUpdateLexem)Runtime2.EntityFactory.Create("IXRARIX.DICTIONARY_UPDATE_LEXEM", f);
            }
            return (DictionaryUpdateLexem)Runtime2.EntityLoader.Load(s, "IXRARIX.DICTIONARY_UPDATE_LEXEM", f);
        }

        /// <summary>
        /// With no session, the key f is passed to EntityCreator.Create; with one,
        /// EntityFinder.Find searches within that session. f is passed through unchanged on both
        /// paths.
        /// </summary>
        public static DictionaryUpdateLexem Fetch(object f, Domain.Session s = null)
        {
            if (s == null)
            {
                return (DictionaryUpdateLexem)Runtime2.EntityCreator.Create("IXRARIX.DICTIONARY_UPDATE_LEXEM", f);
            }
            return (DictionaryUpdateLexem)Runtime2.EntityFinder.Find(s, "IXRARIX.DICTIONARY_UPDATE_LEXEM", f);
        }


        /// <summary>
        /// Renders this object to text first, then passes that text through the formatter.
        /// </summary>
        public override string ToString()
        {
            return Runtime2.StringFormatter.Format(Runtime2.TextRenderer.Render(this));
        }
        #endregion
    }
}
