/*
 * Shows the case details report for the current global case number in a Crystal Reports viewer. On
 * load it sizes the viewer to the form, gets a SQL connection, and stops if the case number is
 * empty. It then points each report table at the configured server and moves its location under
 * Advocate.dbo. If that setup throws, it falls back to setting only the user name and password on
 * the report. Finally it selects firm, cause and jurisdiction rows for the case and binds them to
 * the report.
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
	public class FrmCaseDetailsRPT : System.Windows.Forms.Form
	{
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
		private CaseDetails cr1= new CaseDetails(); 
		private CrystalDecisions.Shared.ConnectionInfo crConnectionInfo =new CrystalDecisions.Shared.ConnectionInfo();
		private String caseno;
		private CrystalDecisions.CrystalReports.Engine.Database crDatabase;
		private CrystalDecisions.CrystalReports.Engine.Tables crTables;
		private CrystalDecisions.CrystalReports.Engine.Table crTable; 
		private CrystalDecisions.Shared.TableLogOnInfo crTableLogOnInfo;
		DataTable dt=new DataTable();
		private System.ComponentModel.Container components = null;

		private SqlConnection con;
		private SqlTransaction tran;
		private String ourClient;

		public FrmCaseDetailsRPT()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The report and connection are released only when disposing is true.
				cr1.Dispose();
				if (con != null)
					con.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code



		private void InitializeComponent()
		{
			this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.SuspendLayout();
			// 
			// crystalReportViewer1
			// 
			this.crystalReportViewer1.ActiveViewIndex = -1;
			this.crystalReportViewer1.Location = new System.Drawing.Point(4, 4);
			this.crystalReportViewer1.Name = "crystalReportViewer1";
			this.crystalReportViewer1.ReportSource = null;
			this.crystalReportViewer1.Size = new System.Drawing.Size(776, 580);
			this.crystalReportViewer1.TabIndex = 0;
			// 
			// FrmCaseDetailsRPT
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(782, 585);
			this.Controls.Add(this.crystalReportViewer1);
			this.Name = "FrmCaseDetailsRPT";
			this.Text = "Case Details Report";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FrmCaseDetailsRPT_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void FrmCaseDetailsRPT_Load(object sender, System.EventArgs e)
		{
			crystalReportViewer1.Width=this.Width;
			crystalReportViewer1.Height=this.Height;
			String strcon="packet size=4096;integrated security=SSPI;persist security info=False;initial catalog=Advocate";
			con=CommonFunctions.GeneralFunctions.GetConnection(strcon);
			// A null case number is not equal to "", so it passes this check and is handled at the
			// quoting step below.
			if(GeneralVariables.Globe.CaseNO=="")return;
			// Unlike a trimmed value, leading or trailing spaces stay part of the case number that
			// the query must match.
			caseno=GeneralVariables.Globe.CaseNO;
			try
			{
				crConnectionInfo.ServerName=System.Configuration.ConfigurationSettings.AppSettings["DataSource"];
				crConnectionInfo.DatabaseName=System.Configuration.ConfigurationSettings.AppSettings["DataBase"];
				crConnectionInfo.UserID=System.Configuration.ConfigurationSettings.AppSettings["UserID"]; 
				crConnectionInfo.Password=System.Configuration.ConfigurationSettings.AppSettings["Password"]; 

				crDatabase = cr1.Database;
				crTables = crDatabase.Tables;

				for (int i = 0; i < crTables.Count; i++)
				{
					crTable=crTables[i];
					crTableLogOnInfo=crTable.LogOnInfo;
					crTableLogOnInfo.ConnectionInfo=crConnectionInfo; 
					crTable.ApplyLogOnInfo(crTableLogOnInfo);
					// Src.dbo.CauseSetup becomes Advocate.dbo.CauseSetup. A location without a dot
					// is kept whole, because LastIndexOf returns -1 and the substring starts at 0.
					crTable.Location="Advocate.dbo."+crTable.Location.Substring( crTable.Location.LastIndexOf(".")+1);

				}

			}
			catch(Exception)
			{
                // Fallback when per-table setup throws: only the configured user and password are
                // applied, with no change to server, database or table locations.
                cr1.SetDatabaseLogon(System.Configuration.ConfigurationSettings.AppSettings["UserID"], System.Configuration.ConfigurationSettings.AppSettings["Password"]);
			}

			// A null case number becomes empty, and each single quote is doubled so it stays
			// inside the literal.
			string safeCaseNo = (caseno ?? "").Replace("'", "''");
			// JurisSetup is matched on its CaseNo column and CauseSetup on [case no]. Firm has no
			// filter, so every firm row repeats for each matching cause and jurisdiction pair.
			string strSql ="select x.OrganizationName,x.Address,x.City,x.State,"+
				"y.[case style],y.[Client is],y.[Client Matter],"+
				"y.[Case No],y.[Case Status],y.[Date Created],"+
				"y.[Date Of Incident],y.[Cause Of Action],"+
				"y.[Area Of Practice],y.[Other Party],z.Court,"+
				"z.[Room No],z.Venue,z.[Juris Title],"+
				"z.[Docket No],z.[Data Field],z.[Judge Name],"+
				"z.[Magistrate Name] from JurisSetup z,Firm x,CauseSetup y  where y.[case no]='"+safeCaseNo+
				"' and z.CaseNo='"+safeCaseNo+"'";

            // The returned table is bound as the report's data, and the report is then given to
            // the viewer.
            cr1.SetDataSource(CommonFunctions.GeneralFunctions.ExecQReturnDT(strSql, con));
			crystalReportViewer1.ReportSource=cr1;

		}
	}
}
