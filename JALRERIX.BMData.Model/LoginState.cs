/*
 * Per-request login result. It holds a ResponseCodes value, client and user IDs, the current
 * LoginUserService, an overdraft flag and account details: name, IP, bind info, user type,
 * password, cluster ID and industry.
 */
using System;

namespace JALRERIX.BMData.Model
{
    public class LoginState
    {
        /// <summary>
        /// Typed as the enum, unlike BaseResponse.ResponseCode, which is an int.
        /// </summary>
        public ResponseCodes ResponseCode { get; set; }
        public Guid ClientID { get; set; }
        public Guid UserID { get; set; }
        public LoginUserService CurrentService { get; set; }
        public bool IsOverdraft { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// ip
        /// </summary>
        public string IP { get; set; }
        /// <summary>
        /// 绑定信息
        /// </summary>
        public string BindInfo { get; set; }
        /// <summary>
        /// 用户类型
        /// </summary>
        public int UserType { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName { get; set; }

        public string Password { get; set; }
        public int ClientClusterID { get; set; }
        public string ClientIndustry { get; set; }
    }
}
