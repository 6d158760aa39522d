namespace Boundary.DORREVIK
{
    partial class frmASSETQuery
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFrom = new System.Windows.Forms.Label();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.lblBarcode = new System.Windows.Forms.Label();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.lblBatch = new System.Windows.Forms.Label();
            this.txtBatch = new System.Windows.Forms.TextBox();
            this.lblBuyFrom = new System.Windows.Forms.Label();
            this.dtpBuyFrom = new System.Windows.Forms.DateTimePicker();
            this.lblBuyTo = new System.Windows.Forms.Label();
            this.dtpBuyTo = new System.Windows.Forms.DateTimePicker();
            this.lblStock = new System.Windows.Forms.Label();
            this.txtStock = new System.Windows.Forms.TextBox();
            this.ckbAccurate = new System.Windows.Forms.CheckBox();
            this.lblUseFrom = new System.Windows.Forms.Label();
            this.dtpUseFrom = new System.Windows.Forms.DateTimePicker();
            this.lblUseTo = new System.Windows.Forms.Label();
            this.dtpUseTo = new System.Windows.Forms.DateTimePicker();
            this.btnExportText = new System.Windows.Forms.Button();
            this.pnlCondition.SuspendLayout();
            this.flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(12, 14);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.TabIndex = 0;
            this.lblFrom.Text = "盘点日期";
            // 
            // dtpFrom
            // 
            this.dtpFrom.Checked = false;
            this.dtpFrom.CustomFormat = "yyyy-MM-dd";
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.Location = new System.Drawing.Point(76, 10);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.ShowCheckBox = true;
            this.dtpFrom.Size = new System.Drawing.Size(120, 21);
            this.dtpFrom.TabIndex = 1;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(204, 14);
            this.lblTo.Name = "lblTo";
            this.lblTo.TabIndex = 2;
            this.lblTo.Text = "至";
            // 
            // dtpTo
            // 
            this.dtpTo.Checked = false;
            this.dtpTo.CustomFormat = "yyyy-MM-dd";
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.Location = new System.Drawing.Point(268, 10);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.ShowCheckBox = true;
            this.dtpTo.Size = new System.Drawing.Size(120, 21);
            this.dtpTo.TabIndex = 3;
            // 
            // lblBarcode
            // 
            this.lblBarcode.AutoSize = true;
            this.lblBarcode.Location = new System.Drawing.Point(396, 14);
            this.lblBarcode.Name = "lblBarcode";
            this.lblBarcode.TabIndex = 4;
            this.lblBarcode.Text = "条码";
            // 
            // txtBarcode
            // 
            this.txtBarcode.Location = new System.Drawing.Point(460, 10);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(120, 21);
            this.txtBarcode.TabIndex = 5;
            // 
            // lblBatch
            // 
            this.lblBatch.AutoSize = true;
            this.lblBatch.Location = new System.Drawing.Point(588, 14);
            this.lblBatch.Name = "lblBatch";
            this.lblBatch.TabIndex = 6;
            this.lblBatch.Text = "使用者";
            // 
            // txtBatch
            // 
            this.txtBatch.Location = new System.Drawing.Point(652, 10);
            this.txtBatch.Name = "txtBatch";
            this.txtBatch.Size = new System.Drawing.Size(120, 21);
            this.txtBatch.TabIndex = 7;
            // 
            // lblBuyFrom
            // 
            this.lblBuyFrom.AutoSize = true;
            this.lblBuyFrom.Location = new System.Drawing.Point(12, 42);
            this.lblBuyFrom.Name = "lblBuyFrom";
            this.lblBuyFrom.TabIndex = 8;
            this.lblBuyFrom.Text = "购置日期";
            // 
            // dtpBuyFrom
            // 
            this.dtpBuyFrom.Checked = false;
            this.dtpBuyFrom.CustomFormat = "yyyy-MM-dd";
            this.dtpBuyFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBuyFrom.Location = new System.Drawing.Point(76, 38);
            this.dtpBuyFrom.Name = "dtpBuyFrom";
            this.dtpBuyFrom.ShowCheckBox = true;
            this.dtpBuyFrom.Size = new System.Drawing.Size(120, 21);
            this.dtpBuyFrom.TabIndex = 9;
            // 
            // lblBuyTo
            // 
            this.lblBuyTo.AutoSize = true;
            this.lblBuyTo.Location = new System.Drawing.Point(204, 42);
            this.lblBuyTo.Name = "lblBuyTo";
            this.lblBuyTo.TabIndex = 10;
            this.lblBuyTo.Text = "至";
            // 
            // dtpBuyTo
            // 
            this.dtpBuyTo.Checked = false;
            this.dtpBuyTo.CustomFormat = "yyyy-MM-dd";
            this.dtpBuyTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBuyTo.Location = new System.Drawing.Point(268, 38);
            this.dtpBuyTo.Name = "dtpBuyTo";
            this.dtpBuyTo.ShowCheckBox = true;
            this.dtpBuyTo.Size = new System.Drawing.Size(120, 21);
            this.dtpBuyTo.TabIndex = 11;
            // 
            // lblStock
            // 
            this.lblStock.AutoSize = true;
            this.lblStock.Location = new System.Drawing.Point(396, 42);
            this.lblStock.Name = "lblStock";
            this.lblStock.TabIndex = 12;
            this.lblStock.Text = "使用部门";
            // 
            // txtStock
            // 
            this.txtStock.Location = new System.Drawing.Point(460, 38);
            this.txtStock.Name = "txtStock";
            this.txtStock.Size = new System.Drawing.Size(120, 21);
            this.txtStock.TabIndex = 13;
            // 
            // ckbAccurate
            // 
            this.ckbAccurate.AutoSize = true;
            this.ckbAccurate.Location = new System.Drawing.Point(652, 40);
            this.ckbAccurate.Name = "ckbAccurate";
            this.ckbAccurate.TabIndex = 14;
            this.ckbAccurate.Text = "精确查询";
            this.ckbAccurate.UseVisualStyleBackColor = true;
            // 
            // lblUseFrom
            // 
            this.lblUseFrom.AutoSize = true;
            this.lblUseFrom.Location = new System.Drawing.Point(12, 70);
            this.lblUseFrom.Name = "lblUseFrom";
            this.lblUseFrom.TabIndex = 15;
            this.lblUseFrom.Text = "领用日期";
            // 
            // dtpUseFrom
            // 
            this.dtpUseFrom.Checked = false;
            this.dtpUseFrom.CustomFormat = "yyyy-MM-dd";
            this.dtpUseFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpUseFrom.Location = new System.Drawing.Point(76, 66);
            this.dtpUseFrom.Name = "dtpUseFrom";
            this.dtpUseFrom.ShowCheckBox = true;
            this.dtpUseFrom.Size = new System.Drawing.Size(120, 21);
            this.dtpUseFrom.TabIndex = 16;
            // 
            // lblUseTo
            // 
            this.lblUseTo.AutoSize = true;
            this.lblUseTo.Location = new System.Drawing.Point(204, 70);
            this.lblUseTo.Name = "lblUseTo";
            this.lblUseTo.TabIndex = 17;
            this.lblUseTo.Text = "至";
            // 
            // dtpUseTo
            // 
            this.dtpUseTo.Checked = false;
            this.dtpUseTo.CustomFormat = "yyyy-MM-dd";
            this.dtpUseTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpUseTo.Location = new System.Drawing.Point(268, 66);
            this.dtpUseTo.Name = "dtpUseTo";
            this.dtpUseTo.ShowCheckBox = true;
            this.dtpUseTo.Size = new System.Drawing.Size(120, 21);
            this.dtpUseTo.TabIndex = 18;
            // 
            // btnExportText
            // 
            this.btnExportText.Name = "btnExportText";
            this.btnExportText.Size = new System.Drawing.Size(90, 28);
            this.btnExportText.TabIndex = 19;
            this.btnExportText.Text = "导出文本";
            this.btnExportText.UseVisualStyleBackColor = true;
            this.btnExportText.Click += new System.EventHandler(this.btnExportText_Click);
            // 
            // pnlCondition
            // 
            this.pnlCondition.Controls.Add(this.lblFrom);
            this.pnlCondition.Controls.Add(this.dtpFrom);
            this.pnlCondition.Controls.Add(this.lblTo);
            this.pnlCondition.Controls.Add(this.dtpTo);
            this.pnlCondition.Controls.Add(this.lblBarcode);
            this.pnlCondition.Controls.Add(this.txtBarcode);
            this.pnlCondition.Controls.Add(this.lblBatch);
            this.pnlCondition.Controls.Add(this.txtBatch);
            this.pnlCondition.Controls.Add(this.lblBuyFrom);
            this.pnlCondition.Controls.Add(this.dtpBuyFrom);
            this.pnlCondition.Controls.Add(this.lblBuyTo);
            this.pnlCondition.Controls.Add(this.dtpBuyTo);
            this.pnlCondition.Controls.Add(this.lblStock);
            this.pnlCondition.Controls.Add(this.txtStock);
            this.pnlCondition.Controls.Add(this.ckbAccurate);
            this.pnlCondition.Controls.Add(this.lblUseFrom);
            this.pnlCondition.Controls.Add(this.dtpUseFrom);
            this.pnlCondition.Controls.Add(this.lblUseTo);
            this.pnlCondition.Controls.Add(this.dtpUseTo);
            this.pnlCondition.Size = new System.Drawing.Size(800, 96);
            // 
            // flpButtons
            // 
            this.flpButtons.Controls.Add(this.btnExportText);
            this.flpButtons.Controls.SetChildIndex(this.btnExportText, 1);
            // 
            // btnExport
            // 
            this.btnExport.Text = "导出Excel";
            // 
            // frmASSETQuery
            // 
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Name = "frmASSETQuery";
            this.Text = "资产查询";
            this.pnlCondition.ResumeLayout(false);
            this.pnlCondition.PerformLayout();
            this.flpButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.Label lblBarcode;
        private System.Windows.Forms.TextBox txtBarcode;
        private System.Windows.Forms.Label lblBatch;
        private System.Windows.Forms.TextBox txtBatch;
        private System.Windows.Forms.Label lblBuyFrom;
        private System.Windows.Forms.DateTimePicker dtpBuyFrom;
        private System.Windows.Forms.Label lblBuyTo;
        private System.Windows.Forms.DateTimePicker dtpBuyTo;
        private System.Windows.Forms.Label lblStock;
        private System.Windows.Forms.TextBox txtStock;
        private System.Windows.Forms.CheckBox ckbAccurate;
        private System.Windows.Forms.Label lblUseFrom;
        private System.Windows.Forms.DateTimePicker dtpUseFrom;
        private System.Windows.Forms.Label lblUseTo;
        private System.Windows.Forms.DateTimePicker dtpUseTo;
        private System.Windows.Forms.Button btnExportText;
    }
}
