/*
 * Builds an HTML report of user counts per department, split by worker category, and writes it
 * into labTableInfo as raw table rows. Page_Load picks a root department: level "C" starts at 0,
 * and any other level starts at the requested DeptID. It renders one block for that root and then
 * one block for each of the root's direct child departments. LoadInfo writes each block's header,
 * with one column per 'Worker' entry in SysParmInfo. LoadDeptCount fills that block with one row
 * per child of the block's department, with counts in the same column order.
 */
namespace RalvoRa.ManagSys
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    public class FrmShowCountUser : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label labTitle;
        protected System.Web.UI.WebControls.Label labTableInfo;
        string strDeptID = "0";
        string strLevel="";
        string strUPID = "0";
        PublicFun objFun=new PublicFun();
		private void Page_Load(object sender, System.EventArgs e)
		{	
			//取参数
			strDeptID = Convert.ToInt32(Request["DeptID"]).ToString();
			// UserLevel must be present in the request, or ToString throws before any output is
			// built.
			strLevel = Request["UserLevel"].ToString();
            if(!IsPostBack)
            {
                if(strLevel=="C")
                {
                    LoadInfo("0","单位总表","0");
                    // strUPID decides which departments the loop below treats as direct children
                    // of the root.
                    strUPID="0";
                }
                else
                {
                    LoadInfo(strDeptID, objFun.GetValues("select DeptName from DeptInfo where ID="+strDeptID, "DeptName"), strDeptID);
                    strUPID=strDeptID;
                }
				string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
				SqlConnection myConn=new SqlConnection(strConn );
				myConn.Open();
				// Each child of the root, in SortInfo order, gets its own block listing that
				// child's own subdepartments.
				SqlCommand myCmd=new SqlCommand("select ID,DeptName from DeptInfo where UPID="+strUPID+" order by SortInfo",myConn);
				// CloseConnection ties the connection's lifetime to the reader, so closing the
				// reader also closes myConn.
				SqlDataReader myReader=myCmd.ExecuteReader(CommandBehavior.CloseConnection);
				while (myReader.Read())
				{
					//加载下级部门人数
					LoadInfo(myReader["ID"].ToString(),myReader["DeptName"].ToString(),"1");
				}				
				myReader.Close();
				myConn.Close();
				myConn.Dispose();
            }   
		}
        /// <summary>
        /// Appends one block: a caption with strDeptName, then a bordered table whose header holds
        /// a sequence column, a name column and one column per Worker parameter.
        /// </summary>
        private void LoadInfo(string intDeptID,string strDeptName,string strUP)
        {
          
            string strBody="";
            strBody="<tr>";
            strBody+="<td>";
            strBody+="<TABLE cellSpacing='0' cellPadding='0' width='100%' align='center' border='0'>";
            strBody+="<tr>";
            strBody+="<td width='50%'>单位：("+strDeptName+")</td>";
            strBody+="</tr>";
            strBody+="<tr>";
            strBody+="<td>";
            strBody+="<TABLE cellSpacing='0' cellPadding='0' width='100%' align='center' border='1' bordercolor='#000000' bordercolordark='#ffffff' bordercolorlight='#000000'>";
            strBody+="<tr>";
            strBody+="<td align='center' width=30>序号</td>";
            strBody+="<td align='center'>单位/部门名称</td>";
            string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn );
			myConn.Open();
			// Uses the same query and ID ordering as LoadDeptCount, so each count cell lines up
			// under its category header.
			SqlCommand myCmd=new SqlCommand("select ParmName from SysParmInfo where ParmMemo='Worker' order by ID",myConn);
			SqlDataReader myReader=myCmd.ExecuteReader(CommandBehavior.CloseConnection);
			while (myReader.Read())
			{
                strBody+="<td align='center'>"+myReader["ParmName"].ToString()+"</td>";
			}				
			myReader.Close();
            myCmd.Dispose();
            myConn.Close();
            myConn.Dispose();
            strBody+="</tr>";
            strBody+=LoadDeptCount(intDeptID,strUP);
            strBody+="</TABLE>";
            strBody+="</td>";
            strBody+="</tr>";
            strBody+="</TABLE>";
            strBody+="</td>";
            strBody+="</tr>";
            // Appends rather than replaces, so blocks pile up in call order; the short empty row
            // adds space between blocks.
            labTableInfo.Text=labTableInfo.Text+strBody+"<tr height=30><td></td><tr>";
        }
        
        /// <summary>
        /// Returns one row per direct child of intDeptID, numbered from 1 by i. If there are no
        /// children it returns an empty string and the block shows only its header.
        /// </summary>
        private string LoadDeptCount(string intDeptID,string strUP)
        {
            string strResult;
            string strBody="";
            int i=0;
            string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn );
			myConn.Open();
			SqlCommand myCmd=new SqlCommand("select ID,DeptName from DeptInfo where UPID="+intDeptID+"  order by SortInfo",myConn);
			SqlDataReader myReader=myCmd.ExecuteReader(CommandBehavior.CloseConnection);
			while (myReader.Read())
			{
                i++;
                strBody+="<tr>";
                strBody+="<td align='center' width=30>"+i.ToString()+"</td>";
                strBody+="<td align='center'>"+myReader["DeptName"].ToString()+"</td>";
                // A second connection is needed because myReader still holds myConn open while
                // this inner query runs.
                SqlConnection myConn2=new SqlConnection(strConn);
                myConn2.Open();
                SqlCommand myCmd2=new SqlCommand("select ParmName from SysParmInfo where ParmMemo='Worker' order by ID",myConn2);
                SqlDataReader myReader2=myCmd2.ExecuteReader(CommandBehavior.CloseConnection);
                while (myReader2.Read())
                {
                    // Counts users with Flag 'A' and this Worker value whose DeptID satisfies the
                    // condition GetManagDeptID builds for the child's ID. Single quotes are
                    // doubled, so a name such as O'Neil is sent as O''Neil.
                    string intUserCount=objFun.GetValues("select Count(*) as UserCount from UserInfo b where b.Flag='A' and b.Worker='"+myReader2["ParmName"].ToString().Replace("'","''")+"' and b.DeptID in( select b.ID from DeptInfo b where "+objFun.GetManagDeptID(myReader["ID"].ToString())+")", "UserCount");
                    // A blank result from GetValues is shown as 0 instead of an empty cell.
                    if(intUserCount.Trim()=="")intUserCount="0";
		            strBody+="<td align='center'>"+intUserCount.ToString()+"</td>";
                }				
                myReader2.Close();
                myCmd2.Dispose();
                myConn2.Close();
                myConn2.Dispose();
                strBody+="</tr>";
            }	
            myReader.Close();
            myCmd.Dispose();
            myConn.Close();
            myConn.Dispose();
            strResult=strBody;
            return strResult;
        }

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first, so Page_Load is attached to Load before the base
			// initialisation.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
	}
}
