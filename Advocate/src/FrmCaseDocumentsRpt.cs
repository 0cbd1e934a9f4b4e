/*
 * Shows the document entries of the current global case number in a Crystal Reports viewer. The
 * whole load runs inside an outer try that shows any exception's full text in a message box.
 * Inside it, the load sizes the viewer, stops on an empty case number, and points each report
 * table at the configured server under Advocate.dbo. If that throws, it falls back to a user and
 * password log-on. It then fills a table from a parameterized select over document, cause and firm
 * rows and binds it to the report.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using CrystalDecisions.CrystalReports.Engine; 
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;
using System.Data.SqlClient;
using System.Configuration;

namespace Advocate
{
	public class FrmCaseDocumentsRpt : System.Windows.Forms.Form
	{
        private CrystalDecisions.CrystalReports.Engine.Database crDatabase;
        private CrystalDecisions.CrystalReports.Engine.Tables crTables;
        private CrystalDecisions.CrystalReports.Engine.Table crTable;
        private CrystalDecisions.Shared.TableLogOnInfo crTableLogOnInfo; 
        private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
        private CrystalDecisions.Shared.ConnectionInfo crConnectionInfo = new CrystalDecisions.Shared.ConnectionInfo();
        private String caseno;
        private String strCon;
        DataTable dt = new DataTable();

		private System.ComponentModel.Container components = null; 
        /// <summary>
        /// Starts as a new connection, so Dispose has a non-null object even if load returns before
        /// replacing it.
        /// </summary>
        private SqlConnection con = new SqlConnection();
		private CaseDocumentRpt cr= new CaseDocumentRpt(); 

		public FrmCaseDocumentsRpt()
		{

			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				cr.Dispose();
				con.Dispose();
			}
			base.Dispose( disposing );
		}
 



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
			this.crystalReportViewer1.Size = new System.Drawing.Size(804, 580);
			this.crystalReportViewer1.TabIndex = 0;
			// 
			// FrmCaseDocumentsRpt
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(804, 585);
			this.Controls.Add(this.crystalReportViewer1);
			this.Name = "FrmCaseDocumentsRpt";
			this.Text = "Case Documents Report";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FrmCaseDocumentsRpt_Load);
			this.ResumeLayout(false);

		}



		private void FrmCaseDocumentsRpt_Load(object sender, System.EventArgs e)
		{
			try
			{
				crystalReportViewer1.Width = this.Width;
				crystalReportViewer1.Height = this.Height;
				// This return leaves the handler quietly: no message is shown and the viewer gets
				// no report.
				if (GeneralVariables.Globe.CaseNO == "") return;
				caseno = GeneralVariables.Globe.CaseNO;
				try
				{

					crConnectionInfo.ServerName = System.Configuration.ConfigurationSettings.AppSettings["DataSource"];
					crConnectionInfo.DatabaseName = System.Configuration.ConfigurationSettings.AppSettings["DataBase"];
					crConnectionInfo.UserID = System.Configuration.ConfigurationSettings.AppSettings["UserID"];
					crConnectionInfo.Password = System.Configuration.ConfigurationSettings.AppSettings["Password"];

					crDatabase = cr.Database;
					crTables = crDatabase.Tables;

					for (int i = 0; i < crTables.Count; i++)
					{
						crTable = crTables[i];
						crTableLogOnInfo = crTable.LogOnInfo;
						crTableLogOnInfo.ConnectionInfo = crConnectionInfo;
						crTable.ApplyLogOnInfo(crTableLogOnInfo);
						// Keeps the text after the last dot: Src.dbo.DocumentSetup becomes
						// Advocate.dbo.DocumentSetup. A name without a dot is kept whole.
						crTable.Location = "Advocate.dbo." + crTable.Location.Substring(crTable.Location.LastIndexOf(".") + 1);

					}
				}
				catch (Exception)
				{
                    // Inner fallback: when per-table setup throws, only the configured user and
                    // password are applied, and the load continues.
                    cr.SetDatabaseLogon(System.Configuration.ConfigurationSettings.AppSettings["UserID"], System.Configuration.ConfigurationSettings.AppSettings["Password"]);
				}

				string connString = "packet size=4096;integrated security=SSPI;persist security info=False;initial catalog=Advocate";
				con = CommonFunctions.GeneralFunctions.GetConnection(connString);

				DataTable dtDocuments = new DataTable();
				dtDocuments.Clear();
				// Firm rows are unfiltered, so each firm row repeats for every matching cause and
				// document pair.
				string strSql = "select x.[Case Style],y.[Case No],y.[Document Type],y.[Document Details],z.OrganizationName,z.Address,z.City,z.State,z.PostalCode,z.Country from DocumentSetup y,CauseSetup x,Firm z where x.[case no]=@caseno and y.[case no]=@caseno";
				SqlDataAdapter da = new SqlDataAdapter(strSql, con);
				// A single parameter feeds both @caseno uses. A null case number becomes an empty
				// string.
				da.SelectCommand.Parameters.AddWithValue("@caseno", caseno ?? "");
				da.Fill(dtDocuments);
				// The report is refreshed and its data source cleared before the new table is
				// bound, and only then is it given to the viewer.
				cr.Refresh();
				cr.SetDataSource(null);
				cr.SetDataSource(dtDocuments);
				crystalReportViewer1.ReportSource = cr;

			}
			catch (Exception ex)
			{
				// A failure in the query, in binding, or in the fallback log-on ends here. The
				// viewer then has no report unless the failure came after it was assigned.
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}
	}
}
