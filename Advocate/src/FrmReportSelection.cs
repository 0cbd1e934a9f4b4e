/*
 * Shows a small fixed dialog of five stacked buttons, each creating and showing a new report
 * window without waiting for it; no case number or other argument is passed to the report forms.
 */
using System;
using System.Windows.Forms;

namespace Advocate
{
    /// <summary>
    /// Lists the reports of the current case; each button opens its report form.
    /// </summary>
    public class FrmReportSelection : Form
    {
        private Button btnDetails;
        private Button btnBill;
        private Button btnDiscovery;
        private Button btnDocuments;
        private Button btnContacts;

        public FrmReportSelection()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.btnDetails = new Button();
            this.btnBill = new Button();
            this.btnDiscovery = new Button();
            this.btnDocuments = new Button();
            this.btnContacts = new Button();
            this.SuspendLayout();
            // 
            // btnDetails
            // 
            this.btnDetails.Location = new System.Drawing.Point(12, 12);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(160, 28);
            this.btnDetails.Text = "Case Details";
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // btnBill
            // 
            this.btnBill.Location = new System.Drawing.Point(12, 46);
            this.btnBill.Name = "btnBill";
            this.btnBill.Size = new System.Drawing.Size(160, 28);
            this.btnBill.Text = "Bill";
            this.btnBill.Click += new System.EventHandler(this.btnBill_Click);
            // 
            // btnDiscovery
            // 
            this.btnDiscovery.Location = new System.Drawing.Point(12, 80);
            this.btnDiscovery.Name = "btnDiscovery";
            this.btnDiscovery.Size = new System.Drawing.Size(160, 28);
            this.btnDiscovery.Text = "Discovery";
            this.btnDiscovery.Click += new System.EventHandler(this.btnDiscovery_Click);
            // 
            // btnDocuments
            // 
            this.btnDocuments.Location = new System.Drawing.Point(12, 114);
            this.btnDocuments.Name = "btnDocuments";
            this.btnDocuments.Size = new System.Drawing.Size(160, 28);
            this.btnDocuments.Text = "Documents";
            this.btnDocuments.Click += new System.EventHandler(this.btnDocuments_Click);
            // 
            // btnContacts
            // 
            this.btnContacts.Location = new System.Drawing.Point(12, 148);
            this.btnContacts.Name = "btnContacts";
            this.btnContacts.Size = new System.Drawing.Size(160, 28);
            this.btnContacts.Text = "Contacts";
            this.btnContacts.Click += new System.EventHandler(this.btnContacts_Click);
            // 
            // FrmReportSelection
            // 
            this.ClientSize = new System.Drawing.Size(184, 182);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.btnBill);
            this.Controls.Add(this.btnDiscovery);
            this.Controls.Add(this.btnDocuments);
            this.Controls.Add(this.btnContacts);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FrmReportSelection";
            this.Text = "Reports";
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Every click builds a fresh form, so pressing a button twice opens two report windows.
        /// </summary>
        private void btnDetails_Click(object sender, EventArgs e)
        {
            FrmCaseDetailsRPT frm = new FrmCaseDetailsRPT();
            frm.Show();
        }

        private void btnBill_Click(object sender, EventArgs e)
        {
            FrmCaseBillRpt frm = new FrmCaseBillRpt();
            frm.Show();
        }

        private void btnDiscovery_Click(object sender, EventArgs e)
        {
            FrmCaseDiscoverRpt frm = new FrmCaseDiscoverRpt();
            frm.Show();
        }

        private void btnDocuments_Click(object sender, EventArgs e)
        {
            FrmCaseDocumentsRpt frm = new FrmCaseDocumentsRpt();
            frm.Show();
        }

        private void btnContacts_Click(object sender, EventArgs e)
        {
            // Contacts opens frmCry the same way as the other buttons open their reports.
            frmCry frm = new frmCry();
            frm.Show();
        }
    }
}
