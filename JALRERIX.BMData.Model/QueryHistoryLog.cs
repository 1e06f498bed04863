/*
 * History row linking a login user and service type to a query log ID and a query time.
 */
using System;

namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// 历史查询
    /// </summary>
    public partial class QueryHistoryLog : BaseModel
    {
        public Guid LoginUserID { get; set; }
        public Guid QueryLogID { get; set; }
        public int ServiceType { get; set; }
        public DateTime QueryTime { get; set; }
    }
}
