/*
 * Keeps, per organisation key, a calendar of marked dates plus a weekday mask, and counts days in
 * a range from it. LoadEntries builds the entries: one under the empty key with the default mask,
 * and one per active F003_MO record with its ch_Holidays mask. It then marks each HOLIDAY row from
 * a year back onward onto one entry, or onto all entries when the row has no MO.
 * HandleProcessEvent reloads the cache after a committed change to HOLIDAY rows, or to F003_MO
 * rows that affects holidays. CountHolidays and CountNonWorkingDays read the entries under a
 * reader lock, checking a date's mark first and the weekday mask only when no mark applies.
 */
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Expressions;
using RaldaVia.Server;

namespace WorkCalendar
{
    public partial class HolidayCache : CompanySettingsSource<string, HolidayCache.CalendarEntry>
    {
        /// <summary>
        /// The counting methods take this reader-writer lock, and they and HandleProcessEvent go
        /// through the shared instance set here.
        /// </summary>
        public HolidayCache()
            : base("")
        {
            this.syncLock = (new System.Threading.ReaderWriterLock());
            instance = this;
        }
        /// <summary>
        /// Adds insert, update and delete of both F003_MO and HOLIDAY to the base subscriptions, so
        /// that HandleProcessEvent sees every change that can alter the loaded marks or masks.
        /// </summary>
        public override List<ProcessDescriptor> GetSubscriptions()
        {
            List<ProcessDescriptor> ids = base.GetSubscriptions();
            ids.Add(new ProcessDescriptor("KERNEL_INSERT", "IES.F003_MO"));
            ids.Add(new ProcessDescriptor("KERNEL_UPDATE", "IES.F003_MO"));
            ids.Add(new ProcessDescriptor("KERNEL_DELETE", "IES.F003_MO"));
            ids.Add(new ProcessDescriptor("KERNEL_INSERT", "IES.HOLIDAY"));
            ids.Add(new ProcessDescriptor("KERNEL_UPDATE", "IES.HOLIDAY"));
            ids.Add(new ProcessDescriptor("KERNEL_DELETE", "IES.HOLIDAY"));
            return ids;
        }
        protected override void LoadEntries(Dictionary<string, object> ids)
        {
            base.LoadEntries(ids);
            IDictionary<string, CalendarEntry> idicts = base.CreateEntries(ids, true);
            // The empty key holds the calendar used by CountNonWorkingDays, and it receives the
            // marks of holiday rows that have no MO; its mask stays at the constructor default of
            // 96.
            idicts.Add(string.Empty, new CalendarEntry() { isWorkDays = (new SortedList<DateTime, Hashtable>()) });
            EntityQuery exp = new EntityQuery("IES.F003_MO");
            exp.AddMapping(new EntityMapping(IXRARIX.Entities.F003_MO.sichHolidays));
            exp.AddOrder(IXRARIX.Entities.F003_MO.siaMCOD);
            exp.Condition = new Comparison(IXRARIX.Entities.F003_MO.siaIsActive, new ConstantValue(true));
            // Only the first record for a given fk_LpuId creates an entry, taken in MCOD order.
            // Later records with the same key are ignored, and keys already returned by
            // CreateEntries keep their own entry.
            foreach (F003_MO f003 in exp.Execute())
            {
                if (!idicts.ContainsKey(Convert.ToString(f003.fk_LpuId)))
                {
                    string lpuKey = Convert.ToString(f003.fk_LpuId);
                    CalendarEntry newEntry = new CalendarEntry();
                    // ch_Holidays.Value becomes the weekday mask, read by the counting methods as
                    // bit 1 for Monday through bit 64 for Sunday.
                    newEntry.SetRules(f003.ch_Holidays.Value);
                    newEntry.isWorkDays = new SortedList<DateTime, Hashtable>();
                    idicts.Add(lpuKey, newEntry);
                }
            }
            ProjectionQuery idexp = new ProjectionQuery();
            idexp.ClassName = "IES.HOLIDAY";
            // Only holidays dated from one year before today onward are loaded, so a count over
            // older dates falls back to the weekday masks alone.
            idexp.Condition = new Comparison(IXRARIX.Entities.HOLIDAY.siaHolidayDate, new ConstantValue(DateTime.Now.Date.AddYears(-1)), CompareOperator.GreaterOrEqual);
            idexp.AddOrder(IXRARIX.Entities.HOLIDAY.siaHolidayDate);
            ColumnList subExp = new ColumnList();
            subExp.Add(IXRARIX.Entities.HOLIDAY.siaHolidayDate);
            subExp.Add(IXRARIX.Entities.HOLIDAY.siaTransferDate);
            subExp.Add(IXRARIX.Entities.HOLIDAY.sichType);
            subExp.Add(IXRARIX.Entities.HOLIDAY.sipMo);
            // The column order fixes the indexes read below: 0 is the holiday date, 1 the transfer
            // date, 2 the type, 3 the MO and 4 the department code.
            subExp.Add(new GEst.Expression.Path(new PathSegment[] { IXRARIX.Entities.HOLIDAY.sipMoDepartment, MO_DEPARTMENT.siaCode }));
            idexp.Columns = subExp;
            foreach (object[] objs in idexp.Execute())
            {
                DateTime startday = (DateTime)objs[0];
                // A missing transfer date becomes DateTime.MinValue, which the checks below treat
                // as no transfer. A missing department code becomes the empty string, the key for
                // marks that apply to the whole MO.
                DateTime holidayend = ((objs[1] == null) ? DateTime.MinValue : (DateTime)(objs[1]));
                Int32 stType = (Int32)(objs[2]);
                string lpuId = ((objs[3] == null) ? null : (string)(objs[3]));
                string departCode = ((objs[4] == null) ? string.Empty : (string)(objs[4]));
                // Rows whose MO has no entry are skipped entirely.
                if (lpuId == null || idicts.ContainsKey(lpuId))
                {
                    if (lpuId == null)
                    {
                        // A row with no MO is marked on every entry, including the empty-key one,
                        // and always under the empty department key. A department-specific mark on
                        // the same date therefore still takes priority in CountHolidays.
                        foreach (KeyValuePair<string, CalendarEntry> p2 in idicts)
                        {
                            CalendarEntry entry = p2.Value;
                            MarkDay(startday, stType, ref entry, string.Empty);
                            if (holidayend > (DateTime.MinValue))
                            {
                                // The transfer date is marked as type 1, a working day, under the
                                // same department key.
                                MarkDay(holidayend, 1, ref entry, string.Empty);
                            }
                        }
                        continue;
                    }
                    CalendarEntry lpows = idicts[lpuId];
                    MarkDay(startday, stType, ref lpows, departCode);
                    if (holidayend > (DateTime.MinValue))
                    {
                        MarkDay(holidayend, 1, ref lpows, departCode);
                    }
                }
            }
        }
        /// <summary>
        /// Decides whether a committed change needs a Reload. For an F003_MO update, BeforeExecute
        /// stores in the process context, under a fixed key, whether ch_Holidays was modified, and
        /// AfterCommit reads that flag back, so an update that leaves the mask alone does not
        /// reload. The AfterCommit step relies on BeforeExecute having run for the same process.
        /// Inserts and deletes of F003_MO, and any HOLIDAY change, always reload.
        /// </summary>
        public override void HandleProcessEvent(ProcessEventKind eventKind, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (eventKind == ProcessEventKind.BeforeExecute)
            {
                F003_MO f003 = process.Entity as F003_MO;
                if (f003 != null && process.ProcessTypeId == "KERNEL_UPDATE")
                {
                    process.Context.SetValue("{DC941157-30EB-41F4-ACC8-C66D9FD2D98F}", f003.ch_Holidays.IsModified);
                    return;
                }
            }
            else if (eventKind == ProcessEventKind.AfterCommit)
            {
                bool isProcessEventNeeded = false;
                if (process.Entity is F003_MO)
                {
                    string processTypeId = process.ProcessTypeId;
                    if (processTypeId == "KERNEL_UPDATE")
                    {
                        isProcessEventNeeded = (bool)(process.Context.GetValue("{DC941157-30EB-41F4-ACC8-C66D9FD2D98F}"));
                    }
                    else if (processTypeId == "KERNEL_INSERT" || processTypeId == "KERNEL_DELETE")
                    {
                        isProcessEventNeeded = true;
                    }
                }
                else if (process.Entity is HOLIDAY)
                {
                    isProcessEventNeeded = true;
                }
                if (isProcessEventNeeded)
                {
                    instance.Reload();
                }
            }
        }
        /// <summary>
        /// Records one mark for a date and department: true for type 1 (working) and false for any
        /// other type. The first mark stands, except that a working mark replaces a non-working
        /// one; a non-working mark never replaces a working one. For example, a type 2 row marks
        /// its date false, another row's transfer to that day turns the mark true, and a further
        /// type 2 row leaves it true.
        /// </summary>
        private static void MarkDay(DateTime day, Int32 aiType, ref CalendarEntry lpows, string depart)
        {
            Hashtable dictDay = null;
            if (lpows.isWorkDays.TryGetValue(day, out dictDay))
            {
                if (dictDay[depart] != null && !((bool)dictDay[depart]) && aiType == 1)
                {
                    lpows.isWorkDays[day][depart] = true;
                    return;
                }
                else if (dictDay[depart] == null)
                {
                    dictDay[depart] = (aiType == 1);
                    return;
                }
            }
            else
            {
                dictDay = (new Hashtable());
                dictDay[depart] = (aiType == 1);
                lpows.isWorkDays.Add(day, dictDay);
            }
        }
        /// <summary>
        /// Counts non-working days in [startTime, endTime) for the given MO and department. It
        /// returns 0 for a null or unknown lpuId, and also when startTime is not before endTime.
        /// Each day is looked up by exact DateTime key while stepping one day at a time from
        /// startTime. Over a Monday-to-Monday week with mask 96 and no marks, only Saturday and
        /// Sunday count, giving 2.
        /// </summary>
        public int CountHolidays(DateTime startTime, DateTime endTime, string lpuId, string departCode)
        {
            if (lpuId == null || !instance.ContainsKey(lpuId))
            {
                return 0;
            }
            DateTime startDate = startTime;
            int cnt = 0;
            while (startDate < endTime)
            {
                CalendarEntry lpows = instance.GetValue(lpuId);
                try
                {
                    // The lock is taken and released once per day, not once per count.
                    syncLock.AcquireReaderLock(ServiceBase.LockTimeout);
                    Hashtable dictDay;
                    bool flag = true;
                    // A department's own mark wins over the whole-MO mark under the empty key. A
                    // false mark counts as non-working, while a true mark counts nothing and also
                    // skips the weekday rule.
                    if (lpows.isWorkDays.TryGetValue(startDate, out dictDay))
                    {
                        if (dictDay[departCode] != null)
                        {
                            flag = false;
                            if (!((bool)dictDay[departCode]))
                            {
                                cnt += 1;
                            }
                        }
                        else if (dictDay[string.Empty] != null)
                        {
                            flag = false;
                            if (!((bool)dictDay[string.Empty]))
                            {
                                cnt += 1;
                            }
                        }
                    }
                    // With no applicable mark, a set bit for the weekday means a non-working day.
                    if (flag == true)
                    {
                        switch (startDate.DayOfWeek)
                        {
                            case (DayOfWeek.Friday):
                                if ((lpows).IsRule5Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Monday):
                                if ((lpows).IsRule1Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Saturday):
                                if ((lpows).IsRule6Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Sunday):
                                if ((lpows).IsRule7Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Thursday):
                                if ((lpows).IsRule4Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Tuesday):
                                if ((lpows).IsRule2Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Wednesday):
                                if ((lpows).IsRule3Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    startDate = startDate.AddDays(1);
                }
                finally
                {
                    syncLock.ReleaseReaderLock();
                }
            }
            return cnt;
        }
        /// <summary>
        /// Counts days strictly between the two dates on the empty-key calendar, in either argument
        /// order. The loop begins the day after the earlier date and stops before the later one, so
        /// equal or adjacent dates give 0. Its test is the reverse of CountHolidays: a marked date
        /// counts when its empty-department mark is true or absent, and an unmarked date counts
        /// when its weekday bit is clear. From a Monday to the next Monday with mask 96 and no
        /// marks, Tuesday to Friday count and the weekend does not, giving 4.
        /// </summary>
        public int CountNonWorkingDays(DateTime start_t, DateTime end_t)
        {
            DateTime _start_t = start_t;
            if (start_t > end_t)
            {
                _start_t = end_t;
                end_t = start_t;
            }
            DateTime startDate = _start_t;
            int cnt = 0;
            // Only the empty-key entry is read, so marks that holiday rows place on a single MO
            // never affect this count.
            CalendarEntry cache = instance.GetValue(string.Empty);
            startDate = startDate.AddDays(1);
            while (startDate < end_t)
            {
                try
                {
                    syncLock.AcquireReaderLock(ServiceBase.LockTimeout);
                    // A marked date counts only when its mark is true; a false mark is not counted.
                    Hashtable day;
                    if (cache.isWorkDays.TryGetValue(startDate, out day))
                    {
                        // A date marked only for departments has no empty-key value and is
                        // counted.
                        if (day[string.Empty] == null || (bool)day[string.Empty])
                        {
                            ++cnt;
                        }
                    }
                    else
                    {
                        switch (startDate.DayOfWeek)
                        {
                            case (DayOfWeek.Friday):
                                if (!(cache).IsRule5Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Monday):
                                if (!(cache).IsRule1Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Saturday):
                                if (!(cache).IsRule6Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Sunday):
                                if (!(cache).IsRule7Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Thursday):
                                if (!(cache).IsRule4Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Tuesday):
                                if (!(cache).IsRule2Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            case (DayOfWeek.Wednesday):
                                if (!(cache).IsRule3Set())
                                {
                                    cnt += 1;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    startDate = startDate.AddDays(1);
                }
                finally
                {
                    syncLock.ReleaseReaderLock();
                }
            }
            return cnt;
        }
        public partial class CalendarEntry
        {
            /// <summary>
            /// A new entry has an empty date list and mask 96, bits 32 and 64, which the counting
            /// methods read as Saturday and Sunday.
            /// </summary>
            public CalendarEntry()
            {
                this.isWorkDays = (new SortedList<DateTime, Hashtable>());
                this.SetRules(96);
            }
            /// <summary>
            /// Replaces the whole mask without checking the value; bits above 64 are never read.
            /// </summary>
            public void SetRules(Int32 value)
            {
                rules = value;
            }
            /// <summary>
            /// Each IsRuleNSet tests the single bit 1 &lt;&lt; (N-1). The counting methods read
            /// rule 1 for Monday through rule 7 for Sunday.
            /// </summary>
            public bool IsRule1Set()
            {
                return (rules & 1) != 0;
            }
            public bool IsRule2Set()
            {
                return (rules & 2) != 0;
            }
            public bool IsRule3Set()
            {
                return (rules & 4) != 0;
            }
            public bool IsRule4Set()
            {
                return (rules & 8) != 0;
            }
            public bool IsRule5Set()
            {
                return (rules & 16) != 0;
            }
            public bool IsRule6Set()
            {
                return (rules & 32) != 0;
            }
            public bool IsRule7Set()
            {
                return (rules & 64) != 0;
            }
        }
    }
}
