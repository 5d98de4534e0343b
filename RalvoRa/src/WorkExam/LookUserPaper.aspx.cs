/*
 * Shows one user's graded assessment paper. The login cookies are read first, and the top window
 * is sent to Index.htm when no user code is present. The paper ID and user code then come from the
 * request, with level "A" users held to their own code. On first load, and only after
 * objFun.CheckInfo returns "Yes", ShowUserAnswer fills the per-question answer and score arrays,
 * and ShowPaperInfo fills the paper name and total score and calls ShowSRubric to bind the
 * questions into DataGridA. The order matters: ShowSRubric indexes the arrays ShowUserAnswer
 * filled, and the closing grading-rule lookup reads the total from labCountFen, which
 * ShowPaperInfo sets.
 */
namespace RalvoRa.WorkExam {
  using System;
  using System.Data;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Configuration;
  using System.Data.SqlClient;

  public class LookUserPaper : System.Web.UI.Page {
    protected System.Web.UI.WebControls.Label labExamName;
    protected System.Web.UI.WebControls.Label labCountFen;
    protected System.Web.UI.WebControls.Label labResult;
    protected System.Web.UI.WebControls.Label labATitle;
    protected System.Web.UI.WebControls.DataGrid DataGridA;
    /// <summary>
    /// After Page_Load these hold the request's cookies, with their values URL-decoded in place;
    /// only myUserCode and myUserStyle are read again afterwards.
    /// </summary>
    private HttpCookie myUserCode = null;
    private HttpCookie myUserName = null;
    private HttpCookie myUserSex = null;
    private HttpCookie myDeptID = null;
    private HttpCookie myUserStyle = null;
    private PublicFun objFun = new PublicFun();
		/// <summary>
		/// Paper and user that every query on this page filters on; both are set in Page_Load
		/// before any query runs.
		/// </summary>
		private int intPaperID=0;
		private string strUserCode="";
		/// <summary>
		/// Per-question answer and score texts from ShowUserAnswer, split on '|'. Entry i belongs
		/// to the question in grid item i of ShowSRubric, so the stored order must follow the order
		/// by that method applies.
		/// </summary>
		private string[] strSAnswer;
		private string[] strSFen;

