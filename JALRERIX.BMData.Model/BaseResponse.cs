/*
 * Response wrapper whose integer ResponseCode setter also fills ResponseText with a fixed message
 * chosen through the ResponseCodes enum. Result and ResultText carry the outcome, and the
 * JSON-ignored members hold charge, log and ignored-field data kept out of serialized output.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JALRERIX.BMData.Model
{
    public partial class BaseResponse
    {
        /// <summary>
        /// ResponseText starts empty because the backing field starts at 0 without passing through
        /// the setter.
        /// </summary>
        public BaseResponse()
        {
            ResponseText = string.Empty;
        }
        int responseCode = 0;

        public int ResponseCode
        {
            get { return responseCode; }
            // Every assignment overwrites ResponseText, so any custom text must be set after
            // ResponseCode.
            set
            {
                responseCode = value;

                switch ((ResponseCodes)value)
                {
                    case ResponseCodes.SUCCESS: ResponseText = "接口调用成功"; break;
                    case ResponseCodes.USER_PWD_ERROR: ResponseText = "用户名/密码错误"; break;
                    case ResponseCodes.EXPIRED: ResponseText = "账户已过期"; break;
                    case ResponseCodes.OUTOFSERVICE: ResponseText = "服务已停用"; break;
                    case ResponseCodes.FROZEN: ResponseText = "账户被冻结"; break;
                    case ResponseCodes.IDENTITY_DENIED: ResponseText = "授权文件不正确"; break;
                    case ResponseCodes.NO_PERMISSION: ResponseText = "无此权限"; break;
                    case ResponseCodes.IP_LIMIT: ResponseText = "IP 受限"; break;
                    case ResponseCodes.HARDWARE_INVALID: ResponseText = "关联硬件验证无效"; break;
                    case ResponseCodes.NO_ENOUGH_MONEY: ResponseText = "余额不足"; break;
                    case ResponseCodes.PARAMETER_INVALID: ResponseText = "参数解析失败"; break;
                    case ResponseCodes.PARAMETER_MISS: ResponseText = "缺少必要参数"; break;
                    case ResponseCodes.PARAMETER_ERROR: ResponseText = "参数错误"; break;
                    case ResponseCodes.SIGN_INVALID: ResponseText = "签名验证失败"; break;
                    case ResponseCodes.TOO_MANY_RECORD: ResponseText = "记录数太多"; break;
                    case ResponseCodes.SERVICE_ERROR: ResponseText = "服务器错误,请与管理员联系"; break;
                    // Codes with no case fall back to Enum.ToString. A defined name such as 290
                    // gives "NO_ACTIVATED", and an undefined value such as 12345 gives the digits
                    // "12345".
                    default: ResponseText = ((ResponseCodes)value).ToString(); break;
                }
            }
        }
        public string ResponseText { get; set; }

        public int Result { get; set; }

        public string ResultText { get; set; }

        [JsonIgnore]
        public bool IsCharge { get; set; }

        [JsonIgnore]
        public Guid QueryLogID { get; set; }

        [JsonIgnore]
        public List<string> IgnoreFields { get; set; }

    }
}
