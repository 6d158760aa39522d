namespace Boundary.EAI
{
    partial class frmGoodsQuery2
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBarcode = new System.Windows.Forms.Label();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.lblSelfID = new System.Windows.Forms.Label();
            this.txtSelfID = new System.Windows.Forms.TextBox();
            this.lblLotNo = new System.Windows.Forms.Label();
            this.txtLotNo = new System.Windows.Forms.TextBox();
            this.pnlCondition.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBarcode
            // 
            this.lblBarcode.AutoSize = true;
            this.lblBarcode.Location = new System.Drawing.Point(12, 14);
            this.lblBarcode.Name = "lblBarcode";
            this.lblBarcode.TabIndex = 0;
            this.lblBarcode.Text = "条码";
            // 
            // txtBarcode
            // 
            this.txtBarcode.Location = new System.Drawing.Point(76, 10);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(120, 21);
            this.txtBarcode.TabIndex = 1;
            // 
            // lblSelfID
            // 
            this.lblSelfID.AutoSize = true;
            this.lblSelfID.Location = new System.Drawing.Point(204, 14);
            this.lblSelfID.Name = "lblSelfID";
            this.lblSelfID.TabIndex = 2;
            this.lblSelfID.Text = "编码";
            // 
            // txtSelfID
            // 
            this.txtSelfID.Location = new System.Drawing.Point(268, 10);
            this.txtSelfID.Name = "txtSelfID";
            this.txtSelfID.Size = new System.Drawing.Size(120, 21);
            this.txtSelfID.TabIndex = 3;
            // 
            // lblLotNo
            // 
            this.lblLotNo.AutoSize = true;
            this.lblLotNo.Location = new System.Drawing.Point(396, 14);
            this.lblLotNo.Name = "lblLotNo";
            this.lblLotNo.TabIndex = 4;
            this.lblLotNo.Text = "批号";
            // 
            // txtLotNo
            // 
            this.txtLotNo.Location = new System.Drawing.Point(460, 10);
            this.txtLotNo.Name = "txtLotNo";
            this.txtLotNo.Size = new System.Drawing.Size(120, 21);
            this.txtLotNo.TabIndex = 5;
            // 
            // pnlCondition
            // 
            this.pnlCondition.Controls.Add(this.lblBarcode);
            this.pnlCondition.Controls.Add(this.txtBarcode);
            this.pnlCondition.Controls.Add(this.lblSelfID);
            this.pnlCondition.Controls.Add(this.txtSelfID);
            this.pnlCondition.Controls.Add(this.lblLotNo);
            this.pnlCondition.Controls.Add(this.txtLotNo);
            // 
            // btnExport
            // 
            this.btnExport.Visible = false;
            // 
            // frmGoodsQuery2
            // 
            this.Name = "frmGoodsQuery2";
            this.Text = "商品查询";
            this.pnlCondition.ResumeLayout(false);
            this.pnlCondition.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblBarcode;
        private System.Windows.Forms.TextBox txtBarcode;
        private System.Windows.Forms.Label lblSelfID;
        private System.Windows.Forms.TextBox txtSelfID;
        private System.Windows.Forms.Label lblLotNo;
        private System.Windows.Forms.TextBox txtLotNo;
    }
}
