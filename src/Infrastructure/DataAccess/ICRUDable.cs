/*
 * Declares create, read, update and delete for one entity type T. Each write has an overload
 * taking an IDbTransaction so callers can group writes, and deletes accept entities, IDs, or
 * arrays of either.
 */
using System.Data;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// Record keeping of one table
    /// </summary>
    public interface ICRUDable<T>
    {
        void Create(T pEntity);

        void Create(T pEntity, IDbTransaction pTran);

        T GetByID(object pID);

        T[] GetAll();

        void Update(T pEntity);

        void Update(T pEntity, IDbTransaction pTran);

        void Delete(T pEntity);

        void Delete(T pEntity, IDbTransaction pTran);

        void Delete(T[] pEntities);

        void Delete(T[] pEntities, IDbTransaction pTran);

        void Delete(object pID, IDbTransaction pTran);

        void Delete(object[] pIDs, IDbTransaction pTran);

        void Delete(object[] pIDs);
    }
}