    private void Page_Load(object sender, EventArgs e) {
      myUserCode=new HttpCookie("ExamUserCode");
      myUserCode=Request.Cookies["ExamUserCode"];
      myUserName=new HttpCookie("ExamUserName");
      myUserName=Request.Cookies["ExamUserName"];
      myDeptID=new HttpCookie("ExamDeptID");
      myDeptID=Request.Cookies["ExamDeptID"];
      myUserStyle=new HttpCookie("ExamUserStyleInfo");
      myUserStyle=Request.Cookies["ExamUserStyleInfo"];
      myUserSex=new HttpCookie("ExamUserSex");
      myUserSex=Request.Cookies["ExamUserSex"];
      // A missing or empty ExamUserCode cookie makes the script move the top window to Index.htm,
      // and Response.End stops the page so nothing below runs.
      if(myUserCode == null || myUserCode.Value == "") {
        Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
        Response.End();
      }
      else {
        myUserCode.Value=Server.UrlDecode(myUserCode.Value);
        myUserName.Value=Server.UrlDecode(myUserName.Value);
        myDeptID.Value=Server.UrlDecode(myDeptID.Value);
        myUserSex.Value=Server.UrlDecode(myUserSex.Value);
        myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);
        // PaperID and UserCode must both be present in the request, and ToInt32 throws on a
        // PaperID that is not a whole number.
        intPaperID=System.Convert.ToInt32(Request["PaperID"].ToString());
				strUserCode=objFun.CheckString(Request["UserCode"].ToString());
        // Other levels see whichever user code the request names.
        if(Request.Cookies["ExamUserLevel"].Value == "A")//考生只能查看自己的试卷
          strUserCode=objFun.CheckString(myUserCode.Value);
        if(!IsPostBack) {
          // Any answer other than exactly "Yes" only writes an alert and no data is loaded.
          if(objFun.CheckInfo() != "Yes") {
            Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
          }
          else {
            ShowUserAnswer();
            ShowPaperInfo();
		// Both bounds are inclusive: a total of 75 matches a rule with MinValue 60 and MaxValue
		// 79, and equally one from 75 to 90. The total is the text ShowPaperInfo put into
		// labCountFen, so that method must run first.
		string strResult=objFun.GetValues("select ReuleName from WorkGradeReule where  PaperID="+intPaperID+" and MinValue<="+labCountFen.Text.Trim()+" and "+labCountFen.Text.Trim()+"<=MaxValue","ReuleName");
		// A blank result is taken as no matching range and replaced by a fixed message.
		if(strResult.Trim()=="")
		{
			strResult="暂未找到相对应的测评结果！";
		}
		labResult.Text=strResult;
          }
        }
      }
    }
    /// <summary>
    /// 显示答题者的信息
    /// </summary>
    private void ShowUserAnswer() {
      string strConn="";
      strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
      SqlConnection objConn = new SqlConnection(strConn);
      objConn.Open();
      SqlCommand objCmd=new SqlCommand("select * from WorkCheckPaper where UserCode=@UserCode and PaperID="+intPaperID,objConn);
      objCmd.Parameters.Add(new SqlParameter("@UserCode",strUserCode));
      // With SequentialAccess, columns must be read in ascending ordinal order, so RubricSWrite
      // has to come before RubricSFen in the table.
      SqlDataReader objReader=objCmd.ExecuteReader(CommandBehavior.SequentialAccess);
      if(objReader.Read()) {
        // A stored "A|C|B" becomes three entries, one per question; only the first matching row is
        // read.
        strSAnswer=objReader["RubricSWrite"].ToString().Trim().Split('|');
        strSFen=objReader["RubricSFen"].ToString().Trim().Split('|');
      }
      else {
        // Without a record the alert is written and the arrays keep their previous value, which is
        // null on a fresh request.
        Response.Write("<script>alert('没有保存试卷并强行退出，暂无详细试卷批改记录！')</script>");
        return;
      }
      objReader.Close();
      objCmd.Dispose();
      objConn.Close();
      objConn.Dispose();
    }

