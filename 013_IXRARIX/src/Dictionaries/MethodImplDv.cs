/*
 * Wraps one record of the entity "IES.V037_METH_IMPL_DV" in typed, read-only properties: each
 * getter looks its field key up in the instance's property set and casts the result to its value
 * type. Instances come from the static Create and Find, or from the base type through the
 * CreateInstance and CreateCopy overrides. The static constructor fills the column names, which
 * must match the getters' keys.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using TextValues;
using CodeValues;
using DateValues;

namespace Dictionaries {
[Serializable()]
public partial class MethodImplDv : PersistentObjectBase {
    
public MethodImplDv() : base ("IES.V037_METH_IMPL_DV") {
}

protected override EntityInstance CreateInstance(ObjectDefinition m_oEntity, Session m_Session, Object PKValue) {
      return new MethodImplDv(m_oEntity, m_Session, PKValue);
}

/// <summary>
/// The copy is built from this instance's data name alone, so no session or key is passed to it.
/// </summary>
protected override EntityInstance CreateCopy() {
      return new MethodImplDv(EntityHelper.GetDataName(this));
}

protected MethodImplDv(string DataName) : base (DataName) {
}

protected MethodImplDv(ObjectDefinition m_oEntity, Session m_Session, Object PKValue) : 
    base(m_oEntity, m_Session, PKValue) {
}

protected MethodImplDv(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
        base(info, context) {
}

        public IdValue MethImplDvId
        {
            // The key "V037MethImplDvID" must equal MethImplDvIdColumn, or property reads and
            // column-based queries address different fields.
            get { return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "V037MethImplDvID"))); }
        }

        public TextValue Code
        {
            get { return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "CODE"))); }
        }

        public TextValue Name
        {
            get { return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "NAME"))); }
        }

        public CodeValue Parameter
        {
            // Unlike the text fields, this field is cast to CodeValue; a field of another type
            // throws InvalidCastException here.
            get { return ((CodeValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "Parameter"))); }
        }

        public TextValue Comment
        {
            get { return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "COMMENT"))); }
        }

        public DateValue DateBegin
        {
            get { return ((DateValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "DATEBEG"))); }
        }

        public DateValue DateEnd
        {
            get { return ((DateValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "DATEEND"))); }
        }

/// <summary>
/// With the defaults this runs EntityFactory.GetEntity("IES.V037_METH_IMPL_DV", true); a session
/// switches to EntityLoader with that session.
/// </summary>
public static MethodImplDv Create (bool forcedFill=true, Session session=null) {
      if (null == session) return ((MethodImplDv)(EntityFactory.GetEntity("IES.V037_METH_IMPL_DV",forcedFill)));
      else return ((MethodImplDv)(EntityLoader.GetEntity(session, "IES.V037_METH_IMPL_DV",forcedFill)));
}

public static MethodImplDv Find (object obj, Session session=null) {
      if (null == session) return ((MethodImplDv)(EntityCreator.FindBy("IES.V037_METH_IMPL_DV",obj)));
      else return ((MethodImplDv)(EntityFinder.FindBy (session, "IES.V037_METH_IMPL_DV",obj)));
}

/// <summary>
/// Keys here pair with the getters, e.g. "DATEBEG" with DateBegin; renaming one side alone splits
/// reads from column-based queries.
/// </summary>
static MethodImplDv() {
      MethImplDvIdColumn = new FieldName("V037MethImplDvID");
      CodeColumn = new FieldName("CODE");
      NameColumn = new FieldName("NAME");
      ParameterColumn = new FieldName("Parameter");
      CommentColumn = new FieldName("COMMENT");
      DateBeginColumn = new FieldName("DATEBEG");
      DateEndColumn = new FieldName("DATEEND");
}
}
}
