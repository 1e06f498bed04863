// Stand-in for the Dapper.Contrib package, which NuGet does not serve here. It holds only the
// attribute the data model uses (BaseModel.ClusterID) to mark the key column.
using System;

namespace Dapper.Contrib.Extensions
{
    /// <summary>
    /// Marks the property that is the table's key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
    }
}
