// Stand-in for RefComm, the fingerprint reader vendor's template comparison library (no registry serves it):
// process(registered, verify) answers 1 when the template the reader posts matches a registered one, else 0.
// The reader itself is a device in the browser; here the templates are the strings it posts.
namespace BLL
{
    public static class RefComm
    {
        public static int process(string registerTemplate, string verifyTemplate)
        {
            if (string.IsNullOrEmpty(registerTemplate) || string.IsNullOrEmpty(verifyTemplate))
            {
                return 0;
            }
            return string.Equals(registerTemplate.Trim(), verifyTemplate.Trim(), System.StringComparison.Ordinal) ? 1 : 0;
        }
    }
}