    /// <summary>
    /// 显示试卷的数据信息
    /// </summary>
    private void ShowPaperInfo() {
      string strConn="";
      //试题划分
      string strRubricDist="";
      //试题段落说明
      string strMemoDist="";
      //试题的题号顺序
      string strSortInfo="";
      //试题的内容
      string strRubricS="";
      strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
      SqlConnection objConn = new SqlConnection(strConn);
      objConn.Open();
      // Joins the paper definition, the user's paper data, the exam user row and the checked-paper
      // row for this user and paper. Only the first row is read; with none, the labels stay as
      // they were and the section strings stay empty.
      SqlCommand objCmd=new SqlCommand("select c.GetCountFen,b.SortInfo,a.ExamName,a.SubjectName,a.RubricDist,a.MemoDist,b.RubricS from WorkPaperInfo a ,WorkPaperData b,WorkExamUser c ,WorkCheckPaper d where d.PaperID=a.ID and d.UserCode=c.UserCode and  c.PaperID=b.PaperID and c.UserCode=b.UserCode and a.ID=b.PaperID  and b.UserCode=@UserCode and a.ID="+intPaperID,objConn);
      objCmd.Parameters.Add(new SqlParameter("@UserCode",strUserCode));
      SqlDataReader objReader=objCmd.ExecuteReader(CommandBehavior.Default);
      if(objReader.Read()) {
        labExamName.Text=objReader["ExamName"].ToString();
        labCountFen.Text=objReader["GetCountFen"].ToString();
        strRubricDist=objReader["RubricDist"].ToString();
        strMemoDist=objReader["MemoDist"].ToString();
        strSortInfo=objReader["SortInfo"].ToString();
        strRubricS=objReader["RubricS"].ToString();
      }
      objConn.Close();
      objConn.Dispose();
      //-->对试题的划分<--
      string[] aRubricDist=strRubricDist.Split('#');
      string[] aMemoDist=strMemoDist.Split('#');
      string[] aSort=strSortInfo.Split('#');
      //显示题型
      int intShowCh=0;
      if(aRubricDist.Length>=1) {
        // A count of "0" skips the section: the title is not made visible and the grid is not
        // filled.
        if(aRubricDist[0]!="0") {
          intShowCh=intShowCh+1;
          labATitle.Visible=true;
          labATitle.Text="<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、测评试题</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+aRubricDist[0]+"</font>题,说明:"+aMemoDist[0]+")<br><br>";
          // strRubricS is the '#'-separated list of question IDs, and aSort[0] becomes the ORDER
          // BY text.
          ShowSRubric(strRubricS,aSort[0]);
        }
      }
      else {
        // When ExamUserStyleInfo is "Y", the message text is first passed through
        // objFun.ConvertGBBig.
        if(myUserStyle.Value=="Y") {
          Response.Write("<script>alert('"+objFun.ConvertGBBig("没有找到相关数据")+"！')</script>");
        }
        else {
          Response.Write("<script>alert('没有找到相关数据！')</script>");
        }
      }

    }
    /// <summary>
    /// 显示单选题
    /// </summary>
    private void ShowSRubric(string strRubric,string strSort) {
      //试题题目顺序
      int intA=1;
      DataGridA.Visible=true;
      string strSql="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,OKAnswer from WorkRubric ";
      string strItemList="";
      // One parameter per ID: "5#9#12" gives " where ID=@ID0 or ID=@ID1 or ID=@ID2 order by "
      // followed by strSort, with @ID0 to @ID2 bound to 5, 9 and 12 below. An empty list still
      // yields one ID, the empty string.
      string[] straSchedule=strRubric.Split('#');
      if(straSchedule.Length>0) {
        for(int i=0;i<straSchedule.Length;i++) {
          if(strItemList.Length<=0)
            strItemList=" where ID=@ID"+i;
          else
            strItemList=strItemList+" or ID=@ID"+i;
        }
      }
      // strSort is appended as raw text, so it must be a valid ORDER BY list for these columns.
      strItemList=strItemList+" order by "+strSort;
      string strConn="";
      strConn=ConfigurationSettings.AppSettings["strConn"];
      System.Data.SqlClient.SqlConnection objConn = new System.Data.SqlClient.SqlConnection(strConn);
      System.Data.SqlClient.SqlDataAdapter objCmd = new System.Data.SqlClient.SqlDataAdapter(strSql+strItemList,objConn);
      for(int i=0;i<straSchedule.Length;i++) {
        objCmd.SelectCommand.Parameters.Add(new SqlParameter("@ID"+i,straSchedule[i]));
      }
      DataSet objDs=new DataSet();
      // Fill opens the closed connection itself and closes it again when done.
      objCmd.Fill(objDs,"SRubric");
      DataGridA.DataSource=objDs.Tables["SRubric"].DefaultView;
      DataGridA.DataBind();
      // Grid item i, table row i and entry i of strSAnswer and strSFen are taken to be the same
      // question.
      for(int i=0;i<DataGridA.Items.Count;i++) {
        // OptionAnswer must have at least six '#'-separated fields, since indexes 0 to 5 are read
        // below; empty fields are skipped.
        string[] aOption=objDs.Tables["SRubric"].Rows[i]["OptionAnswer"].ToString().Split('#');
        //显示试题标题
        Label labADataTitle =(Label)DataGridA.Items[i].FindControl("labADataTitle");
        // Prefixes the bound title with its running number, so the third question starts with
        // "3、".
        labADataTitle.Text=intA+"、"+labADataTitle.Text.ToString();
        intA=intA+1;
        ////显示试题选项答案
        Label labChooseDataA=(Label)DataGridA.Items[i].FindControl("labChooseDataA");
        // An option gets an "A、" label unless its trimmed text already starts with A or a followed
        // by a space, '、' or '.'. So "Yes" shows as "<br>A、Yes", "A. Yes" stays as it is, and a
        // one-character option is always labelled. The blocks below apply the same rule to letters
        // B to F.
        if(aOption[0].Trim()!="") {
          if(aOption[0].Trim().Length>=2) {
            if(aOption[0].Trim().Substring(0,2)!="A " &&aOption[0].Trim().Substring(0,2)!="a " &&aOption[0].Trim().Substring(0,2)!="A、" &&aOption[0].Trim().Substring(0,2)!="a、" &&aOption[0].Trim().Substring(0,2)!="A." &&aOption[0].Trim().Substring(0,2)!="a.") {
              labChooseDataA.Text=labChooseDataA.Text+"<br>A、"+aOption[0];
            }
            else
              labChooseDataA.Text=labChooseDataA.Text+"<br>"+aOption[0];
          }
          else
            labChooseDataA.Text=labChooseDataA.Text+"<br>A、"+aOption[0];
        }
        if(aOption[1].Trim()!="") {
          if(aOption[1].Trim().Length>=2) {
            if(aOption[1].Trim().Substring(0,2)!="B " &&aOption[1].Trim().Substring(0,2)!="b " &&aOption[1].Trim().Substring(0,2)!="B、" &&aOption[1].Trim().Substring(0,2)!="b、" &&aOption[1].Trim().Substring(0,2)!="B." &&aOption[1].Trim().Substring(0,2)!="b.") {
              labChooseDataA.Text=labChooseDataA.Text+"<br>B、"+aOption[1];
            }
            else
              labChooseDataA.Text=labChooseDataA.Text+"<br>"+aOption[1];
          }
          else
            labChooseDataA.Text=labChooseDataA.Text+"<br>B、"+aOption[1];
        }
        if(aOption[2].Trim()!="") {
          if(aOption[2].Trim().Length>=2) {
            if(aOption[2].Trim().Substring(0,2)!="C " &&aOption[2].Trim().Substring(0,2)!="c " &&aOption[2].Trim().Substring(0,2)!="C、" &&aOption[2].Trim().Substring(0,2)!="c、" &&aOption[2].Trim().Substring(0,2)!="C." &&aOption[2].Trim().Substring(0,2)!="c.") {
              labChooseDataA.Text=labChooseDataA.Text+"<br>C、"+aOption[2];
            }
            else
              labChooseDataA.Text=labChooseDataA.Text+"<br>"+aOption[2];
          }
          else
            labChooseDataA.Text=labChooseDataA.Text+"<br>C、"+aOption[2];
        }
        if(aOption[3].Trim()!="") {
          if(aOption[3].Trim().Length>=2) {
            if(aOption[3].Trim().Substring(0,2)!="D " &&aOption[3].Trim().Substring(0,2)!="d " &&aOption[3].Trim().Substring(0,2)!="D." &&aOption[3].Trim().Substring(0,2)!="d." &&aOption[3].Trim().Substring(0,2)!="D、" &&aOption[3].Trim().Substring(0,2)!="d、") {
              labChooseDataA.Text=labChooseDataA.Text+"<br>D、"+aOption[3];
            }
            else
              labChooseDataA.Text=labChooseDataA.Text+"<br>"+aOption[3];
          }
          else
            labChooseDataA.Text=labChooseDataA.Text+"<br>D、"+aOption[3];
        }
        if(aOption[4].Trim()!="") {
          if(aOption[4].Trim().Length>=2) {
            if(aOption[4].Trim().Substring(0,2)!="E " &&aOption[4].Trim().Substring(0,2)!="e " &&aOption[4].Trim().Substring(0,2)!="E." &&aOption[4].Trim().Substring(0,2)!="e." &&aOption[4].Trim().Substring(0,2)!="E、" &&aOption[4].Trim().Substring(0,2)!="e、") {
              labChooseDataA.Text=labChooseDataA.Text+"<br>E、"+aOption[4];
            }
            else
              labChooseDataA.Text=labChooseDataA.Text+"<br>"+aOption[4];
          }
          else
            labChooseDataA.Text=labChooseDataA.Text+"<br>E、"+aOption[4];
        }
        // F is the last letter handled, so a seventh or later option field is not shown.
        if(aOption[5].Trim()!="") {
          if(aOption[5].Trim().Length>=2) {
            if(aOption[5].Trim().Substring(0,2)!="F " &&aOption[5].Trim().Substring(0,2)!="f " &&aOption[5].Trim().Substring(0,2)!="F." &&aOption[5].Trim().Substring(0,2)!="f." &&aOption[5].Trim().Substring(0,2)!="F、" &&aOption[5].Trim().Substring(0,2)!="f、") {
              labChooseDataA.Text=labChooseDataA.Text+"<br>F、"+aOption[5];
            }
            else
              labChooseDataA.Text=labChooseDataA.Text+"<br>"+aOption[5];
          }
          else
            labChooseDataA.Text=labChooseDataA.Text+"<br>F、"+aOption[5];
        }
        Label labAUserAnswer =(Label)DataGridA.Items[i].FindControl("labAUserAnswer");
        Label labAUserFen=(Label)DataGridA.Items[i].FindControl("labAUserFen");
        // Answer and score come from the arrays by grid index; the score line ends with a rule
        // that separates questions.
        labAUserAnswer.Text="<FONT color='red'>考生答案:</FONT>"+strSAnswer[i];
        labAUserFen.Text="<FONT color='red'>具体得分:</FONT>"+strSFen[i]+"<br><HR color='#999999' SIZE='1'>";
        Label labOKAAnswer =(Label)DataGridA.Items[i].FindControl("labOKAAnswer");
        //参考答案
        string[] strOKA=labOKAAnswer.Text.Trim().Split('#');
        labOKAAnswer.Text="<FONT color='red'>参考答案:</FONT><br>";
        for(int k=0;k<strOKA.Length;k++) {
          switch(k.ToString()) {
            case "0":
              if(strOKA[k].Trim()!="")
                labOKAAnswer.Text=labOKAAnswer.Text+"A、"+strOKA[k].Trim()+"<br>";
              break;
            case "1":
              if(strOKA[k].Trim()!="")
                labOKAAnswer.Text=labOKAAnswer.Text+"B、"+strOKA[k].Trim()+"<br>";
              break;
            case "2":
              if(strOKA[k].Trim()!="")
                labOKAAnswer.Text=labOKAAnswer.Text+"C、"+strOKA[k].Trim()+"<br>";
              break;
            case "3":
              if(strOKA[k].Trim()!="")
                labOKAAnswer.Text=labOKAAnswer.Text+"D、"+strOKA[k].Trim()+"<br>";
              break;
            case "4":
              if(strOKA[k].Trim()!="")
                labOKAAnswer.Text=labOKAAnswer.Text+"E、"+strOKA[k].Trim()+"<br>";
              break;
            case "5":
              if(strOKA[k].Trim()!="")
                labOKAAnswer.Text=labOKAAnswer.Text+"F、"+strOKA[k].Trim()+"<br>";
              break;
          }

        }
      }
      objDs.Clear();
      objDs.Dispose();
      objCmd.Dispose();
      objConn.Close();
      objConn.Dispose();
    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e) {
      //
      // CODEGEN: 该调用是 Web 窗体设计器所必需的。
      //
      InitializeComponent();
      // InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in place
      // when the page later raises Load.
      base.OnInit(e);
    }

    private void InitializeComponent() {
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
  }
}
