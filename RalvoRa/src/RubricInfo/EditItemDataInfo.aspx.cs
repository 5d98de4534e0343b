/*
 * Backs a pop-up page that adds or edits one section record in the ItemInfo table. The record is
 * picked by the ID query value within the book given by ItemID, and an ID of 0 means a new record.
 * Page_Load reads the login cookies and sends visitors without a user code back to Index.htm. On
 * the first request it sets up delete confirmations, applies ConvertGBBig text when the style
 * cookie is "Y", and calls LoadInfo to fill the form. LoadInfo keeps each stored file name in a
 * hidden label, which the save, delete and per-file delete handlers read on postback. Saving
 * checks the title and content, saves up to three uploads under PublicFile, inserts or updates the
 * row and writes a SysLogInfo entry.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
//引入SQLExpress数据类
using System.Data.SqlClient;
namespace RalvoRa.RubricInfo
{
	public class EditItemDataInfo : System.Web.UI.Page
	{
		/// <summary>
		/// Each of the three file slots (attachment, courseware, video) has a caption label, a
		/// hidden label holding the stored file name, a label showing a view or play link, and a
		/// delete link button.
		/// </summary>
		protected Label labTip;
		protected Label labItemTitleTip;
		protected Label labItemFileNameTip;
		protected Label labItemFileName;
		protected Label labLookItemFileName;
		protected LinkButton LBDelItemFileName;
		protected Label labTextFileNameTip;
		protected Label labTextFileName;
		protected Label labLookTextFileName;
		protected LinkButton LBDelTextFileName;
		protected Label labVodFileNameTip;
		protected Label labVodFileName;
		protected Label labLookVodFileName;
		protected LinkButton LBDelVodFileName;
		protected ImageButton ImgButEdit;
		protected TextBox txtItemTitle;
		protected ImageButton ImgButDel;
		protected ImageButton ImgButClose;
		protected Label labItemDocTip;
		protected HtmlInputHidden txtItemDoc;

		//声明页面上的Cookies变量
		HttpCookie myUserCode=null;
		HttpCookie myUserName=null;
		HttpCookie myUserSex=null;
		HttpCookie myDeptID=null;
		HttpCookie myUserStyle=null;
		//实例化公共函数
		PublicFun objFun=new PublicFun();
		
		/// <summary>
		/// Section record ID from the query, recomputed on every request including postbacks. A
		/// missing ID converts to 0, so the value "0" selects insert mode in ImgButEdit_Click and
		/// skips LoadInfo.
		/// </summary>
		string intID="0";
		/// <summary>
		/// Book ID from the query, later converted to int for the ItemID parameter. The ItemID
		/// query value must be present, since ToString on a missing value throws.
		/// </summary>
		string strItemID="0";
		private void Page_Load(object sender, System.EventArgs e)
		{
			//实例化Cookies变量
			myUserCode=new HttpCookie("ExamUserCode");
			// Each new HttpCookie is replaced right away by the request cookie, so a cookie the
			// browser did not send leaves its field null.
			myUserCode=Request.Cookies["ExamUserCode"];
			myUserName=new HttpCookie("ExamUserName");
			myUserName=Request.Cookies["ExamUserName"];
			myDeptID=new HttpCookie("ExamDeptID");
			myDeptID=Request.Cookies["ExamDeptID"];
			myUserStyle=new HttpCookie("ExamUserStyleInfo");
			myUserStyle=Request.Cookies["ExamUserStyleInfo"];
			myUserSex=new HttpCookie("ExamUserSex");
			myUserSex=Request.Cookies["ExamUserSex"];

			//取得本节ID
			intID=objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());
			//取得本书ID
			strItemID=objFun.CheckString(Request["ItemID"].ToString());

			//判断是否登录了
			if(myUserCode==null || myUserCode.Value=="")
			{
				// Targets the top frame so the whole frameset returns to the login page, and
				// Response.End stops the rest of the request.
				Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
				Response.End();
			}
			else
			{
                // Decoded in place so the edit, delete and log code below works on plain text.
                // Once the user code is present, all five cookies are dereferenced here.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);//注意解码
                myUserName.Value = Server.UrlDecode(myUserName.Value);//注意解码
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);//注意解码
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);//注意解码
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value); //注意解码
                // Form setup and record loading happen only on the first request. On postbacks the
                // controls keep what was set here, and the click handlers run after Page_Load.
                if (!IsPostBack)
                {
                    // When CheckInfo does not return "Yes", an alert is written and the rest of
                    // the setup, LoadInfo included, is skipped.
                    if (objFun.CheckInfo() != "Yes")
                    {
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                        return;
                    }
                    // Client-side confirm dialogs: returning false from onclick cancels the
                    // postback, so the server handler runs only when the user agrees.
                    LBDelVodFileName.Attributes.Add("onclick", "javascript:{if(confirm('确定删除视频文件吗？')==false) return false;}");
                    LBDelItemFileName.Attributes.Add("onclick", "javascript:{if(confirm('确定删除附件文件吗？')==false) return false;}");
                    LBDelTextFileName.Attributes.Add("onclick", "javascript:{if(confirm('确定删除课件文件吗？')==false) return false;}");
                    ImgButDel.Attributes.Add("onclick", "javascript:{if(confirm('确定删除书籍具体信息吗？')==false) return false;}");
                    // For the "Y" style, the same four onclick attributes are set again with text
                    // passed through ConvertGBBig, replacing the values above. The button images
                    // also switch to the BigImg set.
                    if (myUserStyle.Value == "Y")
                    {

                        LBDelVodFileName.Attributes.Add("onclick", "javascript:{if(confirm('" + objFun.ConvertGBBig("确定删除视频文件吗") + "？')==false) return false;}");
                        LBDelItemFileName.Attributes.Add("onclick", "javascript:{if(confirm('" + objFun.ConvertGBBig("确定删除附件文件吗") + "？')==false) return false;}");
                        LBDelTextFileName.Attributes.Add("onclick", "javascript:{if(confirm('" + objFun.ConvertGBBig("确定删除课件文件吗") + "？')==false) return false;}");
                        ImgButDel.Attributes.Add("onclick", "javascript:{if(confirm('" + objFun.ConvertGBBig("确定删除书籍具体信息吗") + "？')==false) return false;}");
                        ImgButEdit.ImageUrl = "../image/BigImg/button/butEnter.gif";
                        ImgButClose.ImageUrl = "../image/BigImg/button/butClose.gif";
                        ImgButDel.ImageUrl = "../image/BigImg/button/butDel.gif";
                        labTip.Text = objFun.ConvertGBBig(labTip.Text);

                        labItemTitleTip.Text = objFun.ConvertGBBig(labItemTitleTip.Text);
                        labItemDocTip.Text = objFun.ConvertGBBig(labItemDocTip.Text);
                        labItemFileNameTip.Text = objFun.ConvertGBBig(labItemFileNameTip.Text);
                        labTextFileNameTip.Text = objFun.ConvertGBBig(labTextFileNameTip.Text);
                        labVodFileNameTip.Text = objFun.ConvertGBBig(labVodFileNameTip.Text);
                        LBDelVodFileName.Text = objFun.ConvertGBBig(LBDelVodFileName.Text);
                        LBDelItemFileName.Text = objFun.ConvertGBBig(LBDelItemFileName.Text);
                        LBDelTextFileName.Text = objFun.ConvertGBBig(LBDelTextFileName.Text);


                    }
                    // Only an existing record is loaded. With ID 0 the form stays blank for a new
                    // section.
                    if (intID != "0")
                        LoadInfo();
                }
            }
		}
		//获取该书籍小节具体信息
		void LoadInfo()
		{
			// The whole-record delete button is made visible only here, when an existing record is
			// requested. The row must match both the ID and the ItemID parameter, or the form
			// stays as rendered.
			ImgButDel.Visible=true;
			string sqlStr="";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConn=new SqlConnection(strConn);
			myConn.Open();
			sqlStr="select ID,ItemID,TitleInfo,ContentInfo,ItemFileName,TextFileName,VodFileName from ItemInfo where ID="+intID+" and ItemID=@ItemID";
			SqlCommand myCmd=new SqlCommand(sqlStr,myConn);
			myCmd.Parameters.Add("@ItemID", SqlDbType.Int).Value = Convert.ToInt32(strItemID);
			// CloseConnection ties the connection to the reader, so closing the reader below also
			// closes myConn.
			SqlDataReader myReader=myCmd.ExecuteReader(CommandBehavior.CloseConnection);
			if(myReader.Read())
			{
				this.txtItemTitle.Text=myReader["TitleInfo"].ToString();
				this.txtItemDoc.Value=myReader["ContentInfo"].ToString();
			
				// For each file column, a non-empty name is kept in a hidden label for the
				// postback handlers and shown as a link with its delete button. An empty name
				// clears and hides all three controls for that slot.
				if(myReader["ItemFileName"].ToString()!="")
				{
					
					this.labItemFileName.Visible=false;
					this.labItemFileName.Text=myReader["ItemFileName"].ToString();
					this.labLookItemFileName.Visible=true;
					this.LBDelItemFileName.Visible=true;
						// The file name is HTML-encoded before it goes into the href for
						// FrmDownLoad.aspx.
						labLookItemFileName.Text="<a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(myReader["ItemFileName"].ToString())+"' target='_blank'>查看附件</a>";
				}
				else
				{
					this.labItemFileName.Visible=false;
					this.labItemFileName.Text="";
					this.labLookItemFileName.Visible=false;
					this.LBDelItemFileName.Visible=false;
				}
				if(myReader["VodFileName"].ToString()!="")
				{
					this.labVodFileName.Visible=false;
					this.labVodFileName.Text=myReader["VodFileName"].ToString();
					this.labLookVodFileName.Visible=true;
					this.LBDelVodFileName.Visible=true;
					
						// The name sits in a JavaScript string inside an HTML attribute, so it is
						// JavaScript-escaped first and then attribute-encoded. ShowVodInfo must be
						// defined by the page's script.
						labLookVodFileName.Text="<a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(myReader["VodFileName"].ToString()))+"')\">在线播放</a>";
				}
				else
				{
					this.labVodFileName.Visible=false;
					this.labVodFileName.Text="";
					this.labLookVodFileName.Visible=false;
					this.LBDelVodFileName.Visible=false;
				}
				
				
				if(myReader["TextFileName"].ToString()!="")
				{
					this.labTextFileName.Visible=false;
					this.labTextFileName.Text=myReader["TextFileName"].ToString();
					this.labLookTextFileName.Visible=true;
					this.LBDelTextFileName.Visible=true;
						labLookTextFileName.Text="<a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(myReader["TextFileName"].ToString())+"' target='_blank'>查看课件</a>";
				}
				else
				{
					this.labTextFileName.Visible=false;
					this.labTextFileName.Text="";
					this.labLookTextFileName.Visible=false;
					this.LBDelTextFileName.Visible=false;
				}
			}
			myReader.Close();
			myConn.Close();
			myConn.Dispose();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the click handlers and Page_Load are
		/// attached before the page raises its later events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.LBDelItemFileName.Click+=new EventHandler(LBDelItemFileName_Click);
			this.LBDelTextFileName.Click+=new EventHandler(LBDelTextFileName_Click);
			this.LBDelVodFileName.Click+=new EventHandler(LBDelVodFileName_Click);
			this.ImgButEdit.Click+=new ImageClickEventHandler(this.ImgButEdit_Click);
			this.ImgButDel.Click += new ImageClickEventHandler(this.ImgButDel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        /// <summary>
        /// Checks the title and content, saves any uploaded files, then inserts a new row when
        /// intID is "0" or updates the existing one. Each failed check writes an alert script and
        /// returns before any database change.
        /// </summary>
        private void ImgButEdit_Click(object sender, ImageClickEventArgs e)
        {
            string sqlStr = "";
            string titleInfo = "";
            string contentInfo = "";
            string itemFileName = "";
            string textFileName = "";
            string vodFileName = "";




            //取得上传文件队列
            HttpFileCollection uploadFile = HttpContext.Current.Request.Files;
            // A blank title stops with an alert. Otherwise straight apostrophes in the title and
            // content become full-width ones, so the title can sit inside the single-quoted log
            // statement below without ending the literal.
            if (this.txtItemTitle.Text.Trim() == "")
            {
                if (myUserStyle.Value == "Y")
                    Response.Write("<script>alert('" + objFun.ConvertGBBig("请输入小节标题信息") + "！')</script>");
                else
                    Response.Write("<script>alert('请输入小节标题信息！')</script>");
                return;
            }
            else
                titleInfo = this.txtItemTitle.Text.Trim().Replace("'", "＇");
            if (this.txtItemDoc.Value.Trim() == "")
            {

                if (myUserStyle.Value == "Y")
                    Response.Write("<script>alert('" + objFun.ConvertGBBig("请输入小节内容信息") + "！')</script>");
                else
                    Response.Write("<script>alert('请输入小节内容信息！')</script>");
                return;
            }
            else
                contentInfo = this.txtItemDoc.Value.Trim().Replace("'", "＇");
            // The posted file inputs are read by position: index 0 is the attachment
            // (ItemFileName), 1 the courseware (TextFileName) and 2 the video (VodFileName). The
            // form must post at least three file inputs, or indexing throws.
            HttpPostedFile myFile0 = uploadFile[0];
            HttpPostedFile myFile1 = uploadFile[1];
            HttpPostedFile myFile2 = uploadFile[2];


            string name1 = "";
            string strpath1 = "";
            string fileEx1 = "";

            string name2 = "";
            string strpath2 = "";
            string fileEx2 = "";

            string name0 = "";
            string strpath0 = "";
            string fileEx0 = "";


            // An empty file input gives an empty name, which skips the slot and leaves
            // itemFileName empty.
            name0 = System.IO.Path.GetFileName(myFile0.FileName);

            if (name0 != "")
            {
                fileEx0 = System.IO.Path.GetExtension(name0);
                //先进行文件类型过滤(只允许以下类型)
                string strEx0;
                strEx0 = ".doc.docx.xls.xlsx.ppt.pptx.pps.pdf.txt.rtf.wps.zip.rar.7z.jpg.jpeg.gif.png.bmp.wmv.wma.mp3.mp4.avi.rm.flv";
                // The allowed list is one string, and the test looks for the lower-cased extension
                // inside it. For example, ".PDF" becomes ".pdf", is found and passes, while ".exe"
                // returns -1 and is rejected.
                if (strEx0.IndexOf(fileEx0.ToLower()) <= -1)
                {
                    if (myUserStyle.Value == "Y")
                        Response.Write("<script>alert('" + objFun.ConvertGBBig("附件文件非法,无法上传") + "！')</script>");
                    else
                        Response.Write("<script>alert('附件文件非法,无法上传！')</script>");
                    return;
                }

                // The stored name is the user code followed by year, month, day, month, hour,
                // minute and millisecond with no separators, then the slot digit 0, 1 or 2 and the
                // original extension. The digit keeps the three slots apart when they are saved in
                // the same millisecond, and the client's own file name is not kept.
                name0 = System.IO.Path.GetFileName(myUserCode.Value + System.DateTime.Now.Year + System.DateTime.Now.Month + System.DateTime.Now.Day + System.DateTime.Now.Month + System.DateTime.Now.Hour + System.DateTime.Now.Minute + System.DateTime.Now.Millisecond + "0" + fileEx0);
                myFile0.SaveAs(Server.MapPath("../") + "\\PublicFile\\" + name0);
            }
            itemFileName = name0;

            // Slots are handled in the order attachment, video, courseware. A rejected extension
            // returns after any earlier slot's file has already been saved to disk.
            name2 = System.IO.Path.GetFileName(myFile2.FileName);

            if (name2 != "")
            {
                fileEx2 = System.IO.Path.GetExtension(name2);
                //先进行文件类型过滤(只允许以下类型)
                string strEx2;
                // The video slot has its own list of media extensions.
                strEx2 = ".wmv.rm.mp3.wav.mid.midi.ra.avi.mpg.mpeg.asf.asx.wma.mov.swf.pps.flv.ppt";
                if (strEx2.IndexOf(fileEx2.ToLower()) <= -1)
                {
                    if (myUserStyle.Value == "Y")
                        Response.Write("<script>alert('" + objFun.ConvertGBBig("视频文件非法,无法上传") + "！')</script>");
                    else
                        Response.Write("<script>alert('视频文件非法,无法上传！')</script>");
                    return;
                }

                name2 = System.IO.Path.GetFileName(myUserCode.Value + System.DateTime.Now.Year + System.DateTime.Now.Month + System.DateTime.Now.Day + System.DateTime.Now.Month + System.DateTime.Now.Hour + System.DateTime.Now.Minute + System.DateTime.Now.Millisecond + "1" + fileEx2);
                myFile2.SaveAs(Server.MapPath("../") + "\\PublicFile\\" + name2);
            }
            vodFileName = name2;



            name1 = System.IO.Path.GetFileName(myFile1.FileName);

            if (name1 != "")
            {
                fileEx1 = System.IO.Path.GetExtension(name1);
                //先进行文件类型过滤(只允许以下类型)
                string strEx1;
                strEx1 = ".doc.docx.xls.xlsx.ppt.pptx.pps.pdf.txt.rtf.wps.zip.rar.7z.jpg.jpeg.gif.png.bmp.wmv.wma.mp3.mp4.avi.rm.flv";
                if (strEx1.IndexOf(fileEx1.ToLower()) <= -1)
                {
                    if (myUserStyle.Value == "Y")
                        Response.Write("<script>alert('" + objFun.ConvertGBBig("课件文件非法,无法上传") + "！')</script>");
                    else
                        Response.Write("<script>alert('课件文件非法,无法上传！')</script>");
                    return;
                }

                name1 = System.IO.Path.GetFileName(myUserCode.Value + System.DateTime.Now.Year + System.DateTime.Now.Month + System.DateTime.Now.Day + System.DateTime.Now.Month + System.DateTime.Now.Hour + System.DateTime.Now.Minute + System.DateTime.Now.Millisecond + "2" + fileEx1);
                myFile1.SaveAs(Server.MapPath("../") + "\\PublicFile\\" + name1);
            }
            textFileName = name1;

            // ID "0" means insert mode, which writes every column including ReadNum and InputTime.
            if (intID == "0")
            {
                sqlStr = "Insert into ItemInfo(TitleInfo,ItemID,ContentInfo,ItemFileName,TextFileName,VodFileName,ReadNum,InputMan,InputTime) Values(";
                sqlStr = sqlStr + "@TitleInfo,@ItemID,@ContentInfo,@ItemFileName,@TextFileName,@VodFileName,@ReadNum,@InputMan,@InputTime)";
                string strConn = ConfigurationSettings.AppSettings["strConn"];
                SqlConnection myConn = new SqlConnection(strConn);
                myConn.Open();
                SqlCommand myCmd = new SqlCommand(sqlStr, myConn);
                myCmd.Parameters.Add("@TitleInfo", SqlDbType.NVarChar, 100).Value = titleInfo;
                myCmd.Parameters.Add("@ItemID", SqlDbType.Int).Value = Convert.ToInt32(strItemID);
                myCmd.Parameters.Add("@ContentInfo", SqlDbType.NText).Value = contentInfo;
                myCmd.Parameters.Add("@ItemFileName", SqlDbType.NVarChar, 50).Value = itemFileName;
                myCmd.Parameters.Add("@TextFileName", SqlDbType.NVarChar, 50).Value = textFileName;
                myCmd.Parameters.Add("@VodFileName", SqlDbType.NVarChar, 50).Value = vodFileName;
                // A new section starts with ReadNum 1, and InputTime is stored as the server's
                // DateTime.Now text.
                myCmd.Parameters.Add("@ReadNum", SqlDbType.Int).Value = 1;
                myCmd.Parameters.Add("@InputMan", SqlDbType.NVarChar, 20).Value = myUserCode.Value;
                myCmd.Parameters.Add("@InputTime", SqlDbType.NVarChar, 20).Value = System.DateTime.Now.ToString();
                myCmd.ExecuteNonQuery();
                myCmd.Dispose();
                myConn.Close();
                myConn.Dispose();
                // The log text embeds titleInfo and the user name directly in the SQL. The name's
                // quotes are doubled here, and the title's apostrophes were replaced earlier.
                objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('添加[" + titleInfo + "]书籍小节信息！','" + myUserName.Value.Replace("'", "''") + "','" + System.DateTime.Now.ToString() + "')");
                Response.Write("<script>alert('添加书籍小节操作成功！')</script>");
                // After 500 ms the opener list reloads and this window reopens with ID=0 for the
                // same book, ready for another new section.
                Response.Write("<script>setTimeout(function(){window.opener.location.reload();window.location='EditItemDataInfo.aspx?ID=0&ItemID=" + strItemID + "'},500)</script>");

            }
            else
            {
                // A slot with no new upload keeps the name LoadInfo put in the hidden label, so
                // the update does not blank an existing file column.
                if (textFileName.Trim() == "")
                    textFileName = this.labTextFileName.Text.Trim();
                if (vodFileName.Trim() == "")
                    vodFileName = this.labVodFileName.Text.Trim();
                if (itemFileName.Trim() == "")
                    itemFileName = this.labItemFileName.Text.Trim();

                sqlStr = "update ItemInfo set TitleInfo=@TitleInfo,ItemID=@ItemID,ContentInfo=@ContentInfo,ItemFileName=@ItemFileName,TextFileName=@TextFileName,";
                // ReadNum and InputTime are left as they are on update, and InputMan becomes the
                // current user.
                sqlStr = sqlStr + "VodFileName=@VodFileName,InputMan=@InputMan where ID=" + intID;
                string strConn = ConfigurationSettings.AppSettings["strConn"];
                SqlConnection myConn = new SqlConnection(strConn);
                myConn.Open();
                SqlCommand myCmd = new SqlCommand(sqlStr, myConn);
                myCmd.Parameters.Add("@TitleInfo", SqlDbType.NVarChar, 100).Value = titleInfo;
                myCmd.Parameters.Add("@ItemID", SqlDbType.Int).Value = Convert.ToInt32(strItemID);
                myCmd.Parameters.Add("@ContentInfo", SqlDbType.NText).Value = contentInfo;
                myCmd.Parameters.Add("@ItemFileName", SqlDbType.NVarChar, 50).Value = itemFileName;
                myCmd.Parameters.Add("@TextFileName", SqlDbType.NVarChar, 50).Value = textFileName;
                myCmd.Parameters.Add("@VodFileName", SqlDbType.NVarChar, 50).Value = vodFileName;
                myCmd.Parameters.Add("@InputMan", SqlDbType.NVarChar, 20).Value = myUserCode.Value;
                myCmd.ExecuteNonQuery();
                myCmd.Dispose();
                myConn.Close();
                myConn.Dispose();
                objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('修改[" + titleInfo + "]书籍小节信息！','" + myUserName.Value.Replace("'", "''") + "','" + System.DateTime.Now.ToString() + "')");
                // Edit mode closes the pop-up after reloading the opener, unlike insert mode,
                // which reopens the form.
                Response.Write("<script>alert('修改书籍小节操作成功！');window.opener.location.reload();window.close();</script>");

            }
        }

        /// <summary>
        /// Deletes the row first, then each file named in the hidden labels that LoadInfo filled,
        /// then logs and closes the window. The row is deleted by ID alone, without the ItemID
        /// condition used when loading.
        /// </summary>
        private void ImgButDel_Click(object sender, ImageClickEventArgs e)
        {
            objFun.ExecuteSql("delete from ItemInfo where ID=" + intID);
            if (this.labItemFileName.Text != "")
                File.Delete(Server.MapPath("../") + "\\PublicFile\\" + this.labItemFileName.Text.Trim());
            if (this.labTextFileName.Text != "")
                File.Delete(Server.MapPath("../") + "\\PublicFile\\" + this.labTextFileName.Text.Trim());
            if (this.labVodFileName.Text != "")
                File.Delete(Server.MapPath("../") + "\\PublicFile\\" + this.labVodFileName.Text.Trim());
            objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('删除书籍小节信息！','" + myUserName.Value.Replace("'", "''") + "','" + System.DateTime.Now.ToString() + "')");
            Response.Write("<script>window.opener.location.reload();window.close()</script>");

        }

        /// <summary>
        /// Removes only the attachment: it deletes the file, hides its controls and blanks the
        /// ItemFileName column of the current row, leaving the rest of the record unchanged. With
        /// an empty label the click does nothing.
        /// </summary>
        private void LBDelItemFileName_Click(object sender, EventArgs e)
        {
            if (this.labItemFileName.Text != "")
            {
                File.Delete(Server.MapPath("../") + "\\PublicFile\\" + this.labItemFileName.Text.Trim());
                this.labItemFileName.Visible = false;
                this.labItemFileName.Text = "";
                this.labLookItemFileName.Visible = false;
                this.LBDelItemFileName.Visible = false;
                objFun.ExecuteSql("update ItemInfo set ItemFileName='' where ID=" + intID);
            }
        }

        /// <summary>
        /// Same steps as the attachment delete, for the courseware file and the TextFileName
        /// column.
        /// </summary>
        private void LBDelTextFileName_Click(object sender, EventArgs e)
        {
            if (this.labTextFileName.Text != "")
            {
                File.Delete(Server.MapPath("../") + "\\PublicFile\\" + this.labTextFileName.Text.Trim());
                this.labTextFileName.Visible = false;
                this.labTextFileName.Text = "";
                this.labLookTextFileName.Visible = false;
                this.LBDelTextFileName.Visible = false;
                objFun.ExecuteSql("update ItemInfo set TextFileName='' where ID=" + intID);
            }
        }

        /// <summary>
        /// Same steps for the video file and the VodFileName column. Clearing the label here also
        /// keeps a later save from writing the old name back through the fallback in
        /// ImgButEdit_Click.
        /// </summary>
        private void LBDelVodFileName_Click(object sender, EventArgs e)
        {
            if (this.labVodFileName.Text != "")
            {
                File.Delete(Server.MapPath("../") + "\\PublicFile\\" + this.labVodFileName.Text.Trim());
                this.labVodFileName.Visible = false;
                this.labVodFileName.Text = "";
                this.labLookVodFileName.Visible = false;
                this.LBDelVodFileName.Visible = false;
                objFun.ExecuteSql("update ItemInfo set VodFileName='' where ID=" + intID);
            }
        }
	}
}
