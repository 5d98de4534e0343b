/*
 * Loads one exam question from the RubricInfo table into an edit form and lets a signed-in user
 * remove the files attached to it. Page_Load checks the login cookie and reads the ManagRubric
 * power flag on every request. On the first request only, it prepares the captions, fills the
 * subject list through LoadSubject and, when the query string ID is not 0, fills the form through
 * LoadInfo. The question type, whether read from the record or picked in DDLRubricType, decides
 * which of seven panels is shown. Changing the subject reloads the knowledge-point list and
 * carries typed option texts across the postback. Each delete link removes a file from PublicFile
 * and blanks its column, and the ImgButEdit handler only writes an alert script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
         
using System.Data.SqlClient;

namespace RalvoRa.RubricInfo
{
	/// <summary>
	/// EditRubricDataInfo 的摘要说明。
	/// </summary>
	public class EditRubricDataInfo : System.Web.UI.Page
	{
    #region
    protected System.Web.UI.WebControls.Label labTip; //标题信息
    protected System.Web.UI.WebControls.Label labFlagTip; //预置标记
    protected System.Web.UI.WebControls.Label labSubjectTip;//所属科目
    protected System.Web.UI.WebControls.Label labRubricTypeTip;//题目类型
    protected System.Web.UI.WebControls.Label labLoreNameTip;//所属知识点
    protected System.Web.UI.WebControls.Label labDifficultTip;//难易程次
    protected System.Web.UI.WebControls.Label labFileNameTip;//附件类型
    protected System.Web.UI.WebControls.Label labFileName;//附件信息
    protected System.Web.UI.WebControls.Label labVodFileTip;//音视频附件类型
    protected System.Web.UI.WebControls.Label labVodFile;//音视频附件信息
    protected System.Web.UI.WebControls.Label labIsCheckTip;//是否共享
    protected System.Web.UI.WebControls.Label labIsShareTip;//是否审核
    protected System.Web.UI.WebControls.ImageButton ImgButEdit;
    protected System.Web.UI.WebControls.Label labLookFileName;//查看附件信息
    protected System.Web.UI.WebControls.LinkButton LBDelFileName;//删除附件信息
    protected System.Web.UI.WebControls.Label labLookVodFile;//查看音视频附件信息
    protected System.Web.UI.WebControls.LinkButton LBDelVodFile;//删除音视频附件信息
    protected System.Web.UI.WebControls.RadioButtonList RBLIsShare;//是否共享
    protected System.Web.UI.WebControls.RadioButtonList RBLIsCheck;//是否审核
    protected System.Web.UI.WebControls.DropDownList DDLSubject;//所属科目
    protected System.Web.UI.WebControls.DropDownList DDLRubricType;//题型
    protected System.Web.UI.WebControls.DropDownList DDLDifficulty;//难易程度
    /// <summary>
    /// Panels for the question types. For each type code they handle, LoadInfo and
    /// DDLRubricType_SelectedIndexChanged leave exactly one of PanalA, PanelB, PanelC, PanelD,
    /// PanelE, PanelH and PanelJ visible.
    /// </summary>
    protected System.Web.UI.WebControls.Panel PanalA;
    protected System.Web.UI.WebControls.Panel PanelB;
    protected System.Web.UI.WebControls.Panel PanelC;
    protected System.Web.UI.WebControls.Panel PanelD;
    protected System.Web.UI.WebControls.Panel PanelE;
    /// <summary>
    /// Single-choice controls. LoadInfo selects the answer in RBLOKAnswerA by matching the stored
    /// answer against each item's text, not its value.
    /// </summary>
    protected System.Web.UI.WebControls.RadioButtonList RBLOKAnswerA;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtRubricDocA;
    protected System.Web.UI.WebControls.Label labRubricDocTipA;
    protected System.Web.UI.WebControls.Label labOptionAnswerTipA;
    protected System.Web.UI.WebControls.Label labOKAnswerTipA;
    protected System.Web.UI.WebControls.Label labOKAnswerTipB;
    /// <summary>
    /// Multiple-choice answers. LoadInfo checks every CBLOKAnswerB item whose text equals one
    /// '#'-separated piece of the stored answer.
    /// </summary>
    protected System.Web.UI.WebControls.CheckBoxList CBLOKAnswerB;
    protected System.Web.UI.WebControls.Label labRubricDocTipB;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtRubricDocB;
    protected System.Web.UI.WebControls.Label labOptionAnswerTipB;
    /// <summary>
    /// True/false answer, which LoadInfo selects by the item value Y or N.
    /// </summary>
    protected System.Web.UI.WebControls.RadioButtonList RBLOKAnswerC;
    protected System.Web.UI.WebControls.Label labRubricDocTipC;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtRubricDocC;
    protected System.Web.UI.WebControls.Label labOKAnswerTipC;
    /// <summary>
    /// Up to six fill-in answers, filled in order from the '#'-separated stored answer. A seventh
    /// or later piece has no box and is dropped.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtOKAnswerDA;
    protected System.Web.UI.WebControls.TextBox txtOKAnswerDB;
    protected System.Web.UI.WebControls.TextBox txtOKAnswerDC;
    protected System.Web.UI.WebControls.TextBox txtOKAnswerDD;
    protected System.Web.UI.WebControls.TextBox txtOKAnswerDE;
    protected System.Web.UI.WebControls.TextBox txtOKAnswerDF;
    protected System.Web.UI.WebControls.Label labRubricDocWriteTipD;
    protected System.Web.UI.WebControls.Label labRubricDocTipE;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtRubricDocE;
    protected System.Web.UI.WebControls.Label labOKAnswerTipE;
    protected System.Web.UI.WebControls.Label labRubricDocTipD;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtRubricDocD;
    protected System.Web.UI.WebControls.Label labOKAnswerTipD;
    /// <summary>
    /// Answer text for types E, F, G and H, which all share PanelE and the txtRubricDocE title
    /// field.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtOKAnswerE;
    protected System.Web.UI.WebControls.ImageButton ImgButClose;
    protected System.Web.UI.WebControls.DropDownList DDLLoreName;
    protected System.Web.UI.WebControls.Label labRubricDocTipH;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtRubricDocH;
    protected System.Web.UI.WebControls.Label labOptionAnswerTipH;
    protected System.Web.UI.WebControls.Label labOptionAnswerFileH;
    protected System.Web.UI.WebControls.Label labLookOptionAnswerFileH;
    protected System.Web.UI.WebControls.LinkButton LBDelOptionAnswerFileH;
    protected System.Web.UI.WebControls.Label labOKAnswerTipH;
    protected System.Web.UI.WebControls.Label labOKAnswerFileH;
    protected System.Web.UI.WebControls.Label labLookOKAnswerFileH;
    protected System.Web.UI.WebControls.LinkButton LBDelOKAnswerFileH;
    protected System.Web.UI.WebControls.Label labOKMemoTip;
    protected System.Web.UI.WebControls.TextBox txtOKMemo;
    protected System.Web.UI.WebControls.CheckBoxList CBLFlag;
    protected System.Web.UI.WebControls.Panel PanelJ;
    protected System.Web.UI.WebControls.Panel PanelH;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.Label Label3;
    /// <summary>
    /// Type J keeps its answer as plain text here, with its title in txtRubricDocJ.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtOKAnswerJ;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txtRubricDocJ;
    /// <summary>
    /// Extra answer hint. DDLRubricType_SelectedIndexChanged shows it for types E, G and H.
    /// </summary>
    protected System.Web.UI.WebControls.Label labOKAnswerTipInfo;
    //用户Cookie信息
    HttpCookie myUserCode = null;
    /// <summary>
    /// Filled by Page_Load on every request. Each one is null when the browser did not send that
    /// cookie.
    /// </summary>
    HttpCookie myUserName = null;
    HttpCookie myUserSex = null;
    HttpCookie myDeptID = null;
    HttpCookie myUserStyle = null;
    //定义数据库访问类信息
    PublicFun objFun = new PublicFun();
    /// <summary>
    /// Record ID from the query string, held as text. "0" means a new record, so LoadInfo is
    /// skipped. It is recomputed on every request, before any click handler reads it.
    /// </summary>
    string intID = "0";
    /// <summary>
    /// ManagRubric value for the current user. "Y" lets LoadSubject list every subject, and any
    /// other value limits the list to subjects naming this user.
    /// </summary>
    string strPower = "N";
    /// <summary>
    /// Option texts for panels A and B, six each, lettered A to F. Each request gets a fresh page
    /// object, so these start empty. LoadInfo or DDLSubject_SelectedIndexChanged must set them for
    /// the options to reappear. Being protected, they can be read from a class derived from this
    /// page.
    /// </summary>
    protected string strRubricDocAA="";
    protected string strRubricDocAB="";
    protected string strRubricDocAC="";
    protected string strRubricDocAD="";
    protected string strRubricDocAE="";
    protected string strRubricDocAF="";
    protected string strRubricDocBA="";
    protected string strRubricDocBB="";
    protected string strRubricDocBC="";
    protected string strRubricDocBD="";
    protected string strRubricDocBE="";
    protected string strRubricDocBF="";
    #endregion

		/// <summary>
		/// Runs on every request, first load and postback alike, and always before any control
		/// event handler. A request without a non-empty ExamUserCode cookie gets a script that
		/// sends the top window to Index.htm, and then the response ends, so no handler below runs.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            //得到Cookie信息            
            myUserCode = new HttpCookie("ExamUserCode");
            // Each new HttpCookie is replaced at once by the request's cookie of that name, so the
            // field ends up null when that cookie is absent.
            myUserCode = Request.Cookies["ExamUserCode"];
            myUserName = new HttpCookie("ExamUserName");
            myUserName = Request.Cookies["ExamUserName"];
            myDeptID = new HttpCookie("ExamDeptID");
            myDeptID = Request.Cookies["ExamDeptID"];            
            myUserStyle = new HttpCookie("ExamUserStyleInfo");
            myUserStyle = Request.Cookies["ExamUserStyleInfo"];
            myUserSex = new HttpCookie("ExamUserSex");
            myUserSex = Request.Cookies["ExamUserSex"];
            // Convert.ToInt32 turns a missing ID into 0 and throws on non-numeric text. For
            // example, ?ID=15 gives "15" and no ID gives "0". The text then passes through
            // CheckString before being stored.
            intID = objFun.CheckString(Convert.ToInt32(Request["ID"]).ToString());
            //判断权限信息
            if (myUserCode == null || myUserCode.Value == "")
            {
                //弹回登陆画面..............
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>"); 
                // Response.End stops the page here, so none of the code below, including postback
                // handlers, runs for a visitor who is not logged in.
                Response.End();
            }
            else
            {
                // Cookie values arrive URL-encoded. Decoding them here lets the power query and
                // the LoadSubject parameter see the plain user code.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);
                myUserName.Value = Server.UrlDecode(myUserName.Value);
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);

                // Each apostrophe is doubled so the code stays inside the SQL string literal; for
                // example a'b becomes a''b. The returned ManagRubric value is compared with "Y" in
                // LoadSubject.
                strPower = objFun.GetValues("select ManagRubric from UserPower where UserCode='"+myUserCode.Value.Replace("'", "''")+"'","ManagRubric");

                // The setup below runs only on the first request. On postbacks, the controls keep
                // their state through view state and only the event handlers act.
                if (!IsPostBack)
				{
                    // By default only panel A is shown. LoadInfo switches panels when an existing
                    // record is of another type.
                    PanalA.Visible = true;
                    PanelB.Visible = false;
                    PanelC.Visible = false;
                    PanelD.Visible = false;
                    PanelE.Visible = false;
                    PanelH.Visible = false;
                    PanelJ.Visible = false;
                    //是否授权检测
                    if (objFun.CheckInfo() != "Yes")
                    {
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                    }
                    else
                    {
                        // Each delete link asks for confirmation in the browser. Returning false
                        // from onclick stops the postback, so the server delete handler never
                        // runs.
                        LBDelVodFile.Attributes.Add("onclick","javascript:{if(confirm('确定删除视频文件吗？')==false) return false;}"); 
                        LBDelFileName.Attributes.Add("onclick","javascript:{if(confirm('确定删除附件文件吗？')==false) return false;}");
                        LBDelOptionAnswerFileH.Attributes.Add("onclick","javascript:{if(confirm('确定删除原题文件吗？')==false) return false;}");
                        LBDelOKAnswerFileH.Attributes.Add("onclick","javascript:{if(confirm('确定删除答案文件吗？')==false) return false;}");
                        //字符串转换
                        if(myUserStyle.Value == "Y") 
                        {
                            LBDelVodFile.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定删除视频文件吗")+"？')==false) return false;}"); 
                            LBDelFileName.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定删除附件文件吗")+"？')==false) return false;}");
                            LBDelOptionAnswerFileH.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定删除原题文件吗")+"？')==false) return false;}");
                            LBDelOKAnswerFileH.Attributes.Add("onclick","javascript:{if(confirm('"+objFun.ConvertGBBig("确定删除答案文件吗")+"？')==false) return false;}");
                            ImgButEdit.ImageUrl="../image/BigImg/button/butEnter.gif";
                            ImgButClose.ImageUrl="../image/BigImg/button/butClose.gif";
                           
                            labTip.Text = objFun.ConvertGBBig(labTip.Text);
                            labFlagTip.Text = objFun.ConvertGBBig(labFlagTip.Text);
                            labSubjectTip.Text = objFun.ConvertGBBig(labSubjectTip.Text);
                            labRubricTypeTip.Text = objFun.ConvertGBBig(labRubricTypeTip.Text);
                            labLoreNameTip.Text = objFun.ConvertGBBig(labLoreNameTip.Text);
                            labDifficultTip.Text = objFun.ConvertGBBig(labDifficultTip.Text);
                            labFileNameTip.Text = objFun.ConvertGBBig(labFileNameTip.Text);
                            labVodFileTip.Text = objFun.ConvertGBBig(labVodFileTip.Text);
                            labIsCheckTip.Text = objFun.ConvertGBBig(labIsCheckTip.Text);
                            labIsShareTip.Text = objFun.ConvertGBBig(labIsShareTip.Text);
                            LBDelFileName.Text = objFun.ConvertGBBig(LBDelFileName.Text);
                            LBDelVodFile.Text = objFun.ConvertGBBig(LBDelVodFile.Text);

                            labRubricDocTipA.Text = objFun.ConvertGBBig(labRubricDocTipA.Text);
                            labOptionAnswerTipA.Text = objFun.ConvertGBBig(labOptionAnswerTipA.Text);
                            labOKAnswerTipA.Text = objFun.ConvertGBBig(labOKAnswerTipA.Text);

                            labOKAnswerTipB.Text = objFun.ConvertGBBig(labOKAnswerTipB.Text);
                            labRubricDocTipB.Text = objFun.ConvertGBBig(labRubricDocTipB.Text);
                            labOptionAnswerTipB.Text = objFun.ConvertGBBig(labOptionAnswerTipB.Text);

                            labRubricDocTipC.Text = objFun.ConvertGBBig(labRubricDocTipC.Text);
                            labOKAnswerTipC.Text = objFun.ConvertGBBig(labOKAnswerTipC.Text);

                            labRubricDocWriteTipD.Text = objFun.ConvertGBBig(labRubricDocWriteTipD.Text);

                            labRubricDocTipE.Text = objFun.ConvertGBBig(labRubricDocTipE.Text);
                            labOKAnswerTipE.Text = objFun.ConvertGBBig(labOKAnswerTipE.Text);

                            labRubricDocTipD.Text = objFun.ConvertGBBig(labRubricDocTipD.Text);
                            labOKAnswerTipD.Text = objFun.ConvertGBBig(labOKAnswerTipD.Text);

                            labRubricDocTipH.Text = objFun.ConvertGBBig(labRubricDocTipH.Text);

                            labOptionAnswerTipH.Text = objFun.ConvertGBBig(labOptionAnswerTipH.Text);
                            labOptionAnswerFileH.Text = objFun.ConvertGBBig(labOptionAnswerFileH.Text);
                            labLookOptionAnswerFileH.Text = objFun.ConvertGBBig(labLookOptionAnswerFileH.Text);
                            LBDelOptionAnswerFileH.Text = objFun.ConvertGBBig(LBDelOptionAnswerFileH.Text);

                            labOKAnswerTipH.Text = objFun.ConvertGBBig(labOKAnswerTipH.Text);
                            labOKAnswerFileH.Text = objFun.ConvertGBBig(labOKAnswerFileH.Text);
                            labLookOKAnswerFileH.Text = objFun.ConvertGBBig(labLookOKAnswerFileH.Text);
                            LBDelOKAnswerFileH.Text = objFun.ConvertGBBig(LBDelOKAnswerFileH.Text);

                            labOKMemoTip.Text = objFun.ConvertGBBig(labOKMemoTip.Text);

                            // Only item texts are converted and values are left alone, so the
                            // FindByValue lookups in LoadInfo still match on these lists.
                            for(int i=0;i<RBLIsShare.Items.Count;i++)	
                                RBLIsShare.Items[i].Text=objFun.ConvertGBBig(RBLIsShare.Items[i].Text);

                            for(int i=0;i<RBLIsCheck.Items.Count;i++)	
                                RBLIsCheck.Items[i].Text=objFun.ConvertGBBig(RBLIsCheck.Items[i].Text);

                            for(int i=0;i<CBLFlag.Items.Count;i++)	
                                CBLFlag.Items[i].Text=objFun.ConvertGBBig(CBLFlag.Items[i].Text);

                            for(int i=0;i<DDLRubricType.Items.Count;i++)	
                                DDLRubricType.Items[i].Text=objFun.ConvertGBBig(DDLRubricType.Items[i].Text);

                            for(int i=0;i<DDLDifficulty.Items.Count;i++)	
                                DDLDifficulty.Items[i].Text=objFun.ConvertGBBig(DDLDifficulty.Items[i].Text);
                        }
                        // LoadSubject must run first. LoadInfo selects the stored subject among
                        // these items and then loads the knowledge points for it.
                        LoadSubject();
					    if(intID!="0") LoadInfo(); //索引0，表示新增，否则修改				
                    }
				}
			}
		}

        /// <summary>
        /// Binds DDLSubject to SubjectInfo rows, highest ID first, then appends a placeholder item
        /// with value 0 and selects it.
        /// </summary>
        private void LoadSubject() 
        {
            string strSql = "";
            // Power Y lists every subject. Otherwise a subject is listed only when the user code
            // is a whole entry in the comma-separated EditUserCode.
            if (strPower == "Y")
            {
                strSql = "select ID,SubjectName from SubjectInfo order by ID desc";
            }
            else
            {
                // Both sides are wrapped in commas. For EditUserCode "u1,u22" the column becomes
                // ",u1,u22,". User u2 looks for ",u2,", which is absent, while u22 finds ",u22,".
                strSql = "select ID,SubjectName from SubjectInfo where (','+EditUserCode+',') like '%,' + @UserCode + ',%' order by ID desc";
            }                      
            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            SqlConnection MyConn = new SqlConnection( strConn );
            SqlDataAdapter adpt = new SqlDataAdapter(strSql,MyConn);
            // The @UserCode parameter is added in both branches, and the query for power Y simply
            // does not use it.
            adpt.SelectCommand.Parameters.Add(new SqlParameter("@UserCode", myUserCode.Value));
            DataSet ds = new DataSet();						
            // Fill opens the closed connection and closes it again itself, so only disposal
            // remains afterwards.
            adpt.Fill(ds,"SubjectList");		
            DDLSubject.DataTextField = "SubjectName";
            DDLSubject.DataValueField ="ID";
            DDLSubject.DataSource = ds.Tables["SubjectList"].DefaultView;
            DDLSubject.DataBind();						
            adpt.Dispose();
            ds.Dispose();
            MyConn.Dispose();
            // The placeholder is added after binding, so it sits last. Selecting it leaves "0" as
            // the subject value on a new record. LoadInfo clears this selection before picking the
            // stored subject.
            ListItem aListItem=new ListItem("--请选择所属科目--","0");
            DDLSubject.Items.Add(aListItem);		
            DDLSubject.Items.FindByValue("0").Selected=true;
        }
        //加载知识点
        private void LoadLoreInfo() 
        {
            string strSql = "";
            // Knowledge points are SysParmInfo rows tagged LoreInfo whose ParmValue holds a
            // subject ID, highest ID first. With the placeholder subject selected, the value sent
            // is "0".
            strSql = "select ID,ParmName,ParmName as OldName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue=@ParmValue order by ID desc";
            string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            SqlConnection MyConn = new SqlConnection( strConn );
            SqlDataAdapter adpt = new SqlDataAdapter(strSql,MyConn);
            // Reads the currently selected subject, so callers must set DDLSubject first. With no
            // item marked, SelectedItem is the first item.
            adpt.SelectCommand.Parameters.Add(new SqlParameter("@ParmValue", DDLSubject.SelectedItem.Value));
            DataSet ds = new DataSet();						
            adpt.Fill(ds,"LoreInfo");		
            // Items show ParmName but carry the row ID. LoadInfo picks the stored knowledge point
            // by its text, that is, by the name.
            DDLLoreName.DataTextField = "ParmName";
            DDLLoreName.DataValueField ="ID";
            DDLLoreName.DataSource = ds.Tables["LoreInfo"].DefaultView;
            DDLLoreName.DataBind();						
            adpt.Dispose();
            ds.Dispose();
            MyConn.Dispose();
        }

        /// <summary>
        /// Runs on postback, after Page_Load, when the subject changes. The panel A and B option
        /// inputs are read by name from Request.Form rather than through declared controls. Their
        /// typed text is copied into the page fields so it can be written out again; otherwise the
        /// fields would come back empty and the options would be lost.
        /// </summary>
        private void DDLSubject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // These locals shadow the page fields of the same names. Only the assignments through
            // this. further down reach the fields.
            string strRubricDocAA = "";
            string strRubricDocAB = "";
            string strRubricDocAC = "";
            string strRubricDocAD = "";
            string strRubricDocAE = "";
            string strRubricDocAF = "";

            string strRubricDocBA = "";
            string strRubricDocBB = "";
            string strRubricDocBC = "";
            string strRubricDocBD = "";
            string strRubricDocBE = "";
            string strRubricDocBF = "";

            if (PanalA.Visible == true)
            {
                // Each ASCII apostrophe is swapped for the full-width ＇ character; for example,
                // it's becomes it＇s.
                strRubricDocAA = Request.Form["txtRubricDocAA"].ToString().Replace("'", "＇");
                strRubricDocAB = Request.Form["txtRubricDocAB"].ToString().Replace("'", "＇");
                strRubricDocAC = Request.Form["txtRubricDocAC"].ToString().Replace("'", "＇");
                strRubricDocAD = Request.Form["txtRubricDocAD"].ToString().Replace("'", "＇");
                strRubricDocAE = Request.Form["txtRubricDocAE"].ToString().Replace("'", "＇");
                strRubricDocAF = Request.Form["txtRubricDocAF"].ToString().Replace("'", "＇");
            }

            // A hidden panel leaves its six values empty, so only the options of the visible panel
            // carry over.
            if (PanelB.Visible == true)
            {
                strRubricDocBA = Request.Form["txtRubricDocBA"].ToString().Replace("'", "＇");
                strRubricDocBB = Request.Form["txtRubricDocBB"].ToString().Replace("'", "＇");
                strRubricDocBC = Request.Form["txtRubricDocBC"].ToString().Replace("'", "＇");
                strRubricDocBD = Request.Form["txtRubricDocBD"].ToString().Replace("'", "＇");
                strRubricDocBE = Request.Form["txtRubricDocBE"].ToString().Replace("'", "＇");
                strRubricDocBF = Request.Form["txtRubricDocBF"].ToString().Replace("'", "＇");
            }

            // Copies the values into the page fields that the rendered option inputs are refilled
            // from.
            this.strRubricDocAA = strRubricDocAA;
            this.strRubricDocAB = strRubricDocAB;
            this.strRubricDocAC = strRubricDocAC;
            this.strRubricDocAD = strRubricDocAD;
            this.strRubricDocAE = strRubricDocAE;
            this.strRubricDocAF = strRubricDocAF;

            this.strRubricDocBA = strRubricDocBA;
            this.strRubricDocBB = strRubricDocBB;
            this.strRubricDocBC = strRubricDocBC;
            this.strRubricDocBD = strRubricDocBD;
            this.strRubricDocBE = strRubricDocBE;
            this.strRubricDocBF = strRubricDocBF;

            // Rebinding replaces the knowledge-point items with those of the newly chosen subject.
            LoadLoreInfo();
        }

		/// <summary>
		/// Reads one RubricInfo row by intID and spreads it across the form: flag and type, then
		/// the title and answers in the panel for that type, then the file links, difficulty, check
		/// and share choices, subject and knowledge point. Any exception, for example when a stored
		/// value has no matching list item and FindBy returns null, ends the method at the catch,
		/// leaving the form filled only up to that point.
		/// </summary>
		private void LoadInfo()
		{
                try
                {
                    //数据库连接
                    string sql="";
                    //原题
                    string OptionAnswer = "";
                    string strConn = System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                    SqlConnection MyConn = new SqlConnection( strConn );					
                    MyConn.Open();
                    // intID holds only digits, because Page_Load derived it from Convert.ToInt32.
                    sql = "select ID,SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,IsShare,ISCheck,RubricFileName,VodFileName,Flag,IsUse,OKMemo from RubricInfo where ID=" + intID;
                    SqlCommand MyCmd = new SqlCommand( sql , MyConn );					
                    // CloseConnection makes closing the reader close the connection as well.
                    SqlDataReader MyData=MyCmd.ExecuteReader(CommandBehavior.CloseConnection);								
                    // When no row has this ID, the form stays as Page_Load set it up.
                    if(MyData.Read())
                    {
                        // OptionAnswer holds the '#'-separated option texts for types A and B, and
                        // the question file name for type I.
                        OptionAnswer = MyData["OptionAnswer"].ToString().Trim();
                        //预置属性
                        CBLFlag.SelectedIndex = -1;
                        // Selections are cleared first because a DropDownList with more than one
                        // item marked selected throws when rendered, and DDLSubject already has
                        // the placeholder selected.
                        DDLSubject.SelectedIndex = -1;
                        DDLLoreName.SelectedIndex = -1;
                        // Only the single stored Flag value ends up checked in CBLFlag.
                        CBLFlag.Items.FindByValue(MyData["Flag"].ToString()).Selected=true;
                        DDLRubricType.SelectedIndex = -1;
                        DDLRubricType.Items.FindByValue(MyData["RubricType"].ToString()).Selected=true;
                        txtOKMemo.Text = MyData["OKMemo"].ToString();
                        // The type code picks both the panel to show and how OKAnswer is read.
                        switch (MyData["RubricType"].ToString())
                        {
                            case "A": //单选
                                txtRubricDocA.Value = MyData["RubricTitle"].ToString();
                                PanalA.Visible = true;
                                PanelB.Visible = false;
                                PanelC.Visible = false;
                                PanelD.Visible = false;
                                PanelE.Visible = false;
                                PanelH.Visible = false;
                                PanelJ.Visible = false;                            
                                //修改原题 
                                string[] strRubricDocA = OptionAnswer.Split('#');
                                for (int i = 0; i < strRubricDocA.Length; i++)
                                {
                                    if (strRubricDocA[i].ToString() != "")
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                strRubricDocAA = strRubricDocA[i].ToString();
                                                break;
                                            case 1:
                                                strRubricDocAB = strRubricDocA[i].ToString();
                                                break;
                                            case 2:
                                                strRubricDocAC = strRubricDocA[i].ToString();
                                                break;
                                            case 3:
                                                strRubricDocAD = strRubricDocA[i].ToString();
                                                break;
                                            case 4:
                                                strRubricDocAE = strRubricDocA[i].ToString();
                                                break;
                                            case 5:
                                                strRubricDocAF = strRubricDocA[i].ToString();
                                                break;
                                        }
                                    }
                                }
                                //单选答案
                                RBLOKAnswerA.SelectedIndex = -1;                            
                                // The stored answer is matched against item text; for example, an
                                // answer of B selects the item whose text is B.
                                RBLOKAnswerA.Items.FindByText(MyData["OKAnswer"].ToString()).Selected = true ;
                                break;
                            case "B": //多选
                                txtRubricDocB.Value = MyData["RubricTitle"].ToString();
                                PanalA.Visible = false;
                                PanelB.Visible = true;
                                PanelC.Visible = false;
                                PanelD.Visible = false;
                                PanelE.Visible = false;
                                PanelH.Visible = false;
                                PanelJ.Visible = false;                            
                                //修改原题 
                                string[] strRubricDocB = OptionAnswer.Split('#');
                                for (int i = 0; i < strRubricDocB.Length; i++)
                                {
                                    if (strRubricDocB[i].ToString() != "")
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                strRubricDocBA = strRubricDocB[i].ToString();
                                                break;
                                            case 1:
                                                strRubricDocBB = strRubricDocB[i].ToString();
                                                break;
                                            case 2:
                                                strRubricDocBC = strRubricDocB[i].ToString();
                                                break;
                                            case 3:
                                                strRubricDocBD = strRubricDocB[i].ToString();
                                                break;
                                            case 4:
                                                strRubricDocBE = strRubricDocB[i].ToString();
                                                break;
                                            case 5:
                                                strRubricDocBF = strRubricDocB[i].ToString();
                                                break;
                                        }
                                    }
                                }
                                //多选答案
                                string[] strOKAA = MyData["OKAnswer"].ToString().Split('#');
                                for (int i = 0; i < strOKAA.Length ; i++)
                                {                            
                                    CBLOKAnswerB.Items.FindByText(strOKAA[i].Trim()).Selected = true;
                                }
                                break;
                            case "C": //判断
                                // For type C the answer column is read into OptionAnswer. "Y"
                                // selects Y, and any other stored value, including an empty one,
                                // selects N.
                                OptionAnswer = MyData["OKAnswer"].ToString().Trim();
                                txtRubricDocC.Value = MyData["RubricTitle"].ToString();
                                PanalA.Visible = false;
                                PanelB.Visible = false;
                                PanelC.Visible = true;
                                PanelD.Visible = false;
                                PanelE.Visible = false;
                                PanelH.Visible = false;
                                PanelJ.Visible = false;                                                              
                                RBLOKAnswerC.SelectedIndex = -1;
                                if (OptionAnswer == "Y")
                                {
                                    RBLOKAnswerC.Items.FindByValue("Y").Selected = true;
                                }
                                else
                                {
                                    RBLOKAnswerC.Items.FindByValue("N").Selected = true;
                                }                             
                                break;
                            case "D": //填空
                                txtRubricDocD.Value = MyData["RubricTitle"].ToString();
                                PanalA.Visible = false;
                                PanelB.Visible = false;
                                PanelC.Visible = false;
                                PanelD.Visible = true;
                                PanelE.Visible = false;
                                PanelH.Visible = false;
                                PanelJ.Visible = false;                            
                                //填空答案
                                string[] strOKAD = MyData["OKAnswer"].ToString().Split('#');
                                for (int i = 0; i < strOKAD.Length; i++)
                                {
                                    if (strOKAD[i].ToString() != "")
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                txtOKAnswerDA.Text = strOKAD[i].ToString();
                                                break;
                                            case 1:
                                                txtOKAnswerDB.Text = strOKAD[i].ToString();
                                                break;
                                            case 2:
                                                txtOKAnswerDC.Text = strOKAD[i].ToString();
                                                break;
                                            case 3:
                                                txtOKAnswerDD.Text = strOKAD[i].ToString();
                                                break;
                                            case 4:
                                                txtOKAnswerDE.Text = strOKAD[i].ToString();
                                                break;
                                            case 5:
                                                txtOKAnswerDF.Text = strOKAD[i].ToString();
                                                break;
                                        }
                                    }
                                }
                                break;
                            // Types E, F, G and H share PanelE, its title field and txtOKAnswerE.
                            // Only the type list value tells them apart.
                            case "E": //简答
                                txtRubricDocE.Value = MyData["RubricTitle"].ToString();
                                PanalA.Visible = false;
                                PanelB.Visible = false;
                                PanelC.Visible = false;
                                PanelD.Visible = false;
                                PanelE.Visible = true;
                                PanelH.Visible = false;
                                PanelJ.Visible = false;                            
                                txtOKAnswerE.Value = MyData["OKAnswer"].ToString();                            
                                break;
                            case "F": //分析
                                txtRubricDocE.Value = MyData["RubricTitle"].ToString();
                                PanalA.Visible = false;
                                PanelB.Visible = false;
                                PanelC.Visible = false;
                                PanelD.Visible = false;
                                PanelE.Visible = true;
                                PanelH.Visible = false;
                                PanelJ.Visible = false;                            
                                txtOKAnswerE.Value = MyData["OKAnswer"].ToString();                            
                                break;
                            case "G": //论述
                                txtRubricDocE.Value = MyData["RubricTitle"].ToString();
                                PanalA.Visible = false;
                                PanelB.Visible = false;
                                PanelC.Visible = false;
                                PanelD.Visible = false;
                                PanelE.Visible = true;
                                PanelH.Visible = false;
                                PanelJ.Visible = false;                            
                                txtOKAnswerE.Value = MyData["OKAnswer"].ToString();                            
                                break;
                            case "H": //应用
                                txtRubricDocE.Value = MyData["RubricTitle"].ToString();
                                PanalA.Visible = false;
                                PanelB.Visible = false;
                                PanelC.Visible = false;
                                PanelD.Visible = false;
                                PanelE.Visible = true;
                                PanelH.Visible = false;
                                PanelJ.Visible = false;                            
                                txtOKAnswerE.Value = MyData["OKAnswer"].ToString();                            
                                break;
                            case "I": //试卷
                                txtRubricDocH.Value = MyData["RubricTitle"].ToString();
                                PanalA.Visible = false;
                                PanelB.Visible = false;
                                PanelC.Visible = false;
                                PanelD.Visible = false;
                                PanelE.Visible = false;
                                PanelH.Visible = true;
                                PanelJ.Visible = false;                            
                                //原题文件
                                if (OptionAnswer != "")
                                {
                                    labOptionAnswerFileH.Visible = false;
                                    labOptionAnswerFileH.Text = OptionAnswer;
                                    labLookOptionAnswerFileH.Visible = true;
                                    LBDelOptionAnswerFileH.Visible = true;
                                    labLookOptionAnswerFileH.Text = "<a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(OptionAnswer).Replace("'", "&#39;")+"' target='_blank'>查看原题</a>";
                                }
                                else
                                {
                                    labOptionAnswerFileH.Visible = false;
                                    labOptionAnswerFileH.Text = "";
                                    labLookOptionAnswerFileH.Visible = false;
                                    LBDelOptionAnswerFileH.Visible = false;
                                }
                                //答案文件
                                if (MyData["OKAnswer"].ToString().Trim() != "")
                                {
                                    labOKAnswerFileH.Visible = false;
                                    labOKAnswerFileH.Text = MyData["OKAnswer"].ToString().Trim();
                                    labLookOKAnswerFileH.Visible = true;
                                    LBDelOKAnswerFileH.Visible = true;
                                    labLookOKAnswerFileH.Text = "<a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(MyData["OKAnswer"].ToString().Trim()).Replace("'", "&#39;")+"' target='_blank'>查看答案</a>";
                                }
                                else
                                {
                                    labOKAnswerFileH.Visible = false;
                                    labOKAnswerFileH.Text = "";
                                    labLookOKAnswerFileH.Visible = false;
                                    LBDelOKAnswerFileH.Visible = false;
                                }
                                break;
                            // Type J shows its own panel and puts the answer in a text box rather
                            // than a hidden field.
                            case "J": //文件
                                txtRubricDocJ.Value = MyData["RubricTitle"].ToString();
                                PanalA.Visible = false;
                                PanelB.Visible = false;
                                PanelC.Visible = false;
                                PanelD.Visible = false;
                                PanelE.Visible = false;
                                PanelH.Visible = false;
                                PanelJ.Visible = true;                            
                                txtOKAnswerJ.Text = MyData["OKAnswer"].ToString();                            
                                break;
                        }

                        //附件
                        if (MyData["RubricFileName"].ToString() != "")
                        {
                            labFileName.Visible = false;
                            labFileName.Text = MyData["RubricFileName"].ToString();
                            labLookFileName.Visible = true;
                            LBDelFileName.Visible = true;
                            labLookFileName.Text = "<a href='../FrmDownLoad.aspx?FileName="+Server.HtmlEncode(MyData["RubricFileName"].ToString()).Replace("'", "&#39;")+"' target='_blank'>查看附件</a>";
                        }
                        else
                        {
                            labFileName.Visible = false;
                            labFileName.Text = "";
                            labLookFileName.Visible = false;
                            LBDelFileName.Visible = false;
                        }
                        //新传音视频附件
                        if (MyData["VodFileName"].ToString() != "")
                        {
                            labVodFile.Visible = false;
                            labVodFile.Text = MyData["VodFileName"].ToString();
                            labLookVodFile.Visible = true;
                            LBDelVodFile.Visible = true;
                            labLookVodFile.Text = "<a href='#' onclick=\"javascript:ShowVodInfo('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(MyData["VodFileName"].ToString()))+"')\">在线播放</a>";
                        }
                        else
                        {
                            labVodFile.Visible = false;
                            labVodFile.Text = "";
                            labLookVodFile.Visible = false;
                            LBDelVodFile.Visible = false;
                        }
                        //预置属性
                        DDLDifficulty.SelectedIndex = -1;
                        RBLIsCheck.SelectedIndex = -1;
                        DDLLoreName.SelectedIndex = -1;
                        DDLDifficulty.Items.FindByValue(MyData["Difficulty"].ToString()).Selected=true;
                        RBLIsCheck.Items.FindByValue(MyData["ISCheck"].ToString()).Selected=true;
                        RBLIsShare.Items.FindByValue(MyData["ISShare"].ToString()).Selected=true;
                        // The subject must be selected before LoadLoreInfo, which reads DDLSubject
                        // to choose the knowledge points. The stored LoreName is then matched by
                        // text among the newly bound items.
                        DDLSubject.Items.FindByValue(MyData["SubjectID"].ToString()).Selected=true;
                        LoadLoreInfo();
                        DDLLoreName.Items.FindByText(MyData["LoreName"].ToString()).Selected=true;                        
                    }																				
                    // Reached only when nothing above threw. On an exception the catch is entered
                    // without these closes running.
                    MyData.Close();
                    MyConn.Close();
                    MyConn.Dispose();
                }
                catch 
                {
                }            
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the handlers, including Page_Load, before base.OnInit, so they
		/// are attached before the Load and control events fire.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.DDLSubject.SelectedIndexChanged += new System.EventHandler(this.DDLSubject_SelectedIndexChanged);
            this.DDLRubricType.SelectedIndexChanged += new System.EventHandler(this.DDLRubricType_SelectedIndexChanged);
            this.LBDelOptionAnswerFileH.Click += new System.EventHandler(this.LBDelOptionAnswerFileH_Click);
            this.LBDelOKAnswerFileH.Click += new System.EventHandler(this.LBDelOKAnswerFileH_Click);
            this.LBDelFileName.Click += new System.EventHandler(this.LBDelFileName_Click);
            this.LBDelVodFile.Click += new System.EventHandler(this.LBDelVodFile_Click);
            this.ImgButEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButEdit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
        //附件删除
        private void LBDelFileName_Click(object sender, System.EventArgs e)
        {
            //题目附件            
            if (labFileName.Text != "")
            {
                // Deletes the file under PublicFile next to the page's parent folder, named by the
                // hidden label that view state restored from LoadInfo. File.Delete does not throw
                // when the file is already gone, so the column is still blanked. intID is already
                // set, because Page_Load runs before this handler. Empty label text means nothing
                // was loaded, and the click does nothing.
                System.IO.File.Delete(this.Server.MapPath("../") + "\\PublicFile\\" + labFileName.Text.Trim());
                labFileName.Visible = false;
                labLookFileName.Visible = false;
                LBDelFileName.Visible = false;
                // Blanks RubricFileName for record intID, so the next LoadInfo hides the
                // attachment links.
                objFun.ExecuteSql("update RubricInfo set RubricFileName='' where ID="+intID);
            }
        }
        //附件删除
        private void LBDelVodFile_Click(object sender, System.EventArgs e)
        {
            //题目附件            
            if (labVodFile.Text != "")
            {
                // Same steps as the attachment delete, applied to the media file and the
                // VodFileName column.
                System.IO.File.Delete(this.Server.MapPath("../") + "\\PublicFile\\" + labVodFile.Text.Trim());
                labVodFile.Visible = false;
                labLookVodFile.Visible = false;
                LBDelVodFile.Visible = false;
                objFun.ExecuteSql("update RubricInfo set VodFileName='' where ID="+intID);
            }
        }

        private void LBDelOptionAnswerFileH_Click(object sender, System.EventArgs e)
        {
            //题目附件            
            if (labOptionAnswerFileH.Text !="")
            {
                System.IO.File.Delete(this.Server.MapPath("../") + "\\PublicFile\\" + labOptionAnswerFileH.Text.Trim());
                labOptionAnswerFileH.Visible = false;
                labLookOptionAnswerFileH.Visible = false;
                LBDelOptionAnswerFileH.Visible = false;
                objFun.ExecuteSql("update RubricInfo set OptionAnswer='' where ID="+intID);
            }
        }
        //删除附件
        private void LBDelOKAnswerFileH_Click(object sender, System.EventArgs e)
        {
            //答案附件            
            if (labOKAnswerFileH.Text != "")
            {
                System.IO.File.Delete(this.Server.MapPath("../") + "\\PublicFile\\" + labOKAnswerFileH.Text.Trim());
                labOKAnswerFileH.Visible = false;
                labLookOKAnswerFileH.Visible = false;
                LBDelOKAnswerFileH.Visible = false;
                objFun.ExecuteSql("update RubricInfo set OKAnswer='' where ID="+intID);
            }
        }

        /// <summary>
        /// Writes only an alert script; no form value is read or stored.
        /// </summary>
        private void ImgButEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Write("<script>alert('友情提示：此版本为试用，此功能暂未开放，联系QQ:10000000！联系电话：13800000000！')</script>");
		}
        //题型
        private void DDLRubricType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Runs on postback when the type list changes and shows the panel for the new code.
            // Code "0" shows panel A, like A. labOKAnswerTipInfo is shown for E, G and H and
            // hidden for the other handled codes. A code with no case leaves every panel as it
            // was.
            switch (DDLRubricType.SelectedItem.Value)
            {
                case "0":
                    PanalA.Visible = true;
                    PanelB.Visible = false;
                    PanelC.Visible = false;
                    PanelD.Visible = false;
                    PanelE.Visible = false;
                    PanelH.Visible = false;
                    labOKAnswerTipInfo.Visible = false;
                    PanelJ.Visible = false;
                    break;
                case "A":
                    PanalA.Visible = true;
                    PanelB.Visible = false;
                    PanelC.Visible = false;
                    PanelD.Visible = false;
                    PanelE.Visible = false;
                    labOKAnswerTipInfo.Visible = false;
                    PanelH.Visible = false;
                    PanelJ.Visible = false;
                    break;
                case "B":
                    PanalA.Visible = false;
                    PanelB.Visible = true;
                    PanelC.Visible = false;
                    labOKAnswerTipInfo.Visible = false;
                    PanelD.Visible = false;
                    PanelE.Visible = false;
                    PanelH.Visible = false;
                    PanelJ.Visible = false;
                    break;
                case "C":
                    PanalA.Visible = false;
                    PanelB.Visible = false;
                    PanelC.Visible = true;
                    PanelD.Visible = false;
                    PanelE.Visible = false;
                    labOKAnswerTipInfo.Visible = false;
                    PanelH.Visible = false;
                    PanelJ.Visible = false;
                    break;
                // D is the only case that leaves labOKAnswerTipInfo as it was.
                case "D":
                    PanalA.Visible = false;
                    PanelB.Visible = false;
                    PanelC.Visible = false;
                    PanelD.Visible = true;
                    PanelE.Visible = false;
                    PanelH.Visible = false;
                    PanelJ.Visible = false;
                    break;
                // E to H all use PanelE, which matches how LoadInfo shows these types.
                case "E":
                    PanalA.Visible = false;
                    PanelB.Visible = false;
                    PanelC.Visible = false;
                    PanelD.Visible = false;
                    PanelE.Visible = true;
                    labOKAnswerTipInfo.Visible = true;
                    PanelH.Visible = false;
                    PanelJ.Visible = false;
                    break;
                case "F":
                    PanalA.Visible = false;
                    PanelB.Visible = false;
                    PanelC.Visible = false;
                    PanelD.Visible = false;
                    PanelE.Visible = true;
                    labOKAnswerTipInfo.Visible = false;
                    PanelH.Visible = false;
                    PanelJ.Visible = false;
                    break;
                case "G":
                    PanalA.Visible = false;
                    PanelB.Visible = false;
                    PanelC.Visible = false;
                    PanelD.Visible = false;
                    PanelE.Visible = true;
                    labOKAnswerTipInfo.Visible = true;
                    PanelH.Visible = false;
                    PanelJ.Visible = false;
                    break;
                case "H":
                    PanalA.Visible = false;
                    PanelB.Visible = false;
                    PanelC.Visible = false;
                    PanelD.Visible = false;
                    PanelE.Visible = true;
                    labOKAnswerTipInfo.Visible = true;
                    PanelH.Visible = false;
                    PanelJ.Visible = false;
                    break;
                case "I":
                    PanalA.Visible = false;
                    PanelB.Visible = false;
                    PanelC.Visible = false;
                    PanelD.Visible = false;
                    PanelE.Visible = false;
                    PanelH.Visible = true;
                    labOKAnswerTipInfo.Visible = false;
                    PanelJ.Visible = false;
                    break;
                case "J":
                    PanalA.Visible = false;
                    PanelB.Visible = false;
                    PanelC.Visible = false;
                    PanelD.Visible = false;
                    PanelE.Visible = false;
                    PanelH.Visible = false;
                    labOKAnswerTipInfo.Visible = false;
                    PanelJ.Visible = true;
                    break; 
            }
        }        
	}
}
