/*
 * Writes a C# enum definition built from a string array to a file as UTF-8 with a byte order mark.
 */
using System.IO;
using System.Text;

/// <summary>
/// 列挙機能
/// </summary>
public static class EnumFunc
{
	/// <summary>
	/// 列挙コード書き出し
	/// </summary>
	public static void WriteEnum(string aFullPath,string aEnumName,string[] aStrEnumArr)
	{
		int i;
		string strMember = string.Empty;
		
		for(i = 0; i < aStrEnumArr.Length; i ++)
		{
			string strMemberName = StringFunc.ReplaceNotLetterOrDigit(aStrEnumArr[i],'_');
			strMember += "\te_" + i + "_";
			strMember += strMemberName;
			strMember += ",";
			strMember += "\n";
		}
		// Members take implicit values from 0, so the trailing e_max equals the input count, for
		// example 3 for three strings.
		strMember += "\te_";
		strMember += "max";
		strMember += ",";
		strMember += "\n";
		
		string strText = "public enum " + aEnumName + "\n{\n" + strMember + "}";
		
		File.WriteAllText(aFullPath,strText,new UTF8Encoding(true));
	}
}
