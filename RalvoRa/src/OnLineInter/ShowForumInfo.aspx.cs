/*
 * Shows one forum topic and its replies and lets the signed-in user post or edit a reply, with
 * pin, unpin and delete of the topic for forum managers. Page_Load reads the user cookies and
 * query values on every request and works out management rights. On the first request only, it
 * localizes the texts, fills the jump list and both grids, and adds one to the topic's read count.
 * labEidtID holds the editing state that the grid command handlers set and that ImgButAdd_Click
 * reads and resets. When the style cookie is "Y", prompts pass through objFun.ConvertGBBig and
 * images come from the BigImg folders.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace RalvoRa.OnLineInter
{
	public class ShowForumInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Image ImgBrowForum;
		protected System.Web.UI.WebControls.Image ImgForumType;
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.DropDownList DDLJumpForum;
		protected System.Web.UI.WebControls.ImageButton ImgButSetTop;
		protected System.Web.UI.WebControls.ImageButton ImgButSetUnTop;
		protected System.Web.UI.WebControls.ImageButton ImgButDel;
		protected System.Web.UI.WebControls.ImageButton ImgButReturn;
		protected System.Web.UI.WebControls.DataGrid DataGridForum;
		protected System.Web.UI.WebControls.DataGrid DataGridRestore;
		protected System.Web.UI.WebControls.TextBox txtRestoreTitle;
		protected System.Web.UI.WebControls.CheckBox CheckAnony;
		protected System.Web.UI.WebControls.ImageButton ImgButAdd;
		protected System.Web.UI.WebControls.Label labWriteWTip;
		protected System.Web.UI.WebControls.Label labTitleWTip;
		protected System.Web.UI.WebControls.ImageButton ImgButBReturn;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtRestoreContent;
		protected System.Web.UI.WebControls.Label labBKInfo;
		/// <summary>
		/// Holds "0" while the reply form makes a new reply, or the ID of the row being edited. A
		/// label keeps its text across postbacks, so it carries this state between the grid click
		/// and the save.
		/// </summary>
		protected System.Web.UI.WebControls.Label labEidtID;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		/// <summary>
		/// Request cookies for the current user, read again in each Page_Load; they may be null
		/// when the browser did not send them.
		/// </summary>
		private HttpCookie myUserCode=null;
		private HttpCookie myUserName=null;
		private HttpCookie myUserSex=null;
		private HttpCookie myDeptID=null;
		private HttpCookie myUserStyle=null;
		/// <summary>
		/// Shared helper for single-value queries, SQL execution and ConvertGBBig text conversion.
		/// </summary>
		private RalvoRa.PublicFun objFun=new PublicFun();
		/// <summary>
		/// Forum type ID from the "UPID" query value; it selects the breadcrumb, tip, anonymity
		/// rule and the list page used for redirects.
		/// </summary>
		protected int intUPID=0;
		/// <summary>
		/// Topic ID from the "ID" query value; replies are the ForumList rows whose UPID equals it.
		/// </summary>
		private int intID=0;
		/// <summary>
		/// Becomes "Y" when the user's UserPower row grants ManagForum; that and strManager decide
		/// whether the management buttons show.
		/// </summary>
		private string strPower="N";
		/// <summary>
		/// Not blank only when this user is the Manager of the current forum type.
		/// </summary>
		private string strManager="";
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			//Get Cookie
			myUserCode=new HttpCookie("ExamUserCode");
			// The new cookie object is replaced at once by the request cookie, which is null if
			// the browser did not send it.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];
			// Convert.ToInt32 gives 0 when the query value is absent and throws on text that is
			// not a number, so a bare URL loads ID 0.
			intUPID=System.Convert.ToInt32(Request["UPID"]);
			intID=System.Convert.ToInt32(Request["ID"]);
			//非法操作判断
			if (myUserCode==null||myUserCode.Value=="")
			{Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");Response.End();}
			else
			{
				// Only the user-code cookie is checked above; the other four are expected to
				// arrive alongside it, as each is dereferenced here.
				myUserCode.Value=Server.UrlDecode(myUserCode.Value);	
				myUserName.Value=Server.UrlDecode(myUserName.Value);
				myDeptID.Value=Server.UrlDecode(myDeptID.Value);
				myUserSex.Value=Server.UrlDecode(myUserSex.Value);
				myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
				// Doubling single quotes lets the user code sit inside the quoted SQL literals of
				// the next two queries.
				string strUserCodeSql=myUserCode.Value.Replace("'","''");
				strPower=objFun.GetValues("select ManagForum from UserPower where UserCode='"+strUserCodeSql+"'","ManagForum");
				strManager=objFun.GetValues("select Manager from ForumType where Manager='"+strUserCodeSql+"' and ID="+intUPID,"Manager");
				// Postbacks skip this block, so the grids rebuild from view state and the read
				// count rises only on the first view.
				if (!IsPostBack)
				{
					labTip.Text="<b><font color=red>论坛公告：</font></b>";
					// Each confirm returns false on Cancel, which stops the image button's
					// postback and so its Click handler.
					ImgButSetTop.Attributes.Add("onclick","javascript:{if(confirm('确定将此主题信息设置置顶？')==false) return false;}");
					ImgButSetUnTop.Attributes.Add("onclick","javascript:{if(confirm('确定将取消此主题信息置顶？')==false) return false;}");
					ImgButDel.Attributes.Add("onclick","javascript:{if(confirm('确定删除此主题信息吗？')==false) return false;}");						
					if (myUserStyle.Value.ToString()=="Y")
					{
						// Adding the same attribute key again replaces the prompts set above with
						// their converted text.
						ImgButSetTop.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定将此主题信息设置置顶")+"？')==false) return false;}");
						ImgButSetUnTop.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定将取消此主题信息置顶")+"？')==false) return false;}");
						ImgButDel.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定删除此主题信息吗")+"？')==false) return false;}");						
						labTip.Text="<b><font color=red>"+objFun.ConvertGBBig("论坛公告")+"：</font></b>";
						ImgBrowForum.ImageUrl="../image/BigImg/Head/ForumBrowB.gif";
						ImgForumType.ImageUrl="../image/BigImg/Head/ForumTypeA.gif";
						labBKInfo.Text=objFun.ConvertGBBig(labBKInfo.Text);
						ImgButSetTop.ImageUrl="../image/BigImg/button/butForumSetTop.gif";
						ImgButSetUnTop.ImageUrl="../image/BigImg/button/butForumunSetTop.gif";
						ImgButDel.ImageUrl="../image/BigImg/button/butDel.gif";
						ImgButReturn.ImageUrl="../image/BigImg/button/butReturn.gif";
						ImgButAdd.ImageUrl="../image/BigImg/button/butAdd.gif";
						ImgButBReturn.ImageUrl="../image/BigImg/button/butReturn.gif";
						CheckAnony.Text=objFun.ConvertGBBig(CheckAnony.Text);
						labWriteWTip.Text=objFun.ConvertGBBig(labWriteWTip.Text);
						labTitleWTip.Text=objFun.ConvertGBBig(labTitleWTip.Text);
					}
					// Appends the forum type name after an arrow to the breadcrumb text that the
					// markup already holds.
					labBKInfo.Text=labBKInfo.Text+"→"+objFun.GetValues("select TypeName from ForumType  where ID="+intUPID,"TypeName");
					labTip.Text=labTip.Text+objFun.GetValues("select TipInfo from ForumType where ID="+intUPID,"TipInfo");
					LoadType();
					LoadInfo();
					// Runs after LoadInfo, so the count shown on this first view is the value
					// before the increment.
					objFun.ExecuteSql("update ForumList set ReadNum=ReadNum+1 where ID="+intID);
					// Anonymous replies are allowed only when the forum type's IsAnony is "Y";
					// otherwise the checkbox stays disabled.
					if (objFun.GetValues("select IsAnony from ForumType where ID="+intUPID,"IsAnony")=="Y")
						CheckAnony.Enabled=true;
					else
						CheckAnony.Enabled=false;
					// Pin, unpin and delete show for holders of ManagForum power or for this
					// forum's manager; everyone else sees none of the three.
					if (strPower!="Y"&&strManager.Trim()=="")
					{
						ImgButSetTop.Visible=false;
						ImgButSetUnTop.Visible=false;
						ImgButDel.Visible=false;						
					}
					else
					{
						ImgButSetTop.Visible=true;
						ImgButSetUnTop.Visible=true;
						ImgButDel.Visible=true;						
					}
				}
			}
		}

		/// <summary>
		/// Binds every forum type, ordered by ID, into the jump list and then appends a prompt item
		/// with value "0".
		/// </summary>
		private void LoadType()
		{
			string strConn =System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			
			//创建一个datasetcommand
			SqlDataAdapter objAdapter = new SqlDataAdapter("select ID,TypeName from ForumType order by ID ", objConn);
			//创建一个新的dataset
			DataSet objSet = new DataSet();
			//填充数据
			objAdapter.Fill(objSet,"ForumType");
			//绑定数据
			DDLJumpForum.DataTextField="TypeName";
			DDLJumpForum.DataValueField="ID";
			// The adapter opens and closes the connection itself during Fill, so no explicit Open
			// is needed here.
			DDLJumpForum.DataSource=objSet.Tables["ForumType"].DefaultView;
			DDLJumpForum.DataBind();
			objAdapter.Dispose();
			objSet.Dispose();
			objConn.Dispose();
			string strTip="跳转论坛至";
			if (myUserStyle.Value.ToString()=="Y")
				strTip=objFun.ConvertGBBig(strTip);
			// The prompt is added after DataBind, so binding does not clear it; its value "0"
			// tells the change handler not to navigate.
			ListItem myListItem=new ListItem(strTip+"......","0");
			DDLJumpForum.Items.Add(myListItem);
			DDLJumpForum.Items.FindByValue("0").Selected=true;
		}
		/// <summary>
		/// Binds the single topic row to DataGridForum, then refreshes the replies so both grids
		/// always show the same moment.
		/// </summary>
		private void LoadInfo()
		{
			string strSql="";
			strSql="select * from ForumList where ID="+intID;
			string strConn =System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			
			//创建一个datasetcommand
			SqlDataAdapter objAdapter = new SqlDataAdapter(strSql, objConn);
			//创建一个新的dataset
			DataSet objSet = new DataSet();
			//填充数据
			objAdapter.Fill(objSet,"ForumList");			
			DataGridForum.DataSource=objSet.Tables["ForumList"].DefaultView;
			DataGridForum.DataBind();
			objAdapter.Dispose();
			objSet.Dispose();
			objConn.Dispose();
			LoadRestoreInfo();
		}
		/// <summary>
		/// Binds every row whose UPID is the topic ID as a reply; with no ORDER BY, rows come in
		/// the order the database returns.
		/// </summary>
		private void LoadRestoreInfo()
		{
			string strSql="";
			strSql="select * from ForumList where UPID="+intID;
			string strConn =System.Configuration.ConfigurationSettings.AppSettings["strConn"];
			SqlConnection objConn = new SqlConnection(strConn);
			
			//创建一个datasetcommand
			SqlDataAdapter objAdapter = new SqlDataAdapter(strSql, objConn);
			//创建一个新的dataset
			DataSet objSet = new DataSet();
			//填充数据
			objAdapter.Fill(objSet,"ForumRestore");			
			DataGridRestore.DataSource=objSet.Tables["ForumRestore"].DefaultView;
			DataGridRestore.DataBind();
			objAdapter.Dispose();
			objSet.Dispose();
			objConn.Dispose();		
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DDLJumpForum.SelectedIndexChanged += new System.EventHandler(this.DDLJumpForum_SelectedIndexChanged);
			this.ImgButSetTop.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButSetTop_Click);
			this.ImgButSetUnTop.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButSetUnTop_Click);
			this.ImgButDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButDel_Click);
			this.ImgButReturn.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButReturn_Click);
			this.DataGridForum.DeleteCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridForum_DeleteCommand);
			this.DataGridForum.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridForum_ItemDataBound);
			this.DataGridRestore.DeleteCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGridRestore_DeleteCommand);
			this.DataGridRestore.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridRestore_ItemDataBound);
			this.ImgButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Saves the reply form: it updates the row named by labEidtID when that is not "0", or
		/// else inserts a new reply under the topic.
		/// </summary>
		private void ImgButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A blank or whitespace-only title saves nothing and only shows an alert, with
			// converted text for style "Y".
			if (txtRestoreTitle.Text.Trim()=="")
				if (myUserStyle.Value.ToString()=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("请输入回复主题")+"！')</script>");
				else
					Response.Write("<script>alert('请输入回复主题！')</script>");
			else
			{
				string strInputUser="";
				// An anonymous reply stores a fixed text as its author, so the owner checks in the
				// ItemDataBound handlers match it only for a user with that same name.
				if (CheckAnony.Checked==true)
					strInputUser="匿名发表";
				else
					strInputUser=myUserName.Value.ToString();
				string strUserImg="";
				// The avatar path depends only on whether the sex cookie equals the given text;
				// any other value, including empty, gives the second image.
				if (myUserSex.Value.ToString()=="男")
					strUserImg="../image/boy.gif";
				else
					strUserImg="../image/gril.gif";
				if (labEidtID.Text!="0")
				{
					// Editing changes only title and content; author, avatar, flag and parent of
					// the row stay as they were.
					string strSql="update ForumList set TitleInfo=@TitleInfo,ContentInfo=@ContentInfo where ID=@ID";
					string strConn =System.Configuration.ConfigurationSettings.AppSettings["strConn"];
					SqlConnection objConn = new SqlConnection(strConn);
					objConn.Open();
					SqlCommand objCmd = new SqlCommand(strSql, objConn); 
					objCmd.Parameters.Add("@ContentInfo",System.Data.SqlDbType.Text).Value=txtRestoreContent.Value;
					objCmd.Parameters.Add("@TitleInfo",System.Data.SqlDbType.VarChar,100).Value=txtRestoreTitle.Text;			
					objCmd.Parameters.Add("@ID",System.Data.SqlDbType.Int).Value=System.Convert.ToInt32(labEidtID.Text);
					objCmd.ExecuteNonQuery();
					objCmd.Dispose();
					objConn.Close();
					objConn.Dispose();
				}
				else
				{
					// A new reply gets ReadNum 0, TypeID 0, Flag "A" and UPID set to the topic ID,
					// which is how LoadRestoreInfo finds it.
					string strSql="insert into ForumList(TitleInfo,ContentInfo,ReadNum,UserImg,InputUser,TypeID,UPID,Flag)";
					strSql=strSql+" values(@TitleInfo,@ContentInfo,@ReadNum,@UserImg,@InputUser,@TypeID,@UPID,@Flag)";
					string strConn =System.Configuration.ConfigurationSettings.AppSettings["strConn"];
					SqlConnection objConn = new SqlConnection(strConn);
					objConn.Open();
					SqlCommand objCmd = new SqlCommand(strSql, objConn); 
					objCmd.Parameters.Add("@ContentInfo",System.Data.SqlDbType.Text).Value=txtRestoreContent.Value;
					objCmd.Parameters.Add("@TitleInfo",System.Data.SqlDbType.VarChar,100).Value=txtRestoreTitle.Text;	
					objCmd.Parameters.Add("@ReadNum",System.Data.SqlDbType.Int).Value=0;
					objCmd.Parameters.Add("@UserImg",System.Data.SqlDbType.VarChar,50).Value=strUserImg;		
					objCmd.Parameters.Add("@InputUser",System.Data.SqlDbType.VarChar,20).Value=strInputUser;		
					objCmd.Parameters.Add("@TypeID",System.Data.SqlDbType.Int).Value=0;		
					objCmd.Parameters.Add("@UPID",System.Data.SqlDbType.Int).Value=intID;		
					objCmd.Parameters.Add("@Flag",System.Data.SqlDbType.Char,1).Value="A";		
					objCmd.ExecuteNonQuery();
					objCmd.Dispose();
					objConn.Close();
					objConn.Dispose();
					// Touches the topic's updateTime after a new reply only, not after an edit,
					// with the time text in the server's culture format.
					objFun.ExecuteSql("update ForumList set updateTime='"+System.DateTime.Now.ToString()+"' where ID="+intID);
				}
				// Resets the form to new-reply mode and rebinds both grids so the change shows
				// without a new request.
				labEidtID.Text="0";
				txtRestoreTitle.Text="";
				txtRestoreContent.Value="";
				LoadInfo();
			}
		}

		private void DDLJumpForum_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selecting the prompt item "0" stays on this page; any forum type goes to its list
			// page.
			if (DDLJumpForum.SelectedItem.Value!="0")
				Response.Redirect("ListForumInfo.aspx?TypeID="+DDLJumpForum.SelectedItem.Value);
		}

		/// <summary>
		/// Goes to the page for a new topic in the current forum type.
		/// </summary>
		private void ImgButNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("AddForumInfo.aspx?TypeID="+intUPID);
		}

		/// <summary>
		/// Sets the topic's Flag to 'T'; the alert shows only when ExecuteSql reports more than
		/// zero rows changed.
		/// </summary>
		private void ImgButSetTop_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int intCount=objFun.ExecuteSql("UpDate ForumList set Flag='T' where ID="+intID);
			if (intCount>0)
				if (myUserStyle.Value.ToString()=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("设置置顶操作成功")+"！')</script>");
				else
					Response.Write("<script>alert('设置置顶操作成功！')</script>");
		}

		/// <summary>
		/// Sets Flag back to 'A', the same value a new reply gets, and alerts only when a row
		/// changed.
		/// </summary>
		private void ImgButSetUnTop_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int intCount=objFun.ExecuteSql("UpDate ForumList set Flag='A' where ID="+intID);
			if (intCount>0)
				if (myUserStyle.Value.ToString()=="Y")
					Response.Write("<script>alert('"+objFun.ConvertGBBig("取消置顶操作成功")+"！')</script>");
				else
					Response.Write("<script>alert('取消置顶操作成功！')</script>");
		}

		private void ImgButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// One batch removes the topic and then every row whose UPID is the topic ID, before
			// returning to the forum type's list.
			objFun.ExecuteSql("Delete from  ForumList where ID="+intID+";delete from ForumList where UPID="+intID);
			Response.Redirect("ListForumInfo.aspx?TypeID="+intUPID);
		}

		private void ImgButReturn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("ListForumInfo.aspx?TypeID="+intUPID);
		}

		private void ImgButBReturn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("ListForumInfo.aspx?TypeID="+intUPID);
		}

		/// <summary>
		/// For data rows only, converts the caption labels for style "Y" and shows edit and delete
		/// only when the topic's author matches the user name cookie.
		/// </summary>
		private void DataGridForum_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{//获得DataGrid中的所有控件
			if ((e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.Item))
			{//内容控件
				//找到相应控件
				Label labUserTip= (Label)e.Item.FindControl("labUserTip");
				Label labTitleTip= (Label)e.Item.FindControl("labTitleTip");
				Label labTimeTip= (Label)e.Item.FindControl("labTimeTip");
				Label labUserForum= (Label)e.Item.FindControl("labUserForum");
				LinkButton LBEditMain= (LinkButton)e.Item.FindControl("LBEditMain");
				Label labDelMain=(Label)e.Item.FindControl("labDelMain");
				Label labMainID=(Label)e.Item.FindControl("labMainID");
				
				if (myUserStyle.Value.ToString()=="Y")
				{
					labUserTip.Text=objFun.ConvertGBBig(labUserTip.Text);
					labTitleTip.Text=objFun.ConvertGBBig(labTitleTip.Text);
					labTimeTip.Text=objFun.ConvertGBBig(labTimeTip.Text);
				}
				if (labUserForum.Text.Trim()==myUserName.Value)
				{
					LBEditMain.Visible=true;
					labDelMain.Visible=true;
					labDelMain.Attributes.Add("onclick","javascript:{if(confirm('确定要删除吗？')==false) return false;}");						
					// Delete is a plain link to DelForumInfo.aspx carrying the forum type and row
					// ID, so it leaves this page instead of posting back.
					labDelMain.Text="<a href='DelForumInfo.aspx?TypeID="+intUPID+"&ID="+labMainID.Text+"'>删除</a>";
				}
				else
				{
					LBEditMain.Visible=false;
					labDelMain.Visible=false;
				}
			}
		}

		/// <summary>
		/// Applies the same conversion and author check as the topic grid to each reply row, using
		/// the reply grid's own control IDs.
		/// </summary>
		private void DataGridRestore_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{//获得DataGrid中的所有控件
			if ((e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.Item))
			{//内容控件
				//找到相应控件
				Label labUserRTip= (Label)e.Item.FindControl("labUserRTip");
				Label labWriteTip= (Label)e.Item.FindControl("labWriteTip");
				Label labTitleRTip= (Label)e.Item.FindControl("labTitleRTip");
				Label labTimeRTip= (Label)e.Item.FindControl("labTimeRTip");
				Label labUserRestore= (Label)e.Item.FindControl("labUserRestore");
				LinkButton LBEditChild= (LinkButton)e.Item.FindControl("LBEditChild");
				Label labDelChild=(Label)e.Item.FindControl("labDelChild");
				Label labChildID=(Label)e.Item.FindControl("labChildID");
				
				if (myUserStyle.Value.ToString()=="Y")
				{
					labUserRTip.Text=objFun.ConvertGBBig(labUserRTip.Text);
					labWriteTip.Text=objFun.ConvertGBBig(labWriteTip.Text);
					labTitleRTip.Text=objFun.ConvertGBBig(labTitleRTip.Text);
					labTimeRTip.Text=objFun.ConvertGBBig(labTimeRTip.Text);
				}
				if (labUserRestore.Text.Trim()==myUserName.Value)
				{
					LBEditChild.Visible=true;
					labDelChild.Visible=true;
					labDelChild.Attributes.Add("onclick","javascript:{if(confirm('确定要删除吗？')==false) return false;}");						
					labDelChild.Text="<a href='DelForumInfo.aspx?TypeID="+intUPID+"&ID="+labChildID.Text+"'>删除</a>";
				}
				else
				{
					LBEditChild.Visible=false;
					labDelChild.Visible=false;
				}
			}
		}

		/// <summary>
		/// A Delete command from the topic row copies its ID, title and content into the reply
		/// form; the next ImgButAdd click then updates that row.
		/// </summary>
		private void DataGridForum_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label labTitleForum=(Label)e.Item.FindControl("labTitleForum");			
			Label labContentForum=(Label)e.Item.FindControl("labContentForum");
			Label labMainID=(Label)e.Item.FindControl("labMainID");
			labEidtID.Text=labMainID.Text;
			txtRestoreTitle.Text=labTitleForum.Text;
			txtRestoreContent.Value=labContentForum.Text;
		}

		/// <summary>
		/// Same as the topic grid's handler but for a reply row, so the next save updates that
		/// reply.
		/// </summary>
		private void DataGridRestore_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label labTitleRestore=(Label)e.Item.FindControl("labTitleRestore");			
			Label labContentRestore=(Label)e.Item.FindControl("labContentRestore");
			Label labChildID=(Label)e.Item.FindControl("labChildID");
			labEidtID.Text=labChildID.Text;
			txtRestoreTitle.Text=labTitleRestore.Text;
			txtRestoreContent.Value=labContentRestore.Text;
		}
}
}
