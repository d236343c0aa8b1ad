// Replacement for MiniJSON: hands the text on to the framework's JavaScriptSerializer.
// An array comes back as an IList, an object as an IDictionary with string keys.
namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string aJson)
		{
			return new System.Web.Script.Serialization.JavaScriptSerializer().DeserializeObject(aJson);
		}
	}
}
