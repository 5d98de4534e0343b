/*
 * Declares the server controls of an ASP.NET Web Forms exam page, so the page's code can read and
 * write them. These cover the exam and the candidate's details, ten lettered sections (A to J) and
 * hidden inputs that carry values between the browser and the server. Each section has its own
 * title label, "Fen" label, DataGrid, RubricList ID label and matching hidden RubricList ID input.
 */
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;

namespace RalvoRa.LineStudyExam {
	public partial class JoinExam : System.Web.UI.Page
	{
		/// <summary>
		/// ASP.NET fills each protected field from the markup control whose ID matches the field
		/// name exactly. If a field is renamed without also changing the markup ID, the field stays
		/// null, and code that uses it throws NullReferenceException.
		/// </summary>
		protected System.Web.UI.WebControls.Label labExamName;
		protected System.Web.UI.WebControls.Label labPaperStatus;
		protected System.Web.UI.WebControls.Label labSubject;
		protected System.Web.UI.WebControls.Label labFen;
		protected System.Web.UI.WebControls.Label labTime;
		protected System.Web.UI.WebControls.Label labDTitle;
		protected System.Web.UI.WebControls.DataGrid DataGridD;
		protected System.Web.UI.WebControls.Label labBTitle;
		protected System.Web.UI.WebControls.DataGrid DataGridB;
		protected System.Web.UI.WebControls.Label labFTitle;
		protected System.Web.UI.WebControls.DataGrid DataGridF;
		protected System.Web.UI.WebControls.Label labATitle;
		protected System.Web.UI.WebControls.DataGrid DataGridA;
		protected System.Web.UI.WebControls.Label labCTitle;
		protected System.Web.UI.WebControls.Label labSubjectTip;
		protected System.Web.UI.WebControls.Label labFenTip;
		protected System.Web.UI.WebControls.Label labTimeTip;
		protected System.Web.UI.WebControls.Label labETitle;
		protected System.Web.UI.WebControls.DataGrid DataGridE;
		protected System.Web.UI.WebControls.Label labGTitle;
		protected System.Web.UI.WebControls.DataGrid DataGridG;
		protected System.Web.UI.WebControls.Label labHTitle;
		protected System.Web.UI.WebControls.DataGrid DataGridH;
		protected System.Web.UI.WebControls.DataGrid DataGridC;
		protected System.Web.UI.WebControls.Label labAFen;
		protected System.Web.UI.WebControls.Label labBFen;
		protected System.Web.UI.WebControls.Label labCFen;
		protected System.Web.UI.WebControls.Label labDFen;
		protected System.Web.UI.WebControls.Label labEFen;
		protected System.Web.UI.WebControls.Label labFFen;
		protected System.Web.UI.WebControls.Label labGFen;
		protected System.Web.UI.WebControls.Label labHFen;
		/// <summary>
		/// Hidden input values come back with every form post as strings and can be changed by
		/// client script. Code that reads these time fields should therefore expect empty or
		/// malformed text rather than assume a valid number or date.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden StartTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden EndTime;	
		protected System.Web.UI.HtmlControls.HtmlInputHidden SumTime;
		protected System.Web.UI.WebControls.Label labCheckRubricInfo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideEnter;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtCheckID;
		protected System.Web.UI.WebControls.Label labRubricTypeFind;
		/// <summary>
		/// Like the other hidden inputs, this field's Value is posted back as plain text, so any
		/// parsing of it has to tolerate blank input.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden RndSaveTime;
		protected System.Web.UI.WebControls.Image ImageUser;
		protected System.Web.UI.WebControls.Label labShowUserCode;
		protected System.Web.UI.WebControls.Label labShowUserName;
		protected System.Web.UI.WebControls.Label labShowUserSex;
		protected System.Web.UI.WebControls.Label labShowDeptName;
		protected System.Web.UI.WebControls.Label labITitle;
		protected System.Web.UI.WebControls.Label labIFen;
		protected System.Web.UI.WebControls.DataGrid DataGridI;
		protected System.Web.UI.WebControls.Label labJTitle;
		protected System.Web.UI.WebControls.Label labJFen;
		protected System.Web.UI.WebControls.DataGrid DataGridJ;
		/// <summary>
		/// These three focus fields are hidden inputs, so their state survives a postback only
		/// through the posted form.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideFocusCmd;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideFocusX;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideFocus;
		/// <summary>
		/// Label text is kept in view state, while the hidden RubricList ID inputs below are read
		/// from the posted form. Each lettered section has one of each, so a change to one letter's
		/// ID handling must be made to both forms of that letter.
		/// </summary>
		protected System.Web.UI.WebControls.Label labRubricListBID;
		protected System.Web.UI.WebControls.Label labRubricListAID;
		protected System.Web.UI.WebControls.Label labRubricListCID;
		protected System.Web.UI.WebControls.Label labRubricListDID;
		protected System.Web.UI.WebControls.Label labRubricListEID;
		protected System.Web.UI.WebControls.Label labRubricListFID;
		protected System.Web.UI.WebControls.Label labRubricListGID;
		protected System.Web.UI.WebControls.Label labRubricListHID;
		protected System.Web.UI.WebControls.Label labRubricListIID;
		protected System.Web.UI.WebControls.Label labRubricListJID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtJRubricListID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHideComm;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtARubricListID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtBRubricListID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtCRubricListID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtDRubricListID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtERubricListID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtFRubricListID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtGRubricListID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtHRubricListID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtIRubricListID;
	}
}
