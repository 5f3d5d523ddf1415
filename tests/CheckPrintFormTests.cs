/*
 * Tests run the check printing form end to end: each test shows the form, sets controls found by
 * name, clicks buttons and checks three results. These are the cells Excel lists on standard
 * output, the Configure.xml file beside the program, and the template copy under TEMP. SetUp
 * deletes that file and points TEMP at a private directory, so every test starts with no saved
 * entries, and TearDown removes both again. Click captures the console only while the button runs,
 * and restores it even when the click throws.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace CheckPrint.Tests
{
	/// <summary>
	/// The form as Main creates it, shown, its buttons clicked. Run with MONO_IOMAP=all.
	/// </summary>
	[TestFixture]
	public class CheckPrintFormTests
	{
		/// <summary>
		/// BaseDirectory ends with a separator, so names are appended by plain concatenation.
		/// </summary>
		private string sAppDir=System.AppDomain.CurrentDomain.BaseDirectory;
		private string sConfigure;
		private string sTemp;
		/// <summary>
		/// ShowForm overwrites this without disposing the old form, so a test that shows the form
		/// twice disposes it first.
		/// </summary>
		private CheckPrintForm form;

		[SetUp]
		public void SetUp()
		{
			sConfigure=sAppDir+"Configure.xml";
			File.Delete(sConfigure);
			sTemp=Path.Combine(Path.GetTempPath(),"CheckPrintTests");
			Directory.CreateDirectory(sTemp);
			// The form copies its template under TEMP, where TemplateByMonthAndNoPrintDate reads
			// it back.
			System.Environment.SetEnvironmentVariable("TEMP",sTemp);
		}

		[TearDown]
		public void TearDown()
		{
			if(form!=null)
				form.Dispose();
			File.Delete(sConfigure);
			// The recursive delete also removes the browser script and its args file.
			Directory.Delete(sTemp,true);
		}

		private void ShowForm()
		{
			form=new CheckPrintForm();
			form.Show();
			// DoEvents lets Load run, so restored entries are in the text boxes before the
			// asserts.
			System.Windows.Forms.Application.DoEvents();
		}

		private Control Find(string name)
		{
			// Controls[name] searches only the form's direct children and gives null for an
			// unknown name.
			return form.Controls[name];
		}

		private void Enter(string receiver,string money,string useFor,string pw)
		{
			Find("txtReceiver").Text=receiver;
			Find("txtMoney").Text=money;
			Find("txtUseFor").Text=useFor;
			Find("txtPW").Text=pw;
		}

		private string Entries()
		{
			// Joining with "|" lets one assert cover all four boxes, and four empty boxes give
			// "|||".
			return Find("txtReceiver").Text+"|"+Find("txtMoney").Text+"|"+Find("txtUseFor").Text+"|"+Find("txtPW").Text;
		}

		// Clicks the button and returns what the Excel stand-in listed
		private string Click(string button)
		{
			StringWriter output=new StringWriter();
			TextWriter old=Console.Out;
			Console.SetOut(output);
			try
			{
				((Button)Find(button)).PerformClick();
			}
			finally
			{
				Console.SetOut(old);
			}
			return output.ToString();
		}

		[Test]
		public void StartOpensMainWindow()
		{
			ShowForm();
			Assert.IsTrue(form.Visible);
			foreach(string name in new string[]{"dateTimePicker1","NoPrintDate","txtReceiver","txtMoney","txtPW","txtUseFor"})
				Assert.IsNotNull(Find(name),name);
			Assert.AreEqual("日    期：收款公司：金    额：密码：用    途：不打印日期",
				Find("Datelabel").Text+Find("Companylabel").Text+Find("MoneyLbl").Text+Find("label1").Text+Find("UseForLbl").Text+Find("NoPrintDate").Text);
			Assert.AreEqual("预览(&V)打印(&P)软件开发公司网站(&F)退出(&Q)",
				Find("PreviewButton").Text+Find("PrintButton").Text+Find("SoftCorp").Text+Find("button1").Text);
			Assert.IsNotNull(((PictureBox)Find("pictureBox1")).Image);
			Assert.IsNotNull(((PictureBox)Find("pictureBox2")).Image);
			StringAssert.StartsWith("本软件属于免费软件！",Find("textBox1").Text);
		}

		[Test]
		public void LoadRestoresLastEntries()
		{
			File.WriteAllText(sConfigure,"<NewDataSet><Table><txtReceiver>甲公司</txtReceiver><txtMoney>100.00</txtMoney>"
				+"<txtUseFor>货款</txtUseFor><txtPW>1234</txtPW></Table></NewDataSet>");
			ShowForm();
			Assert.AreEqual("甲公司|100.00|货款|1234",Entries());
			form.Dispose();

			// A file with no table leaves the entries empty
			File.WriteAllText(sConfigure,"<NewDataSet />");
			ShowForm();
			Assert.AreEqual("|||",Entries());
		}

		[Test]
		public void QuitClosesWindow()
		{
			ShowForm();
			Click("button1");
			Assert.IsTrue(form.IsDisposed);
		}

		[Test]
		public void PrintListsEntriesAndSavesThem()
		{
			ShowForm();
			Enter("甲公司","100.00","货款","1234");
			string listing=Click("PrintButton");
			StringAssert.StartsWith("PrintOut: ",listing);
			// Receiver, use and password are written with a leading apostrophe and the amount
			// without one, at row,column keys.
			foreach(string cell in new string[]{"Cells[23,7] = '甲公司","Cells[24,7] = 100.00","Cells[25,7] = '货款","Cells[6,9] = '1234"})
				StringAssert.Contains(cell,listing);

			System.Data.DataSet saved=new System.Data.DataSet();
			saved.ReadXml(sConfigure);
			System.Data.DataRow row=saved.Tables[0].Rows[0];
			Assert.AreEqual("甲公司|100.00|货款|1234",row["txtReceiver"]+"|"+row["txtMoney"]+"|"+row["txtUseFor"]+"|"+row["txtPW"]);
		}

		[Test]
		public void PreviewListsEntriesAndSavesNothing()
		{
			ShowForm();
			Enter("","100.00","货款","1234");
			string listing=Click("PreviewButton");
			StringAssert.StartsWith("PrintPreview: ",listing);
			// An empty 收款公司 is written as a single space
			foreach(string cell in new string[]{"Cells[23,7] =  \n","Cells[24,7] = 100.00","Cells[25,7] = '货款","Cells[6,9] = '1234"})
				StringAssert.Contains(cell,listing);
			// Preview must not create the file that SetUp deleted.
			Assert.IsFalse(File.Exists(sConfigure));
		}

		[Test]
		public void TemplateByMonthAndNoPrintDate()
		{
			ShowForm();
			DateTimePicker date=(DateTimePicker)Find("dateTimePicker1");
			string copy=Path.Combine(sTemp,"支票打印");

			// These three cases show a month picking M1, the next month picking M2, and a ticked
			// NoPrintDate picking M3 for the same month as M1.
			date.Value=new DateTime(2026,10,31);
			Click("PreviewButton");
			Assert.AreEqual(File.ReadAllText(sAppDir+"M1"),File.ReadAllText(copy),"October");

			date.Value=new DateTime(2026,11,1);
			Click("PreviewButton");
			Assert.AreEqual(File.ReadAllText(sAppDir+"M2"),File.ReadAllText(copy),"November");

			date.Value=new DateTime(2026,10,31);
			((CheckBox)Find("NoPrintDate")).Checked=true;
			Click("PreviewButton");
			Assert.AreEqual(File.ReadAllText(sAppDir+"M3"),File.ReadAllText(copy),"不打印日期");
		}

		[Test]
		public void PrintWithTemplateMissingSavesNothing()
		{
			ShowForm();
			((DateTimePicker)Find("dateTimePicker1")).Value=new DateTime(2026,1,1);
			// January uses M1, so moving it away makes the print throw, and the finally puts it
			// back for the later tests.
			File.Move(sAppDir+"M1",sAppDir+"M1.away");
			try
			{
				Assert.Throws<FileNotFoundException>(delegate { Click("PrintButton"); });
			}
			finally
			{
				File.Move(sAppDir+"M1.away",sAppDir+"M1");
			}
			// A print that fails at the template must not save the entries.
			Assert.IsFalse(File.Exists(sConfigure));
		}

		[Test]
		public void SoftCorpOpensCompanySite()
		{
			string browser=Path.Combine(sTemp,"IExplore.exe");
			string args=Path.Combine(sTemp,"args");
			// The script writes to a temporary name and then renames it, so polling never reads a
			// half-written file.
			File.WriteAllText(browser,"#!/bin/sh\necho \"$@\" > '"+args+".new' && mv '"+args+".new' '"+args+"'\n");
			System.Diagnostics.Process.Start("chmod","+x "+browser).WaitForExit();
			string path=System.Environment.GetEnvironmentVariable("PATH");
			// With the temp directory first on PATH, the form's start of IExplore.exe runs this
			// script.
			System.Environment.SetEnvironmentVariable("PATH",sTemp+":"+path);
			try
			{
				ShowForm();
				Click("SoftCorp");
				// The browser process runs on its own, so this polls up to 100 times at 100 ms
				// each, about ten seconds.
				for(int i=0;i<100 && !File.Exists(args);i++)
					System.Threading.Thread.Sleep(100);
				Assert.AreEqual("www.RENROMEX.example\n",File.ReadAllText(args));
			}
			finally
			{
				System.Environment.SetEnvironmentVariable("PATH",path);
			}
		}
	}
}
