using System.Net.Sockets;
using JALRERIX.CF;
using System.Timers;

namespace JALRERIX.CF
{
}
