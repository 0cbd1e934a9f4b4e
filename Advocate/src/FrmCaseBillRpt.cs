/*
 * Shows the billing report for the current global case number in a Crystal Reports viewer. On load
 * it sizes the viewer to the form, gets a SQL connection from a shared helper, and stops if the
 * case number is empty. It then gives every report table the server, database and credentials from
 * app settings and moves its location under Advocate.dbo. Next it runs one select over firm, cause
 * and billing rows for the case and binds the returned table as the report's data. The report and
 * connection are fields, so Dispose can release them.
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
	public class FrmCaseBillRpt : System.Windows.Forms.Form
	{
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
		private CrystalDecisions.CrystalReports.Engine.Database crDatabase;
		private CrystalDecisions.CrystalReports.Engine.Tables crTables;
		private CrystalDecisions.CrystalReports.Engine.Table crTable; 
		private CrystalDecisions.Shared.TableLogOnInfo crTableLogOnInfo;
		/// <summary>
		/// Report instance created with the form. Load binds data to it and hands it to the viewer,
		/// and Dispose releases it.
		/// </summary>
		private CryBillRpt cr1=new CryBillRpt();
		private CrystalDecisions.Shared.ConnectionInfo crConnectionInfo =new CrystalDecisions.Shared.ConnectionInfo();
		private String caseno;
		DataTable dt=new DataTable();
		private System.ComponentModel.Container components = null;

		private SqlConnection con;
		private SqlTransaction tran;
		private String ourClient;
		private System.Windows.Forms.DataGrid dgr;


		public FrmCaseBillRpt()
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
			// The report object and the connection are released only on an explicit dispose, not
			// during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.crystalReportViewer1.Location = new System.Drawing.Point(0, 0);
			this.crystalReportViewer1.Name = "crystalReportViewer1";
			this.crystalReportViewer1.ReportSource = null;
			this.crystalReportViewer1.Size = new System.Drawing.Size(802, 580);
			this.crystalReportViewer1.TabIndex = 0;
			// 
			// FrmCaseBillRpt
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(804, 585);
			this.Controls.Add(this.crystalReportViewer1);
			this.Name = "FrmCaseBillRpt";
			this.Text = "Bill Report";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FrmCaseBillRpt_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void FrmCaseBillRpt_Load(object sender, System.EventArgs e)
		{
			crystalReportViewer1.Width=this.Width;
			crystalReportViewer1.Height=this.Height;
			String strcon="packet size=4096;integrated security=SSPI;persist security info=False;initial catalog=Advocate";
			con=CommonFunctions.GeneralFunctions.GetConnection(strcon);
			// An empty case number leaves the viewer with no report. The connection is already
			// held in con by this point and is released by Dispose.
			if(GeneralVariables.Globe.CaseNO=="")return;
			caseno=GeneralVariables.Globe.CaseNO.Trim();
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
					// The same ConnectionInfo object is given to each table, so all tables log on
					// to the one configured server and database.
					crTableLogOnInfo.ConnectionInfo=crConnectionInfo; 
					crTable.ApplyLogOnInfo(crTableLogOnInfo);
					// Keeps only the text after the last dot and prefixes Advocate.dbo, so
					// Src.dbo.BillingSetup becomes Advocate.dbo.BillingSetup. A name with no dot
					// gives LastIndexOf -1, so the whole name is kept.
					crTable.Location="Advocate.dbo."+crTable.Location.Substring( crTable.Location.LastIndexOf(".")+1);
				}

			}
			catch(Exception)
			{
			}

			// Doubles each single quote so a quote stays inside the SQL string literal: 12'A
			// becomes 12''A.
			string safeCaseNo = caseno.Replace("'", "''");
			// The three tables are listed with commas and filtered only on case number. Each Firm
			// row therefore pairs with each matching CauseSetup and BillingSetup row: one firm,
			// one cause and two billing rows give two result rows.
			string strSql ="select x.OrganizationName,x.Address,x.City,x.State,x.PostalCode,x.Country,"+
				"y.[case style],y.[Cause Of Action],y.[Client Matter],y.[Area Of Practice],"+
				"z.[Case No],z.Signed,z.[AC No],z.[Basis of Fee],z.[Initial Retainer],z.[Payment Terms],"+
				"z.Referrer,z.[Referral Fee],z.[Bill to],z.[Names],z.Street,z.City,z.State,z.Zip,z.Country,z.[Physical Address] "+
				" from BillingSetup z,Firm x,CauseSetup y where y.[case no]='"+safeCaseNo+"' and z.[Case No]='"+safeCaseNo+"'";

            // The table returned for the query becomes the report's data before the viewer is
            // given the report.
            cr1.SetDataSource(CommonFunctions.GeneralFunctions.ExecQReturnDT(strSql,con));
			crystalReportViewer1.ReportSource=cr1;

		}
	}
}
