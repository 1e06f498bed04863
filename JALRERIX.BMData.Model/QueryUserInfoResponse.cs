namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// 查询客户信息返回值
    /// </summary>
    public class QueryUserInfoResponse
    {
        /// <summary>
        /// 客户信息
        /// </summary>
        public LoginUserViewModel LoginUser { get; set; }
        /// <summary>
        /// 接口服务信息
        /// </summary>
        public LoginUserService[] LoginUserService
        {
            // Array of every service row the user holds; null when none are loaded.
            get; set;
        }
    }
}
