using System;

namespace BLL
{
    /// <summary>
    /// An error whose message may be shown to the user as it is.
    /// </summary>
    public class FriendlyException : Exception
    {
        public FriendlyException(string message)
            : base(message)
        {
        }
    }
}
