/*
 * Writes a candidate's exam results to the database and prepares the section headings for the exam
 * page. UpdateUserStudyFen and EditUserStatus both build SQL from the page fields intPaperID,
 * PaperSumFen and myUserCode. They pass text values through SqlText and run the statements with
 * objFun.ExecuteSql. EditUserStatus stamps the ExamUser row either when an attempt starts (flag
 * "B") or when it ends. LoadRubricTypeInfo fills the ten section title labels from the paper's own
 * names and falls back to defaults.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;  
using System.Data.SqlClient; 

namespace RalvoRa.LineStudyExam
{
	/// <summary>
	/// Web 窗体 JoinExam 的摘要说明。
	/// </summary>
	public partial class JoinExam : System.Web.UI.Page
	{
		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. it's
		/// becomes it''s; null is returned unchanged.
		/// </summary>
		private string SqlText(string strValue)
		{
			if(strValue==null) return strValue;
			return strValue.Replace("'","''");
		}

		private void  UpdateUserStudyFen() 
		{
			int intNewFen=0;
			// Picks StudyFen from the GradeReule row for this paper whose MinValue..MaxValue
			// range, both ends inclusive, contains PaperSumFen; e.g. a score of 85 matches a rule
			// with bounds 80 and 89.
			string strGetFen=objFun.GetValues("select StudyFen from GradeReule where PaperID="+intPaperID+" and ("+PaperSumFen+">=MinValue  and "+PaperSumFen+"<=MaxValue)","StudyFen");
			// An empty lookup means no rule matched, and it becomes 0 because Convert.ToInt32
			// throws on an empty string.
			if(strGetFen.Trim()=="") strGetFen="0";
			intNewFen=Convert.ToInt32(strGetFen);
			string strName=this.labExamName.Text.Trim();
			// Deleting first and inserting in the same batch keeps this method's result as the
			// only 'E' row for this user and paper, however often it runs.
			objFun.ExecuteSql("delete  UserStudyFen where UserCode='"+SqlText(myUserCode.Value)+"' and FormID="+intPaperID+" and ExamOrStudy='E';insert into UserStudyFen(UserCode,ExamStudyName,StudyFen,InputDate,FormID,ExamOrStudy) values('"+SqlText(myUserCode.Value)+"','"+SqlText(strName)+"','"+intNewFen+"','"+System.DateTime.Now.ToShortDateString()+"','"+intPaperID+"','E')");
		}
		private void  EditUserStatus(string strFlag) 
		{
			string strSql="";
			strStartTime=StartTime.Value.Trim();
			// Traced: labTime 90 and SumTime 30 give KeyTime 60, so a StartTime of 9:00:00 yields
			// an end time one hour later; both labels must hold integers and StartTime a parsable
			// time, or the conversions throw.
			int PaperTime=Convert.ToInt32(this.labTime.Text.Trim());
			int intSumTime=Convert.ToInt32(SumTime.Value.Trim());
			int KeyTime=PaperTime-intSumTime;
			strEndTime=Convert.ToDateTime(StartTime.Value.Trim()).AddMinutes(KeyTime).ToLongTimeString();
 
			if(strFlag=="B"){
				string strIP;
				// The forwarded-for header is preferred, and REMOTE_ADDR is used only when that
				// header is null or empty.
				strIP=System.Convert.ToString(Request.ServerVariables["HTTP_X_FORWARDED_FOR"]);
				if (strIP==""|| strIP==null)
					strIP=System.Convert.ToString(Request.ServerVariables["REMOTE_ADDR"]);
 
				// Starting an attempt increments JoinExamNum, resets IsSave to '0', and records
				// the IP, the start and end times and the current PaperSumFen.
				strSql="update ExamUser set JoinExamNum=JoinExamNum+1,LastDate='"+System.DateTime.Now.ToShortDateString()+"',IsSave='0',LoginIP='"+SqlText(strIP)+"',Flag='"+SqlText(strFlag)+"',StartTime='"+SqlText(strStartTime)+"',EndTime='"+SqlText(strEndTime)+"',GetCountFen='"+PaperSumFen.ToString()+"' where UserCode='"+SqlText(myUserCode.Value.Trim())+"' and PaperID="+intPaperID;

			}
			else{
				//如果教师判卷插入 考试用户所得分数更新。
 
				strEndTime=System.DateTime.Now.Hour.ToString()+":"+System.DateTime.Now.Minute.ToString()+":"+System.DateTime.Now.Second.ToString();
 
				
				// For any flag other than "B", the end time computed above is replaced by the
				// current clock time without zero padding (e.g. 9:5:3), and both score columns get
				// PaperSumFen with two decimals, e.g. 85 as "85.00".
				strSql="update ExamUser set LastDate='"+System.DateTime.Now.ToShortDateString()+"',Flag='"+SqlText(strFlag)+"',GetOldCountFen='"+PaperSumFen.ToString("0.00")+"',GetCountFen='"+PaperSumFen.ToString("0.00")+"',StartTime='"+SqlText(strStartTime)+"',EndTime='"+SqlText(strEndTime)+"' where UserCode='"+SqlText(myUserCode.Value.Trim())+"' and PaperID="+intPaperID;

			}
			objFun.ExecuteSql(strSql);
		}
		 
		/// <summary>
		/// Returns the Chinese numeral plus enumeration comma used to number section headings, for
		/// 1 to 10; any other value gives an empty string.
		/// </summary>
		private string FunHao(int intTmp)
		{
			string strReturn="";
			switch(intTmp)
			{
				case 1:
					strReturn="一、";
					break;
				case 2:
					strReturn="二、";
					break;
				case 3:
					strReturn="三、";
					break;
				case 4:
					strReturn="四、";
					break;
				case 5:
					strReturn="五、";
					break;
				case 6:
					strReturn="六、";
					break;
				case 7:
					strReturn="七、";
					break;
				case 8:
					strReturn="八、";
					break;
				case 9:
					strReturn="九、";
					break;
				case 10:
					strReturn="十、";
					break;

			}
			return strReturn;
		}

		/// <summary>
		/// Fills the ten section title labels from PaperInfo.RubricTypeName of this paper, then
		/// applies a default name to any title left blank.
		/// </summary>
		private void LoadRubricTypeInfo()
		{
			string strPaperInfo="select RubricTypeName  from PaperInfo where ID='"+intPaperID+"'";
			string strConn=ConfigurationSettings.AppSettings["strConn"];
			SqlConnection conn=new SqlConnection(strConn);
			conn.Open();
			SqlCommand myComm=new SqlCommand(strPaperInfo,conn); 
			SqlDataReader myInfoReader=myComm.ExecuteReader(CommandBehavior.SequentialAccess); 
			if(myInfoReader.Read())
			{
				string strRubricTypeName=myInfoReader["RubricTypeName"].ToString();
				// Only the first row is read; its names are split on '#' and fill labATitle to
				// labJTitle in order, so "X#Y" sets the first two titles, and pieces after the
				// tenth are ignored.
				string []strName=strRubricTypeName.Split('#');
				for(int i=0;i<strName.Length;i++)
				{
					switch(i)
					{
						case 0:
							this.labATitle.Text=strName[i].Trim();
							break;
						case 1:
							this.labBTitle.Text=strName[i].Trim();
							break;
						case 2:
							this.labCTitle.Text=strName[i].Trim();
							break;
						case 3:
							this.labDTitle.Text=strName[i].Trim();
							break;
						case 4:
							this.labETitle.Text=strName[i].Trim();
							break;
						case 5:
							this.labFTitle.Text=strName[i].Trim();
							break;
						case 6:
							this.labGTitle.Text=strName[i].Trim();
							break;
						case 7:
							this.labHTitle.Text=strName[i].Trim();
							break;
						case 8:
							this.labITitle.Text=strName[i].Trim();
							break;
						case 9:
							this.labJTitle.Text=strName[i].Trim();
							break;
					}
				}
			
			}
			// The defaults also cover an empty piece, and all ten titles when no PaperInfo row was
			// found.
			if(this.labATitle.Text.Trim()=="") this.labATitle.Text="单选题";
			if(this.labBTitle.Text.Trim()=="") this.labBTitle.Text="多选题";
			if(this.labCTitle.Text.Trim()=="") this.labCTitle.Text="判断题";
			if(this.labDTitle.Text.Trim()=="") this.labDTitle.Text="填空题";
			if(this.labETitle.Text.Trim()=="") this.labETitle.Text="简答题";
			if(this.labFTitle.Text.Trim()=="") this.labFTitle.Text="作文题";
			if(this.labGTitle.Text.Trim()=="") this.labGTitle.Text="论述题";
			if(this.labHTitle.Text.Trim()=="") this.labHTitle.Text="分析题";
			if(this.labITitle.Text.Trim()=="") this.labITitle.Text="操作题";
			if(this.labJTitle.Text.Trim()=="") this.labJTitle.Text="综合题";
 
			// The reader is closed first, then the command and the connection it used.
			myInfoReader.Close(); 
			myComm.Dispose(); 
			conn.Close();
			conn.Dispose();
		}
 
	}
}
