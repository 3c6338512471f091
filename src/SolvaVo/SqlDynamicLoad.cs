/*
 * Runs SQL text against a connection string in three ways: fill a grid, execute a non-query, or
 * return a DataTable. Each handles errors differently. The grid load shows a SqlException and
 * returns, leaving the grid as it was. CreateCommand shows the query on any failure and copies it
 * to the clipboard. CreateSelect shows an open failure and rethrows it, and errors from Fill reach
 * the caller directly.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace DradaRia.SolvaVo
{
    class SqlDynamicLoad
    {

        public static void eg_datagridview_load_sql( DataGridView grille , string requettesql , string connect  )
        {
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(connect))
            {
                using (SqlCommand cmd = new SqlCommand(requettesql, conn))
                {
                    // A timeout of 0 lets long queries run with no time limit.
                    cmd.CommandTimeout = 0;
                    try
                    {
                        conn.Open();
                        SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                        SqlCommandBuilder commandeBuilder = new SqlCommandBuilder(adapter);
                        // The table is named "data" so that the next line can find it by that
                        // name.
                        adapter.Fill(ds, "data");
                        grille.DataSource = ds.Tables["data"];
                        conn.Close();

                    }
                    catch (SqlException error) { MessageBox.Show(error.ToString()); return; }
          
                }
            }



        }

        public static void CreateCommand(string queryString,  string connectionString)
        {

                using (SqlConnection connection = new SqlConnection(connectionString))
            { try
                {
                    SqlCommand command = new SqlCommand(queryString, connection);
                    command.Connection.Open();
                    command.ExecuteNonQuery();
                }
                catch
                {
                    // The failing query text is put on the clipboard as well as shown.
                    Clipboard.SetText(queryString);
                    MessageBox.Show(queryString);

                }
            }
        }

        public static DataTable CreateSelect(string queryString, string connectionString)
        {
            DataTable dTable = new DataTable();

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                   // The error is shown once, then passed on to the caller.
                   MessageBox.Show(ex.Message);
                   throw;
                }
                // The command comes from the already open connection. Fill leaves that connection
                // open, and the using block closes it.
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = queryString;
                //create a sqldataadapter to execute the query

                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(dTable);
            }
            return dTable;
        }

    }
}
