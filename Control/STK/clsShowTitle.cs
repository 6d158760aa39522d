/*
 * Caches the title table from ClsFileFormatControl.getFileFormatShowTitle in a static field on
 * first use. Callers filter it by datatype, or by datatype and subtype, to get the matching rows
 * or the first row's title text.
 */
namespace Control.STK
{
	using System.Data;

	public class clsShowTitle
	{
		private static DataTable dtmenuTitles;

		public static DataTable MenuTitles
		{
			get
			{
				// A null result is not cached, so the load runs again on the next access.
				if (dtmenuTitles == null)
				{
					ClsFileFormatControl clsFileFormatControl = new ClsFileFormatControl();
					dtmenuTitles = clsFileFormatControl.getFileFormatShowTitle();
				}
				return dtmenuTitles;
			}
		}

		public static DataRow[] getTypes(int type)
		{
			return MenuTitles.Select("datatype =" + type.ToString());
		}

		public static string getTypeName(int type)
		{
			DataRow[] types = null;
			types = MenuTitles.Select("datatype =" + type.ToString());
			string text = string.Empty;
			// No match gives an empty string; with several matches, only the first row's menutitle
			// is returned.
			if ((types != null) && (types.Length > 0))
			{
				text = types[0]["menutitle"].ToString();
			}
			return text;
		}

		public static DataRow[] getSubType(int type, int subtype)
		{
			// For type 3 and subtype 1, the filter reads "datatype =3 and subtype=1".
			return MenuTitles.Select("datatype =" + type.ToString() + " and subtype=" + subtype.ToString());
		}

		public static string getSubTypeName(int type, int subtype)
		{
			DataRow[] subTypes = null;
			subTypes = MenuTitles.Select("datatype =" + type.ToString() + " and subtype=" + subtype.ToString());
			string text = string.Empty;
			if ((subTypes != null) && (subTypes.Length > 0))
			{
				text = subTypes[0]["subtitle"].ToString();
			}
			return text;
		}
	}
}
