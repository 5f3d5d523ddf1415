// Stand-in for Microsoft Excel's COM interop, which these machines lack (there is no COM here).
// Only the members that CheckPrintForm calls. It keeps what the program writes and, for
// PrintOut and PrintPreview, lists it on standard output instead of printing.

namespace Excel
{
	public interface Application
	{
		Workbooks Workbooks { get; }
		bool Visible { get; set; }
		bool DisplayAlerts { get; set; }
		Application Application { get; }
		void Quit();
	}

	public class ApplicationClass : Application
	{
		private Workbooks workbooks = new Workbooks();
		private bool visible;
		private bool displayAlerts = true;

		public Workbooks Workbooks
		{
			get { return workbooks; }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public bool DisplayAlerts
		{
			get { return displayAlerts; }
			set { displayAlerts = value; }
		}

		public Application Application
		{
			get { return this; }
		}

		public void Quit()
		{
			workbooks.Close();
		}
	}

	public class Workbooks
	{
		public Workbook Open(string Filename,
			object option1 = null, object option2 = null, object option3 = null, object option4 = null,
			object option5 = null, object option6 = null, object option7 = null, object option8 = null,
			object option9 = null, object option10 = null, object option11 = null, object option12 = null,
			object option13 = null, object option14 = null)
		{
			if(!System.IO.File.Exists(Filename))
				throw new System.Runtime.InteropServices.COMException("'" + Filename + "' could not be found.");
			return new Workbook(Filename);
		}

		// Nothing is kept open: what was written lives only in the Workbook objects
		public void Close()
		{
		}
	}

	public class Workbook
	{
		private Sheets sheets;

		internal Workbook(string path)
		{
			sheets = new Sheets(new Worksheet(path));
		}

		public Sheets Sheets
		{
			get { return sheets; }
		}
	}

	public class Sheets
	{
		private Worksheet[] sheets;

		internal Sheets(params Worksheet[] sheets)
		{
			this.sheets = sheets;
		}

		// Counted from 1, as in Excel
		public object this[object Index]
		{
			get { return sheets[System.Convert.ToInt32(Index) - 1]; }
		}
	}

	public class Worksheet
	{
		private string path;
		private Range cells = new Range();

		internal Worksheet(string path)
		{
			this.path = path;
		}

		public Range Cells
		{
			get { return cells; }
		}

		public void PrintOut(object From, object To, object Copies, object Preview,
			object printer, object toFile, object collate, object fileName)
		{
			List("PrintOut");
		}

		public void PrintPreview(object EnableChanges)
		{
			List("PrintPreview");
		}

		private void List(string what)
		{
			System.Console.WriteLine(what + ": " + path);
			foreach(System.Collections.DictionaryEntry cell in cells.written)
				System.Console.WriteLine("  Cells[" + cell.Key + "] = " + cell.Value);
		}
	}

	public class Range
	{
		// Each value written, under "row,column", in the order first written
		internal System.Collections.Specialized.OrderedDictionary written = new System.Collections.Specialized.OrderedDictionary();

		public object this[object RowIndex, object ColumnIndex]
		{
			set { written[RowIndex + "," + ColumnIndex] = value; }
		}
	}
}
