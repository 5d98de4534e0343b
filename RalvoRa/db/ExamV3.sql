-- ExamV3: database of the RalvoRa online exam system, as a plain T-SQL script.
-- "RESTORE DATABASE [x] FROM DISK='.../ExamV3'" on the SQL Server stand-in runs this file.
-- Part 1: tables (alphabetical), built from every table and column the code-behind SQL names.
-- Part 2: seed rows a first start needs. Part 3 (end of file): the menu rows of the shell.
-- Identity columns number the seed rows 1,2,3 in insert order; later rows refer to those numbers.

-- BookInfo: 教材/课程书目 (study books: StudyInfo subject list)
CREATE TABLE BookInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  SubjectName nvarchar(100) NULL,
  DocMemo ntext NULL,
  SubjectTypeID int NULL,
  SortInfo int NULL,
  SubjectNumber nvarchar(50) NULL,
  InputUnit nvarchar(200) NULL,
  InputTime datetime NULL,
  InputUser nvarchar(50) NULL,
  MainCheckUser nvarchar(100) NULL,
  ReCheckUser nvarchar(100) NULL,
  PageDisaUser nvarchar(100) NULL,
  KeyWork nvarchar(200) NULL,
  PageNum int NULL,
  ZiNum int NULL,
  OtherMemo ntext NULL,
  EditUserCode ntext NULL
);

-- BookItem: 教材章节 (chapters of a BookInfo book)
CREATE TABLE BookItem (
  ID int IDENTITY(1,1) PRIMARY KEY,
  ItemName nvarchar(200) NULL,
  UPID int NULL,
  SubjectID int NULL,
  SortInfo int NULL,
  ItemContent ntext NULL
);

-- CheckPaper: 考试答卷与批改 (an examinee's answers, per-question scores and checkers per paper)
CREATE TABLE CheckPaper (
  ID int IDENTITY(1,1) PRIMARY KEY,
  RubricSWrite ntext NULL,
  UserCode nvarchar(50) NULL,
  PaperID int NULL,
  RubricSFen ntext NULL,
  CheckUserS nvarchar(50) NULL,
  RubricDWrite ntext NULL,
  RubricDFen ntext NULL,
  CheckUserD nvarchar(50) NULL,
  RubricBWrite ntext NULL,
  RubricBFen ntext NULL,
  CheckUserB nvarchar(50) NULL,
  RubricFWrite ntext NULL,
  RubricFFen ntext NULL,
  CheckUserF nvarchar(50) NULL,
  RubricAWrite ntext NULL,
  RubricAFen ntext NULL,
  CheckUserA nvarchar(50) NULL,
  RubricCWrite ntext NULL,
  RubricCFen ntext NULL,
  CheckUserC nvarchar(50) NULL,
  RubricTWrite ntext NULL,
  RubricTFen ntext NULL,
  CheckUserT nvarchar(50) NULL,
  RubricANWrite ntext NULL,
  RubricANFen ntext NULL,
  CheckUserAN nvarchar(50) NULL,
  RubricOWrite ntext NULL,
  RubricOFen ntext NULL,
  CheckUserO nvarchar(50) NULL,
  RubricJWrite ntext NULL,
  RubricJFen ntext NULL,
  CheckUserJ nvarchar(50) NULL,
  RubricSOK ntext NULL,
  RubricDOK ntext NULL,
  RubricBOK ntext NULL,
  RubricFOK ntext NULL,
  RubricAOK ntext NULL,
  RubricCOK ntext NULL,
  RubricTOK ntext NULL,
  RubricANOK ntext NULL,
  RubricOOK ntext NULL,
  RubricJOK ntext NULL,
  CheckStatus nvarchar(10) NULL,
  LastCheckUser nvarchar(50) NULL,
  RubricUserAFen ntext NULL,
  RubricUserTFen ntext NULL,
  RubricUserAnFen ntext NULL
);

-- ChildMenu: 子菜单 (menu items under a MainMenu group; URL relative to the site root)
CREATE TABLE ChildMenu (
  ID int IDENTITY(1,1) PRIMARY KEY,
  MenuTitle nvarchar(100) NULL,
  MenuURL nvarchar(300) NULL,
  TrgetFlag nvarchar(10) NULL DEFAULT '0',
  UPID int NULL,
  IsHide nvarchar(10) NULL DEFAULT 'N',
  MenuSort int NULL DEFAULT 0,
  MenuICO nvarchar(200) NULL
);

-- CombSendInfo: 手机短信发送记录 (SMS queue)
CREATE TABLE CombSendInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  GetUserName nvarchar(50) NULL,
  GetInfoNumber nvarchar(50) NULL,
  GetInfoTxt nvarchar(1000) NULL,
  SendTime datetime NULL,
  SMSType nvarchar(10) NULL,
  SendUserCode nvarchar(50) NULL,
  Flag nvarchar(10) NULL
);

-- DCItem: 在线调查题目 (items of an OnlineDC survey)
CREATE TABLE DCItem (
  ID int IDENTITY(1,1) PRIMARY KEY,
  DCID int NULL,
  ItemTitle nvarchar(500) NULL,
  ItemInfo ntext NULL,
  IsSing nvarchar(10) NULL
);

-- DCUser: 在线调查投票记录 (answers of users to a survey)
CREATE TABLE DCUser (
  ID int IDENTITY(1,1) PRIMARY KEY,
  DCID int NULL,
  ChooseUserCode nvarchar(50) NULL,
  ChooseIP nvarchar(50) NULL,
  ItemID int NULL,
  ChooseValue nvarchar(1000) NULL,
  ChooseUserName nvarchar(50) NULL
);

-- DeptInfo: 部门/单位 (departments, tree by UPID)
CREATE TABLE DeptInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  DeptName nvarchar(100) NULL,
  UPID int NULL,
  SortInfo int NULL
);

-- ExamRubricInfo: 归档试题 (archived copies of RubricInfo rows used by archived papers)
CREATE TABLE ExamRubricInfo (
  ID int NULL,
  SubjectID int NULL,
  RubricType nvarchar(10) NULL,
  RubricTitle ntext NULL,
  OptionAnswer ntext NULL,
  RubricFileName nvarchar(200) NULL,
  VodFileName nvarchar(200) NULL,
  OKAnswer ntext NULL,
  OKMemo ntext NULL,
  LoreName nvarchar(100) NULL,
  Difficulty nvarchar(10) NULL,
  IsShare nvarchar(10) NULL,
  IsCheck nvarchar(10) NULL,
  Flag nvarchar(10) NULL,
  IsUse nvarchar(10) NULL,
  RndNumber int NULL,
  CreatTime datetime NULL,
  CreatNumberNO nvarchar(50) NULL,
  IsDel nvarchar(10) NULL
);

-- ExamUser: 考生考试记录 (examinee assignment and result per paper)
CREATE TABLE ExamUser (
  ID int IDENTITY(1,1) PRIMARY KEY,
  ExamType nvarchar(10) NULL,
  Flag nvarchar(10) NULL,
  IsSave nvarchar(10) NULL DEFAULT '0',
  PaperID int NULL,
  UserCode nvarchar(50) NULL,
  ExamName nvarchar(100) NULL,
  Subject nvarchar(100) NULL,
  GetCountFen float NULL DEFAULT 0,
  StartTime nvarchar(50) NULL,
  EndTime nvarchar(50) NULL,
  LastDate datetime NULL,
  LoginIP nvarchar(50) NULL,
  JoinExamNum int NULL DEFAULT 0,
  GetOldCountFen float NULL DEFAULT 0
);

-- ForumList: 论坛帖子 (forum posts and replies)
CREATE TABLE ForumList (
  ID int IDENTITY(1,1) PRIMARY KEY,
  TitleInfo nvarchar(200) NULL,
  TypeID int NULL,
  UPID int NULL,
  Flag nvarchar(10) NULL,
  UpdateTime datetime NULL DEFAULT getdate(),
  ReadNum int NULL DEFAULT 0,
  UserImg nvarchar(200) NULL,
  InputUser nvarchar(50) NULL,
  ContentInfo ntext NULL
);

-- ForumType: 论坛版块 (forum boards)
CREATE TABLE ForumType (
  ID int IDENTITY(1,1) PRIMARY KEY,
  IsAnony nvarchar(10) NULL,
  TypeName nvarchar(100) NULL,
  TypeInfo nvarchar(1000) NULL,
  Manager ntext NULL,
  TipInfo nvarchar(1000) NULL,
  InputUser nvarchar(50) NULL
);

-- GradeArchiveFile: 成绩归档 (archived exam results with answers)
CREATE TABLE GradeArchiveFile (
  ID int IDENTITY(1,1) PRIMARY KEY,
  FolderID int NULL,
  UserCode nvarchar(50) NULL,
  UserName nvarchar(50) NULL,
  ExamName nvarchar(100) NULL,
  SubjectName nvarchar(100) NULL,
  GetCountFen float NULL,
  Flag nvarchar(10) NULL,
  PaperFen float NULL,
  GetOldCountFen float NULL,
  InputTime datetime NULL,
  LastDate datetime NULL,
  PaperDiff nvarchar(50) NULL,
  RubricDist nvarchar(1000) NULL,
  FenDist nvarchar(1000) NULL,
  LoreDist nvarchar(2000) NULL,
  MemoDist nvarchar(2000) NULL,
  ExamTime int NULL,
  StartTime nvarchar(50) NULL,
  EndTime nvarchar(50) NULL,
  RubricS ntext NULL,
  RubricD ntext NULL,
  RubricB ntext NULL,
  RubricF ntext NULL,
  RubricA ntext NULL,
  RubricC ntext NULL,
  RubricT ntext NULL,
  RubricAN ntext NULL,
  RubricO ntext NULL,
  SortInfo ntext NULL,
  RubricSWrite ntext NULL,
  RubricSOK ntext NULL,
  RubricSFen ntext NULL,
  RubricDWrite ntext NULL,
  RubricDOK ntext NULL,
  RubricDFen ntext NULL,
  RubricBWrite ntext NULL,
  RubricBOK ntext NULL,
  RubricBFen ntext NULL,
  RubricFWrite ntext NULL,
  RubricFOK ntext NULL,
  RubricFFen ntext NULL,
  RubricAWrite ntext NULL,
  RubricAOK ntext NULL,
  RubricAFen ntext NULL,
  RubricCWrite ntext NULL,
  RubricCOK ntext NULL,
  RubricCFen ntext NULL,
  RubricTWrite ntext NULL,
  RubricTOK ntext NULL,
  RubricTFen ntext NULL,
  RubricANWrite ntext NULL,
  RubricANOK ntext NULL,
  RubricANFen ntext NULL,
  RubricOWrite ntext NULL,
  RubricOOK ntext NULL,
  RubricOFen ntext NULL,
  CheckUserS nvarchar(50) NULL,
  CheckUserD nvarchar(50) NULL,
  CheckUserB nvarchar(50) NULL,
  CheckUserF nvarchar(50) NULL,
  CheckUserA nvarchar(50) NULL,
  CheckUserC nvarchar(50) NULL,
  CheckUserT nvarchar(50) NULL,
  CheckUserAN nvarchar(50) NULL,
  CheckUserO nvarchar(50) NULL,
  InputUser nvarchar(50) NULL,
  RubricJ ntext NULL,
  RubricJWrite ntext NULL,
  RubricJOK ntext NULL,
  RubricJFen ntext NULL,
  CheckUserJ nvarchar(50) NULL,
  RubricUserAFen ntext NULL,
  RubricUserTFen ntext NULL,
  RubricUserAnFen ntext NULL
);

-- GradeFolder: 成绩归档文件夹 (folders of archived grades)
CREATE TABLE GradeFolder (
  ID int IDENTITY(1,1) PRIMARY KEY,
  FolderName nvarchar(100) NULL,
  UPID int NULL,
  EditUserCode ntext NULL,
  FolderNumber nvarchar(50) NULL,
  BrowUserCode ntext NULL,
  BrowUserName ntext NULL,
  EditUserName ntext NULL,
  InputUser nvarchar(50) NULL,
  InputTime datetime NULL
);

-- GradeReule: 评分等级标准 (grade bands per paper; PaperID=0 = system default)
CREATE TABLE GradeReule (
  ID int IDENTITY(1,1) PRIMARY KEY,
  StudyFen int NULL,
  PaperID int NULL,
  MinValue float NULL,
  MaxValue float NULL,
  StandFlag nvarchar(10) NULL,
  ReuleName nvarchar(50) NULL
);

-- ItemInfo: 学习资料内容 (study material items, with files)
CREATE TABLE ItemInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  ItemID int NULL,
  TitleInfo nvarchar(200) NULL,
  ContentInfo ntext NULL,
  ItemFileName nvarchar(200) NULL,
  TextFileName nvarchar(200) NULL,
  VodFileName nvarchar(200) NULL,
  ReadNum int NULL DEFAULT 0,
  InputMan nvarchar(50) NULL,
  InputTime datetime NULL
);

