using System;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// Marks a method as the insert action of an entity type
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class InsertActionAttribute : Attribute
    {
        public Type EntityType { get; set; }

        public string Method { get; set; }

        public string EntityIDFieldName { get; set; }
    }
}
