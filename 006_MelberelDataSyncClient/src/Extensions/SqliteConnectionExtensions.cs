using SQLite;
using System.Collections;

namespace Melberel.DataSync.Client.Extensions
{
    public static class SqliteConnectionExtensions
    {
        /// <summary>
        /// Same as Sqlite Connection InsertOrReplace(...), but accepts IEnumerable as parameters.
        /// It is also nullable safe
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="objects"></param>
        /// <param name="runInTransaction"></param>
        /// <returns></returns>
        public static int InsertOrReplaceAll(this SQLiteConnection connection, IEnumerable objects, bool runInTransaction = true)
        {
            int c = 0;
            if (objects == null)
                return c; // no rows updated

            if (runInTransaction)
            {
                connection.RunInTransaction(() =>
                {
                    foreach (var r in objects)
                    {
                        c += connection.Insert(r, "OR REPLACE", SQLite.Orm.GetType(r));
                    }
                });
            }
            else
            {
                foreach (var r in objects)
                {
                    c += connection.Insert(r, "OR REPLACE", SQLite.Orm.GetType(r));
                }
            }

            return c;
        }
    }
}
