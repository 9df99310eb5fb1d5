using System.Text;

namespace DALMERO.Infrastructure.Utility.DataAccess.Query
{
    /// <summary>
    /// Builds where and order by sentences
    /// </summary>
    public static class SQLUtil
    {
        /// <summary>
        /// " and expression" for each condition; empty for none
        /// </summary>
        public static string GenerateWhereSentence(this IWhereCondition[] pWhereConditions)
        {
            StringBuilder sb = new StringBuilder();
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    sb.Append(" and ").Append(condition.GetExpression());
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// " order by [a] asc,[b] desc"; empty for none
        /// </summary>
        public static string GenerateOrderBySentence(this OrderBy[] pOrderBys)
        {
            if (pOrderBys == null || pOrderBys.Length == 0)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(" order by ");
            foreach (OrderBy orderBy in pOrderBys)
            {
                sb.AppendFormat("[{0}] {1},", orderBy.FieldName.Replace("]", "]]"), orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
            }
            return sb.ToString(0, sb.Length - 1);
        }
    }
}
