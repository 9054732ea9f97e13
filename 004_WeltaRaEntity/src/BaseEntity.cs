/*
 * BaseEntity gives every derived SqlSugar entity a non-nullable identity primary key, which the
 * database assigns on insert, so an unsaved object holds 0. It also supplies two nullable flags
 * and nullable add and edit timestamps, whose Display names label them for UI or validation code.
 */
using SqlSugar;
using System;
using System.ComponentModel.DataAnnotations;

namespace WeltaRa.Entity
{
    [Serializable]
    public abstract class BaseEntity
    {
        /// <summary>
        /// 数据库自己生成的唯一性ID
        /// </summary>
        [SugarColumn(IsNullable = false, IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 是否删除
        /// </summary>
        [Display(Name = "删除")]
        [SugarColumn(IsNullable = true)]
        public bool? IsDeleted { get; set; }

        /// <summary>
        /// 启用状态
        /// </summary>
        [Display(Name = "状态")]
        [SugarColumn(IsNullable = true)]
        public bool? IsEnabled { get; set; }

        /// <summary>
        /// 添加日期
        /// </summary>
        [Display(Name = "添加日期")]
        [SugarColumn(IsNullable = true)]
        public DateTime? AddTime { get; set; }

        /// <summary>
        /// 编辑日期
        /// </summary>
        [Display(Name = "编辑日期")]
        [SugarColumn(IsNullable = true)]
        public DateTime? EditTime { get; set; }

    }
}