-- JoinExamTemp: 参考人员模板 (saved lists of exam participants)
CREATE TABLE JoinExamTemp (
  ID int IDENTITY(1,1) PRIMARY KEY,
  TemplateName nvarchar(100) NULL,
  DeptDist ntext NULL,
  UserDist ntext NULL,
  JoinUserCount int NULL,
  InputMan nvarchar(50) NULL,
  InputTime datetime NULL
);

-- LessionInfo: 课件信息 (courseware)
CREATE TABLE LessionInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  LessionTypeID int NULL,
  LessionName nvarchar(200) NULL,
  SortInfo int NULL,
  InputUnit nvarchar(200) NULL,
  DoUser nvarchar(100) NULL,
  MainCheckUser nvarchar(100) NULL,
  KeyWord nvarchar(200) NULL,
  DocMemo ntext NULL,
  OtherMemo ntext NULL,
  EditUserCode ntext NULL,
  LessionLoadFile nvarchar(200) NULL,
  LessionCustFile nvarchar(200) NULL
);

-- MainMenu: 主菜单 (menu groups of the shell; Flag A = examinee group)
CREATE TABLE MainMenu (
  ID int IDENTITY(1,1) PRIMARY KEY,
  MenuTitle nvarchar(100) NULL,
  MenuLength int NULL DEFAULT 0,
  Flag nvarchar(10) NULL,
  IsHide nvarchar(10) NULL DEFAULT 'N',
  MenuSort int NULL DEFAULT 0,
  MenuICO nvarchar(200) NULL
);

-- MemberLevel: 会员等级 (member levels and point deduction rules)
CREATE TABLE MemberLevel (
  ID int IDENTITY(1,1) PRIMARY KEY,
  RemoveValue int NULL DEFAULT 0,
  LevelRemove nvarchar(10) NULL,
  LevelName nvarchar(50) NULL,
  LevelFen int NULL DEFAULT 0
);

-- NewsForum: 新闻评论 (comments on news)
CREATE TABLE NewsForum (
  ID int IDENTITY(1,1) PRIMARY KEY,
  NewsID int NULL,
  ContentInfo ntext NULL,
  InputUser nvarchar(50) NULL,
  InputTime datetime NULL DEFAULT getdate()
);

-- NewsInfo: 新闻公告 (news / notices)
CREATE TABLE NewsInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  TitleInfo nvarchar(200) NULL,
  IsCheck nvarchar(10) NULL,
  BrowUserCode ntext NULL,
  IsTop nvarchar(10) NULL,
  ContentInfo ntext NULL,
  FileName nvarchar(200) NULL,
  BrowUserName ntext NULL,
  Flag nvarchar(10) NULL,
  InputUser nvarchar(50) NULL,
  BrowNum int NULL DEFAULT 0,
  InputTime datetime NULL DEFAULT getdate(),
  ReadUser ntext NULL
);

-- OnlineDC: 在线调查 (online surveys)
CREATE TABLE OnlineDC (
  ID int IDENTITY(1,1) PRIMARY KEY,
  Status nvarchar(10) NULL,
  EndTime datetime NULL,
  TitleInfo nvarchar(200) NULL,
  CreatUser nvarchar(50) NULL,
  CreatTime datetime NULL DEFAULT getdate(),
  DCUserCode ntext NULL,
  DCUserName ntext NULL,
  IsAnyUser nvarchar(10) NULL,
  IsLook nvarchar(10) NULL,
  IsIP nvarchar(10) NULL
);

-- OnlineQuest: 在线问卷 (old poll table, read by the portal WebForm1)
CREATE TABLE OnlineQuest (
  ID int IDENTITY(1,1) PRIMARY KEY,
  TitleInfo nvarchar(200) NULL,
  Status nvarchar(10) NULL,
  IsAllLook nvarchar(10) NULL,
  InputUser nvarchar(50) NULL,
  EndTime datetime NULL,
  CreatUser nvarchar(50) NULL,
  CreatTime datetime NULL
);

-- PaperData: 考生试卷题目 (question ID lists per examinee and paper)
CREATE TABLE PaperData (
  ID int IDENTITY(1,1) PRIMARY KEY,
  PaperID int NULL,
  UserCode nvarchar(50) NULL,
  RubricS ntext NULL,
  RubricD ntext NULL,
  RubricB ntext NULL,
  RubricF ntext NULL,
  RubricA ntext NULL,
  RubricC ntext NULL,
  RubricT ntext NULL,
  RubricAN ntext NULL,
  RubricO ntext NULL,
  RubricJ ntext NULL,
  SortInfo ntext NULL
);

-- PaperDataTmp: 试卷题目模板 (question ID lists of a paper before assignment)
CREATE TABLE PaperDataTmp (
  ID int IDENTITY(1,1) PRIMARY KEY,
  PaperID int NULL,
  RubricS ntext NULL,
  RubricD ntext NULL,
  RubricB ntext NULL,
  RubricF ntext NULL,
  RubricA ntext NULL,
  RubricC ntext NULL,
  RubricT ntext NULL,
  RubricAN ntext NULL,
  RubricO ntext NULL,
  RubricJ ntext NULL
);

-- PaperInfo: 试卷信息 (exam papers)
CREATE TABLE PaperInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  StudyPlanID int NULL,
  OutPutType nvarchar(10) NULL,
  SubjectName nvarchar(100) NULL,
  ExamName nvarchar(100) NULL,
  PaperFen float NULL,
  ExamTime int NULL,
  PaperStartTime datetime NULL,
  PaperEndTime datetime NULL,
  IsCheck nvarchar(10) NULL,
  PaperStatus nvarchar(10) NULL,
  RubricTypeName nvarchar(1000) NULL,
  LastJoin nvarchar(10) NULL,
  MemberFen int NULL DEFAULT 0,
  Flag nvarchar(10) NULL,
  RubricDist nvarchar(1000) NULL,
  FenDist nvarchar(1000) NULL,
  MemoDist nvarchar(2000) NULL,
  InputMan nvarchar(50) NULL,
  PaperDiff nvarchar(50) NULL,
  LoreDist nvarchar(2000) NULL,
  CheckMan nvarchar(50) NULL,
  InputTime datetime NULL
);

-- PaperRule: 组卷规则 (paper generation rules)
CREATE TABLE PaperRule (
  ID int IDENTITY(1,1) PRIMARY KEY,
  PaperID int NULL,
  RuleValue nvarchar(200) NULL,
  GetNum int NULL,
  RubricType nvarchar(10) NULL,
  RuleName nvarchar(200) NULL,
  RuleCust nvarchar(200) NULL,
  RuleType nvarchar(10) NULL,
  GetPercNum float NULL
);

-- RacingSetInfo: 竞赛设置 (quiz contest levels)
CREATE TABLE RacingSetInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  RacingName nvarchar(50) NULL,
  RacingNum int NULL,
  RacingOK int NULL,
  RacingTime int NULL,
  RacingFen int NULL
);

-- Restrict: 访问限制 (IP ranges Flag A, forbidden time windows Flag B; empty = no limit)
CREATE TABLE [Restrict] (
  ID int IDENTITY(1,1) PRIMARY KEY,
  Flag nvarchar(10) NULL,
  StartSet nvarchar(50) NULL,
  EndSet nvarchar(50) NULL
);

-- RubricInfo: 题库 (question bank)
CREATE TABLE RubricInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  SubjectID int NULL,
  RubricFileName nvarchar(200) NULL,
  VodFileName nvarchar(200) NULL,
  OptionAnswer ntext NULL,
  OKAnswer ntext NULL,
  RubricType nvarchar(10) NULL,
  RubricTitle ntext NULL,
  LoreName nvarchar(100) NULL,
  Difficulty nvarchar(10) NULL,
  IsShare nvarchar(10) NULL,
  IsCheck nvarchar(10) NULL,
  Flag nvarchar(10) NULL,
  IsUse nvarchar(10) NULL,
  OKMemo ntext NULL,
  CreatNumberNO nvarchar(50) NULL,
  IsDel nvarchar(10) NULL DEFAULT 'N',
  CreatTime datetime NULL,
  RndNumber int NULL DEFAULT 0
);

-- StudyHistory: 练习记录 (per-user practice history per subject and knowledge point)
CREATE TABLE StudyHistory (
  ID int IDENTITY(1,1) PRIMARY KEY,
  RubricYS ntext NULL,
  UserCode nvarchar(50) NULL,
  SubjectID int NULL,
  LoreName nvarchar(100) NULL,
  RubricNS ntext NULL,
  RubricYD ntext NULL,
  RubricND ntext NULL,
  RubricYB ntext NULL,
  RubricNB ntext NULL,
  RubricYF ntext NULL,
  RubricNF ntext NULL,
  RubricYA ntext NULL,
  RubricNA ntext NULL,
  RubricYC ntext NULL,
  RubricNC ntext NULL,
  RubricYT ntext NULL,
  RubricNT ntext NULL,
  RubricYAN ntext NULL,
  RubricNAN ntext NULL,
  RubricCountYS ntext NULL,
  RubricCountNS ntext NULL,
  RubricCountYD ntext NULL,
  RubricCountYB ntext NULL,
  RubricCountNB ntext NULL,
  RubricCountND ntext NULL,
  RubricCountYF ntext NULL,
  RubricCountNF ntext NULL,
  RubricCountYA ntext NULL,
  RubricCountNA ntext NULL,
  RubricCountYC ntext NULL,
  RubricCountNC ntext NULL,
  RubricCountYT ntext NULL,
  RubricCountNT ntext NULL,
  RubricCountYAN ntext NULL,
  RubricCountNAN ntext NULL
);

-- StudyPlanInfo: 学习任务 (study plans)
CREATE TABLE StudyPlanInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  StudyLongTime float NULL,
  PlanStartTime datetime NULL,
  PlanEndTime datetime NULL,
  StudyDocID int NULL,
  StudyType nvarchar(10) NULL,
  PlanName nvarchar(200) NULL,
  InputTime datetime NULL,
  InputMan nvarchar(50) NULL,
  StudyFen int NULL,
  PlanMemo ntext NULL,
  StudyUserCode ntext NULL,
  StudyUserName ntext NULL,
  IsCheck nvarchar(10) NULL,
  CheckMan nvarchar(50) NULL
);

-- StudyUser: 学习任务人员 (users assigned to study plans, time spent)
CREATE TABLE StudyUser (
  ID int IDENTITY(1,1) PRIMARY KEY,
  CountTime float NULL DEFAULT 0,
  UserCode nvarchar(50) NULL,
  PlanID int NULL,
  LoginIP nvarchar(50) NULL,
  LastDate datetime NULL,
  PlanName nvarchar(200) NULL
);

-- SubjectInfo: 科目 (subjects; knowledge points are SysParmInfo rows ParmMemo=LoreInfo)
CREATE TABLE SubjectInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  SubjectName nvarchar(100) NULL,
  BrowUserCode ntext NULL,
  EditUserCode ntext NULL,
  EditUserName ntext NULL,
  BrowUserName ntext NULL,
  CreatUserName nvarchar(50) NULL,
  CreatTime datetime NULL
);

-- SubjectItem: 科目章节 (subject chapters)
CREATE TABLE SubjectItem (
  ID int IDENTITY(1,1) PRIMARY KEY,
  SubjectID int NULL,
  ItemName nvarchar(200) NULL,
  InputUser nvarchar(50) NULL,
  UPID int NULL,
  InputTime datetime NULL
);

-- SysInfo: 系统信息 (one row: logo, copyright image, exam notice text)
CREATE TABLE SysInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  ExamEemo ntext NULL,
  SysLog image NULL,
  SysCopyRight image NULL
);

-- SysLogInfo: 系统日志 (system log)
CREATE TABLE SysLogInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  LogDisp nvarchar(1000) NULL,
  EditUser nvarchar(50) NULL,
  EditDate datetime NULL
);

-- SysParmInfo: 系统参数 (settings, job titles, question type names, knowledge points, keyed by ParmMemo)
CREATE TABLE SysParmInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  ParmValue nvarchar(200) NULL,
  ParmMemo nvarchar(50) NULL,
  ParmName nvarchar(200) NULL
);

-- SysTip: 系统提示/消息 (notices to users)
CREATE TABLE SysTip (
  ID int IDENTITY(1,1) PRIMARY KEY,
  GetNumber nvarchar(50) NULL,
  FormTable nvarchar(50) NULL,
  FormID int NULL,
  InfoTitle nvarchar(200) NULL,
  InfoURL nvarchar(300) NULL,
  FormType nvarchar(10) NULL DEFAULT 'B',
  InfoContent ntext NULL,
  InputTime datetime NULL,
  Flag nvarchar(10) NULL DEFAULT 'A',
  SendNumber nvarchar(50) NULL
);

-- TemplatePaper: 试卷模板 (paper templates)
CREATE TABLE TemplatePaper (
  ID int IDENTITY(1,1) PRIMARY KEY,
  TemplateName nvarchar(100) NULL,
  PaperSumFen float NULL,
  Difficult nvarchar(50) NULL,
  RubricDist nvarchar(1000) NULL,
  FenDist nvarchar(1000) NULL,
  MemoDist nvarchar(2000) NULL,
  ExamTime int NULL,
  InputMan nvarchar(50) NULL,
  InputTime datetime NULL
);

