/*
 * Removes the /SelfService application from the IIS Default Web Site, then deletes the
 * SelfServiceAPPPool pool, but only when that pool exists. Each step opens its own ServerManager
 * and commits, so the application is gone before the pool is removed. Exceptions print only their
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Web.Administration;

namespace removeSelfService
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // If the pool is already gone, the application is left in place even if it still
                // exists.
                if (PoolExists())
                {
                    ResetWebsite();

                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        static bool PoolExists()
        {
            using (ServerManager manager = new ServerManager())
            {
                return manager.ApplicationPools.Any(t => t.Name == "SelfServiceAPPPool");
            }
        }
        public static void DeleteApplicationPool()
        {

            using ServerManager manager = new ServerManager();
            ApplicationPool pool = manager.ApplicationPools["SelfServiceAPPPool"];
            manager.ApplicationPools.Remove(pool);
            manager.CommitChanges();
        }

        static void DeleteWebsite()
        {
            using ServerManager manager = new ServerManager();
            Site site = manager.Sites["Default Web Site"];
            Microsoft.Web.Administration.Application app =
                site?.Applications["/SelfService"];
            // A missing site or application skips removal, and CommitChanges still runs.
            if (app != null)
            {
                site.Applications.Remove(app);
            }
            manager.CommitChanges();
        }
        static void ResetWebsite()
        {
            DeleteWebsite();
            if (PoolExists())
            {
                DeleteApplicationPool();
            }

        }
    }
}
