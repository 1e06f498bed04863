/*
 * Request envelope holding an acode, account, param and sign; both subclasses add no members of
 * their own.
 */
namespace JALRERIX.BMData.Model
{
    public class ApiRequest
    {
        public int acode { get; set; }
        public string account { get; set; }
        public string param { get; set; }
        public string sign { get; set; }
    }
    public class ApiRequestForm : ApiRequest
    {

    }
    public class ApiRequestBody : ApiRequest
    {
    }
}
