/*
 * SQLite implementation of BraraNoConnetion, built on sqlite-net. The first access to DataBase
 * creates the schema through a separate short-lived connection. It then opens one shared
 * connection lazily under a lock and keeps it until reSet or Dispose. Operations wrap their SQL
 * work in try blocks that report exceptions to ErrorReporter, and failed reads return default(T),
 * 0 or an empty list. BeginTransaction and Commit act on that same shared connection, and Insert
 * and Execute use it too, so writes made between the two calls belong to the transaction.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenroRa
{
    public class BraraNoConnetionImp : BraraNoConnetion
    {
        /// <summary>
        /// Set once the schema step has run; reSet leaves it set, so a reopened connection skips
        /// schema creation.
        /// </summary>
        private bool isInit = false;
        /// <summary>
        /// 获取SQLiteConnection连接
        /// </summary>
        private SQLiteConnection dataBase = null;
        private object lockObject = new object();

        public BraraNoConnetionImp(IDataBasePath path) : base(path)
        {

        }

        private void InitTable()
        {
            try
            {
                // This connection is always opened read-write, even in read-only mode, and it is
                // closed before the shared connection opens, so the tables and indexes exist by
                // then.
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(new SQLiteConnectionString(basePath.getPathAndCreateIfNoExist(), SQLite.SQLiteOpenFlags.ReadWrite | SQLite.SQLiteOpenFlags.Create, false)))
                {
                    conn.CreateTable<Ci>();
                    // The five content tables share the id, string, fre column layout that
                    // Content<T> reads by position.
                    conn.Execute("CREATE TABLE IF NOT EXISTS singlesymbol(id integer ,string text,fre integer);");
                    conn.Execute("CREATE TABLE IF NOT EXISTS emotion(id integer ,string text,fre integer);");
                    conn.Execute("CREATE TABLE IF NOT EXISTS fastcontent(id integer ,string text,fre integer);");
                    conn.Execute("CREATE TABLE IF NOT EXISTS commoncontent(id integer ,string text,fre integer);");
                    conn.Execute("CREATE TABLE IF NOT EXISTS recentsymbol(id integer ,string text,fre integer);");
                    // The indexes on ci serve lookups by sheng then yun, by spe, by yun then
                    // sheng, and by str, and each one ends in fre.
                    conn.Execute("CREATE INDEX IF NOT EXISTS indc on ci(sheng,yun,spe,fre);");
                    conn.Execute("CREATE INDEX IF NOT EXISTS indc_s on ci(spe,fre);");
                    conn.Execute("CREATE INDEX IF NOT EXISTS indc_y on ci(yun,sheng,spe,fre)");
                    conn.Execute("CREATE INDEX IF NOT EXISTS indc_str on ci(str,fre)");
                }
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        public override void CreateTable<T>()
        {
            try
            {
                getWritableSQLiteConnection().CreateTable<T>();
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        public override void BeginTransaction()
        {
            try
            {
                // Opens the shared connection if needed and keeps it in dataBase, where Commit
                // finds it.
                dataBase = getWritableSQLiteConnection();
                dataBase.BeginTransaction();
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        public override void Commit()
        {
            try
            {
                // If neither BeginTransaction nor any other access has opened the connection,
                // dataBase is null and Commit does nothing.
                if (dataBase != null)
                {
                    dataBase.Commit();
                }
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        private SQLiteConnection getWritableSQLiteConnection()
        {
            return DataBase;
        }

        private SQLiteConnection DataBase
        {
            get
            {
                if (!isInit)
                {
                    try
                    {
                        // InitTable reports its own exceptions, so isInit becomes true whatever
                        // the outcome and schema creation is not retried.
                        InitTable();
                        isInit = true;
                    }
                    catch (Exception e)
                    {
                        ErrorReporter.Report(e);
                    }
                }
                // This is a fast path that skips the lock; the second check inside the lock stops
                // two threads from both opening a connection.
                if (dataBase != null)
                {
                    return dataBase;
                }
                lock (lockObject)
                {
                    if (dataBase != null)
                    {
                        return dataBase;
                    }
                    var path = basePath.getPathAndCreateIfNoExist();
                    // FullMutex makes SQLite serialize calls on this one connection across
                    // threads. Read-only mode drops ReadWrite and Create, so this open cannot
                    // create a missing database file.
                    var flag = SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex;
                    if (readAndWriteModle == READ_ONLY)
                        flag = SQLiteOpenFlags.ReadOnly | SQLiteOpenFlags.FullMutex;
                    dataBase = new SQLiteConnection(path, flag, false);
                    // The dictionary's SQL writes string values in double quotes, so this connection
                    // turns on SQLite's double-quoted strings.
                    SQLitePCL.raw.sqlite3_db_config(dataBase.Handle, 1013 /* SQLITE_DBCONFIG_DQS_DML */, 1, out _);
                    return dataBase;
                }
            }

        }

        public override void reSet()
        {
            base.reSet();
            // Closing the handle and setting it to null makes the next DataBase access open a
            // fresh connection, for example one that uses a mode changed by setConfig.
            if (dataBase != null)
            {
                dataBase.Dispose();
                dataBase.Close();
                dataBase = null;
            }
        }

        public override void Insert(object temp)
        {
            try
            {
                // Reuses the open connection, or opens it through the getter when none is open
                // yet.
                if (dataBase != null)
                {
                    dataBase.Insert(temp);
                }
                else
                {
                    getWritableSQLiteConnection().Insert(temp);
                }
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        public override void Execute(string v)
        {
            try
            {
                if (dataBase != null)
                {
                    dataBase.Execute(v);

                }
                else
                {
                    getWritableSQLiteConnection().Execute(v);
                }
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        /// <summary>
        /// Declared async but contains no await, so it runs synchronously and returns a completed
        /// task holding the first row, or default(T) when no row matches.
        /// </summary>
        public override async Task<T> FindWithQuery<T>(string query)
        {
            SQLiteConnection conn = DataBase;
            try
            {
                var ss = conn.Query<T>(query);
                if (ss == null || ss.Count == 0)
                    return default(T);
                return ss[0];
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
            return default(T);
        }

        public override int FindInt(string query)
        {
            SQLiteConnection conn = DataBase;
            try
            {
                // Returns the first column of the first row as an int; a failed query also gives
                // 0, so callers cannot tell that case from a real 0.
                return conn.ExecuteScalar<int>(query);
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
            return 0;
        }

        public override List<T> Query<T>(string query, params object[] args)
        {
            SQLiteConnection conn = DataBase;
            try
            {

                return conn.Query<T>(query, args);
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
            return new List<T>();
        }

        public override void Dispose()
        {
            // Also clears basePath, so a later DataBase access has no path to open from.
            dataBase?.Dispose();
            dataBase = null;
            basePath = null;
        }
    }
}
