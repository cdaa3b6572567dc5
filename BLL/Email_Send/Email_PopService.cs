using System.Linq;

namespace BLL.Email_Send
{
    /// <summary>
    /// The mail server settings (Email_Pop).
    /// </summary>
    public static class Email_PopService
    {
        public static Model.Email_Pop GetEmail_Pop(string emailId)
        {
            return Funs.DB.Email_Pop.FirstOrDefault(x => x.EmailID == emailId);
        }
    }
}
