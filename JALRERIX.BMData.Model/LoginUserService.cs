using Dapper.Contrib.Extensions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// 用户接口服务
    /// </summary>
    public class LoginUserService : BaseModel
    {
        /// <summary>
        /// Links the service to its LoginUser; one user may hold many service rows.
        /// </summary>
        public Guid LoginUserID { get; set; }
        /// <summary>
        /// 接口类型
        /// </summary>
        public int ServiceType { get; set; }
        /// <summary>
        /// 接口名称
        /// </summary>
        public string ServiceName { get; set; }

        /// <summary>
        /// Decimal per-call price; ChargeMode is an int whose values are not defined in this file.
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 收费模式
        /// </summary>
        public int ChargeMode { get; set; }
        /// <summary>
        /// 余额
        /// </summary>
        public int? Balance { get; set; }
        /// <summary>
        /// 权重
        /// </summary>
        public int Weight { get; set; }
        /// <summary>
        /// 服务时间
        /// </summary>
        public DateTime? Expiration { get; set; }
        /// <summary>
        /// 产品ID
        /// </summary>
        public Guid ProductID { get; set; }
        /// <summary>
        /// 数据渠道
        /// </summary>
        public int Source { get; set; }
        /// <summary>
        /// 余额报警
        /// </summary>
        public int? WarningBalance { get; set; }
        /// <summary>
        /// 报警电话
        /// </summary>
        public string WarningTelephone { get; set; }
        /// <summary>
        /// 是否删除
        /// </summary>
        public int IsDeleted { get; set; }


        /// <summary>
        /// 接口状态
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// 是否检查时间段
        /// </summary>
        public int IsCheckPeriod { get; set; }
    }
}
