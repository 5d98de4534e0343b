/*
 * Lets an operator choose which users take an existing exam paper, identified by the ID request
 * value. For each chosen user, it writes a copy of the paper's questions, an exam-user row and a
 * notice, all in one database transaction. Candidates reach the left list box in one of three
 * ways: a department query with optional search and date filters, a saved user group's comma
 * lists, or a template that draws a random number of users per department. Four buttons move
 * entries between the candidate and chosen lists. Page_Load reads the login cookies and paper
 * names on every request, and fills the drop-downs and the first candidate list only on the first
 * request. Each handler rebuilds the shared strSql field before ShowData runs it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;
using Code21cnChart;
using System.Security.Cryptography;
using System.Management;

namespace RalvoRa.PaperInfo
{
  /// <summary>
  /// AddJoinManA 的摘要说明。
  /// </summary>
  public class AddJoinManA : System.Web.UI.Page
  {
    /// <summary>
    /// These protected fields match controls declared in the page markup; ASP.NET assigns them by
    /// ID before the handlers wired in InitializeComponent run.
    /// </summary>
    protected System.Web.UI.WebControls.Image ImageRndPaper;
    protected System.Web.UI.WebControls.Image ImageCustomPaper;
    protected System.Web.UI.WebControls.Image ImageCheckPaper;
    protected System.Web.UI.WebControls.Image ImageManagPaper;
    protected System.Web.UI.WebControls.Image ImageTempletPaper;
    protected System.Web.UI.WebControls.Label labExamUserTip;
    protected System.Web.UI.WebControls.Label labDeptTip;
    protected System.Web.UI.WebControls.DropDownList DDLDept;
    protected System.Web.UI.WebControls.Label labUserTip;
    protected System.Web.UI.WebControls.TextBox txtQuery;
    protected System.Web.UI.WebControls.ImageButton ImgButQuery;
    protected System.Web.UI.WebControls.Label labSelectedUserTip;
    protected System.Web.UI.WebControls.Label labSelectUserTip;
    protected System.Web.UI.WebControls.ListBox LBSelected;
    protected System.Web.UI.WebControls.Button butAllSelect;
    protected System.Web.UI.WebControls.Button butOneSelect;
    protected System.Web.UI.WebControls.Button butOneDel;
    protected System.Web.UI.WebControls.Button butAllDel;
    protected System.Web.UI.WebControls.ListBox LBSelect;
    protected System.Web.UI.WebControls.RadioButtonList RBLExamType;
    protected System.Web.UI.WebControls.ImageButton ImgBugNext;
    protected System.Web.UI.WebControls.Label labHandSetTip;
    protected System.Web.UI.WebControls.CheckBox CBHandSet;
    protected System.Web.UI.WebControls.Label labChooseTip;
    protected System.Web.UI.WebControls.RadioButtonList RBLChoose;
    protected System.Web.UI.WebControls.Label labUserGroupTip;
    protected System.Web.UI.WebControls.DropDownList DDLUserGroup;
    protected System.Web.UI.WebControls.Image ImgRacingSet;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.CheckBox CBLastUse;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.DropDownList DDLJoinTemp;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.TextBox txtStartDate;
    protected System.Web.UI.WebControls.TextBox txtEndDate;
    protected System.Web.UI.WebControls.RadioButtonList RBLTimeType;
    //Cookies获取
    private HttpCookie myUserCode = null;
    /// <summary>
    /// Together with myUserCode, these cookie fields are refilled from the request on every load
    /// and their values URL-decoded in place; later code reads the decoded name, department, style
    /// and level from them.
    /// </summary>
    private System.Web.HttpCookie myUserName = null;
    private System.Web.HttpCookie myUserSex = null;
    private HttpCookie myDeptID = null;
    private System.Web.HttpCookie myUserStyle = null;
    private System.Web.HttpCookie myUserLevel = null;
    /// <summary>
    /// Helper instance through which the page makes its single-value lookups, ad hoc SQL writes,
    /// department and group queries, ConvertGBBig text conversion and SendHandSet calls.
    /// </summary>
    PublicFun objFun = new PublicFun();
    //全局变量
    string strSql = "";
    /// <summary>
    /// Paper key parsed from the ID request value on every load and concatenated into the
    /// PaperInfo, PaperDataTmp, PaperData, ExamUser and SysTip statements.
    /// </summary>
    int intPaperID = 0; //传值ID
    string strSubject = "";//科目名称
    string strExamName = "";//考试名称
    /// <summary>
    /// Replaced in Page_Load by the ExamType request value; it is written to PaperInfo.Flag before
    /// generation and to ExamUser.ExamType, and it picks the notice text and link for each user.
    /// </summary>
    string strExamType = "A";//考试类型
    private void Page_Load(object sender, System.EventArgs e)
    {
      // Each assignment from Request.Cookies leaves the field holding the browser's cookie of that
      // name, or null if it was not sent.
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
      myUserLevel = new HttpCookie("ExamUserLevel");
      myUserLevel = Request.Cookies["ExamUserLevel"];
      // These two parse steps run before the login check. A missing ID or ExamType value makes
      // ToString throw on null, and a non-numeric ID makes Convert.ToInt32 throw, so the page must
      // always be opened with both values.
      intPaperID = Convert.ToInt32(Request["ID"].ToString().Trim());
      strExamType = objFun.CheckString(Request["ExamType"].ToString().Trim());
      // Only the user-code cookie is tested; an absent or empty one sends the top window to
      // Index.htm, and Response.End stops all further processing, including the event handlers.
      if (myUserCode == null || myUserCode.Value == "")
      {
        Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>");
        Response.End();
      }
      else
      {
        // The other five cookies are dereferenced here without a null check, so each must arrive
        // whenever ExamUserCode does.
        myUserCode.Value = Server.UrlDecode(myUserCode.Value);
        myUserName.Value = Server.UrlDecode(myUserName.Value);
        myDeptID.Value = Server.UrlDecode(myDeptID.Value);
        myUserSex.Value = Server.UrlDecode(myUserSex.Value);
        myUserStyle.Value = Server.UrlDecode(myUserStyle.Value);
        myUserLevel.Value = Server.UrlDecode(myUserLevel.Value);
        // Runs on postbacks too, because strSubject and strExamName are ordinary fields that start
        // empty on each request and ImgBugNext_Click needs them for the ExamUser rows.
        LoadPaperInfo();
        if (!IsPostBack)
        {
          // A HandComb value of exactly "1" enables CBHandSet; any other value leaves it disabled,
          // and CBHandSet later decides whether SendHandSet is called for each user.
          if (objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='HandComb'", "ParmValue") == "1")
          {
            CBHandSet.Enabled = true;
          }
          else
          {
            CBHandSet.Enabled = false;
          }
          //判断本系统版本的使用期限
          if (objFun.CheckInfo() != "Yes")
          {
            // When CheckInfo does not return "Yes", only this alert is written and all of the
            // setup below is skipped, so the drop-downs and the candidate list stay empty.
            Response.Write("<script>alert('此版本暂未授权,请拔打(0)13800000000手机号进行授权！')</script>");
          }
          else
          {
            //确定有效性判断
            ImgBugNext.Attributes.Add("onclick", "javascript:{if(confirm('确认无误吗？生成试卷需要一定的时间，请耐心等待生成结果！请勿离开此页面！！！')==false) return false;}");
            // For style "Y", the second Attributes.Add on the same key replaces the confirm prompt
            // with its converted text; returning false from that prompt cancels the image button's
            // postback. The header images and the label and radio texts are swapped for converted
            // forms, which needs at least two items in both RBLChoose and RBLExamType.
            if (myUserStyle.Value == "Y")
            {
              ImgBugNext.Attributes.Add("onclick", "javascript:{if(confirm('" + objFun.ConvertGBBig("确认无误吗？生成试卷需要一定的时间，请耐心等待生成结果！请勿离开此页面") + "！！！')==false) return false;}");
              //设置为繁体方法
              ImageRndPaper.ImageUrl = "../image/BigImg/Head/RandPaperA.gif";
              ImageCustomPaper.ImageUrl = "../image/BigImg/Head/UserPaperB.gif";
              ImageCheckPaper.ImageUrl = "../image/BigImg/Head/CheckPaperA.gif";
              ImageManagPaper.ImageUrl = "../image/BigImg/Head/ManagPaperA.gif";
              ImageTempletPaper.ImageUrl = "../image/BigImg/Head/TempletPaperA.gif";
              ImgButQuery.ImageUrl = "../image/BigImg/button/butQuery.gif";
              labExamUserTip.Text = objFun.ConvertGBBig(labExamUserTip.Text);
              labDeptTip.Text = objFun.ConvertGBBig(labDeptTip.Text);
              labUserTip.Text = objFun.ConvertGBBig(labUserTip.Text);
              labSelectedUserTip.Text = objFun.ConvertGBBig(labSelectedUserTip.Text);
              labSelectUserTip.Text = objFun.ConvertGBBig(labSelectUserTip.Text);
              labHandSetTip.Text = objFun.ConvertGBBig(labHandSetTip.Text);
              CBHandSet.Text = objFun.ConvertGBBig(CBHandSet.Text);
              labUserGroupTip.Text = objFun.ConvertGBBig(labUserGroupTip.Text);
              labChooseTip.Text = objFun.ConvertGBBig(labChooseTip.Text);
              RBLChoose.Items[0].Text = objFun.ConvertGBBig(RBLChoose.Items[0].Text);
              RBLChoose.Items[1].Text = objFun.ConvertGBBig(RBLChoose.Items[1].Text);
              RBLExamType.Items[0].Text = objFun.ConvertGBBig(RBLExamType.Items[0].Text);
              RBLExamType.Items[1].Text = objFun.ConvertGBBig(RBLExamType.Items[1].Text);
            }
            objFun.LoadDeptInfo(DDLDept, myDeptID.Value, myUserCode.Value, myUserLevel.Value);
            // Level "C" users get an extra "0" entry, added after LoadDeptInfo and then selected,
            // which the query below reads as every department.
            if (myUserLevel.Value == "C")
            {
              string strAllObj = "所有单位";
              if (myUserStyle.Value == "Y")
              {
                strAllObj = objFun.ConvertGBBig(strAllObj);
              }
              ListItem objItem = new ListItem(strAllObj, "0");
              DDLDept.Items.Add(objItem);
              DDLDept.Items.FindByValue("0").Selected = true;
            }
            // Value "0" lists all users whose flag is not 'B'; any other value wraps the condition
            // text returned by GetManagDeptID in parentheses. Exactly one of the two branches
            // runs, so strSql is always reset here.
            if (DDLDept.SelectedItem.Value == "0")
            {
              strSql = "select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b  where a.DeptID=b.ID  and a.flag<>'B'";
            }
            if (DDLDept.SelectedItem.Value != "0")
            {
              strSql = "select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b where a.DeptID=b.ID and (" + objFun.GetManagDeptID(DDLDept.SelectedItem.Value) + ") and a.flag<>'B'";
            }
            // The search text matches name, code or Worker through @Query, which ShowData always
            // binds; when the box is empty the filter is skipped.
            if (txtQuery.Text.Trim() != "")
            {
              strSql = strSql + " and (a.UserName like '%'+@Query+'%' or a.UserCode like '%'+@Query+'%' or a.Worker like '%'+@Query+'%')";
            }
            strSql = strSql + " order by a.UserCode";
            // This first list carries no date range, which only the department and query handlers
            // apply.
            ShowData(strSql);
            //初始化加载考试用户组
            LoadUserGroup();
            //加载组卷模板
            LoadJoinTemp();
          }
        }
      }
    }
    //加载用户组
    private void LoadUserGroup()
    {
      // Fills DDLUserGroup from every UserGroup row in ID order; Fill opens and closes the
      // connection itself. No placeholder is added, so with any group present the first one is
      // selected, which the group branch of RBLChoose_SelectedIndexChanged relies on.
      string strConn = "";
      DDLUserGroup.Items.Clear();
      strConn = ConfigurationSettings.AppSettings["strConn"];
      SqlConnection Conn = new SqlConnection(strConn);
      SqlDataAdapter apmsg = new SqlDataAdapter("select ID,GroupName from UserGroup order by ID", Conn);
      DataSet dsmsg = new DataSet();
      apmsg.Fill(dsmsg, "UserGroup");
      DDLUserGroup.DataTextField = "GroupName";
      DDLUserGroup.DataValueField = "ID";
      DDLUserGroup.DataSource = dsmsg.Tables["UserGroup"].DefaultView;
      DDLUserGroup.DataBind();
      apmsg.Dispose();
      dsmsg.Dispose();
      Conn.Dispose();
    }
    //加载组卷模板
    private void LoadJoinTemp()
    {
      // Fills DDLJoinTemp from JoinExamTemp in ID order; the DataSet table name is only a local
      // label for the bound view.
      string strConn = "";
      DDLJoinTemp.Items.Clear();
      strConn = ConfigurationSettings.AppSettings["strConn"];
      SqlConnection Conn = new SqlConnection(strConn);
      SqlDataAdapter apmsg = new SqlDataAdapter("select ID,TemplateName from JoinExamTemp order by ID", Conn);
      DataSet dsmsg = new DataSet();
      apmsg.Fill(dsmsg, "UserGroup");
      DDLJoinTemp.DataTextField = "TemplateName";
      DDLJoinTemp.DataValueField = "ID";
      DDLJoinTemp.DataSource = dsmsg.Tables["UserGroup"].DefaultView;
      DDLJoinTemp.DataBind();
      apmsg.Dispose();
      dsmsg.Dispose();
      Conn.Dispose();
      //在前端增加加载提示
      ListItem myItem = new ListItem("--请选择模板--", "0");
      // The "0" placeholder is inserted after binding, so it is first and selected by default;
      // both template handlers treat "0" as no template and load nobody.
      DDLJoinTemp.Items.Insert(0, myItem);
    }
    //加载试卷信息
    private void LoadPaperInfo()
    {
      // Reads the paper's exam and subject names; if no row has this ID, both stay empty strings
      // and are written that way into ExamUser.
      string strConn = "";
      strConn = ConfigurationSettings.AppSettings["strConn"];
      SqlConnection Conn = new SqlConnection(strConn);
      Conn.Open();
      SqlCommand myCommand = new SqlCommand("select ExamName,SubjectName  from PaperInfo where ID=" + intPaperID, Conn);
      // CloseConnection makes closing the reader close the connection too, so the explicit Close
      // that follows finds it already closed.
      SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
      if (myReader.Read())
      {
        strSubject = myReader["SubjectName"].ToString();
        strExamName = myReader["ExamName"].ToString();
      }
      myReader.Close();
      myCommand.Dispose();
      Conn.Close();
      Conn.Dispose();
    }
    //显示数据
    private void ShowData(string strSql)
    {
      // Binds the candidate list LBSelect to the given query, showing the code-plus-name text and
      // keeping UserCode as each item's value.
      string strConn = "";
      strConn = ConfigurationSettings.AppSettings["strConn"];
      SqlConnection Conn = new SqlConnection(strConn);
      SqlDataAdapter apmsg = new SqlDataAdapter(strSql, Conn);
      // All three parameters are bound whether or not strSql refers to them, so any query built by
      // the handlers may use @Query, @StartDate and @EndDate; the trimmed box texts are sent as
      // NVarChar.
      apmsg.SelectCommand.Parameters.Add("@Query", SqlDbType.NVarChar).Value = txtQuery.Text.Trim();
      apmsg.SelectCommand.Parameters.Add("@StartDate", SqlDbType.NVarChar).Value = txtStartDate.Text.Trim();
      apmsg.SelectCommand.Parameters.Add("@EndDate", SqlDbType.NVarChar).Value = txtEndDate.Text.Trim();
      DataSet dsmsg = new DataSet();
      apmsg.Fill(dsmsg, "UserInfo");
      LBSelect.DataTextField = "UserName";
      LBSelect.DataValueField = "UserCode";
      LBSelect.DataSource = dsmsg.Tables["UserInfo"].DefaultView;
      LBSelect.DataBind();
      apmsg.Dispose();
      dsmsg.Dispose();
      Conn.Dispose();
      //至0处理
      labSelectUserTip.Text = "待选人员";
    }
    #region Web 窗体设计器生成的代码
    /// <summary>
    /// InitializeComponent attaches the handlers, Page_Load among them, before base.OnInit, so they
    /// are in place when the Load and postback events fire.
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
      this.RBLChoose.SelectedIndexChanged += new System.EventHandler(this.RBLChoose_SelectedIndexChanged);
      this.DDLDept.SelectedIndexChanged += new System.EventHandler(this.DDLDept_SelectedIndexChanged);
      this.DDLUserGroup.SelectedIndexChanged += new System.EventHandler(this.DDLUserGroup_SelectedIndexChanged);
      this.DDLJoinTemp.SelectedIndexChanged += new System.EventHandler(this.DDLJoinTemp_SelectedIndexChanged);
      this.ImgButQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ImgButQuery_Click);
      this.butAllSelect.Click += new System.EventHandler(this.butAllSelect_Click);
      this.butOneSelect.Click += new System.EventHandler(this.butOneSelect_Click);
      this.butOneDel.Click += new System.EventHandler(this.butOneDel_Click);
      this.butAllDel.Click += new System.EventHandler(this.butAllDel_Click);
      this.ImgBugNext.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBugNext_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
    //单位下拉框
    private void DDLDept_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Rebuilds the candidate query for the newly chosen department, adding the date range and
      // search filters before ShowData runs it.
      if (DDLDept.SelectedItem.Value == "0")
      {
        strSql = "select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b  where a.DeptID=b.ID  and a.flag<>'B'";
      }
      if (DDLDept.SelectedItem.Value != "0")
      {
        strSql = "select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b where a.DeptID=b.ID and (" + objFun.GetManagDeptID(DDLDept.SelectedItem.Value) + ") and a.flag<>'B'";
      }
      //判断时间查询
      if (RBLTimeType.SelectedItem.Value == "A")
      {
        //判断日期
        if (txtStartDate.Text.Trim() != "" && txtEndDate.Text.Trim() != "")
        {
          // With RBLTimeType "A", the inclusive range applies to InputUnit and rows with an empty
          // InputUnit are excluded. The range is added only when both boxes are filled, so a
          // single filled box gives no date filter. RBLTimeType needs a selected item, or
          // SelectedItem is null here.
          strSql = strSql + "  and a.InputUnit<>'' and  (a.InputUnit>=@StartDate  and @EndDate>=a.InputUnit)";
        }
      }
      else
      {
        if (txtStartDate.Text.Trim() != "" && txtEndDate.Text.Trim() != "")
        {
          // Same inclusive range on UserAge for any RBLTimeType value other than "A".
          strSql = strSql + " and a.UserAge<>'' and (a.UserAge>=@StartDate  and @EndDate>=a.UserAge)";
        }
      }
      if (txtQuery.Text.Trim() != "")
      {
        strSql = strSql + " and (a.UserName like '%'+@Query+'%' or a.UserCode like '%'+@Query+'%' or a.Worker like '%'+@Query+'%')";
      }
      strSql = strSql + " order by a.UserCode";
      ShowData(strSql);
    }
    //查询
    private void ImgButQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // Acts only while DDLDept is enabled, which RBLChoose mode A sets; in group or template mode
      // the query button leaves the candidate list as loaded. The query it builds matches
      // DDLDept_SelectedIndexChanged.
      if (DDLDept.Enabled == true)
      {
        if (DDLDept.SelectedItem.Value == "0")
        {
          strSql = "select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b  where a.DeptID=b.ID  and a.flag<>'B'";
        }
        if (DDLDept.SelectedItem.Value != "0")
        {
          strSql = "select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b where a.DeptID=b.ID and (" + objFun.GetManagDeptID(DDLDept.SelectedItem.Value) + ") and a.flag<>'B'";
        }
        //判断时间查询
        if (RBLTimeType.SelectedItem.Value == "A")
        {
          //判断日期
          if (txtStartDate.Text.Trim() != "" && txtEndDate.Text.Trim() != "")
          {
            strSql = strSql + "  and a.InputUnit<>'' and  (a.InputUnit>=@StartDate  and @EndDate>=a.InputUnit)";
          }
        }
        else
        {
          if (txtStartDate.Text.Trim() != "" && txtEndDate.Text.Trim() != "")
          {
            strSql = strSql + " and a.UserAge<>'' and (a.UserAge>=@StartDate  and @EndDate>=a.UserAge)";
          }
        }
        if (txtQuery.Text.Trim() != "")
        {
          strSql = strSql + " and (a.UserName like '%'+@Query+'%' or a.UserCode like '%'+@Query+'%' or a.Worker like '%'+@Query+'%')";
        }
        strSql = strSql + " order by a.UserCode";
        ShowData(strSql);
      }
    }
    //全选
    private void butAllSelect_Click(object sender, System.EventArgs e)
    {
      // Copies every candidate into LBSelected as a new item and then empties LBSelect; ListItem
      // equality compares text and value, so a user already chosen is not added twice.
      ListItem objItem = null;
      for (int i = 0; i < LBSelect.Items.Count; i++)
      {
        objItem = new ListItem(LBSelect.Items[i].Text, LBSelect.Items[i].Value);
        if (LBSelected.Items.IndexOf(objItem) == -1)
        {
          LBSelected.Items.Add(objItem);
        }
      }
      // After the move, the candidate count is shown as zero and the chosen count as the list's
      // new size.
      LBSelect.Items.Clear();
      labSelectUserTip.Text = "待选人员<font color=red>(0)</font>";
      labSelectedUserTip.Text = "已选人员<font color=red>(" + LBSelected.Items.Count + ")</font>";
    }
    //单选
    private void butOneSelect_Click(object sender, System.EventArgs e)
    {
      // Moves the highlighted candidates into LBSelected, recording each moved value followed by
      // '#'. Candidates already present in LBSelected are not recorded, so they stay in the left
      // list.
      string strTemp = "";
      if (LBSelect.SelectedIndex > -1)
      {
        for (int i = 0; i < LBSelect.Items.Count; i++)
        {
          if (LBSelect.Items[i].Selected == true && LBSelected.Items.IndexOf(LBSelect.Items[i]) == -1)
          {
            LBSelected.Items.Add(LBSelect.Items[i]);
            strTemp = strTemp + LBSelect.Items[i].Value + "#";
          }
        }
        // Example: moving codes 1001 and 1002 gives "1001#1002#", which splits into three pieces,
        // the last one empty. Length > 1 therefore means at least one item moved, and each
        // candidate whose value matches a piece is then removed from LBSelect.
        string[] arrUserSelect = strTemp.Split('#');
        if (arrUserSelect.Length > 1)
        {
          for (int j = 0; j < arrUserSelect.Length; j++)
          {
            for (int k = 0; k < LBSelect.Items.Count; k++)
            {
              if (LBSelect.Items[k].Value == arrUserSelect[j])
              {
                LBSelect.Items.Remove(LBSelect.Items[k]);
              }
            }
          }
        }
      }
      labSelectUserTip.Text = "待选人员<font color=red>(" + LBSelect.Items.Count + ")</font>";
      labSelectedUserTip.Text = "已选人员<font color=red>(" + LBSelected.Items.Count + ")</font>";
    }
    //单删
    private void butOneDel_Click(object sender, System.EventArgs e)
    {
      // Mirror of butOneSelect_Click: moves the highlighted chosen users back to LBSelect,
      // skipping any already there, and then removes the moved values from LBSelected.
      string strTemp = "";
      if (LBSelected.SelectedIndex > -1)
      {
        for (int i = 0; i < LBSelected.Items.Count; i++)
        {
          if (LBSelected.Items[i].Selected == true && LBSelect.Items.IndexOf(LBSelected.Items[i]) == -1)
          {
            LBSelect.Items.Add(LBSelected.Items[i]);
            strTemp = strTemp + LBSelected.Items[i].Value + "#";
          }
        }
        // Same '#' list as in butOneSelect_Click: an empty piece always follows the last value, so
        // Length > 1 holds whenever at least one item moved.
        string[] arrUserSelect = strTemp.Split('#');
        if (arrUserSelect.Length > 1)
        {
          for (int j = 0; j < arrUserSelect.Length; j++)
          {
            for (int k = 0; k < LBSelected.Items.Count; k++)
            {
              if (LBSelected.Items[k].Value == arrUserSelect[j])
              {
                LBSelected.Items.Remove(LBSelected.Items[k]);
              }
            }
          }
        }
      }
      labSelectUserTip.Text = "待选人员<font color=red>(" + LBSelect.Items.Count + ")</font>";
      labSelectedUserTip.Text = "已选人员<font color=red>(" + LBSelected.Items.Count + ")</font>";
    }
    //全删
    private void butAllDel_Click(object sender, System.EventArgs e)
    {
      // Returns every chosen user to the candidate list as a new item, skipping text-and-value
      // duplicates, and empties LBSelected so the chosen count becomes zero.
      ListItem objItem = null;
      for (int i = 0; i < LBSelected.Items.Count; i++)
      {
        objItem = new ListItem(LBSelected.Items[i].Text, LBSelected.Items[i].Value);
        if (LBSelect.Items.IndexOf(objItem) == -1)
        {
          LBSelect.Items.Add(objItem);
        }
      }
      LBSelected.Items.Clear();
      labSelectUserTip.Text = "待选人员<font color=red>(" + LBSelect.Items.Count + ")</font>";
      labSelectedUserTip.Text = "已选人员<font color=red>(" + LBSelected.Items.Count + ")</font>";
    }
    //生成试卷
    private void ImgBugNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // Checks first that a generation mode is chosen and then that at least one user is chosen,
      // alerting in converted text for style "Y"; only when both hold does it write the paper
      // rows.
      int intUpset = 0;
      string strUpset = "";
      if (RBLExamType.SelectedIndex < 0)
      {
        if (myUserStyle.Value == "Y")
        {
          Response.Write("<script>alert('" + objFun.ConvertGBBig("请选择生成试卷的方式") + "！')</script>");
        }
        else
        {
          Response.Write("<script>alert('请选择生成试卷的方式！')</script>");
        }
      }
      else if (LBSelected.Items.Count == 0)
      {
        if (myUserStyle.Value == "Y")
        {
          Response.Write("<script>alert('" + objFun.ConvertGBBig("请选择参加考试人员信息") + "！')</script>");
        }
        else
        {
          Response.Write("<script>alert('请选择参加考试人员信息！')</script>");
        }
      }
      else
      {
        //对PaperInfo表进行设置考试类型
        objFun.ExecuteSql("update PaperInfo set Flag='" + strExamType + "' where ID=" + intPaperID);
        // The Flag update just above runs through objFun outside the transaction below, so a
        // rollback does not undo it; the catch block deletes the whole PaperInfo row instead.
        // Hiding the button keeps it out of the page rendered after this postback.
        ImgBugNext.Visible = false;
        string strConn = "";
        strConn = ConfigurationSettings.AppSettings["strConn"];
        SqlConnection Conn = new SqlConnection(strConn);
        Conn.Open();
        // Every per-user statement shares this one transaction on one command, so a failure for
        // any user undoes the rows written for all users; CommandTimeout 0 removes the time limit
        // for long generations.
        SqlTransaction MyTrans = Conn.BeginTransaction();
        SqlCommand myCommand = new SqlCommand();
        myCommand.Connection = Conn;
        myCommand.Transaction = MyTrans;
        myCommand.CommandTimeout = 0;
        try
        {
          Random MyRandom = new Random();
          // Ten sort expressions for mode B. Next(strArray.Length - 1) is Next(9), which returns 0
          // to 8, so draws come from the first nine entries.
          string strSource = "ID#ID desc#RndNumber#RndNumber desc#LoreName#LoreName desc#Convert(varchar,OptionAnswer)#Convert(varchar,OptionAnswer) desc#Convert(varchar,OptionAnswer) desc#Convert(varchar,OptionAnswer)";
          string[] strArray = strSource.Split('#');
          for (int i = 0; i < LBSelected.Items.Count; i++)
          {
            // Parameters are cleared for each user because the command is reused; the same four
            // values serve that user's PaperData, ExamUser and SysTip statements.
            myCommand.Parameters.Clear();
            myCommand.Parameters.Add("@UserCode", SqlDbType.NVarChar).Value = LBSelected.Items[i].Value.Trim();
            myCommand.Parameters.Add("@ExamName", SqlDbType.NVarChar).Value = strExamName;
            myCommand.Parameters.Add("@Subject", SqlDbType.NVarChar).Value = strSubject;
            myCommand.Parameters.Add("@SendNumber", SqlDbType.NVarChar).Value = myUserCode.Value;
            switch (RBLExamType.SelectedItem.Value)//判断不同的考试方式
            {
              case "A":
                // Mode A gives every user the same SortInfo of ten 'ID' entries, copies the
                // paper's PaperDataTmp rows under the user's code, and sets PaperInfo.Flag to 'A'
                // in the same batch.
                strUpset = "ID#ID#ID#ID#ID#ID#ID#ID#ID#ID";
                strSql = "Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) ";
                strSql = strSql + " select PaperID,@UserCode as UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,'" + strUpset + "' as SortInfo from PaperDataTmp where PaperID=" + intPaperID;
                strSql = strSql + ";update PaperInfo set Flag='A' where ID=" + intPaperID;
                myCommand.CommandText = strSql;
                myCommand.ExecuteNonQuery();
                break;
              case "B":
                //取出题目类别信息
                string strTypeInfo = "";
                for (int j = 0; j < 3; j++)
                {
                  // Three random draws fill the first three SortInfo entries, so each user can get
                  // a different order; the same entry may be drawn more than once.
                  int intUserIDRndTemp = MyRandom.Next(strArray.Length - 1);
                  strTypeInfo = strTypeInfo + strArray[intUserIDRndTemp] + "#";
                }
                intUpset = i + 1;
                if (intUpset > 10)
                {
                  intUpset = 1;
                }
                // Seven 'ID' entries pad SortInfo to ten. Example: draws 2, 4 and 0 give
                // "RndNumber#LoreName#ID#ID#ID#ID#ID#ID#ID#ID".
                strTypeInfo = strTypeInfo + "ID#ID#ID#ID#ID#ID#ID";
                strUpset = strTypeInfo;
                strSql = "Insert into PaperData(PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) ";
                strSql = strSql + " select PaperID,@UserCode as UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,'" + strUpset + "' as SortInfo from PaperDataTmp where PaperID=" + intPaperID;
                strSql = strSql + ";update PaperInfo set Flag='B' where ID=" + intPaperID;
                myCommand.CommandText = strSql;
                myCommand.ExecuteNonQuery();
                break;
              default:
                break;
            }
            // One ExamUser row per user, with score '0' and Flag 'A'. Its ExamType is the ExamType
            // request value, not the RBLExamType mode, which only shaped SortInfo. An RBLExamType
            // value other than A or B skips the PaperData insert but still writes this row.
            myCommand.CommandText = "Insert into ExamUser(UserCode,PaperID,ExamName,Subject,GetCountFen,ExamType,Flag) values(@UserCode," + intPaperID + ",@ExamName,@Subject,'0','" + strExamType + "','A')";
            myCommand.ExecuteNonQuery();
            //分类型发送消息提示
            string strLinkInfo = "";
            string strMessage = "您有最新的考试信息！";
            // A, B and C each choose a notice text and the page it links to; any other type keeps
            // the default exam text with an empty link.
            switch (strExamType.Trim())
            {
              case "A":
                strLinkInfo = "LineStudyExam/ExamInfoList.aspx";
                strMessage = "您有最新的考试信息！";
                break;
              case "B":
                strLinkInfo = "LineStudyExam/TaskInfoList.aspx";
                strMessage = "您有最新的练习信息！";
                break;
              case "C":
                strLinkInfo = "LineStudyExam/TaskInfoList.aspx";
                strMessage = "您有最新的模拟考试信息！";
                break;
            }
            //对系统提醒进行设置
            strSql = "Insert into SysTip(InfoTitle,InfoContent,InfoURL,FormType,InputTime,Flag,GetNumber,SendNumber,FormTable,FormID) values(";
            // The notice row is addressed to the user through @UserCode and marked with the sender
            // through @SendNumber; InputTime is DateTime.Now in the server's culture format.
            strSql = strSql + "'" + strMessage + "','','" + strLinkInfo + "','B','" + DateTime.Now.ToString() + "','A',@UserCode,@SendNumber,'PaperInfo'," + intPaperID + ")";
            myCommand.CommandText = strSql;
            myCommand.ExecuteNonQuery();
            //判断发送手机短信提醒
            if (CBHandSet.Checked == true)
            {
              // SendHandSet runs inside the loop but is not given this transaction, so a message
              // already sent stays sent if a later user fails and everything rolls back.
              objFun.SendHandSet(LBSelected.Items[i].Value.Trim(), "考试系统提醒：" + strMessage, myUserName.Value);
            }
          }
          // The commit makes all users' rows permanent at once; the log entry and the LastJoin
          // update after it run through objFun, outside the transaction.
          MyTrans.Commit();
          objFun.ExecuteSql("insert into SysLogInfo(LogDisp,EditUser,EditDate) values('人工组卷且试卷生成成功！','" + myUserName.Value.Replace("'", "''") + "','" + DateTime.Now.ToString() + "')");
          //更新组卷保存信息,同时更新考试类型
          if (CBLastUse.Checked == true)
          {
            // Flag is set again here to the RBLExamType mode, replacing the ExamType value written
            // before generation; LastJoin records whether CBLastUse was ticked.
            objFun.ExecuteSql("update PaperInfo set LastJoin='Y',Flag='" + RBLExamType.SelectedItem.Value + "' where ID=" + intPaperID);
          }
          else
          {
            objFun.ExecuteSql("update PaperInfo set LastJoin='N',Flag='" + RBLExamType.SelectedItem.Value + "' where ID=" + intPaperID);
          }
          Response.Write("<script>alert('考试试卷生成成功！')</script>");
          Response.Write("<script>setTimeout(function(){window.location='CustomAddPaper.aspx'},500)</script>");
        }
        catch
        {
          // Any exception in the loop, including one from SendHandSet, rolls back the transaction.
          // The paper itself is then deleted, along with its grading rows, temporary and per-user
          // question rows and notices, so it has to be built again.
          MyTrans.Rollback();
          // CombSendInfo rows are deleted by Flag 'A' alone, not by paper ID.
          objFun.ExecuteSql("delete from GradeReule where PaperID=" + intPaperID + ";delete from CombSendInfo where Flag='A';Delete from PaperInfo where ID=" + intPaperID + ";Delete from PaperDataTmp where PaperID=" + intPaperID + ";Delete from PaperData where PaperID=" + intPaperID + ";delete from SysTip where FormTable='PaperInfo' and FormID=" + intPaperID);
          Response.Write("<script>alert('确定考试人员时出错！')</script>");
          Response.Write("<script>setTimeout(function(){window.location='CustomAddPaper.aspx'},500)</script>");
        }
        finally
        {
          // The command and connection are released whether generation succeeded or failed.
          myCommand.Dispose();
          Conn.Close();
          Conn.Dispose();
        }
      }
    }

    //用户选择方式
    private void RBLChoose_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      //从人员信息表进行选择
      if (RBLChoose.SelectedItem.Value == "A")
      {
        // Mode A lists users by department as Page_Load does, with the search text but without the
        // date range; DDLJoinTemp is left as it was.
        DDLDept.Enabled = true;
        DDLUserGroup.Enabled = false;
        if (DDLDept.SelectedItem.Value == "0")
        {
          strSql = "select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b  where a.DeptID=b.ID  and a.flag<>'B'";
        }
        if (DDLDept.SelectedItem.Value != "0")
        {
          strSql = "select a.UserCode,a.UserCode+'['+a.UserName+']' as UserName  from UserInfo a,DeptInfo b where a.DeptID=b.ID and (" + objFun.GetManagDeptID(DDLDept.SelectedItem.Value) + ") and a.flag<>'B'";
        }
        if (txtQuery.Text.Trim() != "")
        {
          strSql = strSql + " and (a.UserName like '%'+@Query+'%' or a.UserCode like '%'+@Query+'%' or a.Worker like '%'+@Query+'%')";
        }
        strSql = strSql + "  order by a.UserCode";
        ShowData(strSql);
      }
      //从自定组进行选择
      if (RBLChoose.SelectedItem.Value == "B" && DDLUserGroup.SelectedIndex != -1)
      {
        // Mode B runs only when a group is selected, and it replaces the candidates with the
        // members stored in that one UserGroup row.
        DDLDept.Enabled = false;
        DDLUserGroup.Enabled = true;
        LBSelect.Items.Clear();
        string strConn = "";
        string strUserCode = "";
        string strUserName = "";
        strConn = ConfigurationSettings.AppSettings["strConn"];
        SqlConnection Conn = new SqlConnection(strConn);
        Conn.Open();
        SqlCommand myCommand = new SqlCommand("select UserCode,UserName from UserGroup where ID=@ID", Conn);
        myCommand.Parameters.Add("@ID", SqlDbType.NVarChar).Value = DDLUserGroup.SelectedItem.Value;
        SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
        if (myReader.Read())
        {
          strUserCode = myReader["UserCode"].ToString();
          strUserName = myReader["UserName"].ToString();
        }
        myReader.Close();
        Conn.Close();
        Conn.Dispose();
        //处理加载进入选择人员
        if (strUserCode.Trim() != "")
        {
          ListItem objListItem = null;
          // UserCode and UserName hold parallel comma lists, e.g. "1001,1002," and "N1,N2,". The
          // loop runs over the name pieces and reads the code piece at the same position, so the
          // code list needs at least as many pieces; the empty piece after a trailing comma is
          // skipped.
          string[] arrUserCode = strUserCode.Split(',');
          string[] arrUserName = strUserName.Split(',');
          for (int i = 0; i < arrUserName.Length; i++)//自动减一
          {
            if (arrUserCode[i].Trim() != "")
            {
              objListItem = new ListItem(arrUserName[i].Trim(), arrUserCode[i].Trim());
              LBSelect.Items.Add(objListItem);
            }
          }
        }
      }
      //选择组卷方案进行加载
      if (RBLChoose.SelectedItem.Value == "C")
      {
        // Mode C clears the candidates and, unless the placeholder is selected, rebuilds them from
        // the chosen template the same way DDLJoinTemp_SelectedIndexChanged does.
        DDLDept.Enabled = false;
        DDLJoinTemp.Enabled = true;
        DDLUserGroup.Enabled = false;
        LBSelect.Items.Clear();
        if (DDLJoinTemp.SelectedItem.Value != "0")
        {
          //加载组卷方案内容本
          string strConn = "";
          string strDeptID = "";
          string strUserCount = "";
          strConn = ConfigurationSettings.AppSettings["strConn"];
          SqlConnection Conn = new SqlConnection(strConn);
          Conn.Open();
          SqlCommand myCommand = new SqlCommand("select DeptDist,UserDist from JoinExamTemp where ID=@ID", Conn);
          myCommand.Parameters.Add("@ID", SqlDbType.NVarChar).Value = DDLJoinTemp.SelectedItem.Value;
          SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
          if (myReader.Read())
          {
            strDeptID = myReader["DeptDist"].ToString();
            strUserCount = myReader["UserDist"].ToString();
          }
          myReader.Close();
          myCommand.Dispose();
          Conn.Close();
          Conn.Dispose();
          //进行解析前
          if (strDeptID.Trim() != "")
          {
            // DeptDist and UserDist are parallel '#' lists, e.g. "3#7" with "2#0" asks for two
            // random users from department 3 and skips department 7. UserDist needs at least as
            // many pieces as DeptDist.
            string[] strArrDeptID = strDeptID.Split('#');
            string[] strArrUserCount = strUserCount.Split('#');
            for (int k = 0; k < strArrDeptID.Length; k++)
            {
              if (strArrUserCount[k].Trim() != "" && strArrUserCount[k].Trim() != "0")
              {
                LoadTempList(strArrDeptID[k].Trim(), strArrUserCount[k].Trim());
              }
            }
          }
        }
      }
    }
    //从模版加载部门相关人员编码
    private void LoadTempList(string strDeptID, string strUserCount)
    {
      // Adds up to strUserCount users of the department to LBSelect, counting only UserInfo rows
      // with Flag 'A' and UserLevel 'A'.
      int intDiff = 0;
      if (strUserCount.Trim() != "" && strUserCount.Trim() != "0")
      {
        intDiff = Convert.ToInt32(strUserCount.Trim());
        //进行随机数处理
        int intMaxUserCount = intDiff;
        bool bolDataA = true;
        string strUserIDList = "";
        string strUserList = "select ID from UserInfo where Flag='A' and UserLevel='A' and DeptID=" + strDeptID;
        string strGetUserCount = objFun.GetValues("select Count(*) as UserCount from UserInfo where Flag='A' and UserLevel='A' and DeptID=" + strDeptID, "UserCount");
        // The counts are compared as strings. When the request equals the department's total, e.g.
        // "5" and "5", all IDs come from GetValues in one call and no random draw is made.
        if (strUserCount == strGetUserCount)
        {
          strUserIDList = objFun.GetValues(strUserList);
        }
        else
        {
          // Otherwise the department's IDs are loaded and drawn at random, without repeats, until
          // the requested number is reached.
          string strConn = ConfigurationSettings.AppSettings["strConn"];
          SqlConnection Conn = new SqlConnection(strConn);
          DataSet dsmsg = new DataSet();
          SqlDataAdapter apmsg = new SqlDataAdapter(strUserList, Conn);
          apmsg.Fill(dsmsg, "ChooseUser");
          int intMaxRow = dsmsg.Tables["ChooseUser"].Rows.Count;
          // The request is capped at the rows available, e.g. 8 asked from 5 rows gives 5; with no
          // rows the cap is 0 and the loop below exits at once.
          if (intMaxUserCount > intMaxRow)
          {
            intMaxUserCount = intMaxRow;
          }
          while (bolDataA)
          {
            if (intMaxUserCount == 0)
            {
              break;
            }
            Random rndUser = new Random();
            int strRndID = rndUser.Next(intMaxRow);
            string strReturnID = dsmsg.Tables["ChooseUser"].Rows[strRndID]["ID"].ToString() + ",";
            // The list is built from "id," pieces, so searching "," + list for ",id," matches
            // whole IDs only. With list "12,5,", a draw of 5 matches but 15 would not; a match
            // simply draws again.
            if (("," + strUserIDList).IndexOf("," + strReturnID, 0) != -1)
            {
              continue;
            }
            else
            {
              strUserIDList = strUserIDList + strReturnID;
              //再减
              intMaxUserCount--;
            }
          }
          dsmsg.Tables.Clear();
          apmsg.Dispose();
          Conn.Close();
          Conn.Dispose();
        }
        // An empty list means nobody was found, and the loader is skipped because it removes the
        // final character of its argument.
        if (strUserIDList.Trim() != "")
        {
          LoadListItemUserList(strUserIDList);
        }
      }
    }
    //加载列表人员编码
    private void LoadListItemUserList(string strDeptIDTmp)
    {
      // The argument is a comma-terminated list of UserInfo IDs; dropping its last character, e.g.
      // "12,5," to "12,5", gives the IN list for the query below.
      strDeptIDTmp = strDeptIDTmp.Substring(0, strDeptIDTmp.Length - 1);
      string strConn = "";
      string strUserCode = "";
      string strUserName = "";
      strConn = ConfigurationSettings.AppSettings["strConn"];
      SqlConnection Conn = new SqlConnection(strConn);
      Conn.Open();
      SqlCommand myCommand = new SqlCommand("select UserCode,UserName from UserInfo where ID in (" + strDeptIDTmp + ")", Conn);
      SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
      while (myReader.Read())
      {
        strUserCode = strUserCode + myReader["UserCode"].ToString() + ",";
        strUserName = strUserName + myReader["UserName"].ToString() + ",";
      }
      myReader.Close();
      Conn.Close();
      myCommand.Dispose();
      Conn.Dispose();
      //装载列表
      if (strUserCode.Trim() != "")
      {
        ListItem objListItem = null;
        // Codes and names are gathered into parallel comma lists and split again as group members
        // are; items are appended to LBSelect without clearing, so several departments accumulate.
        string[] arrUserCode = strUserCode.Split(',');
        string[] arrUserName = strUserName.Split(',');
        for (int i = 0; i < arrUserName.Length; i++)//自动减一
        {
          if (arrUserCode[i].Trim() != "")
          {
            objListItem = new ListItem(arrUserName[i].Trim(), arrUserCode[i].Trim());
            LBSelect.Items.Add(objListItem);
          }
        }
      }
    }

    //用户组
    private void DDLUserGroup_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Replaces the candidates with the selected group's members, using the same UserGroup read
      // and comma-list split as mode B of RBLChoose_SelectedIndexChanged, without changing which
      // drop-downs are enabled.
      LBSelect.Items.Clear();
      string strConn = "";
      string strUserCode = "";
      string strUserName = "";
      strConn = ConfigurationSettings.AppSettings["strConn"];
      SqlConnection Conn = new SqlConnection(strConn);
      Conn.Open();
      SqlCommand myCommand = new SqlCommand("select UserCode,UserName from UserGroup where ID=@ID", Conn);
      myCommand.Parameters.Add("@ID", SqlDbType.NVarChar).Value = DDLUserGroup.SelectedItem.Value;
      SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
      if (myReader.Read())
      {
        strUserCode = myReader["UserCode"].ToString();
        strUserName = myReader["UserName"].ToString();
      }
      myReader.Close();
      Conn.Close();
      Conn.Dispose();
      //处理加载进入选择人员
      if (strUserCode.Trim() != "")
      {
        ListItem objListItem = null;
        string[] arrUserCode = strUserCode.Split(',');
        string[] arrUserName = strUserName.Split(',');
        for (int i = 0; i < arrUserName.Length; i++)//自动减一
        {
          if (arrUserCode[i].Trim() != "")
          {
            objListItem = new ListItem(arrUserName[i].Trim(), arrUserCode[i].Trim());
            LBSelect.Items.Add(objListItem);
          }
        }
      }
    }
    //组卷模板
    private void DDLJoinTemp_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Clears the candidates first, so choosing the "0" placeholder leaves LBSelect empty.
      LBSelect.Items.Clear();
      //选择组卷方案进行加载
      if (DDLJoinTemp.SelectedItem.Value != "0")
      {
        // A real template switches to template mode by disabling the department and group
        // drop-downs, then loads each department's share through LoadTempList.
        DDLDept.Enabled = false;
        DDLJoinTemp.Enabled = true;
        DDLUserGroup.Enabled = false;
        //加载组卷方案内容本
        string strConn = "";
        string strDeptID = "";
        string strUserCount = "";
        strConn = ConfigurationSettings.AppSettings["strConn"];
        SqlConnection Conn = new SqlConnection(strConn);
        Conn.Open();
        SqlCommand myCommand = new SqlCommand("select DeptDist,UserDist from JoinExamTemp where ID=@ID", Conn);
        myCommand.Parameters.Add("@ID", SqlDbType.NVarChar).Value = DDLJoinTemp.SelectedItem.Value;
        SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
        if (myReader.Read())
        {
          strDeptID = myReader["DeptDist"].ToString();
          strUserCount = myReader["UserDist"].ToString();
        }
        myReader.Close();
        myCommand.Dispose();
        Conn.Close();
        Conn.Dispose();
        //进行解析前
        if (strDeptID.Trim() != "")
        {
          string[] strArrDeptID = strDeptID.Split('#');
          string[] strArrUserCount = strUserCount.Split('#');
          for (int k = 0; k < strArrDeptID.Length; k++)
          {
            if (strArrUserCount[k].Trim() != "" && strArrUserCount[k].Trim() != "0")
            {
              LoadTempList(strArrDeptID[k].Trim(), strArrUserCount[k].Trim());
            }
          }
        }
      }
    }
  }
}
