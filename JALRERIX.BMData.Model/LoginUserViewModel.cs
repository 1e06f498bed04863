using Dapper.Contrib.Extensions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// Same user shape as LoginUser minus the overdraft, warning and contact fields, for returning
    /// account details.
    /// </summary>
    public class LoginUserViewModel : BaseModel
    {

        /// <summary>
        /// ClientID has no annotation, unlike UserName, which must be present.
        /// </summary>
        public Guid ClientID { get; set; }

        /// <summary>
        /// 登入用户名
        /// </summary>
        [Required]
        public string UserName { get; set; }

        /// <summary>
        /// Password is still serialised here, since only the BaseModel fields carry JsonIgnore.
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
        /// 状态 状态 正式0 锁定1 取消2 
        /// </summary>
        public int Status { get; set; }


        /// <summary>
        /// 过期日期
        /// </summary>
        public DateTime ExpirationDate
        {
            // DateTime.MinValue when unset.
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
        /// 用户名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 余额
        /// </summary>
        public decimal Balance { get; set; }
    }
}
