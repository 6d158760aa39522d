/*
 * Creates software-specific objects at runtime by loading an assembly whose name is the "junction"
 * prefix joined with ClsGlobal.defaultUsedSoftware, then instantiating a type by its full name
 * inside it. Each factory method returns null when loading or creating fails, so callers must
 * check for null.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Boundary.BRATANIA;
using Boundary;


namespace DBAccess.BRATANIA
{
	#region 資料庫及檔案存取功能類別宣告

	/// <summary>
	/// DataAccess 的摘要描述。
	/// </summary>
	/// <remarks>
	/// 加入資料庫或檔案存取功能時所需進行的修改：
	/// 		在程式碼功能入口,加入適用各軟體的判斷
	/// 		將軟體資料夾複製到專案目錄底下
	/// 		加入適用各軟體存取功能的程式碼(位於一獨立的類別中)
	/// 		建立類似ClsISDBInterface.cs的檔案，且命名規則依據
	///					 Software-ModuleName-其他。如ClsOPISInvDBControl.cs
	/// 規劃說明：
	/// 		Migration和CE的存取功能為主要規劃目的。存取功能可參考ClsCEDBControl.cs
	/// 		系統功能可參考ClsOPDBControl.cs
	/// </remarks>
	public sealed class DataAccess
	{
    /// <summary>
    /// The private constructor keeps the class from being instantiated, so only the static
    /// factories are used.
    /// </summary>
    private DataAccess()
		{}

    /// <summary>
    /// Used as both the assembly name and the type's namespace; for a software value "X", the
    /// loaded assembly is "junctionX" and the form type is "junctionX.FrmParameterDB".
    /// </summary>
    private static string pathPre = "junction"; // 延伸線的程式路徑

		/// <summary>
    /// <para>參數資料庫的維護畫面。目前適用於OPIS的系統控制模組、庫存作業模組</para>
		/// </summary>
		/// <returns>參數資料庫的維護畫面</returns>
    /// <remarks>
    /// 各式版本的參數維護的共通參數，只能用一份，避免版本混搭
    /// </remarks> 
    public static Form CreateParameterDB()
    {
      try
      {
        string ClassPath = "";

        ClassPath = pathPre + ClsGlobal.defaultUsedSoftware + ".FrmParameterDB";

        // Assembly.Load throws if the assembly is missing, which lands in the catch;
        // CreateInstance returns null for an unknown type name, and casting null yields null.
        return (Form)Assembly.Load(pathPre + ClsGlobal.defaultUsedSoftware).CreateInstance(ClassPath);
      }
      catch (Exception er)
      {
        // The error is logged before null is returned.
        ClsFormInfo.LogError(er);
        return null;
      }
    }

    #region 存取STK資料庫使用

    /// <summary>
    /// 產生STK資料存取類別
    /// </summary>
    /// <returns>ISTKSaveDB Instance</returns>
    public static ISTKSaveDBInterface CreateSTKSaveDBInterface()
    {
      try
      {
        string ClassPath = "";

        ClassPath = pathPre + ClsGlobal.defaultUsedSoftware + ".ClsSTKSaveDBControl";

        return (ISTKSaveDBInterface)Assembly.Load(pathPre + ClsGlobal.defaultUsedSoftware).CreateInstance(ClassPath);
      }
      catch
      {
        // Any failure returns null here without logging.
        return null;
      }
    }

    #endregion
  }

	#endregion
}
