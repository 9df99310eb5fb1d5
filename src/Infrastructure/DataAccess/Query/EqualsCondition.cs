using System;
using System.Globalization;

namespace DALMERO.Infrastructure.Utility.DataAccess.Query
{
    /// <summary>
    /// [FieldName] equals Value
    /// </summary>
    public class EqualsCondition : IWhereCondition
    {
        public string FieldName { get; set; }

        public object Value { get; set; }

        /// <summary>
        /// Numbers are written in the invariant culture, text, Guids and dates as quoted literals
        /// </summary>
        public string GetExpression()
        {
            string field = "[" + this.FieldName.Replace("]", "]]") + "]";
            if (this.Value is DateTime)
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}='{1:yyyy-MM-dd HH:mm:ss.fff}'", field, this.Value);
            }
            if (this.Value is int || this.Value is decimal)
            {
                return field + "=" + Convert.ToString(this.Value, CultureInfo.InvariantCulture);
            }
            return field + "='" + Convert.ToString(this.Value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }
    }
}
