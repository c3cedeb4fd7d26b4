/*
 * Inserts or replaces each object of an untyped sequence through sqlite-net and sums the row
 * counts that Insert returns. By default all rows run in one transaction.
 */
using System.Collections;
using SQLite;

namespace System
{
    public static class SqliteExtensions
    {
        public static int InsertOrReplaceAll(this SQLiteConnection connection, System.Collections.IEnumerable objects, bool runInTransaction = true)
        {
            var c = 0;
            // A null sequence returns 0 without touching the connection.
            if (objects == null)
            {
                //NO-OP
                return c;
            }

            if (runInTransaction)
            {
                connection.RunInTransaction(() =>
                {
                    foreach (var r in objects)
                    {
                        // The table is chosen for each element from its own runtime type, not from
                        // one type for the whole sequence.
                        c += connection.Insert(r, "OR REPLACE", Orm.GetType(r));
                    }
                }
                );
            }
            else
            {
                foreach (var r in objects)
                {
                    c += connection.Insert(r, "OR REPLACE", Orm.GetType(r));
                }  
            }

            return c;
        }
    }
}
