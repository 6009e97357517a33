/*
 * Imports a header XML file and a personal-data XML file into one new account entry, invoked only
 * for the "SIMPLE_XML_IMPORT" process type. The header file is parsed against its schema into an
 * entry created in a fresh billing period. Each PERS node of the second file is then parsed into
 * the child entry whose IdPac matches its ID_PAC text. Finally the entry is stamped with its
 * source id and receipt time and passed to the process output.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Xml;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using RaldaVia.Tools;
using ExcelDataReader;
using System.Security.Cryptography.X509Certificates;
using FOMS.DataHandling;
using FOMS.Interfaces;
using RaldaVia.Crypto;
using IXRARIX.Entities;
namespace IXRARIX.Server
{
  internal class SimpleXmlImportProcessHandler : XmlImportProcessHandler
  {
    private string RegisterReference(SchemaNode el, object value, Dictionary<IXsdElement, object> refs)
    {
      if (el.XsdType != null)
      {
        // Later values for the same referenced element overwrite earlier ones; the method returns
        // null in every case.
        refs[el.ReferencedElement] = value;
      }
      return null;
    }

    private void parseExtracredData(SchemaObject a, ActEntry c, XmlElement b)
    {
      Dictionary<IXsdElement, object> references = new Dictionary<IXsdElement, object>();

      // References gathered during the recursive parse are applied only after it finishes, so each
      // deferred value is checked against the fully parsed document.
      this.ParseDocumentUsingSchemaRecursive(a, b, null, references, c);

      PostProcessDeferredReferences(c, references);
    }

    private void ImportPersonalData(RaldaVia.Common.Process a, ProcessOutput c)
    {
      var h_file = (string)a.Arguments["H_FILE"];
      var l_file = (string)a.Arguments["L_FILE"];
      XmlDocument h_doc = new XmlDocument();
      h_doc.Load(h_file);
      var h_xsd = (SchemaObject)a.Arguments["H_XSD"];
      var H_SCHEMA_P = (XsdSchema)null;
      var h_le = (ActEntry)null;
      var period = new BillingPeriod();
      // The schema is loaded and the entry created only when both the XSD type and its URL are
      // present; otherwise h_le stays null.
      if (((SchemaNode)h_xsd).XsdType != null && ((SchemaNode)h_xsd).XsdType.SchemaTypeUrl != null)
      {
        H_SCHEMA_P = SchemaCache.Load(ProcessHandlerHelper.DataPorts, ((SchemaNode)h_xsd).XsdType.SchemaTypeUrl);
        h_le = period.CreateEntry(H_SCHEMA_P.ToString(), true);
        ((SchemaNode)h_xsd).Schema = H_SCHEMA_P;
      }
      ParseDocumentUsingSchema(h_xsd, h_le, h_doc.DocumentElement);
      var he = (MedicalActResultTypes.AccountEntity)(object)h_le;

      var l_doc = new XmlDocument();
      l_doc.Load(l_file);
      var p_xsd = (SchemaObject)a.Arguments["L_XSD"];
      var pers_nodes = l_doc.DocumentElement.SelectNodes("PERS");
      var pers_raw = p_xsd.XsdTypes["PERS"];
      ((SchemaNode)pers_raw).Schema = SchemaCache.Load(ProcessHandlerHelper.DataPorts, ((SchemaNode)pers_raw).XsdType == null ? "IES.OMS_SCHET_ZAP" : ((SchemaNode)pers_raw).XsdType.SchemaTypeUrl);

      IList<ActEntry> pers_reader = he.Entries;

      foreach (XmlElement pers_node in pers_nodes)
      {
        XmlNode pers_data = pers_node.SelectSingleNode("ID_PAC");
        if (pers_data != null)
        {
          var id_pac = ProcessHandlerHelper.GetNodeInternalValue(pers_data);
          // Compares IdPac's string form with the ID_PAC text and takes the first match; PERS
          // nodes lacking ID_PAC or any matching entry are skipped.
          var appr_pers_elem = (IXsdTypeElement)pers_reader.Where(d => ((IXsdTypeElement)d).IdPac.ToString().EqualsTo(id_pac)).FirstOrDefault();
          if (appr_pers_elem != null)
          {
            ParseDocumentUsingSchema(pers_raw, appr_pers_elem, pers_node);
          }
        }
      }

      h_le.SetValue(MedicalActResultTypes.AccountEntity.SourceIdProperty, h_le.Id.ToString());
      he.ReceivedDate.SetValue(DateTime.Now);
      // ReceivedDay keeps only the date part of the time just stored in ReceivedDate.
      he.ReceivedDay.SetValue(he.ReceivedDate.DateValue.Date);
      c.SetProcessFileState(a, h_le);
    }

    public override void HandleProcess(RaldaVia.Common.Process a, ProcessOutput c)
    {
      var processType = a.GetCurrentProcessTypeMnem();
      // Other process types return without doing anything.
      if (processType != null && processType.EqualsTo("SIMPLE_XML_IMPORT"))
      {
        ImportPersonalData(a, c);
        return;
      }
    }

    private void PostProcessDeferredReferences(ActEntry entry, Dictionary<IXsdElement, object> references)
    {
      foreach (var kvp in references)
      {
        // Each key is located in the entry's document by its XML path before its value is checked.
        var element = entry.Document.SelectSingleNode(kvp.Key.GetXmlPath());
        element.CheckValue(kvp.Value);
      }
    }
  }
}
