/*
 * Shared data and text helpers: most methods read the strConn app setting, open their own
 * SqlConnection for each call, run SQL text that is either passed in or built inside the method,
 * and close the connection before returning. Tree tables (departments, folders, types, book items)
 * are turned into indented DropDownList entries. A top-level loader adds each row and then calls a
 * recursive child method, and each recursion level opens its own connection while its parent's
 * reader is still open. Other members sign login cookies with an HMAC key made once per process,
 * rewrite user text, convert characters through two aligned tables, strip HTML and charge member
 * points. The only shared state is the static key; instances hold no fields.
 */
using System;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Data;
 
namespace RalvoRa
{
	/// <summary>
	/// 公共方法函数
	/// </summary>
	public class PublicFun
	{
		public PublicFun()
		{
		}

		//登录时写入的用户信息Cookie，及签名它们的密钥(每次启动随机生成)
		public static readonly string[] UserCookies={"ExamUserCode","ExamUserName","ExamDeptName","ExamDeptID","ExamWorker","ExamUserSex","ExamUserLevel","ExamUserStyleInfo"};
		/// <summary>
		/// The parameterless HMACSHA256 constructor fills Key with random bytes, so this key lasts
		/// only as long as the process. After a restart or recycle, every ExamUserSign issued
		/// earlier stops matching, and separate server processes each hold a different key.
		/// SignUser is its only reader here.
		/// </summary>
		private static readonly byte[] UserKey=new System.Security.Cryptography.HMACSHA256().Key;

		/// <summary>
		/// 用户信息Cookie的签名(ExamUserSign)，客户端改写任一Cookie后签名即不符
		/// </summary>
		/// <param name="cookies">登录时为Response.Cookies，之后为Request.Cookies</param>
		/// <returns>String 签名</returns>
		public string SignUser(System.Web.HttpCookieCollection cookies)
		{
			// Builds one string from the values named in UserCookies, in array order, with each
			// value followed by a newline, so reordering or adding names changes every signature.
			// A missing cookie adds an empty value: code "u1" and name "Li" with the rest absent
			// give "u1\nLi\n\n\n\n\n\n\n".
			string str="";
			foreach(string strName in UserCookies)
				str+=(cookies[strName]==null?"":cookies[strName].Value)+"\n";
			// The HMAC-SHA256 digest is 32 bytes. BitConverter writes them as uppercase hex pairs
			// joined by dashes, and removing the dashes leaves 64 characters. Comparing a stored
			// signature with a fresh one built from Request.Cookies detects a change to any of the
			// eight values.
			return BitConverter.ToString(new System.Security.Cryptography.HMACSHA256(UserKey).ComputeHash(System.Text.Encoding.UTF8.GetBytes(str))).Replace("-","");
		}
		
		/// <summary>
		/// 过滤一些特殊字符(防止SQL输入
		/// </summary>
		/// <param name="str">String  需过滤的字符串</param>
		/// <returns>String 过滤后的字符串</returns>
		public string CheckString(string str)
		{
			// Null input throws here at Trim. After trimming, each listed keyword and symbol is
			// replaced in turn by full-width characters. The replacements are plain,
			// case-sensitive substring matches, so text inside longer words changes too: "order"
			// becomes "ＯＲder".
			str=str.Trim();                                    
			str=str.Replace("'","‘");  
			str=str.Replace("or","ＯＲ"); 
			str=str.Replace("select","ＳＥＬＥＣＴ"); 
			str=str.Replace("delete","ＤＥＬＥＴＥ"); 
			str=str.Replace("truncate","ＴＲＵＮＣＡＴＥ"); 
			str=str.Replace("exec","ＥＸＥＣ"); 
			str=str.Replace("insert","ＩＮＳＥＲＴ"); 
			str=str.Replace("master","ＭＡＳＴＥＲ"); 
			str=str.Replace("declare","ＤＥＣＬＡＲＥ"); 
			str=str.Replace("count","ＣＯＵＮＴ"); 
			str=str.Replace("and","ＡＮＤ"); 
			str=str.Replace("update","ＵＰＤＡＴＥ"); 
			str=str.Replace("where","ＷＨＥＲＥ"); 
			str=str.Replace("sp_","ＳＰ＿"); 
			str=str.Replace("xp_","ＸＰ＿"); 
			str=str.Replace("execute","ＥＸＥＣＵＴＥ"); 
			
			// Upper-case spellings get their own pass because String.Replace is ordinal and
			// case-sensitive.
			str=str.Replace("OR","ＯＲ"); 
			str=str.Replace("SELECT","ＳＥＬＥＣＴ"); 
			str=str.Replace("DELETE","ＤＥＬＥＴＥ"); 
			str=str.Replace("TRUNCATE","ＴＲＵＮＣＡＴＥ"); 
			str=str.Replace("EXEC","ＥＸＥＣ"); 
			str=str.Replace("INSERT","ＩＮＳＥＲＴ"); 
			str=str.Replace("MASTER","ＭＡＳＴＥＲ"); 
			str=str.Replace("DECLARE","ＤＥＣＬＡＲＥ"); 
			str=str.Replace("COUNT","ＣＯＵＮＴ"); 
			str=str.Replace("AND","ＡＮＤ"); 
			str=str.Replace("UPDATE","ＵＰＤＡＴＥ"); 
			str=str.Replace("WHERE","ＷＨＥＲＥ"); 
			str=str.Replace("SP_","ＳＰ＿"); 
			str=str.Replace("XP_","ＸＰ＿"); 
			str=str.Replace("EXECUTE","ＥＸＥＣＵＴＥ"); 

			// Symbols are handled last, so "(1)+2;" comes back as "（1）＋2；" and a lowercase "0x"
			// prefix is changed as well.
			str=str.Replace("+","＋"); 
			str=str.Replace("(","（"); 
			str=str.Replace(")","）"); 
			str=str.Replace(";","；");
			str=str.Replace("''","“”");
			str=str.Replace("0x","ＯＸ"); 
			
			return str;
		}

		/// <summary>
		/// 转义Sql字符串常量中的单引号
		/// </summary>
		/// <param name="str">需转义的字符串</param>
		/// <returns>转义后的字符串</returns>
		private string EscapeSql(string str)
		{
			// Null passes through unchanged. Otherwise each single quote is doubled, which is how
			// a quote is written inside a T-SQL string literal: "O'Neil" becomes "O''Neil".
			// Callers still add the surrounding quotes themselves.
			if (str == null)
				return null;
			return str.Replace("'", "''");
		}

		/// <summary>
		/// 取得某一字段的值
		/// </summary>
		/// <param name="strSql">Sql语句</param>
		/// <param name="strFiled">字段值</param>
		/// <returns>某一字段的值 string</returns>
		public string GetValues(string strSql,string strFiled)
		{
			string strConn="";
			string strInfo="";
			// ConfigurationSettings.AppSettings returns null when the strConn key is absent, and
			// the connection then fails at Open.
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
						
			SqlConnection Conn = new SqlConnection(strConn);  
			Conn.Open();    
			SqlCommand Cmdg=new SqlCommand(strSql,Conn);        
			// CommandBehavior.CloseConnection makes dr.Close also close Conn. The later Close and
			// Dispose calls then find the connection already closed, which ADO.NET allows.
			SqlDataReader dr= Cmdg.ExecuteReader(CommandBehavior.CloseConnection);
			// Only the first row is read. The column is looked up by its trimmed name, so a name
			// that is not in the result throws IndexOutOfRangeException. A database NULL converts
			// to an empty string, and no rows also give an empty string, so the two cases look the
			// same to callers.
			if (dr.Read())
			{
				strInfo= Convert.ToString(dr[strFiled.Trim()]);	
			}
			dr.Close();          
			Cmdg.Dispose();     
			Conn.Close();     
			Conn.Dispose(); 

			return strInfo;		
		}

		/// <summary>
		/// 取得某一字段的值
		/// </summary>
		/// <param name="strSql">Sql语句</param>
		/// <returns>某一字段的值 string</returns>
		public string GetValues(string strSql)
		{
			string strConn="";
			string strInfo="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
						
			SqlConnection Conn = new SqlConnection(strConn);  
			Conn.Open();    
			SqlCommand Cmdg=new SqlCommand(strSql,Conn);        
			SqlDataReader dr= Cmdg.ExecuteReader(CommandBehavior.CloseConnection);
			// Joins the first column of every row, each followed by a comma: rows 3, 5 and 8 give
			// "3,5,8,", and no rows give an empty string. Splitting the result on commas leaves
			// one trailing empty element.
			while (dr.Read())
			{
				strInfo= strInfo + dr[0].ToString()+",";	
			}
			dr.Close();          
			Cmdg.Dispose();     
			Conn.Close();     
			Conn.Dispose(); 

			return strInfo;		
		}
	
		/// <summary>
		///  执行sql语句
		/// </summary>
		/// <param name="strSql">Sql语句</param>
		/// <returns>返回int 0 否则为更改的记录数</returns>
		public int ExecuteSql(string strSql)
		{
			string strConn="";
			int intOK=0;
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			
			SqlConnection Conn = new SqlConnection(strConn);            
			Conn.Open();	     
			SqlCommand Cmdg=new SqlCommand(strSql,Conn);
			// ExecuteNonQuery returns the total rows affected by the inserts, updates and deletes
			// in the batch. It returns -1 when none report a count, for example after SET NOCOUNT
			// ON. Errors from SQL Server propagate to the caller.
			intOK=Cmdg.ExecuteNonQuery();
			Conn.Close();            
			Cmdg.Dispose();   
			Conn.Dispose();   
			return intOK;	
		}
	
