using System;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// Marks a method as the delete action of an entity type
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class DeleteActionAttribute : Attribute
    {
        public Type EntityType { get; set; }


        public string EntityIDFieldName { get; set; }
    }
}
