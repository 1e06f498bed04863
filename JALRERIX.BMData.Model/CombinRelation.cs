using Dapper.Contrib.Extensions;
using System;

namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// 组合对应关系
    /// </summary>
    public partial class CombinRelation : BaseModel
    {
        /// <summary>
        /// 父接口
        /// </summary>
        public int ParentService { get; set; }
        /// <summary>
        /// 原接口ID
        /// </summary>
        public Guid ParentID { get; set; }
        /// <summary>
        /// 子接口
        /// </summary>
        public int ChildService { get; set; }
        /// <summary>
        /// 对应子接口ID
        /// </summary>
        public Guid ChildID { get; set; }
        

    }
}
