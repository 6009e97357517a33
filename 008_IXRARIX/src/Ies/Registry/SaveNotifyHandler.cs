/*
 * Helpers for the "Save" operation that close a registry record, normalise name capitalisation,
 * build re-expertise report attributes and describe the changes pending on an entity graph.
 * GetOperations declares only "Save" and does not call the base list. CloseRegistry stamps close
 * and edit times and copies controller versions from two generators onto the record.
 * CapitalizeNameParts splits a name on spaces and hyphens and title-cases each part.
 * GetPropertyError walks an item's editable properties and recurses into child entities, sharing a
 * visited list so that each child is walked only once.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;
using IXRARIX.Entities;
using GEst.Expression;
using RaldaVia.Tools;
using System.Text;
using ProcessCore;
using ProcessModel;
using Evaluation;
using FilterModel;
using ValueModel;
using QueryModel;

namespace Ies.Registry
{
    internal class SaveNotifyHandler : ProcessHandlerBase
    {
        public override List<ProcessDescriptor> GetOperations()
        {
            return new List<ProcessDescriptor>
            {
                new ProcessDescriptor("Save", null)
            };
        }

        private SCHET_SLUCH GetSchetSluch(MEDICAL_REQUEST_ITEM entity)
        {
            // Returns the first accomplished SCHET_SLUCH, or null when the list is empty.
            if (ListOperations.Count(entity.SchetSluchAccomplished) > 0)
            {
                return (SCHET_SLUCH)ListOperations.GetAt(entity.SchetSluchAccomplished, 0);
            }
            return null;
        }

        private AttributeList FillReportMainData()
        {
            AttributeList rer = new AttributeList();
            string reason = null;
            // GetDenyReasons reports a problem through the ref argument, and a non-null value
            // aborts the build with a client-facing exception.
            ExpertiseHelper.CreateRepExpertiseReestr(rer.Add(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished), F014DenyReasonHolder.CurrentHolder.GetDenyReasons(ref reason));
            if (reason != null)
            {
                throw new RaldaVia.Exceptions.ClientInformationException(reason, "Ошибка проведения реэкспертизы");
            }
            return rer;
        }

        static HandlerKey log = new HandlerKey("IES", "SaveNotifyHandler");

        static readonly char[] delimiters = new char[] { ' ', '-' };

        internal static void CloseRegistry(EntityItem item)
        {
            var entity = (REESTR_CLOSE_INFO)item;
            if (entity.DateClose.IsNull)
            {
                // DateClose is set only when empty, so a record closed again keeps its first close
                // time.
                entity.DateClose.Value = DateTime.Now;
            }
            if (entity.IsModified)
            {
                entity.DateEdit.Value = DateTime.Now;
            }
            // Each version is copied only when the generator has one, so a null never overwrites a
            // value already stored.
            if (HcProfileRDFileGenerator.CurrentControllerVersion != null)
            {
                entity.CurrentControllerVersion = HcProfileRDFileGenerator.CurrentControllerVersion;
            }
            if (ExportSchetsFromPersonalBillGenerator.CurrentControllerVersion != null)
            {
                entity.ExportSchetsCurrentControllerVersion = ExportSchetsFromPersonalBillGenerator.CurrentControllerVersion;
            }
        }

        internal static string CapitalizeNameParts(string s)
        {
            if (s != null)
            {
                // Outer spaces and hyphens are removed first, so a name made only of delimiters
                // returns null.
                s = s.Trim(delimiters);

                if (s.Length == 0) return null;
                if (s.Length == 1)
                {
                    s = s.ToUpper();
                }
                else
                {
                    int first = 0;
                    int last = 0;
                    string result = string.Empty;
                    // Each pass takes the text from first up to the next delimiter, upper-cases
                    // its first letter, lower-cases the rest and keeps the delimiter. For
                    // "anna-maria smith" the passes give "Anna-", then "Maria ", then "Smith",
                    // which yields "Anna-Maria Smith".
                    do
                    {
                        last = s.IndexOfAny(delimiters, first);
                        // When a delimiter sits right at first, as with the second space in "a
                        // b", the empty part is skipped and the delimiter is dropped, so "a  b"
                        // becomes "A B".
                        if (last != first)
                        {
                            if (last > 0)
                            {
                                var del = s[last];
                                result = result + char.ToUpper(s.Substring(first, last - first).Trim()[0]).ToString() + s.Substring(++first, last - first).Trim().ToLower() + del;
                            }
                            else
                            {
                                // A negative index means no delimiter is left, so this branch
                                // handles the last part and the loop then ends.
                                result = result + char.ToUpper(s.Substring(first++).Trim()[0]).ToString() + s.Substring(first).ToLower();
                            }

                        }
                        first = last + 1;
                    }
                    while (last > 0);

                    return result;
                }
            }
            return s;
        }

        /// <summary>
        /// Returns one line per changed property, each as caption plus field caption, " - " and the
        /// value in quotes. The caption prefix grows with each nested level. visitedItems holds the
        /// ItemInfo of children already walked and stops cycles, but the item passed in is not
        /// added here.
        /// </summary>
        private string GetPropertyError(EntityItem dataItem, string caption, List<ValidationError> visitedItems)
        {
            var builder = new System.Text.StringBuilder();
            foreach (var field in ImportContext.GetByFQN(dataItem.ObjectType).Properties.Values)
            {
                // Key, system and read-only properties cannot be edited, so they never appear in
                // the result.
                if (field.IsKey || field.IsSystem || field.IsReadOnly) continue;

                var propertyValue = new PropertyAccess(field.Name).Evaluate(dataItem, null);
                if (propertyValue is IDataItem)
                {
                    var holder = (LargeObject)propertyValue;
                    if (holder.HasValue)
                    {
                        var childItem = holder.Value as EntityItem;
                        if (childItem != null && childItem.IsNew)
                        {
                            ImportContext childType = ImportContext.GetByFQN(childItem.ObjectType);
                            if (!visitedItems.Contains(childItem.ItemInfo))
                            {
                                visitedItems.Add(childItem.ItemInfo);
                                // The result for a new child is appended even when it is empty,
                                // which adds a blank line.
                                builder.AppendLine(GetPropertyError(childItem, caption + childType.Caption + ".", visitedItems));
                            }
                        }
                        else if (childItem != null && holder.IsChanged)
                        {
                            ImportContext childType = ImportContext.GetByFQN(childItem.ObjectType);
                            // For a changed reference, the referenced item's display text is read
                            // from storage by its Id, limited to one row.
                            var query = new EntityQuery(childType.Name);
                            query.Filter = new FilterCondition(new PropertyAccess(childType.KeyProperty.Name), new ConstantValue(childItem.Id));
                            query.MaxCount = 1;
                            query.Attributes = new AttributeList(EntityItem.TextPath);

                            EntityItem last = query.Load()[0];
                            if (last != null)
                            {
                                builder.AppendFormat("{0}{1} - '{2}'", caption, field.Caption, last.Text).AppendLine();
                            }
                        }
                        else if (childItem != null && !visitedItems.Contains(childItem.ItemInfo))
                        {
                            visitedItems.Add(childItem.ItemInfo);
                            // Unchanged children are walked for nested changes under the parent's
                            // type caption, and only a non-empty result is appended.
                            var overserror = GetPropertyError(childItem, caption + dataItem.ItemType.Caption + ".", visitedItems);
                            if (overserror != string.Empty)
                            {
                                builder.AppendLine(overserror);
                            }
                        }
                    }
                }
                else if (propertyValue is LargeObject && ((LargeObject)propertyValue).IsChanged)
                {
                    // Simple values are reported only when changed, using the value itself as the
                    // text.
                    builder.AppendFormat("{0}{1} - '{2}'", caption, field.Caption, ((LargeObject)propertyValue).Value).AppendLine();
                }
            }
            return builder.ToString();
        }
    }
}
