/*
 * Wraps an SQLite-net SQLiteConnection with helpers to create, clear, count, query and fill
 * tables. The constructor opens the database file under ApplicationStatic.PathDitta.
 * ZEDatabaseWithDitta points the same instance at a company folder under PathDitte by replacing
 * context. In the SQL text these helpers write, table names come from the generic type's class
 * name. locker guards only Remove<T>(bool) and SaveItem, and each instance has its own lock
 * object, so calls through different instances are not serialized against each other.
 */
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SOLLETIX;

namespace PELLEDEX
{
  public class ZEDatabase
  {
    /// <summary>
    /// Public so callers such as MigrationDataBase can run LINQ queries on it directly.
    /// </summary>
    public SQLiteConnection context;
    public string dbLocation = "";
    public object locker = new object();

    public ZEDatabase()
    {
      locker = new object();
      context = null;
      try
      {
        context = new SQLiteConnection(DatabaseFilePath);
        dbLocation = DatabaseFilePath;
      }
      catch (SQLiteException ex)
      {
        // Only the message survives, so callers cannot read the SQLite result code.
        throw new System.Exception(ex.Message);
      }
      try
      {
        // Failures of these settings are swallowed below, and the connection is then used with its
        // default journal and sync settings.
        string sqlString = "PRAGMA journal_mode=Off" + ";" + "Synchronous=Off;";
        context.Execute(sqlString);
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// A method, not a constructor: it retargets an existing instance to the file
    /// PathDitte/NomeDitta/NomeDataBase and resets locker and dbLocation.
    /// </summary>
    public void ZEDatabaseWithDitta(string NomeDitta)
    {
      locker = new object();
      dbLocation = "";
      context = null;
      try
      {
        string sqlNomeDB = ApplicationStatic.NomeDataBase;
        string sqlDBLocation = Path.Combine(Path.Combine(ApplicationStatic.PathDitte, NomeDitta), sqlNomeDB);

        context = new SQLiteConnection(sqlDBLocation);
        dbLocation = sqlDBLocation;
      }
      catch (SQLiteException ex)
      {
        throw new System.Exception(ex.Message);
      }
      try
      {
        string sqlString = "PRAGMA journal_mode=Off" + ";" + "Synchronous=Off;";
        context.Execute(sqlString);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Computed on each read, so a later change to ApplicationStatic.PathDitta does not move a
    /// connection that is already open.
    /// </summary>
    public string DatabaseFilePath
    {
      get
      {
        var sqliteFilename = ApplicationStatic.NomeDataBase;

        string path = Path.Combine(ApplicationStatic.PathDitta, sqliteFilename);

        return path;
      }
    }

    /// <summary>
    /// Creates a table for every class in PELLEDEX.Models that lacks
    /// PELLEDEX.SQLite.IgnoreAttribute. It closes the connection at the end, so this instance
    /// cannot run further queries.
    /// </summary>
    public void DBInizialize()
    {
      Type[] type = Assembly.GetExecutingAssembly().GetTypes().Where(t => String.Equals(t.Namespace, "PELLEDEX.Models", StringComparison.Ordinal)).ToArray();

      foreach (var ob in type)
      {
        if (ob.IsClass == false)
          continue;
        // The attribute is matched by full type name, so an IgnoreAttribute from any other
        // namespace does not exclude the class.
        if (!ob.CustomAttributes.ToList().Exists(f => f.AttributeType.FullName == "PELLEDEX.SQLite.IgnoreAttribute"))
        {
          Type tipo = System.Type.GetType(ob.FullName);
          context.CreateTable(tipo);
        }
      }
      context.Close();
    }

    public void CreateTable<T>() where T : new()
    {
      try
      {
        var tipo = typeof(T);
        context.CreateTable(tipo);
      }
      catch (SQLiteException ex)
      {
        throw new System.Exception(ex.Message);
      }
    }

    public void ClearTable<T>() where T : new()
    {
      // The class name is quoted so reserved words work as table names. A table mapped under a
      // different name is not the one cleared.
      string deleteString = string.Format("delete from \"{0}\"", typeof(T).Name);
      context.Execute(deleteString);
    }

    public int CountTable<T>() where T : new()
    {
      string selectString = string.Format("select count (*) from \"{0}\"", typeof(T).Name);
      return context.CreateCommand(selectString).ExecuteScalar<int>();
    }

    public IEnumerable<T> GetList<T>() where T : new()
    {
      return (from i in context.Table<T>() select i).ToList();
    }

    /// <summary>
    /// The column name is fixed to sezionale and the value is bound as the ? parameter, so T must
    /// have that column.
    /// </summary>
    public IEnumerable<T> GetList<T>(string sezionale) where T : new()
    {
      string selectString = string.Format("select * from \"{0}\"", typeof(T).Name);
      selectString = selectString + " where " + string.Format("\"{0}\"", "sezionale");
      selectString = selectString + " = ?";
      return (from i in context.Query<T>(selectString, sezionale) select i).ToList();
    }

    /// <summary>  
    /// Delete all data from a specific Table  
    /// </summary>  
    public void Remove<T>(bool reset_autoincrement) where T : class, new()
    {
      lock (locker)
      {
        try
        {
          // The lock keeps SaveItem on this instance from inserting while the table is being
          // emptied.
          context.Execute(string.Format("delete from \"{0}\"", typeof(T).Name));
          // Removing the sqlite_sequence row makes AUTOINCREMENT keys of this table restart from
          // 1. The name goes as a value: an SQLite built without double-quoted strings reads "NAME" as a column.
          if (reset_autoincrement == true)
            context.Execute("delete from sqlite_sequence where name=?", typeof(T).Name);
        }
        catch (SQLiteException ex)
        {
          throw new System.Exception(ex.Message);
        }
      }
    }
    public void Remove<T>(string where)
    {
      try
      {
        // The condition is inserted as raw SQL text. For example, where "Id > 5" gives "DELETE
        // FROM T WHERE Id > 5".
        string sDelete = "DELETE FROM " + typeof(T).Name + " WHERE " + where;
        context.CreateCommand(sDelete).ExecuteNonQuery();
      }
      catch (SQLiteException ex)
      {
        throw new System.Exception("[Remove] " + ex.Message);
      }
    }
    /// <summary>
    /// Unlike AddItem, SaveItem inserts under locker and does not translate SQLite exceptions.
    /// </summary>
    public void SaveItem<T>(T item) where T : new()
    {
      lock (locker)
      {
        context.Insert(item);
      }
    }
    public string AddItems<T>(List<T> items, bool delete, bool RollbackOnErrorRow, bool InsertMassivo)
       where T : class, new()
    {
      // Calls the full overload with reset_autoincrement set to false.
      return AddItems(items, delete, RollbackOnErrorRow, false, InsertMassivo);
    }
    public string AddItems<T>(List<T> items, bool delete, bool RollbackOnErrorRow, bool reset_autoincrement, bool InsertMassivo)
        where T : class, new()
    {
      string Errore = "";
      // Deletion and inserts share one transaction, so a failed delete or a rollback on a bad row
      // also restores the deleted rows.
      context.BeginTransaction();

      if (delete)
      {
        try
        {
          Remove<T>(reset_autoincrement);

        }
        catch (System.Exception ex)
        {
          Errore += "Errore in eliminazione dati " + ex.Message;
          context.Rollback();
          return Errore;
        }
      }
      if (InsertMassivo)
      {
        // A short count only adds a message; the inserted rows are still committed below.
        if (context.InsertAll(items, true) != items.Count)
          Errore += "non tutti le righe sono state correttamente inserite\r\n";
      }
      else
      {
        int iResult = 0;
        Int32 iRiga = 0;
        foreach (T item in items)
        {
          try
          {
            // The counter is incremented before Insert, so it is the 1-based position of the
            // failing item. A clash on the third item gives "chiave duplicata in record 3".
            iRiga++;
            iResult += context.Insert(item);
          }
          catch (SQLiteException ex)
          {
            if (ex.Result == SQLite3.Result.Constraint)
              Errore += "chiave duplicata in record " + iRiga.ToString() + "\r\n";
            else
              Errore += ex.Message + " in record " + iRiga.ToString() + "\r\n";
            // When this is false, bad rows are skipped and the good rows are committed. The caller
            // sees the failures only in the returned text.
            if (RollbackOnErrorRow == true)
            {
              context.Rollback();
              return Errore;
            }

          }
        }
      }
      // Commits even when Errore is not empty. An empty return means every step succeeded.
      context.Commit();
      return Errore;

    }

    /// <summary>  
    /// Adds a single item to a defined table  
    /// </summary>  
    public void AddItem<T>(T item) where T : new()
    {
      try
      {
        context.Insert(item);
      }
      catch (SQLiteException ex)
      {
        // Every constraint failure, including NOT NULL or CHECK, is reported as a duplicate key.
        if (ex.Result == SQLite3.Result.Constraint)
          throw new System.Exception("chiave duplicata");       
        else
          throw new System.Exception(ex.Message);
      }
    }
  }
}
