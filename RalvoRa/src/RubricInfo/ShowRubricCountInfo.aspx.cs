/*
 * Renders a chart counting RubricInfo rows for one subject, taken from the ID request value,
 * grouped by one of four categories: question type, knowledge point, difficulty or bank flag.
 * Page_Load checks the login cookie and creates myFlagImg; on the first request it then draws the
 * chart for the drop-down's current category. Both selection-change handlers run after Load on a
 * postback and redraw the same way. Each Show...Char method builds two parallel comma-separated
 * strings, group labels and their counts, and passes them to the Chart object, whose returned HTML
 * becomes labCountType's text. The radio list chooses ChartA or ChartB, and an ExamUserStyleInfo
 * cookie value of "Y" passes the visible captions through ConvertGBBig.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Code21cnChart;

namespace RalvoRa.RubricInfo
{
	/// <summary>
	/// ShowRubricCountInfo 的摘要说明。
	/// </summary>
	public class ShowRubricCountInfo : System.Web.UI.Page
	{
		/// <summary>
		/// Cookie references filled from the request in Page_Load and URL-decoded there;
		/// myUserStyle is read again by both change handlers.
		/// </summary>
		private System.Web.HttpCookie myUserCode= null;
		private System.Web.HttpCookie myUserName= null;
		private System.Web.HttpCookie myUserSex= null;
		private System.Web.HttpCookie myDeptID= null;
		private System.Web.HttpCookie myUserStyle= null;
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		protected System.Web.UI.WebControls.Label labTypeTip;
		protected System.Web.UI.WebControls.Label labCountTypeTip;
		protected System.Web.UI.WebControls.Label labCountType;
		protected System.Web.UI.WebControls.DropDownList DDLType;
		protected System.Web.UI.WebControls.Label labImgTypeTip;
		protected System.Web.UI.WebControls.RadioButtonList RBLImgType;

        /// <summary>
        /// Helper used for the single-value count queries, label lookups, the CheckInfo gate and
        /// ConvertGBBig text conversion.
        /// </summary>
        private PublicFun objFun = new PublicFun();
        /// <summary>
        /// Subject ID as a string of digits; it is concatenated into every count query and the
        /// knowledge-point lookup.
        /// </summary>
        private string intID = "0";
  
		private void Page_Load(object sender, System.EventArgs e)
		{
            // The new HttpCookie is replaced at once by the request's cookie, so the field ends up
            // null when the browser sent no such cookie; the same holds for the four pairs below.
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

            // Convert.ToInt32 turns a missing ID into 0 and throws on non-numeric text, so only an
            // integer's digits reach CheckString.
            intID = objFun.CheckString(System.Convert.ToInt32(Request["ID"]).ToString());

            // Without a user code the page sends script that points the top window to Index.htm
            // and closes this window; Response.End then stops the rest of the request.
            if (myUserCode == null || myUserCode.Value == "")
            {
                Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
                Response.End();
            }
            else
            {
                // Cookie values are stored URL-encoded, so each is decoded in place before it is
                // compared or shown.
                myUserCode.Value = Server.UrlDecode(myUserCode.Value);  // 读取指定Cookie
                myUserName.Value = Server.UrlDecode(myUserName.Value);  // 读取指定Cookie
                myDeptID.Value = Server.UrlDecode(myDeptID.Value);  // 读取指定Cookie
                myUserSex.Value = Server.UrlDecode(myUserSex.Value);  // 读取指定Cookie
                myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);  // 读取指定Cookie

                // myFlagImg is static, so a single Chart object is shared by every instance of
                // this page; it is replaced here before any chart method can run.
                myFlagImg = new Chart();

                // Postbacks skip this block because the change handlers, which fire after Load,
                // redraw the chart themselves.
                if (!Page.IsPostBack)
                {
                    // When CheckInfo returns anything other than "Yes", only an alert is written
                    // and no chart or caption conversion happens.
                    if (objFun.CheckInfo() != "Yes")
                    {
                        Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
                    }
                    else
                    {
                        // Draws the default view from whatever item the drop-down has selected at
                        // first load; the codes A to D match the four chart methods, and any other
                        // value draws nothing.
                        switch (DDLType.SelectedItem.Value)
                        {
                            case "A":
                                labCountTypeTip.Text = "题型分析";
                                ShowTypeChar();
                                break;
                            case "B":
                                labCountTypeTip.Text = "知识点";
                                ShowLoreChar();
                                break;
                            case "C":
                                labCountTypeTip.Text = "难易程度";
                                ShowDiffChar();
                                break;
                            case "D":
                                labCountTypeTip.Text = "题库类别";
                                ShowFlagChar();
                                break;
                        }

                        // Converts the fixed captions once on the first request; the indexes used
                        // assume DDLType holds at least four items and RBLImgType at least two.
                        if (myUserStyle.Value=="Y")
                        {
                            this.ImgButClose.ImageUrl = "../image/BigImg/button/butClose.gif";
                            labTip.Text = objFun.ConvertGBBig(labTip.Text);
                            labTypeTip.Text = objFun.ConvertGBBig(labTypeTip.Text);
                            labCountTypeTip.Text = objFun.ConvertGBBig(labCountTypeTip.Text);
                            labImgTypeTip.Text = objFun.ConvertGBBig(labImgTypeTip.Text);
                            DDLType.Items[0].Text = objFun.ConvertGBBig(DDLType.Items[0].Text);
                            DDLType.Items[1].Text = objFun.ConvertGBBig(DDLType.Items[1].Text);
                            DDLType.Items[2].Text = objFun.ConvertGBBig(DDLType.Items[2].Text);
                            DDLType.Items[3].Text = objFun.ConvertGBBig(DDLType.Items[3].Text);
                            RBLImgType.Items[0].Text = objFun.ConvertGBBig(RBLImgType.Items[0].Text);
                            RBLImgType.Items[1].Text = objFun.ConvertGBBig(RBLImgType.Items[1].Text);
                        }
                    }
                }
            }
        }

        #region 显示数据文件类型统计
        /// <summary>
        /// Counts the subject's rows for each Flag code A to D and charts them under four fixed
        /// bank-type labels.
        /// </summary>
        private void ShowFlagChar()
        {
            // Label order must match the order of the four count queries below, since the chart
            // pairs labels and values by position.
            string strClass = "正规题库,练习题库,模拟题库,竞赛题库,";
            string strInfo = "";

            //统计A类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where Flag='A' and SubjectID="+intID,"CountInfo") + ",";

            //统计B类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where Flag='B' and SubjectID="+intID,"CountInfo") + ",";

            //统计C类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where Flag='C' and SubjectID="+intID,"CountInfo") + ",";

            //统计D类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where Flag='D' and SubjectID="+intID,"CountInfo") + ",";

            // Always true here because every count appends a comma; the trailing comma is cut from
            // both lists, e.g. counts 5, 0, 3 and 2 give "5,0,3,2,", which becomes "5,0,3,2".
            if (strInfo.Length>0)
            {
                strInfo=strInfo.Substring(0,strInfo.Length-1);
                strClass=strClass.Substring(0,strClass.Length-1);
            }

            // Value "A" selects ChartA; any other selection uses ChartB.
            if (RBLImgType.SelectedItem.Value == "A")
            {
                labCountType.Text= myFlagImg.ChartA(strClass,strInfo,65,120,10,10,320,280,"A","试题总数","题库分布");
                // Removes two fixed text fragments from the markup the chart returns before it is
                // displayed.
                labCountType.Text = labCountType.Text.Replace("版权所有：","");
                labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(示例作者制作)","");
            }
            else
            {
                // If ChartB throws, the alert reports that there is no data to make a pie chart,
                // and labCountType keeps its previous text.
                try
                {
                    labCountType.Text = myFlagImg.ChartB(strClass,strInfo,90,120,200,200,"总数","分布");
                    labCountType.Text = labCountType.Text.Replace("版权所有：","");
                    labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(示例作者制作)","");
                }
                catch
                {
                    Response.Write("<script>alert('没有数据，无法转换为饼图！')</script>");
                    return;
                }

            }

        }


        #endregion

        #region 显示题型信息统计
        /// <summary>
        /// Charts the subject's row counts for the ten RubricType codes A to J, with labels looked
        /// up through GetRubricType.
        /// </summary>
        private void ShowTypeChar()
        {
            // Labels are fetched in the same A to J order as the counts below, keeping both lists
            // aligned by position.
            string strClass = "" + objFun.GetRubricType("A","0") +","+ objFun.GetRubricType("B","0") + ",";
            strClass+=objFun.GetRubricType("C","0")+"," + objFun.GetRubricType("D","0") + ",";
            strClass+= objFun.GetRubricType("E","0")+"," + objFun.GetRubricType("F","0") + ",";
            strClass+= objFun.GetRubricType("G","0")+"," + objFun.GetRubricType("H","0") + ",";
            strClass+= objFun.GetRubricType("I","0")+"," + objFun.GetRubricType("J","0") + ",";

            string strInfo = "";

            //统计A类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where RubricType='A' and SubjectID="+intID,"CountInfo") + ",";

            //统计B类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where RubricType='B' and SubjectID="+intID,"CountInfo") + ",";

            //统计C类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where RubricType='C' and SubjectID="+intID,"CountInfo") + ",";

            //统计D类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where RubricType='D' and SubjectID="+intID,"CountInfo") + ",";

            //统计E类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where RubricType='E' and SubjectID="+intID,"CountInfo") + ",";

            //统计F类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where RubricType='F' and SubjectID="+intID,"CountInfo") + ",";

            //统计G类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where RubricType='G' and SubjectID="+intID,"CountInfo") + ",";

            //统计H类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where RubricType='H' and SubjectID="+intID,"CountInfo") + ",";

            //统计I类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where RubricType='I' and SubjectID="+intID,"CountInfo") + ",";

            //统计J类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where RubricType='J' and SubjectID="+intID,"CountInfo") + ",";

            // Strips the trailing comma from both lists; the type chart always has ten entries, so
            // neither string is empty.
            if (strInfo.Length>0)
            {
                strInfo=strInfo.Substring(0,strInfo.Length-1);
                strClass=strClass.Substring(0,strClass.Length-1);
            }

            // Same ChartA or ChartB choice and text cleanup as the flag chart, with a
            // type-distribution title.
            if (RBLImgType.SelectedItem.Value == "A")
            {
                labCountType.Text= myFlagImg.ChartA(strClass,strInfo,65,120,10,10,320,280,"A","试题总数","题型分布");
                labCountType.Text = labCountType.Text.Replace("版权所有：","");
                labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(示例作者制作)","");
            }
            else
            {
                try
                {
                    labCountType.Text = myFlagImg.ChartB(strClass,strInfo,90,120,200,200,"总数","分布");
                    labCountType.Text = labCountType.Text.Replace("版权所有：","");
                    labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(示例作者制作)","");
                }
                catch
                {
                    Response.Write("<script>alert('没有数据，无法转换为饼图！')</script>");
                    return;
                }
            }
        }
        #endregion

        #region 显示知识点统计
        /// <summary>
        /// Charts one bar or slice per knowledge point registered for the subject in SysParmInfo,
        /// counting RubricInfo rows whose LoreName matches it.
        /// </summary>
        private void ShowLoreChar()
        {
            string strClass="";
            string strInfo = "";

            string sqlStr;
            // Knowledge points are the ParmName values of rows tagged 'LoreInfo' whose ParmValue
            // is the subject ID, newest ID first.
            sqlStr="select ParmName from SysParmInfo where ParmMemo='LoreInfo' and ParmValue='"+intID+"' order by ID desc";

            string Conn;
            // Connection string comes from the strConn application setting.
            Conn = ConfigurationSettings.AppSettings["strConn"];
            SqlConnection objConn = new SqlConnection(Conn);
            SqlDataAdapter SqlDap = new SqlDataAdapter(sqlStr,objConn);
            DataSet ds;
            ds = new DataSet();
            // Fill opens the closed connection itself and closes it when finished.
            SqlDap.Fill(ds,"LoreInfo");
            for(int i=0;i<ds.Tables["LoreInfo"].Rows.Count;i++)
            {
                //统计知识点分析
                strClass+= ds.Tables["LoreInfo"].Rows[i]["ParmName"].ToString() + ",";
                // Single quotes in the point name are doubled so the name stays one SQL string
                // literal; label and count are appended in the same iteration, keeping the lists
                // aligned.
                strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where LoreName='"+ds.Tables["LoreInfo"].Rows[i]["ParmName"].ToString().Replace("'","''")+"' and SubjectID="+intID,"CountInfo") + ",";
            }


            // Releases the adapter, data set and connection once all names and counts have been
            // read.
            SqlDap.Dispose();
            ds.Dispose();
            objConn.Dispose();

            // Unlike the fixed-list charts, both strings stay empty when the subject has no
            // knowledge points; this guard keeps Substring from receiving a length of -1.
            if (strInfo.Length>0)
            {
                strInfo=strInfo.Substring(0,strInfo.Length-1);
                strClass=strClass.Substring(0,strClass.Length-1);
            }

            // With empty lists, the ChartB path falls into the catch and shows the no-data alert.
            if (RBLImgType.SelectedItem.Value == "A")
            {
                labCountType.Text= myFlagImg.ChartA(strClass,strInfo,65,120,10,10,320,280,"A","试题总数","知识点");
                labCountType.Text = labCountType.Text.Replace("版权所有：","");
                labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(示例作者制作)","");
            }
            else
            {
                try
                {
                    labCountType.Text = myFlagImg.ChartB(strClass,strInfo,90,120,200,200,"总数","分布");
                    labCountType.Text = labCountType.Text.Replace("版权所有：","");
                    labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(示例作者制作)","");
                }
                catch
                {
                    Response.Write("<script>alert('没有数据，无法转换为饼图！')</script>");
                    return;
                }
            }
        }
        #endregion

        #region 显示难易程度统计
        /// <summary>
        /// Charts the subject's row counts for the five Difficulty codes A to E.
        /// </summary>
        private void ShowDiffChar()
        {
            // Labels run from hardest to easiest, in the same order as the codes A to E queried
            // below.
            string strClass = "难,较难,中等,较易,容易,";
            string strInfo = "";

            //统计A类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where Difficulty='A' and SubjectID="+intID,"CountInfo") + ",";

            //统计B类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where Difficulty='B' and SubjectID="+intID,"CountInfo") + ",";

            //统计C类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where Difficulty='C' and SubjectID="+intID,"CountInfo") + ",";

            //统计D类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where Difficulty='D' and SubjectID="+intID,"CountInfo") + ",";

            //统计E类
            strInfo+= objFun.GetValues("select Count(*) as CountInfo from RubricInfo where Difficulty='E' and SubjectID="+intID,"CountInfo") + ",";

            // Strips the trailing comma from the five-entry lists.
            if (strInfo.Length>0)
            {
                strInfo=strInfo.Substring(0,strInfo.Length-1);
                strClass=strClass.Substring(0,strClass.Length-1);
            }

            if (RBLImgType.SelectedItem.Value == "A")
            {
                labCountType.Text= myFlagImg.ChartA(strClass,strInfo,65,120,10,10,320,280,"A","试题总数","题型分布");
                labCountType.Text = labCountType.Text.Replace("版权所有：","");
                labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(示例作者制作)","");
            }
            else
            {
                try
                {
                    labCountType.Text = myFlagImg.ChartB(strClass,strInfo,90,120,200,200,"总数","分布");
                    labCountType.Text = labCountType.Text.Replace("版权所有：","");
                    labCountType.Text = labCountType.Text.Replace("代码21世纪</a>(示例作者制作)","");
                }
                catch
                {
                    Response.Write("<script>alert('没有数据，无法转换为饼图！')</script>");
                    return;
                }
            }
        }
        #endregion

        /// <summary>
        /// After a category change, sets the heading and redraws with that category's chart method.
        /// </summary>
        private void DDLType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (DDLType.SelectedItem.Value)
            {
                case "A":
                    labCountTypeTip.Text = "题型分析";
                    ShowTypeChar();
                    break;
                case "B":
                    labCountTypeTip.Text = "知识点";
                    ShowLoreChar();
                    break;
                case "C":
                    labCountTypeTip.Text = "难易程度";
                    ShowDiffChar();
                    break;
                case "D":
                    labCountTypeTip.Text = "题库类别";
                    ShowFlagChar();
                    break;
            }

            // Only the heading is converted here, because it is the only caption this handler
            // resets.
            if (myUserStyle.Value=="Y")
                labCountTypeTip.Text = objFun.ConvertGBBig(labCountTypeTip.Text);
        }

        /// <summary>
        /// Changing the chart kind redraws the current category, so the same switch is repeated and
        /// the chosen method reads RBLImgType to pick ChartA or ChartB.
        /// </summary>
        private void RBLImgType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (DDLType.SelectedItem.Value)
            {
                case "A":
                    labCountTypeTip.Text = "题型分析";
                    ShowTypeChar();
                    break;
                case "B":
                    labCountTypeTip.Text = "知识点";
                    ShowLoreChar();
                    break;
                case "C":
                    labCountTypeTip.Text = "难易程度";
                    ShowDiffChar();
                    break;
                case "D":
                    labCountTypeTip.Text = "题库类别";
                    ShowFlagChar();
                    break;
            }

            if (myUserStyle.Value=="Y")
                labCountTypeTip.Text = objFun.ConvertGBBig(labCountTypeTip.Text);
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and change handlers are attached
		/// before the page raises those events.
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
            this.DDLType.SelectedIndexChanged += new System.EventHandler(this.DDLType_SelectedIndexChanged);
            this.RBLImgType.SelectedIndexChanged += new System.EventHandler(this.RBLImgType_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

        /// <summary>
        /// Shared chart generator, created in Page_Load and used by all four chart methods.
        /// </summary>
        private static Chart myFlagImg;
	}
}
