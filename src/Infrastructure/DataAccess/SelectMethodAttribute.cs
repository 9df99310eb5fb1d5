using System;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// Marks a method as the select method of an entity type
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SelectMethodAttribute : Attribute
    {
        public Type EntityType { get; set; }

        public string Method { get; set; }
    }
}
