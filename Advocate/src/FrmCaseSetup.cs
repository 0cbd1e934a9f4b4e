/*
 * Shows the case number and style that the cause-of-action save put in GeneralVariables.Globe, in
 * two read-only boxes; nothing typed here is written back.
 */
using System;
using System.Windows.Forms;

namespace Advocate
{
    /// <summary>
    /// The case setup screen, opened on Close of the cause of action: it shows the case that was
    /// just saved.
    /// </summary>
    public class FrmCaseSetup : Form
    {
        private Label label1;
        private Label label2;
        private TextBox txtCase;
        private TextBox txtStyle;

        public FrmCaseSetup()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtCase = new TextBox();
            this.txtStyle = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Case No";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "Case Style";
            // 
            // txtCase
            // 
            this.txtCase.Location = new System.Drawing.Point(100, 12);
            this.txtCase.Name = "txtCase";
            this.txtCase.ReadOnly = true;
            this.txtCase.Size = new System.Drawing.Size(300, 20);
            // 
            // txtStyle
            // 
            this.txtStyle.Location = new System.Drawing.Point(100, 42);
            this.txtStyle.Name = "txtStyle";
            this.txtStyle.ReadOnly = true;
            this.txtStyle.Size = new System.Drawing.Size(300, 20);
            // 
            // FrmCaseSetup
            // 
            this.ClientSize = new System.Drawing.Size(416, 76);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCase);
            this.Controls.Add(this.txtStyle);
            this.Name = "FrmCaseSetup";
            this.Text = "Case Setup";
            this.Load += new System.EventHandler(this.FrmCaseSetup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// The globals are read once at load, so a later save on another form does not update this
        /// window.
        /// </summary>
        private void FrmCaseSetup_Load(object sender, EventArgs e)
        {
            txtCase.Text = GeneralVariables.Globe.CaseNO;
            txtStyle.Text = GeneralVariables.Globe.CaseStyle;
        }
    }
}
