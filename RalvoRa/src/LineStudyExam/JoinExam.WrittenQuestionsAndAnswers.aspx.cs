/*
 * Renders the written-question sections of the exam page, restores a candidate's saved answers
 * into every section's grid, and scores the single-choice grid. ShowANRubric, ShowORubric and
 * ShowJRubric each load the questions named in a '#'-separated ID list from RubricInfo, bind them
 * to DataGridH, DataGridI or DataGridJ, and rewrite each row's labels into numbered HTML with
 * anchors, jump links, file links and video links. ShowUserAnswer reads the candidate's saved
 * answer strings from CheckPaper and passes each non-empty one to a per-type method. That method
 * splits the string on '|' and fills its grid row by row, so the grids must already be bound, in
 * the order the answers were saved. GetADataFen walks DataGridA and appends correct answers,
 * chosen answers and per-row scores to page fields, adding the earned points to PaperSumFen.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RalvoRa.LineStudyExam
{
	public partial class JoinExam : System.Web.UI.Page { 
		#region 显示简答题
		/// <summary>
		/// Binds the questions whose IDs are listed in strRubric to DataGridH and decorates each
		/// row. strSort is appended unchanged after "order by", so it must be a valid ORDER BY
		/// expression over RubricInfo columns.
		/// </summary>
		private void ShowANRubric(string strRubric,string strSort)
		{
			DataGridH.Visible=true;
			int irec=0;
			string strA="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,LoreName  from RubricInfo ";
			string strB="";
			string[] arrC;
			// Split always returns at least one element, so the length check below always passes.
			// An empty strRubric gives a single parameter bound to an empty string.
			arrC=strRubric.Split('#');
			if(arrC.Length>0)
			{
				// Builds one OR-ed parameter per ID. For example, "12#15#20" gives " where ID=@ID0
				// or ID=@ID1 or ID=@ID2", and the second loop binds @ID0..@ID2 to "12", "15" and
				// "20". Both loops must use the same index-based names.
				for(int i=0;i<arrC.Length;i++)
				{
					if(strB.Length<=0)
						strB=" where ID=@ID"+i;
					else
						strB=strB+" or ID=@ID"+i;
				}
			}
			strB=strB + " order by "+ strSort;
            SqlConnection myConn=new SqlConnection(ConfigurationSettings.AppSettings["strConn"]);
			SqlDataAdapter myCommand = new SqlDataAdapter(strA+strB, myConn);
			for(int i=0;i<arrC.Length;i++)
				myCommand.SelectCommand.Parameters.AddWithValue("@ID"+i,arrC[i]);
			DataSet myDataSet = new DataSet();
			// SqlDataAdapter.Fill opens a closed connection and closes it again when done, which
			// is why myConn is never opened here.
			myCommand.Fill(myDataSet, "ANRubric");
			DataGridH.DataSource = myDataSet.Tables["ANRubric"].DefaultView;   //绑定数据集.
			DataGridH.DataBind();   //数据绑定.
			// irec always equals k+1, so row 0 is shown as "1、" while its anchor is "H0". The jump
			// links and the titles rely on this pairing.
			for(int k=0;k<DataGridH.Items.Count;k++)
			{
				// The first row starts the jump list with a line break and a bold heading from
				// objFun.GetRubricType("H", paper id). Later rows only append links such as "<a
				// href='#H1'>2、</a>".
				irec=irec+1;
				if(k==0)
					labRubricListHID.Text="<br><B>"+objFun.GetRubricType("H",intPaperID.ToString())+"："+"</B>"+"<a href='#H"+k+"'>"+irec +"、</a>";
				else
					labRubricListHID.Text=labRubricListHID.Text +"<a href='#H"+k+"'>"+irec +"、</a>";
				//显示正确答案
				Label labHOKLook = ((Label)(this.DataGridH.Items[k].FindControl("labHOKLook")));
				Label labHOKAnswer = ((Label)(this.DataGridH.Items[k].FindControl("labHOKAnswer")));
				labHOKLook.Visible=false;
				//页面显示设置
				Label labHDataTitle = ((Label)(this.DataGridH.Items[k].FindControl("labHDataTitle")));
				// Puts a marker icon before the title; clicking it calls the client function
				// SetTipRubricID with the list label's id and this row's number. Also appends the
				// named anchor that the jump links target.
				labHDataTitle.Text="<a title='标记此题'  href='#H"+k+"' onclick=javascript:SetTipRubricID('labRubricListHID','"+irec+"')><img src='../image/MenuICO/Menu36.gif' border=0></a>"+irec+"、"+labHDataTitle.Text+"<a name='H"+k+"'></a>";
				Label labHFileName = ((Label)(this.DataGridH.Items[k].FindControl("labHFileName")));
				Label labHVodFile = ((Label)(this.DataGridH.Items[k].FindControl("labHVodFile")));
				// A text of six characters or fewer is left as it is. A longer text is taken as a
				// file name and replaced by an icon link to FrmDownLoad.aspx.
				if(labHFileName.Text.Length>6)
					labHFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName="+labHFileName.Text+"' target='_blank'><img src='../image/butLook.gif' border='0'></a>";
				// A video name longer than six characters becomes a play icon. The icon stays on
				// this row's anchor and passes the name to the client function ShowVodInfo.
				if(labHVodFile.Text.Length>6)
					labHVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='#H"+k+"'  onclick=javascript:ShowVodInfo('"+labHVodFile.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
				//正确答案设置
				if(myUserName.Value.Replace(" ","")=="张伟东" || myUserName.Value.Replace(" ","")=="王丽芳")
				{
					// For two hard-coded user names the answer label also gets white text. In both
					// branches the label ends up hidden.
					labHOKAnswer.Visible=false;
					labHOKAnswer.ForeColor=System.Drawing.Color.White;
				}
				else
					labHOKAnswer.Visible=false;
				//设置屏蔽复制粘贴属性
				TextBox txtHAnswer = ((TextBox)(this.DataGridH.Items[k].FindControl("txtHAnswer")));
				// A browser handler on paste that returns false cancels the paste, so answers
				// can't be pasted into this box.
				txtHAnswer.Attributes.Add("onpaste","return false");
			}
            
			myCommand.Dispose();
			myDataSet.Clear();
			myDataSet.Dispose();
			myConn.Dispose();
		}

		#endregion
		#region 显示材料分析题
		/// <summary>
		/// Works like ShowANRubric but for DataGridI, with "I" anchors and labRubricListIID as the
		/// jump list. It also turns labIAnswer into a text download link and leaves the
		/// correct-answer label and paste handling as bound.
		/// </summary>
		private void ShowORubric(string strRubric,string strSort)
		{
			DataGridI.Visible=true;
			int irec=0;
			string strA="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,LoreName  from RubricInfo ";
			string strB="";
			string[] arrC;
			arrC=strRubric.Split('#');
			if(arrC.Length>0)
			{
				for(int i=0;i<arrC.Length;i++)
				{
					if(strB.Length<=0)
						strB=" where ID=@ID"+i;
					else
						strB=strB+" or ID=@ID"+i;
				}
			}
			strB=strB + " order by "+ strSort;
            SqlConnection myConn=new SqlConnection(ConfigurationSettings.AppSettings["strConn"]);
			SqlDataAdapter myCommand = new SqlDataAdapter(strA+strB, myConn);
			for(int i=0;i<arrC.Length;i++)
				myCommand.SelectCommand.Parameters.AddWithValue("@ID"+i,arrC[i]);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet, "IRubric");
			DataGridI.DataSource = myDataSet.Tables["IRubric"].DefaultView;   //绑定数据集.
			DataGridI.DataBind();   //数据绑定.
			for(int k=0;k<DataGridI.Items.Count;k++)
			{
				irec=irec+1;
				if(k==0)
					labRubricListIID.Text="<br><B>"+objFun.GetRubricType("I",intPaperID.ToString())+"："+"</B>"+"<a href='#I"+k+"'>"+irec +"、</a>";
				else
					labRubricListIID.Text=labRubricListIID.Text +"<a href='#I"+k+"'>"+irec +"、</a>";
				//显示正确答案
				Label labIOKLook = ((Label)(this.DataGridI.Items[k].FindControl("labIOKLook")));
				Label labIOKAnswer = ((Label)(this.DataGridI.Items[k].FindControl("labIOKAnswer")));
				// Only the look label is hidden here. labIOKAnswer is fetched but keeps whatever
				// the binding gave it.
				labIOKLook.Visible=false;
				//页面显示设置
				Label labIDataTitle = ((Label)(this.DataGridI.Items[k].FindControl("labIDataTitle")));
				labIDataTitle.Text="<a title='标记此题'  href='#I"+k+"' onclick=javascript:SetTipRubricID('labRubricListIID','"+irec+"')><img src='../image/MenuICO/Menu36.gif' border=0></a>"+irec+"、"+labIDataTitle.Text+"<a name='I"+k+"'></a>";
				Label labIFileName = ((Label)(this.DataGridI.Items[k].FindControl("labIFileName")));
				Label labIVodFile = ((Label)(this.DataGridI.Items[k].FindControl("labIVodFile")));
				Label labIAnswer = ((Label)(this.DataGridI.Items[k].FindControl("labIAnswer")));
				// Uses the same six-character threshold as the file and video labels. The link
				// shows text instead of an icon.
				if(labIAnswer.Text.Length>6)
					labIAnswer.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName="+labIAnswer.Text+"' target='_blank'>下载原题</a>";
				if(labIFileName.Text.Length>6)
					labIFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName="+labIFileName.Text+"' target='_blank'><img src='../image/butLook.gif' border='0'></a>";
				if(labIVodFile.Text.Length>6)
					labIVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='#I"+k+"'  onclick=javascript:ShowVodInfo('"+labIVodFile.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
			}
			myCommand.Dispose();
			myDataSet.Clear();
			myDataSet.Dispose();
			myConn.Dispose();
		}
		#endregion
		#region 显示写作题
		/// <summary>
		/// Works like ShowANRubric but for DataGridJ, with "J" anchors and labRubricListJID as the
		/// jump list, including the hidden answer label and the blocked paste.
		/// </summary>
		private void ShowJRubric(string strRubric,string strSort)
		{
			DataGridJ.Visible=true;
			int irec=0;
			string strA="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,LoreName  from RubricInfo ";
			string strB="";
			string[] arrC;
			arrC=strRubric.Split('#');
			if(arrC.Length>0)
			{
				for(int i=0;i<arrC.Length;i++)
				{
					if(strB.Length<=0)
						strB=" where ID=@ID"+i;
					else
						strB=strB+" or ID=@ID"+i;
				}
			}
			strB=strB + " order by "+ strSort;
            SqlConnection myConn=new SqlConnection(ConfigurationSettings.AppSettings["strConn"]);
			SqlDataAdapter myCommand = new SqlDataAdapter(strA+strB, myConn);
			for(int i=0;i<arrC.Length;i++)
				myCommand.SelectCommand.Parameters.AddWithValue("@ID"+i,arrC[i]);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet, "JRubric");
			DataGridJ.DataSource = myDataSet.Tables["JRubric"].DefaultView;   //绑定数据集.
			DataGridJ.DataBind();   //数据绑定.
			for(int k=0;k<DataGridJ.Items.Count;k++)
			{
				irec=irec+1;
				if(k==0)
					labRubricListJID.Text="<br><B>"+objFun.GetRubricType("J",intPaperID.ToString())+"："+"</B>"+"<a href='#J"+k+"'>"+irec +"、</a>";
				else
					labRubricListJID.Text=labRubricListJID.Text +"<a href='#J"+k+"'>"+irec +"、</a>";
				//显示正确答案
				Label labJOKLook = ((Label)(this.DataGridJ.Items[k].FindControl("labJOKLook")));
				Label labJOKAnswer = ((Label)(this.DataGridJ.Items[k].FindControl("labJOKAnswer")));
				labJOKLook.Visible=false;
				//页面显示设置
				Label labJDataTitle = ((Label)(this.DataGridJ.Items[k].FindControl("labJDataTitle")));
				labJDataTitle.Text="<a title='标记此题'  href='#J"+k+"' onclick=javascript:SetTipRubricID('labRubricListJID','"+irec+"')><img src='../image/MenuICO/Menu36.gif' border=0></a>"+irec+"、"+labJDataTitle.Text+"<a name='J"+k+"'></a>";
				Label labJFileName = ((Label)(this.DataGridJ.Items[k].FindControl("labJFileName")));
				Label labJVodFile = ((Label)(this.DataGridJ.Items[k].FindControl("labJVodFile")));
				if(labJFileName.Text.Length>6)
					labJFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName="+labJFileName.Text+"' target='_blank'><img src='../image/butLook.gif' border='0'></a>";
				if(labJVodFile.Text.Length>6)
					labJVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='#J"+k+"'  onclick=javascript:ShowVodInfo('"+labJVodFile.Text+"')><img src='../image/butPlay.gif' border='0'></a>";
				//正确答案设置
				if(myUserName.Value.Replace(" ","")=="张伟东" || myUserName.Value.Replace(" ","")=="王丽芳")
				{
					labJOKAnswer.Visible=false;
					labJOKAnswer.ForeColor=System.Drawing.Color.White;
				}
				else
					labJOKAnswer.Visible=false;
				//设置屏蔽复制粘贴属性
				TextBox txtJAnswer = ((TextBox)(this.DataGridJ.Items[k].FindControl("txtJAnswer")));
				txtJAnswer.Attributes.Add("onpaste","return false");
			}
            
			myCommand.Dispose();
			myDataSet.Clear();
			myDataSet.Dispose();
			myConn.Dispose();
		}

		#endregion
		#region 显示用户答案
		/// <summary>
		/// 显示用户答案
		/// </summary>
		private void ShowUserAnswer()
		{
			// All ten strings stay empty when no CheckPaper row matches the user and paper, and
			// then none of the restore calls below run.
			string strSWrite="";
			string strDWrite="";
			string strBWrite="";
			string strFWrite="";
			string strAWrite="";
			string strCWrite="";
			string strTWrite="";
			string strANWrite="";
			string strOWrite="";
			string strJWrite="";
            SqlConnection myConn=new SqlConnection(ConfigurationSettings.AppSettings["strConn"]);
			myConn.Open();
			SqlCommand myCommand=new SqlCommand("select RubricSWrite,RubricDWrite,RubricBWrite,RubricFWrite,RubricAWrite,RubricCWrite,RubricTWrite,RubricANWrite,RubricOWrite,RubricJWrite"+
				" from CheckPaper where UserCode=@UserCode and PaperID=@PaperID",myConn);
			myCommand.Parameters.AddWithValue("@UserCode",myUserCode.Value);
			myCommand.Parameters.AddWithValue("@PaperID",intPaperID);
			// With CloseConnection, closing the reader also closes myConn. The explicit Close
			// below then has no further effect.
			SqlDataReader myReader=myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			if(myReader.Read())
			{
				strSWrite=myReader["RubricSWrite"].ToString().Trim();
				strDWrite=myReader["RubricDWrite"].ToString().Trim();
				strBWrite=myReader["RubricBWrite"].ToString().Trim();
				strFWrite=myReader["RubricFWrite"].ToString().Trim();
				strAWrite=myReader["RubricAWrite"].ToString().Trim();
				strCWrite=myReader["RubricCWrite"].ToString().Trim();
                strTWrite = myReader["RubricTWrite"].ToString().Trim();
                strANWrite = myReader["RubricANWrite"].ToString().Trim();
                strOWrite = myReader["RubricOWrite"].ToString().Trim();
                strJWrite = myReader["RubricJWrite"].ToString().Trim();
            }
			// The database work ends before any restore method runs. Those methods only touch
			// controls that are already bound.
			myReader.Close();
			myCommand.Dispose();
			myConn.Close();
			myConn.Dispose();
            // The column letters don't match the grid letters. S fills DataGridA, D fills B, B
            // fills C, F fills D, A fills E, C fills F, T fills G, AN fills H, O fills I, and J
            // fills J.
            if (strSWrite.Trim() != "") ShowUserAnswerS(strSWrite.Trim());
            if (strDWrite.Trim() != "") ShowUserAnswerD(strDWrite.Trim());
            if (strBWrite.Trim() != "") ShowUserAnswerB(strBWrite.Trim());
            if (strFWrite.Trim() != "") ShowUserAnswerF(strFWrite.Trim());
            if (strAWrite.Trim() != "") ShowUserAnswerA(strAWrite.Trim());
            if (strCWrite.Trim() != "") ShowUserAnswerC(strCWrite.Trim());
            if (strTWrite.Trim() != "") ShowUserAnswerT(strTWrite.Trim());
            if (strANWrite.Trim() != "") ShowUserAnswerAN(strANWrite.Trim());
            if (strOWrite.Trim() != "") ShowUserAnswerO(strOWrite.Trim());
            if (strJWrite.Trim() != "") ShowUserAnswerJ(strJWrite.Trim());
        }
		/// <summary>
		/// 显示用户作答信息[选择题]
		/// </summary>
		/// <param name="strWrite"></param>
		private void ShowUserAnswerS(string strWrite)
		{
			string strUserAnswer=strWrite;
			// The answer string must hold at least one '|' entry per DataGridA row, in grid order.
			// "未填写" marks an unanswered row, which is left unselected.
			string[] arrayS=strUserAnswer.Split('|');
			for(int i=0;i<DataGridA.Items.Count;i++)
			{
				System.Web.UI.WebControls.RadioButtonList rblAData = (RadioButtonList)DataGridA.Items[i].FindControl("RBLAData");
				// The stored value must equal one of the list's item values, because FindByValue
				// returns null when nothing matches.
				if(arrayS[i].Trim()!="未填写")
					rblAData.Items.FindByValue(arrayS[i].Trim()).Selected=true;
			}
		}
		/// <summary>
		/// 显示用户作答信息[多项选择题]
		/// </summary>
		/// <param name="strWrite"></param>
		private void ShowUserAnswerD(string strWrite)
		{
			string strUserAnswer=strWrite;
			string[] arrayS=strUserAnswer.Split('|');
			for(int i=0;i<DataGridB.Items.Count;i++)
			{
				System.Web.UI.WebControls.CheckBoxList cblBData =(CheckBoxList)DataGridB.Items[i].FindControl("CBLBData");
				if(arrayS[i].Trim()!="未填写")
				{
					// Each multiple-choice entry holds '#'-separated values. For example, "A#C#"
					// splits into "A", "C" and "", which selects A and C and skips the empty
					// piece.
					string[] arr1=arrayS[i].Trim().Split('#');
					for(int j=0;j<arr1.Length;j++)
						if(arr1[j].Trim()!="")
							cblBData.Items.FindByValue(arr1[j].Trim()).Selected=true;
				}
			}
		}
		/// <summary>
		/// 显示用户作答信息[判断题]
		/// </summary>
		/// <param name="strWrite"></param>
		private void ShowUserAnswerB(string strWrite)
		{
			string strUserAnswer=strWrite;
			string[] arrayS=strUserAnswer.Split('|');
			for(int i=0;i<DataGridC.Items.Count;i++)
			{
				// Reads the true/false list RBLCData of DataGridC, despite the variable name.
				System.Web.UI.WebControls.RadioButtonList rblAData = (RadioButtonList)DataGridC.Items[i].FindControl("RBLCData");
				if(arrayS[i].Trim()!="未填写")
					rblAData.Items.FindByValue(arrayS[i].Trim()).Selected=true;
			}
		}
		/// <summary>
		/// 显示用户作答信息[填空题]
		/// </summary>
		/// <param name="strWrite"></param>
		private void ShowUserAnswerF(string strWrite)
		{
			string strUserAnswer=strWrite;
			string[] arrayS=strUserAnswer.Split('|');
			for(int i=0;i<DataGridD.Items.Count;i++)
			{
				System.Web.UI.WebControls.TextBox txtAnswerA=(TextBox)(this.DataGridD.Items[i].FindControl("txtDAnswerA"));
				System.Web.UI.WebControls.TextBox txtAnswerB=(TextBox)(this.DataGridD.Items[i].FindControl("txtDAnswerB"));
				System.Web.UI.WebControls.TextBox txtAnswerC=(TextBox)(this.DataGridD.Items[i].FindControl("txtDAnswerC"));
				System.Web.UI.WebControls.TextBox txtAnswerD=(TextBox)(this.DataGridD.Items[i].FindControl("txtDAnswerD"));
				System.Web.UI.WebControls.TextBox txtAnswerE=(TextBox)(this.DataGridD.Items[i].FindControl("txtDAnswerE"));
				System.Web.UI.WebControls.TextBox txtAnswerF=(TextBox)(this.DataGridD.Items[i].FindControl("txtDAnswerF"));
				if(arrayS[i].Trim()!="未填写")
				{
					string[] arrA=arrayS[i].Trim().Split('#');
					// Fills the boxes in order from the pieces. For example, "x#y#z" sets boxes A
					// to C and leaves D to F untouched. More than six pieces match no case, so
					// nothing is filled.
					switch(arrA.Length)
					{
						case 1:txtAnswerA.Text=arrA[0].Trim(); break;
						case 2:txtAnswerA.Text=arrA[0].Trim();
							txtAnswerB.Text=arrA[1].Trim(); break;
						case 3:txtAnswerA.Text=arrA[0].Trim();
							txtAnswerB.Text=arrA[1].Trim();
							txtAnswerC.Text=arrA[2].Trim(); break;
						case 4:txtAnswerA.Text=arrA[0].Trim();
							txtAnswerB.Text=arrA[1].Trim();
							txtAnswerC.Text=arrA[2].Trim();
							txtAnswerD.Text=arrA[3].Trim(); break;
						case 5:txtAnswerA.Text=arrA[0].Trim();
							txtAnswerB.Text=arrA[1].Trim();
							txtAnswerC.Text=arrA[2].Trim();
							txtAnswerD.Text=arrA[3].Trim();
							txtAnswerE.Text=arrA[4].Trim();break;
						case 6:txtAnswerA.Text=arrA[0].Trim();
							txtAnswerB.Text=arrA[1].Trim();
							txtAnswerC.Text=arrA[2].Trim();
							txtAnswerD.Text=arrA[3].Trim();
							txtAnswerE.Text=arrA[4].Trim();
							txtAnswerF.Text=arrA[5].Trim();break;
					}
				}
			}
		}
		/// <summary>
		/// 显示用户作答信息[正文改错题]
		/// </summary>
		/// <param name="strWrite"></param>
		private void ShowUserAnswerA(string strWrite)
		{
			string strUserAnswer=strWrite;
			string[] arrayS=strUserAnswer.Split('|');
			for(int i=0;i<DataGridE.Items.Count;i++)
			{
				System.Web.UI.WebControls.TextBox txtEAnswer=(TextBox)(this.DataGridE.Items[i].FindControl("txtEAnswer"));
				// Saved text stores line breaks as " <br/>", and this turns them back into
				// newlines. For example, "first <br/>second" becomes "first\nsecond".
				if(arrayS[i].Trim()!="未填写")
					txtEAnswer.Text=arrayS[i].Trim().Replace(" <br/>","\n");
			}
		}
		/// <summary>
		/// 显示用户作答信息[落款改错题]
		/// </summary>
		/// <param name="strWrite"></param>
		private void ShowUserAnswerC(string strWrite)
		{
			string strUserAnswer=strWrite;
			string[] arrayS=strUserAnswer.Split('|');
			for(int i=0;i<DataGridF.Items.Count;i++)
			{
				System.Web.UI.WebControls.TextBox txtFAnswer=(TextBox)(this.DataGridF.Items[i].FindControl("txtFAnswer"));
				if(arrayS[i].Trim()!="未填写")
					txtFAnswer.Text=arrayS[i].Trim().Replace(" <br/>","\n");
			}
		}
		/// <summary>
		/// 显示用户作答信息[文段标注题]
		/// </summary>
		/// <param name="strWrite"></param>
		private void ShowUserAnswerT(string strWrite)
		{
			string strUserAnswer=strWrite;
			string[] arrayS=strUserAnswer.Split('|');
			for(int i=0;i<DataGridG.Items.Count;i++)
			{
				System.Web.UI.WebControls.TextBox txtGAnswer=(TextBox)(this.DataGridG.Items[i].FindControl("txtGAnswer"));
				if(arrayS[i].Trim()!="未填写")
					txtGAnswer.Text=arrayS[i].Trim().Replace(" <br/>","\n");
			}
		}
		/// <summary>
		/// 显示用户作答信息[简答题]
		/// </summary>
		/// <param name="strWrite"></param>
		private void ShowUserAnswerAN(string strWrite)
		{
			string strUserAnswer=strWrite;
			string[] arrayS=strUserAnswer.Split('|');
			for(int i=0;i<DataGridH.Items.Count;i++)
			{
				TextBox txtHAnswer=(TextBox)(this.DataGridH.Items[i].FindControl("txtHAnswer"));
				if(arrayS[i].Trim()!="未填写")
					txtHAnswer.Text=arrayS[i].Trim().Replace(" <br/>","\n");
			}
		}
		/// <summary>
		/// 显示用户作答信息[材料分析题]
		/// </summary>
		/// <param name="strWrite"></param>
		private void ShowUserAnswerO(string strWrite)
		{
			string strUserAnswer=strWrite;
			string[] arrayS=strUserAnswer.Split('|');
			for(int i=0;i<DataGridI.Items.Count;i++)
			{
				Label labIWriteAnswer=(Label)(this.DataGridI.Items[i].FindControl("labIWriteAnswer"));
				// The answer is written into a label, not an editable box, and the " <br/>"
				// markers are not converted.
				if(arrayS[i].Trim()!="未填写")
					labIWriteAnswer.Text=arrayS[i].Trim();
			}
		}
		/// <summary>
		/// 显示用户作答信息[写作题]
		/// </summary>
		/// <param name="strWrite"></param>
		private void ShowUserAnswerJ(string strWrite)
		{
			string strUserAnswer=strWrite;
			string[] arrayS=strUserAnswer.Split('|');
			for(int i=0;i<DataGridJ.Items.Count;i++)
			{
				TextBox txtJAnswer=(TextBox)(this.DataGridJ.Items[i].FindControl("txtJAnswer"));
				// Unlike the other text answers, no " <br/>" conversion is done here.
				if(arrayS[i].Trim()!="未填写")
					txtJAnswer.Text=arrayS[i].Trim();
			}
		}
		#endregion

		#region 获取选择题的所得分数
		/// <summary>
		/// 获取选择题的所得分数
		/// </summary>
		private void GetADataFen()
		{
			// strSOKAnswer, strSWriteAnswer, strSGetFen and PaperSumFen are only appended to.
			// Unless the caller resets them first, a second call adds to the previous results.
			strSCheckUser="系统自动批改";
			for(int i=0;i<DataGridA.Items.Count;i++)
			{
				try
				{
					Label labAOKAnswer=(Label)(this.DataGridA.Items[i].FindControl("labAOKAnswer"));
					// Each row's correct answer is recorded before its choice is checked. So
					// strSOKAnswer gets an entry even for an unanswered row.
					strSOKAnswer=strSOKAnswer+labAOKAnswer.Text.Trim() +"|";
					System.Web.UI.WebControls.RadioButtonList rblAData = (RadioButtonList)DataGridA.Items[i].FindControl("RBLAData");
					if(rblAData.SelectedIndex!=-1)
					{
						strSWriteAnswer=strSWriteAnswer+rblAData.SelectedItem.Value.Trim()+"|";
						// The correct answer is normalised by removing "<BR>", "<br>" and "&nbsp;"
						// and converting to upper case, while the chosen value is only trimmed.
						// For example, "b<br>" becomes "B" and matches a choice of "B".
						if(labAOKAnswer.Text.Trim().Replace("<BR>","").Replace("<br>","").Replace("&nbsp;","").ToUpper()==rblAData.SelectedItem.Value.Trim())
						{
							// Every correct row earns the same labAFen value, read from a single
							// label outside the grid. For example, with 2 points and rows right,
							// wrong, right, right, strSGetFen becomes "2|0|2|2|" and PaperSumFen
							// grows by 6.
							strSGetFen=strSGetFen+labAFen.Text.Trim()+"|";
							PaperSumFen=PaperSumFen+Convert.ToDouble(labAFen.Text.Trim());
						}
						else
							strSGetFen=strSGetFen+"0"+"|";
					}
					else
					{
						strSWriteAnswer=strSWriteAnswer+"未填写"+"|";
						strSGetFen=strSGetFen+"0"+"|";
					}
				}
				catch
				{
					// An exception in any row records that row as unanswered with 0 points. The
					// break then stops the loop, so rows after it get no entries in any of the
					// strings.
					strSWriteAnswer=strSWriteAnswer+"未填写"+"|";
					strSGetFen=strSGetFen+"0"+"|";
					break;
				}
			}
		}
		#endregion

	}
}