-- TypeList: 分类树 (category trees, kind in Flag)
CREATE TABLE TypeList (
  ID int IDENTITY(1,1) PRIMARY KEY,
  TypeName nvarchar(100) NULL,
  Flag nvarchar(10) NULL,
  UPID int NULL,
  InputUser nvarchar(50) NULL,
  BrowUserCode ntext NULL,
  EditUserCode ntext NULL,
  BrowUserName ntext NULL,
  EditUserName ntext NULL,
  InputTime datetime NULL,
  InputDeptID int NULL
);

-- UserGroup: 用户组 (user groups)
CREATE TABLE UserGroup (
  ID int IDENTITY(1,1) PRIMARY KEY,
  UserName ntext NULL,
  UserCode ntext NULL,
  GroupName nvarchar(100) NULL,
  EditUser nvarchar(50) NULL,
  EditDate datetime NULL
);

-- UserInfo: 用户 (users; UserLevel A examinee, B teacher, C administrator)
CREATE TABLE UserInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  UserName nvarchar(50) NULL,
  UserCode nvarchar(50) NULL,
  UserLevel nvarchar(10) NULL DEFAULT 'A',
  HandCombNO nvarchar(50) NULL,
  DeptID int NULL,
  Worker nvarchar(50) NULL,
  UserPwd nvarchar(50) NULL,
  SysManager nvarchar(10) NULL DEFAULT 'N',
  UserFen int NULL DEFAULT 0,
  UpdateTime datetime NULL DEFAULT getdate(),
  UserMember int NULL DEFAULT 1,
  Flag nvarchar(10) NULL DEFAULT 'A',
  UserSex nvarchar(10) NULL,
  StyleInfo nvarchar(10) NULL DEFAULT 'N',
  UserPhoto nvarchar(200) NULL,
  InputUnit datetime NULL,
  RacingFen int NULL DEFAULT 0,
  UserAge int NULL,
  UserGW nvarchar(50) NULL
);

-- UserPower: 用户权限 (one row per user, Y/N per power)
CREATE TABLE UserPower (
  ID int IDENTITY(1,1) PRIMARY KEY,
  UserCode nvarchar(50) NULL,
  LookPaper char(1) NULL DEFAULT 'N',
  ManagRubric char(1) NULL DEFAULT 'N',
  AddText char(1) NULL DEFAULT 'N',
  ManagText char(1) NULL DEFAULT 'N',
  AddRubric char(1) NULL DEFAULT 'N',
  CheckRubric char(1) NULL DEFAULT 'N',
  AddPaper char(1) NULL DEFAULT 'N',
  ManagSubject char(1) NULL DEFAULT 'N',
  ManagPaper char(1) NULL DEFAULT 'N',
  ManagRacing char(1) NULL DEFAULT 'N',
  AddNews char(1) NULL DEFAULT 'N',
  ManagNews char(1) NULL DEFAULT 'N',
  ManagForum char(1) NULL DEFAULT 'N',
  AddForum char(1) NULL DEFAULT 'N',
  ManagPoll char(1) NULL DEFAULT 'N',
  ManagPower char(1) NULL DEFAULT 'N',
  CheckPaperID ntext NULL,
  LookPaperID ntext NULL,
  CheckRubricF char(1) NULL DEFAULT 'N',
  CheckRubricO char(1) NULL DEFAULT 'N',
  CheckRubricA char(1) NULL DEFAULT 'N',
  CheckRubricC char(1) NULL DEFAULT 'N',
  CheckRubricT char(1) NULL DEFAULT 'N',
  CheckRubricAN char(1) NULL DEFAULT 'N',
  CheckRubricJ char(1) NULL DEFAULT 'N',
  ManagExam char(1) NULL DEFAULT 'N',
  PaperTemple char(1) NULL DEFAULT 'N',
  CheckPaper char(1) NULL DEFAULT 'N',
  AddPoll char(1) NULL DEFAULT 'N',
  AddSubject char(1) NULL DEFAULT 'N',
  ManagUser char(1) NULL DEFAULT 'N',
  ManagMenu char(1) NULL DEFAULT 'N',
  ManagSysSet char(1) NULL DEFAULT 'N',
  ManagFolder char(1) NULL DEFAULT 'N'
);

-- UserStudyFen: 学分记录 (study credit per exam/study)
CREATE TABLE UserStudyFen (
  ID int IDENTITY(1,1) PRIMARY KEY,
  UserCode nvarchar(50) NULL,
  FormID int NULL,
  ExamStudyName nvarchar(200) NULL,
  StudyFen float NULL,
  InputDate datetime NULL,
  ExamOrStudy nvarchar(10) NULL
);

-- WorkCheckPaper: 作业答卷 (homework answers)
CREATE TABLE WorkCheckPaper (
  ID int IDENTITY(1,1) PRIMARY KEY,
  PaperID int NULL,
  UserCode nvarchar(50) NULL,
  RubricSWrite ntext NULL,
  RubricSFen ntext NULL
);

-- WorkExamUser: 作业人员 (homework assignment and result)
CREATE TABLE WorkExamUser (
  ID int IDENTITY(1,1) PRIMARY KEY,
  PaperID int NULL,
  UserCode nvarchar(50) NULL,
  ExamName nvarchar(100) NULL,
  SubjectName nvarchar(100) NULL,
  GetCountFen float NULL DEFAULT 0,
  Flag nvarchar(10) NULL,
  LoginIP nvarchar(50) NULL,
  LastDate datetime NULL
);

-- WorkGradeReule: 作业评分标准 (homework grade bands)
CREATE TABLE WorkGradeReule (
  ID int IDENTITY(1,1) PRIMARY KEY,
  PaperID int NULL,
  ReuleName nvarchar(50) NULL,
  MinValue float NULL,
  MaxValue float NULL
);

-- WorkPaperData: 作业题目 (homework question lists)
CREATE TABLE WorkPaperData (
  ID int IDENTITY(1,1) PRIMARY KEY,
  PaperID int NULL,
  UserCode nvarchar(50) NULL,
  RubricS ntext NULL,
  SortInfo ntext NULL,
  RubricD ntext NULL
);

-- WorkPaperInfo: 作业信息 (homework papers)
CREATE TABLE WorkPaperInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  LastJoin nvarchar(10) NULL,
  ExamName nvarchar(100) NULL,
  SubjectName nvarchar(100) NULL,
  RubricDist nvarchar(1000) NULL,
  LoreDist nvarchar(2000) NULL,
  MemoDist nvarchar(2000) NULL,
  PaperStartTime datetime NULL,
  PaperEndTime datetime NULL,
  InputMan nvarchar(50) NULL,
  InputTime datetime NULL
);

-- WorkRubric: 作业题库 (homework questions)
CREATE TABLE WorkRubric (
  ID int IDENTITY(1,1) PRIMARY KEY,
  RubricTitle ntext NULL,
  LoreName nvarchar(100) NULL,
  SubjectID int NULL,
  RubricType nvarchar(10) NULL,
  IsDel nvarchar(10) NULL DEFAULT 'N',
  OptionAnswer ntext NULL,
  OKAnswer ntext NULL,
  CreatTime datetime NULL,
  CreatNumberNO nvarchar(50) NULL
);

-- ZiGradeInfo: 打字/汉字录入考试成绩 (typing test results)
CREATE TABLE ZiGradeInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  UserCode nvarchar(50) NULL,
  UserName nvarchar(50) NULL,
  Worker nvarchar(50) NULL,
  AgeInfo nvarchar(50) NULL,
  FenValue float NULL,
  ResultFen nvarchar(50) NULL,
  IsPass nvarchar(10) NULL,
  ExamDate datetime NULL,
  ExamType nvarchar(50) NULL,
  RightNum float NULL
);

-- ZiRubricInfo: 打字考试文章 (typing test texts)
CREATE TABLE ZiRubricInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  InputUser nvarchar(50) NULL,
  RubricDoc ntext NULL,
  InputTime datetime NULL,
  Flag nvarchar(10) NULL
);

-- ZiSetInfo: 打字考试设置 (typing test settings, one row)
CREATE TABLE ZiSetInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  ExamTime int NULL,
  ExamStart nvarchar(50) NULL,
  ExamEnd nvarchar(50) NULL,
  JoinNum int NULL
);

-- ZiStandInfo: 打字考试评定标准 (typing test grading standard)
CREATE TABLE ZiStandInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  Worker nvarchar(50) NULL,
  PassNum float NULL,
  AgeStart int NULL,
  AgeEnd int NULL,
  FenValue float NULL,
  LevelName nvarchar(50) NULL
);

-- ZXTCInfo: 在线投票 (online votes)
CREATE TABLE ZXTCInfo (
  ID int IDENTITY(1,1) PRIMARY KEY,
  TitleInfo nvarchar(200) NULL,
  RecordUser ntext NULL DEFAULT '',
  LostUser ntext NULL DEFAULT '',
  AllowUserCode ntext NULL,
  EndTime datetime NULL,
  IsChoosed nvarchar(10) NULL,
  IsDept nvarchar(10) NULL,
  AllowNum int NULL,
  InputIP ntext NULL,
  InputTime ntext NULL,
  IsAnony nvarchar(10) NULL,
  IsAllLook nvarchar(10) NULL,
  AllowUserName ntext NULL,
  Flag nvarchar(10) NULL,
  StartTime datetime NULL,
  CreatUser nvarchar(50) NULL,
  CreatTime datetime NULL
);

-- ZXTCItem: 在线投票选项 (vote options)
CREATE TABLE ZXTCItem (
  ID int IDENTITY(1,1) PRIMARY KEY,
  ItemName nvarchar(200) NULL,
  SumNum int NULL DEFAULT 0,
  UPID int NULL,
  RecordUser ntext NULL DEFAULT '',
  InputIP nvarchar(50) NULL,
  InputTime datetime NULL
);

GO

-- ================================================================ seed rows
-- DeptInfo 1: the root department (UPID 0 = top level).
INSERT INTO DeptInfo (DeptName,UPID,SortInfo) VALUES ('总公司',0,1);
-- MemberLevel 1: default member level, LevelRemove A = 不做任何扣除 (UserInfo.UserMember defaults to 1).
INSERT INTO MemberLevel (LevelName,LevelFen,LevelRemove,RemoveValue) VALUES ('普通会员',0,'A',0);
-- UserInfo: admin/000000 (administrator, super-admin) and test/000000 (examinee).
-- UserPwd = first 20 hex chars (upper case) of MD5 over the UTF-8 bytes of the password, as FrmLogin stores it.
INSERT INTO UserInfo (UserCode,UserName,UserPwd,UserSex,DeptID,Worker,UserPhoto,UserLevel,SysManager,Flag,StyleInfo,HandCombNO,UserMember,UserFen,RacingFen,UpdateTime,InputUnit) VALUES ('admin','系统管理员','670B14728AD9902AECBA','男',1,'管理员','','C','Y','A','N','',1,0,0,getdate(),getdate());
INSERT INTO UserInfo (UserCode,UserName,UserPwd,UserSex,DeptID,Worker,UserPhoto,UserLevel,SysManager,Flag,StyleInfo,HandCombNO,UserMember,UserFen,RacingFen,UpdateTime,InputUnit) VALUES ('test','测试考生','670B14728AD9902AECBA','男',1,'职员','','A','N','A','N','',1,0,0,getdate(),getdate());
-- UserPower: one row per user; admin has every power, test none.
INSERT INTO UserPower (UserCode,LookPaper,ManagRubric,AddText,ManagText,AddRubric,CheckRubric,AddPaper,ManagSubject,ManagPaper,ManagRacing,AddNews,ManagNews,ManagForum,AddForum,ManagPoll,ManagPower,CheckRubricF,CheckRubricO,CheckRubricA,CheckRubricC,CheckRubricT,CheckRubricAN,CheckRubricJ,ManagExam,PaperTemple,CheckPaper,AddPoll,AddSubject,ManagUser,ManagMenu,ManagSysSet,ManagFolder,LookPaperID,CheckPaperID) VALUES ('admin','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','Y','','');
INSERT INTO UserPower (UserCode,LookPaper,ManagRubric,AddText,ManagText,AddRubric,CheckRubric,AddPaper,ManagSubject,ManagPaper,ManagRacing,AddNews,ManagNews,ManagForum,AddForum,ManagPoll,ManagPower,CheckRubricF,CheckRubricO,CheckRubricA,CheckRubricC,CheckRubricT,CheckRubricAN,CheckRubricJ,ManagExam,PaperTemple,CheckPaper,AddPoll,AddSubject,ManagUser,ManagMenu,ManagSysSet,ManagFolder,LookPaperID,CheckPaperID) VALUES ('test','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','','');
-- SysInfo: the single settings row (updates have no WHERE). SysLog/SysCopyRight images stay NULL.
INSERT INTO SysInfo (ExamEemo) VALUES ('1、请在规定时间内独立完成考试。<br>2、考试期间不得离开考试页面。<br>3、交卷后不能再修改答案。');
-- RacingSetInfo: the five contest levels FrmSetRacing updates by RacingName.
INSERT INTO RacingSetInfo (RacingName,RacingNum,RacingOK,RacingTime,RacingFen) VALUES ('容易',10,6,10,100);
INSERT INTO RacingSetInfo (RacingName,RacingNum,RacingOK,RacingTime,RacingFen) VALUES ('较易',10,6,10,200);
INSERT INTO RacingSetInfo (RacingName,RacingNum,RacingOK,RacingTime,RacingFen) VALUES ('中等',10,6,10,300);
INSERT INTO RacingSetInfo (RacingName,RacingNum,RacingOK,RacingTime,RacingFen) VALUES ('较难',10,6,10,400);
INSERT INTO RacingSetInfo (RacingName,RacingNum,RacingOK,RacingTime,RacingFen) VALUES ('最难',10,6,10,500);

