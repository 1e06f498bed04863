/*
 * Request made of two string payloads, SM4Data and SM2Data.
 */
namespace JALRERIX.BMData.Model
{
    public class ChinaEncryptApiRequest
    {
        public string SM4Data { get; set; }
        public string SM2Data { get; set; }
    }
}
