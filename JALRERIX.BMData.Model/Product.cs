using Dapper.Contrib.Extensions;
using System.ComponentModel.DataAnnotations.Schema;

namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// 产品
    /// </summary>
    public partial class Product : BaseModel
    {
        /// <summary>
        /// 接口类型
        /// </summary>
        public int ServiceType { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; set; }
    }
}
