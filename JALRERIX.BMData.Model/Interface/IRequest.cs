/*
 * Contract for a request type that builds an IRequest from string key-value parameters.
 */
using System.Collections.Generic;

namespace JALRERIX.BMData.Model.Interface
{
    public interface IRequest
    {
        IRequest Parse(Dictionary<string,string> param);
    }
}
