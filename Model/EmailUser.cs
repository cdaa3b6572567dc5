/*
 * Has no Table or Column attributes, so LINQ to SQL maps it to nothing. It only carries the
 * receiver values of a reminder mail in memory.
 */
namespace Model
{
    /// <summary>
    /// A receiver of the evaluation reminder mail (View_EmailUser_Send, View_EmailUserLeader_Send).
    /// </summary>
    public class EmailUser
    {
        /// <summary>
        /// ConGuid is a string here, while EmailUserView and EmailUserLeaderView map it as Guid?.
        /// Copying from those views needs a conversion.
        /// </summary>
        public string ConGuid { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string FO_NO { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// UserType is a string here but a non-null int in both views, so it must be converted when
        /// copied.
        /// </summary>
        public string UserType { get; set; }
        public int? dateYear { get; set; }
        public int? dateMonth { get; set; }
        public int? emailType { get; set; }
        public string emailName { get; set; }
        public int? IsEvaluateType { get; set; }
        public string IsEvaluateName { get; set; }
        public int? IsSafetyEvaluate { get; set; }
    }
}
