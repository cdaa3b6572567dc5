using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A receiver of a mail template (EmtempID): a user or a role (EmuserID, EmuserName), as sender list
    /// (EMPeopleType "0") or copy (EMPeopleType "1").
    /// </summary>
    [Table(Name = "dbo.Email_ToPeople")]
    public partial class Email_ToPeople
    {
        [Column(IsPrimaryKey = true)] public string EmID { get; set; }
        [Column] public string EmtempID { get; set; }
        [Column] public string EmuserID { get; set; }
        [Column] public string EmuserName { get; set; }
        [Column] public string EMPeopleType { get; set; }
        [Column] public string EmuaerEmailAddress { get; set; }
    }
}
