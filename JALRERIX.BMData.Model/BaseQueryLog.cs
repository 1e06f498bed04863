/*
 * Log record for one query. It ties a login user, product, order number and source to four
 * timestamps: query, provider query, provider finish and finish. Flags record whether the query
 * was charged, ran on overdraft and succeeded.
 */
using Dapper.Contrib.Extensions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALRERIX.BMData.Model
{
    public partial class BaseQueryLog : BaseModel
    {
        public Guid LoginUserID { get; set; }
        public string OrderNumber { get; set; }
        
        public DateTime QueryTime { get; set; }
        public DateTime ProviderQueryTime { get; set; }
        public DateTime ProviderFinishTime { get; set; }
        public DateTime FinishTime { get; set; }
        public bool IsCharge { get; set; }
        /// <summary>
        /// Newtonsoft leaves ClientIP out of JSON output, but the value stays on the object.
        /// </summary>
        [JsonIgnore]
        public string ClientIP { get; set; }
        public Guid ProductID { get; set; }
        public bool IsOverdraft { get; set; }
        public int Source { get; set; }
        public string ext1 { get; set; }
        public string ext2 { get; set; }
        public bool IsSuccess { get; set; }
    }
}
