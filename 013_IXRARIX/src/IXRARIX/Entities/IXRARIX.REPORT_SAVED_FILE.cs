/*
 * Typed wrapper over the entity "IES.REPORT_SAVED_FILE", a FILE that adds a report file name and a
 * WORKER reference. Both are read from Fields by name constants. GetInstance fetches objects by
 * _Entity, through an Apartment when one is given, and casts them to this type.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
  /// <summary>
  /// Файл сохранённого отчёта
  /// </summary>
  [Serializable]
  public  class REPORT_SAVED_FILE : FILE
  {
    /// <summary>
    /// Passes the same entity name as _Entity.
    /// </summary>
    public REPORT_SAVED_FILE()
      : base("IES.REPORT_SAVED_FILE")
    {
    }
    protected REPORT_SAVED_FILE( string DataName )
       : base(DataName)
    {
    }
    protected REPORT_SAVED_FILE(IObjectDescription od, Apartment apartment, object pkValue)
       : base(od, apartment, pkValue)
    {
    }
    protected REPORT_SAVED_FILE(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new REPORT_SAVED_FILE(od, apartment, pkValue);
    }
    protected override BaseObject KernelGetObject()
    {
      return new REPORT_SAVED_FILE(DataName);
    }
    public  const string aReportFileName = "ReportFileName";
    /// <summary>
    /// The cast throws if the field under aReportFileName is not a StringField.
    /// </summary>
    public  StringField ReportFileName
    {
      get { return (StringField)Fields[aReportFileName]; }
    }
    /// <summary>
    /// Reference kept as the Value of the field named pWorker. Null reads back as null; a value of
    /// any other type makes the cast throw.
    /// </summary>
    public  WORKER Worker
    {
      get { return (WORKER)(Fields[pWorker].Value); }
      set { Fields[pWorker].Value = value; }
    }

    public  const string pWorker = "Worker";
    public  static readonly StepString siaReportFileName = new StepString("ReportFileName");
    public  static readonly StepString sipWorker = new StepString("Worker");
    
    public  const string ObjectDescription = "Файл сохранённого отчёта";
    
    public  const string _Entity = "IES.REPORT_SAVED_FILE";
    /// <summary>
    /// Called with no arguments, this overload applies with isNew true. A bool argument always
    /// binds here rather than to the key overload.
    /// </summary>
    new public static REPORT_SAVED_FILE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (REPORT_SAVED_FILE)(GetInstance(_Entity, isNew));
      }
      return (REPORT_SAVED_FILE)(apartment.GetInstance(_Entity, isNew));
    }
    new public static REPORT_SAVED_FILE GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (REPORT_SAVED_FILE)(GetInstance(_Entity, primaryKey));
      }
      return (REPORT_SAVED_FILE)(apartment.GetInstance(_Entity, primaryKey));
    }
	}
}
