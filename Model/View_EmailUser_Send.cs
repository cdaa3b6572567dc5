/*
 * Declares three read models that LINQ to SQL fills from database views, one class per view, each
 * property taking the view column of the same name. The two reminder classes carry identical
 * columns but are distinct types with no shared base, so code that treats their rows alike must
 * copy them member by member. View_Sys_Users is keyed by UserId, and the other two classes by
 * ConGuid.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Users who get the evaluation reminder (Sys_UserToEMial, not leaders).
    /// </summary>
    [Table(Name = "dbo.View_EmailUser_Send")]
    public partial class View_EmailUser_Send
    {
        /// <summary>
        /// A non-nullable Guid key: a NULL in this column can't be materialized, and duplicate
        /// values within one DataContext resolve to a single tracked object.
        /// </summary>
        [Column(IsPrimaryKey = true)] public Guid ConGuid { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string UserName { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string Email { get; set; }
        [Column] public string UserType { get; set; }
        [Column] public int? DateYear { get; set; }
        [Column] public int? DateMonth { get; set; }
        /// <summary>
        /// EmailType, IsEvaluateType and IsSafetyEvaluate are int?, so a NULL column reads as null
        /// rather than 0.
        /// </summary>
        [Column] public int? EmailType { get; set; }
        [Column] public string EmailName { get; set; }
        [Column] public int? IsEvaluateType { get; set; }
        [Column] public string IsEvaluateName { get; set; }
        [Column] public int? IsSafetyEvaluate { get; set; }
    }

    /// <summary>
    /// Leaders who get the evaluation reminder (Sys_UserToEMial with IsLeader).
    /// </summary>
    [Table(Name = "dbo.View_EmailUserLeader_Send")]
    public partial class View_EmailUserLeader_Send
    {
        [Column(IsPrimaryKey = true)] public Guid ConGuid { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string UserName { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string Email { get; set; }
        [Column] public string UserType { get; set; }
        [Column] public int? DateYear { get; set; }
        [Column] public int? DateMonth { get; set; }
        [Column] public int? EmailType { get; set; }
        [Column] public string EmailName { get; set; }
        [Column] public int? IsEvaluateType { get; set; }
        [Column] public string IsEvaluateName { get; set; }
        [Column] public int? IsSafetyEvaluate { get; set; }
    }

    /// <summary>
    /// Users with their department code.
    /// </summary>
    [Table(Name = "dbo.View_Sys_Users")]
    public partial class View_Sys_Users
    {
        [Column(IsPrimaryKey = true)] public string UserId { get; set; }
        [Column] public string UserName { get; set; }
        [Column] public string Email { get; set; }
        [Column] public string DepartId { get; set; }
        [Column] public string DepartCode { get; set; }
        [Column] public string DepartName { get; set; }
        /// <summary>
        /// IsPost is bool?, so null, not false, comes back when the column is NULL.
        /// </summary>
        [Column] public bool? IsPost { get; set; }
    }
}