-- SysParmInfo: settings read by ParmMemo, each with the value the code uses when the row is missing.
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('考试注意事项显示','Y','ExamWarnShow');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('允许考生自测试卷','Y','IsTestPaper');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('显示竞赛模块','Y','IsShowJS');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('显示打字模块','Y','IsShowDZ');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('填空题人工批改','N','IsCheckDRubric');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('综合题人工批改','N','IsCheckJRubric');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('多选题答案区分顺序','Y','IsCheckBRubric');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('成绩查询含自测考试','N','IsLookTestExam');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('成绩排名含模拟考试','N','IsGradeSort');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('考生可查看成绩','Y','IsGradeLook');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('允许设置补考','N','IsSetReExam');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('练习每次题数','10','StudyRubricSum');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('注册用户需审核','Y','IsRegUserCheck');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('补考人员范围','A','IsLastExam');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('考生可修改个人信息','Y','IsStuEdit');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('单选多选题型判断','Y','BRubricType');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('成绩报表显示比例','Y','GradeReport');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('补考试卷类型','Y','RExamPaperType');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('成绩排名汇总','Y','SumGradeSort');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('考试限时','Y','IsTimeAllow');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('循环显示考生','N','IsLoopExam');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('考生可查看练习试卷','N','IsLookPaper');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('手机短信','0','HandComb');
-- Question type names (ParmValue A..J = RubricInfo.RubricType).
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('单选题','A','RubricType');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('多选题','B','RubricType');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('判断题','C','RubricType');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('填空题','D','RubricType');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('简答题','E','RubricType');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('作文题','F','RubricType');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('论述题','G','RubricType');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('分析题','H','RubricType');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('操作题','I','RubricType');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('综合题','J','RubricType');
-- Job titles (职务): ParmName = ParmValue = the title, as ManagWorker writes them.
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('管理员','管理员','Worker');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('职员','职员','Worker');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('教师','教师','Worker');
-- Knowledge points of subject 1 (ParmValue = SubjectInfo.ID), referred to by RubricInfo.LoreName.
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('计算机硬件','1','LoreInfo');
INSERT INTO SysParmInfo (ParmName,ParmValue,ParmMemo) VALUES ('计算机软件','1','LoreInfo');

-- SubjectInfo 1: sample subject, editable by admin, visible to everyone (formats as ManagSubjectInfo writes them).
INSERT INTO SubjectInfo (SubjectName,CreatUserName,CreatTime,EditUserName,EditUserCode,BrowUserName,BrowUserCode) VALUES ('计算机基础','系统管理员',getdate(),',系统管理员,',',admin,',',所有人员',',所有人员');
-- RubricInfo: sample questions of subject 1 (adding questions through the pages is a trial limit).
-- RubricType A 单选: OptionAnswer = options joined by #, OKAnswer = letter; B 多选: OKAnswer = letters joined by #;
-- C 判断: OKAnswer Y/N; D 填空: one answer per blank joined by #; E 简答: reference answer text.
-- Flag A = 正规题库, IsCheck 'No' = 已审核 (approved), IsShare A = shared, Difficulty C = 中等.
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','计算机中央处理器的英文简称是（ ）。','计算机硬件','C','CPU#RAM#ROM#USB##','A','','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','下列设备中属于输入设备的是（ ）。','计算机硬件','C','显示器#键盘#打印机#音箱##','B','','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'B','下列属于存储设备的有（ ）。','计算机硬件','C','硬盘#内存#U盘#鼠标##','A#B#C','','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'B','下列属于操作系统的有（ ）。','计算机软件','C','Windows#Linux#Word#Excel##','A#B','','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'C','CPU是计算机的核心部件。','计算机硬件','C','','Y','','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'C','1KB等于1000个字节。','计算机软件','C','','N','','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'D','1KB等于___个字节。','计算机软件','C','','1024','','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'D','计算机硬件由运算器、___、存储器、输入设备和___组成。','计算机硬件','C','','控制器#输出设备','','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'E','简述操作系统的主要功能。','计算机软件','C','','处理器管理、存储器管理、文件管理、设备管理和提供用户接口。','','A','No','','','A','N',0,getdate(),'admin','N');
GO

-- ================================================================ menu (MainMenu / ChildMenu)
-- Other parts add their menu rows below. MainMenu.Flag A = shown to examinees (UserLevel A) too; other
-- groups only to B/C users. MenuLength = pixel height of the opened group in FrmMenu (25 per item).
-- ChildMenu.UPID = MainMenu.ID (identity order below), MenuURL relative to the site root,
-- TrgetFlag 0 = open in frame mainFrame, 1 = new window; IsHide N = shown.
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES ('个人信息',50,'A','N',1,'image/MenuICO/Menu01.gif');
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES ('系统管理',100,'B','N',90,'image/MenuICO/Menu02.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) VALUES (1,'我的考试学习','FrmExamStudy.aspx','0','N',1,'image/MenuICO/Menu03.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) VALUES (1,'修改个人信息','Persion/EditPersionInfo.aspx','0','N',2,'image/MenuICO/Menu03.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) VALUES (2,'用户管理','ManagSys/ManagUserList.aspx','0','N',1,'image/MenuICO/Menu03.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) VALUES (2,'部门管理','ManagSys/ManagDept.aspx','0','N',2,'image/MenuICO/Menu03.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) VALUES (2,'系统日志','ManagSys/SysLogInfo.aspx','0','N',3,'image/MenuICO/Menu03.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) VALUES (2,'系统参数设置','ManagSys/ManagSetSys.aspx','0','N',4,'image/MenuICO/Menu03.gif');


GO

-- ExamV3.ManagSys.sql: seed rows for the system administration pages (ManagSys, CheckPaper).
-- Run after ExamV3.sql. No schema changes are needed by these pages.

