/*
 * Builds forms and save-interface objects by reflection from an assembly named "junction" followed
 * by ClsGlobal.defaultUsedSoftware, so that setting picks the implementation at run time. Each
 * factory loads that assembly, instantiates one fixed type name inside it and returns null on
 * failure.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using Boundary.EAI;

namespace DBAccess.BRATANIA
{
    /// <summary>
    /// 数据库访问类
    /// </summary>
    public sealed class DataAccess
    {
        /// <summary>
        /// Private so the class is reached only through its static factories.
        /// </summary>
        private DataAccess()
        {
        }

        /// <summary>
        /// 程序集名称前缀
        /// </summary>
        private static string pathPre = "junction";
        
        /// <summary>
        /// 创建参数设置窗口
        /// </summary>
        /// <returns></returns>
        public static Form CreateParameterDB()
        {

            try
            {
                string assemblyName1 = pathPre + ClsGlobal.defaultUsedSoftware;
                string assemblyName = assemblyName1 + ".FrmParameterDB";

               // A setting of Demo loads assembly junctionDemo and type
               // junctionDemo.FrmParameterDB. A missing assembly throws and is logged; a missing
               // type makes CreateInstance return null.
               return (Form)(Assembly.Load(assemblyName1).CreateInstance(assemblyName));

            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return null;
            }
        }
        /// <summary>
        /// 创建出库提交接口
        /// </summary>
        /// <returns></returns>
        public static ISTKSaveDBInterface CreateSTKSaveDBInterface()
        {

            try
            {
                string assemblyName1 = pathPre + ClsGlobal.defaultUsedSoftware;

                string assemblyName = assemblyName1 + ".ClsSTKSaveDBControl";

                return (ISTKSaveDBInterface)(Assembly.Load(assemblyName1).CreateInstance(assemblyName));

            }
            catch
            {

                // Unlike CreateParameterDB, failures here return null without logging.
                return null;
            }
        }

        /// <summary>
        /// 创建资产提交接口
        /// </summary>
        /// <returns></returns>
        public static ISTKSaveDBInterface CreateDORREVIKSaveDBInterface()
        {
            try
            {
                string assemblyName1 = pathPre + ClsGlobal.defaultUsedSoftware;

                // Same assembly, type ClsDORREVIKSaveDBControl. An instance that doesn't implement
                // ISTKSaveDBInterface makes the cast throw, which also yields null.
                return (ISTKSaveDBInterface)(Assembly.Load(assemblyName1).CreateInstance(assemblyName1 + ".ClsDORREVIKSaveDBControl"));
            }
            catch
            {
                return null;
            }
        }
      
     
    }
}
