using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Advocate.CommonFunctions
{
    /// <summary>
    /// The data-access helpers that the forms share; each runs the SQL it is handed on the
    /// connection it is given.
    /// </summary>
    public class GeneralFunctions
    {
        /// <summary>
        /// Returns a connection on the given connection string, already open.
        /// </summary>
        public static SqlConnection GetConnection(string strCon)
        {
            SqlConnection con = new SqlConnection(strCon);
            con.Open();
            return con;
        }

        /// <summary>
        /// Adds the first column of every row the query returns to the combo's items.
        /// </summary>
        public static void FillCombo(ComboBox cmb, string strQry, SqlConnection con)
        {
            foreach (DataRow row in ExecQReturnDT(strQry, con).Rows)
                cmb.Items.Add(row[0].ToString());
        }

        /// <summary>
        /// Returns the first column of the first row; DBNull when that value is NULL.
        /// </summary>
        public static object ExecQReturnSC(string strQry, SqlConnection con)
        {
            SqlCommand cmd = new SqlCommand(strQry, con);
            return cmd.ExecuteScalar();
        }

        public static DataTable ExecQReturnDT(string strQry, SqlConnection con)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter da = new SqlDataAdapter(strQry, con);
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Runs a statement that returns no rows and gives the number of rows it changed.
        /// </summary>
        public static int ExecuteQry(string strQry, SqlConnection con)
        {
            SqlCommand cmd = new SqlCommand(strQry, con);
            return cmd.ExecuteNonQuery();
        }
    }
}
