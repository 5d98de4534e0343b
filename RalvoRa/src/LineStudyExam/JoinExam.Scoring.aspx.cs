using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography; 

namespace RalvoRa.LineStudyExam
{
	public partial class JoinExam : System.Web.UI.Page
	{
		#region 统计得分
		/// <summary>
		/// Multi-select grid B. The SysParmInfo flag IsCheckBRubric picks the rule. Empty or "Y"
		/// gives all-or-nothing. "N" gives partial credit that is wiped out by any wrong pick. Any
		/// other value gives partial credit with no penalty for wrong picks.
		/// </summary>
		private void GetBDataFen()
		{
			string strTemp="";
			string softmemo=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsCheckBRubric'","ParmValue").Trim();
			// Grid B is always auto-marked, so the checker name is fixed before the loop.
			strDCheckUser="系统自动批改";
			for(int k=0;k<DataGridB.Items.Count;k++)  
			{
				strTemp="";
				Label objBOKAnswer=(Label)(DataGridB.Items[k].FindControl("labBOKAnswer"));
				// The raw label text is recorded here, before the normalisation two lines down, so
				// the stored correct answer keeps its original markup.
				strDOKAnswer=strDOKAnswer+objBOKAnswer.Text.Trim()+"|";  
				CheckBoxList objBData=(CheckBoxList)(DataGridB.Items[k].FindControl("CBLBData")); 
				// Strips HTML line breaks and non-breaking-space entities and upper-cases the key
				// for comparison. The selected item values are not upper-cased, so they must
				// already be in upper case to match.
				objBOKAnswer.Text=objBOKAnswer.Text.Replace("<BR>","").Replace("<br>","").Replace("&nbsp;","").ToUpper(); 
				// Joins the values of the ticked boxes with '#' (for example "A#C"), the same
				// separator the answer key uses.
				for(int i=0;i<objBData.Items.Count;i++)
				{
					if(objBData.Items[i].Selected)
						strTemp=strTemp+objBData.Items[i].Value+"#"; 
				}
				// The trailing '#' is removed only when something was ticked. With nothing ticked,
				// strTemp stays empty and splits later into a single empty element.
				if(strTemp.Length>0) 
				{
					strTemp=strTemp.Substring(0,strTemp.Length-1);  
					strDWriteAnswer=strDWriteAnswer+strTemp+"|"; 
				}
				else
					strDWriteAnswer+="未填写|"; 

				// All-or-nothing mode. The answer counts of the key and the selection must be
				// equal, and every key option must appear among the selections. Example: key
				// "A#C", picks "A#C", Tempi 2 equals length 2, so the full labBFen score is added.
				if(softmemo.Trim()==""||softmemo.Trim()=="Y") 
				{
					string[] strAN=objBOKAnswer.Text.Trim().Split('#');
					string[] strBN=strTemp.Trim().Split('#');
					if(strAN.Length !=strBN.Length)
						strDGetFen+="0|";
					else
					{
						int Tempi=0;
						for(int jjj=0;jjj<strAN.Length;jjj++) 
						{
							// Empty key entries are skipped, but they still count in strAN.Length.
							// A key containing an empty entry can therefore never reach
							// Tempi==strAN.Length.
							if(strAN[jjj].Trim()=="") continue;
							for(int kkk=0;kkk<strBN.Length;kkk++)
							{
								if(strBN[kkk].Trim()!="" && strBN[kkk].Trim()==strAN[jjj].Trim())    
									Tempi=Tempi+1;
							}
						}
						if(Tempi==strAN.Length)
						{
							strDGetFen=strDGetFen+labBFen.Text.Trim()+"|";
							// In this mode the full score is added as the label text, with no
							// two-decimal rounding.
							PaperSumFen=PaperSumFen+System.Convert.ToDouble(labBFen.Text.Trim());  
						}
						else
							strDGetFen+="0|"; 
					}                                  
				}
				else if(softmemo.Trim()=="N")//如果无前后顺序
				{
					string[] strAN=objBOKAnswer.Text.Trim().Split('#');
					string[] strBN=strTemp.Trim().Split('#');
					int total1=0;
					if(strBN.Length>strAN.Length)
						strDGetFen+="0.00|";
					else
					{
						for(int jjj=0;jjj<strAN.Length;jjj++) 
						{
							if(strAN[jjj].Trim()=="") continue;
							total1=total1+1; 
						}
						// Each non-empty key option is worth an equal share. Example: key "A#B#C"
						// with score 6 gives temp1 2.
						double temp1=System.Convert.ToDouble(labBFen.Text.Trim())/total1;
						double tempfen=0.00; 
						for(int jjj=0;jjj<strBN.Length;jjj++) 
						{
							if(strBN[jjj].Trim()=="") continue;
							// A pick that is not a substring of the key text stops the loop with
							// zero. Example: picks "A#D" on key "A#B#C" give 0.00, while picks
							// "A#C" give 4.00.
							if(objBOKAnswer.Text.Trim().IndexOf(strBN[jjj].Trim())==-1)
							{
								tempfen=0.00;
								break;
							}
							else
							{
								for(int kkk=0;kkk<strAN.Length;kkk++)
								{
									if(strAN[kkk].Trim()==strBN[jjj].Trim())
									{
										tempfen=tempfen+temp1;
									}
								}
							}
						}
						strDGetFen=strDGetFen+tempfen.ToString("0.00")+"|";
						// The total gets the same two-decimal value that was written to
						// strDGetFen, so the two stay consistent.
						PaperSumFen=PaperSumFen+Convert.ToDouble(tempfen.ToString("0.00"));
					}                      
				}
				else
				{
					string[] strAN=objBOKAnswer.Text.Trim().Split('#');
					string[] strBN=strTemp.Trim().Split('#');
					int total1=0;
					if(strBN.Length>strAN.Length)
						strDGetFen+="0.00|";
					else
					{
						for(int jjj=0;jjj<strAN.Length;jjj++) 
						{
							if(strAN[jjj].Trim()=="") continue;
							total1=total1+1; 
						}
						double temp1=System.Convert.ToDouble(labBFen.Text.Trim())/total1;
						double tempfen=0.00; 
						for(int jjj=0;jjj<strBN.Length;jjj++) 
						{
							if(strBN[jjj].Trim()=="") continue;
							for(int kkk=0;kkk<strAN.Length;kkk++)
							{
								if(strAN[kkk].Trim()==strBN[jjj].Trim())
								{
									tempfen=tempfen+temp1;
								}
							} 
						}
						strDGetFen=strDGetFen+tempfen.ToString("0.00")+"|";
						PaperSumFen=PaperSumFen+Convert.ToDouble(tempfen.ToString("0.00"));
					}                                          
				}
			}
		}

