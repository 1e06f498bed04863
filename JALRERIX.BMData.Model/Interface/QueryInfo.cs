using JALRERIX.BMData.Model.Interface;

namespace JALRERIX.BMData.Model.Interface
{
    /// <summary>
    /// 查询信息
    /// </summary>
    public class QueryInfo
    {
        /// <summary>
        /// 控制器
        /// </summary>
        public IController Controller { get; set; }
        /// <summary>
        /// 请求对象
        /// </summary>
        public IRequest Request { get; set; }
    }
}
