/*
 * Collects a server, user name and password, and lists company accounts when the combo box drops
 * down by querying the sys_zt table in the zqsys catalog. On OK, it builds a connection string for
 * the catalog "zqdata_" followed by the first comma-separated field of the chosen item, then hands
 * it to ClsDataConnect.SaveConnection. Both handlers read the same three text boxes. The drop-down
 * reuses one OleDbConnection field across calls.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using Boundary.EAI;
using DBAccess.BRATANIA;

#endregion

namespace Boundary.STK
{
    public class FrmCYDBConnect : Form
    {
        private ClsFormProcess2 pClsFormProcess;
        private IContainer components;
        private TextBox txtbServer;
        private TextBox txtbUser;
        private TextBox txtbPass;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button button1;
        private ComboBox cmbAccount;
        private Label label4;
        private readonly OleDbConnection objCYDBLibConnection = new OleDbConnection();

        public FrmCYDBConnect()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Creates the ClsFormProcess2 on first use and keeps it, so this method and the Load
        /// handler share one instance whichever runs first.
        /// </summary>
        public ClsFormProcess2 getFormProcess()
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            return pClsFormProcess;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            var strConnection = string.Empty;
            var strValue3 = string.Empty;

            // Setting DialogResult to None cancels the OK result the button carries, so the dialog
            // stays open until an account is picked.
            if (cmbAccount.SelectedItem == null)
            {
                DialogResult = DialogResult.None;
                return;
            }
            var strText = cmbAccount.SelectedItem.ToString();
            // Items have the form "col0,col1", so "003,Acme" gives zqdata_003. The designer's
            // preset item "1" has no comma and yields zqdata_1.
            var strCurrentDate = strText.Split(',');
            strValue3 = strCurrentDate[0];
            try
            {
                strConnection = "Provider=SQLOLEDB.1;Password=" + txtbPass.Text + ";Persist Security Info=True;User ID=" + txtbUser.Text +
                                ";Initial Catalog=zqdata_" + strValue3 + ";Data Source=" + txtbServer.Text;

                ClsDataConnect.SaveConnection(strConnection);
            }
            catch (Exception Error)
            {
                // A failure here is only logged; execution falls through to Close with the OK
                // result still set.
                DBAccess.BRATANIA.ClsGlobal.objErrorControl.WriteErrorLog("EU0001001", "数据库连接出错！", Error.Message, DBAccess.BRATANIA.ClsGlobal.ConfigTypeName);
            }

            Close();
        }

        private void FrmCYDBConnect_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
        }

        private void cmbAccount_DropDown(object sender, EventArgs e)
        {
            var strconnection = string.Empty;
            try
            {
                strconnection = "Provider=SQLOLEDB.1;Password=" + txtbPass.Text + ";Persist Security Info=True;User ID=" + txtbUser.Text + ";Initial Catalog=zqsys;Data Source=" + txtbServer.Text;

                // The field is reused on every drop-down, and its ConnectionString can only be
                // changed while the connection is closed.
                if (objCYDBLibConnection.State != ConnectionState.Closed)
                {
                    objCYDBLibConnection.Close();
                }

                objCYDBLibConnection.ConnectionString = strconnection;
                objCYDBLibConnection.Open();

                ClsDataConnect clsCYDBLibConnect = new ClsDataConnect(objCYDBLibConnection);

                DataSet dsAccountInfo = clsCYDBLibConnect.DataQuery(" select * from sys_zt order by xh ");

                // Items are cleared only after the query succeeds, so a failed connection leaves
                // the previous list, or the preset "1", in place.
                cmbAccount.Items.Clear();
                foreach (DataRow dr in dsAccountInfo.Tables[0].Rows)
                {
                    cmbAccount.Items.Add(dr[0] + "," + dr[1]);
                }
            }
            catch (Exception Error)
            {
                DBAccess.BRATANIA.ClsGlobal.objErrorControl.WriteErrorLog("EU0001001", "数据库连接出错！", Error.Message, DBAccess.BRATANIA.ClsGlobal.ConfigTypeName);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtbServer = new TextBox();
            this.txtbUser = new TextBox();
            this.txtbPass = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.button1 = new Button();
            this.cmbAccount = new ComboBox();
            this.label4 = new Label();
            this.SuspendLayout();
            // 
            // txtbServer
            // 
            this.txtbServer.Location = new Point(124, 38);
            this.txtbServer.MaxLength = 50;
            this.txtbServer.Name = "txtbServer";
            this.txtbServer.Size = new Size(121, 21);
            this.txtbServer.TabIndex = 0;
            // 
            // txtbUser
            // 
            this.txtbUser.Location = new Point(124, 81);
            this.txtbUser.MaxLength = 30;
            this.txtbUser.Name = "txtbUser";
            this.txtbUser.Size = new Size(121, 21);
            this.txtbUser.TabIndex = 1;
            this.txtbUser.Text = "sa";
            // 
            // txtbPass
            // 
            this.txtbPass.Location = new Point(124, 131);
            this.txtbPass.MaxLength = 30;
            this.txtbPass.Name = "txtbPass";
            this.txtbPass.PasswordChar = '*';
            this.txtbPass.Size = new Size(121, 21);
            this.txtbPass.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(44, 38);
            this.label1.Name = "label1";
            this.label1.Size = new Size(77, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "服务器名称：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(44, 84);
            this.label2.Name = "label2";
            this.label2.Size = new Size(71, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "用 户 名 ：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(46, 134);
            this.label3.Name = "label3";
            this.label3.Size = new Size(77, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "密   码  ： ";
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(124, 233);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // cmbAccount
            // 
            this.cmbAccount.FormattingEnabled = true;
            this.cmbAccount.Items.AddRange(new object[] {
            "1"});
            this.cmbAccount.Location = new Point(124, 178);
            this.cmbAccount.Name = "cmbAccount";
            this.cmbAccount.Size = new Size(121, 20);
            this.cmbAccount.TabIndex = 9;
            this.cmbAccount.DropDown += new EventHandler(this.cmbAccount_DropDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(46, 185);
            this.label4.Name = "label4";
            this.label4.Size = new Size(71, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "公司帐套 ：";
            // 
            // FrmCYDBConnect
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(335, 290);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbAccount);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtbPass);
            this.Controls.Add(this.txtbUser);
            this.Controls.Add(this.txtbServer);
            this.Name = "FrmCYDBConnect";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "数据库连接";
            this.Load += new EventHandler(this.FrmCYDBConnect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
