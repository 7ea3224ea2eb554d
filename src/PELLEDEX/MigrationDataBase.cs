/*
 * Checks for and applies schema migrations to the SQLite database opened by ZEDatabase. The
 * current version is the highest MigrationId in the MigrationHistory table, or 0 when that table
 * is empty. Migration classes are found by reflection in the RENRIRIA.Migration namespace. The
 * version number of each class is the text between the first character of its name and the first
 * underscore. IsMigrationDB only reports whether any class is numbered above the current version,
 * while MigrationDB runs those classes and adds history rows, which moves the version that both
 * methods read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PELLEDEX.Models;

namespace PELLEDEX
{
    class DataConversion
    {
        /// <summary>
        /// Returns def only for null or the empty string. Whitespace is kept, so ("", "0") gives
        /// "0" but (" ", "0") gives " ".
        /// </summary>
        public static string ToDefaultValue(string valore, string def)
        {
            if ((valore == null) || (valore==""))
                return def;
            else
                return valore;

        }
    }
    public class MigrationDataBase
    {
        static public int VersionDataBase = 33;

        public MigrationDataBase()
        {

        }

        /// <summary>
        /// Stops at the first class whose number exceeds the stored version. The descending name
        /// order affects only how soon that happens, not the result.
        /// </summary>
        static public Boolean IsMigrationDB()
        {

            Boolean bContinue = false;
            var db = new ZEDatabase();

            long DBVersion = 0;
            // With no rows, Max is not called and the version stays 0, so every numbered migration
            // counts as pending.
            if (db.context.Table<MigrationHistory>().Count() > 0)
                DBVersion = db.context.Table<MigrationHistory>().Max(m => m.MigrationId);

            // Migration classes live in RENRIRIA.Migration. Compiler-generated nested types are
            // dropped, so lambdas inside a migration are not taken for migrations.
            List<Type> list = Assembly.GetExecutingAssembly().GetTypes().Where(t => String.Equals(t.Namespace, "RENRIRIA.Migration", StringComparison.Ordinal)).OrderByDescending(ob => ob.Name).ToArray().ToList().FindAll(f => f.IsClass && !f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false));
            foreach (Type tipo in list)
            {
                // For a class named "_12_AddColumn", Substring(1) gives "12_AddColumn" and the
                // next line cuts it to "12".
                var sVersione = tipo.Name.Substring(1);
                sVersione = sVersione.Substring(0, sVersione.IndexOf("_"));
                try
                {
                    // A prefix that is not a number makes Convert throw, and the empty catch skips
                    // that class.
                    if (Convert.ToInt64(sVersione) > DBVersion)
                    {
                        bContinue = true;
                        break;
                    }
                }
                catch
                {
                }
            }
            return bContinue;
        }

        /// <summary>
        /// Runs, in version order, the static parameterless Up of every migration numbered above
        /// the current version. It writes one MigrationHistory row per migration it runs.
        /// </summary>
        static public void MigrationDB()
        {

            var db = new ZEDatabase();

            // Read once: the loop does not re-read the version, and ascending order makes each
            // applied migration higher than the last.
            long DBVersion = GetVersioneDB();

            // Ordered by version number, not by name: by name "_10_..." would run before "_2_...".
            List<Type> list = Assembly.GetExecutingAssembly().GetTypes().Where(t => String.Equals(t.Namespace, "RENRIRIA.Migration", StringComparison.Ordinal)).OrderBy(ob => { long v; Int64.TryParse(ob.Name.Substring(1).Split('_')[0], out v); return v; }).ToArray().ToList().FindAll(f => f.IsClass && !f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false));
            foreach (Type tipo in list)
            {
                var sVersione = tipo.Name.Substring(1);
                sVersione = sVersione.Substring(0, sVersione.IndexOf("_"));

                Int64 iVersione = 0;
                Boolean update = false;
                try
                {
                    // A non-numeric prefix sorts first, because TryParse leaves 0. It then throws
                    // here, and the catch below ends the run before any migration.
                    iVersione = Convert.ToInt64(sVersione);
                    if (iVersione > DBVersion)
                    {
                        System.Type type = System.Type.GetType(tipo.FullName);
                        MethodInfo method = type.GetMethod("Up");
                        // Invoke passes no target and no arguments, so Up must be static and
                        // parameterless.
                        method.Invoke(null, null);
                        update = true;

                    }
                }
                catch (Exception ex)
                {
                    // Only the message is kept, the migration's own one (Invoke wraps it).
                    // Migrations already applied stay recorded, and the next run resumes after them.
                    throw new Exception(ex.GetBaseException().Message);
                }
                // The row is written only after Up returns. A migration that throws gets no row
                // and is attempted again on the next run.
                if (update)
                {
                    try
                    {
                        MigrationHistory MigrazioneHistory = new MigrationHistory();
                        // "_12_AddColumn" stores 12, so GetVersioneDB then returns 12 and
                        // IsMigrationDB ignores that class.
                        MigrazioneHistory.MigrationId = iVersione;
                        MigrazioneHistory.MigrationScriptName = tipo.Name;
                        MigrazioneHistory.DataUpdate = DateTime.Now;
                        MigrazioneHistory.ProductVersion = belvobex.Core.PublicData.getVersioneApp();
                        db.AddItem(MigrazioneHistory);
                    }
                    catch (Exception)
                    {
                        throw new Exception("errore durante l'aggiornamento della versione del database "+ tipo.Name);
                    }

                }
            }
        }

        /// <summary>
        /// Same rule as in IsMigrationDB: the maximum MigrationId, or 0 for an empty table.
        /// </summary>
        static public Int64 GetVersioneDB()
        {
            var db = new ZEDatabase();

            Int64 DBVersion = 0;
            if (db.context.Table<MigrationHistory>().Count() > 0)
                DBVersion = db.context.Table<MigrationHistory>().Max(m => m.MigrationId);

            return DBVersion;
        }
    }
}
