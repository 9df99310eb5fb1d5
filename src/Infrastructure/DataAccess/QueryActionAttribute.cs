using System;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// Marks a method as the query action of an entity type
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class QueryActionAttribute : Attribute
    {
        public Type EntityType { get; set; }
    }
}
