/*
 * Runs as an installer custom action that restores a SQL Server database from a backup in the
 * install folder, places several files, and rewrites the Web.config connection string. Every input
 * comes from Context.Parameters: server, user, pwd, dbname and targetdir. The restore and file
 * copies run first, in their own try block. If any of them throws, Install stops before Web.config
 * is opened.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Xml;
using System.Data.SqlClient;

namespace DBCustomAction
{
	/// <summary>
	/// DBCustomAction 的摘要说明。
	/// </summary>
	[RunInstallerAttribute(true)]
	public class DBCustomAction : System.Configuration.Install.Installer
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DBCustomAction()
		{
			// 该调用是 Windows.Forms 组件设计器所必需的
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 附加功能方法
		/// <summary>
		/// 执行SQL 命令
		/// </summary>
		/// <param name="conn">连接串</param>
		/// <param name="sql">SQL 命令</param>
		private void ExecuteSql(string conn,string DatabaseName,string Sql)
		{
			// Each call opens its own connection and runs one non-query command. The finally block
			// closes the connection whether or not the command throws.
			SqlConnection sqlconn = new SqlConnection(conn);
			SqlCommand cmd = new SqlCommand(Sql, sqlconn);

			sqlconn.Open();
		
			try
			{
				cmd.ExecuteNonQuery();

			}
			finally
			{
				sqlconn.Close();	
			}

		}

		/// <summary>
		/// 将名称转为 SQL 标识符
		/// </summary>
		private static string QuoteName(string name)
		{
			// Doubling every closing bracket keeps the whole name inside one bracketed identifier,
			// so a]b becomes [a]]b]. A null name becomes [].
			return "[" + (name ?? "").Replace("]", "]]") + "]";
		}

		/// <summary>
		/// 转义 SQL 字符串中的单引号
		/// </summary>
		private static string QuoteLiteral(string value)
		{
			// Only doubles single quotes, so O'Brien becomes O''Brien. The caller must add the
			// surrounding quotes itself.
			return (value ?? "").Replace("'", "''");
		}

		#endregion
		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);
			//创建SQL 连接串
			string strConn = null;
			//指向WEB.Config
			FileInfo finfo = null;
			//WEB.CONFIG的XML 文件
			XmlDocument xDoc = null;
			//是否在Xml 中找到包含了SQL 连接串的Add 节点
			bool find = false;
			try
			{

				// CreateDirectory also creates any missing parent folders along the path.
				if(!Directory.Exists("D:\\Program Files\\Microsoft SQL Server\\MSSQL\\Data"))
				{
					Directory.CreateDirectory("D:\\Program Files\\Microsoft SQL Server\\MSSQL\\Data");
				}

				//创建SQL 连接的连接字符串
				strConn = string.Format("data source={0};user id={1};password={2};persist security info=false;packet size=4096",Context.Parameters["server"],Context.Parameters["user"],Context.Parameters["pwd"]);
				//通过连接字符串恢复备份
				ExecuteSql(strConn,Context.Parameters["dbname"],"RESTORE DATABASE "+QuoteName(Context.Parameters["dbname"])+" FROM DISK='"+QuoteLiteral(Context.Parameters["targetdir"])+"/ExamV3'");

				// Passing true for overwrite lets a repeated install replace files already there.
				// File.Copy does not create the bin folder, so it must already exist.
				File.Copy(Context.Parameters["targetdir"] + "/RalvoRa.dll", Context.Parameters["targetdir"]+ "/bin/RalvoRa.dll" ,true);	

				File.Copy(Context.Parameters["targetdir"] + "/eWebEditorAdmin.dll", Context.Parameters["targetdir"]+ "/bin/eWebEditorAdmin.dll" ,true);	
				
				File.Copy(Context.Parameters["targetdir"] + "/eWebEditorControl.dll", Context.Parameters["targetdir"]+ "/bin/eWebEditorControl.dll" ,true);
				
				File.Copy(Context.Parameters["targetdir"] + "/eWebEditorServer.dll", Context.Parameters["targetdir"]+ "/bin/eWebEditorServer.dll" ,true);
				
				// This copy and the next keep the file content but give the copy a new name and
				// extension inside PublicFile.
				File.Copy(Context.Parameters["targetdir"] + "/FrmUserFile.aspx", Context.Parameters["targetdir"]+ "/PublicFile/FrmUserFile.xls" ,true);
				
				File.Copy(Context.Parameters["targetdir"] + "/PaperTemp.aspx", Context.Parameters["targetdir"]+ "/PublicFile/PaperTemp.dot" ,true);

			}
			catch(Exception ex)
			{
				// Rethrowing here ends Install, so Web.config is never changed after a failed
				// restore or copy.
				throw ex;
			}

			try
			{
				#region 创建WEB.Config 中创建SQL 连接
				//创建Fileinfo 获取到Web.Config
				finfo = new FileInfo(Context.Parameters["targetdir"] + "/Web.config");
				//如果不存在则抛出错误
				if(!finfo.Exists)
				{
					throw new InstallException("No find the web.config");
				}
				//创建XMLDocument
				xDoc = new XmlDocument();
				// A null resolver stops the load from fetching any external resources the file
				// refers to.
				xDoc.XmlResolver = null;
				xDoc.Load(finfo.FullName);

				find = false;
				//遍历Document
				foreach(XmlNode node in xDoc["configuration"]["appSettings"])
				{
					//找到包含strConn 的Add Node
					if(node.Name == "add" && node.Attributes.GetNamedItem("key").Value == "strConn")
					{

						XmlNode value = node.Attributes.GetNamedItem("value");
						// Every add node with key strConn is rewritten, not just the first. It
						// uses the same server, user and password as the restore, plus the
						// restored database name.
						value.Value = string.Format("server={0};database={1};uid={2};pwd={3}",Context.Parameters["server"],Context.Parameters["dbname"],Context.Parameters["user"],Context.Parameters["pwd"]);
						find = true;

					}
				}
				//如果没有找到抛出异常
				if(!find) throw new InstallException("web.Config not inculding connString");
				//保存修改后的XML
				xDoc.Save(finfo.FullName);

				#endregion
			}
			catch(Exception ex)
			{
				throw ex;
			}

		}

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
