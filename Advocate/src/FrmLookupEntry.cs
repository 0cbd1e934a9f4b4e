/*
 * Takes one line of text and runs the insert statement handed to the constructor, binding the text
 * as the @entry parameter instead of pasting it into the SQL. The caption becomes both the window
 * title and the label, and Enter presses Add through AcceptButton.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Advocate.CommonFunctions;

namespace Advocate
{
    /// <summary>
    /// Adds one entry to a lookup table: the text typed is bound to @entry in the insert the
    /// derived form hands in, and the form closes.
    /// </summary>
    public class FrmLookupEntry : Form
    {
        private readonly string insertQry;
        private Label label1;
        private TextBox txtEntry;
        private Button btnAdd;

        public FrmLookupEntry(string caption, string insertQry)
        {
            this.insertQry = insertQry;
            InitializeComponent();
            this.Text = caption;
            this.label1.Text = caption;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtEntry = new TextBox();
            this.btnAdd = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 20);
            // 
            // txtEntry
            // 
            this.txtEntry.Location = new System.Drawing.Point(128, 12);
            this.txtEntry.Name = "txtEntry";
            this.txtEntry.Size = new System.Drawing.Size(200, 20);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(253, 44);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 25);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // FrmLookupEntry
            // 
            this.AcceptButton = this.btnAdd;
            this.ClientSize = new System.Drawing.Size(344, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtEntry);
            this.Controls.Add(this.btnAdd);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FrmLookupEntry";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string strCon = "packet size=4096;integrated security=SSPI;persist security info=False;initial catalog=Advocate";
            // Each click opens and disposes its own connection; an empty box still inserts an
            // empty string, and a failing insert skips Close.
            using (SqlConnection con = GeneralFunctions.GetConnection(strCon))
            {
                SqlCommand cmd = new SqlCommand(insertQry, con);
                cmd.Parameters.AddWithValue("@entry", txtEntry.Text);
                cmd.ExecuteNonQuery();
            }
            this.Close();
        }
    }
}
