namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// 业务服务名称
    /// </summary>
    public enum ServiceEnum
    {
        /// <summary>
        /// 风险模型
        /// </summary>
        风险模型 = 100700,
        /// <summary>
        /// 风险模型MD5
        /// </summary>
        风险模型MD5 =100730,
        /// <summary>
        /// 鹰眼
        /// </summary>
        鹰眼=100740,
        /// <summary>
        /// 重点人员筛查
        /// </summary>
        重点人员筛查=101400,
        /// <summary>
        /// 关注名单评分-总次数
        /// </summary>
        关注名单评分A=101402,
        /// <summary>
        /// 重点人员模型
        /// </summary>
        重点人员模型=101430,
        /// <summary>
        /// 关注名单评分-请求成功数
        /// </summary>
        关注名单评分C=101432,
        /// <summary>
        /// 关注名单评分
        /// </summary>
        关注名单评分=101480,
        /// <summary>
        /// 关注名单评分-查询到数
        /// </summary>
        关注名单评分B=101482,
        /// <summary>
        /// 驾驶证信息查询
        /// </summary>
        驾驶证信息查询=500200,
        /// <summary>
        /// 行驶证信息查询
        /// </summary>
        行驶证信息查询=500300,
        /// <summary>
        /// 魔眼之还款能力评估
        /// </summary>
        魔眼之还款能力评估=700304,
        /// <summary>
        /// 魔眼之还款稳定性评估
        /// </summary>
        魔眼之还款稳定性评估=700306,
        /// <summary>
        /// 魔眼之信用历史长度评估
        /// </summary>
        魔眼之信用历史长度评估=700308,
        /// <summary>
        /// 魔眼之综合评估模型
        /// </summary>
        魔眼之综合评估模型=700310,

        #region 身份认证
        /// <summary>
        /// Identity checks use the 9001xx to 9009xx range of codes.
        /// </summary>
        简项比对 = 900150,
        人像比对 = 900500,
        人像比对Plus = 900550,
        四项身份认证 = 900900,
        二项人像身份认证 = 900920
        #endregion
    }

    /// <summary>
    /// 客户状态枚举
    /// </summary>
    public enum UserStatus
    {
        /// <summary>
        /// Values match LoginUser.Status: 0 normal, 1 frozen, 2 cancelled; 3 is an extra state not
        /// listed there.
        /// </summary>
        Normal = 0,
        Frozen = 1,
        Cancel = 2,
        欠费 = 3
    }
    /// <summary>
    /// 客户类型
    /// </summary>
    public enum UserTypes
    {
        /// <summary>
        /// Values match LoginUser.UserType: 0 normal, 1 manager.
        /// </summary>
        Normal = 0,
        Manager = 1
    }
}
