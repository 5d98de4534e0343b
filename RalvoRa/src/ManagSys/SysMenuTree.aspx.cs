/*
 * Builds a two-level menu tree for users whose ManagMenu power is exactly "Y". The tree has one
 * root node, one node per MainMenu row in MenuSort order, and under each node the ChildMenu rows
 * whose UPID equals that row's ID. Each menu node links to ManagMenuInfo.aspx with Type M or C and
 * the row ID, and opens in the SysMenuMain frame. The tree is built only on the first request; a
 * missing or empty user-code cookie redirects the top window to Index.htm.
 */
namespace RalvoRa.ManagSys
{
    using System;
    using Microsoft.Web.UI.WebControls;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Web;

    /// <summary>
    /// 系统菜单树
    /// </summary>
    public class SysMenuTree : System.Web.UI.Page
    {
        private PublicFun objFun = new PublicFun();
        private System.Web.HttpCookie myUserCode = null;
        private System.Web.HttpCookie myUserName = null;
        private System.Web.HttpCookie myUserSex = null;
        private System.Web.HttpCookie myDeptID = null;
        private System.Web.HttpCookie myUserStyle = null;
        protected Microsoft.Web.UI.WebControls.TreeView TreeViewMenu;
        /// <summary>
        /// Compared untrimmed against "Y" in Page_Load, so a padded value counts as no power.
        /// </summary>
        private string strPower = "N";

        private void Page_Load(object sender, System.EventArgs e)
        {

            // Each field ends up as the request's cookie, or null when it was not sent.
            myUserCode = new HttpCookie("ExamUserCode");
            myUserCode = Request.Cookies["ExamUserCode"];
            myUserName = new HttpCookie("ExamUserName");
            myUserName = Request.Cookies["ExamUserName"];
            myDeptID = new HttpCookie("ExamDeptID");
            myDeptID = Request.Cookies["ExamDeptID"];
            myUserStyle = new HttpCookie("ExamUserStyleInfo");
            myUserStyle = Request.Cookies["ExamUserStyleInfo"];
            myUserSex = new HttpCookie("ExamUserSex");
            myUserSex = Request.Cookies["ExamUserSex"];


            // Response.End stops the request after the redirect script is written.
            if (myUserCode == null || myUserCode.Value == "")
            {
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

                // Quotes are doubled before the decoded user code is placed inside the SQL
                // literal.
                strPower = objFun.GetValues("select ManagMenu from UserPower where UserCode='" + myUserCode.Value.Replace("'", "''") + "'", "ManagMenu");

                if (!Page.IsPostBack)
                {
                    if (strPower == "Y")
                    {
                        // Cleared before building so the main menu nodes are added only once.
                        TreeViewMenu.Nodes.Clear();
                        LoadMainTreeNode();
                    }
                    else
                    {
                        if (myUserStyle.Value == "Y")
                            Response.Write("<script>alert('" + objFun.ConvertGBBig("系统菜单管理权限暂未开放") + "！')</script>");
                        else
                            Response.Write("<script>alert('系统菜单管理权限暂未开放！')</script>");
                    }
                }
            }
        }
        //加载主菜单函数
        private void LoadMainTreeNode()
        {
            // The root gets ID "0" and NodeData "Sys" to set it apart from "M" and "C" nodes; it
            // has no NavigateUrl, so clicking it opens no page.
            TreeNode rootNode = new TreeNode();
            rootNode.ID = "0";
            rootNode.Text = "系统菜单信息管理";
            if (myUserStyle.Value == "Y") rootNode.Text = objFun.ConvertGBBig(rootNode.Text);
            rootNode.NodeData = "Sys";
            rootNode.Expanded = true;
            TreeViewMenu.Nodes.Add(rootNode);

            string strCmd = "select * from MainMenu  order by MenuSort";
            string ConnectionString = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(ConnectionString);
            SqlCommand myCommand = new SqlCommand(strCmd, conn);

            conn.Open();
            // This reader stays open while LoadChildTreeNode runs for each row, and that method
            // opens its own connection. Each main menu therefore costs one extra connection and
            // query.
            SqlDataReader reader = myCommand.ExecuteReader();

            TreeNode primaryNode;
            while (reader.Read())
            {
                primaryNode = new TreeNode();
                primaryNode.ID = reader["ID"].ToString();
                primaryNode.Text = reader["MenuTitle"].ToString();
                primaryNode.NodeData = "M";
                primaryNode.NavigateUrl = "ManagMenuInfo.aspx?Type=M&ID=" + primaryNode.ID;
                primaryNode.Target = "SysMenuMain";
                rootNode.Nodes.Add(primaryNode);
                // Called right after the main node is added, so that node's children appear
                // beneath it in the same MenuSort order.
                LoadChildTreeNode(reader["ID"].ToString(), primaryNode);
            }
            reader.Close();
            myCommand.Dispose();
            conn.Close();
            conn.Dispose();
        }
        //加载子菜单函数
        private void LoadChildTreeNode(string strID, TreeNode tmpNode)
        {
            // The parent ID is bound as a parameter, not joined into the SQL text.
            string strCmd = "select * from ChildMenu where UPID=@UPID order by MenuSort";
            string ConnectionString = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn = new SqlConnection(ConnectionString);
            SqlCommand myCommand = new SqlCommand(strCmd, conn);
            myCommand.Parameters.Add(new SqlParameter("@UPID", strID));

            conn.Open();
            SqlDataReader reader = myCommand.ExecuteReader();

            TreeNode childNode;
            while (reader.Read())
            {
                childNode = new TreeNode();
                childNode.ID = reader["ID"].ToString();
                childNode.Text = reader["MenuTitle"].ToString();
                childNode.NodeData = "C";
                childNode.NavigateUrl = "ManagMenuInfo.aspx?Type=C&ID=" + childNode.ID;
                childNode.Target = "SysMenuMain";
                // Children get no nodes of their own, so the tree stops at root, main and child
                // levels.
                tmpNode.Nodes.Add(childNode);
            }
            reader.Close();
            myCommand.Dispose();
            conn.Close();
            conn.Dispose();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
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
        #endregion
    }
}
