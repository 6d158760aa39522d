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
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnImportBarcode = new System.Windows.Forms.Button();
            this.btnImportGoods = new System.Windows.Forms.Button();
            this.pnlCondition.SuspendLayout();
            this.flpButtons.SuspendLayout();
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
            // btnDelete
            // 
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 28);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "删除查询数据";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnImportBarcode
            // 
            this.btnImportBarcode.Name = "btnImportBarcode";
            this.btnImportBarcode.Size = new System.Drawing.Size(90, 28);
            this.btnImportBarcode.TabIndex = 6;
            this.btnImportBarcode.Text = "导入条码";
            this.btnImportBarcode.UseVisualStyleBackColor = true;
            this.btnImportBarcode.Click += new System.EventHandler(this.btnImportBarcode_Click);
            // 
            // btnImportGoods
            // 
            this.btnImportGoods.Name = "btnImportGoods";
            this.btnImportGoods.Size = new System.Drawing.Size(90, 28);
            this.btnImportGoods.TabIndex = 7;
            this.btnImportGoods.Text = "导入商品";
            this.btnImportGoods.UseVisualStyleBackColor = true;
            this.btnImportGoods.Click += new System.EventHandler(this.btnImportGoods_Click);
            // 
            // pnlCondition
            // 
            this.pnlCondition.Controls.Add(this.lblBarcode);
            this.pnlCondition.Controls.Add(this.txtBarcode);
            this.pnlCondition.Controls.Add(this.lblName);
            this.pnlCondition.Controls.Add(this.txtName);
            this.pnlCondition.Controls.Add(this.ckbAccurate);
            // 
            // flpButtons
            // 
            this.flpButtons.Controls.Add(this.btnDelete);
            this.flpButtons.Controls.Add(this.btnImportBarcode);
            this.flpButtons.Controls.Add(this.btnImportGoods);
            // 
            // FrmBarcodeQueryBase
            // 
            this.Name = "FrmBarcodeQueryBase";
            this.Text = "数据查询";
            this.pnlCondition.ResumeLayout(false);
            this.pnlCondition.PerformLayout();
            this.flpButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Label lblBarcode;
        protected System.Windows.Forms.TextBox txtBarcode;
        protected System.Windows.Forms.Label lblName;
        protected System.Windows.Forms.TextBox txtName;
        protected System.Windows.Forms.CheckBox ckbAccurate;
        protected System.Windows.Forms.Button btnDelete;
        protected System.Windows.Forms.Button btnImportBarcode;
        protected System.Windows.Forms.Button btnImportGoods;
    }
}
