/*
 * Carries one attachment record as a message: person and policy data, dates, codes and
 * identifiers, plus a routing key and reply addresses. GetJsonObject turns it into a string-keyed
 * dictionary, writes dates as dd.MM.yyyy text and leaves out most optional values when they are
 * null or empty. FillFromJsonObject reads such a dictionary back into the properties. AreaID,
 * SPMoCode, ENP and SNILS_MR are only read by FillFromJsonObject, not written by GetJsonObject.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Tools;

namespace IXRARIX.Server
{
    public class Attachment: IMessageObject, IRoutedObject
    {
        #region Параметры событий

        /// <summary>
        /// Backing field for the explicitly implemented IRoutedObject.RoutingKey, also set by the
        /// rKey constructor; it is not part of the dictionary form.
        /// </summary>
        private string routingKey;

        public string PolSeries
        {
            get; set;
        }

        public string PolNumber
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

        public int Sex
        {
            get; set;
        }

        public string SNILS
        {
            get; set;
        }

        public string DocNumber
        {
            get; set;
        }

        /// <summary>
        /// Nullable so that a missing area is told apart from zero; GetJsonObject writes Area only
        /// when it has a value.
        /// </summary>
        public int? Area
        {
            get; set;
        }

        public string AreaID
        {
            get;set;
        }

        public string Code
        {
            get; set;
        }

        public DateTime AttachDate
        {
            get; set;
        }

        public DateTime? RequestDate
        {
            get; set;
        }

        public string RequestNumber
        {
            get; set;
        }

        public string MoCode
        {
            get; set;
        }

        public string SmoCode
        {
            get; set;
        }

        public int MoType
        {
            get; set;
        }

        public int Cause
        {
            get; set;
        }

        public int AttachmentType
        {
            get; set;
        }

        public string AttachmentID
        {
            get; set;
        }

        public string DetachedID
        {
            get; set;
        }

        public string WeltelinID
        {
            get; set;
        }

        public string SPMoCode { get; set; }

        public string SNILS_MR { get; set; }

        public string ENP { get; set; }
        public string Comment { get;set; }
        #endregion

        public Attachment() { }

        public Attachment(string rKey) : this()
        {
            routingKey = rKey;
        }

        #region IMessageObject
        public string TypeName {
            get { return "Attachment"; }
        }

        public IDictionary<string, object> GetJsonObject()
        {
            // The concrete type matters: AttachmentCancel casts this result back to
            // XmlSerializableDictionary, so returning another IDictionary would break that cast.
            var result = new IXRARIX.XmlSerializers.XmlSerializableDictionary<string, object>();
            if (!string.IsNullOrEmpty(PolSeries))
                result["PolSeries"] = PolSeries;

            if (!string.IsNullOrEmpty(PolNumber))
                result["PolNumber"] = PolNumber;

            // LastName and FirstName are written even when null, so the keys exist for
            // FillFromJsonObject, which reads them without a check.
            result["LastName"] = LastName;
            result["FirstName"] = FirstName;

            if (!string.IsNullOrEmpty(FatherName))
                result["FatherName"] = FatherName;

            // Only the date part survives, as dd.MM.yyyy text; for example 5 March 1990 becomes
            // "05.03.1990", and FillFromJsonObject parses the same pattern.
            result["Birthday"] = Birthday.ToString("dd.MM.yyyy");
            result["Sex"] = Sex;

            if (!string.IsNullOrEmpty(SNILS))                                
                result["SNILS"] = SNILS;

            if (!string.IsNullOrEmpty(DocNumber))
                result["DocNumber"] = DocNumber;

            // An int? that has a value boxes as a plain int, so the (int) cast in
            // FillFromJsonObject unboxes it without error.
            if (Area.HasValue)
                result["Area"] = Area;

            if (!string.IsNullOrEmpty(Code))
                result["Code"] = Code;

            
            if (RequestDate != null)
                result["RequestDate"] = RequestDate.Value.ToString("dd.MM.yyyy");

            result["AttachDate"] = AttachDate.ToString("dd.MM.yyyy");

            if (!string.IsNullOrEmpty(RequestNumber))
                result["RequestNumber"] = RequestNumber;

            // MoCode is written even when null, since FillFromJsonObject requires the key.
            result["MoCode"] = MoCode;

            if (!string.IsNullOrEmpty(SmoCode))
                result["SmoCode"] = SmoCode;

            // The three int codes are always written, and 0 is written like any other value.
            result["MoType"] = MoType;
            result["Cause"] = Cause;
            result["AttachmentType"] = AttachmentType;

            if (!string.IsNullOrEmpty(AttachmentID))
                result["AttachmentID"] = AttachmentID;
            if (!string.IsNullOrEmpty(DetachedID))
                result["DetachedID"] = DetachedID;
            if (!string.IsNullOrEmpty(WeltelinID))
                result["WeltelinID"] = WeltelinID;
            if (!string.IsNullOrEmpty(Comment))
                result["Comment"] = Comment;

            return result;
        }

        /// <summary>
        /// Keys read without a check (LastName, FirstName, Birthday, Sex, MoCode, MoType, Cause,
        /// AttachmentType) throw KeyNotFoundException when absent, and the int casts
        /// throw if the value was boxed as another numeric type.
        /// </summary>
        public void FillFromJsonObject(IDictionary<string, object> obj)
        {
            // Optional keys that are absent leave their property unchanged, so filling an instance
            // that already holds data can keep its old values.
            if (obj.ContainsKey("PolSeries"))
                PolSeries = (string)obj["PolSeries"];

            if (obj.ContainsKey("PolNumber"))
                PolNumber = (string)obj["PolNumber"];

            LastName = (string)obj["LastName"];
            FirstName = (string)obj["FirstName"];

            if (obj.ContainsKey("FatherName"))
                FatherName = (string)obj["FatherName"];

            // ParseExact with a null provider uses the current culture, but the pattern has only
            // digits and literal dots, so "05.03.1990" reads back as 5 March 1990; any other shape
            // throws FormatException.
            Birthday = DateTime.ParseExact((string)obj["Birthday"], "dd.MM.yyyy", null);
            Sex = (int)obj["Sex"];

            if (obj.ContainsKey("SNILS"))
                SNILS = (string)obj["SNILS"];

            if (obj.ContainsKey("DocNumber"))
                DocNumber = (string)obj["DocNumber"];

            if (obj.ContainsKey("Area"))
                Area = (int)  obj["Area"];

            if (obj.ContainsKey("AreaID"))
                AreaID = (string)obj["AreaID"];

            if (obj.ContainsKey("Code"))
                Code = (string)obj["Code"];

            if (obj.ContainsKey("RequestDate"))
                RequestDate = DateTime.ParseExact((string)obj["RequestDate"], "dd.MM.yyyy", null);

            // GetJsonObject always writes AttachDate, but here it is read only when present; when
            // absent, a new instance keeps default(DateTime).
            if(obj.ContainsKey("AttachDate"))
                AttachDate = DateTime.ParseExact((string)obj["AttachDate"], "dd.MM.yyyy", null);

            if (obj.ContainsKey("RequestNumber"))
                RequestNumber = (string)obj["RequestNumber"];

            MoCode = (string)obj["MoCode"];

            if (obj.ContainsKey("SmoCode"))
                SmoCode = (string)obj["SmoCode"];

            MoType = (int)obj["MoType"];
            Cause = (int)obj["Cause"];
            AttachmentType = (int)obj["AttachmentType"];
            // GetJsonObject leaves AttachmentID out when it is empty, so it is read only when
            // present.
            if (obj.ContainsKey("AttachmentID"))
                AttachmentID = (string)obj["AttachmentID"];

            if (obj.ContainsKey("DetachedID"))
                DetachedID = (string)obj["DetachedID"];

            if (obj.ContainsKey("WeltelinID"))
                WeltelinID = (string)obj["WeltelinID"];

            if (obj.ContainsKey("SPMoCode"))
                SPMoCode = (string)obj["SPMoCode"];

            if (obj.ContainsKey("ENP"))
                ENP = (string)obj["ENP"];

            if (obj.ContainsKey("SNILS_MR"))
                SNILS_MR = (string)obj["SNILS_MR"];
        }



        /// <summary>
        /// Explicit implementation: RoutingKey can be reached only through an IRoutedObject
        /// reference, not on Attachment itself.
        /// </summary>
        string IRoutedObject.RoutingKey
        {
            get
            {
                return routingKey;
            }
            set
            {
                routingKey = value;
            }
        }

        private string answerTo;
        /// <summary>
        /// AnswerTo is also explicit, while ReplyTo below is a public auto property; none of the
        /// three routing values goes into the dictionary.
        /// </summary>
        string IRoutedObject.AnswerTo
        {
            get
            {
                return answerTo;
            }
            set
            {
                answerTo = value;
            }
        }
        public string ReplyTo
        {
            get; set;
        }

        #endregion
    }
}