-- Menu: the entry pages that are not reached from 系统管理 (用户管理/部门管理/系统日志/系统参数设置) or from the tab strips
-- (职务管理, 审核用户, 禁止时间, 限制IP, 考试须知, 题型名称, 单位徽标 are tabs of those pages; AddUserInfo, SendInfo,
-- FrmShowCountUser and the Back* exports are opened from ManagUserList / FrmMemberList / SysLogInfo; SetLoreInfo from
-- ManagSubjectInfo; CheckInfoing from CheckPaperList).
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES (N'系统维护',150,'B','N',91,'image/MenuICO/Menu02.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'批改试卷','CheckPaper/CheckPaperList.aspx','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'系统维护';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'科目管理','ManagSys/ManagSubjectInfo.aspx','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'系统维护';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'用户组管理','ManagSys/UserGroup.aspx','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'系统维护';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'会员管理','ManagSys/FrmMemberList.aspx','0','N',4,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'系统维护';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'成绩档案柜','ManagSys/ManagArchiveInfo.aspx','0','N',5,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'系统维护';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'系统菜单管理','ManagSys/SysMenuFrame.htm','0','N',6,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'系统维护';

-- A second membership level (ID 1 普通会员 is in ExamV3.sql); level C clears the points after 30 days.
INSERT INTO MemberLevel (LevelName,LevelFen,LevelRemove,RemoveValue) VALUES (N'高级会员',100,'C',30);
-- A user group, empty until members are set through SetTypeUser.
INSERT INTO UserGroup (GroupName,UserCode,UserName,EditUser,EditDate) VALUES (N'教师组','','',N'系统管理员',getdate());
-- A top-level grade archive cabinet managed by admin and browsed by everyone (formats as ManagArchiveInfo writes them).
INSERT INTO GradeFolder (FolderNumber,FolderName,UPID,BrowUserCode,BrowUserName,EditUserCode,EditUserName,InputUser,InputTime) VALUES ('A001',N'成绩档案柜一',0,N',,所有人员,',N',,所有人员,',',admin,',N',系统管理员,',N'系统管理员',getdate());

-- A self-registered user waiting for approval (Flag B) for CheckUser.
INSERT INTO UserInfo (UserCode,UserName,UserPwd,UserSex,DeptID,Worker,UserPhoto,UserLevel,SysManager,Flag,StyleInfo,HandCombNO,UserMember,UserFen,RacingFen,UpdateTime,InputUnit) VALUES ('reg01',N'待审考生','670B14728AD9902AECBA',N'女',1,N'职员','','A','N','B','N','13800000001',1,0,0,getdate(),getdate());
INSERT INTO UserPower (UserCode,LookPaperID,CheckPaperID) VALUES ('reg01','','');

-- A submitted exam waiting to be graded (CheckPaperList / CheckInfoing): examinee stu01 answered the 简答题 of
-- subject 1 on paper 主观题批改示例; the answer is in CheckPaper.RubricAWrite and CheckUserA is 还未批改.
INSERT INTO UserInfo (UserCode,UserName,UserPwd,UserSex,DeptID,Worker,UserPhoto,UserLevel,SysManager,Flag,StyleInfo,HandCombNO,UserMember,UserFen,RacingFen,UpdateTime,InputUnit) VALUES ('stu01',N'示例考生','670B14728AD9902AECBA',N'男',1,N'职员','','A','N','A','N','13800000002',1,0,0,getdate(),getdate());
INSERT INTO UserPower (UserCode,LookPaperID,CheckPaperID) VALUES ('stu01','','');
INSERT INTO PaperInfo (StudyPlanID,OutPutType,SubjectName,ExamName,PaperFen,ExamTime,PaperStartTime,PaperEndTime,IsCheck,PaperStatus,RubricTypeName,LastJoin,MemberFen,Flag,RubricDist,FenDist,MemoDist,InputMan,PaperDiff,LoreDist,CheckMan,InputTime)
  VALUES (0,'A',N'计算机基础',N'主观题批改示例',10,30,getdate(),getdate(),'Y','A',N'单选题#多选题#判断题#填空题#简答题#作文题#论述题#分析题#操作题#综合题','N',0,'A','0#0#0#0#1#0#0#0#0#0','0#0#0#0#10#0#0#0#0#0','#####按要点给分#####',N'系统管理员','C','',N'系统管理员',getdate());
INSERT INTO PaperDataTmp (PaperID,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ)
  SELECT p.ID,'','','','',CAST(r.ID AS nvarchar(20))+'#','','','','','' FROM PaperInfo p, RubricInfo r WHERE p.ExamName=N'主观题批改示例' AND r.RubricTitle LIKE N'简述操作系统的主要功能%';
INSERT INTO PaperData (PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo)
  SELECT PaperID,'stu01',RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,'ID#ID#ID#ID#ID#ID#ID#ID#ID#ID' FROM PaperDataTmp WHERE PaperID=(SELECT ID FROM PaperInfo WHERE ExamName=N'主观题批改示例');
INSERT INTO ExamUser (ExamType,Flag,IsSave,PaperID,UserCode,ExamName,Subject,GetCountFen,StartTime,EndTime,LastDate,LoginIP,JoinExamNum)
  SELECT 'A','C','Y',ID,'stu01',ExamName,SubjectName,0,getdate(),getdate(),getdate(),'127.0.0.1',1 FROM PaperInfo WHERE ExamName=N'主观题批改示例';
INSERT INTO CheckPaper (UserCode,PaperID,RubricAWrite,RubricAFen,CheckUserA,CheckStatus,LastCheckUser)
  SELECT 'stu01',ID,N'处理器管理、存储器管理、文件管理、设备管理。','',N'还未批改','A','' FROM PaperInfo WHERE ExamName=N'主观题批改示例';

GO

-- ExamV3.Shell.sql: seed rows of the shell and the personal pages (root, SysInfoSet, Persion); run after ExamV3.sql.
-- Rows refer to other rows by name, not by identity number.

-- ================================================================ menu rows
-- Examinee group 个人信息 (Flag A): the personal pages that no code opens by itself.
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'考试记录','Persion/ExamHistoryList.aspx','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'个人信息';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'练习记录','Persion/StudyHistoryList.aspx','0','N',4,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'个人信息';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'学习积分','Persion/FrmStudyFen.aspx','0','N',5,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'个人信息';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'学习任务进度','Persion/StudyingList.aspx','0','N',6,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'个人信息';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'求助信息','Persion/HelpInfoList.aspx','0','N',7,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'个人信息';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'发送求助信息','Persion/AddHelpSysUser.aspx?UserCode=&TitleInfo=','1','N',8,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'个人信息';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'信息门户','WebForm1.aspx','0','N',9,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'个人信息';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'系统操作说明','FrmOpertionInfo.aspx','0','N',10,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'个人信息';
UPDATE MainMenu SET MenuLength=250 WHERE MenuTitle=N'个人信息';
-- Administrators' group 系统管理: the product registration page.
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'系统注册信息','SysInfoSet/RegInfo.aspx','0','N',20,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'系统管理';

-- ================================================================ sample rows for the examinee test
-- A paper assigned to test and not yet taken (FrmExamStudy lists it): 判断题 5,6 and 填空题 7,8 of ExamV3.sql.
INSERT INTO PaperInfo (StudyPlanID,OutPutType,SubjectName,ExamName,PaperFen,ExamTime,PaperStartTime,PaperEndTime,IsCheck,PaperStatus,RubricTypeName,LastJoin,MemberFen,Flag,RubricDist,FenDist,MemoDist,InputMan,PaperDiff,LoreDist,CheckMan,InputTime) VALUES (0,'Y',N'计算机基础',N'计算机基础知识考试',40,60,'2020-01-01 00:00:00','2099-12-31 23:59:59','no','A',N'单选题#多选题#判断题#填空题#简答题#作文题#论述题#分析题#操作题#综合题','N',0,'A','0#0#2#2#0#0#0#0#0#0','0#0#10#10#0#0#0#0#0#0','#########',N'系统管理员','C','','',getdate());
INSERT INTO PaperDataTmp (PaperID,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ) SELECT ID,'','','5#6#','7#8#','','','','','','' FROM PaperInfo WHERE ExamName=N'计算机基础知识考试';
INSERT INTO ExamUser (ExamType,Flag,IsSave,PaperID,UserCode,ExamName,Subject,GetCountFen,JoinExamNum,GetOldCountFen) SELECT 'A','A','0',ID,'test',ExamName,SubjectName,0,0,0 FROM PaperInfo WHERE ExamName=N'计算机基础知识考试';
INSERT INTO PaperData (PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) SELECT ID,'test','','','5#6#','7#8#','','','','','','','ID#ID#ID#ID#ID#ID#ID#ID#ID#ID' FROM PaperInfo WHERE ExamName=N'计算机基础知识考试';

-- A finished and graded exam of test (ExamHistoryList, LookSelfPaper): 30 of 40 points.
INSERT INTO PaperInfo (StudyPlanID,OutPutType,SubjectName,ExamName,PaperFen,ExamTime,PaperStartTime,PaperEndTime,IsCheck,PaperStatus,RubricTypeName,LastJoin,MemberFen,Flag,RubricDist,FenDist,MemoDist,InputMan,PaperDiff,LoreDist,CheckMan,InputTime) VALUES (0,'Y',N'计算机基础',N'计算机基础期中考试',40,60,'2020-01-01 00:00:00','2099-12-31 23:59:59','no','C',N'单选题#多选题#判断题#填空题#简答题#作文题#论述题#分析题#操作题#综合题','N',0,'A','0#0#2#2#0#0#0#0#0#0','0#0#10#10#0#0#0#0#0#0','#########',N'系统管理员','C','','',getdate());
INSERT INTO ExamUser (ExamType,Flag,IsSave,PaperID,UserCode,ExamName,Subject,GetCountFen,StartTime,EndTime,LastDate,LoginIP,JoinExamNum,GetOldCountFen) SELECT 'A','E','1',ID,'test',ExamName,SubjectName,30,'2024-03-01 09:00:00','2024-03-01 09:40:00','2024-03-01','127.0.0.1',1,30 FROM PaperInfo WHERE ExamName=N'计算机基础期中考试';
INSERT INTO PaperData (PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) SELECT ID,'test','','','5#6#','7#8#','','','','','','','ID#ID#ID#ID#ID#ID#ID#ID#ID#ID' FROM PaperInfo WHERE ExamName=N'计算机基础期中考试';
INSERT INTO CheckPaper (UserCode,PaperID,RubricSWrite,RubricSFen,CheckUserS,RubricDWrite,RubricDFen,CheckUserD,RubricBWrite,RubricBFen,CheckUserB,RubricFWrite,RubricFFen,CheckUserF,RubricAWrite,RubricAFen,CheckUserA,RubricCWrite,RubricCFen,CheckUserC,RubricTWrite,RubricTFen,CheckUserT,RubricANWrite,RubricANFen,CheckUserAN,RubricOWrite,RubricOFen,CheckUserO,RubricJWrite,RubricJFen,CheckUserJ,CheckStatus,LastCheckUser,RubricUserAFen,RubricUserTFen,RubricUserAnFen) SELECT 'test',ID,'','',N'还未批改','','',N'还未批改','Y|Y','10|0','admin',N'1024|控制器#输出设备','10|10','admin','','',N'还未批改','','',N'还未批改','','',N'还未批改','','',N'还未批改','','',N'还未批改','','',N'还未批改','E','admin','','','' FROM PaperInfo WHERE ExamName=N'计算机基础期中考试';

-- A finished practice of test (StudyHistoryList, LookSelfPaper): 20 of 40 points.
INSERT INTO PaperInfo (StudyPlanID,OutPutType,SubjectName,ExamName,PaperFen,ExamTime,PaperStartTime,PaperEndTime,IsCheck,PaperStatus,RubricTypeName,LastJoin,MemberFen,Flag,RubricDist,FenDist,MemoDist,InputMan,PaperDiff,LoreDist,CheckMan,InputTime) VALUES (0,'Y',N'计算机基础',N'计算机基础自测练习',40,30,'2020-01-01 00:00:00','2099-12-31 23:59:59','no','B',N'单选题#多选题#判断题#填空题#简答题#作文题#论述题#分析题#操作题#综合题','N',0,'B','0#0#2#2#0#0#0#0#0#0','0#0#10#10#0#0#0#0#0#0','#########','test','C','','',getdate());
INSERT INTO ExamUser (ExamType,Flag,IsSave,PaperID,UserCode,ExamName,Subject,GetCountFen,StartTime,EndTime,LastDate,LoginIP,JoinExamNum,GetOldCountFen) SELECT 'B','E','1',ID,'test',ExamName,SubjectName,20,'2024-02-01 10:00:00','2024-02-01 10:20:00','2024-02-01','127.0.0.1',1,20 FROM PaperInfo WHERE ExamName=N'计算机基础自测练习';
INSERT INTO PaperData (PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) SELECT ID,'test','','','5#6#','7#8#','','','','','','','ID#ID#ID#ID#ID#ID#ID#ID#ID#ID' FROM PaperInfo WHERE ExamName=N'计算机基础自测练习';
INSERT INTO CheckPaper (UserCode,PaperID,RubricSWrite,RubricSFen,CheckUserS,RubricDWrite,RubricDFen,CheckUserD,RubricBWrite,RubricBFen,CheckUserB,RubricFWrite,RubricFFen,CheckUserF,RubricAWrite,RubricAFen,CheckUserA,RubricCWrite,RubricCFen,CheckUserC,RubricTWrite,RubricTFen,CheckUserT,RubricANWrite,RubricANFen,CheckUserAN,RubricOWrite,RubricOFen,CheckUserO,RubricJWrite,RubricJFen,CheckUserJ,CheckStatus,LastCheckUser,RubricUserAFen,RubricUserTFen,RubricUserAnFen) SELECT 'test',ID,'','',N'还未批改','','',N'还未批改','N|N','0|10','admin',N'1024|运算器#输入设备','10|0','admin','','',N'还未批改','','',N'还未批改','','',N'还未批改','','',N'还未批改','','',N'还未批改','','',N'还未批改','E','admin','','','' FROM PaperInfo WHERE ExamName=N'计算机基础自测练习';

-- A study plan of test, half done (FrmExamStudy, StudyingList, ShowStudyPlanInfo): 2 hours asked, 60 minutes studied.
INSERT INTO TypeList (TypeName,Flag,UPID,InputUser,BrowUserCode,BrowUserName,EditUserCode,EditUserName,InputTime,InputDeptID) VALUES (N'计算机基础教材','SubjectType',0,'admin',N',所有人员,',N',所有人员,',',admin,',N',系统管理员,',getdate(),0);
INSERT INTO BookInfo (SubjectName,DocMemo,SubjectTypeID,SortInfo,SubjectNumber,InputUnit,InputTime,InputUser,PageNum,ZiNum,EditUserCode) SELECT N'计算机基础教程',N'计算机基础知识电子教材',ID,1,'JC001',N'总公司',getdate(),'admin',1,0,',admin,' FROM TypeList WHERE TypeName=N'计算机基础教材' AND Flag='SubjectType';
INSERT INTO StudyPlanInfo (StudyLongTime,PlanStartTime,PlanEndTime,StudyDocID,StudyType,PlanName,InputTime,InputMan,StudyFen,PlanMemo,StudyUserCode,StudyUserName,IsCheck,CheckMan) SELECT 2,'2020-01-01 00:00:00','2099-12-31 23:59:59',ID,'A',N'计算机基础学习任务',getdate(),'admin',5,N'学习计算机基础教程，累计学习2小时。',',test,',N',测试考生,','Y','admin' FROM BookInfo WHERE SubjectName=N'计算机基础教程';
INSERT INTO StudyUser (CountTime,UserCode,PlanID,LoginIP,LastDate,PlanName) SELECT 60,'test',ID,'127.0.0.1','2024-03-02 10:00:00',PlanName FROM StudyPlanInfo WHERE PlanName=N'计算机基础学习任务';

-- Study points of test (FrmStudyFen): 8 points in all.
INSERT INTO UserStudyFen (UserCode,FormID,ExamStudyName,StudyFen,InputDate,ExamOrStudy) SELECT 'test',ID,ExamName,5,'2024-03-01 09:40:00','E' FROM PaperInfo WHERE ExamName=N'计算机基础期中考试';
INSERT INTO UserStudyFen (UserCode,FormID,ExamStudyName,StudyFen,InputDate,ExamOrStudy) SELECT 'test',ID,PlanName,3,'2024-03-02 10:00:00','S' FROM StudyPlanInfo WHERE PlanName=N'计算机基础学习任务';

GO

-- ExamV3.Inter.sql: seed rows and schema gaps of the OnLineInter pages (news, forum, surveys, polls, online
-- recommendations); run after ExamV3.sql. Rows refer to other rows by name, not by identity number.

-- ================================================================ menu rows
-- Examinee group 在线交流 (Flag A). The managers' pages (ManagNews, ForumType, FrmOnlineDCMList, PollInfoManag,
-- ZXTCGLList) are the second tab of each list page, hidden for level A.
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES (N'在线交流',125,'A','N',4,'image/MenuICO/Menu01.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'新闻公告','OnLineInter/NewsInfoList.aspx','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'在线交流';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'论坛','OnLineInter/ForumInfoList.aspx','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'在线交流';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'在线调查','OnLineInter/FrmDCUserList.aspx','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'在线交流';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'在线投票','OnLineInter/PollInfoList.aspx','0','N',4,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'在线交流';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'在线推荐','OnLineInter/ZXTCTPList.aspx','0','N',5,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'在线交流';

-- ================================================================ sample rows
-- A published notice for everyone, comments allowed (BrowUserCode as AddNewsInfo writes it: ','+codes).
INSERT INTO NewsInfo (TitleInfo,ContentInfo,FileName,Flag,InputUser,IsCheck,IsTop,BrowNum,BrowUserName,BrowUserCode,InputTime,ReadUser) VALUES (N'关于开展计算机基础知识学习的通知',N'请各位学员按时完成计算机基础知识的学习和考试。','','Y',N'系统管理员','Y','Y',0,N',所有人员',N',所有人员',getdate(),'');
-- A forum board moderated by admin (anonymous posts allowed) with one topic.
INSERT INTO ForumType (TypeName,TypeInfo,Manager,TipInfo,IsAnony,InputUser) VALUES (N'学习交流',N'交流学习心得和考试经验','admin',N'请文明发言。','Y','admin');
INSERT INTO ForumList (TitleInfo,ContentInfo,ReadNum,UserImg,InputUser,TypeID,UPID,Flag,UpdateTime) SELECT N'欢迎来到学习交流版块',N'欢迎大家在这里交流学习心得。',0,'../image/boy.gif',N'系统管理员',ID,0,'A',getdate() FROM ForumType WHERE TypeName=N'学习交流';
-- A running survey for everyone (results visible to all) with a single- and a multiple-choice item.
INSERT INTO OnlineDC (Status,EndTime,TitleInfo,CreatUser,CreatTime,DCUserCode,DCUserName,IsAnyUser,IsLook,IsIP) VALUES ('B','2099-12-31 00:00:00',N'学习系统使用情况调查',N'系统管理员',getdate(),N',所有人员,',N',所有人员,','N','Y','N');
INSERT INTO DCItem (DCID,ItemTitle,ItemInfo,IsSing) SELECT ID,N'您对本系统的总体评价',N'很满意#满意#一般#不满意','N' FROM OnlineDC WHERE TitleInfo=N'学习系统使用情况调查';
INSERT INTO DCItem (DCID,ItemTitle,ItemInfo,IsSing) SELECT ID,N'您经常使用的功能',N'在线考试#电子教材#电子课件#论坛','Y' FROM OnlineDC WHERE TitleInfo=N'学习系统使用情况调查';
-- A running poll of the old poll table (the portal WebForm1 lists it).
INSERT INTO OnlineQuest (TitleInfo,Status,IsAllLook,InputUser,EndTime,CreatUser,CreatTime) VALUES (N'年度优秀学员评选','B','Y','admin','2099-12-31 00:00:00',N'系统管理员',getdate());
-- A published recommendation vote for everyone with three fixed candidates, one vote each.
INSERT INTO ZXTCInfo (TitleInfo,RecordUser,LostUser,AllowUserCode,AllowUserName,EndTime,StartTime,IsChoosed,IsDept,AllowNum,InputIP,InputTime,IsAnony,IsAllLook,Flag,CreatUser,CreatTime) VALUES (N'推荐本季度学习标兵','','',N',所有人员,',N',所有人员,','2099-12-31 23:00:00','2020-01-01 00:00:00','Y','N',1,'','','N','N','B',N'系统管理员',getdate());
INSERT INTO ZXTCItem (ItemName,SumNum,UPID,RecordUser,InputIP) SELECT N'张三',0,ID,'','' FROM ZXTCInfo WHERE TitleInfo=N'推荐本季度学习标兵';
INSERT INTO ZXTCItem (ItemName,SumNum,UPID,RecordUser,InputIP) SELECT N'李四',0,ID,'','' FROM ZXTCInfo WHERE TitleInfo=N'推荐本季度学习标兵';
INSERT INTO ZXTCItem (ItemName,SumNum,UPID,RecordUser,InputIP) SELECT N'王五',0,ID,'','' FROM ZXTCInfo WHERE TitleInfo=N'推荐本季度学习标兵';

GO

-- ExamV3.Rubric.sql: seed rows for the question bank (RubricInfo) and permission (PowerInfo) pages.
-- Run after ExamV3.sql.

-- Menu: the question-bank module (frameset pages with tabs, tree and list) and the permission pages.
-- Groups for B/C users only (Flag B); MenuLength = 25 per item.
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES (N'题库管理',150,'B','N',30,'image/MenuICO/Menu02.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'题库查询','RubricInfo/QueryRubricInfo.aspx','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'题库管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'试题编辑','RubricInfo/EditRubricInfo.aspx','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'题库管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'试题审核管理','RubricInfo/ManagRubricInfo.aspx','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'题库管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'试题批量操作','RubricInfo/FrmMoreOpertionRubric.aspx','0','N',4,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'题库管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'题库统计','RubricInfo/CountRubricInfo.aspx','0','N',5,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'题库管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'书籍管理','RubricInfo/ManagBook.aspx','0','N',6,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'题库管理';

INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES (N'权限管理',275,'B','N',80,'image/MenuICO/Menu02.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'题库权限','PowerInfo/ManagRubricInfo.aspx','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'权限管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'书籍权限','PowerInfo/ManagBookInfo.aspx','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'权限管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'科目权限','PowerInfo/ManagSubjectInfo.aspx','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'权限管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'试卷权限','PowerInfo/ManagPaperInfo.aspx','0','N',4,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'权限管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'查看试卷权限','PowerInfo/ManagLookPaper.aspx','0','N',5,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'权限管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'批改试卷权限','PowerInfo/ManagCheckPaper.aspx','0','N',6,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'权限管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'在线监考权限','PowerInfo/ManagLookExam.aspx','0','N',7,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'权限管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'新闻权限','PowerInfo/ManagNewsInfo.aspx','0','N',8,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'权限管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'论坛权限','PowerInfo/ManagForumInfo.aspx','0','N',9,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'权限管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'在线调查权限','PowerInfo/ManagPollInfo.aspx','0','N',10,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'权限管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'系统管理权限','PowerInfo/ManagUser.aspx','0','N',11,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'权限管理';

-- Study book of subject 1: one chapter (SubjectItem, UPID 0 = top level; InputUser = the creator's user NAME,
-- as FrmBookInfo writes and filters it) with one section (ItemInfo; InputMan = the creator's user CODE).
INSERT INTO SubjectItem (SubjectID,ItemName,InputUser,UPID,InputTime) VALUES (1,N'第一章 计算机概述',N'系统管理员',0,getdate());
INSERT INTO ItemInfo (ItemID,TitleInfo,ContentInfo,ItemFileName,TextFileName,VodFileName,ReadNum,InputMan,InputTime) SELECT ID,N'1.1 计算机的组成',N'计算机由运算器、控制器、存储器、输入设备和输出设备五部分组成。','','','',0,'admin',getdate() FROM SubjectItem WHERE ItemName=N'第一章 计算机概述';

GO

-- ExamV3.Study.sql: seed rows of the StudyInfo pages (e-textbooks, courseware, study tasks); run after ExamV3.sql.
-- Rows refer to other rows by name, not by identity number. TypeList.Flag: SubjectType = 教材体系, LessionType =
-- 课件体系; Brow/EditUserCode as the category editors write them: ','+codes+','.

-- ================================================================ menu rows
-- Examinee group 学习中心 (Flag A): my study tasks, the textbook and courseware readers (two-frame pages
-- SysMenuLeft = tree, SysMenuMain = list).
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES (N'学习中心',75,'A','N',3,'image/MenuICO/Menu01.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'我的学习任务','StudyInfo/FrmStudyList.aspx','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'学习中心';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'电子教材','StudyInfo/ShowSubjectTypeFrame.htm','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'学习中心';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'电子课件','StudyInfo/ShowLessionTypeFrame.htm','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'学习中心';
-- Managers' group 学习管理 (Flag B): categories, textbooks, courseware, study tasks and progress.
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES (N'学习管理',150,'B','N',40,'image/MenuICO/Menu02.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'教材体系管理','StudyInfo/SubjectManagTypeFrame.htm','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'学习管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'电子教材管理','StudyInfo/SubjectTypeFrame.htm','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'学习管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'课件体系管理','StudyInfo/LessionManagTypeFrame.htm','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'学习管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'电子课件管理','StudyInfo/LessionTypeFrame.htm','0','N',4,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'学习管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'学习任务管理','StudyInfo/PlanList.aspx','0','N',5,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'学习管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'学习进度跟踪','StudyInfo/FrmUserStudying.aspx','0','N',6,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'学习管理';

-- ================================================================ sample rows
-- A textbook category and a courseware category, visible to everyone, editable by admin.
INSERT INTO TypeList (TypeName,Flag,UPID,InputUser,BrowUserCode,BrowUserName,EditUserCode,EditUserName,InputTime,InputDeptID) VALUES (N'计算机基础课件','LessionType',0,'admin',N',所有人员,',N',所有人员,',',admin,',N',系统管理员,',getdate(),0);
-- An e-textbook of that category with a chapter and a section (BookItem.UPID 0 = top chapter).
INSERT INTO BookInfo (SubjectName,DocMemo,SubjectTypeID,SortInfo,SubjectNumber,InputUnit,InputTime,InputUser,MainCheckUser,ReCheckUser,PageDisaUser,KeyWork,PageNum,ZiNum,OtherMemo,EditUserCode) SELECT N'计算机应用基础',N'介绍计算机的组成和基本操作。',ID,1,'JC002',N'总公司',getdate(),N'系统管理员','','','',N'计算机',10,5000,'','admin' FROM TypeList WHERE TypeName=N'计算机基础教材' AND Flag='SubjectType';
INSERT INTO BookItem (ItemName,UPID,SubjectID,SortInfo,ItemContent) SELECT N'第一章 计算机概述',0,ID,1,N'计算机是一种能够按照程序自动处理信息的电子设备。' FROM BookInfo WHERE SubjectName=N'计算机应用基础';
INSERT INTO BookItem (ItemName,UPID,SubjectID,SortInfo,ItemContent) SELECT N'1.1 计算机的组成',b.ID,b.SubjectID,1,N'计算机硬件由运算器、控制器、存储器、输入设备和输出设备组成。' FROM BookItem b WHERE b.ItemName=N'第一章 计算机概述';
-- A courseware item of the courseware category (the file is played by FrmShowMD).
INSERT INTO LessionInfo (LessionTypeID,LessionName,SortInfo,InputUnit,DoUser,MainCheckUser,KeyWord,DocMemo,OtherMemo,EditUserCode,LessionLoadFile,LessionCustFile) SELECT ID,N'计算机入门视频',1,N'总公司',N'系统管理员','',N'计算机',N'计算机入门教学视频。','','admin','SampleLession.wmv','SampleLession.wmv' FROM TypeList WHERE TypeName=N'计算机基础课件' AND Flag='LessionType';
-- A study task for test on that textbook: 1 hour asked, 2 credits, nothing studied yet.
INSERT INTO StudyPlanInfo (StudyLongTime,PlanStartTime,PlanEndTime,StudyDocID,StudyType,PlanName,InputTime,InputMan,StudyFen,PlanMemo,StudyUserCode,StudyUserName,IsCheck,CheckMan) SELECT 1,'2020-01-01 00:00:00','2099-12-31 23:59:59',ID,'A',N'计算机应用基础学习',getdate(),'admin',2,N'阅读计算机应用基础电子教材1小时。',',test,',N',测试考生,','Y','' FROM BookInfo WHERE SubjectName=N'计算机应用基础';
INSERT INTO StudyUser (CountTime,UserCode,PlanID,LoginIP,LastDate,PlanName) SELECT 0,'test',ID,'','1900-01-01',PlanName FROM StudyPlanInfo WHERE PlanName=N'计算机应用基础学习';

GO

-- ================================================================ Exam area: taking exams, practice, invigilation, racing
-- Run after ExamV3.sql. Pages: LineStudyExam/*, OnlineExam/*, RacingInfo/*.

GO


-- Menu: the examinee group (Flag A) and the invigilation group (admins only).
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES ('在线学习考试',150,'A','N',2,'image/MenuICO/Menu01.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'参加考试','LineStudyExam/ExamInfoList.aspx','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='在线学习考试';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'模拟考试','LineStudyExam/TestExamList.aspx','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='在线学习考试';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'在线练习','LineStudyExam/TaskInfoList.aspx','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='在线学习考试';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'错题重做','LineStudyExam/FrmWoringList.aspx','0','N',4,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='在线学习考试';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'学习资料','LineStudyExam/StudyInfoList.aspx','0','N',5,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='在线学习考试';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'知识竞赛','RacingInfo/FrmEnter.aspx','0','N',6,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='在线学习考试';
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES ('考试监控',75,'B','N',20,'image/MenuICO/Menu02.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'在线监考','OnlineExam/ExamList.aspx','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='考试监控';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'练习监控','OnlineExam/StudyList.aspx','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='考试监控';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'竞赛级别设置','RacingInfo/FrmSetRacing.aspx','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='考试监控';

-- Questions the exam pages need beyond ExamV3.sql:
-- a fill-in question whose blanks are written ___ (JoinExam shows one text box per ___);
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'D','1KB等于___个字节。','计算机软件','C','','1024','','A','No','','','A','N',0,getdate(),'admin','N');
-- practice bank (Flag B) of knowledge point 计算机硬件 (TaskInfoList/JoinStudy);
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','练习：内存的英文简称是（ ）。','计算机硬件','C','RAM#CPU#ROM#USB##','A','','A','No','','','B','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','练习：下列属于输出设备的是（ ）。','计算机硬件','C','键盘#鼠标#打印机#扫描仪##','C','','A','No','','','B','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','练习：断电后数据会丢失的存储器是（ ）。','计算机硬件','C','ROM#RAM#硬盘#光盘##','B','','A','No','','','B','N',0,getdate(),'admin','N');
-- racing bank (Flag D) at level 容易 (Difficulty E), eleven single-choice questions (FrmEnter needs more than RacingNum),
-- options always in six #-parts as JoinRacing reads them.
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','竞赛1：计算机的大脑是（ ）。','计算机硬件','E','CPU#内存#硬盘#显示器##','A','','A','No','','','D','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','竞赛2：鼠标属于（ ）。','计算机硬件','E','输入设备#输出设备#存储设备#运算器##','A','','A','No','','','D','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','竞赛3：显示器属于（ ）。','计算机硬件','E','输入设备#输出设备#存储设备#运算器##','B','','A','No','','','D','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','竞赛4：1字节等于（ ）位。','计算机软件','E','8#16#4#32##','A','','A','No','','','D','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','竞赛5：Windows是一种（ ）。','计算机软件','E','操作系统#字处理软件#数据库#浏览器##','A','','A','No','','','D','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','竞赛6：键盘属于（ ）。','计算机硬件','E','输出设备#输入设备#存储设备#控制器##','B','','A','No','','','D','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','竞赛7：硬盘属于（ ）。','计算机硬件','E','外存储器#内存储器#运算器#控制器##','A','','A','No','','','D','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','竞赛8：Word是一种（ ）。','计算机软件','E','操作系统#字处理软件#数据库#杀毒软件##','B','','A','No','','','D','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','竞赛9：1KB等于（ ）字节。','计算机软件','E','1000#1024#512#2048##','B','','A','No','','','D','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','竞赛10：U盘属于（ ）。','计算机硬件','E','存储设备#输出设备#运算器#控制器##','A','','A','No','','','D','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'A','竞赛11：打印机属于（ ）。','计算机硬件','E','输出设备#输入设备#存储设备#运算器##','A','','A','No','','','D','N',0,getdate(),'admin','N');
GO

-- Sample papers. RubricDist/FenDist/MemoDist: counts, score per question, note of types A..J joined by #;
-- RubricTypeName: section titles A..J; PaperData/PaperDataTmp RubricS(A 单选) RubricD(B 多选) RubricB(C 判断) RubricF(D 填空):
-- question IDs joined by #; SortInfo: the ORDER BY of each section.
-- Paper 1: formal exam (PaperStatus A), all on one page (OutPutType Y): 2 单选 + 1 多选 + 1 判断 + 1 填空, 20 each = 100.
INSERT INTO PaperInfo (StudyPlanID,OutPutType,SubjectName,ExamName,PaperFen,ExamTime,PaperStartTime,PaperEndTime,IsCheck,PaperStatus,RubricTypeName,LastJoin,MemberFen,Flag,RubricDist,FenDist,MemoDist,InputMan,PaperDiff,LoreDist,CheckMan,InputTime)
 VALUES (0,'Y','计算机基础','计算机基础正规考试',100,60,dateadd(day,-1,getdate()),dateadd(day,365,getdate()),'No','A','单选题#多选题#判断题#填空题#简答题#作文题#论述题#分析题#操作题#综合题','N',0,'A','2#1#1#1#0#0#0#0#0#0','20#20#20#20#0#0#0#0#0#0','#########','系统管理员','C','','',getdate());
-- Paper 2: formal exam one question at a time (OutPutType N): 1 单选 + 1 判断, 50 each.
INSERT INTO PaperInfo (StudyPlanID,OutPutType,SubjectName,ExamName,PaperFen,ExamTime,PaperStartTime,PaperEndTime,IsCheck,PaperStatus,RubricTypeName,LastJoin,MemberFen,Flag,RubricDist,FenDist,MemoDist,InputMan,PaperDiff,LoreDist,CheckMan,InputTime)
 VALUES (0,'N','计算机基础','计算机基础逐题考试',100,60,dateadd(day,-1,getdate()),dateadd(day,365,getdate()),'No','A','单选题#多选题#判断题#填空题#简答题#作文题#论述题#分析题#操作题#综合题','N',0,'A','1#0#1#0#0#0#0#0#0#0','50#0#50#0#0#0#0#0#0#0','#########','系统管理员','C','','',getdate());
-- Paper 3: a practice paper (PaperStatus B) that test has sat with one wrong answer (FrmWoringList/LookSelfPaper).
INSERT INTO PaperInfo (StudyPlanID,OutPutType,SubjectName,ExamName,PaperFen,ExamTime,PaperStartTime,PaperEndTime,IsCheck,PaperStatus,RubricTypeName,LastJoin,MemberFen,Flag,RubricDist,FenDist,MemoDist,InputMan,PaperDiff,LoreDist,CheckMan,InputTime)
 VALUES (0,'Y','计算机基础','计算机基础在线练习',100,60,dateadd(day,-1,getdate()),dateadd(day,365,getdate()),'No','B','单选题#多选题#判断题#填空题#简答题#作文题#论述题#分析题#操作题#综合题','N',0,'A','2#0#0#0#0#0#0#0#0#0','50#0#0#0#0#0#0#0#0#0','#########','系统管理员','C','','',getdate());
GO
-- Question lists of the papers (PaperDataTmp: the paper's template, copied to PaperData per examinee when assigned).
INSERT INTO PaperDataTmp (PaperID,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ)
 SELECT p.ID,
  CAST((SELECT MIN(ID) FROM RubricInfo WHERE RubricTitle='计算机中央处理器的英文简称是（ ）。') AS nvarchar(10))+'#'+CAST((SELECT MIN(ID) FROM RubricInfo WHERE RubricTitle='下列设备中属于输入设备的是（ ）。') AS nvarchar(10))+'#',
  CAST((SELECT MIN(ID) FROM RubricInfo WHERE RubricTitle='下列属于存储设备的有（ ）。') AS nvarchar(10))+'#',
  CAST((SELECT MIN(ID) FROM RubricInfo WHERE RubricTitle='CPU是计算机的核心部件。') AS nvarchar(10))+'#',
  CAST((SELECT MIN(ID) FROM RubricInfo WHERE RubricTitle='1KB等于___个字节。') AS nvarchar(10))+'#','','','','','',''
 FROM PaperInfo p WHERE p.ExamName='计算机基础正规考试';
INSERT INTO PaperDataTmp (PaperID,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ)
 SELECT p.ID,
  CAST((SELECT MIN(ID) FROM RubricInfo WHERE RubricTitle='计算机中央处理器的英文简称是（ ）。') AS nvarchar(10))+'#','',
  CAST((SELECT MIN(ID) FROM RubricInfo WHERE RubricTitle='CPU是计算机的核心部件。') AS nvarchar(10))+'#','','','','','','',''
 FROM PaperInfo p WHERE p.ExamName='计算机基础逐题考试';
INSERT INTO PaperDataTmp (PaperID,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ)
 SELECT p.ID,
  CAST((SELECT MIN(ID) FROM RubricInfo WHERE RubricTitle='计算机中央处理器的英文简称是（ ）。') AS nvarchar(10))+'#'+CAST((SELECT MIN(ID) FROM RubricInfo WHERE RubricTitle='下列设备中属于输入设备的是（ ）。') AS nvarchar(10))+'#',
  '','','','','','','','',''
 FROM PaperInfo p WHERE p.ExamName='计算机基础在线练习';
-- PaperRule: the fixed-question rule of each section (RuleType A = 指定试题), as the paper editor records it.
INSERT INTO PaperRule (PaperID,RuleValue,GetNum,RubricType,RuleName,RuleCust,RuleType,GetPercNum) SELECT ID,'计算机硬件',2,'A','单选题','', 'A',0 FROM PaperInfo WHERE ExamName='计算机基础正规考试';
INSERT INTO PaperRule (PaperID,RuleValue,GetNum,RubricType,RuleName,RuleCust,RuleType,GetPercNum) SELECT ID,'计算机硬件',1,'B','多选题','', 'A',0 FROM PaperInfo WHERE ExamName='计算机基础正规考试';
INSERT INTO PaperRule (PaperID,RuleValue,GetNum,RubricType,RuleName,RuleCust,RuleType,GetPercNum) SELECT ID,'计算机硬件',1,'C','判断题','', 'A',0 FROM PaperInfo WHERE ExamName='计算机基础正规考试';
INSERT INTO PaperRule (PaperID,RuleValue,GetNum,RubricType,RuleName,RuleCust,RuleType,GetPercNum) SELECT ID,'计算机软件',1,'D','填空题','', 'A',0 FROM PaperInfo WHERE ExamName='计算机基础正规考试';
-- Assignment of the papers to the examinee test: ExamUser (Flag A = 未参加考试, IsSave 0 = nothing saved yet) and
-- PaperData (the examinee's own copy of the question lists, every section ordered by ID).
INSERT INTO ExamUser (ExamType,Flag,IsSave,PaperID,UserCode,ExamName,Subject,GetCountFen,JoinExamNum,GetOldCountFen)
 SELECT 'A','A','0',ID,'test',ExamName,SubjectName,0,0,0 FROM PaperInfo WHERE ExamName IN ('计算机基础正规考试','计算机基础逐题考试');
INSERT INTO PaperData (PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo)
 SELECT t.PaperID,'test',t.RubricS,t.RubricD,t.RubricB,t.RubricF,t.RubricA,t.RubricC,t.RubricT,t.RubricAN,t.RubricO,t.RubricJ,'ID#ID#ID#ID#ID#ID#ID#ID#ID#ID'
 FROM PaperDataTmp t, PaperInfo p WHERE t.PaperID=p.ID AND p.ExamName IN ('计算机基础正规考试','计算机基础逐题考试','计算机基础在线练习');
-- The practice paper test has finished (Flag E) with the second question wrong.
INSERT INTO ExamUser (ExamType,Flag,IsSave,PaperID,UserCode,ExamName,Subject,GetCountFen,StartTime,EndTime,LastDate,JoinExamNum,GetOldCountFen)
 SELECT 'B','E','0',ID,'test',ExamName,SubjectName,50,dateadd(hour,-2,getdate()),dateadd(hour,-1,getdate()),getdate(),1,0 FROM PaperInfo WHERE ExamName='计算机基础在线练习';
INSERT INTO CheckPaper (PaperID,UserCode,RubricSWrite,RubricSOK,RubricSFen,RubricDWrite,RubricDOK,RubricDFen,RubricBWrite,RubricBOK,RubricBFen,RubricFWrite,RubricFOK,RubricFFen,RubricAFen,RubricCFen,RubricTFen,RubricANFen,RubricOWrite,RubricOOK,RubricOFen,CheckUserS,CheckUserD,CheckUserB,CheckUserF,CheckUserA,CheckUserC,CheckUserT,CheckUserAN,CheckUserO,RubricJWrite,RubricJOK,RubricJFen,CheckUserJ)
 SELECT ID,'test','A|C|','A|B|','50|0|','','','','','','','','','','','','','','','','','系统自动批改','','','','','','','','','','','','' FROM PaperInfo WHERE ExamName='计算机基础在线练习';
GO

GO

-- Seed rows for the grade pages (GradeInfo/*).

-- Menu: the grade group (B/C users only) and a group of its own (Flag A) for the examinee's own study credits.
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES (N'成绩管理',125,'B','N',60,'image/MenuICO/Menu02.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'成绩查询','GradeInfo/QueryGradeList.aspx','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'成绩管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'考试分析','GradeInfo/ANExamList.aspx','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'成绩管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'成绩排行','GradeInfo/GradeSortList.aspx','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'成绩管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'成绩档案','GradeInfo/GradeArchiveList.aspx','0','N',4,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'成绩管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'学分管理','GradeInfo/ManagStudyFen.aspx','0','N',5,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'成绩管理';
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES (N'我的学分',25,'A','N',5,'image/MenuICO/Menu01.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'学分明细','GradeInfo/FrmUserStudyFenList.aspx?UserCode=&StartDate=2000-01-01&EndDate=2099-12-31','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'我的学分';

-- A sample exam already taken and marked, so the grade pages have results to show.
-- PaperInfo: 2 single-choice (questions 1,2, column RubricS) and 2 true/false (questions 5,6, column RubricB), 10 points each.
INSERT INTO PaperInfo (StudyPlanID,OutPutType,SubjectName,ExamName,PaperFen,ExamTime,PaperStartTime,PaperEndTime,IsCheck,PaperStatus,RubricTypeName,LastJoin,MemberFen,Flag,RubricDist,FenDist,MemoDist,InputMan,PaperDiff,LoreDist,CheckMan,InputTime)
 VALUES (0,'Y',N'计算机基础',N'计算机基础样例考试',40,60,dateadd(day,-7,getdate()),dateadd(day,7,getdate()),'No','A',N'单选题#多选题#判断题#填空题#简答题#作文题#论述题#分析题#操作题#综合题','N',0,'A','2#0#2#0#0#0#0#0#0#0','10#0#10#0#0#0#0#0#0#0','#########',N'系统管理员','C',N'计算机硬件#计算机软件','',getdate());
INSERT INTO PaperDataTmp (PaperID,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ) SELECT ID,'1#2#','','5#6#','','','','','','','' FROM PaperInfo WHERE ExamName=N'计算机基础样例考试';
-- (Study credits: the grade pages show test's UserStudyFen rows of ExamV3.Shell.sql; none are added here.)
-- test's copy of the paper, the answers (| per question: A,C and Y,N) with points per question, and the result (30 of 40, Flag E = 考试批改完成).
INSERT INTO PaperData (PaperID,UserCode,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,RubricJ,SortInfo) SELECT ID,'test','1#2#','','5#6#','','','','','','','','ID#ID#ID#ID#ID#ID#ID#ID#ID#ID' FROM PaperInfo WHERE ExamName=N'计算机基础样例考试';
INSERT INTO ExamUser (ExamType,Flag,IsSave,PaperID,UserCode,ExamName,Subject,GetCountFen,StartTime,EndTime,LastDate,LoginIP,JoinExamNum,GetOldCountFen) SELECT 'A','E','Y',ID,'test',ExamName,SubjectName,30,dateadd(minute,-50,getdate()),dateadd(minute,-20,getdate()),getdate(),'127.0.0.1',1,30 FROM PaperInfo WHERE ExamName=N'计算机基础样例考试';
INSERT INTO CheckPaper (PaperID,UserCode,RubricSWrite,RubricSFen,RubricSOK,CheckUserS,RubricDWrite,RubricDFen,RubricBWrite,RubricBFen,RubricBOK,CheckUserB,RubricFWrite,RubricFFen,RubricAWrite,RubricAFen,RubricCWrite,RubricCFen,RubricTWrite,RubricTFen,RubricANWrite,RubricANFen,RubricOWrite,RubricOFen,RubricJWrite,RubricJFen,CheckStatus,LastCheckUser)
 SELECT ID,'test','A|C|','10|0|','Y|N|',N'系统','','','Y|N|','10|10|','Y|Y|',N'系统','','','','','','','','','','','','','','','Y',N'系统' FROM PaperInfo WHERE ExamName=N'计算机基础样例考试';

-- GradeFolder: one archive folder that admin may edit and everyone may browse (user codes as ,code, lists).
INSERT INTO GradeFolder (FolderName,UPID,EditUserCode,FolderNumber,BrowUserCode,BrowUserName,EditUserName,InputUser,InputTime) VALUES (N'样例成绩档案柜',0,',admin,','001',',所有人员',N',所有人员',N',系统管理员,',N'系统管理员',getdate());
-- One archived result of test (an earlier exam) with the archived copies of its questions (ExamRubricInfo).
INSERT INTO GradeArchiveFile (FolderID,UserCode,UserName,ExamName,SubjectName,GetCountFen,Flag,PaperFen,GetOldCountFen,InputTime,LastDate,PaperDiff,RubricDist,FenDist,LoreDist,MemoDist,ExamTime,StartTime,EndTime,RubricS,RubricD,RubricB,RubricF,RubricA,RubricC,RubricT,RubricAN,RubricO,SortInfo,RubricSWrite,RubricSOK,RubricSFen,RubricDWrite,RubricDFen,RubricBWrite,RubricBFen,RubricFWrite,RubricFFen,RubricAWrite,RubricAFen,RubricCWrite,RubricCFen,RubricTWrite,RubricTFen,RubricANWrite,RubricANFen,RubricOWrite,RubricOFen,CheckUserS,InputUser,RubricJ,RubricJWrite,RubricJFen)
 SELECT ID,'test',N'测试考生',N'计算机基础归档样例',N'计算机基础',20,'E',20,20,getdate(),getdate(),'C','2#0#0#0#0#0#0#0#0#0','10#0#0#0#0#0#0#0#0#0',N'计算机硬件','#########',30,dateadd(day,-30,getdate()),dateadd(day,-30,getdate()),'1#2#','','','','','','','','','ID#ID#ID#ID#ID#ID#ID#ID#ID#ID','A|B|','Y|Y|','10|10|','','','','','','','','','','','','','','','','',N'系统',N'系统管理员','','','' FROM GradeFolder WHERE FolderName=N'样例成绩档案柜';
INSERT INTO ExamRubricInfo (ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo,LoreName,Difficulty,IsShare,IsCheck,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel)
 SELECT ID,SubjectID,RubricType,RubricTitle,OptionAnswer,RubricFileName,VodFileName,OKAnswer,OKMemo,LoreName,Difficulty,IsShare,IsCheck,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel FROM RubricInfo WHERE ID IN (1,2);

GO

-- Seed rows for the paper pages (PaperInfo/*).

-- Menu: the paper group (B/C users only). MenuLength = 25 per item.
-- RndAddPaper / CustomAddPaper are the first steps of the random and the hand-picked paper;
-- New=1 starts a fresh hand-picked paper (CustomAddPaper keeps its form in Session while questions are picked).
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES (N'试卷管理',150,'B','N',50,'image/MenuICO/Menu02.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'随机组卷','PaperInfo/RndAddPaper.aspx?ID=0','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'试卷管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'人工组卷','PaperInfo/CustomAddPaper.aspx?ID=0&New=1','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'试卷管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'试卷审核','PaperInfo/CheckPaperList.aspx','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'试卷管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'试卷发布管理','PaperInfo/ManagPaperList.aspx','0','N',4,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'试卷管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'试卷模板','PaperInfo/TemplPaperList.aspx','0','N',5,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'试卷管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,N'参考人员模板','PaperInfo/FrmJoinExamUser.aspx','0','N',6,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle=N'试卷管理';

-- TemplatePaper: one sample paper template (counts, points and notes per question type A..J joined by #).
INSERT INTO TemplatePaper (TemplateName,PaperSumFen,Difficult,RubricDist,FenDist,MemoDist,ExamTime,InputMan,InputTime) VALUES (N'计算机基础标准模板',100,'C','2#2#2#2#1#0#0#0#0#0','10#10#10#10#20#0#0#0#0#0',N'单选#多选#判断#填空#简答#####',60,N'系统管理员',getdate());
-- JoinExamTemp: one sample examinee template (department IDs and examinee counts joined by #).
INSERT INTO JoinExamTemp (TemplateName,DeptDist,UserDist,JoinUserCount,InputMan,InputTime) VALUES (N'总公司全员',N'1#',N'1#',1,N'系统管理员',getdate());


GO

-- ================================================================ Work area: typing tests (ZiExam) and evaluations (WorkExam)
-- Run after ExamV3.sql.

-- Menu: the examinee entries (Flag A) and the administration group.
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES ('测评与打字测试',50,'A','N',3,'image/MenuICO/Menu01.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'我的测评','WorkExam/FrmMyWorkExamList.aspx','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='测评与打字测试';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'打字测试','ZiExam/ExamInput.aspx','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='测评与打字测试';
INSERT INTO MainMenu (MenuTitle,MenuLength,Flag,IsHide,MenuSort,MenuICO) VALUES ('测评与打字管理',125,'B','N',30,'image/MenuICO/Menu02.gif');
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'测评试卷管理','WorkExam/FrmWorkPaperList.aspx','0','N',1,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='测评与打字管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'测评题库','WorkExam/FrmWorkRubricList.aspx','0','N',2,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='测评与打字管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'测评成绩查询','WorkExam/FrmWorkGradeList.aspx','0','N',3,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='测评与打字管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'打字测试管理','ZiExam/RubricList.aspx','0','N',4,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='测评与打字管理';
INSERT INTO ChildMenu (UPID,MenuTitle,MenuURL,TrgetFlag,IsHide,MenuSort,MenuICO) SELECT ID,'打字测试成绩','ZiExam/GradeList.aspx','0','N',5,'image/MenuICO/Menu03.gif' FROM MainMenu WHERE MenuTitle='测评与打字管理';

-- Typing test: the text banks (Flag A 正规题库 for assessments, B 练习题库 for practice), the pass standard per job and
-- age band (PassNum characters per minute to pass, FenValue the full score), and the single settings row
-- (ExamTime minutes, the assessment window ExamStart..ExamEnd as 'yyyy-mm-dd H:mm', JoinNum attempts in that window).
INSERT INTO ZiRubricInfo (InputUser,RubricDoc,InputTime,Flag) VALUES ('系统管理员','计算机是一种能够按照程序运行，自动、高速处理海量数据的现代化智能电子设备。',getdate(),'A');
INSERT INTO ZiRubricInfo (InputUser,RubricDoc,InputTime,Flag) VALUES ('系统管理员','学习使用键盘进行中文录入，需要反复练习，做到准确而且快速。',getdate(),'B');
INSERT INTO ZiStandInfo (Worker,PassNum,AgeStart,AgeEnd,FenValue,LevelName) VALUES ('职员',20,18,60,100,'合格');
INSERT INTO ZiStandInfo (Worker,PassNum,AgeStart,AgeEnd,FenValue,LevelName) VALUES ('管理员',15,18,65,100,'合格');
INSERT INTO ZiSetInfo (ExamTime,ExamStart,ExamEnd,JoinNum) VALUES (10,'2020-01-01 0:00','2099-12-31 23:59',100);

-- Evaluation (测评) question bank: single-choice questions (RubricType A, IsDel N) whose options (OptionAnswer) each
-- carry their own score (OKAnswer, same order, joined by #), always six #-parts as the editor writes them; LoreName is a
-- knowledge point of the subject.
INSERT INTO WorkRubric (RubricTitle,LoreName,SubjectID,RubricType,IsDel,OptionAnswer,OKAnswer,CreatTime,CreatNumberNO) VALUES ('遇到不会用的软件功能时，您通常会（ ）。','计算机软件',1,'A','N','查阅帮助文档#请教同事#放弃使用###','10#6#0#0#0#0',getdate(),'admin');
INSERT INTO WorkRubric (RubricTitle,LoreName,SubjectID,RubricType,IsDel,OptionAnswer,OKAnswer,CreatTime,CreatNumberNO) VALUES ('电脑出现故障时，您会（ ）。','计算机硬件',1,'A','N','先检查电源和连线#直接报修#不予理会###','10#6#0#0#0#0',getdate(),'admin');
INSERT INTO WorkRubric (RubricTitle,LoreName,SubjectID,RubricType,IsDel,OptionAnswer,OKAnswer,CreatTime,CreatNumberNO) VALUES ('您备份重要文件的频率是（ ）。','计算机软件',1,'A','N','每天#每周#从不###','10#5#0#0#0#0',getdate(),'admin');
GO
-- A sample evaluation paper with its result bands, assigned to test (WorkPaperData: the template row with UserCode ''
-- and the examinee's own copy; WorkExamUser Flag A = not yet taken).
INSERT INTO WorkPaperInfo (LastJoin,ExamName,SubjectName,RubricDist,LoreDist,MemoDist,PaperStartTime,PaperEndTime,InputMan,InputTime)
 VALUES ('N','计算机使用习惯测评','计算机基础','2','计算机软件#计算机硬件','请根据实际情况选择',dateadd(day,-1,getdate()),dateadd(day,365,getdate()),'系统管理员',getdate());
INSERT INTO WorkPaperData (PaperID,UserCode,RubricS,SortInfo,RubricD)
 SELECT p.ID,'',CAST((SELECT MIN(ID) FROM WorkRubric WHERE RubricTitle='遇到不会用的软件功能时，您通常会（ ）。') AS nvarchar(10))+'#'+CAST((SELECT MIN(ID) FROM WorkRubric WHERE RubricTitle='电脑出现故障时，您会（ ）。') AS nvarchar(10))+'#','ID',''
 FROM WorkPaperInfo p WHERE p.ExamName='计算机使用习惯测评';
INSERT INTO WorkPaperData (PaperID,UserCode,RubricS,SortInfo,RubricD)
 SELECT PaperID,'test',RubricS,'ID',RubricD FROM WorkPaperData WHERE UserCode='' AND PaperID=(SELECT MIN(ID) FROM WorkPaperInfo WHERE ExamName='计算机使用习惯测评');
INSERT INTO WorkGradeReule (PaperID,ReuleName,MinValue,MaxValue) SELECT ID,'优秀',15,20 FROM WorkPaperInfo WHERE ExamName='计算机使用习惯测评';
INSERT INTO WorkGradeReule (PaperID,ReuleName,MinValue,MaxValue) SELECT ID,'一般',6,14.99 FROM WorkPaperInfo WHERE ExamName='计算机使用习惯测评';
INSERT INTO WorkGradeReule (PaperID,ReuleName,MinValue,MaxValue) SELECT ID,'较差',0,5.99 FROM WorkPaperInfo WHERE ExamName='计算机使用习惯测评';
INSERT INTO WorkExamUser (PaperID,UserCode,ExamName,SubjectName,GetCountFen,Flag,LoginIP)
 SELECT ID,'test',ExamName,SubjectName,0,'A','' FROM WorkPaperInfo WHERE ExamName='计算机使用习惯测评';
GO

-- The other five question types of subject 1, as the exam pages read them: F 作文 (graded by hand), G 论述 and H 分析
-- (OKAnswer = key words joined by ",", each worth its share), I 操作 (the answer is an uploaded file, graded by hand;
-- OKAnswer = the reference answer's file in PublicFile),
-- J 综合 (one ___ a blank, OKAnswer = the blanks' answers joined by #, each blank worth the paper's score per blank).
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'F','以《计算机与我的工作》为题，写一篇不少于300字的短文。','计算机软件','C','','紧扣题目，结构完整，语句通顺。','按内容、结构和语言给分。','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'G','论述计算机网络对现代办公的影响。','计算机软件','C','','资源共享,信息传递,协同工作','答出资源共享、信息传递、协同工作各得三分之一。','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'H','分析计算机运行变慢的常见原因。','计算机硬件','C','','内存不足,病毒,磁盘空间不足','答出内存不足、病毒、磁盘空间不足各得三分之一。','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'I','在Word中新建一个文档，输入你的姓名后保存，把文件作为答案上传。','计算机软件','C','','SampleOperAnswer.txt','文档中写有考生的姓名即可。','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'J','计算机中央处理器的英文简称是___，断电后数据会丢失的存储器是___。','计算机硬件','C','','CPU#内存','两空依次为CPU、内存。','A','No','','','A','N',0,getdate(),'admin','N');
INSERT INTO RubricInfo (SubjectID,RubricType,RubricTitle,LoreName,Difficulty,OptionAnswer,OKAnswer,OKMemo,IsShare,IsCheck,RubricFileName,VodFileName,Flag,IsUse,RndNumber,CreatTime,CreatNumberNO,IsDel) VALUES (1,'J','计算机软件分为___软件和___软件，Windows属于___软件。','计算机软件','C','','系统#应用#系统','三空依次为系统、应用、系统。','A','No','','','A','N',0,getdate(),'admin','N');
GO
