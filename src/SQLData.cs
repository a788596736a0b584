/*
 * Stores the CN-to-SMTP mappings in the SQLite file vmailsmtpcn.db, in the folder that %APPDATA%
 * expands to, using the table smtpcnaddess. Init must run first: it opens sqlite_conn and creates
 * the table if it is missing, and every other method depends on that connection. All errors are
 * swallowed: reads fall back to 0, an empty list or null, and writes simply stop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace DorreRen
{
    public class SQLData
    {

        /// <summary>
        /// Null when opening failed. The form checks this before it loads any data.
        /// </summary>
        public SQLiteConnection sqlite_conn;

        public void Init()
        {
            // Order matters: create_smtp_cn does nothing when no connection is open.
            open();
            create_smtp_cn();
        }
        void open()
        {
            try
            {
                string dbpath = @"%APPDATA%\";
                dbpath = Environment.ExpandEnvironmentVariables(dbpath);
                if (!string.IsNullOrEmpty(dbpath))
                {
                    dbpath = Path.Combine(dbpath, "vmailsmtpcn.db");
                }
                else
                {
                    dbpath = @"vmailsmtpcn.db";
                }
                // New=false is passed in the connection string. Any failure here leaves
                // sqlite_conn null instead of throwing.
                sqlite_conn = new SQLiteConnection("Data Source=" + dbpath + ";Version=3;New=false;Compress=True;");
                sqlite_conn.Open();
            }
            catch (Exception ex)
            {
                sqlite_conn = null;

            }
        }
        void close()
        {
            if (sqlite_conn != null)
                sqlite_conn.Close();
        }

        /// <summary>
        /// Returns how many rows match the CN exactly. It returns 0 when there is no connection or
        /// the query fails, and EditCNSMTP then inserts a row.
        /// </summary>
        private int sqlRecordCount(NSSMTPCN data)
        {
            int count = 0;
            string sql = "select * from smtpcnaddess where cn_address=@cn_address";
            try
            {
                if (sqlite_conn != null)
                {
                    DataTable dt = new DataTable();
                    SQLiteCommand cmd = sqlite_conn.CreateCommand();
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@cn_address", data.cn_address);
                    SQLiteDataReader rdr = cmd.ExecuteReader();
                    dt.Load(rdr);
                    if (dt.Rows.Count > 0)
                    {
                        count = dt.Rows.Count;
                        dt.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return count;
        }
        /// <summary>
        /// Inserts one row with no duplicate check; checkCNDB does that check in memory. Null
        /// fields are replaced by "" on the object that was passed in, so the caller sees the
        /// change.
        /// </summary>
        public void AddCNSMTP(NSSMTPCN data)
        {
            try
            {
                if (data != null)
                {
                    if (string.IsNullOrEmpty(data.smtp_address))
                        data.smtp_address = "";
                    if (string.IsNullOrEmpty(data.cn_address))
                        data.cn_address = "";
                    string query = "insert into smtpcnaddess(smtp_address,cn_address) values(@smtp_address,@cn_address)";
                    using (SQLiteCommand command = new SQLiteCommand(query, sqlite_conn))
                    {
                        command.Parameters.AddWithValue("@smtp_address", data.smtp_address);
                        command.Parameters.AddWithValue("@cn_address", data.cn_address);
                        command.ExecuteNonQuery();
                    }
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Inserts the row when no row has this CN. Otherwise it updates every row with this CN;
        /// for example, two stored rows with "CN=A" both get the new SMTP address.
        /// </summary>
        public void EditCNSMTP(NSSMTPCN data)
        {
            try
            {
                if (data != null)
                {
                    if (string.IsNullOrEmpty(data.smtp_address))
                        data.smtp_address = "";
                    if (string.IsNullOrEmpty(data.cn_address))
                        data.cn_address = "";
                    if (sqlRecordCount(data) == 0)
                    {
                        AddCNSMTP(data);
                    }
                    else
                    {
                        string query = "update smtpcnaddess set smtp_address=@smtp_address where cn_address=@cn_address";
                        using (SQLiteCommand command = new SQLiteCommand(query, sqlite_conn))
                        {
                            command.Parameters.AddWithValue("@smtp_address", data.smtp_address);
                            command.Parameters.AddWithValue("@cn_address", data.cn_address);
                            command.ExecuteNonQuery();
                        }
                    }
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns every stored row. The list is empty when there is no connection or the read
        /// fails. A NULL column becomes "" through ToString.
        /// </summary>
        public List<NSSMTPCN> GetSMTPCNList()
        {
            List<NSSMTPCN> nslist = new List<NSSMTPCN>();
            try
            {
                if (sqlite_conn != null)
                {
                    string query = "select * from smtpcnaddess";
                    DataTable dts = new DataTable();
                    using (SQLiteCommand command = new SQLiteCommand(query, sqlite_conn))
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            dts.Load(reader);
                        }
                    }
                    if (dts != null && dts.Rows != null)
                    {
                        foreach (DataRow row in dts.Rows)
                        {
                            NSSMTPCN sz = new NSSMTPCN();
                            sz.smtp_address = row["smtp_address"].ToString();
                            sz.cn_address = row["cn_address"].ToString();
                            nslist.Add(sz);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
            }
            return nslist;
        }

        /// <summary>
        /// Reads the table names from sqlite_master and creates smtpcnaddess only when it is not
        /// listed. If GetDataTable returns null, the lookup throws and is caught, and CREATE TABLE
        /// IF NOT EXISTS still prevents a duplicate table.
        /// </summary>
        public void create_smtp_cn()
        {
            try
            {
                bool isexist = false;
                if (sqlite_conn != null)
                {

                    List<string> dblist = new List<string>();
                    if (dblist.Count == 0)
                    {
                        string sql = "SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY 1";
                        try
                        {
                            foreach (DataRow row in GetDataTable(sql).Rows)
                            {
                                dblist.Add(row.ItemArray[0].ToString());
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    foreach (string item in dblist)
                    {
                        if (item == "smtpcnaddess")
                            isexist = true;
                    }
                    if (!isexist)
                    {
                        try
                        {
                            // ID is an autoincrement key, so duplicate CN rows are allowed at the
                            // table level.
                            string cmd1Text = @"CREATE TABLE IF NOT EXISTS 'smtpcnaddess' (ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,smtp_address Text,cn_address Text)";
                            var cmd = sqlite_conn.CreateCommand();
                            cmd.CommandText = cmd1Text;
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Runs any SQL text and loads the results into a DataTable. It returns null when there is
        /// no connection or the command fails, so callers must expect null.
        /// </summary>
        public DataTable GetDataTable(string sql)
        {
            try
            {
                if (sqlite_conn != null)
                {
                    DataTable Data = new DataTable();
                    using (SQLiteCommand mycommand = new SQLiteCommand(sql, sqlite_conn))
                    {
                        using (SQLiteDataReader reader = mycommand.ExecuteReader())
                        {
                            Data.Load(reader);
                            return Data;
                        }
                    }
                }
                else
                    return null;
            }
            catch (Exception fail)
            {
                return null;
            }
        }

    }
}
