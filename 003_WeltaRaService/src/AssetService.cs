/*
 * Reads and writes asset records through SqlSugar, converting between the stored Asset entity and
 * AssetModel with TinyMapper. Every read of Service calls AppDbContext.GetInstance, so each query
 * or command below runs on its own new client. List folds a SearchModel into one predicate and
 * returns all matches or one page, writing the total back into the pager. Add and the list Edit
 * validate models before writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaRa.Entity;
using WeltaRa.Model;
using WeltaRa.Util;
using SqlSugar;
using Nelibur.ObjectMapper;

using System.Linq.Expressions;

namespace WeltaRa.Service
{
    public class AssetService
    {
        public SqlSugarClient Service { get { return AppDbContext.GetInstance(); } }
        /// <summary>
        /// 分页查询
        /// </summary>
        /// <returns></returns>
        public List<AssetModel> List(SearchModel search, Pager pager = null)
        {
            //获取查询条件表达式
            Expression<Func<Asset, bool>> x = ExtLinq.True<Asset>();
            // Each criterion that is set adds one more And condition. Unset ones add none: an
            // empty keyword or uid, or a Tid of zero or less.
            if (!string.IsNullOrEmpty(search.Keyword)) {
                x = x.And(m => m.Name.Contains(search.Keyword));
            }
            if (!string.IsNullOrWhiteSpace(search.Uid)) {
                x = x.And(m => m.ReceiveId == search.Uid);
            }
            if (search.Tid > 0) {
                x = x.And(m => m.Tid == search.Tid);
            }
            // A DateBy of zero or less means no date filter. Otherwise the switch picks a start
            // and end that AddTime is compared against inclusively.
            if (search.DateBy > 0) {
                var time = DateTime.Now;
                DateTime start = new DateTime();
                DateTime end = new DateTime();
                switch ((DateTypes)search.DateBy) {
                    case DateTypes.Yesterday:
                        start = time.Date.AddDays(-1);
                        end = time.Date;
                        break;
                    case DateTypes.Week:
                        // DayOfWeek counts Sunday as 0, so (n + 6) % 7 is the days since Monday: a
                        // Sunday belongs to the week that began six days before.
                        start = time.Date.AddDays(-((Convert.ToInt32(time.DayOfWeek) + 6) % 7));
                        // Ending one tick before the next Monday makes the window cover all of
                        // Sunday. For example, on Wednesday the 10th, start is Monday the 8th at
                        // midnight and end is Sunday the 14th at 23:59:59.9999999.
                        end = start.AddDays(7).AddTicks(-1);
                        break;
                    case DateTypes.PrevWeek:
                        start = time.Date.AddDays(-((Convert.ToInt32(time.DayOfWeek) + 6) % 7) - 7);
                        end = start.AddDays(7).AddTicks(-1);
                        break;
                    case DateTypes.Month:
                        // Subtracting Day minus one days lands on the 1st. On the 15th,
                        // AddDays(-14) gives the 1st at midnight, and the end is the last tick of
                        // that month.
                        start = time.Date.AddDays(1 - time.Day);
                        end = start.AddMonths(1).AddTicks(-1);
                        break;
                    case DateTypes.PrevMonth:
                        // Formatting as yyyy-MM-01 cuts the date to the first of this month at
                        // midnight. The start is one month earlier and the end is the instant before.
                        start = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-01")).AddMonths(-1);
                        end = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-01")).AddTicks(-1);
                        break;
                    case DateTypes.Month3:
                        // Unlike the cases above, these are rolling windows measured from the
                        // current time of day, not calendar boundaries.
                        start = time.AddMonths(-3);
                        end = time;
                        break;
                    case DateTypes.Month6:
                        start = time.AddMonths(-6);
                        end = time;
                        break;
                    case DateTypes.Year:
                        start = new DateTime(time.Year, 1, 1);
                        end = new DateTime(time.Year + 1, 1, 1).AddTicks(-1);
                        break;
                    // Any other value filters to today, from midnight up to now.
                    default:
                        start = time.Date;
                        end = time;
                        break;
                }
                //时间区间
                x = x.And(m => m.AddTime >= start && m.AddTime <= end);

            }
            // The sign of Status picks the filter: positive keeps enabled assets, negative keeps
            // disabled ones, and zero keeps both.
            if (search.Status != 0) {
                if (search.Status > 0) {
                    x = x.And(m => m.IsEnabled == true);
                } else {
                    x = x.And(m => m.IsEnabled == false);
                }
            }

            List<Asset> items = null;
            if (pager == null) {
                items = Service.Queryable<Asset>().Where(x).OrderBy(m => m.AddTime, OrderByType.Desc).ToList();
            } else {
                int totalNumber = 0;
                // ToPageList fills totalNumber with the count of all matches, not just this page,
                // and that count goes into pager.Records for the caller's paging.
                items = Service.Queryable<Asset>()
                    .Where(x)
                    .OrderBy(m => m.AddTime, OrderByType.Desc)
                    .ToPageList(pager.Page, pager.Rows, ref totalNumber);
                pager.Records = totalNumber;
            }

            return TinyMapper.Map<List<AssetModel>>(items);
        }
        /// <summary>
        /// 查询总数
        /// </summary>
        /// <returns></returns>
        public int Total()
        {
            // Counts enabled assets added today, strictly after midnight and up to now. Any
            // failure in the query is reported as zero rather than thrown.
            try {
                var time = DateTime.Now;
                return Service.Queryable<Asset>()
                    .Where(m => m.AddTime > time.Date && m.AddTime <= time && m.IsEnabled == true)
                    .Count();
            } catch {
                return 0;
            }
        }
        /// <summary>
        /// 获取单条信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AssetModel Find(int id)
        {
            // InSingle looks the asset up by primary key, and a missing record becomes an
            // exception instead of a null result.
            var o = Service.Queryable<Asset>()
                .InSingle(id);
            if (o == null) {
                throw new Exception("找不到资产记录");
            }
            return TinyMapper.Map<AssetModel>(o); ;
        }
        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public AssetModel Add(AssetModel model)
        {
            if (model == null) {
                throw new Exception("添加内容不能为空");
            }
            if (!model.IsValid()) {
                throw new Exception(model.Error);
            }
            var item = TinyMapper.Map<Asset>(model);
            // The database-generated identity is copied onto the entity, so the model mapped back
            // from it carries the new id.
            item.Id = Service.Insertable<Asset>(item).ExecuteReturnIdentity();

            model = TinyMapper.Map<AssetModel>(item);
            return model;
        }
        /// <summary>
        /// 根据记录编号删除记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            // Returns true only when a row with this id was actually removed.
            return Service.Deleteable<Asset>().In(id).ExecuteCommand() > 0;
        }
        /// <summary>
        /// 根据记录编号删除记录
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public bool Delete(List<string> ids)
        {
            // Each id is deleted with its own command. The result is true for any non-empty list,
            // even if no id matched a row.
            if (ids == null || ids.Count == 0) {
                return false;
            }
            foreach (var id in ids) {
                Service.Deleteable<Asset>().In(id).ExecuteCommand();
            }
            return true;
        }
        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="id"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Edit(int id, AssetModel model)
        {
            if (model == null) {
                throw new Exception("找不到资产记录");
            }
            var item = TinyMapper.Map<Asset>(model);
            return Service.Updateable<Asset>(item).Where(true).ExecuteCommand() > 0;
        }
        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public bool Edit(List<AssetModel> items)
        {
            if (items == null || items.Count == 0) {
                return false;
            }
            // All items are validated before any is written, so one invalid model throws with
            // nothing updated. After that each item is updated separately, and the result is true
            // whatever rows matched.
            foreach (var m in items) {
                if (!m.IsValid()) {
                    throw new Exception(m.Error);
                }
            }
            foreach (var m in items) {
                var r = TinyMapper.Map<Asset>(m);
                Service.Updateable<Asset>(r).Where(true).ExecuteCommand();
            }
            return true;
        }

    }
}