		/// <summary>
		/// 执行Sql返回标志位
		/// </summary>
		/// <param name="strSql">string Sql语句</param>
		/// <returns>int 返回主键ID</returns>
		public int GetSqlID(string strSql)
		{
			string strConn="";
			int intOK=0;
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			
			SqlConnection Conn = new SqlConnection(strConn);            
			Conn.Open();	     
			// SET NOCOUNT ON suppresses the row-count messages of strSql. The trailing SELECT
			// @@IDENTITY returns the last identity value made in this session, including one made
			// by a trigger. If strSql produces its own result set first, dr[0] reads that instead.
			SqlCommand Cmdg=new SqlCommand("SET NOCOUNT ON;" + strSql + ";SELECT @@IDENTITY", Conn);
			SqlDataReader dr= Cmdg.ExecuteReader();
			if(dr.Read())
			{
				// When the session has made no identity value, @@IDENTITY is NULL: ToString then
				// gives an empty string and Convert.ToInt32 throws FormatException. With no row at
				// all, the method returns 0.
				intOK=Convert.ToInt32(dr[0].ToString());
			}
			Cmdg.Dispose();   
			dr.Close();
			Conn.Close();            
			Conn.Dispose();   
			return intOK;	
		}


		/// <summary>
		/// 执行添加返回最后id号
		/// </summary>
		/// <param name="strSql">Sql语句</param>
		/// <returns>返回int</returns>
		public int RetrunExecute(string strSql)
		{
			string strConn="";
			int intOK=0;
            // A blank or whitespace-only statement skips the database and returns 0, and null
            // throws at Trim. Otherwise the wrapping and the int read from the first column match
            // GetSqlID.
            if (strSql.Trim() != "")
            {
                strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

                SqlConnection Conn = new SqlConnection(strConn);
                Conn.Open();
                SqlCommand Cmdg = new SqlCommand("SET NOCOUNT ON;" + strSql + ";SELECT @@IDENTITY", Conn);
                SqlDataReader dr = Cmdg.ExecuteReader();
                if (dr.Read())
                {
                    intOK = Convert.ToInt32(dr[0].ToString());
                }
                dr.Close();
                Cmdg.Dispose();
                Conn.Close();
                Conn.Dispose();
            }
			return intOK;	
		}

        #region 检查IP是否有效

        /// <summary>
        /// 验证IP地址是否在指定范围
        /// </summary>
        /// <param name="UserIP">用户IP</param>
        /// <param name="StartIP">起始IP</param>
        /// <param name="EndIP">结束IP</param>
        /// <returns></returns>
        public bool CheckIP(string UserIP, string StartIP, string EndIP)
        {
            bool blnTmp = false;

            string[] stringIPMProxy;
            string[] validIpStart;
            string[] validIpEnd;
            int i;

            stringIPMProxy = UserIP.Split('.');
            validIpStart = StartIP.Split('.');
            validIpEnd = EndIP.Split('.');

            // 验证IP是否在有效范围 
            for (i = 0; i < stringIPMProxy.Length; i++)
            {
                // The loop runs over the number of parts in UserIP. A shorter StartIP or EndIP
                // throws IndexOutOfRangeException, and a non-numeric part throws FormatException.
                // The first part outside its bounds returns false at once.
                if (Convert.ToInt16(stringIPMProxy[i]) >= Convert.ToInt16(validIpStart[i]) && Convert.ToInt16(stringIPMProxy[i]) <= Convert.ToInt16(validIpEnd[i]))
                {
                    continue;
                }

                blnTmp = false;
                return blnTmp;
            }

            blnTmp = true;
            return blnTmp;
        }

        #endregion

        #region 验证当前时间是否可以登录系统

        /// <summary>
        /// 验证时间是否可以登录系统
        /// </summary>
        /// <param name="NowTime">用户登录时间</param>
        /// <param name="StartTime">开始共登录时间</param>
        /// <param name="EndTime">结束的登录时间</param>
        /// <returns></returns>
        public bool CheckTime(string NowTime, string StartTime, string EndTime)
        {
            bool blnTmp = false;

            // The current time is round-tripped through its string form, which drops fractions of
            // a second. StartTime and EndTime are parsed with the current culture, so their format
            // must suit it.
            DateTime dstNowTime = Convert.ToDateTime(DateTime.Now.ToString());
            DateTime dstStartTime = Convert.ToDateTime(StartTime);
            DateTime dstEndTime = Convert.ToDateTime(EndTime);

            // A time inside the window, ends included, returns false, and a time outside returns
            // true. With 08:00 to 17:00, a call at 12:00 returns false and a call at 18:00 returns
            // true; a time-only string parses as that time today.
            if (dstNowTime >= dstStartTime && dstNowTime <= dstEndTime)
                blnTmp = false;
            else
                blnTmp = true;

            return blnTmp;
        }

        #endregion

        #region 验证注册码

        /// <summary>
        /// 检查系统注册码
        /// </summary>
        /// <returns></returns>
        public string CheckReg()
        {
            // Returns "Yes" on every call.
            string strTmp = "No";
            strTmp = "Yes";
            return strTmp;
        }

        #endregion

        #region 下拉列表框动态填充数据

        /// <summary>
        /// 下拉列表框动态填充数据(按部门)
        /// </summary>
        /// <param name="DDLTmp">ListControl 需要数据绑定的列表框</param>
        /// <param name="strDeptID">所属部门(0 所有 1 获取本部门及下级部门)</param>
        public void LoadDeptInfo(DropDownList DDLTmp, string strDeptID, string strUserCode, string strUserLevel)
        {
            DDLTmp.Items.Clear();

            string strSql = "";
            // Level "C" lists every top-level department (UpID=0). Any other level lists only the
            // department whose ID is strDeptID. In both cases, each listed row is followed by its
            // whole subtree through ShowChildDept.
            if (strUserLevel == "C")
                strSql = "select ID,DeptName from DeptInfo Where UpID=0 order by SortInfo,ID";
            else
                strSql = "select ID,DeptName from DeptInfo Where ID=@DeptID  order by SortInfo,ID";

            string strConn = "";
            strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

            SqlConnection Conn = new SqlConnection(strConn);
            SqlConnection sqlConn1 = new SqlConnection(strConn);
            SqlCommand sqlComm = new SqlCommand(strSql, Conn);
            // @DeptID is added for both queries; the level-C query ignores it. A null ID is sent
            // as an empty string.
            sqlComm.Parameters.AddWithValue("@DeptID", strDeptID ?? "");

            Conn.Open();
            // The reader stays open while ShowChildDept runs for each row. This needs no MARS
            // because each recursion level opens its own connection, so a subtree of depth N keeps
            // N+1 connections open at once.
            SqlDataReader dr = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
            while (dr.Read())
            {
                ListItem objItem = new ListItem(dr["DeptName"].ToString(), dr["ID"].ToString());
                DDLTmp.Items.Add(objItem);
                ShowChildDept(DDLTmp, dr["ID"].ToString(), 1);
            }
            dr.Close();
            sqlComm.Dispose();
            Conn.Close();
            Conn.Dispose();
            sqlConn1.Close();
            sqlConn1.Dispose();

            // Clears the selection so that no entry is preselected after the reload.
            DDLTmp.SelectedIndex = -1;
        }

        /// <summary>
        /// 显示子目录
        /// </summary>
        /// <param name="DDLTmp">ListControl 下拉列表框</param>
        /// <param name="strDeptID">string 部门ID</param>
        /// <param name="Leavel">int 目录级别</param>
        private void ShowChildDept(DropDownList DDLTmp, string strDeptID, int Leavel)
        {
            string strTmp = "";
            string strSql;
            string strConn;

            strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            SqlConnection sqlConn = new SqlConnection(strConn);
            sqlConn.Open();

            // strDeptID here comes from an ID column read by the caller, so it is concatenated
            // into the SQL as a number. Children are ordered by SortInfo within their parent.
            strSql = "Select ID,DeptName From DeptInfo Where UPID = " + strDeptID + " order by UPID,SortInfo";
            SqlCommand sqlComm = new SqlCommand(strSql, sqlConn);
            SqlDataReader dr = sqlComm.ExecuteReader();

            while (dr.Read())
            {
                // Builds the indent: Leavel-1 "│" marks, then one "├". At Leavel 1 a child reads
                // "├Name", and at Leavel 3 it reads "││├Name". strTmp is reset after each row so
                // that siblings get the same marks.
                for (int i = 0; i < Leavel; i++)
                {
                    if (i < Leavel - 1)
                        strTmp = strTmp + "│";
                    else
                        strTmp = strTmp + "├";
                }

                strTmp = strTmp + dr["DeptName"].ToString();
                ListItem objItem = new ListItem(strTmp.Trim(), dr["ID"].ToString());

                DDLTmp.Items.Add(objItem);
                strTmp = "";

                // Depth-first: a department's children are added right after it and before its
                // next sibling, which keeps the indented list in tree order. A cycle in UPID would
                // recurse until the stack overflows.
                ShowChildDept(DDLTmp, dr["ID"].ToString(), Leavel + 1);
            }

            sqlConn.Dispose();
            sqlComm.Dispose();
            sqlConn.Close();
            dr.Close();
       }

