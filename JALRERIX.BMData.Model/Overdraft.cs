using Dapper.Contrib.Extensions;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// 透支
    /// </summary>
    public class Overdraft:BaseModel
    {
        //使用者ID
        public Guid LoginUserID { get; set; }
        //接口类型
        public int ServiceType { get; set; }
        //透支额度
        public decimal OverdraftMoney { get; set; }
        //透支余额变更前数值
        public decimal OverdraftMoneyBefore { get; set; }
        //是否审核
        public bool IsVerified { get; set; }
        //是否完成
        public bool IsCompleted { get; set; }
        //申请时间
        public DateTime ApplyTime { get; set; }
    }
}
