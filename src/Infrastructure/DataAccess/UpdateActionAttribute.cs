using System;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// Marks a method as the update action of an entity type
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class UpdateActionAttribute : Attribute
    {
        public Type EntityType { get; set; }

        public string Method { get; set; }
    }
}
