namespace Boundary.EAI
{
    partial class FrmBarcodeQueryBase
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBarcode = new System.Windows.Forms.Label();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.ckbAccurate = new System.Windows.Forms.CheckBox();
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
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(204, 14);
            this.lblName.Name = "lblName";
            this.lblName.TabIndex = 2;
            this.lblName.Text = "商品名称";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(268, 10);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(120, 21);
            this.txtName.TabIndex = 3;
            // 
            // ckbAccurate
            // 
            this.ckbAccurate.AutoSize = true;
            this.ckbAccurate.Location = new System.Drawing.Point(396, 12);
            this.ckbAccurate.Name = "ckbAccurate";
            this.ckbAccurate.TabIndex = 4;
            this.ckbAccurate.Text = "精确查询";
            this.ckbAccurate.UseVisualStyleBackColor = true;
            // 
            // pnlCondition
            // 
            this.pnlCondition.Controls.Add(this.lblBarcode);
            this.pnlCondition.Controls.Add(this.txtBarcode);
            this.pnlCondition.Controls.Add(this.lblName);
            this.pnlCondition.Controls.Add(this.txtName);
            this.pnlCondition.Controls.Add(this.ckbAccurate);
            // 
            // FrmBarcodeQueryBase
            // 
            this.Name = "FrmBarcodeQueryBase";
            this.Text = "数据查询";
            this.pnlCondition.ResumeLayout(false);
            this.pnlCondition.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Label lblBarcode;
        protected System.Windows.Forms.TextBox txtBarcode;
        protected System.Windows.Forms.Label lblName;
        protected System.Windows.Forms.TextBox txtName;
        protected System.Windows.Forms.CheckBox ckbAccurate;
    }
}
