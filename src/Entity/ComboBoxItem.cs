/*
 * Drop-down entry whose ToString returns Text, which a ComboBox shows as the item label.
 */
namespace ValroZo.Entity
{
    /// <summary>
    /// 下拉框选项：显示 Text，携带 Value
    /// </summary>
    public class ComboBoxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
