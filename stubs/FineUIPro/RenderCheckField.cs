// Stand-in for FineUIPro's RenderCheckField: a grid column of check boxes that cell editing changes.
// Its editor is a check box; a true, "True" or 1 value shows checked, and the edited value comes back as a boolean.
namespace FineUIPro
{
    public class RenderCheckField : RenderField
    {
        public RenderCheckField()
        {
            Editor.Add(new CheckBox());
            FieldType = FieldType.Boolean;
        }

        internal override string GetValue(object dataItem, int rowIndex)
        {
            object v = Util.GetValue(dataItem, DataField);
            bool b = v is bool ? (bool)v : v != null && (v.ToString() == "1" || v.ToString().ToLower() == "true");
            return b ? "True" : "False";
        }
    }
}
