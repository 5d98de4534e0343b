/*
 * Renders three sections of an exam paper from the RubricInfo table. Single-answer questions go
 * into DataGridA with radio lists, multi-answer questions into DataGridB with checkbox lists, and
 * a third group into DataGridC. Each method takes a '#'-separated list of question IDs and an
 * ORDER BY expression, builds a parameterized WHERE clause, fills a DataSet and binds the grid. It
 * then walks the bound items to number each question, add a jump link to a per-section index
 * label, and turn attachment and video file names into links. The first two methods split each
 * row's OptionAnswer into options, can shuffle them, and relabel them A to F by position.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing; 
using System.Web.UI.WebControls;

//====================================
//êìóì?§dll ?????ü
using System.Management;
using System.Configuration;

namespace RalvoRa.LineStudyExam
{
	public partial class JoinExam : System.Web.UI.Page
	{
		/// <summary>
		/// strRubric holds question IDs separated by '#', strSort is placed after "order by", and
		/// strTmpFlag "B" turns on option shuffling. Any exception inside the try block, including
		/// one from a single malformed row, ends processing at that point and shows a script alert
		/// instead of propagating.
		/// </summary>
		private void ShowSRubric(string strRubric,string strSort,string strTmpFlag)
		{
			try
			{
				DataGridA.Visible=true;
				// Running display number for each question, so it equals i + 1 inside the item
				// loop; both the index links and the question titles show it.
				int intXU=0;
				string strSQL="Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,LoreName from RubricInfo ";
				string strWhere="";  
				string strData=strRubric;
				// For example, "12#15#20" gives three IDs, each of which becomes its own SQL
				// parameter.
				string[] strRubricArray=strData.Split(new char[]{'#'});   
				if (strRubricArray.Length > 0 )
				{	
					for (int i=0;i<strRubricArray.Length;i++)
					{
                        // For three IDs this builds " where ID=@ID0 or ID=@ID1 or ID=@ID2". The
                        // parameter names are tied to the array index, so the binding loop below
                        // must number them the same way.
                        if (strWhere.Length <= 0)
                            strWhere = " where ID=@ID" + i.ToString();
                        else
                            strWhere = strWhere + " or ID=@ID" + i.ToString();
					}
				}		
                // strSort is joined into the SQL text as-is rather than passed as a parameter, so
                // it must be a valid ORDER BY expression over RubricInfo columns.
                strWhere = strWhere + " order by " + strSort; 

                // The connection string comes from the appSettings key "strConn". The connection
                // is never opened here, so Fill opens it and closes it again.
                string strConn = ConfigurationSettings.AppSettings["strConn"];
				SqlConnection myConnection=new SqlConnection(strConn);
				SqlDataAdapter mySa=new  SqlDataAdapter(strSQL+strWhere,myConnection);
				// Binds each @IDn to the nth ID string from the split array.
				for (int i=0;i<strRubricArray.Length;i++)
					mySa.SelectCommand.Parameters.AddWithValue("@ID" + i.ToString(), strRubricArray[i]);
				DataSet myDs=new DataSet();
				mySa.Fill(myDs,"SRubric");
				// The grid creates its items in table row order, and the loop below relies on
				// that: Items[i] and Rows[i] describe the same question.
				DataGridA.DataSource=myDs.Tables["SRubric"].DefaultView;
				DataGridA.DataBind();
               
                // A single Random instance is reused for every question's shuffle in this call.
                System.Random ro = new System.Random();
				for (int i=0;i<DataGridA.Items.Count;i++)
				{
					string strTmpOption="";
					intXU+=1;

					// The first row resets the index label to the section heading (from
					// objFun.GetRubricType with "A" and the paper id), and later rows append to
					// it. With three rows the label ends as the heading followed by links "1、2、3、"
					// to the anchors #A0, #A1 and #A2.
					if (i==0)
					   labRubricListAID.Text="<B>"+ objFun.GetRubricType("A",intPaperID.ToString())+"：</B>"+"<a href='#A"+i.ToString()+"'>"+intXU+"、</a>";
					else
					   labRubricListAID.Text+="<a href='#A"+i.ToString()+"'>"+intXU+"、</a>";  
                    // Collapses runs of separators so doubled '#' does not yield empty options.
                    // The longest pattern is replaced first, so "x####y" becomes "x#y". Empty
                    // entries left by a leading or trailing '#' are skipped by the Trim check
                    // below.
                    string strAnswerTmp = myDs.Tables["SRubric"].Rows[i]["OptionAnswer"].ToString().Replace("####", "#").Replace("###", "#").Replace("##", "#");
					string[] strOptionArray=strAnswerTmp.Split(new char[]{'#'});    
					Label labAOKLook=(Label) DataGridA.Items[i].FindControl("labAOKLook");
					Label labAOKAnswer=(Label) DataGridA.Items[i].FindControl("labAOKAnswer");
					labAOKLook.Visible=false;
					Label labADataTitle=(Label) DataGridA.Items[i].FindControl("labADataTitle");
					Label labAFileName=(Label) DataGridA.Items[i].FindControl("labAFileName");
					Label labAVodFile=(Label) DataGridA.Items[i].FindControl("labAVodFile");
					// The title gets a flag icon link that calls the client script SetTipRubricID
					// with the index label id and the question number. Then come the number, the
					// title text already bound from the template, and the named anchor A{i} that
					// the index links jump to.
					labADataTitle.Text="<a title='标记此题'  href='#A"+i.ToString()+
						"' onclick=javascript:SetTipRubricID('labRubricListAID','"+intXU+"')><img src='../image/MenuICO/Menu36.gif' border=0></a>"+intXU.ToString()+"、"+labADataTitle.Text.ToString()+"<a name='A"+i.ToString()+"'></a>";
                     RadioButtonList RBLAData = (RadioButtonList) DataGridA.Items[i].FindControl("RBLAData");

					//*************??????????ABCD
					for (int j=0;j<strOptionArray.Length;j++)
						if (strOptionArray[j].Trim()!="")
						{
							// The letter depends on the option's position in the split array, not
							// on how many non-empty options came before it. "p#q#r" gives A, B and
							// C.
							switch(j)
							{
								case 0:
									strTmpOption="A"; break;
								case 1:
									strTmpOption="B"; break;
								case 2:
									strTmpOption="C"; break;
								case 3:
									strTmpOption="D"; break;
								case 4:
									strTmpOption="E"; break;
								case 5:
									strTmpOption="F"; break;
							}
							// The option text is shown, and its original letter is kept as the
							// value. That value travels with the text through the shuffle, so the
							// correct-answer lookup below still matches by original letter.
							ListItem TmpList=new ListItem(strOptionArray[j],strTmpOption);        
							RBLAData.Items.Add(TmpList);	
						}  

                    //===========Ñ¡?????????Ãó?????ÅÅÐò
                    if (strTmpFlag.Trim() == "B") //?????????Ãó?????Ãó???ÅÅÐò
                    {
                        // Shuffles by three times picking a random item and moving it to the
                        // front. For example, A,B,C,D with index 2 picked becomes C,A,B,D. With no
                        // options, indexing the empty list throws and the catch shows the alert.
                        for (int k = 0; k < 3; k++)
                        {
                            int intI = ro.Next(RBLAData.Items.Count);
                            string strItemText = "";
                            string strItemValue = "";
                            strItemText = RBLAData.Items[intI].Text;
                            strItemValue = RBLAData.Items[intI].Value;
                            RBLAData.Items.RemoveAt(intI);
                            ListItem tmpItem = new ListItem(strItemText, strItemValue);
                            RBLAData.Items.Insert(0, tmpItem);

                        }
                    }

                    // Relabels each option by its current position. Any existing two-character
                    // prefix such as "C." or "c、" is stripped, then the positional letter is
                    // added. After a shuffle, an item with value "C" and text "C.blue" at position
                    // 0 displays "A、blue".
                    for (int j = 0; j < RBLAData.Items.Count; j++)
                    {
                        // The length > 2 guard ensures Substring(0, 2) has enough characters and
                        // that stripping leaves some text behind.
                        if (RBLAData.Items[j].Text.Trim().Length > 2)
                        {
                            string strTmpData = RBLAData.Items[j].Text.Trim().Substring(0, 2);
                            if (strTmpData == "A、" || strTmpData == "B、" || strTmpData == "C、" || strTmpData == "D、" || strTmpData == "E、" || strTmpData == "F、" || strTmpData == "A." || strTmpData == "B." || strTmpData == "C." || strTmpData == "D." || strTmpData == "E." || strTmpData == "F.")
                                RBLAData.Items[j].Text = RBLAData.Items[j].Text.Substring(2);
                            if (strTmpData == "a、" || strTmpData == "b、" || strTmpData == "c、" || strTmpData == "d、" || strTmpData == "e、" || strTmpData == "f、" || strTmpData == "a." || strTmpData == "b." || strTmpData == "c." || strTmpData == "d." || strTmpData == "e." || strTmpData == "f.")
                                RBLAData.Items[j].Text = RBLAData.Items[j].Text.Substring(2);
                        }
                        // Only the first six positions get a letter prefix; any later items keep
                        // their text unprefixed.
                        switch (j)
                        {
                            case 0:
                                RBLAData.Items[j].Text = "A、" + RBLAData.Items[j].Text;
                                break;
                            case 1:
                                RBLAData.Items[j].Text = "B、" + RBLAData.Items[j].Text;
                                break;
                            case 2:
                                RBLAData.Items[j].Text = "C、" + RBLAData.Items[j].Text;
                                break;
                            case 3:
                                RBLAData.Items[j].Text = "D、" + RBLAData.Items[j].Text;
                                break;
                            case 4:
                                RBLAData.Items[j].Text = "E、" + RBLAData.Items[j].Text;
                                break;
                            case 5:
                                RBLAData.Items[j].Text = "F、" + RBLAData.Items[j].Text;
                                break;
                        }
                    } 

                    //====ÅÐ??Êä?§?????ÚÓÃ ?????ÅÚ½´?Ú¿?????
                    if (myUserName.Value.Replace(" ", "") == "王小红" || myUserName.Value.Replace(" ", "") == "李志强")
                    {
                        // For two specific user names, the hidden answer label is filled with the
                        // display text of the correct option. labAOKAnswer has <BR>, <br> and
                        // &nbsp; removed and is uppercased, so "c<br>" becomes "C", which finds
                        // the item now shown as, for example, "A、blue". The label stays invisible
                        // and white in both branches.
                        labAOKLook.Visible = false;
                        labAOKLook.Text = RBLAData.Items.FindByValue(labAOKAnswer.Text.Trim().Replace("<BR>", "").Replace("<br>", "").Replace("&nbsp;", "").ToUpper()).Text;
                        labAOKLook.ForeColor = Color.White;
                    }       
                    else
                        labAOKLook.Visible=false;
					
					// Bound text of six characters or fewer is treated as no attachment. Longer
					// text is replaced by a link to ../FrmDownLoad.aspx, with the file name as the
					// query value, opening in a new window.
					if (labAFileName.Text.Length>6)
						labAFileName.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName="+labAFileName.Text+"' target='_blank'>"+ 	"<img src='../image/butLook.gif' border='0'></a>";
					// The play icon links back to this question's own anchor and calls the client
					// script ShowVodInfo with the video file name.
					if (labAVodFile.Text.Length>6)
						labAVodFile.Text="&nbsp;&nbsp;&nbsp;&nbsp;<a href='#A"+i.ToString()+"' onclick=javascript:ShowVodInfo('"+labAVodFile.Text+"')>"+ 	"<img src='../image/butPlay.gif' border='0'></a>";
				}
				// Disposal runs only when the whole loop succeeds, because the catch block skips
				// these lines.
				mySa.Dispose();
				myDs.Clear();
				myDs.Dispose();
				myConnection.Dispose();
			}
			catch
			{
				// Writes an inline alert script telling the user that the paper is not fully shown
				// because a question has a malformed format.
				Response.Write("<script>alert('试卷显示不齐全，有错误格式的试题！');</script>");
			}






        }

        /// <summary>
        /// Same pipeline as ShowSRubric, but for DataGridB, with CheckBoxList options, anchors
        /// prefixed "B", and an index heading that starts on a new line. On any exception it shows
        /// the same alert.
        /// </summary>
        private void ShowDRubric(string strRubric, string strSort, string strTmpFlag)
        {
            try
            {
                DataGridB.Visible = true;
                // Declared outside the item loop, so the letter value carries over between
                // questions until it is reassigned.
                string strOption = "";
                int intXU = 0;
                string strSQL = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer ,LoreName from RubricInfo ";
                string strWhere = "";
               

                string strData = strRubric; 
                // For example, "7#9" yields @ID0 = "7" and @ID1 = "9".
                string[] strRubricArray = strData.Split(new char[] { '#' });
                if (strRubricArray.Length > 0)
                {
                    for (int i = 0; i < strRubricArray.Length; i++)
                    {
                        if (strWhere.Length <= 0)
                            strWhere = " where ID=@ID" + i.ToString();
                        else
                            strWhere = strWhere + " or ID=@ID" + i.ToString();
                    }
                }
                // strSort is appended as text, so the caller controls row order and therefore the
                // question numbering.
                strWhere = strWhere + " order by " + strSort;
                string strConn = ConfigurationSettings.AppSettings["strConn"];
				SqlConnection myConnection=new SqlConnection(strConn);
				SqlDataAdapter mySa=new  SqlDataAdapter(strSQL+strWhere,myConnection);
                for (int i = 0; i < strRubricArray.Length; i++)
                    mySa.SelectCommand.Parameters.AddWithValue("@ID" + i.ToString(), strRubricArray[i]);
				DataSet myDs=new DataSet();
				mySa.Fill(myDs,"DRubric");
				DataGridB.DataSource=myDs.Tables["DRubric"].DefaultView;
				// Items[i] of DataGridB must line up with Rows[i] of DRubric for the option and
				// answer lookups below.
				DataGridB.DataBind();
                System.Random ro = new System.Random();
                for (int i = 0; i < DataGridB.Items.Count; i++)
                {
                    intXU += 1;
                    // As in the single-answer section, the first row resets labRubricListBID and
                    // later rows append "n、" links to the anchors #B0, #B1 and so on.
                    if (i == 0)
                        labRubricListBID.Text = "<br><B>" + objFun.GetRubricType("B", intPaperID.ToString()) + "：</B>" + "<a href='#B" + i.ToString() + "'>" + intXU + "、</a>";
                    else
                        labRubricListBID.Text += "<a href='#B" + i.ToString() + "'>" + intXU + "、</a>";
                    // Same separator collapsing as the single-answer section, so empty entries
                    // come only from a leading or trailing '#'.
                    string strAnswerTmp = myDs.Tables["DRubric"].Rows[i]["OptionAnswer"].ToString().Replace("####", "#").Replace("###", "#").Replace("##", "#");
                    string[] strOptionArray = strAnswerTmp.Split(new char[] { '#' });
                    Label labBOKLook = (Label)DataGridB.Items[i].FindControl("labBOKLook");
                    Label labBOKAnswer = (Label)DataGridB.Items[i].FindControl("labBOKAnswer"); 
                    labBOKLook.Visible = false;
                    Label labBDataTitle = (Label)DataGridB.Items[i].FindControl("labBDataTitle");
                    Label labBVodFile = (Label)DataGridB.Items[i].FindControl("labBVodFile");
                    Label labBFileName = (Label)DataGridB.Items[i].FindControl("labBFileName");
                    // The flag icon passes 'labRubricListBID' and the number to SetTipRubricID,
                    // marking the question in this section's index.
                    labBDataTitle.Text = "<a title='标记此题'  href='#B" + i.ToString() +
                        "' onclick=javascript:SetTipRubricID('labRubricListBID','" + intXU + "')><img src='../image/MenuICO/Menu36.gif' border=0></a>" + intXU.ToString() + "、" + labBDataTitle.Text.ToString() + "<a name='B" + i.ToString() + "'></a>";
                    CheckBoxList CBLBData = (CheckBoxList)DataGridB.Items[i].FindControl("CBLBData");
                    //*************??????????ABCD
                    for (int j = 0; j < strOptionArray.Length; j++)
                        if (strOptionArray[j].Trim() != "")
                        {
                            switch (j)
                            {
                                case 0:
                                    strOption = "A"; break;
                                case 1:
                                    strOption = "B"; break;
                                case 2:
                                    strOption = "C"; break;
                                case 3:
                                    strOption = "D"; break;
                                case 4:
                                    strOption = "E"; break;
                                case 5:
                                    strOption = "F"; break;
                            }
                            // The value holds the original letter, which the multi-answer check
                            // below looks up with FindByValue.
                            ListItem TmpList = new ListItem(strOptionArray[j], strOption);
                            CBLBData.Items.Add(TmpList);
                        }


                    //===========Ñ¡?????????Ãó?????ÅÅÐò
                    if (strTmpFlag.Trim() == "B") //????????ÿ???Ãó???ÅÅÐò
                    {
                        // Same move-to-front shuffle, applied three times to the checkbox items
                        // while each value stays paired with its text.
                        for (int k = 0; k < 3; k++)
                        {
                            int intI = ro.Next(CBLBData.Items.Count);
                            string strItemText = "";
                            string strItemValue = "";
                            strItemText = CBLBData.Items[intI].Text;
                            strItemValue = CBLBData.Items[intI].Value;
                            CBLBData.Items.RemoveAt(intI);
                            ListItem tmpItem = new ListItem(strItemText, strItemValue);
                            CBLBData.Items.Insert(0, tmpItem);

                        }
                    }



                    // Strips any existing letter prefix and relabels by position, so the visible
                    // letters always run A, B, C… in display order after a shuffle.
                    for (int j = 0; j < CBLBData.Items.Count; j++)
                    {
                        if (CBLBData.Items[j].Text.Trim().Length > 2)
                        {
                            string strTmpData = CBLBData.Items[j].Text.Trim().Substring(0, 2);
                            if (strTmpData == "A、" || strTmpData == "B、" || strTmpData == "C、" || strTmpData == "D、" || strTmpData == "E、" || strTmpData == "F、" || strTmpData == "A." || strTmpData == "B." || strTmpData == "C." || strTmpData == "D." || strTmpData == "E." || strTmpData == "F.")
                                CBLBData.Items[j].Text = CBLBData.Items[j].Text.Substring(2);
                            if (strTmpData == "a、" || strTmpData == "b、" || strTmpData == "c、" || strTmpData == "d、" || strTmpData == "e、" || strTmpData == "f、" || strTmpData == "a." || strTmpData == "b." || strTmpData == "c." || strTmpData == "d." || strTmpData == "e." || strTmpData == "f.")
                                CBLBData.Items[j].Text = CBLBData.Items[j].Text.Substring(2);
                        }
                        switch (j)
                        {
                            case 0:
                                CBLBData.Items[j].Text = "A、" + CBLBData.Items[j].Text;
                                break;
                            case 1:
                                CBLBData.Items[j].Text = "B、" + CBLBData.Items[j].Text;
                                break;
                            case 2:
                                CBLBData.Items[j].Text = "C、" + CBLBData.Items[j].Text;
                                break;
                            case 3:
                                CBLBData.Items[j].Text = "D、" + CBLBData.Items[j].Text;
                                break;
                            case 4:
                                CBLBData.Items[j].Text = "E、" + CBLBData.Items[j].Text;
                                break;
                            case 5:
                                CBLBData.Items[j].Text = "F、" + CBLBData.Items[j].Text;
                                break;
                        }
                    } 

                    //====ÅÐ??Êä?§?????ÚÓÃ ?????ÅÚ½´?Ú¿?????
                    if (myUserName.Value.Replace(" ", "") == "王小红" || myUserName.Value.Replace(" ", "") == "李志强")
                    {
                        string strTmpRadio = "";
                        // A multi-answer key is stored as letters separated by '#'. "a#c<br>"
                        // becomes "A#C", and the loop joins the display texts of the items valued
                        // A and C with no separator, in key order.
                        string strOptionTmp = labBOKAnswer.Text.Trim().Replace("<BR>", "").Replace("<br>", "").Replace("&nbsp;", "").ToUpper();
                        string[] strOK = strOptionTmp.Split(new char[] { '#' });
                        for (int k = 0; k < strOK.Length; k++)
                            strTmpRadio += CBLBData.Items.FindByValue(strOK[k].Trim()).Text;
                        // As in the single-answer section, the label stays hidden and is colored
                        // white whichever branch runs.
                        labBOKLook.Visible = false;
                        labBOKLook.Text = strTmpRadio;
                        labBOKLook.ForeColor = Color.White;
                    }
                    else
                        labBOKLook.Visible = false;
                     

                    // Attachment and video links are built the same way as in the single-answer
                    // section, but they point at the B{i} anchors.
                    if (labBFileName.Text.Length > 6)
                        labBFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName=" + labBFileName.Text + "' target='_blank'>" + "<img src='../image/butLook.gif' border='0'></a>";
                    if (labBVodFile.Text.Length > 6)
                        labBVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='#B" + i.ToString() + "'  onclick=javascript:ShowVodInfo('" + labBVodFile.Text + "')>" + "<img src='../image/butPlay.gif' border='0'></a>";
                }
				// Cleanup runs only on success; after an exception the catch handles the alert and
				// these lines are skipped.
				mySa.Dispose();
				myDs.Clear();
				myDs.Dispose();
				myConnection.Dispose();
            }
            catch
            {
                Response.Write("<script>alert('试卷显示不齐全，有错误格式的试题！');</script>");
            }

        }
       
        /// <summary>
        /// Binds the third section into DataGridC, numbering questions, building the index links
        /// and turning file names into links. Unlike the other two methods it has no try/catch, so
        /// a failed query or a missing control propagates to the caller. No options are built from
        /// OptionAnswer here.
        /// </summary>
        private void ShowBRubric(string strRubric, string strSort)
        {
            DataGridC.Visible = true;
            int intXU = 0;
            string strSQL = "Select ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,LoreName  from RubricInfo ";
            string strWhere = "";
            
            string strData = strRubric; 
            // The ID list and the ORDER BY text are handled the same way as in the other sections,
            // with the parameters numbered @ID0, @ID1 and so on.
            string[] strRubricArray = strData.Split(new char[] { '#' });
            if (strRubricArray.Length > 0)
            {
                for (int i = 0; i < strRubricArray.Length; i++)
                {

                    if (strWhere.Length <= 0)
                        strWhere = " where ID=@ID" + i.ToString();
                    else
                        strWhere = strWhere + " or ID=@ID" + i.ToString();
                }
            }
            strWhere = strWhere + " order by " + strSort;
            string strConn = ConfigurationSettings.AppSettings["strConn"];
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlDataAdapter mySa=new  SqlDataAdapter(strSQL+strWhere,myConnection);
            for (int i = 0; i < strRubricArray.Length; i++)
                mySa.SelectCommand.Parameters.AddWithValue("@ID" + i.ToString(), strRubricArray[i]);
			DataSet myDs=new DataSet();
			mySa.Fill(myDs,"BRubric");
			DataGridC.DataSource=myDs.Tables["BRubric"].DefaultView;
			// Each bound item corresponds to the BRubric row at the same index.
			DataGridC.DataBind(); 
            for (int i = 0; i < DataGridC.Items.Count; i++)
            {
                intXU += 1;
                // The index heading comes from objFun.GetRubricType("C", paper id), followed by
                // links to the anchors #C0, #C1 and so on.
                if (i == 0)
                    labRubricListCID.Text = "<br><B>" + objFun.GetRubricType("C", intPaperID.ToString()) + "：</B>" + "<a href='#C" + i.ToString() + "'>" + intXU + "、</a>";
                else
                    labRubricListCID.Text += "<a href='#C" + i.ToString() + "'>" + intXU + "、</a>";
                Label labCOKLook = (Label)DataGridC.Items[i].FindControl("labCOKLook");
                Label labCOKAnswer = (Label)DataGridC.Items[i].FindControl("labCOKAnswer");
                RadioButtonList RBLCData = (RadioButtonList)DataGridC.Items[i].FindControl("RBLCData");  
                labCOKLook.Visible = false;
                Label labCDataTitle = (Label)DataGridC.Items[i].FindControl("labCDataTitle");
                // The flag icon passes 'labRubricListCID' and the question number to
                // SetTipRubricID.
                labCDataTitle.Text = "<a title='标记此题'  href='#C" + i.ToString() +
                    "' onclick=javascript:SetTipRubricID('labRubricListCID','" + intXU + "')><img src='../image/MenuICO/Menu36.gif' border=0></a>" + intXU.ToString() + "、" + labCDataTitle.Text.ToString() + "<a name='C" + i.ToString() + "'></a>";
                Label labCFileName = (Label)DataGridC.Items[i].FindControl("labCFileName");
                Label labCVodFile = (Label)DataGridC.Items[i].FindControl("labCVodFile");
                // Same more-than-six-characters rule as the other sections for deciding whether a
                // download link is shown.
                if (labCFileName.Text.Length > 6)
                    labCFileName.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='../FrmDownLoad.aspx?FileName=" + labCFileName.Text + "' target='_blank'>" + "<img src='../image/butLook.gif' border='0'></a>";
                if (labCVodFile.Text.Length > 6)
                    labCVodFile.Text = "&nbsp;&nbsp;&nbsp;&nbsp;<a href='#C" + i.ToString() + "'  onclick=javascript:ShowVodInfo('" + labCVodFile.Text + "')>" + "<img src='../image/butPlay.gif' border='0'></a>";
                //====ÅÐ??Êä?§?????ÚÓÃ ?????ÅÚ½´?Ú¿?????
              
                if (myUserName.Value.Replace(" ", "") == "王小红" || myUserName.Value.Replace(" ", "") == "李志强")
                {
                    // Unlike the other sections, this branch changes the answer label itself
                    // rather than a separate lookup label. It is hidden for every user, and
                    // additionally colored white for the two listed names.
                    labCOKAnswer.Visible = false;
                    labCOKAnswer.ForeColor = Color.White;
                }
                else
                    labCOKAnswer.Visible = false;
            }
            // Releases the adapter, the DataSet and the connection after all rows are rendered.
            mySa.Dispose();
            myDs.Clear();
            myDs.Dispose();
            myConnection.Dispose();
        }

	}
}
