/*
 * Fills a DataGridView from a SQL query, filters it by typed text, and copies it into a new Excel
 * sheet. maj_dgv keeps the loaded table in the shared static binding_liste, and
 * recherche_datagridview reads it back, so a load must come before any search. Each search wraps
 * the same full table in a new BindingSource, so every filter starts again from all rows, not from
 * the last result.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Office.Interop.Excel;

namespace DradaRia.SolvaVo
{
    class Datagridview
    {
        public static BindingSource binding_liste ;

        /// <summary>
        /// Binds the first result table to the grid, hides the columns from debutid to finid
        /// inclusive, and leaves only column 0 editable. For example, debutid 1 and finid 3 hide
        /// columns 1, 2 and 3. On a SqlException the grid is unbound, and the columns are still
        /// resized afterwards.
        /// </summary>
        public static void maj_dgv(string connect , DataGridView grille , string requettesql , int debutid , int finid )
        {
            using (SqlConnection conn = new SqlConnection(connect))
            {
                try
                {
                    //remplissage
                    conn.Open();
                    binding_liste = new BindingSource();

                    SqlDataAdapter adapter = new SqlDataAdapter(requettesql, conn);
                    SqlCommandBuilder commandeBuilder = new SqlCommandBuilder(adapter);
                    DataSet ds = new DataSet();

                    adapter.Fill(ds);
                    grille.DataSource = ds.Tables[0];
                    binding_liste.DataSource = grille.DataSource;
                    conn.Close();

                    for (int index = debutid;  index <= finid; index++)
                    {
                        grille.Columns[index].Visible = false;
                    }
                    foreach (DataGridViewColumn column in grille.Columns)
                    {
                        if (column.Index == 0)
                        {
                            column.ReadOnly = false;
                        }
                        else
                        {
                            column.ReadOnly = true;
                        }
                    }

                }
                catch (SqlException )
                { 

                    grille.DataSource = null;
                }
            }

            grille.AutoResizeColumns();
        }
        /// <summary>
        /// Empty text is replaced by "*" and the grid keeps its current binding. Any other text
        /// becomes a DataView filter that matches it anywhere in any string column.
        /// </summary>
        public static void recherche_datagridview(System.Windows.Forms.TextBox texte , DataGridView grille )
        {
            string critere = texte.Text;
            if (critere != "" && critere != null)
            {
                //rechercher
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Doubles single quotes so that text like O'Neil stays a valid filter literal, and
                // puts each bracket between brackets so that "[SARL]" matches as typed.
                string critereFiltre = System.Text.RegularExpressions.Regex.Replace(critere, @"[\[\]]", "[$0]").Replace("'", "''");

                BindingSource bindingFiltre = new BindingSource();
                try
                {
                    bindingFiltre.DataSource = binding_liste.DataSource;

                    System.Data.DataTable dt = (System.Data.DataTable)bindingFiltre.DataSource;
                    int nbColonnes = 0;
                    foreach (DataColumn column in dt.Columns)
                    {
                        
                        // nbColonnes counts only the string columns already added, so the first of
                        // them gets no leading or. This gives a filter such as [Nom] like '%ab%'
                        // or [Ville] like '%ab%'.
                        string separateur = " or ";
                        if (nbColonnes == 0) { separateur = ""; }
                        if (column.DataType.ToString() == "System.String")
                        {
                            sb.Append(separateur + "["+ column.ColumnName+ "] like '%" + critereFiltre + "%'");
                            nbColonnes = nbColonnes + 1;
                        }

                    }

                    // With no string column the filter is empty and every row stays visible. If
                    // nothing has been loaded yet, the lines above throw and the empty catch
                    // leaves the grid unchanged.
                    bindingFiltre.Filter = sb.ToString();
                    grille.DataSource = bindingFiltre;
                }
                catch { }

            }
            else
            { texte.Text = "*"; }
            grille.AutoResizeColumns();
        }


        /// <summary>
        /// Writes the column names into row 1 and grid row r into sheet row r + 2, because Excel
        /// cells start at 1. Hidden columns are copied too, and Excel is shown only once the cells
        /// are filled.
        /// </summary>
        public static void eg_export_dgv_toxls(DataGridView DGV)
        {
            Cursor.Current = Cursors.WaitCursor;
            Microsoft.Office.Interop.Excel.Application ExcelApp = new Microsoft.Office.Interop.Excel.Application();
            Workbook ExcelWorkBook = ExcelApp.Workbooks.Add(XlSheetType.xlWorksheet);
            Worksheet ExcelWorkSheet = ExcelApp.ActiveSheet;
            ExcelApp.Visible = false;

            for (Int32 i = 1; i < DGV.Columns.Count + 1; i++) 
            {
                ExcelWorkSheet.Cells[1, i] = DGV.Columns[i - 1].Name;
            }

            for (Int32 i = 2; i < DGV.Rows.Count + 2; i++)
            {
                for (Int32 j = 1; j < DGV.Columns.Count + 1; j++)
                {
                   ExcelWorkSheet.Cells[i, j] = DGV.Rows[i - 2].Cells[j - 1].Value;
               }
            }

            Cursor.Current = Cursors.Default;

            ExcelApp.Visible = true;
        }

    }
}
