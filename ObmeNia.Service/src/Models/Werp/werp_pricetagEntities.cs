/*
 * Wraps a SQL Server connection to the price tag database and reads an item's PLU rows through it.
 * The constructor builds the connection without opening it. GetItemPlu opens it on first use and
 * leaves it open until the wrapper is disposed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Ixdenex.Models.Werp
{
    /// <summary>
    /// The price tag database (connection string "werp_pricetagEntities" in the program's
    /// config); a SQL Server connection for as long as the object lives.
    /// </summary>
    public class werp_pricetagEntities : IDisposable
    {
        public werp_pricetagEntities()
        {
            var setting = ConfigurationManager.ConnectionStrings["werp_pricetagEntities"];
            // A missing config entry gives an empty connection string, so the failure shows up
            // when the connection is opened rather than here.
            Connection = new SqlConnection(setting != null ? setting.ConnectionString : "");
        }

        public SqlConnection Connection { get; private set; }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    /// <summary>An item's PLU row of the price tag database.</summary>
    public class t_plu_item
    {
        public string item_no { get; set; }

        public string chinese_name { get; set; }

        public string name { get; set; }
    }

    public static class commonHelper
    {
        /// <summary>The PLU rows of one item.</summary>
        public static List<t_plu_item> GetItemPlu(werp_pricetagEntities db, string itemNo)
        {
            var list = new List<t_plu_item>();
            using (var cmd = new SqlCommand("SELECT item_no, chinese_name, name FROM t_plu_item WHERE item_no = @item_no", db.Connection))
            {
                // A null item number is sent as DBNull; under SQL Server's default ANSI_NULLS
                // setting, = never matches NULL, so the call returns an empty list instead of
                // failing.
                cmd.Parameters.AddWithValue("@item_no", (object)itemNo ?? DBNull.Value);
                // The connection is opened only when it is not already open, so repeated calls
                // reuse the same connection.
                if (db.Connection.State != ConnectionState.Open)
                {
                    db.Connection.Open();
                }
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each column is read with as string, so a NULL column becomes null
                        // instead of throwing.
                        list.Add(new t_plu_item
                        {
                            item_no = reader["item_no"] as string,
                            chinese_name = reader["chinese_name"] as string,
                            name = reader["name"] as string
                        });
                    }
                }
            }
            return list;
        }
    }
}
