/*
 * Shows a Crystal Reports case contacts report for the case number held in
 * GeneralVariables.Globe.CaseNO. On load, the form points each table of the report at the server,
 * database and credentials read from the app settings. It then runs a parameterized SQL query for
 * that case, fills a DataTable, binds it to the report and hands the report to the viewer. The
 * report object and the SQL connection live in fields so that Dispose can release them when the
 * form closes.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace Advocate
{
    /// <summary>
    /// Summary description for frmCry.
    /// </summary>
    public class frmCry : Form
    {
        private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
        private string caseno;
        private SqlConnection con;
        private SqlTransaction tran;
        private string ourClient;
        private CaseContactsRptNew cr = new CaseContactsRptNew();
        /// <summary>
        /// Filled once in frmCry_Load from the DataSource, DataBase, UserID and Password settings,
        /// then shared by every report table in the loop.
        /// </summary>
        private ConnectionInfo crConnectionInfo = new ConnectionInfo();
        private Database crDatabase;
        private Tables crTables;
        private Table crTable;
        private TableLogOnInfo crTableLogOnInfo;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        public frmCry()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // cr is created by its field initializer, so it needs no null check; con is only
                // assigned once load gets past the empty case number test, so it may still be null
                // here.
                cr.Dispose();
                if (con != null)
                    con.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            // 
            // crystalReportViewer1
            // 
            this.crystalReportViewer1.ActiveViewIndex = -1;
            this.crystalReportViewer1.Location = new System.Drawing.Point(0, 2);
            this.crystalReportViewer1.Name = "crystalReportViewer1";
            this.crystalReportViewer1.ReportSource = null;
            this.crystalReportViewer1.Size = new System.Drawing.Size(800, 582);
            this.crystalReportViewer1.TabIndex = 0;
            this.crystalReportViewer1.Load += new System.EventHandler(this.crystalReportViewer1_Load);
            // 
            // frmCry
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(804, 585);
            this.Controls.Add(this.crystalReportViewer1);
            this.Name = "frmCry";
            this.Text = "Case Contacts Report";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmCry_Load);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new frmCry());
        }
        private void button1_Click(object sender, System.EventArgs e)
        {

        }
        private void frmCry_Load(object sender, System.EventArgs e)
        {
            // The viewer takes the form's outer size, so it fills the maximized window.
            this.crystalReportViewer1.Width = this.Width;
            this.crystalReportViewer1.Height = this.Height;
            // With no case number the viewer is left with no report source and no database work is
            // done.
            if (GeneralVariables.Globe.CaseNO == "")
            {
                return;
            }

            caseno = GeneralVariables.Globe.CaseNO;
            int i;
            try
            {
                crConnectionInfo.ServerName = System.Configuration.ConfigurationSettings.AppSettings["DataSource"];
                crConnectionInfo.DatabaseName = System.Configuration.ConfigurationSettings.AppSettings["DataBase"];
                crConnectionInfo.UserID = System.Configuration.ConfigurationSettings.AppSettings["UserID"];
                crConnectionInfo.Password = System.Configuration.ConfigurationSettings.AppSettings["Password"];
                crDatabase = cr.Database;
                crTables = crDatabase.Tables;
                // Each table gets the same logon info and is renamed into the Advocate.dbo schema.
                for (i = 0; i < crTables.Count; i++)
                {
                    crTable = crTables[i];
                    crTableLogOnInfo = crTable.LogOnInfo;
                    crTableLogOnInfo.ConnectionInfo = crConnectionInfo;
                    crTable.ApplyLogOnInfo(crTableLogOnInfo);
                    // Keeps only the text after the last dot, so "Other.dbo.ContactsSetup" becomes
                    // "Advocate.dbo.ContactsSetup"; with no dot, LastIndexOf gives -1, the
                    // substring starts at 0 and the whole name is kept.
                    crTable.Location = "Advocate.dbo." + crTable.Location.Substring((crTable.Location.LastIndexOf(".") + 1));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                // After showing the error, the credentials are applied to the whole report instead
                // and loading carries on.
                cr.SetDatabaseLogon(System.Configuration.ConfigurationSettings.AppSettings["UserID"], System.Configuration.ConfigurationSettings.AppSettings["Password"]);
            }
            string connectionstring = "packet size=4096;integrated security=SSPI;" +
                "persist security info=False;initial catalog=Advocate";
            con = CommonFunctions.GeneralFunctions.GetConnection(connectionstring);

            cr.Refresh();

            // Firm has no join condition, so each Firm row is paired with each contact row of the
            // case.
            string strSql = "select x.OrganizationName,x.Address,x.City,x.State,y.[case style],z.[Category],z.Title,z.[First Name],z.[Middle Name],z.[Last Name],z.[Home Phone],z.[Home Fax],z.[Home Street],z.[Home City],z.[Home St],z.[Home Zip],z.[Home Country],z.[Comp Address],z.[Comp street],z.[Comp City],z.[Comp St],z.[Comp Zip] from ContactsSetup z,Firm x,CauseSetup y where y.[case no]=@caseno and z.[Case No]=@caseno";
            cr.SetDataSource(null);
            DataTable contacts = new DataTable();
            using (SqlCommand cmd = new SqlCommand(strSql, con))
            {
                // The case number is passed as a parameter rather than concatenated into the SQL
                // text.
                cmd.Parameters.AddWithValue("@caseno", caseno);
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                {
                    adapter.Fill(contacts);
                }
            }
            // The filled table becomes the report's data, so the rows shown are those returned by
            // this query.
            cr.SetDataSource(contacts);

            crystalReportViewer1.ReportSource = cr;
        }

        private void crystalReportViewer1_Load(object sender, System.EventArgs e)
        {
        }
    }
}
