using System;
using Newtonsoft.Json;

namespace JALRERIX.BMData.Model
{
     public partial class BaseQueryInfo:BaseModel
    {
        /// <summary>
        /// 关联日志ID
        /// </summary>
        [JsonIgnore]
        public Guid QueryLogID { get; set; }
    }
}
