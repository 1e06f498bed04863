using System.Net.Sockets;

namespace JALRERIX.CF
{
}
