/*
 * Shows one study plan chosen by the ID query value. Page_Load parses the ID, and on the first
 * request LoadInfo fills the labels from StudyPlanInfo. It then looks up the name of the linked
 * study document in BookInfo or LessionInfo, depending on the plan's type.
 */
namespace RalvoRa.Persion 
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;

	public class ShowStudyPlanInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label labTip;
		protected System.Web.UI.WebControls.Label labName;
		protected System.Web.UI.WebControls.Label labMemo;
		protected System.Web.UI.WebControls.Label labType;
		protected System.Web.UI.WebControls.Label labDoc;
		protected System.Web.UI.WebControls.Label labTime;
		protected System.Web.UI.WebControls.Label labStartEndTime;
		protected System.Web.UI.WebControls.Label labUser;
		protected System.Web.UI.WebControls.ImageButton ImgButClose;
		//调用数据处理类
		private	PublicFun ObjFun=new PublicFun();
		/// <summary>
		/// Kept as an int, so only a parsed number is concatenated into the SQL text.
		/// </summary>
		private int strID=0;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing ID makes ToString throw NullReferenceException, and a non-numeric one
			// makes ToInt32 throw FormatException.
			strID=System.Convert.ToInt32(Request["ID"].ToString()) ;
			if(!IsPostBack)
			{
				LoadInfo();
			}												

		}

		private void LoadInfo()
		{
			
			SqlConnection myConn111=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["strConn"]);
			myConn111.Open();
			SqlCommand myComm111=new SqlCommand("select PlanName,PlanMemo,StudyUserCode,StudyUserName,StudyType,StudyDocID,StudyLongTime,PlanStartTime,PlanEndTime from StudyPlanInfo where ID=" + strID,myConn111);
			SqlDataReader objRecord;
			objRecord=myComm111.ExecuteReader(CommandBehavior.Default);
			if(objRecord.Read())
			{
				labTime.Text=objRecord["StudyLongTime"].ToString();
				labStartEndTime.Text=objRecord["PlanStartTime"].ToString()+"—"+objRecord["PlanEndTime"].ToString() ;
				// Substring(1) drops the first character of the stored name; an empty name throws
				// ArgumentOutOfRangeException.
				labUser.Text=objRecord["StudyUserName"].ToString().Substring(1);
				labMemo.Text=objRecord["PlanMemo"].ToString();
				labName.Text=objRecord["PlanName"].ToString() ;
				// Type "A" takes the document name from BookInfo.SubjectName; any other type,
				// including an empty one, takes it from LessionInfo.LessionName. Either lookup
				// uses the StudyDocID from the plan row.
				if(objRecord["StudyType"].ToString()=="A")
				{
					labType.Text="电子教材";
					labDoc.Text=ObjFun.GetValues("select SubjectName from BookInfo where ID=" + objRecord["StudyDocID"].ToString(),"SubjectName");
				}
				else
				{
					labType.Text="电子课件";
					labDoc.Text=ObjFun.GetValues("select LessionName from LessionInfo where ID=" + objRecord["StudyDocID"].ToString(),"LessionName");

				}
			}
			// Closes the reader before the connection; the command and connection are released
			// only when no exception came earlier.
			objRecord.Close();
			myComm111.Dispose();
			myConn111.Close();
			myConn111.Dispose();

		}

	
		#region Web 窗体设计器生成的代码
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
