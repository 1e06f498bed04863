using Dapper.Contrib.Extensions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// 服务收费模式
    /// </summary>
    public class ServiceChargingMode : BaseModel
    {


        /// <summary>
        /// 接口服务ID
        /// </summary>
        public Guid LoginUserServiceID { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 重置时间
        /// </summary>
        public DateTime? ResetTime { get; set; }

        /// <summary>
        /// 服务收费项ID
        /// </summary>
        public Guid ServiceDetailID { get; set; }
    }
}
