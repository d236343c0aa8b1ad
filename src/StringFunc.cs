/// <summary>
/// Static string helpers. RemoveEmptyLine splits on carriage returns and then on newlines, keeps
/// the nonempty lines (trimmed when aTrim is set) and ends each one with a newline.
/// ReplaceNotLetterOrDigit replaces each non-letter character with aCReplace.
/// </summary>
public class StringFunc 
{
	/// <summary>
	/// 空行を削除する.
	/// </summary>
	/// <returns>The empty line.</returns>
	/// <param name="aStr">A string.</param>
	public static string RemoveEmptyLine(string aStr, bool aTrim = true)
	{
		string rTrimPlus = string.Empty;
		string[] rSplitString = aStr.Split('\r');
		for(int i =  0; i < rSplitString.Length; i++)
		{
			if( !string.IsNullOrEmpty(rSplitString[i]) )
			{
				if(aTrim)
					rSplitString[i] = rSplitString[i].Trim();

				rTrimPlus += rSplitString[i];
				rTrimPlus += "\n";
			}
		}

		// The second pass drops the pieces the first pass leaves. With trimming, "a\r\n\r\nb"
		// gives "a\n\nb\n" after the first pass and "a\nb\n" after this one.
		rSplitString = rTrimPlus.Split('\n');

		rTrimPlus = string.Empty; 
		for(int i =  0; i < rSplitString.Length; i++)
		{
			if( !string.IsNullOrEmpty(rSplitString[i]) )
			{
				if(aTrim)
					rSplitString[i] = rSplitString[i].Trim();

				rTrimPlus += rSplitString[i];
				rTrimPlus += "\n";
			}
		}

		return rTrimPlus;
	}

	/// <summary>
	/// 文字列から、文字だけ(濁音半濁音を含む)を抜き出す.
	/// 抜き出せなかったのは、aCReplaceにする.
	/// </summary>
	/// <returns>The not digit and letter.</returns>
	/// <param name="sStrSrc">Source String.</param>
	public static string ReplaceNotLetterOrDigit(string sStrSrc, char aCReplace)
	{
		char[] rCSrc = sStrSrc.ToCharArray();

		for(int i = 0; i < rCSrc.Length; i++)
		{
				// Only char.IsLetter is tested, so digits and punctuation are replaced as well.
				if(!char.IsLetter(rCSrc[i]))
					rCSrc[i] = aCReplace;
		}
		
		string rRet = string.Empty;
		for(int i = 0; i < rCSrc.Length; i++)
		{
			rRet += rCSrc[i];
		}
		
		return rRet;
	}
}
