/*
 * Drives a two-step database install wizard for the site. The first step checks the SQL Server
 * fields, proves a connection and runs the schema script. The second step checks the administrator
 * fields, creates the shop through a stored procedure, runs the seed and optional demo scripts and
 * stores the site settings. Every database call builds its connection string through the
 * ConnectionString property, which reads the password from litPassword, so the copy made at the
 * start of step 0 must come before any connection opens. Web.config is then rewritten with the
 * connection string, fresh keys and a protected section, or offered as a download if saving fails.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Site.Installer
{
    public class step : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Literal label1;
        protected Literal Literal5;
        /// <summary>
        /// Shown when UpdateConfigFile cannot save web.config; its button offers the rewritten file
        /// as a download.
        /// </summary>
        protected Panel pnlDown;
        protected Literal Literal6;
        protected Literal litFileCanWrite;
        protected Button btnDownConfig;
        /// <summary>
        /// Shown after step 1 completes only when pnlDown stayed hidden, that is when web.config
        /// was saved in place.
        /// </summary>
        protected Panel pnlCreate;
        protected Literal Literal7;
        protected Literal Literal8;
        protected Literal Literal9;
        protected Literal Literal10;
        protected Literal Literal11;
        protected Wizard wizardInstaller;
        protected WizardStep WizardStep1;
        protected Label lblErrMessage;
        protected Literal Literal12;
        protected Literal Literal13;
        protected Literal lbldbServer;
        protected TextBox txtdbServer;
        protected Literal literalPort;
        protected TextBox txtdbPort;
        protected Literal lbldbName;
        protected TextBox txtdbName;
        protected Literal lbldblogin;
        protected TextBox txtdbLogin;
        protected Literal lbldbpasword;
        /// <summary>
        /// Carries the database password entered in step 0 across postbacks; ConnectionString reads
        /// it rather than txtdbPassWord.
        /// </summary>
        protected Literal litPassword;
        protected TextBox txtdbPassWord;
        protected WizardStep WizardStep2;
        protected Label litSetpErrorMessage;
        protected Literal Literal14;
        protected Literal Literal15;
        protected Literal lblUserName;
        protected TextBox txtUserName;
        protected Literal Literal4;
        protected TextBox txtEmail;
        protected Literal lblPwd;
        protected TextBox txtPassword;
        protected Literal lblPwdAgain;
        protected TextBox txtPasswordCompare;
        protected Literal Literal2;
        protected Lanvoza.Web.Controls.SupportedCurrencyDropDownList dropCurrency;
        protected Literal Literal16;
        /// <summary>
        /// When checked, step 1 also runs the demo data script after the seed data.
        /// </summary>
        protected CheckBox chkSample;
        protected Literal Literal17;
        protected Literal Literal1;
        protected TextBox txtSiteName;
        protected Literal Literal3;
        protected TextBox txtDesciption;
        protected WizardStep WizardStep3;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both result panels start hidden and are shown only by step 1 of the wizard.
            if (!this.Page.IsPostBack)
            {
                this.pnlCreate.Visible = false;
                this.pnlDown.Visible = false;
            }
        }

        #region
        /// <summary>
        /// 验证
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool ValidateConnectionString(out string message)
        {
            // Server, database, login and password must all be non-blank after trimming, while the
            // port may be empty; message is left empty in every case.
            message = string.Empty;

            bool result = true;
            if (string.IsNullOrEmpty(txtdbServer.Text.Trim()))
                result = false;

            if (string.IsNullOrEmpty(txtdbName.Text.Trim()))
                result = false;

            if (string.IsNullOrEmpty(txtdbLogin.Text.Trim()))
                result = false;

            if (string.IsNullOrEmpty(txtdbPassWord.Text.Trim()))
                result = false;

            return result;
        }

        /// <summary>
        /// 测试数据库连接是否正确
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool TestConnection(out string message)
        {
            try
            {
                // Opening and closing once is the whole test; any exception, including one from a
                // malformed connection string, is returned as message instead of being thrown.
                SqlConnection sqlConnection = new SqlConnection(this.ConnectionString);
                sqlConnection.Open();
                sqlConnection.Close();
                message = null;
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 返回连接字符串
        /// </summary>
        private string ConnectionString
        {
            get
            {
                string server = txtdbServer.Text.Trim();
                string port = this.txtdbPort.Text.Trim();
                // Port 1433 is dropped so the server name stands alone: server "db1" with port
                // "1433" gives "server=db1", while port "1500" gives "server=db1,1500".
                if (port == "1433")
                {
                    port = null;
                }
                string database = txtdbName.Text.Trim();
                string uid = txtdbLogin.Text.Trim();
                // The password comes from litPassword, which step 0 fills from txtdbPassWord
                // before the first connection is opened.
                string pwd = this.litPassword.Text;
                // SQL Server authentication with the given login is used; the invariant culture
                // keeps the formatting independent of the request culture.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "server={0};uid={1};pwd={2};Trusted_Connection=no;database={3}", 
                    string.IsNullOrEmpty(port)?server:server+","+port, uid, pwd, database);
            }
        }

        /// <summary>
        /// 执行脚本文件
        /// </summary>
        /// <param name="pathToScriptFile"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool ExecuteScriptFile(string pathToScriptFile, out string message)
        {
            try
            {
                // Each batch has every $VirsualPath$ token replaced with this application path
                // before it runs.
                string virtualPath = Globals.ApplicationPath;
                StreamReader sqlReader = new StreamReader(pathToScriptFile);
                using (sqlReader)
                {
                    // One connection stays open for all batches of the file; a failing batch stops
                    // the file with earlier batches already applied, and only SqlException becomes
                    // a false result while other errors propagate.
                    SqlConnection conn = new SqlConnection(this.ConnectionString);
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    // Each batch gets up to 60 seconds.
                    cmd.CommandTimeout = 60;
                    conn.Open();
                    while (!sqlReader.EndOfStream)
                    {
                        // Batches that come back empty or null, such as from a bare GO line or a
                        // read error, are skipped.
                        string cmdText = NextSqlFromStream(sqlReader);
                        if (!string.IsNullOrEmpty(cmdText))
                        {
                            cmdText = cmdText.Replace("$VirsualPath$", virtualPath);
                            cmd.CommandText = cmdText;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    sqlReader.Close();
                    conn.Close();
                    message = string.Empty;
                    return true;
                }
            }
            catch (SqlException ex)
            {
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 从流中读取每一条SQL语句
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static string NextSqlFromStream(StreamReader reader)
        {
            try
            {
                StringBuilder sqlBuilder = new StringBuilder();
                string line;
                // Only this first line is trimmed; later lines are compared as read, so they end
                // the batch only when they are exactly "GO" apart from letter case.
                line = reader.ReadLine().Trim();
                // Lines are gathered until a GO line or the end of the stream, and the GO line
                // itself is not added. For lines "CREATE TABLE A (X INT)", "GO", "SELECT 1", the
                // first call returns "CREATE TABLE A (X INT)" plus a newline and the second
                // returns "SELECT 1" plus a newline.
                while (!reader.EndOfStream && !(string.Compare(line, "GO", true, System.Globalization.CultureInfo.InvariantCulture) == 0))
                {
                    sqlBuilder.Append(line + System.Environment.NewLine);
                    line = reader.ReadLine();
                }
                // At end of stream the last line read has not been added yet, so it is appended
                // unless it is GO.
                if (!(string.Compare(line, "GO", true, System.Globalization.CultureInfo.InvariantCulture) == 0))
                    sqlBuilder.Append(line + System.Environment.NewLine);
                return sqlBuilder.ToString();
            }
            catch
            {
                // Any read error yields null, which ExecuteScriptFile skips.
                return null;
            }
        }

        /// <summary>
        /// 验证网站管理员信息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool ValidateAdministrator(out string message)
        {
            message = string.Empty;
            bool result = true;
            // Name, email and password are required. The email is checked without trimming, so a
            // value of only spaces passes. The two password boxes must match exactly and
            // untrimmed, so "abc" and "abc " are rejected.
            if (string.IsNullOrEmpty(txtUserName.Text.Trim()))
                result = false;

            if (string.IsNullOrEmpty(txtEmail.Text))
                result = false;

            if (string.IsNullOrEmpty(txtPassword.Text.Trim()))
                result = false;

            if (txtPassword.Text != txtPasswordCompare.Text)
                result = false;
            return result;
        }

        /// <summary>
        /// 创建表结构
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool CreateDatabaseSchema(out string message)
        {
            // A missing script file fails the step with an empty message; ExecuteScriptFile runs
            // only when the file exists.
            string databaseSchema = Request.MapPath("SqlScripts/Schema.sql");
            if (!System.IO.File.Exists(databaseSchema))
            {
                message = "";
                return false;
            }
            return this.ExecuteScriptFile(databaseSchema, out message);
        }

        /// <summary>
        /// 创建初始化数据
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool CreateInitData(out string message)
        {
            // The seed data script runs in step 1 after the shop has been created.
            string defaultData = Request.MapPath("SqlScripts/SiteInitData.zh-CN.Sql");
            if (!System.IO.File.Exists(defaultData))
            {
                message = "";
                return false;
            }
            return this.ExecuteScriptFile(defaultData, out message);
        }

        /// <summary>
        /// 创建演示数据
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool CreateDemo(out string message)
        {
            string demo = Request.MapPath("SqlScripts/SiteDemo.zh-CN.Sql");
            if (!System.IO.File.Exists(demo))
            {
                message = "";
                return false;
            }
            return this.ExecuteScriptFile(demo, out message);
        }

        /// <summary>
        /// 创建站点
        /// </summary>
        /// <returns></returns>
        private bool CreateSite(out string message)
        {
            try
            {
                SqlConnection conn = new SqlConnection(ConnectionString);
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = conn;
                // The stored procedure receives the administrator details and the currency picked
                // in the drop-down, and its @Status output decides the result.
                cmd.CommandText = "sp_System_CreateShop";
                cmd.Parameters.Add("@ApplicationName", SqlDbType.NVarChar, 512).Value = "Lanvoza";
                cmd.Parameters.Add("@AdminEmail", SqlDbType.NVarChar, 256).Value = txtEmail.Text.Trim();
                cmd.Parameters.Add("@AdminUserName", SqlDbType.NVarChar, 256).Value = txtUserName.Text.Trim();
                cmd.Parameters.Add("@AdminPassword", SqlDbType.NVarChar, 256).Value = txtPassword.Text;
                cmd.Parameters.Add("@PasswordFormat", SqlDbType.Int).Value = 0;
                cmd.Parameters.Add("@DefaultCurrencyCode", SqlDbType.NVarChar, 20).Value = dropCurrency.SelectedValue;
                cmd.Parameters.Add("@DefaultCurrencyName", SqlDbType.NVarChar, 20).Value = dropCurrency.SelectedItem.Text;
                cmd.Parameters.Add("@DefaultCurrencySymbol", SqlDbType.NVarChar, 20).Value = dropCurrency.SelectedCurrencySymbol;
                cmd.Parameters.Add("@Status", SqlDbType.Int);
                cmd.Parameters["@Status"].Direction = ParameterDirection.Output;

                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
                // Status 0 means success; any other value returns false with an empty message.
                // Errors, including a drop-down with no selected item, come back as the exception
                // text.
                int status = (int)cmd.Parameters["@Status"].Value;
                message = string.Empty;
                if (status == 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 更新站点描述
        /// </summary>
        /// <param name="siteUrl"></param>
        /// <param name="siteName"></param>
        /// <param name="siteDescription"></param>
        private void UpdateSiteDescription(string siteUrl, string siteName, string siteDescription)
        {
            // Builds the site settings object and serializes it into the settings table.
            SiteSettings settings = new SiteSettings();
            settings.SiteUrl = siteUrl;
            settings.SiteName = siteName;
            settings.SiteDescription = siteDescription;
            settings.DefaultCurrency = this.dropCurrency.SelectedValue;

            // Each GetCryptographer call yields a new random key and IV, which are stored here in
            // Base64 inside the settings.
            using (RijndaelManaged cryptographer = GetCryptographer())
            {
                settings.AssistantIv = Convert.ToBase64String(cryptographer.IV);
                settings.AssistantKey = Convert.ToBase64String(cryptographer.Key);
            }

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = conn;
                    // The statement has no WHERE clause, so every row of Lanvoza_SiteSettings
                    // receives the same XML. Exceptions are not caught here and leave the wizard
                    // handler.
                    cmd.CommandText = "Update Lanvoza_SiteSettings Set SettingsXml =@SettingsXml";
                    cmd.Parameters.AddWithValue("@SettingsXml", Serializer.ConvertToString(settings));
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }

        }

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="lblMessage"></param>
        /// <param name="message"></param>
        private void ShowMessage(Label lblMessage, string message)
        {
            lblMessage.Text = message;
            lblMessage.Visible = true;
        }

        protected void wizardInstaller_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            string message;
            // Step 0 checks the fields, tests the connection, then creates the schema. Setting
            // e.Cancel keeps the wizard on the current step so the user can correct the input and
            // retry.
            if (e.CurrentStepIndex == 0)
            {
                if (!this.ValidateConnectionString(out message))
                {
                    this.ShowMessage(this.lblErrMessage, message);
                    e.Cancel = true; return;
                }
                // This must precede TestConnection because ConnectionString reads the password
                // from litPassword.
                this.litPassword.Text = this.txtdbPassWord.Text;

                if (this.TestConnection(out message))
                {
                    if (!this.CreateDatabaseSchema(out message))
                    {
                        this.ShowMessage(this.lblErrMessage, message);
                        e.Cancel = true; return;
                    }
                }
                else
                {
                    this.ShowMessage(this.lblErrMessage, message);
                    e.Cancel = true; return;
                }
            }
            // Step 1 runs validation, shop creation, seed data, optional demo, settings, then
            // config. A failure after CreateSite cancels the move, and a retry starts again from
            // CreateSite.
            if (e.CurrentStepIndex == 1)
            {
                if (!ValidateAdministrator(out message))
                {
                    this.ShowMessage(this.litSetpErrorMessage, message);
                    e.Cancel = true; return;
                }

                if (!CreateSite(out message))
                {
                    this.ShowMessage(this.litSetpErrorMessage, message);
                    e.Cancel = true; return;
                }

                if (!CreateInitData(out message))
                {
                    this.ShowMessage(this.litSetpErrorMessage, message);
                    e.Cancel = true; return;
                }

                if (this.chkSample.Checked)
                {
                    if (!CreateDemo(out message))
                    {
                        this.ShowMessage(this.litSetpErrorMessage, message);
                        e.Cancel = true; return;
                    }
                }

                // Only the host name of the current request is stored as the site URL, without
                // scheme, port or path.
                string currentSiteUrl = this.Request.Url.Host;
                // Name and description are HTML-encoded before they go into the settings.
                this.UpdateSiteDescription(currentSiteUrl, Globals.HtmlEncode(txtSiteName.Text.Trim()), Globals.HtmlEncode(txtDesciption.Text.Trim()));

                this.UpdateConfigFile();
                // UpdateConfigFile shows pnlDown when saving fails, so exactly one of the two
                // panels is set visible after this line.
                this.pnlCreate.Visible = !this.pnlDown.Visible;
            }
        }
        protected void wizardInstaller_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Passing true ends the response after the redirect, so nothing after it runs.
            this.Page.Response.Redirect(this.ResolveUrl("~/"), true);
        }

        private void UpdateConfigFile()
        {
            try
            {
                // Opens the live web.config of this application for editing.
                System.Configuration.Configuration configuration = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath);
                // Any failure in this block, such as a missing IV, Key or LanvozaSqlServer entry
                // or no write access, skips Save and shows the download panel instead.
                configuration.AppSettings.Settings.Remove("Installer");

                using (RijndaelManaged cryptographer = GetCryptographer())
                {
                    configuration.AppSettings.Settings["IV"].Value = Convert.ToBase64String(cryptographer.IV);
                    configuration.AppSettings.Settings["Key"].Value = Convert.ToBase64String(cryptographer.Key);
                }
                // The machineKey element gets a new 40-hex-digit validation key and a 48-hex-digit
                // decryption key, with SHA1 validation and 3DES decryption.
                System.Web.Configuration.MachineKeySection key = (System.Web.Configuration.MachineKeySection)configuration.GetSection("system.web/machineKey");
                key.ValidationKey = this.CreateKey(20);
                key.DecryptionKey = this.CreateKey(24);
                key.Validation = System.Web.Configuration.MachineKeyValidation.SHA1;
                key.Decryption = "3DES";
                configuration.ConnectionStrings.ConnectionStrings["LanvozaSqlServer"].ConnectionString = this.ConnectionString;
                // The connection strings section is marked for protection with the DPAPI-based
                // provider before saving, so it is written encrypted.
                configuration.ConnectionStrings.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                configuration.Save();
            }
            catch
            {
                this.pnlDown.Visible = true;
                this.litFileCanWrite.Visible = true;
                this.btnDownConfig.Visible = true;
            }
        }

        protected void btnDownConfig_Click(object sender, EventArgs e)
        {
            // Builds the connection string entry in memory without saving, encrypts it and streams
            // a full web.config built by InitStream to the browser.
            System.Configuration.Configuration configuration = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath);
             // Clearing first leaves the LanvozaSqlServer entry as the only connection string.
             configuration.ConnectionStrings.ConnectionStrings.Clear();
            System.Configuration.ConnectionStringSettings ConnService = new System.Configuration.ConnectionStringSettings("LanvozaSqlServer", this.ConnectionString, "System.Data.SqlClient");
            configuration.ConnectionStrings.ConnectionStrings.Add(ConnService);
            configuration.ConnectionStrings.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");

            /////////////////////////////////////
            //处理Web.config中加密的节点
            System.Xml.XmlDocument store = new XmlDocument();
            store.LoadXml(configuration.ConnectionStrings.SectionInformation.GetRawXml());

            System.Xml.XmlNode connectionStrings = store.SelectSingleNode("//connectionStrings");
            // The first child of connectionStrings must be an element with name, connectionString
            // and providerName attributes; their values are reset to the current ones before
            // encryption.
            connectionStrings.ChildNodes[0].Attributes["name"].Value = "LanvozaSqlServer";
            connectionStrings.ChildNodes[0].Attributes["connectionString"].Value = ConnectionString;
            connectionStrings.ChildNodes[0].Attributes["providerName"].Value = "System.Data.SqlClient";
            // The protection provider encrypts the node, and the result becomes the EncryptedData
            // content of the downloaded file.
            System.Xml.XmlNode encryptedConnectionStrings = configuration.ConnectionStrings.SectionInformation.ProtectionProvider.Encrypt(connectionStrings);
            /////////////////////////////////////
            this.Response.Clear();
            this.Response.ClearHeaders();
            // With buffering off and headers cleared, only the file bytes go out, named Web.config
            // as an attachment; Response.End then stops the page.
            this.Response.Buffer = false;
            this.Response.ContentEncoding = System.Text.Encoding.UTF8;
            this.Response.ContentType = "application/octet-stream";
            this.Response.AppendHeader("Content-Disposition", "attachment;filename=Web.config");
            this.Response.BinaryWrite(this.InitStream(encryptedConnectionStrings));
            Response.Flush();
            Response.End();
        }

        /// <summary>
        /// 初始化配置流
        /// </summary>
        /// <param name="encryptConnectionStringNode"></param>
        /// <returns></returns>
        private byte[] InitStream(XmlNode encryptConnectionStringNode)
        {
            // Starts from the web.config on disk, keeping its whitespace, and returns the edited
            // copy as UTF-8 bytes without writing it back.
            string cofigFile = Request.MapPath(Globals.ApplicationPath + "/web.config");
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.Load(cofigFile);
            XmlNode connectionStringsNode = doc.SelectSingleNode("configuration/connectionStrings");
            XmlNode appSettings = doc.SelectSingleNode("configuration/appSettings");
            // RemoveAll drops both the children and the attributes of connectionStrings, so the
            // protection provider attribute is added afresh.
            connectionStringsNode.RemoveAll();

            XmlAttribute providerAtt = doc.CreateAttribute("configProtectionProvider");
            providerAtt.Value = "DataProtectionConfigurationProvider";
            connectionStringsNode.Attributes.Append(providerAtt);

            XmlNode encryptDataNode = doc.CreateElement("EncryptedData");
            encryptDataNode.InnerText = encryptConnectionStringNode.InnerText;
            // InnerXml replaces the text set on the line before, so the element ends up holding
            // the encrypted node's child markup.
            encryptDataNode.InnerXml = encryptConnectionStringNode.InnerXml;
            connectionStringsNode.AppendChild(encryptDataNode);

            // The Installer, Key and IV entries and the machineKey element must all exist; a
            // missing one throws.
            XmlNode installer = appSettings.SelectSingleNode("add[@key='Installer']");
            appSettings.RemoveChild(installer);

            XmlNode key = appSettings.SelectSingleNode("add[@key='Key']");
            XmlNode IV = appSettings.SelectSingleNode("add[@key='IV']");
            using (RijndaelManaged cryptographer = GetCryptographer())
            {
                key.Attributes["value"].Value = Convert.ToBase64String(cryptographer.Key);
                IV.Attributes["value"].Value = Convert.ToBase64String(cryptographer.IV);
            }

            // Only the two key attributes change here; the validation and decryption attributes
            // keep their values from the file.
            XmlNode mechineKey = doc.SelectSingleNode("//machineKey");
            mechineKey.Attributes["validationKey"].Value = this.CreateKey(20);
            mechineKey.Attributes["decryptionKey"].Value = this.CreateKey(24);
            return System.Text.Encoding.UTF8.GetBytes(doc.OuterXml);
        }

        /// <summary>
        /// 生成随机数
        /// </summary>
        /// <param name="len"></param>
        /// <returns></returns>
        private string CreateKey(int len)
        {
            // Fills len bytes from the cryptographic random generator and writes each as two
            // uppercase hex digits, so len 20 gives 40 characters and byte 10 becomes "0A".
            byte[] bytes = new byte[len];
            new RNGCryptoServiceProvider().GetBytes(bytes);
            StringBuilder hex = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                hex.Append(string.Format("{0:X2}",bytes[i]));
            }
            return hex.ToString();
        }

        /// <summary>
        /// 获取Cryptographer
        /// </summary>
        /// <returns></returns>
        private RijndaelManaged GetCryptographer()
        {
            // Each call returns a new 128-bit key and IV; callers dispose it with using.
            var provider = new RijndaelManaged();
            provider.KeySize = 128; 
            provider.GenerateIV();
            provider.GenerateKey();
            return provider;
        }
    }
    #endregion
}
