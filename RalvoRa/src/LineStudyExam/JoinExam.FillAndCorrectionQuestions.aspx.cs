/*
 * Each of these four methods takes a '#'-separated list of question IDs and a sort expression,
 * loads the matching RubricInfo rows and binds them to one grid: ShowFRubric to DataGridD,
 * ShowARubric to DataGridE, ShowCRubric to DataGridF and ShowTRubric to DataGridG. After binding,
 * each method walks the grid items in row order. It numbers every question from 1 and appends a
 * jump link for it to a per-type list label, headed by the type name from objFun.GetRubricType. It
 * also wraps the title with a mark icon and a named anchor, turns attachment and video names into
 * links, hides the stored-answer labels and blocks pasting into answer boxes. ShowFRubric also
 * counts the "___" blanks in each title to choose how many of six answer boxes to show. The
 * methods share the page fields intPaperID, objFun and myUserName with the rest of the page, and
 * only ShowFRubric catches errors.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace RalvoRa.LineStudyExam
{
	/// <summary>
	/// JoinExam 的摘要说明。
	/// </summary>
	public partial class JoinExam : System.Web.UI.Page
	{
        /// <summary>
        /// 显示填空题
        /// </summary>
        /// <param name="strRubric">以#分隔的试题编号</param>
        /// <param name="strSort">指定排序</param>
        private void ShowFRubric(string strRubric,string strSort)
        {
            // Any exception in the query, the binding or the per-item loop jumps to the catch
            // below, so items handled before the failure keep their new markup and later ones stay
            // as bound.
            try
            {
                // The grid is made visible here, so it stays visible even if a later step throws.
                DataGridD.Visible = true;
                // This is the 1-based display number, raised once per item, so it always equals i
                // + 1 inside the loop.
                int intShortID=0;
                string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,LoreName  from RubricInfo ";
                string strWhere="";
                string strR=strRubric;
                string[] strA;
                // Splitting "12#15#20" gives three IDs; an empty strRubric still gives one empty
                // element, so strA.Length is never 0 and the guard below always passes.
                strA =strR.Split('#');

                if (strA.Length>0)
                {
                    for (int i=0;i<strA.Length;i++)
                    {
                        // The first ID opens the WHERE clause and every later one is joined with
                        // OR, so "12#15#20" becomes " where ID=@ID0 or ID=@ID1 or ID=@ID2".
                        if(strWhere.Length<=0)
                        {
                            strWhere=" where ID=@ID" + i.ToString();
                        }
                        else
                        {
                            strWhere = strWhere  + " or ID=@ID" + i.ToString();
                        }
                    }
                }
                // strSort is placed after ORDER BY as given, so it must be a valid column
                // expression for RubricInfo; that row order decides the question numbers and the
                // anchor indexes below.
                strWhere=strWhere + " order by " + strSort;
                // The connection string comes from the appSettings key "strConn".
                string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
                System.Data.SqlClient.SqlConnection objConn = new System.Data.SqlClient.SqlConnection(strConn);
                // The connection is never opened explicitly; SqlDataAdapter.Fill opens a closed
                // connection and closes it again when it finishes.
                System.Data.SqlClient.SqlDataAdapter objDA =new System.Data.SqlClient.SqlDataAdapter(strSQL + strWhere,objConn);
                for (int i=0;i<strA.Length;i++)
                {
                    // Parameter names follow the placeholder indexes built above, and the IDs are
                    // passed as strings. A repeated ID only matches its row once, so the grid can
                    // have fewer items than strA.
                    objDA.SelectCommand.Parameters.AddWithValue("@ID" + i.ToString(), strA[i]);
                }
                DataSet objDS =new DataSet();
                objDA.Fill(objDS,"FRubric");
                this.DataGridD.DataSource= objDS.Tables["FRubric"].DefaultView;
                this.DataGridD.DataBind();
                // The loop runs over the items created by DataBind, and i matches the anchor
                // suffix used for the "#D" links.
                for(int i=0;i<DataGridD.Items.Count;i++)
                {
                    intShortID=intShortID+1;
                    // The first item replaces the list label's text with the bold type heading, so
                    // a repeat call does not pile onto old links. For example, three questions
                    // give the heading followed by links 1、2、3、 pointing at #D0, #D1 and #D2.
                    if (i==0)
                    {
                        labRubricListDID.Text="<br><B>" + objFun.GetRubricType("D",intPaperID.ToString()) + "：</B><a href='#D" + i.ToString() + "'>" + intShortID + "、</a>";
                    }
                    else
                    {
                        labRubricListDID.Text=labRubricListDID.Text + "<a href='#D" + i.ToString() + "'>" + intShortID + "、</a>";
                    }

                    // FindControl returns null if the grid template lacks a control with this ID,
                    // which would throw at first use and end in the catch.
                    Label labDOKLook=(Label)DataGridD.Items[i].FindControl("labDOKLook");
                    Label labDOKAnswer=(Label)DataGridD.Items[i].FindControl("labDOKAnswer");

                    labDOKLook.Visible=false;
                    Label labDDataTitle=(Label)DataGridD.Items[i].FindControl("labDDataTitle");
                    TextBox txtDAnswerA=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerA");
                    TextBox txtDAnswerB=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerB");
                    TextBox txtDAnswerC=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerC");
                    TextBox txtDAnswerD=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerD");
                    TextBox txtDAnswerE=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerE");
                    TextBox txtDAnswerF=(TextBox)DataGridD.Items[i].FindControl("txtDAnswerF");
                    Label labDFileName=(Label)DataGridD.Items[i].FindControl("labDFileName");
                    Label labDVodFile=(Label)DataGridD.Items[i].FindControl("labDVodFile");

                    // Blanks are marked by "___" in the title. Each one is replaced with a
                    // full-width '＃' and the title is split, so the piece count is one more than
                    // the blank count. For example, "A___ and ___." gives 3 pieces, and case 3
                    // shows boxes A and B.
                    string strTemp=labDDataTitle.Text.ToString();
                    strTemp=strTemp.Replace("___","＃");
                    // Six underscores in a row count as two blanks and four count as one. Any
                    // full-width '＃' already in the title also adds a piece.
                    string[] strT= strTemp.Split('＃');

                    // For a piece count n from 1 to 7, the first n - 1 boxes are shown and the
                    // rest are hidden. A count above 7 matches no case, so the boxes keep the
                    // visibility they had from the template.
                    switch (strT.Length)
                    {
                        case 1:
                            txtDAnswerA.Visible=false;
                            txtDAnswerB.Visible=false;
                            txtDAnswerC.Visible=false;
                            txtDAnswerD.Visible=false;
                            txtDAnswerE.Visible=false;
                            txtDAnswerF.Visible=false;
                            break;
                        case 2:
                            txtDAnswerA.Visible=true;
                            txtDAnswerB.Visible=false;
                            txtDAnswerC.Visible=false;
                            txtDAnswerD.Visible=false;
                            txtDAnswerE.Visible=false;
                            txtDAnswerF.Visible=false;
                            break;
                        case 3:
                            txtDAnswerA.Visible=true;
                            txtDAnswerB.Visible=true;
                            txtDAnswerC.Visible=false;
                            txtDAnswerD.Visible=false;
                            txtDAnswerE.Visible=false;
                            txtDAnswerF.Visible=false;
                            break;
                        case 4:
                            txtDAnswerA.Visible=true;
                            txtDAnswerB.Visible=true;
                            txtDAnswerC.Visible=true;
                            txtDAnswerD.Visible=false;
                            txtDAnswerE.Visible=false;
                            txtDAnswerF.Visible=false;
                            break;
                        case 5:
                            txtDAnswerA.Visible=true;
                            txtDAnswerB.Visible=true;
                            txtDAnswerC.Visible=true;
                            txtDAnswerD.Visible=true;
                            txtDAnswerE.Visible=false;
                            txtDAnswerF.Visible=false;
                            break;
                        case 6:
                            txtDAnswerA.Visible=true;
                            txtDAnswerB.Visible=true;
                            txtDAnswerC.Visible=true;
                            txtDAnswerD.Visible=true;
                            txtDAnswerE.Visible=true;
                            txtDAnswerF.Visible=false;
                            break;
                        case 7:
                            txtDAnswerA.Visible=true;
                            txtDAnswerB.Visible=true;
                            txtDAnswerC.Visible=true;
                            txtDAnswerD.Visible=true;
                            txtDAnswerE.Visible=true;
                            txtDAnswerF.Visible=true;
                            break;
                    }
                   
                    // Returning false from onpaste cancels pasting in the browser. It is set on
                    // all six boxes, and hidden ones are not rendered.
                    txtDAnswerA.Attributes.Add("onpaste","return false");
                    txtDAnswerB.Attributes.Add("onpaste","return false");
                    txtDAnswerC.Attributes.Add("onpaste","return false");
                    txtDAnswerD.Attributes.Add("onpaste","return false");
                    txtDAnswerE.Attributes.Add("onpaste","return false");
                    txtDAnswerF.Attributes.Add("onpaste","return false");
                    // This rewrite runs after the blank count, which reads the plain bound title.
                    // The icon link calls the client-side SetTipRubricID with the list label's ID
                    // and the question number, and the trailing named anchor D{i} is the target of
                    // the list links built above.
                    labDDataTitle.Text="<a title='标记此题'  href='#D" + i.ToString() + "' onclick=javascript:SetTipRubricID('labRubricListDID','" + intShortID + "')><img src='../image/MenuICO/Menu36.gif' border=0></a>" + intShortID.ToString() + "、"  + labDDataTitle.Text.ToString() + "<a name='D" + i.ToString() + "'></a>";
                    // A file name of 6 characters or fewer counts as no attachment and is left as
                    // it is. Longer names become a link to FrmDownLoad.aspx that opens in a new
                    // window.
                    if (labDFileName.Text.Length>6)
                    {
                        labDFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName=" + labDFileName.Text + "' target='_blank'><img src='../image/butLook.gif' border='0'></a>";
                    }
                    if (labDVodFile.Text.Length>6)
                    {
                        // The link points at the item's own anchor so the page stays on this
                        // question while ShowVodInfo is called with the video file name.
                        labDVodFile.Text= "&nbsp;&nbsp;&nbsp;&nbsp;<a href='#D" + i.ToString() + "'" + "  onclick=javascript:ShowVodInfo('" + labDVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";
                    }
                    // Spaces are removed from the user name before it is compared with two fixed
                    // names. In both branches the answer label is hidden, and for those two names
                    // it is also coloured white.
                    if (myUserName.Value.Replace(" ","")=="示例用户甲" || myUserName.Value.Replace(" ","")=="示例用户乙")
                    {
                        labDOKAnswer.Visible=false;
                        labDOKAnswer.ForeColor=System.Drawing.Color.White;
                    }
                    else
                    {
                        labDOKAnswer.Visible=false;
                    }
                }
                // Cleanup runs only when the loop finishes; after an exception these objects are
                // not disposed here.
                objDA.Dispose();
                objDS.Clear();
                objDS.Dispose();
                objConn.Dispose();

            }
            catch
            {
                // The alert says the paper is shown incompletely because some questions have a bad
                // format. It is written straight into the response and does not stop the page.
                Response.Write("<script>alert('试卷显示不齐全，有错误格式的试题！');</script>");
            }
        }

        /// <param name="strRubric">以#分隔的试题编号</param>
        /// <param name="strSort">指定排序</param>
        private void ShowARubric(string strRubric,string strSort)
        {

            // Unlike ShowFRubric, this method has no try/catch, so a database error or a missing
            // template control propagates to the caller.
            DataGridE.Visible=true;
            int intShortID=0;
            string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,LoreName  from RubricInfo ";
            string strWhere="";
            string strR=strRubric;
            string[] strA;
            // The ID list is split and the parameterised OR query is built just as in ShowFRubric,
            // including the single empty parameter for an empty input.
            strA =strR.Split('#');

            if (strA.Length>0)
            {
                for (int i=0;i<strA.Length;i++)
                {
                    if(strWhere.Length<=0)
                    {
                        strWhere=" where ID=@ID" + i.ToString();
                    }
                    else
                    {
                        strWhere = strWhere  + " or ID=@ID" + i.ToString();
                    }
                }
            }
            // As before, the sort expression sets the row order and therefore the numbering and
            // the E{i} anchors.
            strWhere=strWhere + " order by " + strSort;
            string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            System.Data.SqlClient.SqlConnection objConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlDataAdapter objDA =new System.Data.SqlClient.SqlDataAdapter(strSQL + strWhere,objConn);
            for (int i=0;i<strA.Length;i++)
            {
                objDA.SelectCommand.Parameters.AddWithValue("@ID" + i.ToString(), strA[i]);
            }
            DataSet objDS =new DataSet();
            // The rows go into a table named "ARubric" in a new DataSet, which is only used as the
            // grid's data source.
            objDA.Fill(objDS,"ARubric");
            this.DataGridE.DataSource= objDS.Tables["ARubric"].DefaultView;
            this.DataGridE.DataBind();

            // Each question here has one answer box, so no blank counting is done. Numbering, list
            // links and title decoration follow the same pattern with prefix "E".
            for(int i=0;i<DataGridE.Items.Count;i++)
            {
                intShortID=intShortID+1;
                if (i==0)
                {
                    // On the first item the list label is reset with the heading from
                    // GetRubricType("E", paper ID).
                    labRubricListEID.Text="<br><B>" + objFun.GetRubricType("E",intPaperID.ToString()) + "：</B><a href='#E" + i.ToString() + "'>" + intShortID + "、</a>";
                }
                else
                {
                    labRubricListEID.Text=labRubricListEID.Text + "<a href='#E" + i.ToString() + "'>" + intShortID + "、</a>";
                }

                Label labEOKLook=(Label)DataGridE.Items[i].FindControl("labEOKLook");
                Label labEOKAnswer=(Label)DataGridE.Items[i].FindControl("labEOKAnswer");

                labEOKLook.Visible=false;
                Label labEDataTitle=(Label)DataGridE.Items[i].FindControl("labEDataTitle");
                // The title is wrapped before the attachment labels are read; the mark icon
                // targets labRubricListEID.
                labEDataTitle.Text="<a title='标记此题'  href='#E" + i.ToString() + "' onclick=javascript:SetTipRubricID('labRubricListEID','" + intShortID + "')><img src='../image/MenuICO/Menu36.gif' border=0></a>" + intShortID.ToString() + "、"  + labEDataTitle.Text.ToString() + "<a name='E" + i.ToString() + "'></a>";
                Label labEFileName=(Label)DataGridE.Items[i].FindControl("labEFileName");
                Label labEVodFile=(Label)DataGridE.Items[i].FindControl("labEVodFile");

                // The same rule applies as for D: names of 6 characters or fewer are treated as
                // empty.
                if (labEFileName.Text.Length>6)
                {
                    labEFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName=" + labEFileName.Text + "' target='_blank'><img src='../image/butLook.gif' border='0'></a>";
                }
                if (labEVodFile.Text.Length>6)
                {
                    labEVodFile.Text= "&nbsp;&nbsp;&nbsp;&nbsp;<a href='#E" + i.ToString() + "'" + "  onclick=javascript:ShowVodInfo('" + labEVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";
                }
                // The answer label ends hidden in both branches; only the two fixed names also get
                // the white colour.
                if (myUserName.Value.Replace(" ","")=="示例用户甲" || myUserName.Value.Replace(" ","")=="示例用户乙")
                {
                    labEOKAnswer.Visible=false;
                    labEOKAnswer.ForeColor=System.Drawing.Color.White;
                }
                else
                {
                    labEOKAnswer.Visible=false;
                }
  
                // Pasting is blocked on the single answer box in this grid's template.
                TextBox txtEAnswer=(TextBox)DataGridE.Items[i].FindControl("txtEAnswer");
                txtEAnswer.Attributes.Add("onpaste","return false");

            }
            // Objects are released only on normal completion; an exception leaves them to the
            // garbage collector.
            objDA.Dispose();
            objDS.Clear();
            objDS.Dispose();
            objConn.Dispose();
        }

        /// <param name="strRubric">以#分隔的试题编号</param>
        /// <param name="strSort">指定排序</param>

        private void ShowCRubric(string strRubric,string strSort)
        {

            // This method binds to DataGridF and uses prefix "F" for anchors, list links and the
            // GetRubricType lookup, with no try/catch.
            DataGridF.Visible=true;
            int intShortID=0;
            string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,LoreName  from RubricInfo ";
            string strWhere="";
            string strR=strRubric;
            string[] strA;
            // The query building matches the other methods, so "12#15" yields " where ID=@ID0 or
            // ID=@ID1" plus the ORDER BY clause.
            strA =strR.Split('#');

            if (strA.Length>0)
            {
                for (int i=0;i<strA.Length;i++)
                {
                    if(strWhere.Length<=0)
                    {
                        strWhere=" where ID=@ID" + i.ToString();
                    }
                    else
                    {
                        strWhere = strWhere  + " or ID=@ID" + i.ToString();
                    }
                }
            }
            strWhere=strWhere + " order by " + strSort;
            string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            System.Data.SqlClient.SqlConnection objConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlDataAdapter objDA =new System.Data.SqlClient.SqlDataAdapter(strSQL + strWhere,objConn);
            for (int i=0;i<strA.Length;i++)
            {
                objDA.SelectCommand.Parameters.AddWithValue("@ID" + i.ToString(), strA[i]);
            }
            DataSet objDS =new DataSet();
            // The rows are filled into a table named "CRubric" and bound through its DefaultView.
            objDA.Fill(objDS,"CRubric");
            this.DataGridF.DataSource= objDS.Tables["CRubric"].DefaultView;
            this.DataGridF.DataBind();

            // The first item resets labRubricListFID with the "F" heading, and each later item
            // appends its numbered link.
            for(int i=0;i<DataGridF.Items.Count;i++)
            {
                intShortID=intShortID+1;
                if (i==0)
                {
                    labRubricListFID.Text="<br><B>" + objFun.GetRubricType("F",intPaperID.ToString()) + "：</B><a href='#F" + i.ToString() + "'>" + intShortID + "、</a>";
                }
                else
                {
                    labRubricListFID.Text=labRubricListFID.Text + "<a href='#F" + i.ToString() + "'>" + intShortID + "、</a>";
                }

                Label labFOKLook=(Label)DataGridF.Items[i].FindControl("labFOKLook");
                Label labFOKAnswer=(Label)DataGridF.Items[i].FindControl("labFOKAnswer");

                labFOKLook.Visible=false;
                Label labFDataTitle=(Label)DataGridF.Items[i].FindControl("labFDataTitle");
                // The mark icon passes 'labRubricListFID' and the question number to
                // SetTipRubricID, and the anchor F{i} matches the list link.
                labFDataTitle.Text="<a title='标记此题'  href='#F" + i.ToString() + "' onclick=javascript:SetTipRubricID('labRubricListFID','" + intShortID + "')><img src='../image/MenuICO/Menu36.gif' border=0></a>" + intShortID.ToString() + "、"  + labFDataTitle.Text.ToString() + "<a name='F" + i.ToString() + "'></a>";
                Label labFFileName=(Label)DataGridF.Items[i].FindControl("labFFileName");
                Label labFVodFile=(Label)DataGridF.Items[i].FindControl("labFVodFile");

                // Attachment and video names longer than 6 characters become download or play
                // links; shorter ones stay as bound.
                if (labFFileName.Text.Length>6)
                {
                    labFFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName=" + labFFileName.Text + "' target='_blank'><img src='../image/butLook.gif' border='0'></a>";
                }
                if (labFVodFile.Text.Length>6)
                {
                    labFVodFile.Text= "&nbsp;&nbsp;&nbsp;&nbsp;<a href='#F" + i.ToString() + "'" + "  onclick=javascript:ShowVodInfo('" + labFVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";
                }
                // The answer label is always hidden; the two fixed names also set its colour to
                // white.
                if (myUserName.Value.Replace(" ","")=="示例用户甲" || myUserName.Value.Replace(" ","")=="示例用户乙")
                {
                    labFOKAnswer.Visible=false;
                    labFOKAnswer.ForeColor=System.Drawing.Color.White;
                }
                else
                {
                    labFOKAnswer.Visible=false;
                }

                // Each item has one answer box, and pasting into it is cancelled client-side.
                TextBox txtFAnswer=(TextBox)DataGridF.Items[i].FindControl("txtFAnswer");
                txtFAnswer.Attributes.Add("onpaste","return false");

            }
            objDA.Dispose();
            objDS.Clear();
            objDS.Dispose();
            objConn.Dispose();
        }

        /// <param name="strRubric">以#分隔的试题编号</param>
        /// <param name="strSort">指定排序</param>
        private void ShowTRubric(string strRubric,string strSort)
        {

            // This method binds to DataGridG and uses prefix "G"; it follows the same steps as
            // ShowCRubric.
            DataGridG.Visible=true;
            int intShortID=0;
            string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,LoreName  from RubricInfo ";
            string strWhere="";
            string strR=strRubric;
            string[] strA;
            strA =strR.Split('#');

            if (strA.Length>0)
            {
                for (int i=0;i<strA.Length;i++)
                {
                    if(strWhere.Length<=0)
                    {
                        strWhere=" where ID=@ID" + i.ToString();
                    }
                    else
                    {
                        strWhere = strWhere  + " or ID=@ID" + i.ToString();
                    }
                }
            }
            // The sort expression is appended as given, so it sets the order in which questions
            // get numbers 1, 2, 3 and anchors G0, G1, G2.
            strWhere=strWhere + " order by " + strSort;
            string strConn=System.Configuration.ConfigurationSettings.AppSettings["strConn"];
            System.Data.SqlClient.SqlConnection objConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlDataAdapter objDA =new System.Data.SqlClient.SqlDataAdapter(strSQL + strWhere,objConn);
            for (int i=0;i<strA.Length;i++)
            {
                objDA.SelectCommand.Parameters.AddWithValue("@ID" + i.ToString(), strA[i]);
            }
            DataSet objDS =new DataSet();
            // The rows are filled into a table named "TRubric" in a new DataSet.
            objDA.Fill(objDS,"TRubric");
            this.DataGridG.DataSource= objDS.Tables["TRubric"].DefaultView;
            this.DataGridG.DataBind();

            for(int i=0;i<DataGridG.Items.Count;i++)
            {
                intShortID=intShortID+1;
                if (i==0)
                {
                    // The first item replaces labRubricListGID with the heading from
                    // GetRubricType("G", paper ID), so repeated calls do not duplicate links.
                    labRubricListGID.Text="<br><B>" + objFun.GetRubricType("G",intPaperID.ToString()) + "：</B><a href='#G" + i.ToString() + "'>" + intShortID + "、</a>";
                }
                else
                {
                    labRubricListGID.Text=labRubricListGID.Text + "<a href='#G" + i.ToString() + "'>" + intShortID + "、</a>";
                }

                Label labGOKLook=(Label)DataGridG.Items[i].FindControl("labGOKLook");
                Label labGOKAnswer=(Label)DataGridG.Items[i].FindControl("labGOKAnswer");

                labGOKLook.Visible=false;
                Label labGDataTitle=(Label)DataGridG.Items[i].FindControl("labGDataTitle");
                // The title is wrapped with the mark icon for labRubricListGID and ends with the
                // named anchor G{i}.
                labGDataTitle.Text="<a title='标记此题'  href='#G" + i.ToString() + "' onclick=javascript:SetTipRubricID('labRubricListGID','" + intShortID + "')><img src='../image/MenuICO/Menu36.gif' border=0></a>" + intShortID.ToString() + "、"  + labGDataTitle.Text.ToString() + "<a name='G" + i.ToString() + "'></a>";
                Label labGFileName=(Label)DataGridG.Items[i].FindControl("labGFileName");
                Label labGVodFile=(Label)DataGridG.Items[i].FindControl("labGVodFile");

                // The 6-character threshold decides whether the attachment and video links are
                // built.
                if (labGFileName.Text.Length>6)
                {
                    labGFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName=" + labGFileName.Text + "' target='_blank'><img src='../image/butLook.gif' border='0'></a>";
                }
                if (labGVodFile.Text.Length>6)
                {
                    labGVodFile.Text= "&nbsp;&nbsp;&nbsp;&nbsp;<a href='#G" + i.ToString() + "'" + "  onclick=javascript:ShowVodInfo('" + labGVodFile.Text + "')><img src='../image/butPlay.gif' border='0'></a>";
                }
                // Both branches hide the answer label; only the colour differs for the two fixed
                // names.
                if (myUserName.Value.Replace(" ","")=="示例用户甲" || myUserName.Value.Replace(" ","")=="示例用户乙")
                {
                    labGOKAnswer.Visible=false;
                    labGOKAnswer.ForeColor=System.Drawing.Color.White;
                }
                else
                {
                    labGOKAnswer.Visible=false;
                }

                // FindControl must find "txtGAnswer" in the template; otherwise the next line
                // throws because there is no catch.
                TextBox txtGAnswer=(TextBox)DataGridG.Items[i].FindControl("txtGAnswer");
                txtGAnswer.Attributes.Add("onpaste","return false");
            }
            // Disposal happens only after the loop completes normally.
            objDA.Dispose();
            objDS.Clear();
            objDS.Dispose();
            objConn.Dispose();
        }
	}
}
