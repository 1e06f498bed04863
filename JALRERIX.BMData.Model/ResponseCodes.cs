namespace JALRERIX.BMData.Model
{
    /// <summary>
    /// 响应代码
    /// </summary>
    public enum ResponseCodes
    {
        /// <summary>
        /// 接口调用成功
        /// </summary>
        SUCCESS = 100,
        /// <summary>
        /// 用户名/密码错误
        /// </summary>
        USER_PWD_ERROR = 200,
        /// <summary>
        /// 授权文件不正确
        /// </summary>
        IDENTITY_DENIED = 210,
        /// <summary>
        /// IP 受限
        /// </summary>
        IP_LIMIT = 220,       
        /// <summary>
        /// 硬件验证无效
        /// </summary>
        HARDWARE_INVALID = 230,
        /// <summary>
        /// 账户已过期
        /// </summary>
        EXPIRED = 240,
        /// <summary>
        /// 服务已停用
        /// </summary>
        OUTOFSERVICE = 250,
        /// <summary>
        /// 251 sits next to OUTOFSERVICE and has no text in BaseResponse, so its name is shown as
        /// is.
        /// </summary>
        服务已过期 = 251,
        /// <summary>
        /// 账户被冻结
        /// </summary>
        FROZEN = 260,
        /// <summary>
        /// 余额不足
        /// </summary>
        NO_ENOUGH_MONEY = 270,
        /// <summary>
        /// 无此权限
        /// </summary>
        NO_PERMISSION = 280,
        /// <summary>
        /// 接口未激活
        /// </summary>
        NO_ACTIVATED = 290,
        /// <summary>
        /// 缺少必要参数
        /// </summary>
        PARAMETER_MISS = 400,
        /// <summary>
        /// 参数解析失败
        /// </summary>
        PARAMETER_INVALID = 410,
        /// <summary>
        /// 参数错误
        /// </summary>
        PARAMETER_ERROR = 420,
        /// <summary>
        /// 签名验证失败
        /// </summary>
        SIGN_INVALID = 430,

        /// <summary>
        /// 照片质量不合格
        /// </summary>
        QUALITY_UNQUALIFIED = 440,
        /// <summary>
        /// 照片疑似翻拍
        /// </summary>
        PHOTO_ATTACK = 441,


        /// <summary>
        /// 服务器错误,请与管理员联系
        /// </summary>
        SERVICE_ERROR = 999,
        /// <summary>
        /// 记录数太多
        /// </summary>
        TOO_MANY_RECORD = 300
    }
}
