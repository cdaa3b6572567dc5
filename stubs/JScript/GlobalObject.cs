// Stand-in for Microsoft.JScript.GlobalObject (the .NET Framework's JScript runtime, which Mono does not ship):
// escape() as JavaScript's escape does it, the one member the pages call.
using System.Text;

namespace Microsoft.JScript
{
    public class GlobalObject
    {
        private const string Unescaped = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789@*_+-./";

        public static string escape(string @string)
        {
            var sb = new StringBuilder();
            foreach (char c in @string ?? string.Empty)
            {
                if (Unescaped.IndexOf(c) >= 0)
                {
                    sb.Append(c);
                }
                else if (c < 256)
                {
                    sb.Append('%').Append(((int)c).ToString("X2"));
                }
                else
                {
                    sb.Append("%u").Append(((int)c).ToString("X4"));
                }
            }
            return sb.ToString();
        }
    }
}
