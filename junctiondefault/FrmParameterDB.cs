/*
 * Edits the database connection string in a dialog. On load, the string saved by ClsDataConnect is
 * split into the server, database, user and password boxes. The test button builds a string from
 * those boxes and tries it on a fresh connection, and OK saves the same built string through
 * ClsDataConnect.SaveConnection. Load reads the same four keys that the built string writes, so a
 * saved string comes back into the boxes.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Boundary.EAI;
using DBAccess.BRATANIA;

namespace junctiondefault
{
    /// <summary>
    /// 对接软件（default）的数据库参数：编辑并保存 ClsDataConnect 使用的连接字符串
    /// （服务器、数据库、用户名、密码），由 DataAccess.CreateParameterDB 按名称创建。
    /// </summary>
    public partial class FrmParameterDB : Form
    {
        public FrmParameterDB()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示保存的连接字符串中的各项
        /// </summary>
        private void FrmParameterDB_Load(object sender, EventArgs e)
        {
            try
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                // If this assignment throws on a malformed string, the catch runs before any box
                // is filled, so all four stay empty.
                builder.ConnectionString = ClsDataConnect.getConnectionstring();

                txtbServer.Text = getValue(builder, "Data Source");
                txtbDatabase.Text = getValue(builder, "Initial Catalog");
                txtbUser.Text = getValue(builder, "User ID");
                txtbPass.Text = getValue(builder, "Password");
            }
            catch (Exception ex)
            {
                // 保存的字符串无法解析时显示空白，可在本窗体重新填写
                ClsFormInfo.LogError(ex);
            }
        }

        /// <summary>
        /// 连接字符串中一项的值，没有该项时为空串
        /// </summary>
        private static string getValue(DbConnectionStringBuilder builder, string key)
        {
            object value;
            // Keys match without regard to case; for example, a saved "Data Source=srv;Initial
            // Catalog=db" fills the server and database boxes and leaves user and password empty.
            return builder.TryGetValue(key, out value) ? value.ToString() : string.Empty;
        }

        /// <summary>
        /// 由窗体上的各项组成的连接字符串
        /// </summary>
        private string getConnectionString()
        {
            // The provider is always SQLOLEDB, whatever provider the loaded string named.
            return "Provider=SQLOLEDB;Data Source=" + txtbServer.Text + ";Initial Catalog=" + txtbDatabase.Text +
                   ";User ID=" + txtbUser.Text + ";Password=" + txtbPass.Text;
        }

        /// <summary>
        /// 用窗体上的连接字符串打开一个新连接，显示能否连接（失败原因由 ClsDataConnect 记入日志）
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            ClsDataConnect clsConnect = new ClsDataConnect();
            DbConnection conn = clsConnect.getConnection();
            conn.ConnectionString = getConnectionString();

            clsConnect.OpenConnection();
            // Success is judged from the connection's State after OpenConnection, not from an
            // exception; an opened connection is closed again.
            if (conn.State == ConnectionState.Open)
            {
                conn.Close();
                ClsFormInfo.ShowInformation(this, "SQL服务器连接正常");
            }
            else
            {
                ClsFormInfo.ShowError(this, "SQL服务器连接错误");
            }
        }

        /// <summary>
        /// 保存连接字符串，成功后以 OK 关闭
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                ClsDataConnect.SaveConnection(getConnectionString());
                // Setting DialogResult closes the dialog when shown modally; if saving throws, the
                // form stays open with the typed values.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowSaveFail(this, ex);
            }
        }
    }
}
