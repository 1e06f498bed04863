/*
 * Checks the data model. Setting ResponseCode rewrites ResponseText from the code: a known code
 * gives its text, the unmapped 12 gives "12", and NO_ACTIVATED gives its own name. JSON
 * serialisation leaves out the key and audit fields of BaseQueryLog and the charge fields of
 * BaseResponse, but keeps ResponseText.
 */
using JALRERIX.BMData.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JALRERIX.Tests
{
    public class DataModelTests
    {
        [Theory]
        [InlineData((int)ResponseCodes.SUCCESS, "接口调用成功")]
        [InlineData((int)ResponseCodes.NO_ENOUGH_MONEY, "余额不足")]
        [InlineData((int)ResponseCodes.NO_ACTIVATED, "NO_ACTIVATED")]
        [InlineData(12, "12")]
        public void ResponseCodeSetsItsText(int code, string text)
        {
            // The "old" text must be replaced, which shows that the setter overwrites an existing
            // text and does not only fill an empty one.
            var response = new BaseResponse { ResponseText = "old" };
            response.ResponseCode = code;
            Assert.Equal(code, response.ResponseCode);
            Assert.Equal(text, response.ResponseText);
        }

        [Fact]
        public void JsonLeavesOutIgnoredFields()
        {
            var log = new BaseQueryLog { ClientIP = "127.0.0.1", OrderNumber = "A1" };
            JObject json = JObject.Parse(JsonConvert.SerializeObject(log));
            Assert.Equal("A1", (string)json["OrderNumber"]);
            foreach (string hidden in new[] { "ClientIP", "ID", "CreateUser", "CreateTime", "UpdateUser", "UpdateTime", "ClusterID" })
            {
                Assert.Null(json[hidden]);
            }

            JObject response = JObject.Parse(JsonConvert.SerializeObject(new BaseResponse { ResponseCode = (int)ResponseCodes.SUCCESS, IsCharge = true }));
            Assert.Equal("接口调用成功", (string)response["ResponseText"]);
            Assert.Null(response["IsCharge"]);
            Assert.Null(response["QueryLogID"]);
        }
    }
}
