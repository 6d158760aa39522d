/*
 * Edits one web service address held in the static
 * ClsParameterFileFormatControl.ssWEBServiceasmxURL. Loading the form copies the address into the
 * text box. The save button writes the trimmed text back and calls Savevalues. The preview button
 * loads the typed address into the embedded browser.
 */
namespace Boundary.EAI
{
	using Boundary.EAI;
	using Control.STK;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class FrmParameterURL : Form
	{
		private ClsFormProcess2 pClsFormProcess;
		private IContainer components;
		private Panel panel1;
		private Button button1;
		private Button button4;
		private Button button3;
		private ImageList imageList1;
		private GroupBox gpbURL;
		private Button btnshow;
		private Label label4;
		private TextBox txtWEBServiceasmxURL;
		private GroupBox gpbShow;
		private WebBrowser webBrowser1;

		public FrmParameterURL()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Creates the ClsFormProcess2 helper on the first call and returns that same instance
		/// afterwards. The Load handler shares the field and creates the helper itself if this
		/// method has not run yet.
		/// </summary>
		public ClsFormProcess2 getFormProcess()
		{
			ClsFormProcess2 result;
			if (this.pClsFormProcess == null)
			{
				this.pClsFormProcess = new ClsFormProcess2(this, true);
				result = this.pClsFormProcess;
			}
			else
			{
				result = this.pClsFormProcess;
			}
			return result;
		}

		private void FrmParameterURL_Load(object sender, EventArgs e)
		{
			if (this.pClsFormProcess == null)
			{
				this.pClsFormProcess = new ClsFormProcess2(this, true);
			}
			// Reuses the reload handler with null arguments, which works because it ignores sender
			// and event data.
			this.button1_Click(null, null);
		}

		private void button4_Click(object sender, EventArgs e)
		{
			// The static value is replaced before saving, so it keeps the new text even when
			// Savevalues throws.
			ClsParameterFileFormatControl.ssWEBServiceasmxURL = this.txtWEBServiceasmxURL.Text.Trim();
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				ClsParameterFileFormatControl.Savevalues();
			}
			catch (Exception exception)
			{
				ClsFormInfo.ShowSaveFail(this, exception);
				return;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// Reached only when saving succeeded; a failed save returns earlier, so the dialog
			// result stays unset.
			base.DialogResult = DialogResult.OK;
			ClsFormInfo.ShowEditSuccess(this);
		}

		private void button3_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Discards any unsaved edit by copying the stored value back into the box.
			this.txtWEBServiceasmxURL.Text = ClsParameterFileFormatControl.ssWEBServiceasmxURL;
		}

