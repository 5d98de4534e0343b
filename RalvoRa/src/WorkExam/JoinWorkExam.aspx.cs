/*
 * Runs one sitting of an assessment paper for the user named in the ExamUserCode cookie. The first
 * request checks the user's WorkExamUser row, renders the questions and marks the sitting as
 * started; a later postback carrying EndExam scores the answers and stores the result.
 * ShowPaperInfo reads the paper and the user's question list, then passes the '#'-separated
 * question IDs to ShowSRubric, which binds DataGridA and fills each row's radio list with lettered
 * options. On submit, GetADataFen walks the same grid as restored from view state and builds the
 * chosen letters, per-question scores and total in page fields, which Page_Load then writes to
 * WorkExamUser and WorkCheckPaper. Flag must be A to enter, is set to B on entry, C on submit, or
 * G if submitting throws.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Data.SqlClient;
using System.Configuration;
using Code21cnChart;

namespace RalvoRa.WorkExam
{
    public class JoinWorkExam : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label labExamName;
        protected System.Web.UI.WebControls.Label labATitle;
        protected System.Web.UI.WebControls.DataGrid DataGridA;
        protected System.Web.UI.HtmlControls.HtmlInputHidden StartTime;
        protected System.Web.UI.HtmlControls.HtmlInputHidden EndTime;
        protected System.Web.UI.HtmlControls.HtmlInputHidden SumTime;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideComm;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideEnter;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtCheckID;

        #region 变量定义
        /// <summary>
        /// Cookie references filled from the request in Page_Load; the values are URL-decoded in
        /// place before use.
        /// </summary>
        private HttpCookie myUserCode = null;
        private HttpCookie myUserName = null;
        private HttpCookie myUserSex = null;
        private HttpCookie myDeptID = null;
        private HttpCookie myUserStyle = null;
        PublicFun objFun=new PublicFun();
        /// <summary>
        /// Taken from the PaperID request value on every request, so it is set before ShowPaperInfo
        /// or the submit SQL uses it.
        /// </summary>
        private int intPaperID=0;//考试试卷ID
        /// <summary>
        /// The next three fields start empty or zero on every request because the page object is
        /// rebuilt per request, so GetADataFen always accumulates from scratch. Entries are
        /// '|'-terminated, one per grid row in grid order.
        /// </summary>
        private string strSGetFen="";//测评试题得分情况
        private string strSWriteAnswer="";//测评答案
        private double PaperSumFen=0;//试卷总得分
        #endregion

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal, for example
        /// it's becomes it''s; null is passed through unchanged.
        /// </summary>
        private static string SqlText(string strValue)
        {
            return strValue==null ? null : strValue.Replace("'","''");
        }
        
        /// <summary>
        /// The decision turns on the request: a missing user cookie ends the response, a first
        /// request opens the paper, and a postback whose hidden command field is EndExam submits
        /// it. Other postbacks do nothing here.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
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
            // Without a user code the top window goes back to Index.htm; Response.End stops the
            // rest of the page from running.
            if (myUserCode==null || myUserCode.Value=="") { Response.Write("<script language=javascript>top.location.href='Index.htm';self.close();</script>"); Response.End(); } 
            else 
            {            
                // The other four cookies are expected whenever the user code cookie is present; a
                // missing one throws here.
                myUserCode.Value=Server.UrlDecode(myUserCode.Value);
                myUserName.Value=Server.UrlDecode(myUserName.Value);
                myDeptID.Value=Server.UrlDecode(myDeptID.Value);
                myUserSex.Value=Server.UrlDecode(myUserSex.Value);
                myUserStyle.Value=Server.UrlDecode(myUserStyle.Value);

                // A non-numeric PaperID makes Convert.ToInt32 throw, and an absent one throws on
                // ToString, so every request needs a numeric PaperID.
                intPaperID=Convert.ToInt32(Request["PaperID"].ToString());
                if(!(IsPostBack))
                {
                    //先让父窗口刷新一下
                    Response.Write("<script>window.opener.location.reload()</script>");
                    //先检测该学生是否能参加该考试
                    string strFlag=objFun.GetValues("select Flag from WorkExamUser where UserCode='"+SqlText(myUserCode.Value.Trim())+"' and PaperID="+intPaperID,"Flag");
                    // Only Flag A may enter. Because entry sets it to B, reopening the page in
                    // another window after entering is refused.
                    if(strFlag!="A") 
                        Response.Write("<script>alert('对不起，此份测评试卷您正在考试中或已经交卷或停考，无法再操作！');window.close();</script>");
                    else
                    {
                        // The questions are rendered before the row is marked as entered, so the
                        // grid already exists when Flag becomes B.
                        ShowPaperInfo();
                        //注明已经进入考试
                        string curUserIP;
                        // X-Forwarded-For is preferred when a proxy sets it and may hold several
                        // comma-separated addresses, which are stored as given; REMOTE_ADDR is the
                        // fallback.
                        curUserIP = System.Convert.ToString(Request.ServerVariables["HTTP_X_FORWARDED_FOR"]); //获取客户端的IP

                        if (curUserIP == "" || curUserIP==null)
                            curUserIP = System.Convert.ToString(Request.ServerVariables["REMOTE_ADDR"]);//获取客户端的IP

                        // One batch of three statements: it marks the sitting as started with
                        // today's short date (formatted in the server culture), writes a log row,
                        // and deletes this user's Systip rows for this paper.
                        objFun.ExecuteSql("update WorkExamUser set LastDate='" + System.DateTime.Now.ToShortDateString() +"',LoginIP='"+SqlText(curUserIP)+"',Flag='B' where UserCode='" + SqlText(myUserCode.Value.Trim()) + "' and PaperID="+intPaperID+";insert into SysLogInfo(LogDisp,EditUser,EditDate) values('参加职业测评考试！','"+SqlText(myUserName.Value)+"','"+System.DateTime.Now.ToString()+"');delete from Systip where GetNumber='"+SqlText(myUserCode.Value)+"' and FormTable='WorkPaperInfo' and FormID="+intPaperID);
                    }
                }
                else if(((HtmlInputControl) txtHideComm).Value.Trim()=="EndExam") //结束考试
                {
                    // Any exception in scoring or in the SQL below is caught, and the row is set
                    // to Flag G instead of C; both paths return to FrmMyWorkExamList.aspx.
                    string strSql="";
                    try
                    {
                        // The grid is visible only if ShowSRubric ran on the first request, and
                        // its rows come back from view state, so scoring reads what was rendered
                        // then. A hidden grid leaves the total at zero.
                        if(DataGridA.Visible) GetADataFen();
                        // The total is stored with two decimals, so 17.5 becomes 17.50. The answer
                        // and score strings go to WorkCheckPaper in the same batch as the C flag.
                        strSql="update WorkExamUser set GetCountFen='"+PaperSumFen.ToString("0.00")+"',LastDate='"+System.DateTime.Now.ToShortDateString()+"',Flag='C' where UserCode='"+SqlText(myUserCode.Value)+"' and PaperID="+intPaperID+";Insert into WorkCheckPaper(PaperID,UserCode,RubricSWrite,RubricSFen) values("+intPaperID+",'"+SqlText(myUserCode.Value.Trim())+"','"+SqlText(strSWriteAnswer)+"','"+SqlText(strSGetFen)+"')";
                        objFun.ExecuteSql(strSql);
                        Response.Write("<script>window.location.href='FrmMyWorkExamList.aspx';</script>");
                    }
                    catch
                    {
                        objFun.ExecuteSql("update WorkExamUser set Flag='G' where UserCode='" + SqlText(myUserCode.Value) + "' and PaperID="+intPaperID);
                        Response.Write("<script>window.location.href='FrmMyWorkExamList.aspx';</script>");
                    }
                }
            }
        }

        //显示试卷信息
        private void ShowPaperInfo()
        {
            string strConn="";
            string strDataTypeA="",strMemoA="",strSort="",strSRubricA="";
            strConn=ConfigurationSettings.AppSettings["strConn"];
            SqlConnection conn=new SqlConnection(strConn);
            conn.Open();
            // The user code is passed as a parameter; the paper ID is an int produced by Convert,
            // so it is concatenated directly.
            SqlCommand cmd=new SqlCommand("select b.SortInfo,a.ExamName,a.SubjectName,a.RubricDist,a.MemoDist,b.RubricS  from WorkPaperInfo a ,WorkPaperData b where b.UserCode=@UserCode and a.ID=b.PaperID and a.ID="+intPaperID,conn);
            cmd.Parameters.AddWithValue("@UserCode",myUserCode.Value);
            // CloseConnection makes closing the reader close the connection as well.
            SqlDataReader dr=cmd.ExecuteReader(CommandBehavior.CloseConnection);
            // Only the first matching row is read. With no row, an alert closes the window and no
            // questions are shown.
            if(dr.Read())
            {                
                labExamName.Text=dr["ExamName"].ToString();
                strDataTypeA=dr["RubricDist"].ToString();
                strMemoA=dr["MemoDist"].ToString();
                strSort=dr["SortInfo"].ToString();
                strSRubricA=dr["RubricS"].ToString();
            }
            else
            {
                Response.Write("<script>alert('对不起，没有读取到相关数据！');window.close();</script>");
                return;
            }
            dr.Close();
            cmd.Dispose();
            conn.Close();
            conn.Dispose();
            // RubricDist, MemoDist and SortInfo are '#'-separated lists read by position. Only
            // element 0, the first question section, is used here.
            string[] strArrDataType=strDataTypeA.Split('#');
            string[] strArrMemo=strMemoA.Split('#');
            string[] strArrSort=strSort.Split('#');
            int intSortRow=0;
            if(strArrDataType.Length>=1)
            {
                // Element 0 is the question count shown in the heading; "0" means the section has
                // no questions and nothing is rendered. For example, "20#0" gives a heading saying
                // 20 questions.
                if(strArrDataType[0]!="0")
                {
                    intSortRow=1;
                    //显示选择题
                    labATitle.Visible=true;
                    labATitle.Text="<a name='RubricTypeA'></a><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>一、测评试题：</b>&nbsp;&nbsp;&nbsp;&nbsp;(共<font color='#ff0000'>"+strArrDataType[0]+"</font>题,说明:"+strArrMemo[0] +")<br><br>";
                    // RubricS carries the '#'-separated question IDs, and SortInfo's first element
                    // becomes the ORDER BY text.
                    ShowSRubric(strSRubricA,strArrSort[0]);
                }
            }
            else
            {
                if(myUserStyle.Value=="Y") Response.Write("<script>alert('"+objFun.ConvertGBBig("没有找到相关数据")+"！')</script>" );
                else Response.Write("<script>alert('没有找到相关数据！')</script>");
                return;
            }  
        

        }
        //显示测评试题
        private void ShowSRubric(string strRubric,string strSort)
        {
            DataGridA.Visible=true;
            int counti=0;
            string strSql = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,OKAnswer from WorkRubric ";
            string strWhere="";			
            string strConn="";
            strConn=ConfigurationSettings.AppSettings["strConn"];
            char[] c={'#'};
            string[] strArr=strRubric.Split(c);
            if(strArr.Length>0)
            {
                for(int i=0;i<strArr.Length;i++)
                {
                    // Each ID becomes an OR term, for example "12#15" gives where ID='12' or
                    // ID='15'.
                    if(strWhere.Length<=0)  strWhere=" where ID='"+SqlText(strArr[i])+"'";
                    else strWhere=strWhere+" or ID='"+SqlText(strArr[i])+"'";
                }
            }
            // The sort text is appended verbatim, so it must be a valid ORDER BY list for
            // WorkRubric columns.
            strWhere=strWhere+" order by "+strSort;

            SqlConnection conn=new SqlConnection(strConn);
            SqlDataAdapter myCommand = new SqlDataAdapter(strSql+strWhere, conn);
            DataSet ds=new DataSet();
            myCommand.Fill(ds,"SRubric");
            DataGridA.DataSource=ds.Tables["SRubric"].DefaultView;
            DataGridA.DataBind();
            for(int i=0;i<DataGridA.Items.Count;i++)
            {
                // counti is i+1, the 1-based question number placed before the title; the anchor
                // name A plus i is 0-based.
                counti++;
                //选项答案选择
                string strOptionAnswer=ds.Tables["SRubric"].Rows[i]["OptionAnswer"].ToString();
                char[] d={'#'};
                // OptionAnswer must split into at least six parts, one per option A to F, or
                // indexing below throws; empty parts are skipped.
                string[] strArrOptionAnswer=strOptionAnswer.Split(d);
                Label labADataTitle=(Label) DataGridA.Items[i].FindControl("labADataTitle");
                labADataTitle.Text=counti+"、"+labADataTitle.Text.ToString()+"<a name='A"+i+"'></a>";
                RadioButtonList RBLAData=(RadioButtonList) DataGridA.Items[i].FindControl("RBLAData");
                // An option gets an "A、" prefix unless its trimmed text already starts with A or a
                // followed by a space, "、" or ".". For example, "Yes" becomes "A、Yes" and "A.Yes"
                // is kept. The prefix is added to the untrimmed text.
                if(strArrOptionAnswer[0].Trim()!="" ) 
				{
					if(strArrOptionAnswer[0].Trim().Length>=2)
					{
						if(strArrOptionAnswer[0].Trim().Substring(0,2)!="A " && strArrOptionAnswer[0].Trim().Substring(0,2)!="a " && strArrOptionAnswer[0].Trim().Substring(0,2)!="A、" && strArrOptionAnswer[0].Trim().Substring(0,2)!="a、" && strArrOptionAnswer[0].Trim().Substring(0,2)!="A." && strArrOptionAnswer[0].Trim().Substring(0,2)!="a.") 
							strArrOptionAnswer[0]="A、"+strArrOptionAnswer[0];
					}
					else strArrOptionAnswer[0]="A、"+strArrOptionAnswer[0];
					// The item value is the letter, but GetADataFen maps SelectedIndex to a letter
					// by position, so position 0 must hold A, 1 must hold B and so on.
					ListItem LA=new ListItem(strArrOptionAnswer[0],"A");
					RBLAData.Items.Insert(0,LA);

				}
				// Option B follows the same prefix rule. Inserting at index 1 requires that the
				// list already holds at least one item.
				if(strArrOptionAnswer[1].Trim()!="" ) 
				{
					if(strArrOptionAnswer[1].Trim().Length>=2)
					{
						if(strArrOptionAnswer[1].Trim().Substring(0,2)!="B " && strArrOptionAnswer[1].Trim().Substring(0,2)!="b " && strArrOptionAnswer[1].Trim().Substring(0,2)!="B、" && strArrOptionAnswer[1].Trim().Substring(0,2)!="b、" && strArrOptionAnswer[1].Trim().Substring(0,2)!="B." && strArrOptionAnswer[1].Trim().Substring(0,2)!="b.") 
							strArrOptionAnswer[1]="B、"+strArrOptionAnswer[1];
					}
					else strArrOptionAnswer[1]="B、"+strArrOptionAnswer[1];
					ListItem LB=new ListItem(strArrOptionAnswer[1],"B");
					RBLAData.Items.Insert(1,LB);

				}
				// Options C to F repeat the same rule, each inserted at its own position from 2 to
				// 5.
				if(strArrOptionAnswer[2].Trim()!="" ) 
				{
					if(strArrOptionAnswer[2].Trim().Length>=2)
					{
						if(strArrOptionAnswer[2].Trim().Substring(0,2)!="C " && strArrOptionAnswer[2].Trim().Substring(0,2)!="c " && strArrOptionAnswer[2].Trim().Substring(0,2)!="C、" && strArrOptionAnswer[2].Trim().Substring(0,2)!="c、" && strArrOptionAnswer[2].Trim().Substring(0,2)!="C." && strArrOptionAnswer[2].Trim().Substring(0,2)!="c.") 
							strArrOptionAnswer[2]="C、"+strArrOptionAnswer[2];
					}
					else strArrOptionAnswer[2]="C、"+strArrOptionAnswer[2];
					ListItem LC=new ListItem(strArrOptionAnswer[2],"C");
					RBLAData.Items.Insert(2,LC);

				}
				if(strArrOptionAnswer[3].Trim()!="" ) 
				{
					if(strArrOptionAnswer[3].Trim().Length>=2)
					{
						if(strArrOptionAnswer[3].Trim().Substring(0,2)!="D " && strArrOptionAnswer[3].Trim().Substring(0,2)!="d " && strArrOptionAnswer[3].Trim().Substring(0,2)!="D." && strArrOptionAnswer[3].Trim().Substring(0,2)!="d." && strArrOptionAnswer[3].Trim().Substring(0,2)!="D、" && strArrOptionAnswer[3].Trim().Substring(0,2)!="d、") 
							strArrOptionAnswer[3]="D、"+strArrOptionAnswer[3];
					}
					else strArrOptionAnswer[3]="D、"+strArrOptionAnswer[3];
					ListItem LD=new ListItem(strArrOptionAnswer[3],"D");
					RBLAData.Items.Insert(3,LD);

				}
				if(strArrOptionAnswer[4].Trim()!="" ) 
				{
					if(strArrOptionAnswer[4].Trim().Length>=2)
					{
						if(strArrOptionAnswer[4].Trim().Substring(0,2)!="E " && strArrOptionAnswer[4].Trim().Substring(0,2)!="e " && strArrOptionAnswer[4].Trim().Substring(0,2)!="E." && strArrOptionAnswer[4].Trim().Substring(0,2)!="e." && strArrOptionAnswer[4].Trim().Substring(0,2)!="E、" && strArrOptionAnswer[4].Trim().Substring(0,2)!="e、") 
							strArrOptionAnswer[4]="E、"+strArrOptionAnswer[4];
					}
					else strArrOptionAnswer[4]="E、"+strArrOptionAnswer[4];
					ListItem LE=new ListItem(strArrOptionAnswer[4],"E");
					RBLAData.Items.Insert(4,LE);

				}
				if(strArrOptionAnswer[5].Trim()!="" ) 
				{
					if(strArrOptionAnswer[5].Trim().Length>=2)
					{
						if(strArrOptionAnswer[5].Trim().Substring(0,2)!="F " && strArrOptionAnswer[5].Trim().Substring(0,2)!="f " && strArrOptionAnswer[5].Trim().Substring(0,2)!="F." && strArrOptionAnswer[5].Trim().Substring(0,2)!="f." && strArrOptionAnswer[5].Trim().Substring(0,2)!="F、" && strArrOptionAnswer[5].Trim().Substring(0,2)!="f、") 
							strArrOptionAnswer[5]="F、"+strArrOptionAnswer[5];
					}
					else strArrOptionAnswer[5]="F、"+strArrOptionAnswer[5];
					ListItem LF=new ListItem(strArrOptionAnswer[5],"F");
					RBLAData.Items.Insert(5,LF);

				}
            }
            // The adapter opened and closed the connection itself in Fill, so only disposal
            // remains.
            myCommand.Dispose();
            ds.Clear();
            ds.Dispose();
            conn.Dispose();
        }

        //取选择题的得分情况
        private void GetADataFen()
        {
            // Each grid row adds one letter entry and one score entry, so both strings end up with
            // one '|'-terminated entry per question.
            for(int i=0; i<DataGridA.Items.Count;i++)
            {
                //正确答案选项分数
                int intWriteLen=strSWriteAnswer.Length,intFenLen=strSGetFen.Length;
                double dblSumFen=PaperSumFen;
                try
                {
                    Label labAOKAnswer=(Label) DataGridA.Items[i].FindControl("labAOKAnswer");
                    // The label holds '#'-separated scores, one per option in letter order. For
                    // "5#3#1#0", choosing B records B| and 3| and adds 3 to the total.
                    string strAOKAnswer=labAOKAnswer.Text.Trim();			
                    char[] c={'#'};
                    string[] strAOKAF=strAOKAnswer.Split(c);
                    RadioButtonList RBLAData=(RadioButtonList) DataGridA.Items[i].FindControl("RBLAData");
                    // SelectedIndex is the position of the chosen option, and -1 when nothing is
                    // picked, which falls to default.
                    switch(RBLAData.SelectedIndex)
                    {
                        case 0:
                            strSWriteAnswer=strSWriteAnswer+"A"+"|";
                            strSGetFen=strSGetFen+strAOKAF[0].Trim()+"|";
                            PaperSumFen=PaperSumFen+Convert.ToDouble(strAOKAF[0].Trim());
                            break;
                        case 1:
                            strSWriteAnswer=strSWriteAnswer+"B"+"|";
                            strSGetFen=strSGetFen+strAOKAF[1].Trim()+"|";
                            PaperSumFen=PaperSumFen+Convert.ToDouble(strAOKAF[1].Trim());
                            break;
                        case 2:
                            strSWriteAnswer=strSWriteAnswer+"C"+"|";
                            strSGetFen=strSGetFen+strAOKAF[2].Trim()+"|";
                            PaperSumFen=PaperSumFen+Convert.ToDouble(strAOKAF[2].Trim());
                            break;
                        case 3:
                            strSWriteAnswer=strSWriteAnswer+"D"+"|";
                            strSGetFen=strSGetFen+strAOKAF[3].Trim()+"|";
                            PaperSumFen=PaperSumFen+Convert.ToDouble(strAOKAF[3].Trim());
                            break;
                        case 4:
                            strSWriteAnswer=strSWriteAnswer+"E"+"|";
                            strSGetFen=strSGetFen+strAOKAF[4].Trim()+"|";
                            PaperSumFen=PaperSumFen+Convert.ToDouble(strAOKAF[4].Trim());
                            break;
                        case 5:
                            strSWriteAnswer=strSWriteAnswer+"F"+"|";
                            strSGetFen=strSGetFen+strAOKAF[5].Trim()+"|";
                            PaperSumFen=PaperSumFen+Convert.ToDouble(strAOKAF[5].Trim());
                            break;
                        default:
                            // An unanswered question is recorded as "未填写" with a score of 0 and
                            // does not change the total.
                            strSWriteAnswer=strSWriteAnswer+"未填写"+"|";
                            strSGetFen=strSGetFen+"0"+"|";
                            break;
                    }
                }
                catch
                {
                    strSWriteAnswer=strSWriteAnswer.Substring(0,intWriteLen);
                    strSGetFen=strSGetFen.Substring(0,intFenLen);
                    PaperSumFen=dblSumFen;
                    strSWriteAnswer=strSWriteAnswer+"未填写"+"|";
                    strSGetFen=strSGetFen+"0"+"|";
                    continue;
                }
            }
        }
		
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so that Page_Load is attached before the
        /// Load event fires.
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
