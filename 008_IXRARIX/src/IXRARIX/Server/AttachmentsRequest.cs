/*
 * Describes a request for a person's attachments by name, birthday, SNILS, policy and MoCode, and
 * can also carry an Attachments list. GetJsonObject writes it to a dictionary, with the birthday
 * as dd.MM.yyyy text and the attachments nested under AttachmentsList. FillFromJsonObject reads it
 * back and requires LastName, FirstName, Birthday and MoCode, which throw KeyNotFoundException
 * when missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using IXRARIX.Server.AMPQ.Extensions;

namespace IXRARIX.Server
{
    /// <summary>
    /// Типовой объект для запроса прикреплений
    /// </summary>
    public class AttachmentsRequest : IMessageObject
    {
        public string PolSeries
        {
            get; set;
        }

        public string PolNumber
        {
            get; set;
        }

        public string MoCode
        {
            get; set;
        }

        public string LastName
        {
            get; set;
        }

        public string FirstName
        {
            get; set;
        }

        public string FatherName
        {
            get; set;
        }

        public DateTime Birthday
        {
            get; set;
        }

        public string SNILS
        {
            get; set;
        }

        public Attachments AttachmentsList
        {
            get; set;
        }
        #region IMessageObject
        public string TypeName {
            get { return "AttachmentsRequest"; }
        }

        public IDictionary<string, object> GetJsonObject()
        {
            var result = new IXRARIX.XmlSerializers.XmlSerializableDictionary<string, object>();
            result["LastName"] = LastName;
            result["FirstName"] = FirstName;                                
            if (!string.IsNullOrEmpty(FatherName))
                result["FatherName"] = FatherName;
           
            // This stores the DateTime itself, but the line below overwrites the same key with its
            // dd.MM.yyyy text, so only the text stays in the result.
            result["Birthday"] = Birthday;
            if (!string.IsNullOrEmpty(SNILS))
                result["SNILS"] = SNILS;

            result["Birthday"] = Birthday.ToString("dd.MM.yyyy");

            if (!string.IsNullOrEmpty(PolSeries))
                result["PolSeries"] = PolSeries;

            // PolNumber and MoCode are written even when null, so both keys are always present.
            result["PolNumber"] = PolNumber;
            result["MoCode"] = MoCode;
            if (AttachmentsList != null)
                result["AttachmentsList"] = AttachmentsList.GetJsonObject();

            return result;
        }

        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            LastName = (string)obj["LastName"];
            FirstName = (string)obj["FirstName"];

            if (obj.ContainsKey("FatherName"))
                FatherName = (string)obj["FatherName"];
            
            // Uses DateTime.ParseExact with the invariant culture to read back the
            // "dd.MM.yyyy" text written above.
            Birthday = DateTime.ParseExact((string)obj["Birthday"], "dd.MM.yyyy", CultureInfo.InvariantCulture);

            if (obj.ContainsKey("SNILS"))
                SNILS = (string)obj["SNILS"];

            if (obj.ContainsKey("PolSeries"))
                PolSeries = (string)obj["PolSeries"];

            // PolNumber is always written but read only when present; when absent, the property
            // keeps its old value.
            if (obj.ContainsKey("PolNumber"))
                PolNumber = (string)obj["PolNumber"];

            MoCode = (string)obj["MoCode"];
            // A new Attachments is created each time, so attachments already on this instance are
            // replaced, not added to.
            if(obj.ContainsKey("AttachmentsList"))
            {
                AttachmentsList = new Attachments();
                AttachmentsList.FillFromJsonNode(obj["AttachmentsList"]);  
            }
        }


        #endregion
    }
}
