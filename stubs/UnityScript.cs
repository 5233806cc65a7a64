// A stand-in for the UnityScript runtime (Boo.Lang and UnityScript.Lang) that gunselection was
// converted with; NuGet does not serve Boo.Lang. Only the two calls that the script makes.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, object right) => left + right;
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static float parseFloat(int value) => value;
	}
}
