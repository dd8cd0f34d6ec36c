/*
 * Defines the abstract database connection used by the word stores, plus a static registry of
 * connections. Init replaces the registry with a single connection, which becomes MainDataBase at
 * index 0. Other code reads from all registered connections, runs actions on each of them through
 * Execute, and sends transactions to the main one only. Init must run before any static member is
 * used, because factorys stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenroRa
{
    public abstract  class BraraNoConnetion : IDisposable
    {
        public const int READ_WRITE = 0;
        public const int READ_ONLY = 1;
        /// <summary>
        /// Subclasses read this mode when they open their connection; it starts as READ_WRITE and
        /// setConfig changes it.
        /// </summary>
        protected int readAndWriteModle = READ_WRITE;

        protected IDataBasePath basePath;


        public BraraNoConnetion(IDataBasePath path)
        {
            this.basePath = path;
        }


        public abstract void CreateTable<T>() where T : new();
        public abstract void BeginTransaction();

        public abstract void Commit();

        public abstract void Insert(object temp);

        public abstract void Execute(string v);

        public abstract Task<T> FindWithQuery<T>(string query) where T : new();
        public abstract List<T> Query<T>(string query, params object[] args) where T : new();

        public abstract int FindInt(string query);

        public virtual void Dispose()
        {
        }

        public virtual void reSet()
        {
        }

        public virtual void setConfig(int config)
        {
            readAndWriteModle = config;
        }
    }

    public class BraraNoConnetionFactory : List<BraraNoConnetion>, IDisposable
    {
        private static BraraNoConnetionFactory factorys;


        public static void Init(IDataBasePath path)
        {
            factorys = new BraraNoConnetionFactory();
            factorys.Add(new BraraNoConnetionImp(path));
        }

        public static void Init(BraraNoConnetion conn)
        {
            factorys = new BraraNoConnetionFactory();
            factorys.Add(conn);

        }

        public static BraraNoConnetion MainDataBase
        {
            get
            {
                // Index 0 is the connection passed to the most recent Init.
                return factorys[0];
            }
        }

        public static void Execute(Action<BraraNoConnetion> action)
        {
            // A failing connection is reported, and the loop goes on with the next one.
            foreach (var x in factorys)
            {
                try
                {
                    action.Invoke(x);
                }
                catch (Exception e)
                {
                    ErrorReporter.Report(e);
                }
            }
        }

        public static BraraNoConnetionFactory Factorys { get => factorys; }



        /// <summary>
        /// Transactions apply to the main connection only, not to the other registered connections.
        /// </summary>
        public static void BeginTransaction()
        {
            MainDataBase.BeginTransaction();
        }

        public static void Commit()
        {
            MainDataBase.Commit();
        }

        /// <summary>
        /// Disposes every connection in the static registry, whichever instance this is called on,
        /// then empties the registry; after that MainDataBase throws until Init runs again.
        /// </summary>
        public void Dispose()
        {
            foreach (var x in factorys)
            {
                x.Dispose();
            }
            factorys.Clear();
        }

        public static void Release()
        {
        }

        /// <summary>
        /// Asks each connection to drop its open handle; the base reSet does nothing.
        /// </summary>
        public static void ReSetAllConnection()
        {
            foreach (var x in factorys)
            {
                x.reSet();
            }
        }
    }
}
