using System.IO.Ports;
using JALRERIX.CF;

namespace JALRERIX.CF
{
}
