/*
 * Runs the program's first screen, where the newest case from NewCaseWizard gets its
 * cause-of-action setup. Load fills the status, area and cause lists over a SQL Server connection.
 * It then finds the highest wizard Id and, over a separate OLE DB connection, copies that row's
 * parties, role, counterclaim, area, cause, matter and case number into the fields. Saving
 * replaces the CauseSetup row for that Id and publishes the case number and style in
 * GeneralVariables.Globe. Close is enabled only after a save, hands over to the case setup form,
 * and the title-bar control box is turned off.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Advocate.CommonFunctions;
namespace Advocate
{
	public class FrmCauseOfAct : Form
	{
		/// <summary>
		/// SQL Server connection obtained in Load; the combo fills and the save's delete and insert
		/// all run on it.
		/// </summary>
		SqlConnection con;
		SqlTransaction tran;
		string strCon;
		DataSet ds=new DataSet();
		DataTable dtable;
        string tmpItem;
        private System.ComponentModel.Container components = null;
		#region Designer

        public FrmCauseOfAct()
		{
			InitializeComponent();
		}
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		#endregion
        private GroupBox groupBox1;
        /// <summary>
        /// OLE DB connection to the same Advocate catalog, opened in Load only to read one wizard
        /// row and closed in its finally block.
        /// </summary>
        System.Data.OleDb.OleDbConnection con1 = new System.Data.OleDb.OleDbConnection();
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Button btnAddCause;
        private Button btnAddArea;
        private ComboBox cmbCaseStat;
        private TextBox txtMatter;
        private RadioButton radDefen;
        private RadioButton radNA;
        private RadioButton radPlain;
        private string strQry;
        private DateTimePicker dtp1;
        private ComboBox cmbCause;
        private ComboBox cmbArea;
        private TextBox txtCase;
        private TextBox txtRemark;
        private TextBox txtParty;
        private DateTimePicker dtp2;
        /// <summary>
        /// Highest NewCaseWizard Id as digits; it stays null when Load finds no case or fails
        /// before reaching it, and the save refuses to run while it is null.
        /// </summary>
        private string Id;
        private string tmpd;
        /// <summary>
        /// Role text written to CauseSetup; being a field, it keeps its value from one save to the
        /// next on this form.
        /// </summary>
        private string clientRole;
        /// <summary>
        /// Raw role and counterclaim values read from the wizard row, compared as strings in Load.
        /// </summary>
        private string radval, chkval;
        private CheckBox chkCounter;
        private CheckBox chkMember;
        private Button btnPrint;
        private Button btnClose;
        private Button btnUpdate;
        private Button button3;	
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCauseOfAct));
            this.groupBox1 = new GroupBox();
            this.dtp2 = new DateTimePicker();
            this.dtp1 = new DateTimePicker();
            this.btnAddCause = new Button();
            this.btnAddArea = new Button();
            this.label11 = new Label();
            this.cmbCause = new ComboBox();
            this.label10 = new Label();
            this.cmbArea = new ComboBox();
            this.label9 = new Label();
            this.txtCase = new TextBox();
            this.label8 = new Label();
            this.txtRemark = new TextBox();
            this.label7 = new Label();
            this.txtMatter = new TextBox();
            this.label6 = new Label();
            this.cmbCaseStat = new ComboBox();
            this.txtParty = new TextBox();
            this.label4 = new Label();
            this.chkCounter = new CheckBox();
            this.chkMember = new CheckBox();
            this.radDefen = new RadioButton();
            this.radNA = new RadioButton();
            this.radPlain = new RadioButton();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.label5 = new Label();
            this.btnPrint = new Button();
            this.btnClose = new Button();
            this.btnUpdate = new Button();
            this.button3 = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(220)))), ((int)(((byte)(232)))));
            this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
            this.groupBox1.Controls.Add(this.dtp2);
            this.groupBox1.Controls.Add(this.dtp1);
            this.groupBox1.Controls.Add(this.btnAddCause);
            this.groupBox1.Controls.Add(this.btnAddArea);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.cmbCause);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.cmbArea);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.txtCase);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.txtRemark);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txtMatter);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cmbCaseStat);
            this.groupBox1.Controls.Add(this.txtParty);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.chkCounter);
            this.groupBox1.Controls.Add(this.chkMember);
            this.groupBox1.Controls.Add(this.radDefen);
            this.groupBox1.Controls.Add(this.radNA);
            this.groupBox1.Controls.Add(this.radPlain);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // dtp2
            // 
            resources.ApplyResources(this.dtp2, "dtp2");
            this.dtp2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dtp2.BackgroundImage")));
            this.dtp2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp2.Name = "dtp2";
            // 
            // dtp1
            // 
            resources.ApplyResources(this.dtp1, "dtp1");
            this.dtp1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dtp1.BackgroundImage")));
            this.dtp1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp1.Name = "dtp1";
            // 
            // btnAddCause
            // 
            resources.ApplyResources(this.btnAddCause, "btnAddCause");
            this.btnAddCause.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddCause.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddCause.BackgroundImage")));
            this.btnAddCause.Name = "btnAddCause";
            this.btnAddCause.Click += new System.EventHandler(this.btnAddCause_Click);
            // 
            // btnAddArea
            // 
            resources.ApplyResources(this.btnAddArea, "btnAddArea");
            this.btnAddArea.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddArea.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddArea.BackgroundImage")));
            this.btnAddArea.Name = "btnAddArea";
            this.btnAddArea.Click += new System.EventHandler(this.btnAddArea_Click);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // cmbCause
            // 
            resources.ApplyResources(this.cmbCause, "cmbCause");
            this.cmbCause.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbCause.BackgroundImage")));
            this.cmbCause.Name = "cmbCause";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cmbArea
            // 
            resources.ApplyResources(this.cmbArea, "cmbArea");
            this.cmbArea.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbArea.BackgroundImage")));
            this.cmbArea.Name = "cmbArea";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // txtCase
            // 
            resources.ApplyResources(this.txtCase, "txtCase");
            this.txtCase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtCase.BackgroundImage")));
            this.txtCase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCase.Name = "txtCase";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // txtRemark
            // 
            resources.ApplyResources(this.txtRemark, "txtRemark");
            this.txtRemark.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtRemark.BackgroundImage")));
            this.txtRemark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRemark.Name = "txtRemark";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtMatter
            // 
            resources.ApplyResources(this.txtMatter, "txtMatter");
            this.txtMatter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtMatter.BackgroundImage")));
            this.txtMatter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMatter.Name = "txtMatter";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cmbCaseStat
            // 
            resources.ApplyResources(this.cmbCaseStat, "cmbCaseStat");
            this.cmbCaseStat.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbCaseStat.BackgroundImage")));
            this.cmbCaseStat.Name = "cmbCaseStat";
            // 
            // txtParty
            // 
            resources.ApplyResources(this.txtParty, "txtParty");
            this.txtParty.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtParty.BackgroundImage")));
            this.txtParty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtParty.Name = "txtParty";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // chkCounter
            // 
            resources.ApplyResources(this.chkCounter, "chkCounter");
            this.chkCounter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkCounter.BackgroundImage")));
            this.chkCounter.Name = "chkCounter";
            // 
            // chkMember
            // 
            resources.ApplyResources(this.chkMember, "chkMember");
            this.chkMember.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkMember.BackgroundImage")));
            this.chkMember.Name = "chkMember";
            // 
            // radDefen
            // 
            resources.ApplyResources(this.radDefen, "radDefen");
            this.radDefen.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radDefen.BackgroundImage")));
            this.radDefen.Name = "radDefen";
            // 
            // radNA
            // 
            resources.ApplyResources(this.radNA, "radNA");
            this.radNA.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radNA.BackgroundImage")));
            this.radNA.Name = "radNA";
            // 
            // radPlain
            // 
            resources.ApplyResources(this.radPlain, "radPlain");
            this.radPlain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radPlain.BackgroundImage")));
            this.radPlain.Name = "radPlain";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label5.Name = "label5";
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.BackColor = System.Drawing.Color.Silver;
            this.btnPrint.ForeColor = System.Drawing.SystemColors.Desktop;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click_1);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackColor = System.Drawing.Color.Silver;
            this.btnClose.ForeColor = System.Drawing.SystemColors.Desktop;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click_1);
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.BackColor = System.Drawing.Color.Silver;
            this.btnUpdate.ForeColor = System.Drawing.SystemColors.Desktop;
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click_1);
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.BackColor = System.Drawing.Color.Silver;
            this.button3.Name = "button3";
            this.button3.Click += new System.EventHandler(this.button3_Click_1);
            // 
            // FrmCauseOfAct
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(174)))), ((int)(((byte)(206)))));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ControlBox = false;
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.groupBox1);
            this.Name = "FrmCauseOfAct";
            this.Load += new System.EventHandler(this.FrmCauseOfAct_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Program entry point; Windows Forms needs the single-threaded apartment for its UI thread
		/// and for controls that use COM.
		/// </summary>
		[STAThread]
        static void Main()
        {
            Application.Run(new FrmCauseOfAct());
            // Close hands over to the case setup form, which runs on once this form is gone.
            if (Application.OpenForms.Count > 0)
                Application.Run(Application.OpenForms[0]);
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, and turns
        /// null into an empty string; O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the area-of-practice window without waiting; cmbArea is filled only in Load, so an
        /// area added there is not listed until this form is opened again.
        /// </summary>
        private void btnAddArea_Click(object sender, EventArgs e)
        {
            FrmAreaOfPractice o = new FrmAreaOfPractice();
            o.Show();
        }

        /// <summary>
        /// Likewise cmbCause is not refilled after a cause is added in the window opened here.
        /// </summary>
        private void btnAddCause_Click(object sender, EventArgs e)
        {
            FrmCauseOfAction o = new FrmCauseOfAction();
            o.Show();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            GeneralVariables.Globe.CaseNO = txtCase.Text;
            FrmReportSelection FRS = new FrmReportSelection();
            FRS.Show();
        }

        /// <summary>
        /// Fills the lookup combos, then prefills the fields from the highest Id in NewCaseWizard;
        /// any error is shown and leaves the form partly filled.
        /// </summary>
        private void FrmCauseOfAct_Load(object sender, EventArgs e)
        {
            try
            {
                // Windows authentication against the Advocate catalog; FrmLookupEntry builds the
                // same string for its own connection.
                strCon = "packet size=4096;integrated security=SSPI;persist security info=False;initial catalog=Advocate";
                con = GeneralFunctions.GetConnection(strCon);
                GeneralFunctions.FillCombo(cmbCaseStat, "select status from casestatus", con);
                // Setting index 0 on an empty list would throw, so an empty status table leaves
                // the combo with no selection.
                if (cmbCaseStat.Items.Count != 0)
                    cmbCaseStat.SelectedIndex = 0;
                // Area and cause get no default selection; the wizard row below writes their text,
                // which need not match a listed item.
                GeneralFunctions.FillCombo(cmbArea, "select AreaofPractice from AreasofPractice", con);
                GeneralFunctions.FillCombo(cmbCause, "select causeofAction from causeofaction", con);
                strQry = "Select max(Id) from NewCaseWizard";
                object obj = GeneralFunctions.ExecQReturnSC(strQry, con);
                // max(Id) over an empty table comes back as DBNull, so the form stays blank and
                // Close is left enabled, since disabling it comes later.
                if (obj == DBNull.Value)
                {
                    MessageBox.Show("There is No valid Case !", "LorsaZa");
                    return;
                }
                else
                {
                    // Id is kept as text because it is pasted straight into the select here and
                    // the insert on save.
                    Id = System.Convert.ToInt32(obj.ToString()).ToString();
                }
                // SQLOLEDB reaches the same catalog through OLE DB; only the wizard-row read below
                // uses this connection.
                con1.ConnectionString = "Integrated Security=SSPI;Packet Size=4096;Tag with column collation when possible=False;Initial Catalog=Advocate;Use Procedure for Prepare=1;Auto Translate=True;Provider=SQLOLEDB.1;";
                con1.Open();
                string[] parties = new string[10];
                // Id came from Convert.ToInt32, so only an integer is pasted here; a max(Id)
                // beyond int range would already have thrown and been shown by the catch.
                string qry = "Select * from NewCaseWizard where Id=" + Id;
                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(qry, con1);
                System.Data.OleDb.OleDbDataReader dr1 = cmd.ExecuteReader();
                // If several rows share this Id, the last one read fills the fields.
                while (dr1.Read())
                {
                    // Columns are read by position, skipping ordinal 0: 1 and 2 are the parties, 3
                    // the role, 4 the counterclaim flag, 5 area, 6 cause, 7 matter and 8 the case
                    // number, so reordering NewCaseWizard shifts every field.
                    parties[0] = dr1.GetValue(1).ToString();
                    parties[1] = dr1.GetValue(2).ToString();
                    radval = dr1.GetValue(3).ToString();
                    chkval = dr1.GetValue(4).ToString();
                    cmbArea.Text = dr1.GetValue(5).ToString();
                    cmbCause.Text = dr1.GetValue(6).ToString();
                    txtMatter.Text = dr1.GetValue(7).ToString();
                    txtCase.Text = dr1.GetValue(8).ToString();

                }
                // The reader is closed here, before con1 itself is closed in the finally block.
                dr1.Close();
                // Case style reads as "first  Vs  second", with two spaces each side; with no row
                // read, both parts are null and only "  Vs  " remains.
                txtRemark.Text = parties[0] + "  Vs  " + parties[1];
                // Any other role text leaves the three role buttons as the designer set them.
                if (radval == "Plaintiff ")
                    radPlain.Checked = true;
                else if (radval == "Defendant")
                    radDefen.Checked = true;
                // A bit column reads back as "True" or "False" through ToString, so only "True"
                // ticks the counterclaim box.
                if (chkval == "True")
                    chkCounter.Checked = true;
                else
                    chkCounter.Checked = false;
                // Close opens the case setup form, so it stays off until a save has stored this
                // setup.
                btnClose.Enabled = false;
            }
            catch (System.Exception ex)
            {
                // An exception anywhere in the try, the lookups included, also skips disabling
                // Close, so Close stays enabled without a save.
                MessageBox.Show(ex.Message, "LorsaZa");
            }
            finally
            {
                // Also runs on the early return for an empty table, where con1 was never opened.
                con1.Close();
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            GeneralVariables.Globe.CaseNO = txtCase.Text;
            GeneralVariables.Globe.CaseStyle = txtRemark.Text;
            if (radPlain.Checked == true)
                clientRole = "Plaintiff";
            if (radDefen.Checked == true)
                clientRole = "Defendant";
            if (radNA.Checked == true)
                clientRole = "N/A";
            int member;
            if (chkMember.Checked == true)
                member = 1;
            else
                member = 0;
            int counter;
            if (chkCounter.Checked == true)
                counter = 1;
            else
                counter = 0;
            string query = "Insert into CauseSetup values(" + Id + ",'" + SqlText(txtCase.Text) + "','" + SqlText(cmbCaseStat.Text) + "','" + dtp1.Value + "','" + SqlText(txtMatter.Text) + "','" + SqlText(txtRemark.Text) + "','" + SqlText(cmbArea.Text) + "','" + SqlText(cmbCause.Text) + "','" + dtp2.Value + "','" + clientRole + "','" + member + "','" + counter + "','" + SqlText(txtParty.Text) + "')";
            GeneralFunctions.ExecuteQry(query, con);
            MessageBox.Show("Updated!");
            btnClose.Enabled = true;

        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
        }

        private void button3_Click(object sender, EventArgs e)
        {
        }
        #region Events

        /// <summary>
        /// The save that btnUpdate is wired to: it replaces this case's CauseSetup row and then
        /// enables Close.
        /// </summary>
        private void btnUpdate_Click_1(object sender, EventArgs e)
        {
            // Id is only set after con is assigned in Load, so passing this check also means the
            // SQL connection exists.
            if (Id == null)
            {
                MessageBox.Show("There is No valid Case !", "LorsaZa");
                return;
            }
            // Case number and style go to the shared globals before saving, for the forms opened
            // afterwards.
            GeneralVariables.Globe.CaseNO = txtCase.Text;
            GeneralVariables.Globe.CaseStyle = txtRemark.Text;

            // With no role button checked, clientRole keeps its previous value, and on the first
            // save it is null and is written as an empty string.
            if (radPlain.Checked == true)
                clientRole = "Plaintiff";
            if (radDefen.Checked == true)
                clientRole = "Defendant";
            if (radNA.Checked == true)
                clientRole = "N/A";
            // Membership and counterclaim are stored as 1 or 0.
            int member;
            if (chkMember.Checked == true)
                member = 1;
            else
                member = 0;
            // chkCounter was set by Load from the wizard's flag, so unless the user changes it the
            // saved counterclaim matches the wizard row.
            int counter;
            if (chkCounter.Checked == true)
                counter = 1;
            else
                counter = 0;
            // With no column list, these values must follow the column order of CauseSetup; the
            // dates go in as ISO 8601 text, which the server reads the same in every language.
            string query = "Insert into CauseSetup values(" + Id + ",'" + SqlText(txtCase.Text) + "','" + SqlText(cmbCaseStat.Text) + "','" + dtp1.Value.ToString("s") + "','" + SqlText(txtMatter.Text) + "','" + SqlText(txtRemark.Text) + "','" + SqlText(cmbArea.Text) + "','" + SqlText(cmbCause.Text) + "','" + dtp2.Value.ToString("s") + "','" + clientRole + "','" + member + "','" + counter + "','" + SqlText(txtParty.Text) + "')";
            // A case keeps one setup: saving again replaces the row saved before.
            SqlCommand delete = new SqlCommand("delete from CauseSetup where Id=@Id", con);
            // Id is bound as a parameter for the delete, while the insert built above has it
            // pasted into the SQL text.
            delete.Parameters.AddWithValue("@Id", Id);
            // No transaction covers the delete and insert: if the insert throws, the old row is
            // already gone, and nothing in this method catches the exception.
            delete.ExecuteNonQuery();
            GeneralFunctions.ExecuteQry(query, con);
            MessageBox.Show("Updated!");
            // Close is enabled only after the insert returns, since any exception ends the method
            // before this line.
            btnClose.Enabled = true;

        }

        /// <summary>
        /// Opens the case setup form, then closes this one.
        /// </summary>
        private void btnClose_Click_1(object sender, EventArgs e)
        {
            FrmCaseSetup myFrm = new FrmCaseSetup();
            myFrm.Show();
            // Show comes before Close, so the setup form already exists when this form closes and
            // ends the first Application.Run in Main.
            this.Close();
        }

        private void btnPrint_Click_1(object sender, EventArgs e)
        {
            // The report list opens without setting CaseNO here; only a save on this form updates
            // it.
            FrmReportSelection FRS = new FrmReportSelection();
            FRS.Show();

        }

        private void button3_Click_1(object sender, EventArgs e)
        {
            System.Diagnostics.Process MyProc = new System.Diagnostics.Process();
            string Path = Application.StartupPath;
            // The help file is looked for in the application's startup folder.
            MyProc.StartInfo.FileName = Path + "//Attorney.chm";
            // Start throws if the help file cannot be opened, and nothing in this method catches
            // it.
            MyProc.Start();

        }

        #endregion

    }
}