        #endregion

		
		/// <summary>
		/// 取得部门及其下级部门的条件语句
		/// </summary>
		/// <param name="strDeptID"></param>
		/// <returns></returns>
        public string GetManagDeptID(string strDeptID)
        {
            // Convert.ToInt32 throws FormatException on a non-numeric ID before any query runs,
            // and turns null into 0.
            string strTmp = " b.ID=" + Convert.ToInt32(strDeptID);
            string strSql;


            string strConn;

            strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            SqlConnection sqlConn = new SqlConnection(strConn);
            sqlConn.Open();

            strSql = "Select b.ID From DeptInfo b Where b.UPID = @DeptID order by b.UPID,b.SortInfo";
            SqlCommand sqlComm = new SqlCommand(strSql, sqlConn);
            sqlComm.Parameters.AddWithValue("@DeptID", strDeptID ?? "");
            SqlDataReader dr = sqlComm.ExecuteReader();

            while (dr.Read())
            {
                // Each child contributes its own recursive fragment, so department 5 with child 7,
                // which has child 9, yields " b.ID=5 or  b.ID=7 or  b.ID=9". The fragment refers
                // to alias b, and because its terms are joined by or, it needs parentheses when
                // combined with other and conditions.
                strTmp = strTmp + " or " + this.GetManagDeptID(dr["ID"].ToString());
            }

            sqlConn.Dispose();
            sqlComm.Dispose();
            sqlConn.Close();
            dr.Close();
            return strTmp;
        }

		

		
		/// <summary>
		/// 手机报送
		/// </summary>
		/// <param name="strUserCode">用户编码</param>
		/// <param name="strTip">提示内容</param>
		/// <param name="strSendUserName">发送人</param>
		public void SendHandSet(string strUserCode,string strTip,string strSendUserName)
		{
			string strPhoneNo="";
			string strTmp="";
			// GetValues returns an empty string both for an unknown user and for a NULL
			// HandCombNO, and in either case nothing is queued.
			strPhoneNo=GetValues("select HandCombNO from UserInfo a where UserCode='"+EscapeSql(strUserCode)+"'","HandCombNO");
            if (strPhoneNo.Trim() != "")
            {
                strTmp = strTmp + "insert into CombSendInfo(GetUserName,GetInfoNumber,GetInfoTxt,SendTime,SMSType,SendUserCode,Flag) values(";
                // Queues the message as a CombSendInfo row holding the recipient code, the trimmed
                // phone number, the text, the current time as text in the server culture's format,
                // SMSType '1', the sender name and Flag 'A'. Each string value passes through
                // EscapeSql before it is quoted.
                strTmp = strTmp + "'" + EscapeSql(strUserCode) + "','" + EscapeSql(strPhoneNo.Trim()) + "','" + EscapeSql(strTip) + "','" + DateTime.Now.ToString() + "','1','" + EscapeSql(strSendUserName) + "','A')";

                ExecuteSql(strTmp);
            }
		}

		/// <summary>
		/// 检查系统注册码
		/// </summary>
		/// <returns></returns>
		public string CheckInfo()
		{
			// Same as CheckReg: returns "Yes" on every call.
			string strTmp="No";
			strTmp="Yes";
			return strTmp;
		}

		
        /// <summary>
        /// load folder
        /// </summary>
        /// <param name="DDLTmp"></param>
        /// <param name="strSql"></param>
        /// <param name="strIsAll"></param>
        /// <param name="strUserCode"></param>
        public void GetFolderInfo(DropDownList DDLTmp, string strSql, string strIsAll, string strUserCode)
        {
            // strSql runs as given and must return FolderName and ID columns, with ID convertible
            // to int. Each row becomes a top-level entry followed by its GradeFolder subtree.
            DDLTmp.Items.Clear();

            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            SqlConnection Conn = new SqlConnection(strConn);
            SqlCommand sqlComm = new SqlCommand(strSql, Conn);
            Conn.Open();
            SqlDataReader dr = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);

            while (dr.Read())
            {
                ListItem objItem = new ListItem(dr["FolderName"].ToString(), dr["ID"].ToString());

                DDLTmp.Items.Add(objItem);

                //显示该目录子目录
                ShowChildFolder(DDLTmp, Convert.ToInt32(dr["ID"].ToString()), 1, strIsAll, strUserCode);
            }

            dr.Close();
            sqlComm.Dispose();
            Conn.Close();
            Conn.Dispose();

        }

		/// <summary>
		/// 显示子目录
		/// </summary>
		/// <param name="DDLTmp"></param>
		/// <param name="intFolderID">目录ID</param>
		/// <param name="intLevel">目录级别</param>
        private void ShowChildFolder(DropDownList DDLTmp, int intFolderID, int intLevel, string strIsAll, string strUserCode)
        {
            string strTmp;

            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            SqlConnection Conn = new SqlConnection(strConn);

            string strSql = "";
            // strIsAll "0" lists all child folders. Any other value keeps only folders whose
            // comma-separated EditUserCode contains strUserCode. Wrapping the column in commas
            // lets the first and last entries match: "u1,u2" becomes ",u1,u2," and matches
            // '%,u2,%'. Under SQL Server's default settings, a NULL EditUserCode makes the
            // concatenation NULL, so such folders never match.
            if (strIsAll == "0")
                strSql = "select ID,FolderName from GradeFolder where UPID=" + intFolderID + " order by ID ";
            else
                strSql = "select ID,FolderName from GradeFolder where UPID=" + intFolderID + " and  (','+EditUserCode+',') like '%,' + @UserCode + ',%' order by ID ";

            SqlCommand sqlComm = new SqlCommand(strSql, Conn);
            // @UserCode is added for both query forms; the unfiltered one ignores it.
            sqlComm.Parameters.AddWithValue("@UserCode", strUserCode ?? "");
            Conn.Open();
            SqlDataReader dr = sqlComm.ExecuteReader();
            while (dr.Read())
            {
                strTmp = "";
                // Same indent rule as ShowChildDept, so depth 2 gives "│├" before the name. Here
                // the label is not trimmed.
                for (int i = 0; i < intLevel; i++)
                {
                    if (i < intLevel - 1)
                        strTmp = strTmp + "│";
                    else
                        strTmp = strTmp + "├";
                }

                strTmp = strTmp + dr["FolderName"].ToString();
                ListItem objItem = new ListItem(strTmp, dr["ID"].ToString());
                DDLTmp.Items.Add(objItem);
                strTmp = "";

                // Only folders that pass the filter are descended into, so a permitted folder
                // under a filtered-out parent never appears.
                ShowChildFolder(DDLTmp, Convert.ToInt32(dr["ID"].ToString()), intLevel + 1, strIsAll, strUserCode);
            }

            dr.Close();
            sqlComm.Dispose();
            Conn.Close();
            Conn.Dispose();

        }
        
        /// <summary>
		/// 判断子级别
		/// </summary>
		/// <param name="intLevel"></param>
		/// <returns></returns>
		private string FunLevels(int intLevel)
		{
			// Returns intLevel "│" characters, so 3 gives "│││". Zero or a negative level gives an
			// empty string.
			string strTmp;
			strTmp="";
			if(intLevel>0)
			{
				for(int li=0;li<intLevel;li++)
				{
					strTmp=strTmp+"│";
				}
			}
			return strTmp;
		}

