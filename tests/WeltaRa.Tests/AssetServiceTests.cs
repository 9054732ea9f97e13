/*
 * Exercises AssetService against the fresh SQLite file that DbTest creates for each test. It
 * covers add, find, edit and delete, truncation of SubName, search filters with paging, the week
 * and month date ranges, and today's total. The Add helper sets only the fields the filters look
 * at, so each test builds rows with the receiver, type, enabled flag and time it needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaRa.Model;
using WeltaRa.Service;
using WeltaRa.Util;
using Xunit;

namespace WeltaRa.Tests
{
    public class AssetServiceTests : DbTest
    {
        private readonly AssetService _svc = new AssetService();

        /// <summary>
        /// Defaults are receiver "10001", the Image type, enabled, and the current time; time is
        /// nullable because DateTime.Now cannot be a default parameter value.
        /// </summary>
        private AssetModel Add(string name, string qq = "10001", int tid = (int)FileTypes.Image, bool enabled = true, DateTime? time = null)
        {
            return _svc.Add(new AssetModel { Name = name, ReceiveId = qq, Tid = tid, IsEnabled = enabled, AddTime = time ?? DateTime.Now });
        }

        [Fact]
        public void Assets_are_added_found_edited_and_deleted()
        {
            var a = Add("a.jpg");
            var b = Add("b.jpg");
            var c = Add("c.jpg");
            // Ids come from the database identity returned on insert, so they are positive and
            // differ per row.
            Assert.True(a.Id > 0);
            Assert.NotEqual(a.Id, b.Id);
            Assert.Equal("a.jpg", _svc.Find(a.Id).Name);

            a.Description = "one";
            Assert.True(_svc.Edit(a.Id, a));
            Assert.Equal("one", _svc.Find(a.Id).Description);
            b.Status = 2;
            c.Status = 3;
            // The list overload is expected to save both rows, and the check on a afterwards shows
            // the batch left other rows untouched.
            Assert.True(_svc.Edit(new List<AssetModel> { b, c }));
            Assert.Equal(2, _svc.Find(b.Id).Status);
            Assert.Equal(3, _svc.Find(c.Id).Status);
            Assert.Equal("a.jpg", _svc.Find(a.Id).Name);

            Assert.True(_svc.Delete(a.Id));
            // A deleted id is expected to make Find throw a plain Exception, not return null.
            Assert.Throws<Exception>(() => _svc.Find(a.Id));
            // The list form of Delete takes ids as strings.
            Assert.True(_svc.Delete(new List<string> { b.Id.ToString(), c.Id.ToString() }));
            Assert.Empty(_svc.List(new SearchModel()));
        }

        [Fact]
        public void A_long_sub_name_comes_back_as_its_first_500_characters()
        {
            // 620 characters in all; only the first 500, all 'x', are expected to come back.
            var text = new string('x', 600) + "yyyyyyyyyyyyyyyyyyyy";
            var a = _svc.Add(new AssetModel { Name = "a.jpg", SubName = text });
            Assert.Equal(text.Substring(0, 500), _svc.Find(a.Id).SubName);
        }

        [Fact]
        public void Search_filters_by_keyword_receiver_type_status_and_pages()
        {
            var now = DateTime.Now;
            Add("holiday.jpg", time: now.AddMinutes(-5));
            Add("report.doc", tid: (int)FileTypes.Document, time: now.AddMinutes(-4));
            Add("song.mp3", qq: "10002", tid: (int)FileTypes.Music, time: now.AddMinutes(-3));
            Add("old.jpg", enabled: false, time: now.AddMinutes(-2));
            Add("holiday2.jpg", qq: "10002", time: now.AddMinutes(-1));

            Func<SearchModel, IEnumerable<string>> names = s => _svc.List(s).Select(m => m.Name);
            // Results are expected newest first by AddTime: holiday2.jpg (1 minute ago) before
            // holiday.jpg (5 minutes ago).
            Assert.Equal(new[] { "holiday2.jpg", "holiday.jpg" }, names(new SearchModel { Keyword = "holiday" }));
            Assert.Equal(new[] { "holiday2.jpg", "song.mp3" }, names(new SearchModel { Uid = "10002" }));
            Assert.Equal(new[] { "report.doc" }, names(new SearchModel { Tid = (int)FileTypes.Document }));
            // Of the five rows only old.jpg is disabled, so Status 1 is expected to give the other
            // four and Status -1 just old.jpg.
            Assert.Equal(4, names(new SearchModel { Status = 1 }).Count());
            Assert.Equal(new[] { "old.jpg" }, names(new SearchModel { Status = -1 }));

            var pager = new Pager { Page = 1, Rows = 3 };
            // With no filter all five rows count, the disabled one included; page 1 of 3 rows
            // takes the three newest (1, 2 and 3 minutes ago), and Records is set to 5.
            Assert.Equal(new[] { "holiday2.jpg", "old.jpg", "song.mp3" }, _svc.List(new SearchModel(), pager).Select(m => m.Name));
            Assert.Equal(5, pager.Records);
            pager.Page = 2;
            // Page 2 gets the remaining two, and the pager's Rows is expected to stay 3.
            Assert.Equal(new[] { "report.doc", "holiday.jpg" }, _svc.List(new SearchModel(), pager).Select(m => m.Name));
            Assert.Equal(3, pager.Rows);
            Assert.Equal(5, pager.Records);
        }

        [Fact]
        public void Date_ranges_run_from_midnight_of_their_first_day_through_their_last_day()
        {
            var today = DateTime.Today;
            // Walking back to Monday makes the expected week run Monday through Sunday.
            var monday = today;
            while (monday.DayOfWeek != DayOfWeek.Monday) monday = monday.AddDays(-1);
            var first = new DateTime(today.Year, today.Month, 1);
            // Each time sits one minute after or one hour before a boundary: lastMonthEnd is 23:00
            // on the previous month's last day, lastSunday 23:00 on the Sunday before this week.
            var times = new Dictionary<string, DateTime>
            {
                { "monday", monday.AddMinutes(1) },
                { "first", first.AddMinutes(1) },
                { "lastMonthEnd", first.AddHours(-1) },
                { "lastSunday", monday.AddHours(-1) },
            };
            foreach (var t in times) Add(t.Key, time: t.Value);

            var prevMonth = first.AddMonths(-1);
            // The expected sets are computed from the same boundaries rather than fixed, so the
            // test holds on any day; e.g. when the 1st falls in this week, "first" belongs to both
            // Week and Month.
            var ranges = new Dictionary<DateTypes, Func<DateTime, bool>>
            {
                { DateTypes.Week, d => d >= monday && d < monday.AddDays(7) },
                { DateTypes.PrevWeek, d => d >= monday.AddDays(-7) && d < monday },
                { DateTypes.Month, d => d.Year == first.Year && d.Month == first.Month },
                { DateTypes.PrevMonth, d => d.Year == prevMonth.Year && d.Month == prevMonth.Month },
            };
            foreach (var range in ranges)
            {
                // Both sides are sorted by name so only membership is compared, not the service's
                // order.
                var expected = times.Where(t => range.Value(t.Value)).Select(t => t.Key).OrderBy(n => n);
                var found = _svc.List(new SearchModel { DateBy = (int)range.Key }).Select(m => m.Name).OrderBy(n => n);
                Assert.True(expected.SequenceEqual(found), range.Key + ": " + string.Join(",", found));
            }
        }

        [Fact]
        public void Total_counts_only_todays_enabled_assets()
        {
            Add("today.jpg");
            Add("disabled.jpg", enabled: false);
            // 23:00 yesterday, one hour before midnight; of the three rows only today.jpg is both
            // enabled and from today.
            Add("yesterday.jpg", time: DateTime.Today.AddHours(-1));
            Assert.Equal(1, _svc.Total());
        }
    }
}
