using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace IXRARIX.Server
{
    /// <summary>
    /// Caches holiday calendars keyed by MCOD of each active medical organisation; the empty-string
    /// key holds the default calendar used for organisation-independent counts.
    /// </summary>
    class HolidayHolder : IXRARIX.Entities.Holders.QueriedCachedDataHolder<string, HolidayHolder.LpuHoliday>
    {
        /// <summary>
        /// Set by the last constructed instance; static helpers and Notify reach the cache through
        /// it.
        /// </summary>
        public static HolidayHolder CurrentHolder;

        protected readonly ReaderWriterLock rwl = new ReaderWriterLock();
        
        public HolidayHolder()
        {
            this.Description = Resources.HolidayHolderDescription;
            CurrentHolder = this;
        }

        /// <summary>
        /// Subscribes to changes of medical organisations and holidays so the cache can be
        /// refreshed after they commit.
        /// </summary>
        public override List<GEst.Common.ProcessKey> GetNotifyKeys()
        {
            List<GEst.Common.ProcessKey> keys = base.GetNotifyKeys();
            keys.Add(new GEst.Common.ProcessKey(Entities.Processes.KernelProcessHandler.InsertProcessName, F003_MO.ObjectName));
            keys.Add(new GEst.Common.ProcessKey(Entities.Processes.KernelProcessHandler.UpdateProcessName, F003_MO.ObjectName));
            keys.Add(new GEst.Common.ProcessKey(Entities.Processes.KernelProcessHandler.DeleteProcessName, F003_MO.ObjectName));

            keys.Add(new GEst.Common.ProcessKey(Entities.Processes.KernelProcessHandler.InsertProcessName, HOLIDAY.ObjectName));
            keys.Add(new GEst.Common.ProcessKey(Entities.Processes.KernelProcessHandler.UpdateProcessName, HOLIDAY.ObjectName));
            keys.Add(new GEst.Common.ProcessKey(Entities.Processes.KernelProcessHandler.DeleteProcessName, HOLIDAY.ObjectName));
            return keys;
        }
        
        /// <summary>
        /// Builds the whole cache from scratch: the default entry, one entry per active
        /// organisation, then holiday dates from one year before today onward.
        /// </summary>
        protected override void OnLoad(Dictionary<string, object> data)
        {
            base.OnLoad(data);
            IDictionary<string, LpuHoliday> innerHashtable = GetInnerHashtable(data, true);
            // The default entry keeps the constructor's week schedule, so only Saturday and Sunday
            // are days off there.
            innerHashtable.Add(string.Empty, new LpuHoliday { Holidays = new SortedList<DateTime, Hashtable>() });
            Query lpuFromF003Query = new Query(F003_MO.ObjectName);
            lpuFromF003Query.ReturnAttributes = new PathsCollection(F003_MO.sichHolidays);
            lpuFromF003Query.AddLexemToOrderBy(F003_MO.siaMCOD);
            lpuFromF003Query.Condition = new Criterion(F003_MO.siaIsActive, new ConstOperand(true));
            var lpuFromF003 = lpuFromF003Query.Run();
            foreach (F003_MO lpu in lpuFromF003)
            {
                // Only the first row per MCOD is kept; later duplicates are skipped rather than
                // raising on Add.
                if (!innerHashtable.ContainsKey(lpu.MCOD.Value))
                {
                    innerHashtable.Add(lpu.MCOD.Value, new LpuHoliday() { MoWorkShedule = lpu.Holidays.Value, Holidays = new SortedList<DateTime, Hashtable>() });
                }
            }
            QueryValue q = new QueryValue();
            q.EntityName = HOLIDAY.ObjectName;
            // Holidays older than one year are not loaded, so counts over earlier periods fall
            // back to the week schedule alone.
            q.Condition = new Criterion(HOLIDAY.siaHolidayDate, new ConstOperand(DateTime.Now.Date.AddYears(-1)), CriterionOperator.GreaterEqual);
            q.AddLexemToOrderBy(HOLIDAY.siaHolidayDate);
            LexemList valuesList = new LexemList();
            valuesList.Add(HOLIDAY.siaHolidayDate);
            valuesList.Add(HOLIDAY.siaTransferDate);
            valuesList.Add(HOLIDAY.sichType);
            valuesList.Add(HOLIDAY.sipMo);
            valuesList.Add(new Path(HOLIDAY.sipMoDepartment, MO_DEPARTMENT.siaCode));
            q.Value = valuesList;
            var queryResultValue = q.Run();
            foreach (object[] entry in (List<object[]>)queryResultValue)
            {
                DateTime hd = (DateTime)entry[0];
                // A missing transfer date becomes MinValue, which later means "no transfer day".
                DateTime td = entry[1] == null ? DateTime.MinValue : (DateTime)entry[1];
                int type = (int)entry[2];
                string mcodd = entry[3] == null ? null : (string)entry[3];
                // A holiday without a department is stored under the empty-string department key,
                // the organisation-wide fallback.
                string depCode = entry[4] == null ? string.Empty : (string)entry[4];
                // Rows for organisations not in the cache (inactive or unknown) are dropped.
                if (mcodd == null || innerHashtable.ContainsKey(mcodd))
                {
                    // A holiday with no organisation applies to every cached entry, including the
                    // default one, and always under the empty department key.
                    if (mcodd == null)
                    {
                        foreach (KeyValuePair<string, LpuHoliday> lpuh in innerHashtable)
                        {
                            LpuHoliday item = lpuh.Value;
                            AddDate(hd, type, ref item, string.Empty);
                            if (td != DateTime.MinValue)
							{
                                // The transfer date is added as type 1, so that date gets a true
                                // flag alongside any day-off entry on it.
                                AddDate(td, 1, ref item, string.Empty);
                            }
                        }
                    }
                    else
                    {
                        LpuHoliday item = innerHashtable[mcodd];
                        AddDate(hd, type, ref item, depCode);
                        if (td != DateTime.MinValue)
                        {
                            AddDate(td, 1, ref item, depCode);
                        }
                    }
                }
            }
        }

        public override void Notify(GEst.Common.NotifyStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // Before commit the head process records whether the holiday schedule field was
            // edited, because after commit that flag is read back from there.
            if (stage == GEst.Common.NotifyStage.VotePhase)
            {
                if (process.Object is F003_MO && process.Name == Entities.Processes.KernelProcessHandler.UpdateProcessName)
                {
                    var headProcess = process.GetHeadProcess();
                    headProcess.SetParameterValue(Entities.Processes.KernelProcessHandler.WasEditedParameter, ((F003_MO)process.Object).Holidays.WasEdited);
                }
            }
            // Only a schedule edit, an organisation insert or delete, or any holiday change
            // triggers a full reload.
            if (stage == GEst.Common.NotifyStage.AfterCommitPhase)
            {
                bool isHoliday = false;
                if (process.Object is F003_MO)
                {
                    if (process.Name == Entities.Processes.KernelProcessHandler.UpdateProcessName)
                    {
                        var headProcess = process.GetHeadProcess();
                        isHoliday = (bool)headProcess.GetParameterValue(Entities.Processes.KernelProcessHandler.WasEditedParameter);
                    }
                    else if (process.Name == Entities.Processes.KernelProcessHandler.InsertProcessName || process.Name == Entities.Processes.KernelProcessHandler.DeleteProcessName)
                    {
                        isHoliday = true;
                    }
                }
                else if (process.Object is HOLIDAY)
                {
                    isHoliday = true;
                }
                if (isHoliday)
                {
                    CurrentHolder.CI.Refresh();
                }
            }
        }

        /// <summary>
        /// Records one date for one department; the stored bool is true when type equals 1. An
        /// existing true is never downgraded, an existing false is raised to true by a type 1
        /// entry, and the first entry for a department otherwise wins.
        /// </summary>
        private static void AddDate(DateTime hd, int type, ref LpuHoliday item, string depcode)
        {
            Hashtable depHoliday;
            if (item.Holidays.TryGetValue(hd, out depHoliday))
            {
                if (depHoliday[depcode] != null && !(bool)depHoliday[depcode] && type == 1)
                {
                    item.Holidays[hd][depcode] = true;
                }
                else if (depHoliday[depcode] == null)
                {
                    depHoliday[depcode] = type == 1;
                }
            }
            else
            {
                depHoliday = new Hashtable();
                depHoliday[depcode] = type == 1;
                item.Holidays.Add(hd, depHoliday);
            }
        }

        /// <summary>
        /// Counts days off from begindate to enddate inclusive for one organisation; returns 0 for
        /// a null or uncached code, and also when begindate is after enddate.
        /// </summary>
        public int GetHolidaysCount(DateTime begindate, DateTime enddate, string lpucode, string depcode)
        {
            // The lookup is made outside the reader lock.
            if (lpucode == null || !CurrentHolder.Contains(lpucode))
            {
                return 0;
            }

            DateTime dt = begindate;
            int holidays = 0;
            while (dt <= enddate)
            {
                // The entry is fetched again on every day of the loop.
                LpuHoliday lhd = CurrentHolder[lpucode];
                try
                {
                    rwl.AcquireReaderLock(RaldaVia.Common.HolderBase.lockTimeout);
                    bool isWork = true;
                    Hashtable depHoliday;
                    // A department entry takes precedence over the organisation-wide one; a listed
                    // date with a false flag counts as a day off, and a true flag counts as a
                    // working day regardless of weekday.
                    if (lhd.Holidays.TryGetValue(dt, out depHoliday))
                    {
                        if (depHoliday[depcode] != null)
                        {
                            isWork = false;
                            if (!(bool)depHoliday[depcode])
                                holidays++;
                        }
                        else if (depHoliday[string.Empty] != null)
                        {
                            isWork = false;
                            if (!(bool)depHoliday[string.Empty])
                                holidays++;
                        }
                    }
                    // Dates not listed for this department or organisation-wide fall back to the
                    // week schedule, where a set bit marks the weekday as a day off.
                    if (isWork)
                    {
                        switch (dt.DayOfWeek)
                        {
                            case DayOfWeek.Friday:
                                if (lhd.Friday)
                                    holidays++;
                                break;
                            case DayOfWeek.Monday:
                                if (lhd.Monday)
                                    holidays++;
                                break;
                            case DayOfWeek.Saturday:
                                if (lhd.Saturday)
                                    holidays++;
                                break;
                            case DayOfWeek.Sunday:
                                if (lhd.Sunday)
                                    holidays++;
                                break;
                            case DayOfWeek.Thursday:
                                if (lhd.Thursday)
                                    holidays++;
                                break;
                            case DayOfWeek.Tuesday:
                                if (lhd.Tuesday)
                                    holidays++;
                                break;
                            case DayOfWeek.Wednesday:
                                if (lhd.Wednesday)
                                    holidays++;
                                break;
                        }
                    }
                    dt = dt.AddDays(1);
                }
                finally
                {
                    rwl.ReleaseReaderLock();
                }
            }

            return holidays;
        }

        /// <summary>
        /// Counts working days between two dates using the default calendar only; the order of the
        /// arguments does not matter, and the earlier date is excluded while the later one is
        /// included. Example: Monday to the following Monday gives 5 with no listed holidays.
        /// </summary>
        public int GetWorkDaysCount(DateTime begindate, DateTime enddate)
        {
            DateTime dt = begindate;
            if (begindate > enddate) {
                dt = enddate;
                enddate = begindate;
            }
            int workdays = 0;
            // Reads the default entry, so per-organisation schedules and department holidays are
            // not considered here.
            LpuHoliday lhd = CurrentHolder[string.Empty];
            dt = dt.AddDays(1);
            while (dt <= enddate)
            {
                try
                {
                    rwl.AcquireReaderLock(RaldaVia.Common.HolderBase.lockTimeout);
                    // A listed date counts as a working day only when its flag is true.
                    if (lhd.Holidays.ContainsKey(dt))
                    {
                        if ((bool)lhd.Holidays[dt][string.Empty])
                            workdays++;
                    }
                    else
                    {
                        switch (dt.DayOfWeek)
                        {
                            case DayOfWeek.Friday:
                                if (!lhd.Friday)
                                    workdays++;
                                break;
                            case DayOfWeek.Monday:
                                if (!lhd.Monday)
                                    workdays++;
                                break;
                            case DayOfWeek.Saturday:
                                if (!lhd.Saturday)
                                    workdays++;
                                break;
                            case DayOfWeek.Sunday:
                                if (!lhd.Sunday)
                                    workdays++;
                                break;
                            case DayOfWeek.Thursday:
                                if (!lhd.Thursday)
                                    workdays++;
                                break;
                            case DayOfWeek.Tuesday:
                                if (!lhd.Tuesday)
                                    workdays++;
                                break;
                            case DayOfWeek.Wednesday:
                                if (!lhd.Wednesday)
                                    workdays++;
                                break;
                        }
                    }
                    dt = dt.AddDays(1);
                }
                finally
                {
                    rwl.ReleaseReaderLock();
                }
            }
            return workdays;
        }

        /// <summary>
        /// One organisation's calendar: listed dates map to a per-department table of flags, and
        /// the week schedule is a bit mask.
        /// </summary>
        public class LpuHoliday
        {
            private enum WeekDay
            {
                Monday = 0b0_0001,
                Tuesday = 0b0_0010,
                Wednesday = 0b0_0100,
                Thursday = 0b0_1000,
                Friday = 0b0_1_0000,
                Saturday = 0b010_0000,
                Sunday = 0b100_0000
            }
            private int _MoWorkShedule;
            public SortedList<DateTime, Hashtable> Holidays = new SortedList<DateTime, Hashtable>();

            public LpuHoliday()
            {
                // Bits 32 and 64 set: Saturday and Sunday are days off, Monday to Friday are
                // working days.
                this.MoWorkShedule = 0b110_0000;    //пн-пт, вых-сб,вс
            }

            /// <summary>
            /// Bit n from the low end marks a day off, Monday = 1 through Sunday = 64.
            /// </summary>
            public int MoWorkShedule { set => _MoWorkShedule = value; }
            public bool Monday => (_MoWorkShedule & 1) != 0;
            public bool Tuesday => (_MoWorkShedule & 2) != 0;
            public bool Wednesday => (_MoWorkShedule & 4) != 0;
            public bool Thursday => (_MoWorkShedule & 8) != 0;
            public bool Friday => (_MoWorkShedule & 16) != 0;
            public bool Saturday => (_MoWorkShedule & 32) != 0;
            public bool Sunday => (_MoWorkShedule & 64) != 0;
        }
    }
}
