/*
 * Turns one imported JSON message about a person's attachment into database changes and a list of
 * outgoing records. The single method deserializes the import object's content and branches on its
 * object type: "Attachment" finds or creates the insured person and saves a new attachment with
 * its data files, "AttachmentsRequest" reads back that person's stored attachments, and
 * "AttachmentCancel" deletes a matching attachment and records the cancellation. Each branch finds
 * the person through the same cascade of single-row queries (policy, then name and birthday on two
 * entities, then SNILS), under a named lock keyed by the person's identifying fields. Any
 * exception inside the try replaces the collected records with one error record, and the importing
 * flag set on entry is cleared in the closing finally.
 */
using System;
using System.Web.Script.Serialization;

namespace Attachments
{
    /// <summary>
    /// Handler class whose only member is ImportAttachments; it keeps no fields, so every piece of
    /// state lives in that method's locals, and the instance itself matters only where it is passed
    /// to AttachmentChecks.Check in the attachment branch.
    /// </summary>
    internal sealed class AttachmentImporter :
        ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Returns the outgoing records for one import object: for an attachment, an optional
        /// detach notice, the reply and an optional SMO notice; for an attachments request, the
        /// filled request; for a cancellation, notices and the cancel record; after any exception
        /// inside the try, a single error record; and an empty list when the object type matches
        /// none of the three names. Every record added must convert to ProcessItem2, since the list
        /// is typed that way.
        /// </summary>
        public global::System.Collections.Generic.List<ProcessItem2>
            ImportAttachments(
                global::IXRARIX.Entities.PROCESS_IMPORT_OBJECT importObject)
        {
            // Fetched before the try block opens, so an exception from this call propagates
            // straight to the caller instead of becoming an error record, and the importing flag
            // has not been set yet. The same call is made again later, when the attachment's
            // incoming data file stores the raw bytes.
            byte[] content
                = AppServices.ImportObjects.GetContent(
                    importObject,
                    false);
            // One serializer serves the whole call: it parses the incoming JSON and later writes
            // the detach notice, the reply and the SMO record into outgoing data files, so the
            // raised length limit below applies to reading and writing alike.
            JavaScriptSerializer serializer
                = new JavaScriptSerializer();
            // Raises the serializer's maximum JSON length to 20971520 before any deserialize or
            // serialize call; JavaScriptSerializer rejects text longer than its limit, and such a
            // rejection inside the try becomes an error record.
            AppServices.JsonSettings.SetMaxJsonLength(serializer, 20971520);
            // Assigned inside the try from the deserialized content and then handed to whichever
            // loader matches the object type; it is not used after the branches.
            global::System.Collections.Generic.IDictionary<string, object>
                values;
            // Collects the outgoing records in the order the branches add them; the catch clears
            // it, so a failing import never returns a partial mix of notices together with the
            // error record.
            global::System.Collections.Generic.List<ProcessItem2> result
                = new global::System.Collections.Generic.List<ProcessItem2>();

            // Default id echoed by the attachment reply and by the error record. The attachment
            // branch replaces it with a non-empty MIS attachment id, and the cancel branch with a
            // non-empty cancel message id; the error record uses whichever value was current when
            // the exception was thrown.
            string messageId
                = AppServices.FieldValues.AsString(
                    AppServices.ImportObjectFields.MessageId(importObject));
            // Set just before the try so that the finally at the end of the method pairs it with
            // SetImporting(false) whether the import succeeds, throws or matches no branch.
            AppServices.ImportContext.SetImporting(true);
            try
            {
                // Decodes the bytes with the default text encoding and deserializes the text; the
                // cast expects the top-level JSON value to come back as a string-keyed dictionary,
                // and any other result makes the cast throw, which the catch turns into an error
                // record.
                values
                    = (global::System.Collections.Generic.IDictionary<
                        string, object>)
                        AppServices.JsonReader.Deserialize(
                            serializer,
                            AppServices.TextDecoding.GetString(
                                AppServices.TextEncodings.GetDefault(), content));
                // The object type is read from the import object, not from the parsed JSON, and
                // picks the branch; a value equal to none of "Attachment", "AttachmentsRequest"
                // and "AttachmentCancel" skips every branch and the method returns the empty list.
                string objectType
                    = AppServices.FieldValues.AsString(
                        AppServices.ImportObjectFields.ObjectType(importObject));
                // Attachment branch: find or create the person, add the new attachment and its
                // incoming file, optionally detach an earlier attachment, build replies, then save
                // everything in one process while the lock is held.
                if (AppServices.StringChecks.AreEqual(objectType, "Attachment"))
                {
                    // This record is both the source of the new attachment's values and, when an
                    // SMO code is found near the end, an outgoing record itself.
                    AttachmentRecord record = new AttachmentRecord();
                    // Fills the record's properties from the deserialized dictionary; every later
                    // read in this branch goes through the record, not the dictionary.
                    AppServices.AttachmentRecordLoader.Load(record, values);
                    // The lock key joins seven identifying values with single spaces, in order
                    // policy series, policy number, surname, first name, patronymic, birthday and
                    // SNILS; for series S, number N and names A, B, C the key starts "S N A B C"
                    // followed by the birthday and SNILS. Two messages with identical values for
                    // all seven share one key and therefore one lock.
                    string lockKey
                        = AppServices.TextFormatting.Format(
                            "{0} {1} {2} {3} {4} {5} {6}",
                            new object[] {
                                AppServices.AttachmentRecordStrings.PolicySeries(record),
                                AppServices.AttachmentRecordStrings.PolicyNumber(record),
                                AppServices.AttachmentRecordStrings.Surname(record),
                                AppServices.AttachmentRecordStrings.FirstName(record),
                                AppServices.AttachmentRecordStrings.Patronymic(record),
                                AppServices.AttachmentRecordDates.Birthday(record),
                                AppServices.AttachmentRecordStrings.Snils(record) });
                    // The lock itself is entered further down, inside this try, and released by
                    // this try's finally, so the key must already exist before this point.
                    try
                    {
                        // A non-empty MIS attachment id from the record overrides the import
                        // object's message id; the new value is what the reply and any later error
                        // record carry.
                        if (!AppServices.TextChecks.IsEmpty(
                                AppServices.AttachmentRecordStrings.MisAttachmentId(record)))
                            messageId
                                = AppServices.AttachmentRecordStrings.MisAttachmentId(record);
                        // Stays null unless the record has a policy series, in which case the
                        // lookup cascade starts with a policy search; a policy number given
                        // without a series never triggers that search.
                        var policyQuery = (EntityQuery)null;
                        // A single condition-group variable is reused: the policy query keeps this
                        // instance, and each later query is given a fresh group assigned to the
                        // same variable, so conditions never leak from one query into another.
                        var conditions = new ConditionGroups.ConditionGroup();
                        // The whole policy search is gated on a non-empty series; the inner check
                        // below repeats the series test before adding the series condition.
                        if (!AppServices.TextChecks.IsEmpty(
                                AppServices.AttachmentRecordStrings.PolicySeries(record)))
                        {
                            // Policy search on INSURED_POLICY, limited to one row; it selects the
                            // insured reference, so the returned cell can be used directly as an
                            // INSURED id like the other steps' results.
                            policyQuery = new EntityQuery();
                            AppServices.QuerySetup.SetEntityName(
                                policyQuery, "IES.INSURED_POLICY");
                            // Top = 1 on every lookup query means each step yields at most one
                            // row, and only the first cell of that row is read later.
                            policyQuery.Top = 1;
                            // The series condition is added only for a non-null series that is not
                            // equal to the empty string; it compares through the INSURED_POLICY to
                            // POLICY path.
                            if (AppServices.AttachmentRecordStrings.PolicySeries(record) != (object)(null)
                                && AppServices.StringChecks.AreNotEqual(
                                    AppServices.AttachmentRecordStrings.PolicySeries(record),
                                    string.Empty))
                            {
                                AppServices.ConditionGroupItems.Add(
                                    conditions,
                                    new FieldConditions.BinaryCondition(
                                        new global::GEst.Expression.Path(
                                            new EntityModel.EntityField[] {
                                                global::IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                                                global::IXRARIX.Entities.POLICY.siaSeries }),
                                        new ConstantValue(
                                            AppServices.AttachmentRecordStrings.PolicySeries(record))));
                            }
                            // The number condition is added in every case inside this block, even
                            // when the record's policy number is null, and is combined in the same
                            // group as the series condition.
                            AppServices.ConditionGroupItems.Add(
                                conditions,
                                new FieldConditions.BinaryCondition(
                                    new global::GEst.Expression.Path(
                                        new EntityModel.EntityField[] {
                                            global::IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                                            global::IXRARIX.Entities.POLICY.siaNumber }),
                                    new ConstantValue(
                                        AppServices.AttachmentRecordStrings.PolicyNumber(record))));
                            // The finished group becomes the query's condition; the variable is
                            // reassigned to new groups below without affecting this query.
                            policyQuery.Condition = conditions;
                            policyQuery.SelectField
                                = global::IXRARIX.Entities.INSURED_POLICY.sipInsured;
                        }
                        // Second step of the cascade: INSURED rows matched on the full-name field
                        // and birthday, selecting the insured id; it runs only when the policy
                        // step is absent or returns nothing.
                        var insuredQuery = new EntityQuery();
                        AppServices.QuerySetup.SetEntityName(insuredQuery, "IES.INSURED");
                        insuredQuery.Top = 1;
                        // The full name joins surname, first name and patronymic with U+00A0
                        // no-break spaces and then turns every ё into е; for parts "Аё", "Бё" and
                        // "В" the result is "Ае", no-break space, "Бе", no-break space, "В". The
                        // same string is compared with both INSURED.siaFIO and
                        // INSURED_POLICY.siaFIO below.
                        var fullName
                            = AppServices.TextReplacing.Replace(
                                AppServices.TextFormatting.Format(
                                    "{1}{0}{2}{0}{3}",
                                    new object[] {
                                        '\u00A0',
                                        AppServices.AttachmentRecordStrings.Surname(record),
                                        AppServices.AttachmentRecordStrings.FirstName(record),
                                        AppServices.AttachmentRecordStrings.Patronymic(record)
                                    }),
                                'ё',
                                'е');
                        // Fresh group so the name and birthday conditions are not added to the
                        // policy conditions held by policyQuery.
                        conditions = new ConditionGroups.ConditionGroup();
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED.siaFIO,
                                new ConstantValue(fullName)));
                        // Birthday is compared as the record provides it, alongside the full name,
                        // so both must match for a row to be returned.
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED.siaBirthday,
                                new ConstantValue(
                                    AppServices.AttachmentRecordDates.Birthday(record))));
                        insuredQuery.Condition = conditions;
                        insuredQuery.SelectField
                            = global::IXRARIX.Entities.INSURED.siaInsuredID;
                        // Third step: the same full name and birthday matched against fields
                        // stored on INSURED_POLICY, selecting the insured reference; it runs only
                        // when the INSURED step also returns nothing.
                        var insuredPolicyQuery = new EntityQuery();
                        AppServices.QuerySetup.SetEntityName(
                            insuredPolicyQuery, "IES.INSURED_POLICY");
                        insuredPolicyQuery.Top = 1;
                        conditions = new ConditionGroups.ConditionGroup();
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED_POLICY.siaFIO,
                                new ConstantValue(fullName)));
                        // The birthday condition here uses the INSURED_POLICY field named
                        // siaBirhday, the counterpart of INSURED.siaBirthday in the step above.
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED_POLICY.siaBirhday,
                                new ConstantValue(
                                    AppServices.AttachmentRecordDates.Birthday(record))));
                        insuredPolicyQuery.Condition = conditions;
                        insuredPolicyQuery.SelectField
                            = global::IXRARIX.Entities.INSURED_POLICY.sipInsured;
                        // Fourth step, built only for a SNILS that matches the expected pattern
                        // and passes SnilsChecks.IsValid; otherwise it stays null and the cascade
                        // ends after three steps.
                        var snilsQuery = (EntityQuery)null;
                        // The pattern demands three digits, a hyphen, three digits, a hyphen,
                        // three digits, one space and two digits, as in "123-456-789 01"; an empty
                        // SNILS or any other shape skips the SNILS step without raising an error.
                        if (!AppServices.TextChecks.IsEmpty(
                                AppServices.AttachmentRecordStrings.Snils(record))
                            && AppServices.StringChecks.IsMatch(
                                AppServices.AttachmentRecordStrings.Snils(record),
                                "^[0-9]{3}-[0-9]{3}-[0-9]{3} [0-9]{2}$"))
                        {
                            // Splitting on the space and hyphen separators turns "123-456-789 01"
                            // into "123", "456", "789" and "01"; because the pattern check above
                            // fixed the shape, the four indexes read below are always present and
                            // each part is all digits.
                            string[] snilsParts
                                = AppServices.TextSplitting.Split(
                                    AppServices.AttachmentRecordStrings.Snils(record),
                                    new char[] {
                                        ' ', ' ', '-', '-', });
                            // Parsing drops leading zeros, so a part "001" reaches the check as 1;
                            // when SnilsChecks.IsValid rejects the four numbers, snilsQuery stays
                            // null and the SNILS step is skipped.
                            if (AppServices.SnilsChecks.IsValid(
                                    AppServices.NumberParsing.ToInt32(snilsParts[0]),
                                    AppServices.NumberParsing.ToInt32(snilsParts[1]),
                                    AppServices.NumberParsing.ToInt32(snilsParts[2]),
                                    AppServices.NumberParsing.ToInt32(snilsParts[3])))
                            {
                                // The SNILS step compares the text exactly as received, hyphens
                                // and space included, against INSURED.siaSNILS and selects the
                                // insured id.
                                snilsQuery = new EntityQuery();
                                AppServices.QuerySetup.SetEntityName(snilsQuery, "IES.INSURED");
                                snilsQuery.Top = 1;
                                // This query gets a single condition rather than a group, since
                                // SNILS is the only criterion.
                                snilsQuery.Condition
                                    = new FieldConditions.BinaryCondition(
                                        global::IXRARIX.Entities.INSURED.siaSNILS,
                                        new ConstantValue(
                                            AppServices.AttachmentRecordStrings.Snils(record)));
                                snilsQuery.SelectField
                                    = global::IXRARIX.Entities.INSURED.siaInsuredID;
                            }
                        }
                        // Entered only after all four queries are built; from here until the
                        // finally below, lookup, creation of a new insured and the final save all
                        // run while this key is held.
                        NamedLocks.Enter(lockKey);
                        // Holds the rows from the first step that returns anything; each later
                        // step runs only while this is null or empty, so the steps form a strict
                        // fallback chain.
                        var rows
                            = (global::System.Collections.Generic.List<object[]>)null;
                        // Step one runs only when a policy series produced a query.
                        if ((object)(policyQuery) != (object)(null))
                        {
                            rows = AppServices.QueryRunner.Execute(policyQuery);
                        }
                        // Step two: name and birthday on INSURED, tried when step one was skipped
                        // or found nothing.
                        if ((object)(rows) == (object)(null) || (rows).Count == 0)
                        {
                            rows = AppServices.QueryRunner.Execute(insuredQuery);
                        }
                        // Step three: name and birthday on INSURED_POLICY, tried when both earlier
                        // steps found nothing.
                        if ((object)(rows) == (object)(null) || (rows).Count == 0)
                        {
                            rows = AppServices.QueryRunner.Execute(insuredPolicyQuery);
                        }
                        // Step four runs only when the SNILS was well formed and valid and all
                        // earlier steps found nothing.
                        if ((object)(snilsQuery) != (object)(null))
                        {
                            if ((object)(rows) == (object)(null) || (rows).Count == 0)
                            {
                                rows = AppServices.QueryRunner.Execute(snilsQuery);
                            }
                        }
                        // Becomes either the stored person found by the cascade or a new person
                        // built from the record; everything after the if/else treats both the same
                        // way.
                        var insured = (global::IXRARIX.Entities.INSURED)null;
                        // The first cell of the first row is the insured id, because every query
                        // in the cascade selects either INSURED_POLICY.sipInsured or
                        // INSURED.siaInsuredID.
                        if ((object)(rows) != (object)(null) && (rows).Count > 0)
                        {
                            // Loads the INSURED entity by that id; the cast expects the loader to
                            // return that entity type for the "IES.INSURED" name.
                            insured
                                = (global::IXRARIX.Entities.INSURED)
                                    AppServices.EntityLoader.Load(
                                        "IES.INSURED",
                                        AppServices.QueryRows.GetValue(rows, 0, 0));
                            // A fresh path selector, together with the load paths added below,
                            // decides which related data the Refresh call brings in; all paths
                            // must be added before Refresh runs for them to take effect.
                            AppServices.EntityPathSelection.SetSelector(
                                insured,
                                new SortSpecifications.PathSelector());
                            // The attachment fields loaded here are the ones the
                            // previous-attachment search and the detach notice read later: attach
                            // and creation dates, MO type, attachment type, MIS id, MO and
                            // detach-MO codes, request number, code, request date and cause.
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaAttachDate }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaDateCreate }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sichMoType }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sichAttacmentType }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaMisAttachmentID }));
                            // Both the MO and the detach MO are loaded through to their MCOD code,
                            // which is what the detach notice reads from the previous attachment's
                            // MO.
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sipMo,
                                        global::IXRARIX.Entities.F003_MO.siaMCOD }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sipDetachMo,
                                        global::IXRARIX.Entities.F003_MO.siaMCOD }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaRequestNumber }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaCode }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaRequestDate }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sichCause }));
                            // The actual policy's SMO code, policy series, policy number and
                            // document number are loaded for the SMO check near the end of the
                            // branch and for the policy fields of a detach notice.
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sipActualInsuredPolicy,
                                        global::IXRARIX.Entities.INSURED_POLICY.sipSMO,
                                        global::IXRARIX.Entities.F002_SMO.siaSMOCOD }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sipActualInsuredPolicy,
                                        global::IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                                        global::IXRARIX.Entities.POLICY.siaSeries }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sipActualInsuredPolicy,
                                        global::IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                                        global::IXRARIX.Entities.POLICY.siaNumber }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sipActualInsuredPolicy,
                                        global::IXRARIX.Entities.INSURED_POLICY.sipDocument,
                                        global::IXRARIX.Entities.DOCUMENT.siaDocNumber }));
                            // The insured's own SNILS is loaded because a detach notice copies it
                            // from the previous attachment's insured.
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    (PathOperand)
                                        global::IXRARIX.Entities.INSURED.siaSNILS));
                            // The sex reference is loaded with every one of its fields through
                            // PathOperand.AllFields.
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sipSex,
                                        PathOperand.AllFields }));
                            // Reloads the found insured with the selector and paths set above, so
                            // the collections and references read later reflect stored data.
                            AppServices.EntityRefreshing.Refresh(insured);
                        }
                        else
                        {
                            // No step found the person, so a new INSURED entity is created; unlike
                            // the cancel branch, an unknown person is not an error here.
                            insured
                                = (global::IXRARIX.Entities.INSURED)
                                    AppServices.EntityCreation.Create("IES.INSURED", true);
                            // Surname, first name, birthday and SNILS are copied as they arrive,
                            // even when null; the patronymic alone is set only when it is
                            // non-null.
                            AppServices.StringFieldValues.Set(
                                AppServices.InsuredStringFields.Surname(insured),
                                AppServices.AttachmentRecordStrings.Surname(record));
                            AppServices.StringFieldValues.Set(
                                AppServices.InsuredStringFields.FirstName(insured),
                                AppServices.AttachmentRecordStrings.FirstName(record));
                            if (AppServices.AttachmentRecordStrings.Patronymic(record) != (object)(null))
                            {
                                AppServices.StringFieldValues.Set(
                                    AppServices.InsuredStringFields.Patronymic(insured),
                                    AppServices.AttachmentRecordStrings.Patronymic(record));
                            }
                            // The birthday is copied unchanged, so the new person is stored with
                            // the same value that the name-and-birthday lookups compared against.
                            AppServices.DateFieldValues.Set(
                                AppServices.InsuredDateFields.Birthday(insured),
                                AppServices.AttachmentRecordDates.Birthday(record));
                            // SNILS is stored as received, whether or not it passed the pattern
                            // and validity checks that gate the SNILS lookup.
                            AppServices.StringFieldValues.Set(
                                AppServices.InsuredStringFields.Snils(insured),
                                AppServices.AttachmentRecordStrings.Snils(record));
                            // Sex is resolved in the V005_SEX dictionary by the record's numeric
                            // sex value, within the new insured's session; the cast expects the
                            // dictionary to return that entity type.
                            AppServices.InsuredSexLink.Set(
                                insured,
                                (global::IXRARIX.Entities.V005_SEX)
                                    AppServices.Dictionaries.Find(
                                        AppServices.EntitySessions.Get(insured),
                                        "IES.V005_SEX",
                                        AppServices.AttachmentRecordNumbers.Sex(record)));
                            // Every newly created insured gets state 1; a person found by the
                            // lookup keeps whatever state is stored.
                            AppServices.NumberFieldValues.Set(
                                AppServices.InsuredNumberFields.State(insured),
                                1);
                        }
                        // Attachment methods 5 and 6 are exempt from the date rule; every other
                        // method that has a request date must have at least two working days
                        // between the request date and the attach date, as counted by the standard
                        // calendar.
                        if (AppServices.AttachmentRecordNumbers.AttachmentMethod(record) != 5
                            && AppServices.AttachmentRecordNumbers.AttachmentMethod(record) != 6)
                        {
                            var requestDate
                                = AppServices.AttachmentRecordOptionalDates.RequestDate(record);
                            if (requestDate.HasValue)
                            {
                                // A working-day count of 1 throws and a count of 2 passes; the
                                // message says the application and registration dates must be at
                                // least two working days apart. It fires before the attachment is
                                // added, and the catch turns it into an error record.
                                if (AppServices.WorkingDays.Count(
                                        WorkCalendars.CalendarKind.Standard,
                                        requestDate.Value,
                                        AppServices.AttachmentRecordDates.AttachDate(record))
                                    < 2)
                                    throw new global::System.Exception(
                                        "Между датами заявления и регистрации должно быть не меньше двух рабочих дней");
                            }
                        }
                        // The new attachment is added straight into the insured's collection, so
                        // it is already a member when the previous-attachment search below
                        // iterates that collection and has to skip it.
                        var attachmentInfo
                            = (global::IXRARIX.Entities.ATTACHMENT_INFO)
                                AppServices.EntityCollections.AddNew(
                                    AppServices.InsuredCollections.AttachmentInfos(insured));
                        // The area is optional: the reference is set by id only when the record
                        // carries one.
                        var areaId
                            = AppServices.AttachmentRecordOptionalNumbers.AreaId(record);
                        if (areaId.HasValue)
                        {
                            AppServices.ReferenceFieldValues.Set(
                                AppServices.AttachmentReferenceFields.Area(attachmentInfo),
                                areaId.Value);
                        }
                        // Attach date, attachment kind and attachment method are always copied;
                        // the kind decides below whether an earlier attachment is looked for.
                        AppServices.DateFieldValues.Set(
                            AppServices.AttachmentDateFields.AttachDate(attachmentInfo),
                            AppServices.AttachmentRecordDates.AttachDate(record));
                        AppServices.NumberFieldValues.Set(
                            AppServices.AttachmentNumberFields.AttachmentKind(attachmentInfo),
                            AppServices.AttachmentRecordNumbers.AttachmentKind(record));
                        AppServices.NumberFieldValues.Set(
                            AppServices.AttachmentNumberFields.AttachmentMethod(attachmentInfo),
                            AppServices.AttachmentRecordNumbers.AttachmentMethod(record));
                        // Code, request number, note, site code, doctor code and doctor SNILS are
                        // each set only when non-null, so an absent value leaves the new
                        // attachment's field unset rather than writing null.
                        if (AppServices.AttachmentRecordStrings.Code(record) != (object)(null))
                        {
                            AppServices.StringFieldValues.Set(
                                AppServices.AttachmentStringFields.Code(attachmentInfo),
                                AppServices.AttachmentRecordStrings.Code(record));
                        }
                        // The MO is resolved in the F003_MO dictionary by the record's MO code
                        // within the insured's session; the same code is later written onto the
                        // incoming file and the reply.
                        AppServices.AttachmentMoLinks.SetMo(
                            attachmentInfo,
                            (global::IXRARIX.Entities.F003_MO)
                                AppServices.Dictionaries.Find(
                                    AppServices.EntitySessions.Get(insured),
                                    "IES.F003_MO",
                                    AppServices.AttachmentRecordStrings.MoCode(record)));
                        // The MO type copied here is what the previous-attachment search compares
                        // against.
                        AppServices.NumberFieldValues.Set(
                            AppServices.AttachmentNumberFields.MoType(attachmentInfo),
                            AppServices.AttachmentRecordNumbers.MoType(record));
                        // The request date is read again here; unlike the working-day rule above,
                        // it is stored for every attachment method whenever present.
                        var recordRequestDate
                            = AppServices.AttachmentRecordOptionalDates.RequestDate(record);
                        if (recordRequestDate.HasValue)
                        {
                            AppServices.DateFieldValues.Set(
                                AppServices.AttachmentDateFields.RequestDate(attachmentInfo),
                                recordRequestDate.Value);
                        }
                        if (AppServices.AttachmentRecordStrings.RequestNumber(record) != (object)(null))
                        {
                            AppServices.StringFieldValues.Set(
                                AppServices.AttachmentStringFields.RequestNumber(attachmentInfo),
                                AppServices.AttachmentRecordStrings.RequestNumber(record));
                        }
                        // The MIS attachment id is set even when null; the cancel branch later
                        // finds its exact target by comparing this stored value.
                        AppServices.StringFieldValues.Set(
                            AppServices.AttachmentStringFields.MisAttachmentId(attachmentInfo),
                            AppServices.AttachmentRecordStrings.MisAttachmentId(record));
                        if (AppServices.AttachmentRecordStrings.Note(record) != (object)(null))
                        {
                            AppServices.StringFieldValues.Set(
                                AppServices.AttachmentStringFields.Note(attachmentInfo),
                                AppServices.AttachmentRecordStrings.Note(record));
                        }
                        if (AppServices.AttachmentRecordStrings.SiteCode(record) != (object)(null))
                        {
                            AppServices.StringFieldValues.Set(
                                AppServices.AttachmentStringFields.SiteCode(attachmentInfo),
                                AppServices.AttachmentRecordStrings.SiteCode(record));
                        }
                        if (AppServices.AttachmentRecordStrings.DoctorCode(record) != (object)(null))
                        {
                            AppServices.StringFieldValues.Set(
                                AppServices.AttachmentStringFields.DoctorCode(attachmentInfo),
                                AppServices.AttachmentRecordStrings.DoctorCode(record));
                        }
                        if (AppServices.AttachmentRecordStrings.DoctorSnils(record) != (object)(null))
                        {
                            AppServices.StringFieldValues.Set(
                                AppServices.AttachmentStringFields.DoctorSnils(attachmentInfo),
                                AppServices.AttachmentRecordStrings.DoctorSnils(record));
                        }
                        AppServices.AttachmentRecordStrings.Remark(record);
                        // The incoming data file holds the raw import bytes and links to the
                        // insured and the new attachment; the reply, detach and SMO files created
                        // below are added as children in its collection.
                        var dataFile
                            = (global::IXRARIX.Entities.ATTACHMENT_DATA_FILE)
                                AppServices.EntityCreation.Create(
                                    "IES.ATTACHMENT_DATA_FILE",
                                    true);
                        // References are built from the entity objects themselves, so they work
                        // for a newly created insured that has not been saved yet.
                        AppServices.DataFileInsuredLink.Set(
                            dataFile,
                            EntityReferences.ReferenceFactory.Create<IXRARIX.Entities.INSURED>(
                                insured,
                                null));
                        AppServices.DataFileAttachmentLink.Set(
                            dataFile,
                            EntityReferences.ReferenceFactory.Create<IXRARIX.Entities.ATTACHMENT_INFO>(
                                attachmentInfo,
                                null));
                        // The content is fetched again from the import object rather than reusing
                        // the bytes read at the start of the method.
                        AppServices.BinaryFieldValues.Set(
                            AppServices.DataFileContentFields.Content(dataFile),
                            AppServices.ImportObjects.GetContent(
                                importObject,
                                false));
                        // The file name is generated only after the links and content are set on
                        // the file.
                        AppServices.StringFieldValues.Set(
                            AppServices.DataFileNameFields.FileName(dataFile),
                            AppServices.DataFileNaming.CreateName(dataFile));
                        // Direction 0 and file kind 0 mark the incoming file; the outgoing files
                        // below use direction 1, with kind 1 for the detach notice and reply and
                        // kind 2 for the SMO file.
                        AppServices.NumberFieldValues.Set(
                            AppServices.DataFileNumberFields.Direction(dataFile),
                            0);
                        AppServices.NumberFieldValues.Set(
                            AppServices.DataFileNumberFields.FileKind(dataFile),
                            0);
                        // MO code and correlation id come from the record; in the reply branch
                        // below the correlation id is null by construction.
                        AppServices.StringFieldValues.Set(
                            AppServices.DataFileStringFields.MoCode(dataFile),
                            AppServices.AttachmentRecordStrings.MoCode(record));
                        AppServices.StringFieldValues.Set(
                            AppServices.DataFileStringFields.CorrelationId(dataFile),
                            AppServices.AttachmentRecordStrings.CorrelationId(record));
                        // A silent process named BLANK_PROCESS saves the insured first and then
                        // the incoming file; it runs only at the end of the branch, after any
                        // child files are attached, so an exception before that point leaves this
                        // process unrun.
                        var process
                            = new global::RaldaVia.Common.Process(
                                "BLANK_PROCESS");
                        AppServices.ProcessOptions.SetSilent(process, true);
                        // The insured is added before the data file, so the person and the new
                        // attachment in its collection come ahead of the file that references
                        // them.
                        AppServices.ProcessItems.Add(
                            process,
                            AppServices.ProcessItemFactory.Save(insured));
                        AppServices.ProcessItems.Add(
                            process,
                            AppServices.ProcessItemFactory.Save(dataFile));
                        // Replies and notices are produced only when the record has no correlation
                        // id; with one, the branch just saves the insured, the attachment and the
                        // incoming file and adds nothing to the result.
                        if (AppServices.AttachmentRecordStrings.CorrelationId(record) == (object)(null))
                        {
                            // Both stay null unless a qualifying earlier attachment is found, and
                            // the detach notice is built only when the previous attachment's kind
                            // is not 1.
                            var detachNotice = (AttachmentRecord)null;
                            var previousAttachment = (global::IXRARIX.Entities.ATTACHMENT_INFO)null;
                            // Only attachment kind 0 looks for a previous attachment, and only
                            // when the collection holds more than one item, meaning at least one
                            // besides the attachment just added.
                            if (AppServices.AttachmentRecordNumbers.AttachmentKind(record) == 0
                                && AppServices.CollectionSizes.Count(
                                    AppServices.InsuredCollections.AttachmentInfos(insured)) > 1)
                            {
                                // The collection is sorted on attach date with the flag true
                                // before scanning, so the first qualifying candidate in that order
                                // becomes the previous attachment.
                                AppServices.CollectionSorting.Sort(
                                    AppServices.InsuredCollections.AttachmentInfos(insured),
                                    new SortOrders.FieldSortOrder(
                                        new EntityModel.EntityField[] {
                                            global::IXRARIX.Entities.ATTACHMENT_INFO.siaAttachDate }),
                                    new bool[] {
                                        true });
                                // Enumeration runs inside try/finally so the enumerator is
                                // disposed even if a field read throws or the loop breaks early.
                                var enumerator
                                    = AppServices.CollectionEnumeration.GetEnumerator(
                                        AppServices.InsuredCollections.AttachmentInfos(insured));
                                try
                                {
                                    while (AppServices.EnumeratorSteps.MoveNext(enumerator))
                                    {
                                        var candidate
                                            = (global::IXRARIX.Entities.ATTACHMENT_INFO)
                                                enumerator.Current;
                                        // A candidate qualifies when it is a different object from
                                        // the new attachment, has the same MO type and has an
                                        // earlier attach date; the loop stops at the first such
                                        // candidate.
                                        if (!AppServices.ObjectComparison.AreSame(
                                                candidate,
                                                attachmentInfo)
                                            && AppServices.NumberFieldReaders.GetValue(
                                                    AppServices.AttachmentNumberFields.MoType(candidate))
                                                == AppServices.NumberFieldReaders.GetValue(
                                                    AppServices.AttachmentNumberFields.MoType(attachmentInfo))
                                            && AppServices.DateComparison.IsEarlier(
                                                AppServices.DateFieldReaders.GetValue(
                                                    AppServices.AttachmentDateFields.AttachDate(candidate)),
                                                AppServices.DateFieldReaders.GetValue(
                                                    AppServices.AttachmentDateFields.AttachDate(attachmentInfo))))
                                        {
                                            previousAttachment = candidate;
                                            break;
                                        }
                                    }
                                }
                                finally
                                {
                                    // The null check guards Dispose for the case where
                                    // GetEnumerator returned null.
                                    if ((enumerator) != (object)(null))
                                        enumerator.Dispose();
                                }
                                // A previous attachment of kind 1 gets neither a detach MO nor a
                                // detach notice; any other kind leads to both.
                                if ((object)(previousAttachment) != (object)(null)
                                    && AppServices.NumberFieldReaders.GetValue(
                                        AppServices.AttachmentNumberFields.AttachmentKind(previousAttachment))
                                        != 1)
                                {
                                    // The new attachment records the previous attachment's MO as
                                    // its detach MO before the checks and the save.
                                    AppServices.AttachmentMoLinks.SetDetachMo(
                                        attachmentInfo,
                                        AppServices.AttachmentMoReaders.Mo(previousAttachment));
                                    // The detach notice is constructed with the previous MO's
                                    // code; its MO code field then gets the new MO's code, while
                                    // the target MO code repeats the previous MO's code.
                                    detachNotice
                                        = new AttachmentRecord(
                                            AppServices.FieldValues.AsString(
                                                AppServices.MoFields.Code(
                                                    AppServices.AttachmentMoReaders.Mo(previousAttachment))));
                                    AppServices.AttachmentRecordStringSetters.SetMoCode(
                                        detachNotice,
                                        AppServices.AttachmentRecordStrings.MoCode(record));
                                    // Each detach notice gets a freshly generated GUID as its
                                    // message id, independent of the incoming message id.
                                    AppServices.AttachmentRecordStringSetters.SetMessageId(
                                        detachNotice,
                                        AppServices.Guids.NewGuid().ToString());
                                    // Attach date, birthday, names and sex come from the incoming
                                    // record; the attachment kind is fixed at 1 for the notice.
                                    AppServices.AttachmentRecordDateSetters.SetAttachDate(
                                        detachNotice,
                                        AppServices.AttachmentRecordDates.AttachDate(record));
                                    AppServices.AttachmentRecordNumberSetters.SetAttachmentKind(
                                        detachNotice,
                                        1);
                                    // Attachment method and MO type come from the previous
                                    // attachment, not from the new record.
                                    AppServices.AttachmentRecordNumberSetters.SetAttachmentMethod(
                                        detachNotice,
                                        AppServices.NumberFieldReaders.GetValue(
                                            AppServices.AttachmentNumberFields.AttachmentMethod(previousAttachment)));
                                    AppServices.AttachmentRecordStringSetters.SetTargetMoCode(
                                        detachNotice,
                                        AppServices.FieldValues.AsString(
                                            AppServices.MoFields.Code(
                                                AppServices.AttachmentMoReaders.Mo(previousAttachment))));
                                    AppServices.AttachmentRecordNumberSetters.SetMoType(
                                        detachNotice,
                                        AppServices.NumberFieldReaders.GetValue(
                                            AppServices.AttachmentNumberFields.MoType(previousAttachment)));
                                    AppServices.AttachmentRecordDateSetters.SetBirthday(
                                        detachNotice,
                                        AppServices.AttachmentRecordDates.Birthday(record));
                                    AppServices.AttachmentRecordStringSetters.SetSurname(
                                        detachNotice,
                                        AppServices.AttachmentRecordStrings.Surname(record));
                                    AppServices.AttachmentRecordStringSetters.SetFirstName(
                                        detachNotice,
                                        AppServices.AttachmentRecordStrings.FirstName(record));
                                    AppServices.AttachmentRecordNumberSetters.SetSex(
                                        detachNotice,
                                        AppServices.AttachmentRecordNumbers.Sex(record));
                                    // The patronymic is copied only when non-null, matching how
                                    // the new insured's patronymic is handled.
                                    if ((AppServices.AttachmentRecordStrings.Patronymic(record)) != (object)(null))
                                    {
                                        AppServices.AttachmentRecordStringSetters.SetPatronymic(
                                            detachNotice,
                                            AppServices.AttachmentRecordStrings.Patronymic(record));
                                    }
                                    // Request number, request date, code and MIS attachment id are
                                    // copied from the previous attachment only when its stored
                                    // fields are non-null.
                                    if (!AppServices.FieldChecks.IsNull(
                                            AppServices.AttachmentStringFields.RequestNumber(previousAttachment)))
                                    {
                                        AppServices.AttachmentRecordStringSetters.SetRequestNumber(
                                            detachNotice,
                                            AppServices.FieldValues.AsString(
                                                AppServices.AttachmentStringFields.RequestNumber(previousAttachment)));
                                    }
                                    if (!AppServices.FieldChecks.IsNull(
                                            AppServices.AttachmentDateFields.RequestDate(previousAttachment)))
                                    {
                                        // The stored request date is wrapped into a nullable date
                                        // because the notice's request date is optional.
                                        AppServices.AttachmentRecordOptionalDateSetters.SetRequestDate(
                                            detachNotice,
                                            new global::System.Nullable<global::System.DateTime>(
                                                AppServices.DateFieldReaders.GetValue(
                                                    AppServices.AttachmentDateFields.RequestDate(previousAttachment))));
                                    }
                                    if (!AppServices.FieldChecks.IsNull(
                                            AppServices.AttachmentStringFields.Code(previousAttachment)))
                                    {
                                        AppServices.AttachmentRecordStringSetters.SetCode(
                                            detachNotice,
                                            AppServices.FieldValues.AsString(
                                                AppServices.AttachmentStringFields.Code(previousAttachment)));
                                    }
                                    if (!AppServices.FieldChecks.IsNull(
                                            AppServices.AttachmentStringFields.MisAttachmentId(previousAttachment)))
                                    {
                                        AppServices.AttachmentRecordStringSetters.SetMisAttachmentId(
                                            detachNotice,
                                            AppServices.FieldValues.AsString(
                                                AppServices.AttachmentStringFields.MisAttachmentId(previousAttachment)));
                                    }
                                    // Policy data is copied only when the previous attachment's
                                    // insured has its actual-policy field loaded and that link is
                                    // non-null; the load state is checked before the link is read.
                                    if (AppServices.LoadStateChecks.IsLoaded(
                                            AppServices.FieldLoadStates.Get(
                                                AppServices.EntityLoadStates.Get(
                                                    AppServices.AttachmentInsuredLink.Get(previousAttachment)),
                                                global::IXRARIX.Entities.INSURED.sipActualInsuredPolicy))
                                        && AppServices.ActualPolicyLink.Get(
                                            AppServices.AttachmentInsuredLink.Get(previousAttachment))
                                            != (object)(null))
                                    {
                                        var actualPolicy
                                            = AppServices.ActualPolicyLink.Get(
                                                AppServices.AttachmentInsuredLink.Get(previousAttachment));
                                        // The policy series is optional and copied only when
                                        // non-null, while the policy number and document number
                                        // are copied as read.
                                        if (!AppServices.FieldChecks.IsNull(
                                                AppServices.PolicyFields.Series(
                                                    AppServices.PolicyLink.Get(actualPolicy))))
                                        {
                                            AppServices.AttachmentRecordStringSetters.SetPolicySeries(
                                                detachNotice,
                                                AppServices.FieldValues.AsString(
                                                    AppServices.PolicyFields.Series(
                                                        AppServices.PolicyLink.Get(actualPolicy))));
                                        }
                                        AppServices.AttachmentRecordStringSetters.SetPolicyNumber(
                                            detachNotice,
                                            AppServices.FieldValues.AsString(
                                                AppServices.PolicyFields.Number(
                                                    AppServices.PolicyLink.Get(actualPolicy))));
                                        AppServices.AttachmentRecordStringSetters.SetDocumentNumber(
                                            detachNotice,
                                            AppServices.FieldValues.AsString(
                                                AppServices.DocumentFields.Number(
                                                    AppServices.PolicyDocumentLink.Get(actualPolicy))));
                                    }
                                    // The SNILS is taken from the previous attachment's insured,
                                    // and only when that field is non-null.
                                    if (!AppServices.FieldChecks.IsNull(
                                            AppServices.InsuredStringFields.Snils(
                                                AppServices.AttachmentInsuredLink.Get(previousAttachment))))
                                    {
                                        AppServices.AttachmentRecordStringSetters.SetSnils(
                                            detachNotice,
                                            AppServices.FieldValues.AsString(
                                                AppServices.InsuredStringFields.Snils(
                                                    AppServices.AttachmentInsuredLink.Get(previousAttachment))));
                                    }
                                }
                            }
                            // Runs the attachment checks with this handler after the detach MO is
                            // set and before any reply file exists; an exception from them leaves
                            // the save process unrun and produces an error record.
                            AppServices.AttachmentChecks.Check(this, attachmentInfo);
                            // When a detach notice exists it is the first record in the result,
                            // ahead of the reply.
                            if ((object)(detachNotice) != (object)(null))
                            {
                                result.Add(detachNotice);
                                // A child file under the incoming data file, linked to the insured
                                // and the previous attachment, holding the detach notice.
                                var detachFile
                                    = (global::IXRARIX.Entities.ATTACHMENT_DATA_FILE)
                                        AppServices.EntityCollections.AddNew(
                                            AppServices.DataFileCollections.Get(dataFile));
                                AppServices.DataFileInsuredLink.Set(
                                    detachFile,
                                    EntityReferences.ReferenceFactory.Create<IXRARIX.Entities.INSURED>(
                                        insured,
                                        null));
                                AppServices.DataFileAttachmentLink.Set(
                                    detachFile,
                                    EntityReferences.ReferenceFactory.Create<IXRARIX.Entities.ATTACHMENT_INFO>(
                                        previousAttachment,
                                        null));
                                // The notice is serialized with the shared serializer and encoded
                                // with the default encoding, the same encoding used to decode the
                                // incoming content.
                                AppServices.BinaryFieldValues.Set(
                                    AppServices.DataFileContentFields.Content(detachFile),
                                    AppServices.TextEncoding.GetBytes(
                                        AppServices.TextEncodings.GetDefault(),
                                        AppServices.JsonWriter.Serialize(
                                            serializer,
                                            detachNotice)));
                                AppServices.StringFieldValues.Set(
                                    AppServices.DataFileNameFields.FileName(detachFile),
                                    AppServices.DataFileNaming.CreateName(detachFile));
                                // Direction 1 and file kind 1 mark an outgoing notice file.
                                AppServices.NumberFieldValues.Set(
                                    AppServices.DataFileNumberFields.Direction(detachFile),
                                    1);
                                AppServices.NumberFieldValues.Set(
                                    AppServices.DataFileNumberFields.FileKind(detachFile),
                                    1);
                                // The file's MO code is the detach notice's MO code, which was set
                                // to the new MO's code above.
                                AppServices.StringFieldValues.Set(
                                    AppServices.DataFileStringFields.MoCode(detachFile),
                                    AppServices.AttachmentRecordStrings.MoCode(detachNotice));
                            }
                            // The reply is always produced in this branch: a record addressed by
                            // the incoming MO code with attachment kind 0 and the message id
                            // chosen earlier.
                            var reply
                                = new AttachmentRecord(
                                    AppServices.AttachmentRecordStrings.MoCode(record));
                            AppServices.AttachmentRecordNumberSetters.SetAttachmentKind(reply, 0);
                            AppServices.AttachmentRecordStringSetters.SetMessageId(
                                reply,
                                messageId);
                            var replyRecord = reply;
                            // The reply follows any detach notice in the result.
                            result.Add(replyRecord);
                            // The reply file is a child of the incoming file, linked to the
                            // insured and the new attachment; no MO code or correlation id is set
                            // on it.
                            var replyFile
                                = (global::IXRARIX.Entities.ATTACHMENT_DATA_FILE)
                                    AppServices.EntityCollections.AddNew(
                                        AppServices.DataFileCollections.Get(dataFile));
                            AppServices.DataFileInsuredLink.Set(
                                replyFile,
                                EntityReferences.ReferenceFactory.Create<IXRARIX.Entities.INSURED>(
                                    insured,
                                    null));
                            AppServices.DataFileAttachmentLink.Set(
                                replyFile,
                                EntityReferences.ReferenceFactory.Create<IXRARIX.Entities.ATTACHMENT_INFO>(
                                    attachmentInfo,
                                    null));
                            // The reply is serialized and encoded exactly like the detach notice.
                            AppServices.BinaryFieldValues.Set(
                                AppServices.DataFileContentFields.Content(replyFile),
                                AppServices.TextEncoding.GetBytes(
                                    AppServices.TextEncodings.GetDefault(),
                                    AppServices.JsonWriter.Serialize(serializer, replyRecord)));
                            AppServices.StringFieldValues.Set(
                                AppServices.DataFileNameFields.FileName(replyFile),
                                AppServices.DataFileNaming.CreateName(replyFile));
                            // Direction 1 and kind 1, the same markings as the detach file.
                            AppServices.NumberFieldValues.Set(
                                AppServices.DataFileNumberFields.Direction(replyFile),
                                1);
                            AppServices.NumberFieldValues.Set(
                                AppServices.DataFileNumberFields.FileKind(replyFile),
                                1);
                            // An SMO record is produced only when the insured's actual policy
                            // links an SMO whose code is non-null; a newly created insured is
                            // checked the same way.
                            if (AppServices.ActualPolicyLink.Get(insured) != (object)(null)
                                && AppServices.PolicySmoLink.Get(
                                    AppServices.ActualPolicyLink.Get(insured)) != (object)(null)
                                && !AppServices.FieldChecks.IsNull(
                                    AppServices.SmoFields.Code(
                                        AppServices.PolicySmoLink.Get(
                                            AppServices.ActualPolicyLink.Get(insured)))))
                            {
                                // The incoming record itself is reused as the SMO record: it gains
                                // the SMO code and the message type "smo.attach.notice" and is
                                // added to the result after the reply.
                                AppServices.AttachmentRecordStringSetters.SetSmoCode(
                                    record,
                                    AppServices.FieldValues.AsString(
                                        AppServices.SmoFields.Code(
                                            AppServices.PolicySmoLink.Get(
                                                AppServices.ActualPolicyLink.Get(insured)))));
                                AppServices.ProcessItemSetters.SetCorrelationId(
                                    record,
                                    AppServices.AttachmentRecordStrings.CorrelationId(record));
                                AppServices.ProcessItemSetters.SetMessageType(
                                    record,
                                    "smo.attach.notice");
                                // The record object added here is the same one whose values filled
                                // the new attachment, now carrying the SMO code.
                                result.Add(record);
                                // The SMO file is linked only to the new attachment, not to the
                                // insured, and is marked direction 1 with file kind 2.
                                var smoFile
                                    = (global::IXRARIX.Entities.ATTACHMENT_DATA_FILE)
                                        AppServices.EntityCollections.AddNew(
                                            AppServices.DataFileCollections.Get(dataFile));
                                AppServices.DataFileAttachmentLink.Set(
                                    smoFile,
                                    EntityReferences.ReferenceFactory.Create<IXRARIX.Entities.ATTACHMENT_INFO>(
                                        attachmentInfo,
                                        null));
                                // The serialized content includes the SMO code and message type
                                // set just above, since serialization happens after those setters.
                                AppServices.BinaryFieldValues.Set(
                                    AppServices.DataFileContentFields.Content(smoFile),
                                    AppServices.TextEncoding.GetBytes(
                                        AppServices.TextEncodings.GetDefault(),
                                        AppServices.JsonWriter.Serialize(serializer, record)));
                                AppServices.StringFieldValues.Set(
                                    AppServices.DataFileNameFields.FileName(smoFile),
                                    AppServices.DataFileNaming.CreateName(smoFile));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.DataFileNumberFields.Direction(smoFile),
                                    1);
                                AppServices.NumberFieldValues.Set(
                                    AppServices.DataFileNumberFields.FileKind(smoFile),
                                    2);
                                // MO code and correlation id on the SMO file come from the record,
                                // as on the incoming file.
                                AppServices.StringFieldValues.Set(
                                    AppServices.DataFileStringFields.MoCode(smoFile),
                                    AppServices.AttachmentRecordStrings.MoCode(record));
                                AppServices.StringFieldValues.Set(
                                    AppServices.DataFileStringFields.CorrelationId(smoFile),
                                    AppServices.AttachmentRecordStrings.CorrelationId(record));
                            }
                        }
                        // Runs the process that saves the insured and the incoming file, with any
                        // child files added under it, while the lock is still held.
                        AppServices.ProcessRunner.Run(process);
                    }
                    finally
                    {
                        // Released even when any step after the try began throws; the exception
                        // then continues to the outer catch.
                        NamedLocks.Exit(lockKey);
                    }
                }
                else if (AppServices.StringChecks.AreEqual(objectType, "AttachmentsRequest"))
                {
                    // Read-only branch: it finds the person and lists their stored attachments
                    // without creating, changing or saving anything.
                    AttachmentsRequest request
                        = new AttachmentsRequest();
                    // Fills the request from the deserialized dictionary; its identifying fields
                    // drive the lock key and the lookup cascade below.
                    AppServices.AttachmentsRequestLoader.Load(request, values);
                    // Same seven-value lock key as the attachment branch, built from the request's
                    // fields, so a request and an attachment for the same values wait on the same
                    // key.
                    string lockKey
                        = AppServices.TextFormatting.Format(
                            "{0} {1} {2} {3} {4} {5} {6}",
                            new object[] {
                                AppServices.AttachmentsRequestStrings.PolicySeries(request),
                                AppServices.AttachmentsRequestStrings.PolicyNumber(request),
                                AppServices.AttachmentsRequestStrings.Surname(request),
                                AppServices.AttachmentsRequestStrings.FirstName(request),
                                AppServices.AttachmentsRequestStrings.Patronymic(request),
                                AppServices.AttachmentsRequestDates.Birthday(request),
                                AppServices.AttachmentsRequestStrings.Snils(request)
                            });
                    try
                    {
                        // The same four-step lookup as the attachment branch, built from the
                        // request's fields; the policy step again exists only when a series is
                        // present.
                        var policyQuery = (EntityQuery)null;
                        var conditions = new ConditionGroups.ConditionGroup();
                        if (!AppServices.TextChecks.IsEmpty(
                                AppServices.AttachmentsRequestStrings.PolicySeries(request)))
                        {
                            policyQuery = new EntityQuery();
                            AppServices.QuerySetup.SetEntityName(
                                policyQuery, "IES.INSURED_POLICY");
                            policyQuery.Top = 1;
                            // As in the attachment branch, the series condition is added only for
                            // a non-null series not equal to the empty string.
                            if (AppServices.AttachmentsRequestStrings.PolicySeries(request) != (object)(null)
                                && AppServices.StringChecks.AreNotEqual(
                                    AppServices.AttachmentsRequestStrings.PolicySeries(request),
                                    string.Empty))
                            {
                                AppServices.ConditionGroupItems.Add(
                                    conditions,
                                    new FieldConditions.BinaryCondition(
                                        new global::GEst.Expression.Path(
                                            new EntityModel.EntityField[] {
                                                global::IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                                                global::IXRARIX.Entities.POLICY.siaSeries }),
                                        new ConstantValue(
                                            AppServices.AttachmentsRequestStrings.PolicySeries(request))));
                            }
                            // The policy number condition is added in every case inside this
                            // block.
                            AppServices.ConditionGroupItems.Add(
                                conditions,
                                new FieldConditions.BinaryCondition(
                                    new global::GEst.Expression.Path(
                                        new EntityModel.EntityField[] {
                                            global::IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                                            global::IXRARIX.Entities.POLICY.siaNumber }),
                                    new ConstantValue(
                                        AppServices.AttachmentsRequestStrings.PolicyNumber(request))));
                            policyQuery.Condition = conditions;
                            policyQuery.SelectField
                                = global::IXRARIX.Entities.INSURED_POLICY.sipInsured;
                        }
                        // Second step, INSURED by full name and birthday, selecting the insured
                        // id.
                        var insuredQuery = new EntityQuery();
                        AppServices.QuerySetup.SetEntityName(insuredQuery, "IES.INSURED");
                        insuredQuery.Top = 1;
                        // Same full-name rule: no-break spaces between the parts and ё replaced by
                        // е.
                        var fullName
                            = AppServices.TextReplacing.Replace(
                                AppServices.TextFormatting.Format(
                                    "{1}{0}{2}{0}{3}",
                                    new object[] {
                                        '\u00A0',
                                        AppServices.AttachmentsRequestStrings.Surname(request),
                                        AppServices.AttachmentsRequestStrings.FirstName(request),
                                        AppServices.AttachmentsRequestStrings.Patronymic(request)
                                    }),
                                'ё',
                                'е');
                        conditions = new ConditionGroups.ConditionGroup();
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED.siaFIO,
                                new ConstantValue(fullName)));
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED.siaBirthday,
                                new ConstantValue(
                                    AppServices.AttachmentsRequestDates.Birthday(request))));
                        insuredQuery.Condition = conditions;
                        insuredQuery.SelectField
                            = global::IXRARIX.Entities.INSURED.siaInsuredID;
                        // Third step, the same name and birthday matched on INSURED_POLICY fields,
                        // selecting the insured reference.
                        var insuredPolicyQuery = new EntityQuery();
                        AppServices.QuerySetup.SetEntityName(
                            insuredPolicyQuery, "IES.INSURED_POLICY");
                        insuredPolicyQuery.Top = 1;
                        conditions = new ConditionGroups.ConditionGroup();
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED_POLICY.siaFIO,
                                new ConstantValue(fullName)));
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED_POLICY.siaBirhday,
                                new ConstantValue(
                                    AppServices.AttachmentsRequestDates.Birthday(request))));
                        insuredPolicyQuery.Condition = conditions;
                        insuredPolicyQuery.SelectField
                            = global::IXRARIX.Entities.INSURED_POLICY.sipInsured;
                        // The SNILS step is built only for a well-formed SNILS that passes
                        // SnilsChecks.IsValid.
                        var snilsQuery = (EntityQuery)null;
                        if (!AppServices.TextChecks.IsEmpty(
                                AppServices.AttachmentsRequestStrings.Snils(request))
                            && AppServices.StringChecks.IsMatch(
                                AppServices.AttachmentsRequestStrings.Snils(request),
                                "^[0-9]{3}-[0-9]{3}-[0-9]{3} [0-9]{2}$"))
                        {
                            // The pattern check guarantees four numeric parts from the split.
                            string[] snilsParts
                                = AppServices.TextSplitting.Split(
                                    AppServices.AttachmentsRequestStrings.Snils(request),
                                    new char[] {
                                        ' ', ' ', '-', '-', });
                            if (AppServices.SnilsChecks.IsValid(
                                    AppServices.NumberParsing.ToInt32(snilsParts[0]),
                                    AppServices.NumberParsing.ToInt32(snilsParts[1]),
                                    AppServices.NumberParsing.ToInt32(snilsParts[2]),
                                    AppServices.NumberParsing.ToInt32(snilsParts[3])))
                            {
                                snilsQuery = new EntityQuery();
                                AppServices.QuerySetup.SetEntityName(
                                    snilsQuery,
                                    "IES.INSURED");
                                snilsQuery.Top = 1;
                                snilsQuery.Condition
                                    = new FieldConditions.BinaryCondition(
                                        global::IXRARIX.Entities.INSURED.siaSNILS,
                                        new ConstantValue(
                                            AppServices.AttachmentsRequestStrings.Snils(request)));
                                snilsQuery.SelectField
                                    = global::IXRARIX.Entities.INSURED.siaInsuredID;
                            }
                        }
                        // The lock is held while the lookups run and the attachments are read.
                        NamedLocks.Enter(lockKey);
                        var rows
                            = (global::System.Collections.Generic.List<object[]>)null;
                        // Fallback chain identical to the attachment branch: each step runs only
                        // while no rows have been found.
                        if ((object)(policyQuery) != (object)(null))
                        {
                            rows = AppServices.QueryRunner.Execute(policyQuery);
                        }
                        if ((object)(rows) == (object)(null) || (rows).Count == 0)
                        {
                            rows = AppServices.QueryRunner.Execute(insuredQuery);
                        }
                        if ((object)(rows) == (object)(null) || (rows).Count == 0)
                        {
                            rows = AppServices.QueryRunner.Execute(insuredPolicyQuery);
                        }
                        if ((object)(snilsQuery) != (object)(null))
                        {
                            if ((object)(rows) == (object)(null) || (rows).Count == 0)
                            {
                                rows = AppServices.QueryRunner.Execute(snilsQuery);
                            }
                        }
                        // When no step finds the person, this branch adds nothing and the method
                        // returns an empty list without raising an error.
                        var insured = (global::IXRARIX.Entities.INSURED)null;
                        if ((object)(rows) != (object)(null) && (rows).Count > 0)
                        {
                            insured
                                = (global::IXRARIX.Entities.INSURED)
                                    AppServices.EntityLoader.Load(
                                        "IES.INSURED",
                                        AppServices.QueryRows.GetValue(rows, 0, 0));
                            // The paths loaded here cover exactly the fields copied into each
                            // listed attachment: area, attach date, attachment type, cause, MO
                            // type, code, request date, request number and MO code.
                            AppServices.EntityPathSelection.SetSelector(
                                insured,
                                new SortSpecifications.PathSelector());
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaArea }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaAttachDate }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sichAttacmentType }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sichCause }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sichMoType }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaCode }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaRequestDate }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaRequestNumber }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sipMo,
                                        global::IXRARIX.Entities.F003_MO.siaMCOD }));
                            // Reloads the found insured with these paths before the attachments
                            // are read.
                            AppServices.EntityRefreshing.Refresh(insured);
                            // A new InsuredInfo with an empty attachment list replaces whatever
                            // the loader put into the request's insured part.
                            AppServices.AttachmentsRequestSetters.SetInsured(
                                request,
                                new InsuredInfo());
                            AppServices.InsuredInfoSetters.SetAttachments(
                                AppServices.AttachmentsRequestReaders.Insured(request),
                                new global::System.Collections.Generic.List<AttachmentRecord>());
                            // Every attachment is listed in the collection's own order, with no
                            // sorting and no filtering.
                            var enumerator
                                = AppServices.CollectionEnumeration.GetEnumerator(
                                    AppServices.InsuredCollections.AttachmentInfos(insured));
                            try
                            {
                                while (AppServices.EnumeratorSteps.MoveNext(enumerator))
                                {
                                    var attachment
                                        = (global::IXRARIX.Entities.ATTACHMENT_INFO)
                                            enumerator.Current;
                                    AttachmentRecord item
                                        = new AttachmentRecord();
                                    // The area id becomes a nullable int: null when the area
                                    // reference is null, otherwise the referenced id.
                                    AppServices.AttachmentRecordOptionalNumberSetters.SetAreaId(
                                        item,
                                        AppServices.FieldChecks.IsNull(
                                            AppServices.AttachmentReferenceFields.Area(attachment))
                                            ? (global::System.Nullable<int>)null
                                            : new global::System.Nullable<int>(
                                                AppServices.ReferenceValues.GetId(
                                                    AppServices.AttachmentReferenceFields.Area(attachment))));
                                    // Kind, method and MO type are copied as read from storage.
                                    AppServices.AttachmentRecordNumberSetters.SetAttachmentKind(
                                        item,
                                        AppServices.NumberFieldReaders.GetValue(
                                            AppServices.AttachmentNumberFields.AttachmentKind(attachment)));
                                    AppServices.AttachmentRecordNumberSetters.SetAttachmentMethod(
                                        item,
                                        AppServices.NumberFieldReaders.GetValue(
                                            AppServices.AttachmentNumberFields.AttachmentMethod(attachment)));
                                    // The target MO code is read from the attachment's MO.
                                    AppServices.AttachmentRecordStringSetters.SetTargetMoCode(
                                        item,
                                        AppServices.FieldValues.AsString(
                                            AppServices.MoFields.Code(
                                                AppServices.AttachmentMoReaders.Mo(attachment))));
                                    AppServices.AttachmentRecordNumberSetters.SetMoType(
                                        item,
                                        AppServices.NumberFieldReaders.GetValue(
                                            AppServices.AttachmentNumberFields.MoType(attachment)));
                                    // Policy number and series are echoed from the request on
                                    // every item, not read from the stored attachment or its
                                    // insured.
                                    AppServices.AttachmentRecordStringSetters.SetPolicyNumber(
                                        item,
                                        AppServices.AttachmentsRequestStrings.PolicyNumber(request));
                                    AppServices.AttachmentRecordStringSetters.SetPolicySeries(
                                        item,
                                        AppServices.AttachmentsRequestStrings.PolicySeries(request));
                                    var attachmentItem = item;
                                    // Attach date, code, request date and request number are
                                    // copied only when the stored fields are non-null.
                                    if (!AppServices.FieldChecks.IsNull(
                                            AppServices.AttachmentDateFields.AttachDate(attachment)))
                                    {
                                        AppServices.AttachmentRecordDateSetters.SetAttachDate(
                                            attachmentItem,
                                            AppServices.DateFieldReaders.GetValue(
                                                AppServices.AttachmentDateFields.AttachDate(attachment)));
                                    }
                                    if (!AppServices.FieldChecks.IsNull(
                                            AppServices.AttachmentStringFields.Code(attachment)))
                                    {
                                        AppServices.AttachmentRecordStringSetters.SetCode(
                                            attachmentItem,
                                            AppServices.FieldValues.AsString(
                                                AppServices.AttachmentStringFields.Code(attachment)));
                                    }
                                    if (!AppServices.FieldChecks.IsNull(
                                            AppServices.AttachmentDateFields.RequestDate(attachment)))
                                    {
                                        AppServices.AttachmentRecordOptionalDateSetters.SetRequestDate(
                                            attachmentItem,
                                            new global::System.Nullable<global::System.DateTime>(
                                                AppServices.DateFieldReaders.GetValue(
                                                    AppServices.AttachmentDateFields.RequestDate(attachment))));
                                    }
                                    if (!AppServices.FieldChecks.IsNull(
                                            AppServices.AttachmentStringFields.RequestNumber(attachment)))
                                    {
                                        AppServices.AttachmentRecordStringSetters.SetRequestNumber(
                                            attachmentItem,
                                            AppServices.FieldValues.AsString(
                                                AppServices.AttachmentStringFields.RequestNumber(attachment)));
                                    }
                                    // Each item is appended to the list held by the request's
                                    // insured info, in enumeration order.
                                    AppServices.InsuredInfoReaders.Attachments(
                                        AppServices.AttachmentsRequestReaders.Insured(request)).Add(
                                        attachmentItem);
                                }
                            }
                            finally
                            {
                                // Disposed in finally so the enumerator is released even if a
                                // field read throws.
                                if ((enumerator) != (object)(null))
                                    enumerator.Dispose();
                            }
                            // The request object itself, now carrying the insured's attachments,
                            // is the only result of this branch.
                            result.Add(request);
                        }
                    }
                    finally
                    {
                        NamedLocks.Exit(lockKey);
                    }
                }
                else if (AppServices.StringChecks.AreEqual(objectType, "AttachmentCancel"))
                {
                    // Cancellation branch: the person's identifying fields come from the
                    // attachment part nested in the cancel record, while the cancel date, reason
                    // and message id come from the cancel record itself.
                    var cancelRecord = new CancelRecord();
                    AppServices.CancelRecordLoader.Load(cancelRecord, values);
                    // The lock key uses the nested attachment's seven values, so a cancellation
                    // waits on the same key as the attachment it refers to.
                    string lockKey
                        = AppServices.TextFormatting.Format(
                            "{0} {1} {2} {3} {4} {5} {6}",
                            new object[] {
                                AppServices.AttachmentRecordStrings.PolicySeries(
                                    AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                AppServices.AttachmentRecordStrings.PolicyNumber(
                                    AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                AppServices.AttachmentRecordStrings.Surname(
                                    AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                AppServices.AttachmentRecordStrings.FirstName(
                                    AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                AppServices.AttachmentRecordStrings.Patronymic(
                                    AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                AppServices.AttachmentRecordDates.Birthday(
                                    AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                AppServices.AttachmentRecordStrings.Snils(
                                    AppServices.CancelRecordParts.Attachment(cancelRecord))
                            });
                    try
                    {
                        // A non-empty cancel message id overrides the import object's message id
                        // for any later error record.
                        if (!AppServices.TextChecks.IsEmpty(
                                AppServices.CancelRecordStrings.MessageId(cancelRecord)))
                        {
                            messageId
                                = AppServices.CancelRecordStrings.MessageId(cancelRecord);
                        }
                        // Same lookup cascade as the other branches, fed from the nested
                        // attachment record.
                        var policyQuery = (EntityQuery)null;
                        var conditions = new ConditionGroups.ConditionGroup();
                        if (!AppServices.TextChecks.IsEmpty(
                                AppServices.AttachmentRecordStrings.PolicySeries(
                                    AppServices.CancelRecordParts.Attachment(cancelRecord))))
                        {
                            policyQuery = new EntityQuery();
                            AppServices.QuerySetup.SetEntityName(
                                policyQuery, "IES.INSURED_POLICY");
                            policyQuery.Top = 1;
                            // The series condition again requires a non-null series not equal to
                            // the empty string.
                            if (AppServices.AttachmentRecordStrings.PolicySeries(
                                    AppServices.CancelRecordParts.Attachment(cancelRecord))
                                    != (object)(null)
                                && AppServices.StringChecks.AreNotEqual(
                                    AppServices.AttachmentRecordStrings.PolicySeries(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                    string.Empty))
                            {
                                AppServices.ConditionGroupItems.Add(
                                    conditions,
                                    new FieldConditions.BinaryCondition(
                                        new global::GEst.Expression.Path(
                                            new EntityModel.EntityField[] {
                                                global::IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                                                global::IXRARIX.Entities.POLICY.siaSeries }),
                                        new ConstantValue(
                                            AppServices.AttachmentRecordStrings.PolicySeries(
                                                AppServices.CancelRecordParts.Attachment(cancelRecord)))));
                            }
                            AppServices.ConditionGroupItems.Add(
                                conditions,
                                new FieldConditions.BinaryCondition(
                                    new global::GEst.Expression.Path(
                                        new EntityModel.EntityField[] {
                                            global::IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                                            global::IXRARIX.Entities.POLICY.siaNumber }),
                                    new ConstantValue(
                                        AppServices.AttachmentRecordStrings.PolicyNumber(
                                            AppServices.CancelRecordParts.Attachment(cancelRecord)))));
                            policyQuery.Condition = conditions;
                            policyQuery.SelectField
                                = global::IXRARIX.Entities.INSURED_POLICY.sipInsured;
                        }
                        // Second step, INSURED by full name and birthday.
                        var insuredQuery = new EntityQuery();
                        AppServices.QuerySetup.SetEntityName(insuredQuery, "IES.INSURED");
                        insuredQuery.Top = 1;
                        // Same full-name rule as the other branches, applied to the nested
                        // attachment's name parts.
                        var fullName
                            = AppServices.TextReplacing.Replace(
                                AppServices.TextFormatting.Format(
                                    "{1}{0}{2}{0}{3}",
                                    new object[] {
                                        '\u00A0',
                                        AppServices.AttachmentRecordStrings.Surname(
                                            AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                        AppServices.AttachmentRecordStrings.FirstName(
                                            AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                        AppServices.AttachmentRecordStrings.Patronymic(
                                            AppServices.CancelRecordParts.Attachment(cancelRecord))
                                    }),
                                'ё',
                                'е');
                        conditions = new ConditionGroups.ConditionGroup();
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED.siaFIO,
                                new ConstantValue(fullName)));
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED.siaBirthday,
                                new ConstantValue(
                                    AppServices.AttachmentRecordDates.Birthday(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord)))));
                        insuredQuery.Condition = conditions;
                        insuredQuery.SelectField
                            = global::IXRARIX.Entities.INSURED.siaInsuredID;
                        // Third step, name and birthday on INSURED_POLICY.
                        var insuredPolicyQuery = new EntityQuery();
                        AppServices.QuerySetup.SetEntityName(
                            insuredPolicyQuery, "IES.INSURED_POLICY");
                        insuredPolicyQuery.Top = 1;
                        conditions = new ConditionGroups.ConditionGroup();
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED_POLICY.siaFIO,
                                new ConstantValue(fullName)));
                        AppServices.ConditionGroupItems.Add(
                            conditions,
                            new FieldConditions.BinaryCondition(
                                global::IXRARIX.Entities.INSURED_POLICY.siaBirhday,
                                new ConstantValue(
                                    AppServices.AttachmentRecordDates.Birthday(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord)))));
                        insuredPolicyQuery.Condition = conditions;
                        insuredPolicyQuery.SelectField
                            = global::IXRARIX.Entities.INSURED_POLICY.sipInsured;
                        // SNILS step built only for a well-formed and valid SNILS from the nested
                        // attachment.
                        var snilsQuery = (EntityQuery)null;
                        if (!AppServices.TextChecks.IsEmpty(
                                AppServices.AttachmentRecordStrings.Snils(
                                    AppServices.CancelRecordParts.Attachment(cancelRecord)))
                            && AppServices.StringChecks.IsMatch(
                                AppServices.AttachmentRecordStrings.Snils(
                                    AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                "^[0-9]{3}-[0-9]{3}-[0-9]{3} [0-9]{2}$"))
                        {
                            string[] snilsParts
                                = AppServices.TextSplitting.Split(
                                    AppServices.AttachmentRecordStrings.Snils(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                    new char[] {
                                        ' ', ' ', '-', '-', });
                            if (AppServices.SnilsChecks.IsValid(
                                    AppServices.NumberParsing.ToInt32(snilsParts[0]),
                                    AppServices.NumberParsing.ToInt32(snilsParts[1]),
                                    AppServices.NumberParsing.ToInt32(snilsParts[2]),
                                    AppServices.NumberParsing.ToInt32(snilsParts[3])))
                            {
                                snilsQuery = new EntityQuery();
                                AppServices.QuerySetup.SetEntityName(snilsQuery, "IES.INSURED");
                                snilsQuery.Top = 1;
                                snilsQuery.Condition
                                    = new FieldConditions.BinaryCondition(
                                        global::IXRARIX.Entities.INSURED.siaSNILS,
                                        new ConstantValue(
                                            AppServices.AttachmentRecordStrings.Snils(
                                                AppServices.CancelRecordParts.Attachment(cancelRecord))));
                                snilsQuery.SelectField
                                    = global::IXRARIX.Entities.INSURED.siaInsuredID;
                            }
                        }
                        // From here to the branch's finally, the search, deletion and cancellation
                        // saves run while the key is held.
                        NamedLocks.Enter(lockKey);
                        var rows
                            = (global::System.Collections.Generic.List<object[]>)null;
                        // Step one, only when a policy series produced a query.
                        if (policyQuery != null)
                        {
                            rows = AppServices.QueryRunner.Execute(policyQuery);
                        }
                        // Steps two to four follow the same fallback rule as the other branches.
                        if ((object)(rows) == (object)(null) || (rows).Count == 0)
                        {
                            rows = AppServices.QueryRunner.Execute(insuredQuery);
                        }
                        if ((object)(rows) == (object)(null) || (rows).Count == 0)
                        {
                            rows = AppServices.QueryRunner.Execute(insuredPolicyQuery);
                        }
                        if ((object)(snilsQuery) != (object)(null))
                        {
                            if ((object)(rows) == (object)(null) || (rows).Count == 0)
                            {
                                rows = AppServices.QueryRunner.Execute(snilsQuery);
                            }
                        }
                        var insured = (global::IXRARIX.Entities.INSURED)null;
                        // A found person is loaded by the id in the first cell of the first row.
                        if ((object)(rows) != (object)(null) && (rows).Count > 0)
                        {
                            insured
                                = (global::IXRARIX.Entities.INSURED)
                                    AppServices.EntityLoader.Load(
                                        "IES.INSURED",
                                        AppServices.QueryRows.GetValue(rows, 0, 0));
                            AppServices.EntityPathSelection.SetSelector(
                                insured,
                                new SortSpecifications.PathSelector());
                            // Loads the attachment fields the cancellation copies, with the MO and
                            // detach MO loaded as whole references, plus area, cause and the
                            // actual policy's SMO code.
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaAttachDate }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaDateCreate }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sichMoType }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sichAttacmentType }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaMisAttachmentID }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sipMo }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sipDetachMo }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaRequestNumber }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaCode }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaRequestDate }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.siaArea }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sicAttachmentInfos,
                                        global::IXRARIX.Entities.ATTACHMENT_INFO.sichCause }));
                            AppServices.PathCollections.Add(
                                AppServices.EntityLoadPaths.Get(insured),
                                new global::GEst.Expression.Path(
                                    new EntityModel.EntityField[] {
                                        global::IXRARIX.Entities.INSURED.sipActualInsuredPolicy,
                                        global::IXRARIX.Entities.INSURED_POLICY.sipSMO,
                                        global::IXRARIX.Entities.F002_SMO.siaSMOCOD }));
                            // Reloads the found insured with these paths before the attachment
                            // search.
                            AppServices.EntityRefreshing.Refresh(insured);
                        }
                        else
                        {
                            // Unlike the attachment branch, a cancellation for a person no step
                            // can find throws; the message says the insured person was not found,
                            // and the catch turns it into an error record whose cancel flag is
                            // true.
                            throw new global::System.Exception(
                                "Отмена регистрационного действия. Не найдено застрахованное лицо");
                        }
                        // At most one of these two is set, since each match ends the loop below.
                        var cancelledAttachment = (global::IXRARIX.Entities.ATTACHMENT_INFO)null;
                        var sameDayAttachment = (global::IXRARIX.Entities.ATTACHMENT_INFO)null;
                        // Attachments are sorted on attach date with the flag true, the same
                        // ordering used by the attachment branch.
                        AppServices.CollectionSorting.Sort(
                            AppServices.InsuredCollections.AttachmentInfos(insured),
                            new SortOrders.FieldSortOrder(
                                new EntityModel.EntityField[] {
                                    global::IXRARIX.Entities.ATTACHMENT_INFO.siaAttachDate }),
                            new bool[] {
                                true });
                        var enumerator
                            = AppServices.CollectionEnumeration.GetEnumerator(
                                AppServices.InsuredCollections.AttachmentInfos(insured));
                        try
                        {
                            while (AppServices.EnumeratorSteps.MoveNext(enumerator))
                            {
                                var attachment
                                    = (global::IXRARIX.Entities.ATTACHMENT_INFO)
                                        enumerator.Current;
                                // An attachment whose stored MIS id equals the nested record's MIS
                                // id is the exact target, and the loop stops there.
                                if (AppServices.StringChecks.AreEqual(
                                        AppServices.FieldValues.AsString(
                                            AppServices.AttachmentStringFields.MisAttachmentId(attachment)),
                                        AppServices.AttachmentRecordStrings.MisAttachmentId(
                                            AppServices.CancelRecordParts.Attachment(cancelRecord))))
                                {
                                    cancelledAttachment = attachment;
                                    break;
                                }
                                // Otherwise the first attachment with the nested record's MO type
                                // and the same attach date is taken as a fallback, also ending the
                                // loop; whichever kind of match comes first in sorted order wins.
                                if (!AppServices.ObjectComparison.AreSame(
                                        attachment,
                                        cancelledAttachment)
                                    && AppServices.NumberFieldReaders.GetValue(
                                            AppServices.AttachmentNumberFields.MoType(attachment))
                                        == AppServices.AttachmentRecordNumbers.MoType(
                                            AppServices.CancelRecordParts.Attachment(cancelRecord))
                                    && AppServices.DateComparison.AreEqual(
                                        AppServices.DateFieldReaders.GetValue(
                                            AppServices.AttachmentDateFields.AttachDate(attachment)),
                                        AppServices.AttachmentRecordDates.AttachDate(
                                            AppServices.CancelRecordParts.Attachment(cancelRecord))))
                                {
                                    sameDayAttachment = attachment;
                                    break;
                                }
                            }
                        }
                        finally
                        {
                            // Disposes the enumerator whether the loop ended by break, by running
                            // out of items or by an exception.
                            if ((enumerator) != (object)(null))
                            {
                                enumerator.Dispose();
                            }
                        }
                        // With no correlation id on the nested attachment, the cancellation is
                        // held to the two-working-day limit, notices are produced and the cancel
                        // record is returned; with one, only the cancellation entity and the
                        // deletion are processed and no records are added.
                        if (AppServices.AttachmentRecordStrings.CorrelationId(
                                AppServices.CancelRecordParts.Attachment(cancelRecord))
                                == (object)(null))
                        {
                            // The exact-match path; the fallback path below handles the case where
                            // only a same-day attachment was found.
                            if ((object)(cancelledAttachment) != (object)null)
                            {
                                // For an exact match the window runs from the stored attachment's
                                // creation date to the cancel date; a count above 2 working days
                                // throws, so a count of 2 is still accepted and 3 is rejected.
                                if (AppServices.WorkingDays.Count(
                                        WorkCalendars.CalendarKind.Standard,
                                        AppServices.DateFieldReaders.GetValue(
                                            AppServices.AttachmentDateFields.DateCreate(cancelledAttachment)),
                                        AppServices.CancelRecordDates.CancelDate(cancelRecord))
                                    > 2)
                                {
                                    // The message says the cancellation is impossible because two
                                    // working days have passed; nothing has been deleted at this
                                    // point.
                                    throw new global::System.Exception(
                                        "Отменить регистрационное действие невозможно по причине истечения двух рабочих дней");
                                }
                                // When the cancelled attachment has a detach MO, that MO gets its
                                // own cancel notice carrying the nested attachment, the cancel
                                // date and the reason.
                                if ((object)(AppServices.AttachmentMoReaders.DetachMo(cancelledAttachment))
                                    != (object)(null))
                                {
                                    var detachMoNotice
                                        = new CancelRecord(
                                            AppServices.FieldValues.AsString(
                                                AppServices.MoFields.Code(
                                                    AppServices.AttachmentMoReaders.DetachMo(cancelledAttachment))));
                                    AppServices.CancelRecordSetters.SetAttachment(
                                        detachMoNotice,
                                        AppServices.CancelRecordParts.Attachment(cancelRecord));
                                    // The nested attachment's target MO code is set to the
                                    // notice's recipient code.
                                    AppServices.AttachmentRecordStringSetters.SetTargetMoCode(
                                        AppServices.CancelRecordParts.Attachment(detachMoNotice),
                                        AppServices.ProcessItemReaders.RecipientCode(detachMoNotice));
                                    AppServices.CancelRecordDateSetters.SetCancelDate(
                                        detachMoNotice,
                                        AppServices.CancelRecordDates.CancelDate(cancelRecord));
                                    AppServices.CancelRecordStringSetters.SetReason(
                                        detachMoNotice,
                                        AppServices.CancelRecordStrings.Reason(cancelRecord));
                                    // The detach MO notice, when produced, precedes the cancel
                                    // record in the result.
                                    result.Add(detachMoNotice);
                                }
                                // The cancellation entity copies the cancelled attachment's
                                // insured, MO, MIS id, attach date, request number, kind, code, MO
                                // type and method.
                                var cancelInfo
                                    = (global::IXRARIX.Entities.CANCEL_ATTACHMENT_INFO)
                                        AppServices.EntityCreation.Create(
                                            "IES.CANCEL_ATTACHMENT_INFO",
                                            true);
                                AppServices.DateFieldValues.Set(
                                    AppServices.CancelInfoDateFields.CancelDate(cancelInfo),
                                    AppServices.CancelRecordDates.CancelDate(cancelRecord));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.Reason(cancelInfo),
                                    AppServices.CancelRecordStrings.Reason(cancelRecord));
                                AppServices.CancelInfoInsuredLink.Set(
                                    cancelInfo,
                                    AppServices.AttachmentInsuredLink.Get(cancelledAttachment));
                                AppServices.CancelInfoMoLink.Set(
                                    cancelInfo,
                                    AppServices.AttachmentMoReaders.Mo(cancelledAttachment));
                                // Stored string fields that are null become null here; otherwise
                                // their string value is copied.
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.MisAttachmentId(cancelInfo),
                                    AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentStringFields.MisAttachmentId(cancelledAttachment))
                                        ? null
                                        : AppServices.FieldValues.AsString(
                                            AppServices.AttachmentStringFields.MisAttachmentId(cancelledAttachment)));
                                AppServices.DateFieldValues.Set(
                                    AppServices.CancelInfoDateFields.AttachDate(cancelInfo),
                                    AppServices.DateFieldReaders.GetValue(
                                        AppServices.AttachmentDateFields.AttachDate(cancelledAttachment)));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.RequestNumber(cancelInfo),
                                    AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentStringFields.RequestNumber(cancelledAttachment))
                                        ? null
                                        : AppServices.FieldValues.AsString(
                                            AppServices.AttachmentStringFields.RequestNumber(cancelledAttachment)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.AttachmentKind(cancelInfo),
                                    AppServices.NumberFieldReaders.GetValue(
                                        AppServices.AttachmentNumberFields.AttachmentKind(cancelledAttachment)));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.Code(cancelInfo),
                                    AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentStringFields.Code(cancelledAttachment))
                                        ? null
                                        : AppServices.FieldValues.AsString(
                                            AppServices.AttachmentStringFields.Code(cancelledAttachment)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.MoType(cancelInfo),
                                    AppServices.NumberFieldReaders.GetValue(
                                        AppServices.AttachmentNumberFields.MoType(cancelledAttachment)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.AttachmentMethod(cancelInfo),
                                    AppServices.NumberFieldReaders.GetValue(
                                        AppServices.AttachmentNumberFields.AttachmentMethod(cancelledAttachment)));
                                // Request date and area are set only when the cancelled attachment
                                // has them.
                                if (!AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentDateFields.RequestDate(cancelledAttachment)))
                                {
                                    AppServices.DateFieldValues.Set(
                                        AppServices.CancelInfoDateFields.RequestDate(cancelInfo),
                                        AppServices.DateFieldReaders.GetValue(
                                            AppServices.AttachmentDateFields.RequestDate(cancelledAttachment)));
                                }
                                if (!AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentReferenceFields.Area(cancelledAttachment)))
                                {
                                    AppServices.ReferenceFieldValues.Set(
                                        AppServices.CancelInfoReferenceFields.Area(cancelInfo),
                                        AppServices.ReferenceValues.GetId(
                                            AppServices.AttachmentReferenceFields.Area(cancelledAttachment)));
                                }
                                // A process built around the cancellation entity, made silent,
                                // with a delete of the cancelled attachment added, is run while
                                // the lock is held.
                                var cancelProcess
                                    = AppServices.ProcessItemFactory.CreateProcess(cancelInfo);
                                AppServices.ProcessOptions.SetSilent(cancelProcess, true);
                                AppServices.ProcessItems.Add(
                                    cancelProcess,
                                    AppServices.ProcessItemFactory.Delete(cancelledAttachment));
                                AppServices.ProcessRunner.Run(cancelProcess);
                                // For an exact match, the original cancel record is returned after
                                // any detach MO notice.
                                result.Add(cancelRecord);
                            }
                            else
                            {
                                // The fallback window runs from the attach date in the nested
                                // record to the cancel date, with the same limit of 2 working
                                // days.
                                if (AppServices.WorkingDays.Count(
                                        WorkCalendars.CalendarKind.Standard,
                                        AppServices.AttachmentRecordDates.AttachDate(
                                            AppServices.CancelRecordParts.Attachment(cancelRecord)),
                                        AppServices.CancelRecordDates.CancelDate(cancelRecord))
                                    > 2)
                                {
                                    throw new global::System.Exception(
                                        "Отменить регистрационное действие невозможно по причине истечения двух рабочих дней");
                                }
                                // The notice is addressed to the same-day attachment's MO and
                                // built like the detach MO notice above.
                                var moNotice
                                    = new CancelRecord(
                                        AppServices.FieldValues.AsString(
                                            AppServices.MoFields.Code(
                                                AppServices.AttachmentMoReaders.Mo(sameDayAttachment))));
                                AppServices.CancelRecordSetters.SetAttachment(
                                    moNotice,
                                    AppServices.CancelRecordParts.Attachment(cancelRecord));
                                AppServices.AttachmentRecordStringSetters.SetTargetMoCode(
                                    AppServices.CancelRecordParts.Attachment(moNotice),
                                    AppServices.ProcessItemReaders.RecipientCode(moNotice));
                                AppServices.CancelRecordDateSetters.SetCancelDate(
                                    moNotice,
                                    AppServices.CancelRecordDates.CancelDate(cancelRecord));
                                AppServices.CancelRecordStringSetters.SetReason(
                                    moNotice,
                                    AppServices.CancelRecordStrings.Reason(cancelRecord));
                                // The cancellation entity copies the same fields as on the
                                // exact-match path, taken from the same-day attachment.
                                var cancelInfo
                                    = (global::IXRARIX.Entities.CANCEL_ATTACHMENT_INFO)
                                        AppServices.EntityCreation.Create(
                                            "IES.CANCEL_ATTACHMENT_INFO",
                                            true);
                                AppServices.DateFieldValues.Set(
                                    AppServices.CancelInfoDateFields.CancelDate(cancelInfo),
                                    AppServices.CancelRecordDates.CancelDate(cancelRecord));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.Reason(cancelInfo),
                                    AppServices.CancelRecordStrings.Reason(cancelRecord));
                                AppServices.CancelInfoInsuredLink.Set(
                                    cancelInfo,
                                    AppServices.AttachmentInsuredLink.Get(sameDayAttachment));
                                AppServices.CancelInfoMoLink.Set(
                                    cancelInfo,
                                    AppServices.AttachmentMoReaders.Mo(sameDayAttachment));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.MisAttachmentId(cancelInfo),
                                    AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentStringFields.MisAttachmentId(sameDayAttachment))
                                        ? null
                                        : AppServices.FieldValues.AsString(
                                            AppServices.AttachmentStringFields.MisAttachmentId(sameDayAttachment)));
                                AppServices.DateFieldValues.Set(
                                    AppServices.CancelInfoDateFields.AttachDate(cancelInfo),
                                    AppServices.DateFieldReaders.GetValue(
                                        AppServices.AttachmentDateFields.AttachDate(sameDayAttachment)));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.RequestNumber(cancelInfo),
                                    AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentStringFields.RequestNumber(sameDayAttachment))
                                        ? null
                                        : AppServices.FieldValues.AsString(
                                            AppServices.AttachmentStringFields.RequestNumber(sameDayAttachment)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.AttachmentKind(cancelInfo),
                                    AppServices.NumberFieldReaders.GetValue(
                                        AppServices.AttachmentNumberFields.AttachmentKind(sameDayAttachment)));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.Code(cancelInfo),
                                    AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentStringFields.Code(sameDayAttachment))
                                        ? null
                                        : AppServices.FieldValues.AsString(
                                            AppServices.AttachmentStringFields.Code(sameDayAttachment)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.MoType(cancelInfo),
                                    AppServices.NumberFieldReaders.GetValue(
                                        AppServices.AttachmentNumberFields.MoType(sameDayAttachment)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.AttachmentMethod(cancelInfo),
                                    AppServices.NumberFieldReaders.GetValue(
                                        AppServices.AttachmentNumberFields.AttachmentMethod(sameDayAttachment)));
                                if (!AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentDateFields.RequestDate(sameDayAttachment)))
                                {
                                    AppServices.DateFieldValues.Set(
                                        AppServices.CancelInfoDateFields.RequestDate(cancelInfo),
                                        AppServices.DateFieldReaders.GetValue(
                                            AppServices.AttachmentDateFields.RequestDate(sameDayAttachment)));
                                }
                                if (!AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentReferenceFields.Area(sameDayAttachment)))
                                {
                                    AppServices.ReferenceFieldValues.Set(
                                        AppServices.CancelInfoReferenceFields.Area(cancelInfo),
                                        AppServices.ReferenceValues.GetId(
                                            AppServices.AttachmentReferenceFields.Area(sameDayAttachment)));
                                }
                                // Runs a silent process built around the cancellation entity, with
                                // a delete of the same-day attachment added.
                                var cancelProcess
                                    = AppServices.ProcessItemFactory.CreateProcess(cancelInfo);
                                AppServices.ProcessOptions.SetSilent(cancelProcess, true);
                                AppServices.ProcessItems.Add(
                                    cancelProcess,
                                    AppServices.ProcessItemFactory.Delete(sameDayAttachment));
                                AppServices.ProcessRunner.Run(cancelProcess);
                                // On this path the MO notice precedes the cancel record in the
                                // result.
                                result.Add(moNotice);
                                result.Add(cancelRecord);
                            }
                            // When Refresh did not load the actual policy, the insured is reloaded
                            // with a selector on that path alone, so the SMO check below reads a
                            // loaded value.
                            if (!AppServices.LoadStateChecks.IsLoaded(
                                    AppServices.FieldLoadStates.Get(
                                        AppServices.EntityLoadStates.Get(insured),
                                        global::IXRARIX.Entities.INSURED.sipActualInsuredPolicy)))
                            {
                                AppServices.EntityPathSelection.SetSelector(
                                    insured,
                                    new SortSpecifications.PathSelector(
                                        (PathOperand)
                                            global::IXRARIX.Entities.INSURED.sipActualInsuredPolicy));
                                AppServices.EntityReloading.Reload(
                                    insured,
                                    false);
                            }
                            // An SMO cancel notice is produced only when the actual policy links
                            // an SMO whose code is non-null.
                            if (AppServices.ActualPolicyLink.Get(insured) != (object)(null)
                                && AppServices.PolicySmoLink.Get(
                                    AppServices.ActualPolicyLink.Get(insured)) != (object)(null)
                                && !AppServices.FieldChecks.IsNull(
                                    AppServices.SmoFields.Code(
                                        AppServices.PolicySmoLink.Get(
                                            AppServices.ActualPolicyLink.Get(insured)))))
                            {
                                // The SMO notice is addressed by the SMO code and carries the
                                // cancel date, the reason and the nested attachment.
                                var smoNotice
                                    = new CancelRecord(
                                        AppServices.FieldValues.AsString(
                                            AppServices.SmoFields.Code(
                                                AppServices.PolicySmoLink.Get(
                                                    AppServices.ActualPolicyLink.Get(insured)))));
                                AppServices.CancelRecordDateSetters.SetCancelDate(
                                    smoNotice,
                                    AppServices.CancelRecordDates.CancelDate(cancelRecord));
                                AppServices.CancelRecordStringSetters.SetReason(
                                    smoNotice,
                                    AppServices.CancelRecordStrings.Reason(cancelRecord));
                                AppServices.CancelRecordSetters.SetAttachment(
                                    smoNotice,
                                    AppServices.CancelRecordParts.Attachment(cancelRecord));
                                // The nested attachment's SMO code is set to the notice's
                                // recipient code, and the message type becomes
                                // "smo.attach.notice".
                                AppServices.AttachmentRecordStringSetters.SetSmoCode(
                                    AppServices.CancelRecordParts.Attachment(smoNotice),
                                    AppServices.ProcessItemReaders.RecipientCode(smoNotice));
                                AppServices.ProcessItemSetters.SetMessageType(
                                    smoNotice,
                                    "smo.attach.notice");
                                // The SMO notice is the last record added on either path.
                                result.Add(smoNotice);
                            }
                        }
                        else
                        {
                            // With a correlation id present, no working-day check runs and no
                            // records are added; only a cancellation entity is saved together with
                            // a deletion.
                            if ((object)(cancelledAttachment) == (object)(null))
                            {
                                // When there was no exact match, the cancellation entity takes its
                                // values from the nested attachment record, with the found insured
                                // as the person.
                                var cancelInfo
                                    = (global::IXRARIX.Entities.CANCEL_ATTACHMENT_INFO)
                                        AppServices.EntityCreation.Create(
                                            "IES.CANCEL_ATTACHMENT_INFO",
                                            true);
                                AppServices.DateFieldValues.Set(
                                    AppServices.CancelInfoDateFields.CancelDate(cancelInfo),
                                    AppServices.CancelRecordDates.CancelDate(cancelRecord));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.Reason(cancelInfo),
                                    AppServices.CancelRecordStrings.Reason(cancelRecord));
                                // The person link uses the insured found by the lookup, not a
                                // stored attachment's insured.
                                AppServices.CancelInfoInsuredLink.Set(
                                    cancelInfo,
                                    insured);
                                AppServices.CancelInfoMoLink.Set(
                                    cancelInfo,
                                    AppServices.AttachmentMoReaders.Mo(cancelledAttachment));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.MisAttachmentId(cancelInfo),
                                    AppServices.AttachmentRecordStrings.MisAttachmentId(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord)));
                                AppServices.DateFieldValues.Set(
                                    AppServices.CancelInfoDateFields.AttachDate(cancelInfo),
                                    AppServices.AttachmentRecordDates.AttachDate(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord)));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.RequestNumber(cancelInfo),
                                    AppServices.AttachmentRecordStrings.RequestNumber(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.AttachmentKind(cancelInfo),
                                    AppServices.AttachmentRecordNumbers.AttachmentKind(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord)));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.Code(cancelInfo),
                                    AppServices.AttachmentRecordStrings.Code(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.MoType(cancelInfo),
                                    AppServices.AttachmentRecordNumbers.MoType(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.AttachmentMethod(cancelInfo),
                                    AppServices.AttachmentRecordNumbers.AttachmentMethod(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord)));
                                // Request date and area are optional here as well and are set only
                                // when the nested record carries them.
                                var requestDate
                                    = AppServices.AttachmentRecordOptionalDates.RequestDate(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord));
                                if (requestDate.HasValue)
                                {
                                    AppServices.DateFieldValues.Set(
                                        AppServices.CancelInfoDateFields.RequestDate(cancelInfo),
                                        requestDate.Value);
                                }
                                var areaId
                                    = AppServices.AttachmentRecordOptionalNumbers.AreaId(
                                        AppServices.CancelRecordParts.Attachment(cancelRecord));
                                if (areaId.HasValue)
                                {
                                    AppServices.ReferenceFieldValues.Set(
                                        AppServices.CancelInfoReferenceFields.Area(cancelInfo),
                                        areaId.Value);
                                }
                                var cancelProcess
                                    = AppServices.ProcessItemFactory.CreateProcess(cancelInfo);
                                AppServices.ProcessOptions.SetSilent(cancelProcess, true);
                                AppServices.ProcessItems.Add(
                                    cancelProcess,
                                    AppServices.ProcessItemFactory.Delete(cancelledAttachment));
                                AppServices.ProcessRunner.Run(cancelProcess);
                            }
                            else
                            {
                                // With an exact match, the cancellation entity copies its values
                                // from the same-day attachment in the same way as the fallback
                                // path above.
                                var cancelInfo
                                    = (global::IXRARIX.Entities.CANCEL_ATTACHMENT_INFO)
                                        AppServices.EntityCreation.Create(
                                            "IES.CANCEL_ATTACHMENT_INFO",
                                            true);
                                AppServices.DateFieldValues.Set(
                                    AppServices.CancelInfoDateFields.CancelDate(cancelInfo),
                                    AppServices.CancelRecordDates.CancelDate(cancelRecord));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.Reason(cancelInfo),
                                    AppServices.CancelRecordStrings.Reason(cancelRecord));
                                AppServices.CancelInfoInsuredLink.Set(
                                    cancelInfo,
                                    AppServices.AttachmentInsuredLink.Get(sameDayAttachment));
                                AppServices.CancelInfoMoLink.Set(
                                    cancelInfo,
                                    AppServices.AttachmentMoReaders.Mo(sameDayAttachment));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.MisAttachmentId(cancelInfo),
                                    AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentStringFields.MisAttachmentId(sameDayAttachment))
                                        ? null
                                        : AppServices.FieldValues.AsString(
                                            AppServices.AttachmentStringFields.MisAttachmentId(sameDayAttachment)));
                                AppServices.DateFieldValues.Set(
                                    AppServices.CancelInfoDateFields.AttachDate(cancelInfo),
                                    AppServices.DateFieldReaders.GetValue(
                                        AppServices.AttachmentDateFields.AttachDate(sameDayAttachment)));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.RequestNumber(cancelInfo),
                                    AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentStringFields.RequestNumber(sameDayAttachment))
                                        ? null
                                        : AppServices.FieldValues.AsString(
                                            AppServices.AttachmentStringFields.RequestNumber(sameDayAttachment)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.AttachmentKind(cancelInfo),
                                    AppServices.NumberFieldReaders.GetValue(
                                        AppServices.AttachmentNumberFields.AttachmentKind(sameDayAttachment)));
                                AppServices.StringFieldValues.Set(
                                    AppServices.CancelInfoStringFields.Code(cancelInfo),
                                    AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentStringFields.Code(sameDayAttachment))
                                        ? null
                                        : AppServices.FieldValues.AsString(
                                            AppServices.AttachmentStringFields.Code(sameDayAttachment)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.MoType(cancelInfo),
                                    AppServices.NumberFieldReaders.GetValue(
                                        AppServices.AttachmentNumberFields.MoType(sameDayAttachment)));
                                AppServices.NumberFieldValues.Set(
                                    AppServices.CancelInfoNumberFields.AttachmentMethod(cancelInfo),
                                    AppServices.NumberFieldReaders.GetValue(
                                        AppServices.AttachmentNumberFields.AttachmentMethod(sameDayAttachment)));
                                if (!AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentDateFields.RequestDate(sameDayAttachment)))
                                {
                                    AppServices.DateFieldValues.Set(
                                        AppServices.CancelInfoDateFields.RequestDate(cancelInfo),
                                        AppServices.DateFieldReaders.GetValue(
                                            AppServices.AttachmentDateFields.RequestDate(sameDayAttachment)));
                                }
                                if (!AppServices.FieldChecks.IsNull(
                                        AppServices.AttachmentReferenceFields.Area(sameDayAttachment)))
                                {
                                    AppServices.ReferenceFieldValues.Set(
                                        AppServices.CancelInfoReferenceFields.Area(cancelInfo),
                                        AppServices.ReferenceValues.GetId(
                                            AppServices.AttachmentReferenceFields.Area(sameDayAttachment)));
                                }
                                // Runs a silent process built around the cancellation entity, with
                                // a delete of the same-day attachment added.
                                var cancelProcess
                                    = AppServices.ProcessItemFactory.CreateProcess(cancelInfo);
                                AppServices.ProcessOptions.SetSilent(cancelProcess, true);
                                AppServices.ProcessItems.Add(
                                    cancelProcess,
                                    AppServices.ProcessItemFactory.Delete(sameDayAttachment));
                                AppServices.ProcessRunner.Run(cancelProcess);
                            }
                        }
                    }
                    finally
                    {
                        // Releases the cancellation lock even when an error is thrown, before the
                        // outer catch runs.
                        NamedLocks.Exit(lockKey);
                    }
                }
            }
            catch (Exception exception)
            {
                // Drops every record gathered so far, so the error record is the only result; the
                // catch calls nothing to undo a process that already ran before the exception.
                result.Clear();
                // The error record is built with 8 and a flag that is true only when the import
                // object's type is "AttachmentCancel".
                var errorRecord
                    = new ErrorRecord(
                        8,
                        AppServices.StringChecks.AreEqual(
                            AppServices.FieldValues.AsString(
                                AppServices.ImportObjectFields.ObjectType(importObject)),
                            "AttachmentCancel"));
                // The message text comes from the exception, including the validation messages
                // thrown by the branches.
                AppServices.ErrorRecordSetters.SetMessage(
                    errorRecord,
                    AppServices.ExceptionMessages.Get(exception));
                // Uses messageId as it stood when the exception was thrown, so it may be the MIS
                // attachment id or the cancel message id picked up earlier.
                AppServices.ErrorRecordSetters.SetMessageId(
                    errorRecord,
                    messageId);
                // The correlation id comes from the import object, not from the parsed record, so
                // it is available even when parsing failed.
                AppServices.ErrorRecordSetters.SetCorrelationId(
                    errorRecord,
                    AppServices.FieldValues.AsString(
                        AppServices.ImportObjectFields.CorrelationId(importObject)));
                result.Add(errorRecord);
                // Full exception details go to the error log, separately from the short message
                // placed in the record.
                AppServices.ErrorLog.Write(
                    AppServices.ExceptionDetails.Get(exception));
            }
            finally
            {
                // Clears the importing flag set before the try, on success, on a caught exception
                // and when no branch matched.
                AppServices.ImportContext.SetImporting(false);
            }
            // Returns the records in the order they were added, or the single error record.
            return result;
        }
    }
}
