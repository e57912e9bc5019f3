using System.Collections.Generic;

namespace ValroZo.Models
{
    public class PrintSetting
    {
        public PrintSetting() {

            // Starts with an empty field list so callers can add fields without a null check.
            this.datas = new List<OnePrintField>();
            // Zero width and height mean no size has been set yet.
            this.PrintWidth =0;
            this.PrintHeight =0;
            // Defaults to single sheets rather than continuous paper.
            this.PrintSingleModel = true;
        }
        public List<OnePrintField> datas { get; set; }
        /// <summary>
        /// 宽度
        /// </summary>
        public int PrintWidth { get; set; }
        /// <summary>
        /// 高度
        /// </summary>
        public int PrintHeight { get; set; }


        /// <summary>
        /// 是否为单张纸 true：单张纸 false：连续纸
        /// </summary>
        public bool PrintSingleModel { get; set; }
    }
    /// <summary>
    /// 单个打印域
    /// </summary>
    public class OnePrintField
    {

        public OnePrintField() {
            // Defaults to true, so a field omitted from JSON deserializes as printed by the
            // administrator.
            front = true;
        }
        /// <summary>
        /// 左边距
        /// </summary>
        public float left { get; set; }
        /// <summary>
        /// 上边距
        /// </summary>
        public float top { get; set; }
        /// <summary>
        /// 区域宽度
        /// </summary>
        public float width { get; set; }
        /// <summary>
        /// 区域高度
        /// </summary>
        public float height { get; set; }
        /// <summary>
        /// 类型1=字符串；2=图片
        /// </summary>
        public float ftype { get; set; }
        /// <summary>
        /// 字段id
        /// </summary>
        public string fid { get; set; }
        /// <summary>
        /// 字段名称
        /// </summary>
        public string fname { get; set; }
        /// <summary>
        /// 字体大小
        /// </summary>
        public float fontsize { get; set; }
        /// <summary>
        /// 是否需要管理员打印
        /// </summary>
        public bool front { get; set; }

        /// <summary>
        /// 文字左右位置
        /// </summary>
        public string textAlign { get; set; }
    }
}
