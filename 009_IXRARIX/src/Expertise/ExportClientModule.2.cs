/*
 * Prepares an export source by loading the related data it needs and returns it as a report row.
 * MapToRecord picks a branch by the runtime type of the source. A ReportItem or ReportRow is
 * fetched through the adapter, gets a series of prefetch paths registered through AddPath, and
 * then has its dirty flag set to false. Any other source yields null. AddPath is the shared helper
 * that turns a column chain into a prefetch entry keyed by the entity's path in DataServices.
 */
using GEst.Client.ClientModules;
using RaldaVia.Client;

namespace Expertise
{
    /// <summary>
    /// Client module that prepares report data for export
    /// </summary>
    internal partial class ExportClientModule : ClientModuleBase, ILoadableClientModule, IClientModule, IActionProvider
    {
        /// <summary>
        /// Loads the related data of an export source and returns it as a report row
        /// </summary>
        /// <param name="source">report item or report row to export</param>
        /// <returns>the loaded report row, or null for any other source</returns>
        private ReportRow MapToRecord(IExportSource source)
        {
            // Item paths start at RowField or AttachmentsField, so the row and the attachments are
            // both reached through the item.
            ReportItem item = source as ReportItem;
            if (item != null)
            {
                // The fetch uses a handler built from the row and parent columns, and it runs
                // before any prefetch paths are registered for the item.
                DataServices.Adapter.FetchEntity(item, new ChangeHandler(new ValueList(new ColumnValue[] { ReportItem.RowField, ReportRow.ParentField })));
                AddPath(item, ReportItem.RowField, ReportRow.SectionField, ReportSection.HeaderField);
                AddPath(item, ReportItem.RowField, ReportRow.SectionField, ReportSection.FooterField);
                AddPath(item, ReportItem.RowField, ReportRow.SectionField, ReportSection.GroupField);
                AddPath(item, ReportItem.RowField, ReportRow.StatusField);
                AddPath(item, ReportItem.RowField, ReportRow.CategoryField);
                AddPath(item, ReportItem.RowField, ReportRow.PriorityField);
                AddPath(item, ReportItem.RowField, ReportRow.TagsField);
                AddPath(item, ReportItem.RowField, ReportRow.CreatedByField, UserAccount.ProfileField);
                AddPath(item, ReportItem.RowField, ReportRow.ModifiedByField, UserAccount.ProfileField);
                AddPath(item, ReportItem.RowField, ReportRow.AssignedToField, UserAccount.ProfileField);
                // LocationField is registered on its own and again with Region, District and
                // Address, each as a separate entry.
                AddPath(item, ReportItem.RowField, ReportRow.LocationField);
                AddPath(item, ReportItem.RowField, ReportRow.LocationField, Location.RegionField);
                AddPath(item, ReportItem.RowField, ReportRow.LocationField, Location.DistrictField);
                AddPath(item, ReportItem.RowField, ReportRow.LocationField, Location.AddressField);
                AddPath(item, ReportItem.RowField, ReportRow.CaseField, CaseFile.OwnerField);
                AddPath(item, ReportItem.RowField, ReportRow.ExpertField, Expert.QualificationsField);
                // Attachment paths start at the item itself rather than at its row.
                AddPath(item, ReportItem.AttachmentsField, Attachment.ContentField);
                AddPath(item, ReportItem.AttachmentsField, Attachment.AuthorField);
                AddPath(item, ReportItem.AttachmentsField, Attachment.TypeField);
                AddPath(item, ReportItem.RowField, ReportRow.CaseField, CaseFile.PartiesField, Party.PersonField, Person.AddressesField);
                AddPath(item, ReportItem.RowField, ReportRow.CaseField, CaseFile.DocumentsField);
                AddPath(item, ReportItem.RowField, ReportRow.CaseField, CaseFile.NotesField);
                AddPath(item, ReportItem.RowField, ReportRow.CaseField, CaseFile.EventsField);
                AddPath(item, ReportItem.RowField, ReportRow.ResultsField);
                // The dirty flag is reset only after the fetch and every path registration have
                // run, just before conversion.
                DataServices.Tracking.SetDirty(item, false);
                // Unlike the row branch, this branch returns a converted object rather than the
                // source instance.
                return DataServices.Converter.ToReportRow(item);
            }

            ReportRow row = source as ReportRow;
            if (row != null)
            {
                // This fetch includes the section and header columns, so no separate header path
                // follows, and each path below is one level shorter than its counterpart in the
                // item branch.
                DataServices.Adapter.FetchEntity(row, new ChangeHandler(new ValueList(new ColumnValue[] { ReportRow.SectionField, ReportSection.HeaderField })));
                // Only Region is registered under Location here, while the item branch also adds
                // Location, District and Address.
                AddPath(row, ReportRow.LocationField, Location.RegionField);
                AddPath(row, ReportRow.SectionField, ReportSection.FooterField);
                AddPath(row, ReportRow.SectionField, ReportSection.GroupField);
                AddPath(row, ReportRow.CaseField, CaseFile.OwnerField);
                AddPath(row, ReportRow.ExpertField, Expert.QualificationsField);
                AddPath(row, ReportRow.CreatedByField, UserAccount.ProfileField);
                AddPath(row, ReportRow.ModifiedByField, UserAccount.ProfileField);
                AddPath(row, ReportRow.AssignedToField, UserAccount.ProfileField);
                AddPath(row, ReportRow.CaseField, CaseFile.PartiesField, Party.PersonField, Person.AddressesField);
                AddPath(row, ReportRow.CaseField, CaseFile.DocumentsField);
                AddPath(row, ReportRow.CaseField, CaseFile.NotesField);
                AddPath(row, ReportRow.CaseField, CaseFile.EventsField);
                // ResultsField is added directly as a single ColumnPath, under the same
                // entity-path key that AddPath would use.
                DataServices.Prefetch.Add(DataServices.Paths.For(row), new ValueList((ColumnPath)ReportRow.ResultsField));
                DataServices.Tracking.SetDirty(row, false);
                // The same instance that was passed in is returned.
                return row;
            }

            // Any other IExportSource yields null, so callers must handle a null result.
            return null;
        }

        /// <summary>
        /// Adds a related data path to be loaded for the given entity
        /// </summary>
        /// <param name="entity">entity whose related data is loaded</param>
        /// <param name="columns">columns forming the path</param>
        private static void AddPath(IExportSource entity, params ColumnValue[] columns)
        {
            // The columns are read in order as a chain from the entity: (RowField, SectionField,
            // HeaderField) goes from item to row to section to header. A call with no columns
            // still adds an entry with an empty list.
            DataServices.Prefetch.Add(DataServices.Paths.For(entity), new ValueList(columns));
        }
    }
}
