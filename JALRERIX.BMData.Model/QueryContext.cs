/*
 * Carries the state for one query: login state, database connection and transaction, the base API
 * request, logger and caller IP.
 */
using log4net;
using System;
using System.Data;

namespace JALRERIX.BMData.Model
{
    public class QueryContext
    {
        /// <summary>
        /// ServerNo and StartTime are fixed here behind private setters, and StartTime takes local
        /// time from DateTime.Now.
        /// </summary>
        public QueryContext()
        {
            ServerNo=Guid.NewGuid();
            StartTime =DateTime.Now;
        }
        public LoginState State { get; set; }
        public IDbConnection Db { get; set; }
        public IDbTransaction Trans { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; private set; }
        /// <summary>
        /// 基础请求
        /// </summary>
        public ApiRequest APIRequest { get; set; }
        public ILog Logger { get; set; }
        /// <summary>
        /// Ip
        /// </summary>
        public string IP { get; set; }
        /// <summary>
        /// 服务器唯一编号
        /// </summary>
        public Guid ServerNo { get; private set; }
    }
}