		private void btnshow_Click(object sender, EventArgs e)
		{
			this.txtWEBServiceasmxURL.Text = this.txtWEBServiceasmxURL.Text.Trim();
			// An empty or relative address is not navigated to.
			Uri uri;
			if (!Uri.TryCreate(this.txtWEBServiceasmxURL.Text, UriKind.Absolute, out uri))
			{
				return;
			}
			this.webBrowser1.Url = uri;
			this.webBrowser1.Show();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FrmParameterURL));
			this.panel1 = new Panel();
			this.button1 = new Button();
			this.button4 = new Button();
			this.button3 = new Button();
			this.imageList1 = new ImageList(this.components);
			this.gpbURL = new GroupBox();
			this.btnshow = new Button();
			this.label4 = new Label();
			this.txtWEBServiceasmxURL = new TextBox();
			this.gpbShow = new GroupBox();
			this.webBrowser1 = new WebBrowser();
			this.panel1.SuspendLayout();
			this.gpbURL.SuspendLayout();
			this.gpbShow.SuspendLayout();
			base.SuspendLayout();
			this.panel1.AccessibleDescription = null;
			this.panel1.AccessibleName = null;
			componentResourceManager.ApplyResources(this.panel1, "panel1");
			this.panel1.BackgroundImage = null;
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.button4);
			this.panel1.Controls.Add(this.button3);
			this.panel1.Font = null;
			this.panel1.Name = "panel1";
			this.button1.AccessibleDescription = null;
			this.button1.AccessibleName = null;
			componentResourceManager.ApplyResources(this.button1, "button1");
			this.button1.BackgroundImage = null;
			this.button1.Font = null;
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += this.button1_Click;
			this.button4.AccessibleDescription = null;
			this.button4.AccessibleName = null;
			componentResourceManager.ApplyResources(this.button4, "button4");
			this.button4.BackgroundImage = null;
			this.button4.Font = null;
			this.button4.Name = "button4";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += this.button4_Click;
			this.button3.AccessibleDescription = null;
			this.button3.AccessibleName = null;
			componentResourceManager.ApplyResources(this.button3, "button3");
			this.button3.BackgroundImage = null;
			this.button3.DialogResult = DialogResult.Cancel;
			this.button3.Font = null;
			this.button3.Name = "button3";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += this.button3_Click;
			this.imageList1.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "eeeeee3.bmp");
			this.imageList1.Images.SetKeyName(1, "eeeeee6.bmp");
			this.imageList1.Images.SetKeyName(2, "eeeeee5.bmp");
			this.imageList1.Images.SetKeyName(3, "eeeeee.bmp");
			this.imageList1.Images.SetKeyName(4, "eeeeee4.bmp");
			this.gpbURL.AccessibleDescription = null;
			this.gpbURL.AccessibleName = null;
			componentResourceManager.ApplyResources(this.gpbURL, "gpbURL");
			this.gpbURL.BackgroundImage = null;
			this.gpbURL.Controls.Add(this.btnshow);
			this.gpbURL.Controls.Add(this.label4);
			this.gpbURL.Controls.Add(this.txtWEBServiceasmxURL);
			this.gpbURL.Font = null;
			this.gpbURL.Name = "gpbURL";
			this.gpbURL.TabStop = false;
			this.btnshow.AccessibleDescription = null;
			this.btnshow.AccessibleName = null;
			componentResourceManager.ApplyResources(this.btnshow, "btnshow");
			this.btnshow.BackgroundImage = null;
			this.btnshow.Name = "btnshow";
			this.btnshow.UseVisualStyleBackColor = true;
			this.btnshow.Click += this.btnshow_Click;
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			componentResourceManager.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			this.txtWEBServiceasmxURL.AccessibleDescription = null;
			this.txtWEBServiceasmxURL.AccessibleName = null;
			componentResourceManager.ApplyResources(this.txtWEBServiceasmxURL, "txtWEBServiceasmxURL");
			this.txtWEBServiceasmxURL.BackgroundImage = null;
			this.txtWEBServiceasmxURL.Font = null;
			this.txtWEBServiceasmxURL.Name = "txtWEBServiceasmxURL";
			this.gpbShow.AccessibleDescription = null;
			this.gpbShow.AccessibleName = null;
			componentResourceManager.ApplyResources(this.gpbShow, "gpbShow");
			this.gpbShow.BackgroundImage = null;
			this.gpbShow.Controls.Add(this.webBrowser1);
			this.gpbShow.Font = null;
			this.gpbShow.Name = "gpbShow";
			this.gpbShow.TabStop = false;
			this.webBrowser1.AccessibleDescription = null;
			this.webBrowser1.AccessibleName = null;
			componentResourceManager.ApplyResources(this.webBrowser1, "webBrowser1");
			this.webBrowser1.MinimumSize = new Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			componentResourceManager.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackgroundImage = null;
			base.Controls.Add(this.gpbShow);
			base.Controls.Add(this.gpbURL);
			base.Controls.Add(this.panel1);
			this.Font = null;
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.Icon = null;
			base.Name = "FrmParameterURL";
			base.Load += this.FrmParameterURL_Load;
			this.panel1.ResumeLayout(false);
			this.gpbURL.ResumeLayout(false);
			this.gpbURL.PerformLayout();
			this.gpbShow.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
