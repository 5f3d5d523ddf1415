namespace MDLY.Win.Common
{
	/// <summary>
	/// 公用函数
	/// </summary>
	public class Function
	{
		/// <summary>
		/// 关闭Excel：不提示保存，退出，释放COM对象并回收，不留下Excel进程
		/// </summary>
		public static void shutExcel(Excel.Application myExcel)
		{
			// The error path gets here without Quit() having been called
			myExcel.DisplayAlerts=false;
			myExcel.Quit();
			if(System.Runtime.InteropServices.Marshal.IsComObject(myExcel))
				System.Runtime.InteropServices.Marshal.ReleaseComObject(myExcel);
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
		}
	}
}
