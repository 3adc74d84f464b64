/*
 * Links a host site's user accounts to a forum stored in SQL Server. It creates, deletes and
 * re-passwords forum users, and signs users in or out by writing or expiring the forum's "dnt"
 * cookie. Init must run first: it parses the config string into static fields (connection string,
 * table prefix, cookie domain, DES key, hash mode) and builds the SqlServerProvider that every
 * other method uses. Login and AdminLogin look the user up, call Register when the user is absent,
 * update the user row and pass it to WriteLoginCookie, which hashes and encrypts the password
 * through Md5 and DesEncode. Database failures reach this class as null, 0 or -1 results from the
 * provider, not as exceptions.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Web;
using Lanvoza.API.Integration;

namespace Lanvoza.Integration.DiscuzNTPlugin
{
    /// <summary>
    /// DiscuzNT SQLServer插件
    /// </summary>
    public class SqlServerCommand : IntegrateProvider
    {
        //论坛数据库连接参数
        private static string BbsDbConnection;
        //论坛域名
        private static string doMain;
        //加密私钥
        private static string PasswordKey;
        //论坛数据表前缀
        private static string Tableprefix;
        /// <summary>
        /// 论坛密码md5长度,0为32位，其他值为16位
        /// </summary>
        private static int PasswordMode;
        
        /// <summary>
        /// Built in Init; every data call below goes through it, so calling any method before Init
        /// throws NullReferenceException.
        /// </summary>
        private SqlServerProvider sqlServerProvider;

        /// <summary>
        /// 初始化各配置值
        /// </summary>
        /// <param name="configStr"></param>
        protected override void Init(string configStr)
        {
            //解析各配置节点
            BbsDbConnection = ReadXML(configStr, "Dbconnectstring");
            // The config fields are static, so calling Init on any instance changes them for every
            // instance; a missing node leaves its field as an empty string.
            Tableprefix = ReadXML(configStr, "Tableprefix");
            doMain = ReadXML(configStr, "CookieDomain");
            PasswordKey = ReadXML(configStr, "Passwordkey");
            // If Passwordmode is missing or not an integer, TryParse leaves PasswordMode at 0, so
            // Md5 keeps the full hash.
            int.TryParse(ReadXML(configStr, "Passwordmode"), out PasswordMode);

            sqlServerProvider = new SqlServerProvider(BbsDbConnection);
        }

        /// <summary>
        /// 获取论坛用户UID
        /// </summary>
        /// <param name="userName"> 用户名</param>
        /// <returns></returns>
        public override int GetUserID(string userName)
        {
            // Parameter arrays have two rows: row 0 holds the names and row 1 the matching values,
            // the shape SqlServerProvider.vCommand checks before adding parameters.
            var parameters = new object[,] { { "@username" }, { userName } };
            // ExecuteScalar yields null when no row matches, and the provider yields null on
            // error; Convert.ToInt32 turns null into 0, so 0 means no such user. With duplicate
            // names the highest uid wins.
            return Convert.ToInt32(sqlServerProvider.vExecuteScalar(parameters,
                string.Format(
                        "SELECT top 1 uid FROM [{0}users] WHERE [username]=@username order by uid desc",
                        Tableprefix), false)
                );
        }

        /// <summary>
        /// 用户注册，默认用户组ID为10
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="gender">性别</param>
        /// <param name="password">密码</param>
        /// <param name="email">邮箱</param>
        /// <param name="regip">注册IP</param>
        /// <param name="qq">QQ</param>
        /// <param name="msn">MSN</param>
        public override void Register(string username, int gender, string password, string email
            , string regip, string qq, string msn)
        {
            //系统中已存在同名用户时则返回
            if (Convert.ToInt32(GetUserID(username)) > 1)
                return;
            //插入到用户主表
            //默认用户名，性别，密码，邮箱，注册IP，用户组，管理员
        
            int userId;
            // The @lastip parameter fills the regip column; new users get an empty nickname, group
            // 10 and admin id 0, and the password is hashed by Md5 so it matches ChangePassword
            // and the login cookie.
            var parameters = new object[,] { 
                { "@username", "@gender","@nickname","@password","@email","@lastip","@groupid","@adminid" }, 
                { username, gender, string.Empty, Md5(password), email, regip,"10","0"} 
            };
            // This overload also runs SELECT @@IDENTITY on the same connection to fill userId; the
            // block runs only when the insert affected a row, and an error result of -1 skips it.
            if (sqlServerProvider.vExecuteNonQuery(parameters,
                string.Format(
                        "INSERT INTO [{0}users] (username,gender,nickname,password,email,regip,groupid,adminid) VALUES (@username,@gender,@nickname,@password,@email,@lastip,@groupid,@adminid)",
                        Tableprefix), false, out userId) > 0)
            {
                // If the identity read gave 0 or less, the highest uid in the table is taken as
                // the new user's id.
                var objUserId = userId > 0 ? userId : this.sqlServerProvider.vExecuteScalar(string.Format("SELECT TOP 1 uid from [{0}users] ORDER BY uid DESC", Tableprefix));
                //用户字段表
                var userFieldParameters = new object[,] { { "@uid", "@qq", "@msn" }, { objUserId, qq, msn } };

                // The profile row holding qq and msn is keyed by the same uid; a failed insert
                // returns 0 or -1.
                if (this.sqlServerProvider.vExecuteNonQuery(userFieldParameters, string.Format("INSERT INTO [{0}userfields] (uid, qq, msn) VALUES (@uid, @qq, @msn)", Tableprefix), false) <= 0)
                {
                    // Removes the users row just inserted so that no account is left without its
                    // userfields row; the row is chosen by userId from the identity read.
                    sqlServerProvider.vExecuteNonQuery(
                        string.Format("DELETE FROM [{0}users] WHERE uid='{1}'", Tableprefix, userId));
                    return;
                }
                else
                {
                    //统计
                    var statisticsParameters = new object[,] { { "@username", "@userid" }, { username, objUserId } };

                    // The UPDATE has no WHERE clause, so it raises the total and sets the newest
                    // user on every row of the statistics table.
                    sqlServerProvider.vExecuteNonQuery(statisticsParameters, string.Format("UPDATE [{0}statistics] SET totalusers=totalusers+1, lastusername=@username, lastuserid=@userid", Tableprefix), false);
                }
            }
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="uid">用户UID</param>
        public override void DeleteUser(int uid)
        {
            // Each DELETE runs as its own statement on a fresh connection with no transaction, so
            // a failure partway through leaves the earlier deletions in place.
            sqlServerProvider.vExecuteNonQuery(string.Format("DELETE FROM [{0}users] WHERE [uid]='{1}'", Tableprefix, uid.ToString()));
            sqlServerProvider.vExecuteNonQuery(string.Format("DELETE FROM [{0}userfields] WHERE [uid]='{1}'", Tableprefix, uid.ToString()));
            sqlServerProvider.vExecuteNonQuery(string.Format("DELETE FROM [{0}onlinetime] WHERE [uid]='{1}'", Tableprefix, uid.ToString()));
            sqlServerProvider.vExecuteNonQuery(string.Format("DELETE FROM [{0}polls] WHERE [uid]='{1}'", Tableprefix, uid.ToString()));
            sqlServerProvider.vExecuteNonQuery(string.Format("DELETE FROM [{0}favorites] WHERE [uid]='{1}'", Tableprefix, uid.ToString()));
            sqlServerProvider.vExecuteNonQuery(string.Format("DELETE FROM [{0}topics] WHERE [posterid]='{1}'", Tableprefix, uid.ToString()));
            // Posts are spread over tables named by the prefix plus each id in tablelist; a row
            // with id 2 and prefix dnt_ targets [dnt_posts2].
            foreach (DataRow dr in (sqlServerProvider.vDataSet(string.Format("SELECT * FROM [{0}tablelist]", Tableprefix))).Tables[0].Rows)
            {
                // Rows with an empty id are skipped, so no statement is built against a bare posts
                // table name.
                if (dr["id"].ToString() != "")
                {
                    sqlServerProvider.vExecuteNonQuery(
                        string.Format("DELETE FROM  [{0}posts{1}] WHERE [posterid]='{2}'",
                                      Tableprefix, dr["id"].ToString(), uid.ToString()));
                }
            }
            // Only messages sent by the user are removed; messages sent to the user stay.
            sqlServerProvider.vExecuteNonQuery(string.Format("DELETE FROM [{0}pms] WHERE [msgfromid]='{1}'", Tableprefix, uid.ToString()));
            sqlServerProvider.vExecuteNonQuery(string.Format("DELETE FROM [{0}moderators] WHERE [uid]='{1}'", Tableprefix, uid.ToString()));

        
            // The total is lowered even when no users row matched the uid.
            sqlServerProvider.vExecuteNonQuery(string.Format("UPDATE [{0}Statistics] SET [totalusers]=[totalusers]-1", Tableprefix));
            // The highest remaining uid becomes the statistics' last user; if no users remain, the
            // statistics keep their previous last user.
            var dt = sqlServerProvider.vDataSet(string.Format("SELECT TOP 1 [uid],[username] FROM [{0}users] ORDER BY [uid] DESC", Tableprefix)).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // Columns 0 and 1 are uid and username, in the order of the SELECT above.
                var parameters = new object[,] { { "@lastuserid", "@lastusername" }, { dt.Rows[0][0], dt.Rows[0][1] } };
                sqlServerProvider.vExecuteNonQuery(parameters, string.Format("UPDATE [{0}Statistics] SET [lastuserid]=@lastuserid, [lastusername]=@lastusername", Tableprefix), false);
            }
        }

        /// <summary>
        /// 更改密码
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param>
        public override void ChangePassword(string username, string password)
        {
            // Hashed with the same Md5 rule as registration, so PasswordMode must match the one in
            // use when the stored hashes were written.
            var parameters = new object[,] { { "@username", "@password" }, { username, Md5(password) } };
            // The password<>@password condition makes the update touch 0 rows when the stored hash
            // already matches; the affected count is not checked.
            sqlServerProvider.vExecuteNonQuery(parameters, string.Format
                ("UPDATE [{0}users] set password=@password WHERE username=@username AND password<>@password",
                    Tableprefix), false
                );
        }

        /// <summary>
        /// 管理登录
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="reFerer">登录返回的地址</param>
        public override void AdminLogin(string username, string password, string reFerer)
        {
            //如果论坛存在该用户，则修改相关登录信息
            //如果不存在，新增该用户
            var parameters = new object[,] { { "@username" }, { username } };
            // Selects the fields the login cookie needs; the same query is rerun after Register.
            string strSql = string.Format("SELECT top 1 tpp,ppp,pmsound,invisible,sigstatus,uid FROM [{0}users] WHERE username=@username", Tableprefix);
            DataTable dt = sqlServerProvider.vDataTable(parameters, strSql, false);
            // vDataTable returns null on a database error, and this is handled the same way as an
            // absent user.
            if (object.Equals(dt, null) || dt.Rows.Count <= 0)
            {
                // Unknown users are created on the fly with gender 0, the caller's IP as
                // registration IP, and empty email, qq and msn.
                Register(username, 0, password, string.Empty, HttpContext.Current.Request.UserHostAddress, string.Empty, string.Empty);
                dt = sqlServerProvider.vDataTable(parameters, strSql, false);
            }
            var useinfo = new UserEntity(dt);
            // If the row is still missing, for example because registration failed, neither the
            // update nor the cookie is written.
            if (Equals(dt, null) || dt.Rows.Count <= 0)
            {
                return;
            }

            var updateParameters = new object[,] { { "@username", "@lastip" }, { username, HttpContext.Current.Request.UserHostAddress } };
            // Besides the visit time and IP, this sets groupid and adminid to 1; Login runs the
            // same flow without these two columns.
            sqlServerProvider.vExecuteNonQuery(updateParameters, string.Format("UPDATE [{0}users] SET [lastvisit]=GetDate(), [lastip]=@lastip, [groupid]='1', [adminid]='1' WHERE [username]=@username", Tableprefix), false);
            // The plain password is passed so WriteLoginCookie can hash and encrypt it; its bool
            // result is ignored.
            WriteLoginCookie(useinfo, reFerer, password);
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="reFerer">登录后返回的地址</param>
        public override void Login(string username, string password, string reFerer)
        {
            //如果论坛存在该用户，则修改相关登录信息
            //如果不存在，新增该用户
            var parameters = new object[,] { { "@username" }, { username } };
            string sql = string.Format("SELECT top 1 tpp,ppp,pmsound,invisible,sigstatus,uid FROM [{0}users] WHERE username=@username", Tableprefix);
            DataTable dt = sqlServerProvider.vDataTable(parameters, sql, false);
            if (Equals(dt, null) || dt.Rows.Count <= 0)
            {
                Register(username, 0, password, string.Empty, HttpContext.Current.Request.UserHostAddress, string.Empty, string.Empty);
                dt = sqlServerProvider.vDataTable(parameters, sql, false);
            }
            var useinfo = new UserEntity(dt);
            if (Equals(dt, null) || dt.Rows.Count <= 0)
            {
                return;
            }

            var updateParameters = new object[,] { { "@username", "@lastip" }, { username, HttpContext.Current.Request.UserHostAddress } };
            // Only lastvisit and lastip change here; group and admin ids keep their stored values.
            sqlServerProvider.vExecuteNonQuery(updateParameters, string.Format("UPDATE [{0}users] SET [lastvisit]=GetDate(), [lastip]=@lastip WHERE [username]=@username", Tableprefix), false);
            WriteLoginCookie(useinfo, reFerer, password);
        }

        /// <summary>
        /// 注销
        /// </summary>
        public override void Logout()
        {
            // Any exception, including one from a missing HttpContext, is swallowed, so Logout
            // never throws.
            try
            {
                //取得当前Cookie
                HttpCookie cookie = HttpContext.Current.Request.Cookies["dnt"];
                // Without an incoming cookie a new empty one is built, so an expiring cookie is
                // still sent.
                if (object.Equals(cookie, null))
                {
                    //不存在dnt named cookie，则新建
                    cookie = new HttpCookie("dnt");
                }
                else
                {
                    if (!object.Equals(cookie.Values["userid"], null))
                    {
                        string uid = cookie.Values["userid"].ToString();
                        if (!string.IsNullOrEmpty(uid))
                        {
                            int iuid;
                            // An id that does not parse leaves iuid at 0, so the batch then
                            // targets uid 0.
                            int.TryParse(uid, out iuid);
                            // One batch adds the minutes since lastvisit to oltime and removes the
                            // online-list row; a lastvisit of 14:00 and a logout at 14:45 adds 45.
                            sqlServerProvider.vExecuteNonQuery(string.Format(@"UPDATE [{0}users] SET [oltime] = [oltime] + DATEDIFF(n,[lastvisit],GetDate()) WHERE [uid]='{1}';delete from [{0}online] where userid='{1}';", Tableprefix, iuid));
                        }
                    }
                }
                cookie.Values.Clear();
                // An expiry a year in the past makes the browser discard the cookie.
                cookie.Expires = DateTime.Now.AddYears(-1);
                // The same domain rule as WriteLoginCookie is applied, because a cookie is only
                // replaced by one with the same domain.
                if (IsValidDomain(doMain))
                {
                    cookie.Domain = doMain;
                }
                HttpContext.Current.Response.AppendCookie(cookie);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 写入cookie，即登录的具体操作
        /// </summary>
        /// <param name="userinfo">用户信息</param>
        /// <param name="reFerer">用户登录后的返回地址</param>
        /// <param name="password">密码</param>
        /// <returns></returns>
        static bool WriteLoginCookie(UserEntity userinfo, string reFerer, string password)
        {
            try
            {
                HttpCookie cookie = new HttpCookie("dnt");
                cookie.Values.Add("userid", userinfo.Uid);
                // The stored value is the Md5 hash (following PasswordMode), DES-encrypted with
                // PasswordKey, then URL-encoded so its characters survive inside the cookie value.
                cookie.Values.Add("password", HttpUtility.UrlEncode(DesEncode(Md5(password))));
                cookie.Values.Add("tpp", userinfo.Tpp);
                cookie.Values.Add("ppp", userinfo.Ppp);
                cookie.Values.Add("pmsound", userinfo.Pmsound);
                // invisible is always written as 0, whatever the selected invisible column holds.
                cookie.Values.Add("invisible", "0");
                cookie.Values.Add("referer", reFerer);
                cookie.Values.Add("sigstatus", userinfo.Sigstatus);
                // Without a valid domain, the cookie is sent with no domain attribute.
                if (IsValidDomain(doMain))
                {
                    cookie.Domain = doMain;
                }
                HttpContext.Current.Response.AppendCookie(cookie);
                return true;
            }
            catch
            {
                // Any failure, such as a missing HttpContext, returns false, and no cookie is
                // appended.
                return false;
            }
        }

        /// <summary>
        /// 加密md5
        /// </summary>
        /// <param name="Input">需要加密的字符</param>
        /// <returns></returns>
        static string Md5(string Input)
        {
            string md5Hash = EncodeHelper.md5(Input);
            // Mode 0 keeps the whole hash; any other value keeps 16 characters from index 8, which
            // is positions 8 to 23 of a 32-character hash.
            return PasswordMode != 0 ? md5Hash.Substring(8, 16) : md5Hash;
        }

        /// <summary>
        /// DES加密
        /// </summary>
        /// <param name="Input">需要加密的字符</param>
        /// <returns></returns>
        static string DesEncode(string Input)
        {
            // Uses the static PasswordKey, so Init must have run first.
            return EncodeHelper.DESEncode(Input, PasswordKey);
        }

        /// <summary>
        /// 检查cookie的域名设置是否正确
        /// </summary>
        /// <param name="doMain"></param>
        /// <returns></returns>
        static bool IsValidDomain(string doMain)
        {
            string urlHost = HttpContext.Current.Request.Url.Host;
            //初步检查
            if (string.IsNullOrEmpty(doMain) || urlHost.IndexOf(doMain) < 0)
            {
                // IndexOf is a case-sensitive substring test, so host a.b.c passes for the domain
                // .b.c or b.c, and so does any host containing that text.
                return false;
            }
            // After the dots are removed, a host made only of digits, such as an IPv4 literal, is
            // rejected by the final return.
            Regex regex = new Regex("^\\d+$");
            //如果当前URL主机名不包含"."
            if (urlHost.IndexOf(".") == -1)
            {
                // Single-label hosts get no domain attribute.
                return false;
            }
            //如果当前URL主机名全部为数字
            return !regex.IsMatch(urlHost.Replace(".", string.Empty));
        }

        /// <summary>
        /// 获取XML的节点值
        /// </summary>
        /// <param name="ConfigText">XML字符串</param>
        /// <param name="NodeName">节点名称</param>
        /// <returns></returns>
        private static string ReadXML(string ConfigText, string NodeName)
        {
            // The greedy group does not cross line ends; if a node appears twice on one line, the
            // match runs from the first opening tag to the last closing tag.
            // <Tableprefix>dnt_</Tableprefix> yields dnt_.
            Regex regex = new Regex(string.Format(@"<{0}>(.*)?</{0}>", NodeName), RegexOptions.IgnoreCase);
            if (regex.IsMatch(ConfigText))
            {
                return regex.Match(ConfigText).Groups[1].Value;
            }
            // A missing node gives an empty string, not null.
            return string.Empty;
        }
    }
}
