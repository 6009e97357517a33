/*
 * Keeps a cache of production calendars, each a set of weekday flags plus a date-sorted table of
 * marked days, and counts working or non-working days over a period from it. LoadCalendars builds
 * the cache in three steps: a common calendar under the empty key, one calendar per flagged
 * IES.F003_MO record, then holiday records from the last year merged in through AddHoliday. Each
 * marked day holds a Hashtable from employee id to a bool, where true comes from day type 1 and
 * the empty id carries the mark shared by everyone. HandleProcessEvent reloads the cache after
 * relevant record changes, and the counting methods read it through ActiveInstance.
 */
namespace Calendar {
    using RaldaVia.Common;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading;
    
    
    /// <summary>
    /// Класс праздников.
    /// Хранит производственные календари с праздничными и перенесенными днями.
    /// </summary>
    public partial class HolidayCalendar : RecordCacheBase<string, HolidayCalendar.CalendarEntry> {
        /// <summary>
        /// Локер для доступа к календарям.
        /// </summary>
        private readonly ReaderWriterLock _rwLocker = new ReaderWriterLock();
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public HolidayCalendar() {
            this.SetVariant("");
            // The counting methods and HandleProcessEvent work through ActiveInstance, so the most
            // recently constructed instance is the one they use.
            ActiveInstance = this;
        }
        /// <summary>
        /// Adds insert, update and delete descriptors for the IES.F003_MO and IES.HOLIDAY entities,
        /// the same record changes that HandleProcessEvent reacts to by reloading.
        /// </summary>
        public override List<ActionDescriptor> GetKernelEvents() {
            List<ActionDescriptor> lst = base.GetKernelEvents();
            lst.Add(new ActionDescriptor("KERNEL_INSERT", "IES.F003_MO"));
            lst.Add(new ActionDescriptor("KERNEL_UPDATE", "IES.F003_MO"));
            lst.Add(new ActionDescriptor("KERNEL_DELETE", "IES.F003_MO"));
            lst.Add(new ActionDescriptor("KERNEL_INSERT", "IES.HOLIDAY"));
            lst.Add(new ActionDescriptor("KERNEL_UPDATE", "IES.HOLIDAY"));
            lst.Add(new ActionDescriptor("KERNEL_DELETE", "IES.HOLIDAY"));
            return lst;
        }
        /// <summary>
        /// Обработчик, который срабатывает при загрузке календарей.
        /// </summary>
        /// <param name="parameters">Входные параметры</param>
        protected override void LoadCalendars(Dictionary<string, object> parameters) {
            base.LoadCalendars(parameters);
            // по умолчанию также добавляется запись с пустым вариантом
            IDictionary<string, HolidayCalendar.CalendarEntry> calendars = base.FindEntities(parameters, true);
            // A default-constructed entry carries flags 96, so the common calendar answers true
            // for HasOption6 and HasOption7 on unmarked Saturdays and Sundays; CountNonWorkingDays
            // reads only this entry.
            calendars.Add(String.Empty, new HolidayCalendar.CalendarEntry {
                holidays = new SortedList<DateTime, Hashtable>()
            });
            
            // начитать из f003_mo все производственные календари и добавить их в холидей
            EntityQuery query = new EntityQuery("IES.F003_MO");
            query.SetParameters(new MessageList(DoctorRef.DeletionTime));
            query.OrderBy(DoctorRef.Code);
            // Only records with HolidayInWork true produce calendars; holiday rows naming any
            // other calendar id are dropped further down.
            query.Filter = new FilterClause(DoctorRef.HolidayInWork, new ConstantValue(true));
            
            foreach (DoctorRef record in query.Select()) {
                // Rows come in Code order and an id already present is skipped, so the first
                // record per calendar id supplies the flags and Add never meets a duplicate key.
                if (!calendars.ContainsKey(record.CalendarId.ToString())) {
                    CalendarEntry entry = new CalendarEntry();
                    // DaysOff becomes the weekday bit mask, e.g. 31 sets bits 0 to 4, so Monday to
                    // Friday pass HasOption1 to HasOption5.
                    entry.SetFlags(Convert.ToInt32(record.DaysOff));
                    entry.holidays = new SortedList<DateTime, Hashtable>();
                    calendars.Add(record.CalendarId.ToString(), entry);
                }
            }
            
            // дополнить календари праздниками, начиная с даты год назад
            HolidayQuery holidayQuery = new HolidayQuery();
            holidayQuery.SetEntityName("IES.HOLIDAY");
            ParamName dateField = HolidayRecord.HolidayDate;
            DateTime firstHoliday = DateTime.Now;
            firstHoliday = firstHoliday.Date;
            // With the time of day dropped, the filter keeps dates strictly after the same day one
            // year earlier; older holidays never enter the cache.
            holidayQuery.Filter = new FilterClause(dateField, new ConstantValue(firstHoliday.AddYears(-1)), FilterOperator.Greater);
            holidayQuery.OrderBy(HolidayRecord.HolidayDate);
            
            ExpertiseCommand columns = new ExpertiseCommand();
            columns.Add(HolidayRecord.HolidayDate);
            columns.Add(HolidayRecord.TransferDate);
            columns.Add(HolidayRecord.DayType);
            columns.Add(HolidayRecord.CalendarId);
            columns.Add(new ConditionGroup(new Condition[] { HolidayRecord.EmployeeId, QueryConstant.Empty }));
            holidayQuery.Columns = columns;
            
            // Row positions follow the column order added above: date, transfer date, day type,
            // calendar id, employee id; a null transfer becomes MinValue and a null employee id
            // becomes the empty, shared key.
            foreach (object[] item in (List<object[]>)holidayQuery.Execute()) {
                DateTime holiday = (DateTime)item[0];
                DateTime transferDate = item[1] == null ? DateTime.MinValue : (DateTime)item[1];
                int dayType = (int)item[2];
                string calendarId = item[3] == null ? null : (string)item[3];
                string employeeId = item[4] == null ? String.Empty : (string)item[4];
                // A holiday with no calendar id goes into every calendar, the common one included,
                // under the empty key even if an employee id was read; one naming an unloaded
                // calendar is ignored.
                if (calendarId == null || calendars.ContainsKey(calendarId)) {
                    if (calendarId == null)
                        foreach (KeyValuePair<string, CalendarEntry> i in calendars) {
                            CalendarEntry entry = i.Value;
                            AddHoliday(holiday, dayType, ref entry, String.Empty);
                            // A transfer date is added with day type 1, so it is marked true
                            // alongside the holiday itself.
                            if (transferDate > DateTime.MinValue)
                                AddHoliday(transferDate, 1, ref entry, String.Empty);
                        }
                    else {
                        CalendarEntry calendar = calendars[calendarId];
                        AddHoliday(holiday, dayType, ref calendar, employeeId);
                        if (transferDate > DateTime.MinValue)
                            AddHoliday(transferDate, 1, ref calendar, employeeId);
                    }
                }
            }
        }
        /// <summary>
        /// Обработчик событий изменения записей
        /// </summary>
        /// <param name="stage">Стадия процесса</param>
        /// <param name="from">Процесс</param>
        /// <param name="signal">Результат процесса</param>
        public override void HandleProcessEvent(ProcessStage stage, RaldaVia.Common.Process from, RaldaVia.Common.ProcessOutput signal) {
            if (stage == ProcessStage.Before) {
                if (from.GetEntity() is DoctorRef && from.GetInputId() == "KERNEL_UPDATE") {
                    // Before an update, the record's DaysOff is stored as a bool (nonzero gives
                    // true) in the process context under a fixed key, for the Completed stage of
                    // the same process to read.
                    from.Context["{DC941157-30EB-41F4-ACC8-C66D9FD2D98F}"] = Convert.ToBoolean(((DoctorRef)from.GetEntity()).DaysOff);
                    return;
                }
            }
            else if (stage == ProcessStage.Completed) {
                bool unload = false;
                if (from.GetEntity() is DoctorRef) {
                    string inputId = from.GetInputId();
                    if (inputId == "KERNEL_UPDATE") {
                        // An update reloads only when the value stored at the Before stage is
                        // true, so a record whose DaysOff was zero then causes no reload; this
                        // cast depends on that stage having run.
                        unload = (bool)from.Context["{DC941157-30EB-41F4-ACC8-C66D9FD2D98F}"];
                    }
                    else if (inputId == "KERNEL_INSERT" || inputId == "KERNEL_DELETE") {
                        unload = true;
                    }
                }
                else if (from.GetEntity() is HolidayRecord) {
                    // Any completed event on a holiday record reloads, whatever its input id.
                    unload = true;
                }
                if (unload) {
                    // The reload goes to ActiveInstance, not necessarily to this instance.
                    ActiveInstance.Reload();
                }
            }
        }
        /// <summary>
        /// Вспомогательный метод для добавления дня в календарь
        /// </summary>
        private static void AddHoliday(DateTime date, int dayType, ref CalendarEntry entry, string employeeId) {
            Hashtable day;
            // For a known date, a true mark overrides an existing false one and a missing mark for
            // this employee is set; an existing true mark, or a false one met by another non-1
            // type, is kept. Example: types 2 then 1 for one date and employee end as true, and 1
            // then 2 also end as true.
            if (entry.holidays.TryGetValue(date, out day)) {
                if ((day[employeeId] != null && ((bool)(day[employeeId])) == false) && dayType == 1) {
                    entry.holidays[date][employeeId] = true;
                    return;
                }
                if (((day[employeeId]) == null)) {
                    day[employeeId] = (dayType == 1);
                    return;
                }
            } else {
                // A new date gets a fresh table holding just this employee's mark.
                day = new Hashtable();
                day[employeeId] = (dayType == 1);
                entry.holidays.Add(date, day);
            }
        }
        /// <summary>
        /// Метод подсчета дней периода по производственному календарю с учетом отметок работника
        /// </summary>
        /// <param name="start">Начало периода</param>
        /// <param name="end">Конец периода</param>
        /// <param name="calendarId">Идентификатор производственного календаря</param>
        /// <param name="employeeId">Идентификатор работника</param>
        /// <returns>Количество дней периода</returns>
        public int CountWorkingDays(DateTime start, DateTime end, string calendarId, string employeeId) {
            // A null or unloaded calendar id gives 0, and so does a start later than end, since
            // the loop never runs; both ends are included.
            if (calendarId == null || ActiveInstance.ContainsKey(calendarId) == false) {
                return 0;
            }
            DateTime current = start;
            int count = 0;
            while (current <= end) {
                CalendarEntry calendar = ActiveInstance.GetItem(calendarId);     //Получаем производственный календарь
                try {
                    // Each day's lookup holds this instance's writer lock, so the day-by-day steps
                    // of both counting methods on one instance do not overlap.
                    _rwLocker.AcquireWriterLock(LockEvent.Timeout);
                    Hashtable day;
                    bool regular = true;
                    // Lookup is by exact DateTime, so a start whose time of day differs from that
                    // of the stored keys never matches a marked day.
                    if (calendar.holidays.TryGetValue(current, out day)) {
                        // The employee's own mark wins over the shared empty-key mark; false
                        // counts the day as working, true excludes it, and either way the weekday
                        // flags are skipped. Example: a Saturday marked false for this employee
                        // counts even when HasOption6 is false.
                        if (((day[employeeId]) != null)) {
                            regular = false;
                            if (((bool)(day[employeeId])) == false) {
                                count = (count + 1);
                            }
                        } else if (((day[string.Empty]) != null)) {
                            regular = false;
                            if (((bool)(day[string.Empty])) == false) {
                                count = (count + 1);
                            }
                        }
                    }
                    // Days with no mark for this employee or for everyone fall back to the weekday
                    // flag. Example: flags 31 over one Monday-to-Sunday week with no marks give 5.
                    if (regular) {
                        switch (current.DayOfWeek) {
                            case (DayOfWeek.Friday):
                                if (calendar.HasOption5()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Monday):
                                if (calendar.HasOption1()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Saturday):
                                if (calendar.HasOption6()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Sunday):
                                if (calendar.HasOption7()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Thursday):
                                if (calendar.HasOption4()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Tuesday):
                                if (calendar.HasOption2()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Wednesday):
                                if (calendar.HasOption3()) {
                                    count = (count + 1);
                                }
                                break;
                        }
                    }
                }
                finally {
                    _rwLocker.ReleaseWriterLock();
                }
                current = current.AddDays(1);
            }
            return count;
        }
        /// <summary>
        /// Метод подсчета дней между двумя датами по календарю общих праздников
        /// </summary>
        /// <param name="start">Начало периода</param>
        /// <param name="end">Конец периода</param>
        /// <returns>Количество дней между двумя датами</returns>
        public int CountNonWorkingDays(DateTime start, DateTime end) {
            DateTime current = start;
            // Reversed bounds are swapped, so the order of the arguments does not change the
            // result.
            if (start > end) {
                current = end;
                end = start;
            }
            int count = 0;
            // Only the common calendar under the empty key is read; marks stored for particular
            // employees are not consulted.
            CalendarEntry calendar = ActiveInstance.GetItem(string.Empty);    //Получаем календарь общих праздников
            // Counting starts the day after start, so start is excluded and end included: from a
            // Monday to the next Monday covers Tuesday through Monday, 7 days.
            current = current.AddDays(1);
            while (current <= end) {
                try {
                    _rwLocker.AcquireWriterLock(LockEvent.Timeout);
                    // A marked date counts only when its mark is true; a false mark is not counted.
                    Hashtable day;
                    if (calendar.holidays.TryGetValue(current, out day)) {
                        // A date with no shared mark, because only employees are marked on it, is
                        // also counted.
                        if (day[string.Empty] == null || (bool)day[string.Empty]) {
                            count = (count + 1);
                        }
                    } else {
                        // Unmarked days count when their weekday bit is clear, the reverse of
                        // CountWorkingDays. Example: flags 31 from a Monday to the next Monday
                        // give 2, the Saturday and the Sunday.
                        switch (current.DayOfWeek) {
                            case (DayOfWeek.Friday):
                                if (!calendar.HasOption5()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Monday):
                                if (!calendar.HasOption1()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Saturday):
                                if (!calendar.HasOption6()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Sunday):
                                if (!calendar.HasOption7()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Thursday):
                                if (!calendar.HasOption4()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Tuesday):
                                if (!calendar.HasOption2()) {
                                    count = (count + 1);
                                }
                                break;
                            case (DayOfWeek.Wednesday):
                                if (!calendar.HasOption3()) {
                                    count = (count + 1);
                                }
                                break;
                        }
                    }
                    current = current.AddDays(1);
                }
                finally {
                    _rwLocker.ReleaseWriterLock();
                }
            }
            return count;
        }
        /// <summary>
        /// Производственный календарь в разрезе дат.
        /// </summary>
        public partial class CalendarEntry {
            public CalendarEntry() {
                holidays = new SortedList<DateTime, Hashtable>();
                // Flags 96 set bits 5 and 6 only, so a new entry answers true for HasOption6 and
                // HasOption7 and false for the other five.
                SetFlags(96);
            }
            [SpecialName]
            public void SetFlags(int value) {
                _flags = value;
            }
            [SpecialName]
            public bool HasOption1() {
                // Bit n-1 backs HasOptionN; the counting methods check HasOption1 to HasOption7
                // for Monday through Sunday.
                return (_flags & (1 << 0) /*1*/) != 0;
            }
            [SpecialName]
            public bool HasOption2() {
                return (_flags & (1 << 1) /*2*/) != 0;
            }
            [SpecialName]
            public bool HasOption3() {
                return (_flags & (1 << 2) /*4*/) != 0;
            }
            [SpecialName]
            public bool HasOption4() {
                return (_flags & (1 << 3) /*8*/) != 0;
            }
            [SpecialName]
            public bool HasOption5() {
                return (_flags & (1 << 4) /*16*/) != 0;
            }
            [SpecialName]
            public bool HasOption6() {
                return (_flags & (1 << 5) /*32*/) != 0;
            }
            [SpecialName]
            public bool HasOption7() {
                return (_flags & (1 << 6) /*64*/) != 0;
            }
        }
    }
}
