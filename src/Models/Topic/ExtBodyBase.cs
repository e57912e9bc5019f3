/*
 * Extra topic content serialized with Json.NET. ToObject deserializes into the runtime type of the
 * instance it is called on, and ToJson writes out the whole object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ValroZo.Models.Topic
{
    /// <summary>
    /// 题目扩展内容：填空类型与选项，按 JSON 读写
    /// </summary>
    public class ExtBodyBase
    {
        public BlankFillingType BlankFillingType { get; set; }
        public List<ChoiceOption> Options { get; set; }

        public ExtBodyBase ToObject(string json)
        {
            return (ExtBodyBase)JsonConvert.DeserializeObject(json, GetType());
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