		/// <summary>
		/// True/false grid C, always auto-marked. It records Y or N for the chosen radio item and
		/// awards the full labCFen score when the chosen value equals the key.
		/// </summary>
		private void GetCDataFen()
		{
			strBCheckUser="系统自动批改";
			for(int k=0;k<DataGridC.Items.Count;k++)  
			{
				Label objCOKAnswer=(Label)(DataGridC.Items[k].FindControl("labCOKAnswer"));
				strBOKAnswer=strBOKAnswer+objCOKAnswer.Text.Trim()+"|";
				RadioButtonList objCData=(RadioButtonList)(DataGridC.Items[k].FindControl("RBLCData"));
				// SelectedIndex 0 maps to "Y" and 1 maps to "N". The value -1 (nothing chosen)
				// falls to the default branch, which records 未填写 and a score of 0.
				switch(objCData.SelectedIndex)  
				{
					case  0:   
						strBWriteAnswer+="Y|";  
						if(objCOKAnswer.Text.Trim()==objCData.SelectedItem.Value.Trim())
						{
							strBGetFen=strBGetFen+labCFen.Text.Trim()+"|";
							PaperSumFen=PaperSumFen+Convert.ToDouble(labCFen.Text.Trim());
						}
						else
							strBGetFen+="0|";    
					break;
					case  1: 
						strBWriteAnswer+="N|"; 
						if(objCOKAnswer.Text.Trim()==objCData.SelectedItem.Value.Trim())
						{
							strBGetFen=strBGetFen+labCFen.Text.Trim()+"|";
							PaperSumFen=PaperSumFen+Convert.ToDouble(labCFen.Text.Trim());
						}
						else
							strBGetFen+="0|"; 
						break;
					default: 
						strBWriteAnswer+="未填写|";
						strBGetFen+="0|";
						break; 
				}
			}
		}

