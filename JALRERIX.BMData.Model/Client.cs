using Dapper.Contrib.Extensions;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALRERIX.BMData.Model
{
    public partial class Client : BaseModel
    {
        /// <summary>
        /// 工程编号
        /// </summary>
        public string ProjectNumber { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        [Required]
        public string Name { get; set; }
      
        /// <summary>
        /// 客户类型
        /// </summary>
        [Required]
        public string ClientType { get; set; }
        /// <summary>
        /// 行业
        /// </summary>
        public string Industry { get; set; }
        /// <summary>
        /// 对应销售名字
        /// </summary>
        public string SalesName { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        ///  名称缩写
        /// </summary>
        public string MemonicCode { get; set; }
    }
}
