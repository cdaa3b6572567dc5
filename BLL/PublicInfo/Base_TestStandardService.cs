/*
 * Maintains the test-standard table Base_TestStandard through Funs.DB, with lookup, add, update,
 * delete and a drop-down list sorted by name. Each write that finds or inserts its row submits
 * immediately. No name-uniqueness helper is offered here.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Test standards (Base_TestStandard).
    /// </summary>
    public static class Base_TestStandardService
    {
        public static Model.Base_TestStandard GetTestStandardById(string testStandardId)
        {
            // Returns null when no standard has this id.
            return Funs.DB.Base_TestStandard.FirstOrDefault(x => x.TestStandardId == testStandardId);
        }

        /// <summary>
        /// The test standards (text TestStandardName, value TestStandardId).
        /// </summary>
        public static void InitTestStandardDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "TestStandardId";
            dropName.DataTextField = "TestStandardName";
            // The list is sorted by TestStandardName, and the please-select entry is added only
            // after DataBind.
            dropName.DataSource = (from x in Funs.DB.Base_TestStandard orderby x.TestStandardName select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }

        public static void AddTestStandard(Model.Base_TestStandard testStandard)
        {
            // The entity is inserted as given, so its TestStandardId must be filled in by the
            // caller.
            Funs.DB.Base_TestStandard.InsertOnSubmit(testStandard);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateTestStandard(Model.Base_TestStandard testStandard)
        {
            var old = Funs.DB.Base_TestStandard.FirstOrDefault(x => x.TestStandardId == testStandard.TestStandardId);
            if (old != null)
            {
                // Only name and remark are copied. An unknown id writes nothing.
                old.TestStandardName = testStandard.TestStandardName;
                old.Remark = testStandard.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteTestStandardById(string testStandardId)
        {
            var old = Funs.DB.Base_TestStandard.FirstOrDefault(x => x.TestStandardId == testStandardId);
            // An unknown id is ignored and nothing is submitted.
            if (old != null)
            {
                Funs.DB.Base_TestStandard.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
