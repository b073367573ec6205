// Stand-in for Boo's runtime (Boo.Lang), which scripts converted from UnityScript import:
// only RuntimeServices.op_Addition, the string concatenation they call, and the empty
// namespaces Boo.Lang and UnityScript.Lang that they name in `using` lines.
namespace Boo.Lang
{
    internal static class Namespace { }
}

namespace UnityScript.Lang
{
    internal static class Namespace { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
        public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
        public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }
    }
}