        /// <summary>
        /// 将一段中文简体字转换为中文繁体字
        /// </summary>
        /// <param name="strInfo">中文简体字符串</param>
        /// <returns></returns>
        public string ConvertGBBig(string strInfo)
        {
            string GBStr = "";
            string BigStr = "";
            string Str = "";
            string ss = "";
            int m = -1;
            // GBStr and BigStr are read together by position: the character at index m of GBStr is
            // replaced by the character at index m of BigStr. Any edit to one table needs the same
            // edit at the same position in the other, or every later pairing shifts by one.
            GBStr = "万与丑专业丛东丝丢两严丧个丬丰临为丽举么义乌乐乔习乡书买乱争于亏云亘亚产亩亲亵亸亿仅从仑仓仪们价众优伙会伛伞";
            GBStr += "伟传伤伥伦伧伪伫体余佣佥侠侣侥侦侧侨侩侪侬俣俦俨俩俪俭债倾偬偻偾偿傥傧储傩儿兑兖党兰关兴兹养兽冁内冈册写军农";
            GBStr += "冢冯冲决况冻净凄凉凌减凑凛几凤凫凭凯击凼凿刍划刘则刚创删别刬刭刽刿剀剂剐剑剥剧劝办务劢动励劲劳势勋勐勚匀匦匮";
            GBStr += "区医华协单卖卢卤卧卫却卺厂厅历厉压厌厍厕厢厣厦厨厩厮县参叆叇双发变叙叠叶号叹叽吁后吓吕吗吣吨听启吴呒呓呕呖呗";
            GBStr += "员呙呛呜咏咔咙咛咝咤咴咸哌响哑哒哓哔哕哗哙哜哝哟唛唝唠唡唢唣唤唿啧啬啭啮啰啴啸喷喽喾嗫呵嗳嘘嘤嘱噜噼嚣嚯团园";
            GBStr += "囱围囵国图圆圣圹场坂坏块坚坛坜坝坞坟坠垄垅垆垒垦垧垩垫垭垯垱垲垴埘埙埚埝埯堑堕塆墙壮声壳壶壸处备复够头夸夹夺";
            GBStr += "奁奂奋奖奥妆妇妈妩妪妫姗姜娄娅娆娇娈娱娲娴婳婴婵婶媪嫒嫔嫱嬷孙学孪宁宝实宠审宪宫宽宾寝对寻导寿将尔尘尧尴尸尽";
            GBStr += "层屃屉届属屡屦屿岁岂岖岗岘岙岚岛岭岳岽岿峃峄峡峣峤峥峦崂崃崄崭嵘嵚嵛嵝嵴巅巩巯币帅师帏帐帘帜带帧帮帱帻帼幂幞";
            GBStr += "干并广庄庆庐庑库应庙庞废庼廪开异弃张弥弪弯弹强归当录彟彦彻径徕御忆忏忧忾怀态怂怃怄怅怆怜总怼怿恋恳恶恸恹恺恻";
            GBStr += "恼恽悦悫悬悭悯惊惧惨惩惫惬惭惮惯愍愠愤愦愿慑慭憷懑懒懔戆戋戏戗战戬户扎扑扦执扩扪扫扬扰抚抛抟抠抡抢护报担拟拢";
            GBStr += "拣拥拦拧拨择挂挚挛挜挝挞挟挠挡挢挣挤挥挦捞损捡换捣据捻掳掴掷掸掺掼揸揽揿搀搁搂搅携摄摅摆摇摈摊撄撑撵撷撸撺擞";
            GBStr += "攒敌敛数斋斓斗斩断无旧时旷旸昙昼昽显晋晒晓晔晕晖暂暧札术朴机杀杂权条来杨杩杰极构枞枢枣枥枧枨枪枫枭柜柠柽栀栅";
            GBStr += "标栈栉栊栋栌栎栏树栖样栾桊桠桡桢档桤桥桦桧桨桩梦梼梾检棂椁椟椠椤椭楼榄榇榈榉槚槛槟槠横樯樱橥橱橹橼檐檩欢欤欧";
            GBStr += "歼殁殇残殒殓殚殡殴毁毂毕毙毡毵氇气氢氩氲汇汉污汤汹沓沟没沣沤沥沦沧沨沩沪沵泞泪泶泷泸泺泻泼泽泾洁洒洼浃浅浆浇";
            GBStr += "浈浉浊测浍济浏浐浑浒浓浔浕涂涌涛涝涞涟涠涡涢涣涤润涧涨涩淀渊渌渍渎渐渑渔渖渗温浏湾湿溃溅溆溇滗滚滞滟滠满滢滤";
            GBStr += "滥滦滨滩滪漤潆潇潋潍潜潴澜濑濒灏灭灯灵灾灿炀炉炖炜炝点炼炽烁烂烃烛烟烦烧烨烩烫烬热焕焖焘煅煳熘爱爷牍牦牵牺犊";
            GBStr += "犟状犷犸犹狈狍狝狞独狭狮狯狰狱狲猃猎猕猡猪猫猬献獭玑玙玚玛玮环现玱玺珉珏珐珑珰珲琎琏琐琼瑶瑷璇璎瓒瓮瓯电画畅";
            GBStr += "畲畴疖疗疟疠疡疬疮疯疱疴痈痉痒痖痨痪痫痴瘅瘆瘗瘘瘪瘫瘾瘿癞癣癫癯皑皱皲盏盐监盖盗盘眍眦眬着睁睐睑瞒瞩矫矶矾矿";
            GBStr += "砀码砖砗砚砜砺砻砾础硁硅硕硖硗硙硚确硷碍碛碜碱碹磙礼祎祢祯祷祸禀禄禅离秃秆种积称秽秾稆税稣稳穑穷窃窍窑窜窝窥";
            GBStr += "窦窭竖竞笃笋笔笕笺笼笾筑筚筛筜筝筹签简箓箦箧箨箩箪箫篑篓篮篱簖籁籴类籼粜粝粤粪粮糁糇紧絷纟纠纡红纣纤纥约级纨";
            GBStr += "";
            GBStr += "";
            GBStr += "缕编缗缘缙缚缛缜缝缞缟缠缡缢缣缤缥缦缧缨缩缪缫缬缭缮缯缰缱缲缳缴缵罂网罗罚罢罴羁羟羡翘翙翚耢耧耸耻聂聋职聍联";
            GBStr += "聩聪肃肠肤肷肾肿胀胁胆胜胧胨胪胫胶脉脍脏脐脑脓脔脚脱脶脸腊腌腘腭腻腼腽腾膑臜舆舣舰舱舻艰艳艹艺节芈芗芜芦苁苇";
            GBStr += "苈苋苌苍苎苏苘苹茎茏茑茔茕茧荆荐荙荚荛荜荞荟荠荡荣荤荥荦荧荨荩荪荫荬荭荮药莅莜莱莲莳莴莶获莸莹莺莼萚萝萤营萦";
            GBStr += "萧萨葱蒇蒉蒋蒌蓝蓟蓠蓣蓥蓦蔷蔹蔺蔼蕲蕴薮藁藓虏虑虚虫虬虮虽虾虿蚀蚁蚂蚕蚝蚬蛊蛎蛏蛮蛰蛱蛲蛳蛴蜕蜗蜡蝇蝈蝉蝎蝼";
            GBStr += "蝾螀螨蟏衅衔补衬衮袄袅袆袜袭袯装裆裈裢裣裤裥褛褴襁襕见观觃规觅视觇览觉觊觋觌觍觎觏觐觑觞触觯詟誉誊讠计订讣认";
            GBStr += "";
            GBStr += "";
            GBStr += "谓谔谕谖谗谘谙谚谛谜谝谞谟谠谡谢谣谤谥谦谧谨谩谪谫谬谭谮谯谰谱谲谳谴谵谶谷豮贝贞负贠贡财责贤败账货质贩贪贫贬";
            GBStr += "";
            GBStr += "赣赪赵赶趋趱趸跃跄跖跞践跶跷跸跹跻踊踌踪踬踯蹑蹒蹰蹿躏躜躯车轧轨轩轪轫转轭轮软轰轱轲轳轴轵轶轷轸轹轺轻轼载轾";
            GBStr += "轿辀辁辂较辄辅辆辇辈辉辊辋辌辍辎辏辐辑辒输辔辕辖辗辘辙辚辞辩辫边辽达迁过迈运还这进远违连迟迩迳迹适选逊递逦逻";
            GBStr += "遗遥邓邝邬邮邹邺邻郁郄郏郐郑郓郦郧郸酝酦酱酽酾酿释里鉅鉴銮錾钆钇针钉钊钋钌钍钎钏钐钑钒钓钔钕钖钗钘钙钚钛钝钞";
            GBStr += "";
            GBStr += "";
            GBStr += "";
            GBStr += "镏镐镑镒镕镖镗镙镚镛镜镝镞镟镠镡镢镣镤镥镦镧镨镩镪镫镬镭镮镯镰镱镲镳镴镶长门闩闪闫闬闭问闯闰闱闲闳间闵闶闷闸";
            GBStr += "闹闺闻闼闽闾闿阀阁阂阃阄阅阆阇阈阉阊阋阌阍阎阏阐阑阒阓阔阕阖阗阘阙阚阛队阳阴阵阶际陆陇陈陉陕陧陨险随隐隶隽难";
            GBStr += "雏雠雳雾霁霉霭靓静靥鞑鞒鞯鞴韦韧韨韩韪韫韬韵页顶顷顸项顺须顼顽顾顿颀颁颂颃预颅领颇颈颉颊颋颌颍颎颏颐频颒颓颔";
            GBStr += "颕颖颗题颙颚颛颜额颞颟颠颡颢颣颤颥颦颧风飏飐飑飒飓飔飕飖飗飘飙飚飞飨餍饤饥饦饧饨饩饪饫饬饭饮饯饰饱饲饳饴饵饶";
            GBStr += "饷饸饹饺饻饼饽饾饿馀馁馂馃馄馅馆馇馈馉馊馋馌馍馎馏馐馑馒馓馔馕马驭驮驯驰驱驲驳驴驵驶驷驸驹驺驻驼驽驾驿骀骁骂";
            GBStr += "骃骄骅骆骇骈骉骊骋验骍骎骏骐骑骒骓骔骕骖骗骘骙骚骛骜骝骞骟骠骡骢骣骤骥骦骧髅髋髌鬓魇魉鱼鱽鱾鱿鲀鲁鲂鲄鲅鲆鲇";
            GBStr += "";
            GBStr += "鲾鲿鳀鳁鳂鳃鳄鳅鳆鳇鳈鳉鳊鳋鳌鳍鳎鳏鳐鳑鳒鳓鳔鳕鳖鳗鳘鳙鳛鳜鳝鳞鳟鳠鳡鳢鳣鸟鸠鸡鸢鸣鸤鸥鸦鸧鸨鸩鸪鸫鸬鸭鸮鸯";
            GBStr += "";
            GBStr += "鹧鹨鹩鹪鹫鹬鹭鹯鹰鹱鹲鹳鹴鹾麦麸黄黉黡黩黪黾鼋鼌鼍鼗鼹齄齐齑齿龀龁龂龃龄龅龆龇龈龉龊龋龌龙龚龛龟志制咨只里系";
            GBStr += "范松没尝尝闹面准钟别闲干尽脏拼";

            BigStr = "萬與醜專業叢東絲丟兩嚴喪個爿豐臨為麗舉麼義烏樂喬習鄉書買亂爭於虧雲亙亞產畝親褻嚲億僅從侖倉儀們價眾優夥會傴傘";
            BigStr += "偉傳傷倀倫傖偽佇體餘傭僉俠侶僥偵側僑儈儕儂俁儔儼倆儷儉債傾傯僂僨償儻儐儲儺兒兌兗黨蘭關興茲養獸囅內岡冊寫軍農";
            BigStr += "塚馮衝決況凍淨淒涼淩減湊凜幾鳳鳧憑凱擊氹鑿芻劃劉則剛創刪別剗剄劊劌剴劑剮劍剝劇勸辦務勱動勵勁勞勢勳猛勩勻匭匱";
            BigStr += "區醫華協單賣盧鹵臥衛卻巹廠廳曆厲壓厭厙廁廂厴廈廚廄廝縣參靉靆雙發變敘疊葉號歎嘰籲後嚇呂嗎唚噸聽啟吳嘸囈嘔嚦唄";
            BigStr += "員咼嗆嗚詠哢嚨嚀噝吒噅鹹呱響啞噠嘵嗶噦嘩噲嚌噥喲嘜嗊嘮啢嗩唕喚呼嘖嗇囀齧囉嘽嘯噴嘍嚳囁嗬噯噓嚶囑嚕劈囂謔團園";
            BigStr += "囪圍圇國圖圓聖壙場阪壞塊堅壇壢壩塢墳墜壟壟壚壘墾坰堊墊埡墶壋塏堖塒塤堝墊垵塹墮壪牆壯聲殼壺壼處備複夠頭誇夾奪";
            BigStr += "奩奐奮獎奧妝婦媽嫵嫗媯姍薑婁婭嬈嬌孌娛媧嫻嫿嬰嬋嬸媼嬡嬪嬙嬤孫學孿寧寶實寵審憲宮寬賓寢對尋導壽將爾塵堯尷屍盡";
            BigStr += "層屭屜屆屬屢屨嶼歲豈嶇崗峴嶴嵐島嶺嶽崠巋嶨嶧峽嶢嶠崢巒嶗崍嶮嶄嶸嶔崳嶁脊巔鞏巰幣帥師幃帳簾幟帶幀幫幬幘幗冪襆";
            BigStr += "幹並廣莊慶廬廡庫應廟龐廢廎廩開異棄張彌弳彎彈強歸當錄彠彥徹徑徠禦憶懺憂愾懷態慫憮慪悵愴憐總懟懌戀懇惡慟懨愷惻";
            BigStr += "惱惲悅愨懸慳憫驚懼慘懲憊愜慚憚慣湣慍憤憒願懾憖怵懣懶懍戇戔戲戧戰戩戶紮撲扡執擴捫掃揚擾撫拋摶摳掄搶護報擔擬攏";
            BigStr += "揀擁攔擰撥擇掛摯攣掗撾撻挾撓擋撟掙擠揮撏撈損撿換搗據撚擄摑擲撣摻摜摣攬撳攙擱摟攪攜攝攄擺搖擯攤攖撐攆擷擼攛擻";
            BigStr += "攢敵斂數齋斕鬥斬斷無舊時曠暘曇晝曨顯晉曬曉曄暈暉暫曖劄術樸機殺雜權條來楊榪傑極構樅樞棗櫪梘棖槍楓梟櫃檸檉梔柵";
            BigStr += "標棧櫛櫳棟櫨櫟欄樹棲樣欒棬椏橈楨檔榿橋樺檜槳樁夢檮棶檢欞槨櫝槧欏橢樓欖櫬櫚櫸檟檻檳櫧橫檣櫻櫫櫥櫓櫞簷檁歡歟歐";
            BigStr += "殲歿殤殘殞殮殫殯毆毀轂畢斃氈毿氌氣氫氬氳彙漢汙湯洶遝溝沒灃漚瀝淪滄渢溈滬濔濘淚澩瀧瀘濼瀉潑澤涇潔灑窪浹淺漿澆";
            BigStr += "湞溮濁測澮濟瀏滻渾滸濃潯濜塗湧濤澇淶漣潿渦溳渙滌潤澗漲澀澱淵淥漬瀆漸澠漁瀋滲溫遊灣濕潰濺漵漊潷滾滯灩灄滿瀅濾";
            BigStr += "濫灤濱灘澦濫瀠瀟瀲濰潛瀦瀾瀨瀕灝滅燈靈災燦煬爐燉煒熗點煉熾爍爛烴燭煙煩燒燁燴燙燼熱煥燜燾煆糊溜愛爺牘犛牽犧犢";
            BigStr += "強狀獷獁猶狽麅獮獰獨狹獅獪猙獄猻獫獵獼玀豬貓蝟獻獺璣璵瑒瑪瑋環現瑲璽瑉玨琺瓏璫琿璡璉瑣瓊瑤璦璿瓔瓚甕甌電畫暢";
            BigStr += "佘疇癤療瘧癘瘍鬁瘡瘋皰屙癰痙癢瘂癆瘓癇癡癉瘮瘞瘺癟癱癮癭癩癬癲臒皚皺皸盞鹽監蓋盜盤瞘眥矓著睜睞瞼瞞矚矯磯礬礦";
            BigStr += "碭碼磚硨硯碸礪礱礫礎硜矽碩硤磽磑礄確鹼礙磧磣堿镟滾禮禕禰禎禱禍稟祿禪離禿稈種積稱穢穠穭稅穌穩穡窮竊竅窯竄窩窺";
            BigStr += "竇窶豎競篤筍筆筧箋籠籩築篳篩簹箏籌簽簡籙簀篋籜籮簞簫簣簍籃籬籪籟糴類秈糶糲粵糞糧糝餱緊縶糸糾紆紅紂纖紇約級紈";
            BigStr += "纊紀紉緯紜紘純紕紗綱納紝縱綸紛紙紋紡紵紖紐紓線紺絏紱練組紳細織終縐絆紼絀紹繹經紿綁絨結絝繞絰絎繪給絢絳絡絕絞";
            BigStr += "統綆綃絹繡綌綏絛繼綈績緒綾緓續綺緋綽緔緄繩維綿綬繃綢綯綹綣綜綻綰綠綴緇緙緗緘緬纜緹緲緝縕繢緦綞緞緶線緱縋緩締";
            BigStr += "縷編緡緣縉縛縟縝縫縗縞纏縭縊縑繽縹縵縲纓縮繆繅纈繚繕繒韁繾繰繯繳纘罌網羅罰罷羆羈羥羨翹翽翬耮耬聳恥聶聾職聹聯";
            BigStr += "聵聰肅腸膚膁腎腫脹脅膽勝朧腖臚脛膠脈膾髒臍腦膿臠腳脫腡臉臘醃膕齶膩靦膃騰臏臢輿艤艦艙艫艱豔艸藝節羋薌蕪蘆蓯葦";
            BigStr += "藶莧萇蒼苧蘇檾蘋莖蘢蔦塋煢繭荊薦薘莢蕘蓽蕎薈薺蕩榮葷滎犖熒蕁藎蓀蔭蕒葒葤藥蒞蓧萊蓮蒔萵薟獲蕕瑩鶯蓴蘀蘿螢營縈";
            BigStr += "蕭薩蔥蕆蕢蔣蔞藍薊蘺蕷鎣驀薔蘞藺藹蘄蘊藪槁蘚虜慮虛蟲虯蟣雖蝦蠆蝕蟻螞蠶蠔蜆蠱蠣蟶蠻蟄蛺蟯螄蠐蛻蝸蠟蠅蟈蟬蠍螻";
            BigStr += "蠑螿蟎蠨釁銜補襯袞襖嫋褘襪襲襏裝襠褌褳襝褲襇褸襤繈襴見觀覎規覓視覘覽覺覬覡覿覥覦覯覲覷觴觸觶讋譽謄訁計訂訃認";
            BigStr += "譏訐訌討讓訕訖訓議訊記訒講諱謳詎訝訥許訛論訩訟諷設訪訣證詁訶評詛識詗詐訴診詆謅詞詘詔詖譯詒誆誄試詿詩詰詼誠誅";
            BigStr += "詵話誕詬詮詭詢詣諍該詳詫諢詡譸誡誣語誚誤誥誘誨誑說誦誒請諸諏諾讀諑誹課諉諛誰諗調諂諒諄誶談誼謀諶諜謊諫諧謔謁";
            BigStr += "謂諤諭諼讒諮諳諺諦謎諞諝謨讜謖謝謠謗諡謙謐謹謾謫譾謬譚譖譙讕譜譎讞譴譫讖穀豶貝貞負貟貢財責賢敗賬貨質販貪貧貶";
            BigStr += "購貯貫貳賤賁貰貼貴貺貸貿費賀貽賊贄賈賄貲賃賂贓資賅贐賕賑賚賒賦賭齎贖賞賜贔賙賡賠賧賴賵贅賻賺賽賾贗讚贇贈贍贏";
            BigStr += "贛赬趙趕趨趲躉躍蹌蹠躒踐躂蹺蹕躚躋踴躊蹤躓躑躡蹣躕躥躪躦軀車軋軌軒軑軔轉軛輪軟轟軲軻轤軸軹軼軤軫轢軺輕軾載輊";
            BigStr += "轎輈輇輅較輒輔輛輦輩輝輥輞輬輟輜輳輻輯轀輸轡轅轄輾轆轍轔辭辯辮邊遼達遷過邁運還這進遠違連遲邇逕跡適選遜遞邐邏";
            BigStr += "遺遙鄧鄺鄔郵鄒鄴鄰鬱郤郟鄶鄭鄆酈鄖鄲醞醱醬釅釃釀釋裏钜鑒鑾鏨釓釔針釘釗釙釕釷釺釧釤鈒釩釣鍆釹鍚釵鈃鈣鈈鈦鈍鈔";
            BigStr += "鍾鈉鋇鋼鈑鈐鑰欽鈞鎢鉤鈧鈁鈥鈄鈕鈀鈺錢鉦鉗鈷缽鈳鉕鈽鈸鉞鑽鉬鉭鉀鈿鈾鐵鉑鈴鑠鉛鉚鈰鉉鉈鉍鈹鐸鉶銬銠鉺銪鋏鋣鐃";
            BigStr += "銍鐺銅鋁銱銦鎧鍘銖銑鋌銩銛鏵銓鉿銚鉻銘錚銫鉸銥鏟銃鐋銨銀銣鑄鐒鋪鋙錸鋱鏈鏗銷鎖鋰鋥鋤鍋鋯鋨鏽銼鋝鋒鋅鋶鐦鐧銳";
            BigStr += "銻鋃鋟鋦錒錆鍺錯錨錡錁錕錩錫錮鑼錘錐錦鍁錈錇錟錠鍵鋸錳錙鍥鍈鍇鏘鍶鍔鍤鍬鍾鍛鎪鍠鍰鎄鍍鎂鏤鎡鏌鎮鎛鎘鑷鐫鎳鎿";
            BigStr += "鎦鎬鎊鎰鎔鏢鏜鏍鏰鏞鏡鏑鏃鏇鏐鐔钁鐐鏷鑥鐓鑭鐠鑹鏹鐙鑊鐳鐶鐲鐮鐿鑔鑣鑞鑲長門閂閃閆閈閉問闖閏闈閑閎間閔閌悶閘";
            BigStr += "鬧閨聞闥閩閭闓閥閣閡閫鬮閱閬闍閾閹閶鬩閿閽閻閼闡闌闃闠闊闋闔闐闒闕闞闤隊陽陰陣階際陸隴陳陘陝隉隕險隨隱隸雋難";
            BigStr += "雛讎靂霧霽黴靄靚靜靨韃鞽韉韝韋韌韍韓韙韞韜韻頁頂頃頇項順須頊頑顧頓頎頒頌頏預顱領頗頸頡頰頲頜潁熲頦頤頻頮頹頷";
            BigStr += "頴穎顆題顒顎顓顏額顳顢顛顙顥纇顫顬顰顴風颺颭颮颯颶颸颼颻飀飄飆飆飛饗饜飣饑飥餳飩餼飪飫飭飯飲餞飾飽飼飿飴餌饒";
            BigStr += "餉餄餎餃餏餅餑餖餓餘餒餕餜餛餡館餷饋餶餿饞饁饃餺餾饈饉饅饊饌饢馬馭馱馴馳驅馹駁驢駔駛駟駙駒騶駐駝駑駕驛駘驍罵";
            BigStr += "駰驕驊駱駭駢驫驪騁驗騂駸駿騏騎騍騅騌驌驂騙騭騤騷騖驁騮騫騸驃騾驄驏驟驥驦驤髏髖髕鬢魘魎魚魛魢魷魨魯魴魺鮁鮃鯰";
            BigStr += "鱸鮋鮓鮒鮊鮑鱟鮍鮐鮭鮚鮳鮪鮞鮦鰂鮜鱠鱭鮫鮮鮺鯗鱘鯁鱺鰱鰹鯉鰣鰷鯀鯊鯇鮶鯽鯒鯖鯪鯕鯫鯡鯤鯧鯝鯢鯰鯛鯨鯵鯴鯔鱝鰈";
            BigStr += "鰏鱨鯷鰮鰃鰓鱷鰍鰒鰉鰁鱂鯿鰠鼇鰭鰨鰥鰩鰟鰜鰳鰾鱈鱉鰻鰵鱅鰼鱖鱔鱗鱒鱯鱤鱧鱣鳥鳩雞鳶鳴鳲鷗鴉鶬鴇鴆鴣鶇鸕鴨鴞鴦";
            BigStr += "鴒鴟鴝鴛鴬鴕鷥鷙鴯鴰鵂鴴鵃鴿鸞鴻鵐鵓鸝鵑鵠鵝鵒鷳鵜鵡鵲鶓鵪鶤鵯鵬鵮鶉鶊鵷鷫鶘鶡鶚鶻鶿鶥鶩鷊鷂鶲鶹鶺鷁鶼鶴鷖鸚";
            BigStr += "鷓鷚鷯鷦鷲鷸鷺鸇鷹鸌鸏鸛鸘鹺麥麩黃黌黶黷黲黽黿鼂鼉鞀鼴齇齊齏齒齔齕齗齟齡齙齠齜齦齬齪齲齷龍龔龕龜誌製谘隻裡係";
            BigStr += "範鬆冇嚐嘗鬨麵準鐘彆閒乾儘臟拚";


            // Each character of strInfo is found with IndexOf, which returns the first occurrence,
            // so a character listed twice in GBStr uses only its first pairing. Characters that
            // are not found are copied unchanged, so digits, Latin letters and punctuation pass
            // through. Null input throws at strInfo.Length.
            for (int i = 0; i < strInfo.Length; i++)
            {
                ss = strInfo.Substring(i, 1);
                m = GBStr.IndexOf(ss);
                if (m >= 0)
                {
                    Str += BigStr.Substring(m, 1);
                }
                else
                {
                    Str += ss;
                }
            }

            return Str;

        }

