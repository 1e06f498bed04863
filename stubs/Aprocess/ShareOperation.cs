// Stand-in for the outside Aprocess library, which no registry serves. It holds only what
// JALRERIX.CF.ShareMem calls.
namespace Aprocess
{
    public class ShareOperation
    {
    }
}
