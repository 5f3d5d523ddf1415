/*
 * A Windows Forms tool that fills one of three Excel templates with a date, payee, amount, purpose
 * and password, then prints it or shows a print preview through Excel automation. The payee,
 * amount, purpose and password are saved to an XML file next to the executable after printing and
 * reloaded into the text boxes when the form loads. Each print or preview copies the template to a
 * scratch file in the temp folder and edits only that copy.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Excel;
using System.Reflection;

namespace CheckPrint
{
	/// <summary>
	/// CheckPrintForm 的摘要说明。
	/// </summary>
	public class CheckPrintForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button PrintButton;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label Datelabel;
		private System.Windows.Forms.Label Companylabel;
		private System.Windows.Forms.Label MoneyLbl;
		private System.Windows.Forms.TextBox txtMoney;
		private System.Windows.Forms.Label UseForLbl;
		private System.Windows.Forms.TextBox txtUseFor;
		private System.Windows.Forms.TextBox txtReceiver;
		private System.Windows.Forms.Button PreviewButton;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button SoftCorp;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.CheckBox NoPrintDate;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		/// <summary>
		/// The settings file read at load and rewritten after each print, kept in the application's
		/// base directory.
		/// </summary>
		private string sConfigure=System.AppDomain.CurrentDomain.BaseDirectory+"Configure.xml";
		private string sAppDir=System.AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// A single fixed scratch path under TEMP, overwritten by each print or preview.
		/// </summary>
		private string sFilePath=System.Environment.GetEnvironmentVariable("TEMP")+"\\支票打印";
		private System.Windows.Forms.TextBox txtPW;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CheckPrintForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing; the base form always runs its
			// own cleanup.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CheckPrintForm));
			this.PrintButton = new System.Windows.Forms.Button();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.Datelabel = new System.Windows.Forms.Label();
			this.Companylabel = new System.Windows.Forms.Label();
			this.txtReceiver = new System.Windows.Forms.TextBox();
			this.MoneyLbl = new System.Windows.Forms.Label();
			this.txtMoney = new System.Windows.Forms.TextBox();
			this.UseForLbl = new System.Windows.Forms.Label();
			this.txtUseFor = new System.Windows.Forms.TextBox();
			this.PreviewButton = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.SoftCorp = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.NoPrintDate = new System.Windows.Forms.CheckBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.txtPW = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// PrintButton
			// 
			this.PrintButton.Location = new System.Drawing.Point(64, 136);
			this.PrintButton.Name = "PrintButton";
			this.PrintButton.Size = new System.Drawing.Size(56, 24);
			this.PrintButton.TabIndex = 0;
			this.PrintButton.Text = "打印(&P)";
			this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Location = new System.Drawing.Point(72, 7);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(113, 21);
			this.dateTimePicker1.TabIndex = 1;
			// 
			// Datelabel
			// 
			this.Datelabel.Location = new System.Drawing.Point(11, 13);
			this.Datelabel.Name = "Datelabel";
			this.Datelabel.Size = new System.Drawing.Size(72, 16);
			this.Datelabel.TabIndex = 2;
			this.Datelabel.Text = "日    期：";
			// 
			// Companylabel
			// 
			this.Companylabel.Location = new System.Drawing.Point(11, 45);
			this.Companylabel.Name = "Companylabel";
			this.Companylabel.Size = new System.Drawing.Size(72, 23);
			this.Companylabel.TabIndex = 3;
			this.Companylabel.Text = "收款公司：";
			// 
			// txtReceiver
			// 
			this.txtReceiver.Location = new System.Drawing.Point(72, 40);
			this.txtReceiver.Name = "txtReceiver";
			this.txtReceiver.Size = new System.Drawing.Size(355, 21);
			this.txtReceiver.TabIndex = 3;
			this.txtReceiver.Text = "";
			// 
			// MoneyLbl
			// 
			this.MoneyLbl.AutoSize = true;
			this.MoneyLbl.Location = new System.Drawing.Point(11, 77);
			this.MoneyLbl.Name = "MoneyLbl";
			this.MoneyLbl.Size = new System.Drawing.Size(66, 17);
			this.MoneyLbl.TabIndex = 6;
			this.MoneyLbl.Text = "金    额：";
			// 
			// txtMoney
			// 
			this.txtMoney.Location = new System.Drawing.Point(72, 72);
			this.txtMoney.MaxLength = 20;
			this.txtMoney.Name = "txtMoney";
			this.txtMoney.Size = new System.Drawing.Size(113, 21);
			this.txtMoney.TabIndex = 4;
			this.txtMoney.Text = "";
			// 
			// UseForLbl
			// 
			this.UseForLbl.Location = new System.Drawing.Point(11, 110);
			this.UseForLbl.Name = "UseForLbl";
			this.UseForLbl.Size = new System.Drawing.Size(72, 23);
			this.UseForLbl.TabIndex = 8;
			this.UseForLbl.Text = "用    途：";
			// 
			// txtUseFor
			// 
			this.txtUseFor.Location = new System.Drawing.Point(72, 106);
			this.txtUseFor.Name = "txtUseFor";
			this.txtUseFor.Size = new System.Drawing.Size(355, 21);
			this.txtUseFor.TabIndex = 6;
			this.txtUseFor.Text = "";
			// 
			// PreviewButton
			// 
			this.PreviewButton.Location = new System.Drawing.Point(8, 136);
			this.PreviewButton.Name = "PreviewButton";
			this.PreviewButton.Size = new System.Drawing.Size(56, 24);
			this.PreviewButton.TabIndex = 7;
			this.PreviewButton.Text = "预览(&V)";
			this.PreviewButton.Click += new System.EventHandler(this.PreviewButton_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(371, 136);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(56, 24);
			this.button1.TabIndex = 11;
			this.button1.Text = "退出(&Q)";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// SoftCorp
			// 
			this.SoftCorp.Location = new System.Drawing.Point(232, 136);
			this.SoftCorp.Name = "SoftCorp";
			this.SoftCorp.Size = new System.Drawing.Size(136, 24);
			this.SoftCorp.TabIndex = 0;
			this.SoftCorp.Text = "软件开发公司网站(&F)";
			this.SoftCorp.Click += new System.EventHandler(this.SoftCorp_Click);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(440, 8);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(376, 536);
			this.textBox1.TabIndex = 12;
			this.textBox1.Text = "";
			// 
			// NoPrintDate
			// 
			this.NoPrintDate.Location = new System.Drawing.Point(206, 7);
			this.NoPrintDate.Name = "NoPrintDate";
			this.NoPrintDate.Size = new System.Drawing.Size(90, 24);
			this.NoPrintDate.TabIndex = 2;
			this.NoPrintDate.Text = "不打印日期";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 160);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(419, 296);
			this.pictureBox1.TabIndex = 14;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(8, 394);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(419, 150);
			this.pictureBox2.TabIndex = 15;
			this.pictureBox2.TabStop = false;
			// 
			// txtPW
			// 
			this.txtPW.Location = new System.Drawing.Point(235, 72);
			this.txtPW.Name = "txtPW";
			this.txtPW.Size = new System.Drawing.Size(192, 21);
			this.txtPW.TabIndex = 5;
			this.txtPW.Text = "";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(200, 77);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 17);
			this.label1.TabIndex = 6;
			this.label1.Text = "密码：";
			// 
			// CheckPrintForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(824, 549);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.NoPrintDate);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.txtUseFor);
			this.Controls.Add(this.txtMoney);
			this.Controls.Add(this.txtReceiver);
			this.Controls.Add(this.MoneyLbl);
			this.Controls.Add(this.txtPW);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.PreviewButton);
			this.Controls.Add(this.dateTimePicker1);
			this.Controls.Add(this.PrintButton);
			this.Controls.Add(this.SoftCorp);
			this.Controls.Add(this.UseForLbl);
			this.Controls.Add(this.Companylabel);
			this.Controls.Add(this.Datelabel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CheckPrintForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "F8普通激光打印机打支票，财务小帮手";
			this.Load += new System.EventHandler(this.CheckPrintForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop on this thread until the form closes; STAThread above is
			// required for the Excel COM calls.
			System.Windows.Forms.Application.Run(new CheckPrintForm());
		}

		private void PrintButton_Click(object sender, System.EventArgs e)
		{
			// Printing comes first; the fields are saved only after the Excel work returns.
			OutPutButtonOperation("1");
			//写信息到配置文件里
			try
			{
				// Builds a one-table, one-row DataSet whose column names match the keys that
				// CheckPrintForm_Load reads back.
				System.Data.DataSet _DataSet=new System.Data.DataSet("NewDataSet");
				System.Data.DataTable myDataTable=_DataSet.Tables.Add("Table");
				myDataTable.Columns.Add("txtReceiver",Type.GetType("System.String"));
				myDataTable.Columns.Add("txtMoney",Type.GetType("System.String"));
				myDataTable.Columns.Add("txtUseFor",Type.GetType("System.String"));
				myDataTable.Columns.Add("txtPW",Type.GetType("System.String"));

				System.Data.DataRow myDataRow=myDataTable.NewRow();
				myDataRow["txtReceiver"]=this.txtReceiver.Text;
				myDataRow["txtMoney"]=this.txtMoney.Text;
				myDataRow["txtUseFor"]=this.txtUseFor.Text;
				myDataRow["txtPW"]=this.txtPW.Text;

				myDataTable.Rows.Add(myDataRow);
				// WriteXml replaces the whole file, so only the latest values are kept; any
				// failure is silently ignored.
				_DataSet.WriteXml(sConfigure);
				_DataSet.Dispose();
			}
			catch
			{
				
			}
		}
		/// <summary>
		/// "1" prints directly and "2" shows a preview; any other value fills the sheet and closes
		/// Excel without output.
		/// </summary>
		private void OutPutButtonOperation(string sOperationStyle)
		{
			string sTemplate;
			// Template choice: a checked box selects M3; otherwise January to October selects M1,
			// and November or December selects M2 (month 12 gives M2).
			if(this.NoPrintDate.Checked==true)
				sTemplate=sAppDir+"M3";
			else if (dateTimePicker1.Value.Month<11)
				sTemplate=sAppDir+"M1";//复制模板
			else
				sTemplate=sAppDir+"M2";
			// Overwriting is allowed so a scratch file left by an earlier run does not block the
			// copy.
			File.Copy(sTemplate,sFilePath,true);
			//打印模块//
			object Nothing = System.Reflection.Missing.Value;
			System.GC.Collect();// 垃圾回收，释放内存
			Excel.Application myExcel=null;
			try		
			{
				// If Excel cannot be created, a message is shown and nothing is written or
				// printed.
				myExcel=new Excel.ApplicationClass();
			}
			catch
			{
				MessageBox.Show("安装Excel2003或以上版本,才能运行本软件,本机尚未安装,不能使用!\r\n感谢您选择本公司软件!","使用提示");
				return;
			}
			try
			{
				Excel.Workbook myWorkbook=myExcel.Workbooks.Open(
					sFilePath, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing);
				Excel.Worksheet myWorksheet=(Excel.Worksheet)myWorkbook.Sheets[1];
				myWorksheet.Cells[22,7]=this.dateTimePicker1.Value;
				// An empty payee gets a single space rather than a bare apostrophe.
				if(this.txtReceiver.Text=="")
					myWorksheet.Cells[23,7]=" ";
				else
					myWorksheet.Cells[23,7]="'"+this.txtReceiver.Text;
				myWorksheet.Cells[24,7]=this.txtMoney.Text;
				myWorksheet.Cells[25,7]="'"+this.txtUseFor.Text;
				myWorksheet.Cells[6,9] = "'"+txtPW.Text;
				if(sOperationStyle=="1")//直接打印
					myWorksheet.PrintOut(1,1,1,false,Nothing,Nothing,Nothing,Nothing);
				if(sOperationStyle=="2")//打印预览
				{
					// Excel must be visible for the preview window to appear; PrintPreview blocks
					// until it is closed.
					myExcel.Visible=true;
					myWorksheet.PrintPreview(false);
				}
				myExcel.Visible=false;
				// Alerts are turned off so closing the modified copy does not prompt to save.
				myExcel.DisplayAlerts=false;
				myExcel.Workbooks.Close();
				myExcel.Application.Quit();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally 
			{
				MDLY.Win.Common.Function.shutExcel(myExcel);
			}
		}
		/// <summary>
		/// 窗口装载时运行
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CheckPrintForm_Load(object sender, System.EventArgs e)
		{
			// The help text is set before the settings file is read, so it is shown even if
			// reading fails.
			this.textBox1.Text="本软件属于免费软件！\r\n\r\n如果您在使用过程中有什么不满意，请联系我们。\r\n1.正常使用方法：打印支票时，需要把打印机卡纸器往里挪到正好卡住支票即可，如左图中展示。\r\n\r\n2.支票放置方法：正面朝上，存根朝外。\r\n\r\n3.初次测试方法：第一次打印前，先用和支票一样大的白纸做试验打印，打印出来后，套到支票上查看位置是否准确，如果套打不准，则因为打印机不同（测试用打印机是Epson6200、HP三合一M1005）而需要适当调整。\r\n-----------------------------------------------------\r\n使用环境：使用该软件，需要您的计算机安装微软.net运行环境FrameWork1.1；如果可以直接运行表示已经安装，无需重复安装！\r\n\r\nFrameWork1.1下载地址：\r\nhttp://download.microsoft.com/download/7/b/9/7b90644d-1af0-42b9-b76d-a2770319a568/dotnetfx.exe\r\n\r\nFrameWork1.1补丁\r\nhttp://download.microsoft.com/download/8/b/4/8b4addd8-e957-4dea-bdb8-c4e00af5b94b/NDP1.1sp1-KB867460-X86.exe\r\n-----------------------------------------------------\r\n北京辅千成软件有限公司还提供各种会员管理系统:\r\n1. 健身俱乐部管理软件 、\r\n2. 瑜珈馆管理软件 、\r\n3. 多项目健身俱乐部管理软件 、\r\n4. 跆拳道管理软件 、\r\n5. 马术俱乐部管理软件 、\r\n6. 台球管理软件 、\r\n7. 游泳馆管理软件 、\r\n8. 网球场管理软件 、\r\n9. 体育场管理软件 、\r\n10.语言培训学校管理软件 、\r\n11.洗浴桑拿管理软件 、\r\n12.棋牌管理软件 、\r\n13.洗浴足疗管理软件 、\r\n14.高尔夫会所管理软件 、\r\n15.…-----------------------------------------------------\r\n如果您想跟多了解本公司，请上公司网站：\r\nhttp://www.RENROMEX.example\r\n祝您使用软件愉快！";
			if(File.Exists(sConfigure)==true)
			{
				try
				{
					System.Data.DataSet _DataSet=new System.Data.DataSet();
					_DataSet.ReadXml(sConfigure);
					
					// A file with no table leaves the fields empty; a table with no rows or a
					// missing column throws and shows the warning below.
					if(_DataSet.Tables.Count==0)
						return;
					System.Data.DataTable _Table=_DataSet.Tables[0];
					this.txtReceiver.Text=_Table.Rows[0]["txtReceiver"].ToString();
					this.txtMoney.Text=_Table.Rows[0]["txtMoney"].ToString();
					this.txtUseFor.Text=_Table.Rows[0]["txtUseFor"].ToString();
					txtPW.Text=_Table.Rows[0]["txtPW"].ToString();

				}
					
				catch
				{
					MessageBox.Show("读取Bin配置文件错误!",":-(",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				
			}
		}
	
		#region//连接至公司网站
		private void SoftCorp_Click(object sender, System.EventArgs e)
		{
			// Opens the site in Internet Explorer by executable name.
			System.Diagnostics.Process.Start("IExplore.exe", "www.RENROMEX.example");
		}
		#endregion

		#region//结束程序
		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		#region//打印预览
		private void PreviewButton_Click(object sender, System.EventArgs e)
		{
			// Preview uses the same fill path as printing but does not save the fields.
			OutPutButtonOperation("2");
		}
		#endregion
	}
}
