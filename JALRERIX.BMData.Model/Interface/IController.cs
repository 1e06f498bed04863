/*
 * Contract for a handler that answers a request within a QueryContext, returning a BaseResponse.
 */
namespace JALRERIX.BMData.Model.Interface
{
    public interface IController
    {
        /// <summary>
        /// 请求
        /// </summary>
        BaseResponse Query(IRequest request,QueryContext context);
    }
}