		/// <summary>
		/// Fill-in-the-blank grid D, with up to six answer boxes per row. IsCheckDRubric set to
		/// empty or "N" means automatic, case-insensitive marking. "Z" means automatic,
		/// case-sensitive marking. Any other value leaves the section for manual marking.
		/// </summary>
		private void GetDDataFen()
		{
			string softmemo=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsCheckDRubric'","ParmValue").Trim();
  
            if(softmemo.Trim()==""||softmemo.Trim()=="N"||softmemo.Trim()=="Z")
			{
				strFCheckUser="系统自动批改"; 
				// An empty flag is normalised to "N", so the case-insensitive branch below treats
				// it the same as an explicit "N".
				if(softmemo.Trim()=="")
					softmemo="N";  
			}
			else
			{
				strFCheckUser="还未批改";  
				// Every other value collapses to "Y", which the write-out step near the end of the
				// loop reads as manual marking.
				softmemo="Y";
			}
			for(int k=0;k<DataGridD.Items.Count;k++)   //简单填空题
			{
				Label objDOKAnswer=(Label)(DataGridD.Items[k].FindControl("labDOKAnswer"));
				strFOKAnswer=strFOKAnswer+objDOKAnswer.Text.Trim()+"|";
				TextBox objDAnswerA=(TextBox)(DataGridD.Items[k].FindControl("txtDAnswerA")); 
				TextBox objDAnswerB=(TextBox)(DataGridD.Items[k].FindControl("txtDAnswerB")); 
				TextBox objDAnswerC=(TextBox)(DataGridD.Items[k].FindControl("txtDAnswerC")); 
				TextBox objDAnswerD=(TextBox)(DataGridD.Items[k].FindControl("txtDAnswerD")); 
				TextBox objDAnswerE=(TextBox)(DataGridD.Items[k].FindControl("txtDAnswerE")); 
				TextBox objDAnswerF=(TextBox)(DataGridD.Items[k].FindControl("txtDAnswerF")); 
				objDOKAnswer.Text=objDOKAnswer.Text.Replace("<BR>","").Replace("<br>","").Replace("&nbsp;","");  

				// Lower-cases the key and all six boxes in place. The comparisons below are then
				// effectively case-insensitive, and the lowered text is also what gets recorded.
				if(softmemo=="N") //不区分大小写
				{
					objDOKAnswer.Text=objDOKAnswer.Text.ToLower();  
					objDAnswerA.Text=objDAnswerA.Text.ToLower();
					objDAnswerB.Text=objDAnswerB.Text.ToLower();
					objDAnswerC.Text=objDAnswerC.Text.ToLower();
					objDAnswerD.Text=objDAnswerD.Text.ToLower();
					objDAnswerE.Text=objDAnswerE.Text.ToLower();
					objDAnswerF.Text=objDAnswerF.Text.ToLower();
				}

				// The key holds one entry per blank, separated by '#'. Each blank is worth labDFen
				// divided by the number of non-empty entries. Example: score 4 with two blanks
				// gives 2 per blank.
				string[] strAN=objDOKAnswer.Text.Trim().Split('#');
				int total1=0;
				for(int jjj=0;jjj<strAN.Length;jjj++) 
				{
					if(strAN[jjj].Trim()=="") continue;
					total1=total1+1; 
				}
				double temp1=Convert.ToDouble(labDFen.Text.Trim())/total1;
				double tempfen=0;

				// Builds the recorded answer from the visible boxes only, joined with '#'. The
				// quote, '#', '<' and '>' characters become full-width forms so the user's text
				// cannot add a separator or markup. A visible but empty box still contributes a
				// '#'.
				string strTemp="";
				if(objDAnswerA.Visible==true)
					strTemp=strTemp+objDAnswerA.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
				if(objDAnswerB.Visible==true)
					strTemp=strTemp+objDAnswerB.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
				if(objDAnswerC.Visible==true)
					strTemp=strTemp+objDAnswerC.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
				if(objDAnswerD.Visible==true)
					strTemp=strTemp+objDAnswerD.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
				if(objDAnswerE.Visible==true)
					strTemp=strTemp+objDAnswerE.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";
				if(objDAnswerF.Visible==true)
					strTemp=strTemp+objDAnswerF.Text.Trim().Replace("'","＇").Replace('#','＃').Replace("<","＜").Replace(">","＞")+"#";


				// Clears any later box whose text equals an earlier box, so the same word typed
				// into several blanks is credited once. This runs after strTemp was built, so the
				// recorded answer keeps the duplicates.
				if(objDAnswerB.Text.Trim()==objDAnswerA.Text.Trim())
					objDAnswerB.Text=""; 
				if(objDAnswerC.Text.Trim()==objDAnswerA.Text.Trim())
					objDAnswerC.Text="";
				if(objDAnswerD.Text.Trim()==objDAnswerA.Text.Trim())
					objDAnswerD.Text="";
				if(objDAnswerE.Text.Trim()==objDAnswerA.Text.Trim())
					objDAnswerE.Text="";
				if(objDAnswerF.Text.Trim()==objDAnswerA.Text.Trim())
					objDAnswerF.Text="";
				if(objDAnswerC.Text.Trim()==objDAnswerB.Text.Trim())
					objDAnswerC.Text="";
				if(objDAnswerD.Text.Trim()==objDAnswerB.Text.Trim())
					objDAnswerD.Text="";
				if(objDAnswerE.Text.Trim()==objDAnswerB.Text.Trim())
					objDAnswerE.Text="";
				if(objDAnswerF.Text.Trim()==objDAnswerB.Text.Trim())
					objDAnswerF.Text="";
				if(objDAnswerD.Text.Trim()==objDAnswerC.Text.Trim())
					objDAnswerD.Text="";
				if(objDAnswerE.Text.Trim()==objDAnswerC.Text.Trim())
					objDAnswerE.Text="";
				if(objDAnswerF.Text.Trim()==objDAnswerC.Text.Trim())
					objDAnswerF.Text="";
				if(objDAnswerE.Text.Trim()==objDAnswerD.Text.Trim())
					objDAnswerE.Text="";
				if(objDAnswerF.Text.Trim()==objDAnswerD.Text.Trim())
					objDAnswerF.Text="";
				if(objDAnswerF.Text.Trim()==objDAnswerE.Text.Trim())
					objDAnswerF.Text="";       

				// Dispatches on the number of blanks in the key, up to six. Box A is checked
				// against entry 0, box B against entry 1, and so on. A key with more than six
				// entries earns nothing.
				switch(strAN.Length)
				{
					case 1://有一个空
						if(objDAnswerA.Visible==true)
						{
							string sttemp1=strAN[0].Trim();
							// One blank may accept alternatives written as ":/" in the key.
							// Example: "北京:/Beijing" splits into two candidates, and either one
							// earns the blank's share.
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerA.Text.Trim()) 
									tempfen=tempfen+temp1;
							}
						}
						break;
					case 2://有二个空
						if(objDAnswerA.Visible==true)
						{
							string sttemp1=strAN[0].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerA.Text.Trim())
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerB.Visible==true)
						{
							string sttemp1=strAN[1].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerB.Text.Trim())
									tempfen=tempfen+temp1;
							}
						}
						break;
					case 3://有三个空
						if(objDAnswerA.Visible==true)
						{
							string sttemp1=strAN[0].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerA.Text.Trim())
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerB.Visible==true)
						{
							string sttemp1=strAN[1].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerB.Text.Trim())    
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerC.Visible==true)
						{
							string sttemp1=strAN[2].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerC.Text.Trim()) 
									tempfen=tempfen+temp1;
							}
						}
						break;
					case 4://有四个空
						if(objDAnswerA.Visible==true)
						{
							string sttemp1=strAN[0].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerA.Text.Trim())
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerB.Visible==true)
						{
							string sttemp1=strAN[1].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerB.Text.Trim())    
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerC.Visible==true)
						{
							string sttemp1=strAN[2].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerC.Text.Trim()) 
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerD.Visible==true)
						{
							string sttemp1=strAN[3].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerD.Text.Trim()) 
									tempfen=tempfen+temp1;
							}
						}
						break;
					case 5://有五个空
						if(objDAnswerA.Visible==true)
						{
							string sttemp1=strAN[0].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerA.Text.Trim())
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerB.Visible==true)
						{
							string sttemp1=strAN[1].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerB.Text.Trim())    
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerC.Visible==true)
						{
							string sttemp1=strAN[2].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerC.Text.Trim()) 
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerD.Visible==true)
						{
							string sttemp1=strAN[3].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerD.Text.Trim()) 
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerE.Visible==true)
						{
							string sttemp1=strAN[4].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerE.Text.Trim()) 
									tempfen=tempfen+temp1;
							}
						}
						break;
					case 6://有六个空
						if(objDAnswerA.Visible==true)
						{
							string sttemp1=strAN[0].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerA.Text.Trim())
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerB.Visible==true)
						{
							string sttemp1=strAN[1].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerB.Text.Trim())    
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerC.Visible==true)
						{
							string sttemp1=strAN[2].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerC.Text.Trim()) 
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerD.Visible==true)
						{
							string sttemp1=strAN[3].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerD.Text.Trim()) 
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerE.Visible==true)
						{
							string sttemp1=strAN[4].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerE.Text.Trim()) 
									tempfen=tempfen+temp1;
							}
						}
						if(objDAnswerF.Visible==true)
						{
							string sttemp1=strAN[5].Trim();
							string[] strNAN1=sttemp1.Replace(":/","〓").Split('〓');
							foreach(string strtempN1 in strNAN1) 
							{
								if(strtempN1.Trim()==objDAnswerF.Text.Trim()) 
									tempfen=tempfen+temp1;
							}
						}
						break;
					default:
						break;
				}
				// Manual mode records the answer and leaves a blank score for a marker. The '|'
				// character is made full-width because '|' separates rows in these strings.
				if(softmemo=="Y") //系统手动批改
				{
					if(strTemp.Trim()!="")
					{
						strTemp=strTemp.Replace("|","｜");  
						// Drops the trailing '#'. If any box is visible, strTemp contains at least
						// a '#', so 未填写 is recorded only when no box is visible.
						strTemp=strTemp.Substring(0,strTemp.Length-1);  
						strFWriteAnswer=strFWriteAnswer+strTemp+"|";   
					}
					else
						strFWriteAnswer+="未填写|";
					strFGetFen+=" |";
				}
				else  //系统自动批改
				{
					if(strTemp.Trim()!="" ) 
					{
						strTemp=strTemp.Replace("|","｜");  
						strTemp=strTemp.Substring(0,strTemp.Length-1);  
						strFWriteAnswer=strFWriteAnswer+strTemp+"|";     
						strFGetFen=strFGetFen+tempfen.ToString("0.00")+"|";
						// Only auto mode adds to the paper total, using the rounded score.
						// Example: 10 split over 3 blanks with 1 correct gives 3.33.
						PaperSumFen=PaperSumFen+Convert.ToDouble(tempfen.ToString("0.00"));    
					}
					else
					{
						strFWriteAnswer+="未填写|";
						strFGetFen+="0|";
					}
				}
			}
		}

		/// <summary>
		/// Essay-style grid E. It records the text for manual review but also pre-computes a
		/// keyword score. The key lists keywords separated by ',', and each keyword found anywhere
		/// in the answer earns an equal share.
		/// </summary>
		private void GetEDataFen()
		{
			strACheckUser="还未批改"; 
			for(int k=0;k<DataGridE.Items.Count;k++)  
			{
				Label objEOKAnswer=(Label)(DataGridE.Items[k].FindControl("labEOKAnswer"));
				strAOKAnswer=strAOKAnswer+objEOKAnswer.Text.Trim()+"|";
				TextBox objEAnswer=(TextBox)(DataGridE.Items[k].FindControl("txtEAnswer"));

				//得分统计 
				string[] strAN=objEOKAnswer.Text.Trim().Split(',');
				int total1=0;
				for(int jjj=0;jjj<strAN.Length;jjj++) 
				{
					if(strAN[jjj].Trim()=="") continue;
					total1=total1+1;
				}
				// A key with no keywords is treated as one share, so the division below never
				// divides by zero.
				if(total1==0)
					total1=1; 
				double temp1=Convert.ToDouble(labEFen.Text.Trim())/total1;
				double tempfen=0.00;
				// An empty answer gets 0 and is recorded as 未填写, without going through the keyword
				// search.
				if(objEAnswer.Text.Trim()=="")
				{
					strAWriteAnswer+="未填写|";
					strAGetFen+="0|";   
				}
				else
				{
					for(int jjj=0;jjj<strAN.Length;jjj++)  
					{
						if(strAN[jjj].Trim()=="") continue;
						// Substring match, so "热" also matches inside a longer word. Example: key
						// "热,冷" with score 4 and an answer containing only "热" gives 2.00.
						if(objEAnswer.Text.Trim().IndexOf(strAN[jjj].Trim())!=-1)
							tempfen=tempfen+temp1;      
					}
					strAGetFen=strAGetFen+tempfen.ToString("0.00")+"|";
					PaperSumFen=PaperSumFen+Convert.ToDouble(tempfen.ToString("0.00"));

                    // Replaces '|' and the single quote with full-width forms. It then
                    // HTML-encodes the text, turns newlines into " <br/>" and spaces into &nbsp;,
                    // and decodes again. The net result is the original text with literal <br/>
                    // tags at line breaks and non-breaking space characters in place of spaces.
                    string tempbstr = objEAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇");
                    tempbstr = Server.HtmlEncode(tempbstr).Replace("\n", " <br/>").Replace(" ", "&nbsp;");
                    tempbstr = Server.HtmlDecode(tempbstr);
					strAWriteAnswer=strAWriteAnswer+tempbstr+"|";  	 
				}
			}
		}

		/// <summary>
		/// Grid F is left entirely to a marker. It records the key and the formatted answer text,
		/// and writes a blank score for every row.
		/// </summary>
		private void GetFDataFen()
		{
			strCCheckUser="还未批改"; 
			for(int k=0;k<DataGridF.Items.Count;k++)  
			{
				Label objFOKAnswer=(Label)(DataGridF.Items[k].FindControl("labFOKAnswer"));
				strCOKAnswer=strCOKAnswer+objFOKAnswer.Text.Trim()+"|";
				TextBox objFAnswer=(TextBox)(DataGridF.Items[k].FindControl("txtFAnswer"));
				if(objFAnswer.Text.Trim()=="")
					strCWriteAnswer+="未填写|";
				else
				{
                    // Uses the same encode, replace and decode formatting as grid E, so answers in
                    // both sections display the same way.
                    string tempbstr = objFAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇");
                    tempbstr = Server.HtmlEncode(tempbstr).Replace("\n", " <br/>").Replace(" ", "&nbsp;");
                    tempbstr = Server.HtmlDecode(tempbstr); 
					strCWriteAnswer=strCWriteAnswer+tempbstr+"|";  
				}
				strCGetFen+=" |";
			}
		}

		/// <summary>
		/// Grid G is scored exactly like grid E: comma-separated keywords, an equal share per
		/// keyword found as a substring, and at least one share. Its results go into the strT*
		/// fields.
		/// </summary>
		private void GetGDataFen()
		{
			strTCheckUser="还未批改"; 
			for(int k=0;k<DataGridG.Items.Count;k++)  
			{
				Label objGOKAnswer=(Label)(DataGridG.Items[k].FindControl("labGOKAnswer"));
				strTOKAnswer=strTOKAnswer+objGOKAnswer.Text.Trim()+"|";
				TextBox objGAnswer=(TextBox)(DataGridG.Items[k].FindControl("txtGAnswer")); 
		
				//得分统计
				string[] strAN=objGOKAnswer.Text.Trim().Split(',');
				int total1=0;
				for(int jjj=0;jjj<strAN.Length;jjj++) 
				{
					if(strAN[jjj].Trim()=="") continue;
					total1=total1+1; 
				}
				// Prevents a division by zero when the key has no keywords.
				if(total1==0)
					total1=1; 
				double temp1=Convert.ToDouble(labGFen.Text.Trim())/total1;
				double tempfen=0.00;
				if(objGAnswer.Text.Trim()=="")
				{
					strTWriteAnswer+="未填写|";
					strTGetFen+="0|";  
				}
				else
				{
					for(int jjj=0;jjj<strAN.Length;jjj++) 
					{
						if(strAN[jjj].Trim()=="") continue;
						if(objGAnswer.Text.Trim().IndexOf(strAN[jjj].Trim())!=-1)
							tempfen=tempfen+temp1;  
					}
					strTGetFen=strTGetFen+tempfen.ToString("0.00")+"|";
					PaperSumFen=PaperSumFen+Convert.ToDouble(tempfen.ToString("0.00"));

                    string tempbstr = objGAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇");
                    tempbstr = Server.HtmlEncode(tempbstr).Replace("\n", " <br/>").Replace(" ", "&nbsp;");
                    tempbstr = Server.HtmlDecode(tempbstr);
                    strTWriteAnswer = strTWriteAnswer + tempbstr + "|";	 
				}
			}
		}
		
		
		/// <summary>
		/// Grid H is scored like grid E, with its results going into the strAN* fields.
		/// </summary>
		private void GetHDataFen()
		{
			strANCheckUser="还未批改"; 
			for(int k=0;k<DataGridH.Items.Count;k++)  
			{
				Label objHOKAnswer=(Label)(DataGridH.Items[k].FindControl("labHOKAnswer"));
				strANOKAnswer=strANOKAnswer+objHOKAnswer.Text.Trim()+"|";
				TextBox objHAnswer=(TextBox)(DataGridH.Items[k].FindControl("txtHAnswer")); 

				//得分统计 
				string[] strAN=objHOKAnswer.Text.Trim().Split(',');
				int total1=0;
				for(int jjj=0;jjj<strAN.Length;jjj++) 
				{
					if(strAN[jjj].Trim()=="") continue;
					total1=total1+1; 
				}
				// Same one-share floor as the other keyword sections.
				if(total1==0)
					total1=1; 
				double temp1=Convert.ToDouble(labHFen.Text.Trim())/total1;
				double tempfen=0.00;
				if(objHAnswer.Text.Trim()=="")
				{
					strANWriteAnswer+="未填写|";
					strANGetFen+="0|";   
				}
				else
				{
					for(int jjj=0;jjj<strAN.Length;jjj++) 
					{
						if(strAN[jjj].Trim()=="") continue;
						if(objHAnswer.Text.Trim().IndexOf(strAN[jjj].Trim())!=-1)
							tempfen=tempfen+temp1;  
					}
					strANGetFen=strANGetFen+tempfen.ToString("0.00")+"|";
					PaperSumFen=PaperSumFen+Convert.ToDouble(tempfen.ToString("0.00"));

                    string tempbstr = objHAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇");
                    tempbstr = Server.HtmlEncode(tempbstr).Replace("\n", " <br/>").Replace(" ", "&nbsp;");
                    tempbstr = Server.HtmlDecode(tempbstr);
					strANWriteAnswer=strANWriteAnswer+tempbstr+"|";	 
				}
			}
		}

		/// <summary>
		/// Attachment grid I. It first loads any earlier RubricOWrite text for this user and paper
		/// from CheckPaper and passes it to ShowUserAnswerO. It then handles one uploaded file per
		/// row and records the saved file name or, failing that, the label text.
		/// </summary>
		private void GetIDataFen()  
		{
			string oxml="";
			// The user code is placed inside a quoted SQL literal, so single quotes in it are
			// doubled.
			oxml=objFun.GetValues("select RubricOWrite from CheckPaper where UserCode='"+myUserCode.Value.Replace("'","''")+"' and PaperID="+intPaperID,"RubricOWrite");
			if(oxml.Trim()!="") ShowUserAnswerO(oxml.Trim()); //显示出来
			strOCheckUser="还未批改";
			HttpFileCollection hfc = HttpContext.Current.Request.Files;    
			for(int k=0;k<DataGridI.Items.Count;k++)//新增控制处理
			{
				string strPath="";     
				Label objIOKAnswer=(Label)(DataGridI.Items[k].FindControl("labIOKAnswer"));
				strOOKAnswer=strOOKAnswer+objIOKAnswer.Text.Trim()+"|";

				// The posted file at index k is taken to belong to grid row k, so the upload
				// inputs must appear in the same order as the rows.
				HttpPostedFile hpf1=hfc[k];  
				// Files over 2 MB (2,097,152 bytes) are refused with a script alert. strPath then
				// stays empty and the row falls back to its label text.
				if(hpf1.ContentLength>1024*1024*2)
				{
					// When myUserStyle is "Y", the message text is first passed through
					// objFun.ConvertGBBig.
					if(myUserStyle.Value=="Y")
						Response.Write("<script>alert('"+objFun.ConvertGBBig("附件文件大于2MB,无法上传")+"！')</script>");
					else
						Response.Write("<script>alert('附件文件大于2MB,无法上传！')</script>");  
				}
				else
				{
					string strexten1=""; 
					strPath=Path.GetFileName(hpf1.FileName); 
					if(strPath!="")
					{
						strexten1=Path.GetExtension(strPath);  
						string pathfilter="";
						// Blocked extensions are joined with dots. Splitting on '.' gives an empty
						// first element, and a file with no extension is refused explicitly as
						// well.
						pathfilter=".asp.exe.dll.bat.aspx.asa.asax.ascx.ashx.asmx.axd.cdx.cer.config.cs.csproj.idc.java.jsl.licx.rem.resources.resx.shtm.shtml.soap.stm.vb.vbproj.vjsproj.vsdisco.webinfo.htm.html.xhtml.svg.svgz.cshtml.vbhtml.js.svc.xamlx.xoml";
						// The extension is compared in lower case without its dot. Example:
						// "report.ASPX" becomes "aspx" and is rejected.
						string extname=strexten1.Trim().ToLower().TrimStart('.');
						if(extname=="" || Array.IndexOf(pathfilter.Split('.'),extname)>-1)
						{ 
							if(myUserStyle.Value=="Y") 
								Response.Write("<script>alert('"+objFun.ConvertGBBig("附件文件非法,无法上传")+"！')</script>");
							else
								Response.Write("<script>alert('附件文件非法,无法上传！')</script>");
							strPath="";
						}
						else
						{
							// The stored name is built from the user code, date and time parts,
							// the row index k and the original extension. Only the extension
							// survives from the uploaded name.
							strPath=myUserCode.Value+System.DateTime.Now.Year.ToString()+System.DateTime.Now.Month.ToString()+System.DateTime.Now.Day.ToString()+System.DateTime.Now.Month.ToString()+System.DateTime.Now.Hour.ToString()+System.DateTime.Now.Minute.ToString()+System.DateTime.Now.Millisecond.ToString()+k.ToString()+strexten1;    
							strPath=Path.GetFileName(strPath);
							// Saves into the PublicFile folder under the parent of the current
							// page's directory.
							hpf1.SaveAs(Server.MapPath("../")+"\\PublicFile\\"+strPath);      
						}                                          
					}   
				}
				// With no saved file, the row records the label's text. A label that is empty
				// apart from &nbsp; is recorded as 未填写.
				if(strPath.Trim()=="")
				{
					//暂时写入文本                 
					Label objIWriteAnswer=(Label)(DataGridI.Items[k].FindControl("labIWriteAnswer"));
					if(objIWriteAnswer.Text.Trim().Replace("&nbsp;","")=="")
						objIWriteAnswer.Text="未填写";
					strOWriteAnswer=strOWriteAnswer+objIWriteAnswer.Text+"|";
				}
				else            
					strOWriteAnswer=strOWriteAnswer+strPath.Trim()+"|";
				strOGetFen+=" |";
			}

		}

		/// <summary>
		/// Grid J, where each row has several '#'-separated parts compared position by position.
		/// IsCheckJRubric uses the same flag rules as grid D: empty or "N" for case-insensitive
		/// automatic marking, "Z" for case-sensitive, anything else for manual.
		/// </summary>
		private void GetJDataFen()
		{
			string softmemo=objFun.GetValues("select ParmValue from SysParmInfo where ParmMemo='IsCheckJRubric'","ParmValue").Trim();
  
			if(softmemo.Trim()=="" || softmemo.Trim()=="N"||softmemo.Trim()=="Z")
			{
				strJCheckUser="系统自动批改"; 
				if(softmemo.Trim()=="")
					softmemo="N";      
			}
			else
			{
				strJCheckUser="还未批改";  
				softmemo="Y";
			}

            for (int k = 0; k < DataGridJ.Items.Count; k++)
            {
                Label objJOKAnswer = (Label)(DataGridJ.Items[k].FindControl("labJOKAnswer"));
                strJOKAnswer = strJOKAnswer + objJOKAnswer.Text.Trim() + "|";
                TextBox objJAnswer = (TextBox)(DataGridJ.Items[k].FindControl("txtJAnswer"));
                if (objJAnswer.Text.Trim() == "")
                    strJWriteAnswer += "未填写|";
                else
                {
                    // Only the quote and '|' are replaced here, with no HTML formatting applied.
                    string tempbstr = objJAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇");
                    strJWriteAnswer = strJWriteAnswer + tempbstr + "|";
                }
                if (softmemo == "Y") //系统手动批改
                    strJGetFen += " |";
                else //系统自动批改
                {
                    if (objJAnswer.Text.Trim() == "")
                        strJGetFen += "0|";
                    else
                    {
                        int total1 = 0; double temp1 = 0.00;
                        double tempfen = 0.00;
                        // labJFen holds per-row scores separated by '_', and row k takes entry k.
                        // Each matching part earns that whole value rather than a share.
                        string wd = labJFen.Text;
                        string[] wd2 = wd.Split('_');
                        string wd1 = objJOKAnswer.Text;
                        string[] wd3 = wd1.Split('#');
                        string wd4 = objJAnswer.Text.Trim().Replace("|", "｜").Replace("'", "＇");
                        string[] wd5 = wd4.Split('#');
                        // Only positions present in both the key and the response are compared, so
                        // extra parts in either one are ignored.
                        if (wd5.Length >= wd3.Length)
                            total1 = wd3.Length;
                        else
                            total1 = wd5.Length;
                        // An empty score entry makes every part worth zero.
                        if (wd2[k].Trim() == "")
                            temp1 = 0.00;
                        else
                            temp1 = System.Convert.ToDouble(wd2[k].Trim());
                        tempfen = 0.00;
                        for (int jj = 0; jj < total1; jj++)
                        {
                            if (softmemo == "N") //不区分大小写
                            {
                                // Example: labJFen "2_3" gives row 1 the value 3. The key "a#b"
                                // against the response "A#c" in mode "N" matches only the first
                                // part, giving 3.00.
                                if (wd3[jj].Trim().ToUpper() != "" && wd5[jj].ToUpper().Trim() == wd3[jj].Trim().ToUpper())
                                    tempfen = tempfen + temp1;
                            }
                            else //区分大小写
                            {
                                // In "Z" mode the parts must match exactly in case. Empty key
                                // positions never earn points in either mode.
                                if (wd3[jj].Trim() != "" && wd5[jj].Trim() == wd3[jj].Trim())
                                    tempfen = tempfen + temp1;
                            }
                        }
                        strJGetFen = strJGetFen + tempfen.ToString("0.00") + "|";
                        PaperSumFen = PaperSumFen + Convert.ToDouble(tempfen.ToString("0.00"));
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Runs InitializeComponent before base.OnInit, so the designer-wired handlers are in place
        /// when the Init event is raised.
        /// </summary>
        override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
    }
}
