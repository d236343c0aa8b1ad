/*
 * Gives static access to the singleton's product name and builds the product page address by
 * placing that name between fixed path parts.
 */
using UnityEngine;

public class ProductManager : SingletonBase<ProductManager> {

	////商品名 その他自社サイトから表示する場合は親フォルダからの相対パス
	public string _StrProductName = string.Empty;

	//個別でセットしたいとき
	public static string productName{
		get{
			return SingletonBase<ProductManager>.instance._StrProductName;
		}
	}


	public static string productPage{
		get{
			return "https://draberel.example/product/"+ SingletonBase<ProductManager>.instance._StrProductName+"/";
		}
	}
}
