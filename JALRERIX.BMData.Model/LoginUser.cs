using Dapper.Contrib.Extensions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// 请求用户
    /// </summary>
    public class LoginUser : BaseModel
    {

        /// <summary>
        /// 客户ID
        /// </summary>
        public Guid ClientID { get; set; }

        /// <summary>
        /// 登入用户名
        /// </summary>
        [Required]
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 硬件绑定,分号分隔
        /// </summary>
        public string BindIP { get; set; }
        /// <summary>
        /// 绑定信息
        /// </summary>
        public string BindInfo { get; set; }
        /// <summary>
        /// 是否绑定硬件   0 不绑定   1绑定      
        /// </summary>
        public int IsBindHardWare { get; set; }

        /// <summary>
        /// 用户类型     0.普通   1.管理员    
        /// </summary>
        public int UserType { get; set; }
        /// <summary>
        /// 用户类型      账号类型 正式0 测试1 系统2
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 状态 状态 正式0 锁定1 取消2 
        /// </summary>
        public int Status { get; set; }

        
        /// <summary>
        /// 余额
        /// </summary>
        public decimal Balance
        {
            // Decimal, unlike the int? Balance on LoginUserService, which holds a different
            // quantity.
            get; set;
        }

        /// <summary>
        /// 过期日期
        /// </summary>
        public DateTime ExpirationDate
        {
            // Not nullable, so an unread value becomes DateTime.MinValue rather than null.
            get; set;
        }


        /// <summary>
        /// 上级ID
        /// </summary>
        public Guid? ParentID { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// 是否是共享余额 （0:否   ；1：是）
        /// </summary>
        public int IsShareBalance { get; set; }
        /// <summary>
        /// 余额报警额度
        /// </summary>
        public decimal? WarningBalance { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string WarningTelephone { get; set; }
        /// <summary>
        /// 激活状态 -1 未激活  1为激活
        /// </summary>
        public int ActivatedStatus { get; set; }
        /// <summary>
        /// 充值时间
        /// </summary>
        public DateTime? ChargingTime { get; set; }

        /// <summary>
        /// Nullable; null means no request time was recorded.
        /// </summary>
        public DateTime? RequestTime { get; set; }
        /// <summary>
        /// 透支余额
        /// </summary>
        public decimal Overdraft { get; set; }
        /// <summary>
        /// 临时透支余额
        /// </summary>
        public decimal TemporaryOverdraft { get; set; }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 客户分类
        /// </summary>
        public int ClientClusterID { get; set; }
        /// <summary>
        /// ClientClusterID and ClientIndustry repeat Client data on the user row and are copied
        /// into LoginState.
        /// </summary>
        public string ClientIndustry { get; set; }

    }
}
