using System.Management;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

namespace JALRERIX.CF
{
}