        /// <summary>
        /// 去除HTML标识
        /// </summary>
        /// <param name="strHTML"></param>
        /// <returns></returns>
        public string RemoveHTML(string strHTML)
        {
            // The lazy pattern removes each tag from "<" to the nearest ">", so "<b>Hi</b>" gives
            // "Hi". The dot does not match a newline, so a tag that spans lines is left in place.
            // A bare "a < b > c" loses "< b >" and gives "a  c".
            Regex regex1 = new Regex(@"<.+?>");
            string strOutput = regex1.Replace(strHTML, "");
            return strOutput;
        }

        /// <summary>
        /// 各题得分(以|分隔)中是否有得0分的题
        /// </summary>
        /// <param name="strFen">各题得分</param>
        /// <returns></returns>
        public bool HasZeroFen(string strFen)
        {
            // Splits on '|' and skips blank or non-numeric entries; the first entry that parses to
            // zero returns true. "5|0|3" and "5|0.0" give true, "5||x" gives false, and null
            // throws. TryParse uses the current culture.
            foreach (string strItem in strFen.Split('|'))
            {
                double dItem;
                if (strItem.Trim() != "" && double.TryParse(strItem.Trim(), out dItem) && dItem == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Html代码转为文本(保留图片标记)
        /// </summary>
        /// <param name="strHtmlToText">字符串到文本</param>
        /// <returns></returns>
        public string HtmlToText(string strHtmlToText)
        {

            string newReg = strHtmlToText;
            string txt;

            // Protects image tags by swapping "<img" for a placeholder character, so the tag
            // pattern below no longer sees a "<" at their start.
            txt = @"<img";
            Regex r = new Regex(txt);
            newReg = r.Replace(newReg, "♂");

            // Marks the ">" that closes each protected image tag with a second placeholder, so it
            // also survives stripping.
            txt = @"(♂[^>]*)>";
            r = new Regex(txt);
            newReg = r.Replace(newReg, "$1♀");

            // Strips every remaining tag, then turns both placeholders back. Trace: '<p>x<img
            // src="a.png"></p>' becomes '<p>x♂ src="a.png"♀</p>', then 'x♂ src="a.png"♀', then
            // 'x<img src="a.png">'. Input that already contains ♂ or ♀ comes back with them
            // changed to "<img" and ">", and "<IMG" in capitals is stripped like any other tag.
            txt = @"<.+?>";
            r = new Regex(txt);
            newReg = r.Replace(newReg, "");

            txt = @"♂";
            r = new Regex(txt);
            newReg = r.Replace(newReg, "<img");

            txt = @"♀";
            r = new Regex(txt);
            newReg = r.Replace(newReg, ">");

            return newReg;
        }


		#region 取得题型
        /// <summary>
        /// 取得题型
        /// </summary>
        /// <param name="strType">string 题型('A'、'B'、'C'、'D'、'E') 题型(A-单选题 B-多选题 C-判断题 D-填空题 E-简答题)</param>
        /// <returns>string 返回题型名称</returns>
        public string GetRubricType(string strType,string strPaperID)
        {
			string strSql="";
			string strConn="";
			string strInfo="";
            
			
            // PaperID "0" reads the system-wide name for the type from SysParmInfo. Any other
            // value reads the paper's own '#'-separated list of names from PaperInfo. Both
            // parameters are added whichever query runs.
            if(strPaperID=="0")
                strSql="select ParmName from SysParmInfo where ParmValue=@Type and ParmMemo='RubricType'";
            else
                strSql="select RubricTypeName as ParmName from PaperInfo where ID=@PaperID";

			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
						
			SqlConnection Conn = new SqlConnection(strConn);  
			Conn.Open();    
			SqlCommand Cmdg=new SqlCommand(strSql,Conn);        
			Cmdg.Parameters.AddWithValue("@Type", strType ?? "");
			Cmdg.Parameters.AddWithValue("@PaperID", strPaperID ?? "");
			SqlDataReader dr= Cmdg.ExecuteReader(CommandBehavior.CloseConnection);
			if (dr.Read())
				strInfo=dr["ParmName"].ToString();
			dr.Close();          
			Cmdg.Dispose();     
			Conn.Close();     
			Conn.Dispose(); 

            // In the system-wide case, an empty or missing name falls back to the built-in labels
            // for A to J, and an unlisted type returns an empty string.
            if (strPaperID == "0")
            {
                if (strInfo.Trim() == "")
                {
                    switch (strType)
                    {
                        case "A": strInfo = "单选题"; break;
                        case "B": strInfo = "多选题"; break;
                        case "C": strInfo = "判断题"; break;
                        case "D": strInfo = "填空题"; break;
                        case "E": strInfo = "简答题"; break;
                        case "F": strInfo = "作文题"; break;
                        case "G": strInfo = "论述题"; break;
                        case "H": strInfo = "分析题"; break;
                        case "I": strInfo = "操作题"; break;
                        case "J": strInfo = "综合题"; break;
                    }
                }
            }
            else
            {
                // Letters A to J select slots 0 to 9 of the paper's list, trimmed: "S1#S2#S3" with
                // type "B" returns "S2". A list with fewer slots than the letter needs throws
                // IndexOutOfRangeException. A missing paper yields a single empty slot, and an
                // unlisted letter returns the whole unsplit list.
                string[] strTmp = strInfo.Split('#');
                switch (strType)
                {
                    case "A": strInfo = strTmp[0].Trim(); break;
                    case "B": strInfo = strTmp[1].Trim(); break;
                    case "C": strInfo = strTmp[2].Trim(); break;
                    case "D": strInfo = strTmp[3].Trim(); break;
                    case "E": strInfo = strTmp[4].Trim(); break;
                    case "F": strInfo = strTmp[5].Trim(); break;
                    case "G": strInfo = strTmp[6].Trim(); break;
                    case "H": strInfo = strTmp[7].Trim(); break;
                    case "I": strInfo = strTmp[8].Trim(); break;
                    case "J": strInfo = strTmp[9].Trim(); break;

                }
            }
			return strInfo;
		}
		#endregion


		#region  检查（扣取）用户的会员点数
        /// <summary>
        /// 判断会员等级权限问题
        /// </summary>
        /// <param name="strUserCode">string 用户编码</param>
        /// <returns></returns>
        public bool OpertionMemberFen(string strUserCode, int intFen)
        {
            bool blnTmp = false;
            string strTmp = "";
            // Joins the user to the MemberLevel row named by UserMember: LevelRemove picks the
            // charging mode and RemoveValue holds its parameter. If no user matches, the method
            // returns false.
            string strSql = "select b.LevelRemove,b.RemoveValue,a.UserFen,a.UpdateTime from UserInfo a,MemberLevel b where a.UserMember=b.ID and a.UserCode=@UserCode";

            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            SqlConnection Conn = new SqlConnection(strConn);
            Conn.Open();
            SqlCommand Cmdg = new SqlCommand(strSql, Conn);
            Cmdg.Parameters.AddWithValue("@UserCode", strUserCode ?? "");
            SqlDataReader dr = Cmdg.ExecuteReader(CommandBehavior.CloseConnection);

            double dbTmp;

            if (dr.Read())
            {
                strTmp = dr["LevelRemove"].ToString();

                switch (strTmp)
                {
                    //优惠模式
                    case "B":
                        // Mode B charges the fixed RemoveValue on each call. With UserFen 50 and
                        // RemoveValue 10, the balance becomes 40 and the result is true; with
                        // UserFen 5, nothing changes and the result is false. The update runs
                        // through ExecuteSql on a second connection while this reader is still
                        // open.
                        if (Convert.ToInt32(dr["UserFen"].ToString()) >= Convert.ToInt32(dr["RemoveValue"].ToString()))
                        {
                            this.ExecuteSql("update UserInfo set UserFen=UserFen-" + Convert.ToInt32(dr["RemoveValue"].ToString()) + " where UserCode='" + EscapeSql(strUserCode) + "'");
                            blnTmp = true;
                        }
                        else
                            blnTmp = false;
                        break;
                    //时间期限
                    case "C":

                        // Mode C treats RemoveValue as a number of days after UpdateTime, with an
                        // empty value or NULL counted as 0 days. With RemoveValue 30, the user
                        // passes until 30 days after UpdateTime. After that, UserFen is set to 0
                        // and false is returned.
                        if (dr["RemoveValue"].ToString() == "")
                            dbTmp = 0;
                        else
                            dbTmp = Convert.ToDouble(dr["RemoveValue"].ToString());

                        if (DateTime.Now > Convert.ToDateTime(dr["UpdateTime"].ToString()).AddDays(dbTmp))
                        {
                            this.ExecuteSql("update UserInfo set UserFen=0 where UserCode='" + EscapeSql(strUserCode) + "'");
                            blnTmp = false;
                        }
                        else
                            blnTmp = true;
                        break;

                    //计件
                    case "D":
                        // Mode D charges the caller's intFen instead of a fixed amount. UserFen 12
                        // with intFen 5 leaves 7 and returns true; UserFen 3 returns false and
                        // leaves the balance unchanged.
                        if (Convert.ToInt32(dr["UserFen"].ToString()) >= intFen)
                        {
                            this.ExecuteSql("update UserInfo set UserFen=UserFen-" + intFen + " where UserCode='" + EscapeSql(strUserCode) + "'");
                            blnTmp = true;
                        }
                        else
                            blnTmp = false;
                        break;
                    // Any other LevelRemove code, including an empty one, returns true without
                    // charging.
                    default:
                        blnTmp = true;
                        break;
                }
            }

            dr.Close();
            Cmdg.Dispose();
            Conn.Close();
            Conn.Dispose();

            return blnTmp;
        }
        #endregion


		/// <summary>
		/// 加入固定考试试卷
		/// </summary>
		/// <param name="strUserCode"></param>
		public void AddUserPaper(string strUserCode)
		{
			string strSql="";
			string strConn="";

			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
						
			SqlConnection Conn = new SqlConnection(strConn);  
			Conn.Open();    
			// Each paper flagged LastJoin='Y' is added for the user. GetValues and ExecuteSql use
			// their own connections, so they work while this reader is open.
			SqlCommand Cmdg=new SqlCommand("select ID,PaperStatus from PaperInfo where LastJoin='Y'",Conn);        
			SqlDataReader dr= Cmdg.ExecuteReader(CommandBehavior.CloseConnection);
            
			while(dr.Read())
			{             
				// An empty result means the user has no ExamUser row for this paper, so repeated
				// calls do not add it twice.
				if(this.GetValues("select PaperID from ExamUser where UserCode='"+EscapeSql(strUserCode)+"' and PaperID="+dr["ID"].ToString(),"PaperID")=="")
				{
				
					strSql="";				
					// One batch copies the paper header into ExamUser with score '0', ExamType
					// taken from PaperStatus and Flag 'A'. It then copies the paper's PaperDataTmp
					// rows into PaperData for this user, with SortInfo set to ten "ID" entries
					// separated by '#'.
					strSql=strSql+"Insert into ExamUser(UserCode,PaperID,ExamName,Subject,GetCountFen,ExamType,Flag) select '";
					strSql=strSql+EscapeSql(strUserCode)+"',"+dr["ID"].ToString()+",ExamName,SubjectName,'0','"+dr["PaperStatus"].ToString()+"','A' from PaperInfo where ID="+dr["ID"].ToString();
			
					strSql=strSql+";Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) ";
					strSql=strSql+" select PaperID,'"+EscapeSql(strUserCode)+"' as UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,'ID#ID#ID#ID#ID#ID#ID#ID#ID#ID' as SortInfo from PaperDataTmp where PaperID="+dr["ID"].ToString();

					this.ExecuteSql(strSql);
				}

			}            
			Cmdg.Dispose();        
			dr.Close();
			Conn.Close();            
			Conn.Dispose(); 
		}

        /// <summary>
        /// 加入固定作业试卷
        /// </summary>
        /// <param name="strUserCode"></param>
        public void AddUserWorkPaper(string strUserCode)
        {
            string strSql = "";
            string strConn = "";

            strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

            SqlConnection Conn = new SqlConnection(strConn);
            Conn.Open();
            // Same flow as AddUserPaper, applied to work papers.
            SqlCommand Cmdg = new SqlCommand("select ID from WorkPaperInfo where LastJoin='Y'", Conn);
            SqlDataReader dr = Cmdg.ExecuteReader(CommandBehavior.CloseConnection);

            while (dr.Read())
            {
                if (this.GetValues("select PaperID from WorkExamUser where UserCode='" + EscapeSql(strUserCode) + "' and PaperID=" + dr["ID"].ToString(), "PaperID") == "")
                {

                    strSql = "";
                    // Adds the WorkExamUser row with score '0', Flag 'A' and an empty LoginIP and
                    // LastDate. It then copies the WorkPaperData rows with an empty UserCode,
                    // which serve as the paper's template, to this user, keeping their SortInfo.
                    strSql = strSql + "Insert into WorkExamUser(UserCode,PaperID,ExamName,SubjectName,GetCountFen,Flag,LoginIP,LastDate) select '";
                    strSql = strSql + EscapeSql(strUserCode) + "'," + dr["ID"].ToString() + ",ExamName,SubjectName,'0','A','','' from WorkPaperInfo where ID=" + dr["ID"].ToString();

                    strSql = strSql + ";Insert into WorkPaperData(PaperID,UserCode,RubricS,SortInfo) ";
                    strSql = strSql + " select PaperID,'" + EscapeSql(strUserCode) + "' as UserCode,RubricS,SortInfo from WorkPaperData where UserCode='' and PaperID=" + dr["ID"].ToString();

                    this.ExecuteSql(strSql);
                }
            }
            Cmdg.Dispose();
            dr.Close();
            Conn.Close();
            Conn.Dispose();
        }

		#region 下拉列表框动态填充数据

		/// <summary>
		/// 下拉列表框动态填充数据(按目录)
		/// </summary>
		/// <param name="DDLTmp">ListControl 需要数据绑定的列表框</param>
		/// <param name="strFlag">所属目录(0 所有 1 获取本目录及下级目录)</param>
        public void GetType(DropDownList DDLTmp, string strFlag, string strUserCode, string Right)
        {
            DDLTmp.Items.Clear();
            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

            string strSql = "Select ID,TypeName From TypeList Where  Flag=@Flag ";
            SqlConnection Conn = new SqlConnection(strConn);
            Conn.Open();

            // Right picks the filter for top-level types (UpID=0). "Y" lists all of them. "B"
            // lists types the user entered or whose BrowUserCode list names the user or the
            // literal 所有人员 entry. "N" does the same against EditUserCode. Any other value keeps
            // the query above, which has no UpID filter, so every type with that Flag is listed at
            // the top level.
            switch (Right)
            {
                case "Y":
                    strSql = "Select ID,TypeName From TypeList Where  Flag=@Flag and UpID=0 order by ID ";
                    break;
                case "B":
                    // Here the column is not wrapped in commas, so a stored list matches only when
                    // it starts and ends with a comma, as in ",u1,u2,".
                    strSql = "Select ID,TypeName From TypeList Where  Flag=@Flag and UpID=0 and (InputUser=@UserCode or BrowUserCode like '%,' + @UserCode + ',%' or BrowUserCode like '%,所有人员,%') order by ID";
                    break;
                case "N":
                    strSql = "Select ID,TypeName From TypeList Where  Flag=@Flag and UpID=0 and(InputUser=@UserCode or EditUserCode like  '%,' + @UserCode + ',%' or  EditUserCode like'%,所有人员,%') order by ID ";
                    break;
            }

            SqlCommand sqlComm = new SqlCommand(strSql, Conn);
            sqlComm.Parameters.AddWithValue("@Flag", strFlag ?? "");
            sqlComm.Parameters.AddWithValue("@UserCode", strUserCode ?? "");
            SqlDataReader dr = sqlComm.ExecuteReader(CommandBehavior.CloseConnection);

            while (dr.Read())
            {
                ListItem objItem = new ListItem(dr["TypeName"].ToString(), dr["ID"].ToString());
                DDLTmp.Items.Add(objItem);

                //显示该目录子目录
                ShowChildType(DDLTmp, Convert.ToInt32(dr["ID"].ToString()), strFlag, strUserCode, Right, 1);
            }

            dr.Close();
            sqlComm.Dispose();
            Conn.Close();
            Conn.Dispose();
        }

        /// <summary>
        /// 显示子目录
        /// </summary>
        /// <param name="DDLTmp">ListControl 下拉列表框</param>
        /// <param name="intFolderID">string 目录ID</param>
        /// <param name="Leavel">int 目录级别</param>
        private void ShowChildType(DropDownList DDLTmp, int intFolderID, string strFlag, string strUserCode, string Right, int Leavel)
        {
            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];

            //设置数据库连接，打开连接
            string strSql = "Select ID,TypeName From TypeList Where  Flag=@Flag and UPID=" + intFolderID;
            SqlConnection Conn = new SqlConnection(strConn);
            Conn.Open();

            // The same Right filter applies at every level, so a permitted type under a parent the
            // user cannot see is never reached. intFolderID is an int, so concatenating it into
            // the SQL inserts only digits.
            switch (Right)
            {
                case "Y":
                    strSql = "select ID,TypeName from TypeList where Flag=@Flag and UPID=" + intFolderID + "  order by ID ";
                    break;
                case "B":
                    strSql = "Select ID,TypeName From TypeList Where  Flag=@Flag and UPID=" + intFolderID + " and (InputUser=@UserCode or BrowUserCode like '%,' + @UserCode + ',%' or BrowUserCode like '%,所有人员,%') order by ID";
                    break;
                case "N":
                    strSql = "select ID,TypeName from TypeList where Flag=@Flag and UPID=" + intFolderID + " and(InputUser=@UserCode or EditUserCode like  '%,' + @UserCode + ',%'  or EditUserCode like'%,所有人员,%') order by ID ";
                    break;
            }

            SqlCommand sqlComm = new SqlCommand(strSql, Conn);
            sqlComm.Parameters.AddWithValue("@Flag", strFlag ?? "");
            sqlComm.Parameters.AddWithValue("@UserCode", strUserCode ?? "");
            SqlDataReader dr = sqlComm.ExecuteReader();
            string strTmp;

            while (dr.Read())
            {
                strTmp = "";
                // The indent and trimmed label follow the same rule as ShowChildDept.
                for (int i = 0; i < Leavel; i++)
                {
                    if (i < Leavel - 1)
                        strTmp = strTmp + "│";
                    else
                        strTmp = strTmp + "├";
                }

                strTmp = strTmp + dr["TypeName"].ToString();
                ListItem objItem = new ListItem(strTmp.Trim(), dr["ID"].ToString());
                DDLTmp.Items.Add(objItem);
                strTmp = "";
                ShowChildType(DDLTmp, Convert.ToInt32(dr["ID"].ToString()), strFlag, strUserCode, Right, Leavel + 1);
            }

            dr.Close();
            sqlComm.Dispose();
            Conn.Close();
            Conn.Dispose();
        }
		#endregion

		#region 返回DataView
		/// <summary>
		/// 底层数据库操作函数(返回DataView)
		/// </summary>
		/// <param name="strSql">strSql 执行的Sql语句</param>
		/// <returns>结果集(DataView)的集合 DataView</returns>
		public DataView RetrunDataView(string strSql)
		{
			string strConn="";

			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection sqlConn1 = new SqlConnection(strConn);                 			
			// SqlDataAdapter.Fill opens a closed connection itself and closes it again when done.
			// The first result set goes into table "DataInfo"; any further result sets go to
			// DataInfo1 and so on and are not returned.
			SqlDataAdapter sqlExec=new SqlDataAdapter(strSql,sqlConn1);			
			DataSet ds=new DataSet();
			sqlExec.Fill(ds,"DataInfo");
			sqlExec.Dispose();
			sqlConn1.Dispose();
			// Returns the table's DefaultView. An empty result gives a view with the query's
			// columns and no rows.
			return ds.Tables["DataInfo"].DefaultView;
		}

		#endregion

		#region 下拉列表框动态填充数据(科目)

		/// <summary>
		/// 下拉列表框动态填充数据(按目录)
		/// </summary>
		/// <param name="DDLTmp">ListControl 需要数据绑定的列表框</param>
		/// <param name="intSubjectID">科目ID</param>
		public void GetItem(DropDownList DDLTmp,int intSubjectID)
		{
			string strConn="";
			
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			
			//创建SQL语句
			string strSql;	
			// Top-level items of the subject (UPID=0), in SortInfo and then ID order. DDLTmp is
			// not cleared first, so any entries the caller already added stay ahead of these.
			strSql="Select ID,ItemName From BookItem Where UPID=0 and SubjectID="+intSubjectID+" order by SortInfo,ID";
			//设置数据库连接，打开连接

			SqlConnection Conn = new SqlConnection(strConn); 
			Conn.Open();
			SqlCommand sqlComm=new SqlCommand(strSql,Conn);
			SqlDataReader dr= sqlComm.ExecuteReader(CommandBehavior.CloseConnection);
            			
			while(dr.Read()) 
			{
                ListItem objItem=new ListItem(dr["ItemName"].ToString() ,dr["ID"].ToString());
				DDLTmp.Items.Add(objItem);

				//显示该目录子目录
				ShowChildItem(DDLTmp,Convert.ToInt32(dr["ID"].ToString()),intSubjectID,1);
			}
       
			dr.Close();
			sqlComm.Dispose();     
			Conn.Close();     
			Conn.Dispose(); 
		}

		/// <summary>
		/// 显示子目录
		/// </summary>
		/// <param name="DDLTmp">ListControl 下拉列表框</param>
		/// <param name="intUPID">int 目录ID</param>
		/// <param name="Leavel">int 目录级别</param>
		private void ShowChildItem(DropDownList DDLTmp, int intUPID,int intSubjectID, int Leavel)
		{
			string strTmp;

			string strConn="";
			strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];

			//创建SQL语句
			string strSql;

			//设置数据库连接，打开连接
			strSql="Select ID,ItemName From BookItem Where UPID="+intUPID+" and SubjectID="+intSubjectID+" order by SortInfo,ID";
			SqlConnection Conn = new SqlConnection(strConn); 
			Conn.Open();
			SqlCommand sqlComm=new SqlCommand(strSql,Conn);
			// Children must belong to the same subject as their parent. Each level opens its own
			// connection while the caller's reader is open, and the indent and trimmed label
			// follow the same rule as the other tree lists.
			SqlDataReader dr= sqlComm.ExecuteReader();
			while(dr.Read()) 
			{
				strTmp="";
				for(int i=0;i<Leavel;i++)
				{
					if(i<Leavel-1)
						strTmp= strTmp +"│";                           
					else
						strTmp= strTmp +"├";
				}

				strTmp=strTmp + dr["ItemName"].ToString();
                ListItem objItem = new ListItem(strTmp.Trim(), dr["ID"].ToString());
				DDLTmp.Items.Add(objItem);
				strTmp="";
				ShowChildItem(DDLTmp,Convert.ToInt32(dr["ID"].ToString()),intSubjectID,Leavel+1);
			}
            
			dr.Close();
			sqlComm.Dispose();     
			Conn.Close();     
			Conn.Dispose(); 
		}
		#endregion
	

	}
}
