namespace Boundary.EAI
{
    partial class frmQuery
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
            this.lblType = new System.Windows.Forms.Label();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.lblStatistic = new System.Windows.Forms.Label();
            this.cmbStatistic = new System.Windows.Forms.ComboBox();
            this.lblOperator = new System.Windows.Forms.Label();
            this.cmbOperator = new System.Windows.Forms.ComboBox();
            this.lblBill = new System.Windows.Forms.Label();
            this.cmbBill = new System.Windows.Forms.ComboBox();
            this.lblComrade = new System.Windows.Forms.Label();
            this.cmbComrade = new System.Windows.Forms.ComboBox();
            this.lblStock = new System.Windows.Forms.Label();
            this.cmbStock = new System.Windows.Forms.ComboBox();
            this.lblChannel = new System.Windows.Forms.Label();
            this.cmbChannel = new System.Windows.Forms.ComboBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.cmbPort = new System.Windows.Forms.ComboBox();
            this.lblSaveType = new System.Windows.Forms.Label();
            this.cmbSaveType = new System.Windows.Forms.ComboBox();
            this.lblUseFlag = new System.Windows.Forms.Label();
            this.cmbUseFlag = new System.Windows.Forms.ComboBox();
            this.lblExportType = new System.Windows.Forms.Label();
            this.cmbExportType = new System.Windows.Forms.ComboBox();
            this.lblEncoding = new System.Windows.Forms.Label();
            this.cmbEncoding = new System.Windows.Forms.ComboBox();
            this.ckbAccurate = new System.Windows.Forms.CheckBox();
            this.ckbNum = new System.Windows.Forms.CheckBox();
            this.ckbOrder = new System.Windows.Forms.CheckBox();
            this.pnlCondition.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(12, 14);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.TabIndex = 0;
            this.lblFrom.Text = "开始日期";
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
            this.lblTo.Text = "结束日期";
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
            this.lblBatch.Text = "批号";
            // 
            // txtBatch
            // 
            this.txtBatch.Location = new System.Drawing.Point(652, 10);
            this.txtBatch.Name = "txtBatch";
            this.txtBatch.Size = new System.Drawing.Size(120, 21);
            this.txtBatch.TabIndex = 7;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(12, 42);
            this.lblType.Name = "lblType";
            this.lblType.TabIndex = 8;
            this.lblType.Text = "类型";
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(76, 38);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(120, 20);
            this.cmbType.TabIndex = 9;
            // 
            // lblStatistic
            // 
            this.lblStatistic.AutoSize = true;
            this.lblStatistic.Location = new System.Drawing.Point(204, 42);
            this.lblStatistic.Name = "lblStatistic";
            this.lblStatistic.TabIndex = 10;
            this.lblStatistic.Text = "统计方式";
            // 
            // cmbStatistic
            // 
            this.cmbStatistic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStatistic.FormattingEnabled = true;
            this.cmbStatistic.Items.AddRange(new object[] {
            "明细",
            "汇总(分通道和单价)",
            "汇总",
            "按条码汇总",
            "按编码汇总"});
            this.cmbStatistic.Location = new System.Drawing.Point(268, 38);
            this.cmbStatistic.Name = "cmbStatistic";
            this.cmbStatistic.Size = new System.Drawing.Size(120, 20);
            this.cmbStatistic.TabIndex = 11;
            // 
            // lblOperator
            // 
            this.lblOperator.AutoSize = true;
            this.lblOperator.Location = new System.Drawing.Point(396, 42);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.TabIndex = 12;
            this.lblOperator.Text = "操作员";
            // 
            // cmbOperator
            // 
            this.cmbOperator.FormattingEnabled = true;
            this.cmbOperator.Location = new System.Drawing.Point(460, 38);
            this.cmbOperator.Name = "cmbOperator";
            this.cmbOperator.Size = new System.Drawing.Size(120, 20);
            this.cmbOperator.TabIndex = 13;
            // 
            // lblBill
            // 
            this.lblBill.AutoSize = true;
            this.lblBill.Location = new System.Drawing.Point(588, 42);
            this.lblBill.Name = "lblBill";
            this.lblBill.TabIndex = 14;
            this.lblBill.Text = "单号";
            // 
            // cmbBill
            // 
            this.cmbBill.FormattingEnabled = true;
            this.cmbBill.Location = new System.Drawing.Point(652, 38);
            this.cmbBill.Name = "cmbBill";
            this.cmbBill.Size = new System.Drawing.Size(120, 20);
            this.cmbBill.TabIndex = 15;
            // 
            // lblComrade
            // 
            this.lblComrade.AutoSize = true;
            this.lblComrade.Location = new System.Drawing.Point(12, 70);
            this.lblComrade.Name = "lblComrade";
            this.lblComrade.TabIndex = 16;
            this.lblComrade.Text = "往来单位";
            // 
            // cmbComrade
            // 
            this.cmbComrade.FormattingEnabled = true;
            this.cmbComrade.Location = new System.Drawing.Point(76, 66);
            this.cmbComrade.Name = "cmbComrade";
            this.cmbComrade.Size = new System.Drawing.Size(120, 20);
            this.cmbComrade.TabIndex = 17;
            // 
            // lblStock
            // 
            this.lblStock.AutoSize = true;
            this.lblStock.Location = new System.Drawing.Point(204, 70);
            this.lblStock.Name = "lblStock";
            this.lblStock.TabIndex = 18;
            this.lblStock.Text = "仓库";
            // 
            // cmbStock
            // 
            this.cmbStock.FormattingEnabled = true;
            this.cmbStock.Location = new System.Drawing.Point(268, 66);
            this.cmbStock.Name = "cmbStock";
            this.cmbStock.Size = new System.Drawing.Size(120, 20);
            this.cmbStock.TabIndex = 19;
            // 
            // lblChannel
            // 
            this.lblChannel.AutoSize = true;
            this.lblChannel.Location = new System.Drawing.Point(396, 70);
            this.lblChannel.Name = "lblChannel";
            this.lblChannel.TabIndex = 20;
            this.lblChannel.Text = "通道";
            // 
            // cmbChannel
            // 
            this.cmbChannel.FormattingEnabled = true;
            this.cmbChannel.Location = new System.Drawing.Point(460, 66);
            this.cmbChannel.Name = "cmbChannel";
            this.cmbChannel.Size = new System.Drawing.Size(120, 20);
            this.cmbChannel.TabIndex = 21;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(588, 70);
            this.lblPort.Name = "lblPort";
            this.lblPort.TabIndex = 22;
            this.lblPort.Text = "端口";
            // 
            // cmbPort
            // 
            this.cmbPort.FormattingEnabled = true;
            this.cmbPort.Location = new System.Drawing.Point(652, 66);
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Size = new System.Drawing.Size(120, 20);
            this.cmbPort.TabIndex = 23;
            // 
            // lblSaveType
            // 
            this.lblSaveType.AutoSize = true;
            this.lblSaveType.Location = new System.Drawing.Point(12, 98);
            this.lblSaveType.Name = "lblSaveType";
            this.lblSaveType.TabIndex = 24;
            this.lblSaveType.Text = "录入方式";
            // 
            // cmbSaveType
            // 
            this.cmbSaveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSaveType.FormattingEnabled = true;
            this.cmbSaveType.Items.AddRange(new object[] {
            "全部",
            "手操作",
            "图片扫描"});
            this.cmbSaveType.Location = new System.Drawing.Point(76, 94);
            this.cmbSaveType.Name = "cmbSaveType";
            this.cmbSaveType.Size = new System.Drawing.Size(120, 20);
            this.cmbSaveType.TabIndex = 25;
            // 
            // lblUseFlag
            // 
            this.lblUseFlag.AutoSize = true;
            this.lblUseFlag.Location = new System.Drawing.Point(204, 98);
            this.lblUseFlag.Name = "lblUseFlag";
            this.lblUseFlag.TabIndex = 26;
            this.lblUseFlag.Text = "使用标志";
            // 
            // cmbUseFlag
            // 
            this.cmbUseFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUseFlag.FormattingEnabled = true;
            this.cmbUseFlag.Items.AddRange(new object[] {
            "*",
            "Y",
            "N"});
            this.cmbUseFlag.Location = new System.Drawing.Point(268, 94);
            this.cmbUseFlag.Name = "cmbUseFlag";
            this.cmbUseFlag.Size = new System.Drawing.Size(120, 20);
            this.cmbUseFlag.TabIndex = 27;
            // 
            // lblExportType
            // 
            this.lblExportType.AutoSize = true;
            this.lblExportType.Location = new System.Drawing.Point(396, 98);
            this.lblExportType.Name = "lblExportType";
            this.lblExportType.TabIndex = 28;
            this.lblExportType.Text = "导出格式";
            // 
            // cmbExportType
            // 
            this.cmbExportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExportType.FormattingEnabled = true;
            this.cmbExportType.Items.AddRange(new object[] {
            "导出格式1",
            "导出格式2"});
            this.cmbExportType.Location = new System.Drawing.Point(460, 94);
            this.cmbExportType.Name = "cmbExportType";
            this.cmbExportType.Size = new System.Drawing.Size(120, 20);
            this.cmbExportType.TabIndex = 29;
            // 
            // lblEncoding
            // 
            this.lblEncoding.AutoSize = true;
            this.lblEncoding.Location = new System.Drawing.Point(588, 98);
            this.lblEncoding.Name = "lblEncoding";
            this.lblEncoding.TabIndex = 30;
            this.lblEncoding.Text = "文本编码";
            // 
            // cmbEncoding
            // 
            this.cmbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEncoding.FormattingEnabled = true;
            this.cmbEncoding.Location = new System.Drawing.Point(652, 94);
            this.cmbEncoding.Name = "cmbEncoding";
            this.cmbEncoding.Size = new System.Drawing.Size(120, 20);
            this.cmbEncoding.TabIndex = 31;
            // 
            // ckbAccurate
            // 
            this.ckbAccurate.AutoSize = true;
            this.ckbAccurate.Location = new System.Drawing.Point(76, 124);
            this.ckbAccurate.Name = "ckbAccurate";
            this.ckbAccurate.TabIndex = 32;
            this.ckbAccurate.Text = "精确查询";
            this.ckbAccurate.UseVisualStyleBackColor = true;
            // 
            // ckbNum
            // 
            this.ckbNum.AutoSize = true;
            this.ckbNum.Location = new System.Drawing.Point(268, 124);
            this.ckbNum.Name = "ckbNum";
            this.ckbNum.TabIndex = 33;
            this.ckbNum.Text = "不含数量为零";
            this.ckbNum.UseVisualStyleBackColor = true;
            // 
            // ckbOrder
            // 
            this.ckbOrder.AutoSize = true;
            this.ckbOrder.Location = new System.Drawing.Point(460, 124);
            this.ckbOrder.Name = "ckbOrder";
            this.ckbOrder.TabIndex = 34;
            this.ckbOrder.Text = "按录入顺序";
            this.ckbOrder.UseVisualStyleBackColor = true;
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
            this.pnlCondition.Controls.Add(this.lblType);
            this.pnlCondition.Controls.Add(this.cmbType);
            this.pnlCondition.Controls.Add(this.lblStatistic);
            this.pnlCondition.Controls.Add(this.cmbStatistic);
            this.pnlCondition.Controls.Add(this.lblOperator);
            this.pnlCondition.Controls.Add(this.cmbOperator);
            this.pnlCondition.Controls.Add(this.lblBill);
            this.pnlCondition.Controls.Add(this.cmbBill);
            this.pnlCondition.Controls.Add(this.lblComrade);
            this.pnlCondition.Controls.Add(this.cmbComrade);
            this.pnlCondition.Controls.Add(this.lblStock);
            this.pnlCondition.Controls.Add(this.cmbStock);
            this.pnlCondition.Controls.Add(this.lblChannel);
            this.pnlCondition.Controls.Add(this.cmbChannel);
            this.pnlCondition.Controls.Add(this.lblPort);
            this.pnlCondition.Controls.Add(this.cmbPort);
            this.pnlCondition.Controls.Add(this.lblSaveType);
            this.pnlCondition.Controls.Add(this.cmbSaveType);
            this.pnlCondition.Controls.Add(this.lblUseFlag);
            this.pnlCondition.Controls.Add(this.cmbUseFlag);
            this.pnlCondition.Controls.Add(this.lblExportType);
            this.pnlCondition.Controls.Add(this.cmbExportType);
            this.pnlCondition.Controls.Add(this.lblEncoding);
            this.pnlCondition.Controls.Add(this.cmbEncoding);
            this.pnlCondition.Controls.Add(this.ckbAccurate);
            this.pnlCondition.Controls.Add(this.ckbNum);
            this.pnlCondition.Controls.Add(this.ckbOrder);
            this.pnlCondition.Size = new System.Drawing.Size(800, 152);
            // 
            // frmQuery
            // 
            this.ClientSize = new System.Drawing.Size(800, 580);
            this.Name = "frmQuery";
            this.Text = "数据查询";
            this.pnlCondition.ResumeLayout(false);
            this.pnlCondition.PerformLayout();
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
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label lblStatistic;
        private System.Windows.Forms.ComboBox cmbStatistic;
        private System.Windows.Forms.Label lblOperator;
        private System.Windows.Forms.ComboBox cmbOperator;
        private System.Windows.Forms.Label lblBill;
        private System.Windows.Forms.ComboBox cmbBill;
        private System.Windows.Forms.Label lblComrade;
        private System.Windows.Forms.ComboBox cmbComrade;
        private System.Windows.Forms.Label lblStock;
        private System.Windows.Forms.ComboBox cmbStock;
        private System.Windows.Forms.Label lblChannel;
        private System.Windows.Forms.ComboBox cmbChannel;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.ComboBox cmbPort;
        private System.Windows.Forms.Label lblSaveType;
        private System.Windows.Forms.ComboBox cmbSaveType;
        private System.Windows.Forms.Label lblUseFlag;
        private System.Windows.Forms.ComboBox cmbUseFlag;
        protected System.Windows.Forms.Label lblExportType;
        protected System.Windows.Forms.ComboBox cmbExportType;
        protected System.Windows.Forms.Label lblEncoding;
        protected System.Windows.Forms.ComboBox cmbEncoding;
        private System.Windows.Forms.CheckBox ckbAccurate;
        private System.Windows.Forms.CheckBox ckbNum;
        private System.Windows.Forms.CheckBox ckbOrder;
    }
}
