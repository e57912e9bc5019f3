/*
 * Holds one form topic whose type-specific settings live in an ExtBodyBase. TopicBodyFactory picks
 * the body class from the NewTopicType, and that body converts itself to and from JSON.
 */
using System;
using ValroZo.Models.Topic;

namespace ValroZo.Models
{
    public sealed class NewTopic
    {
        /// <summary>
        /// Leaves TopicBody null, so GetJson throws until TopicBody is assigned.
        /// </summary>
        public NewTopic() { }


        /// <summary>
        /// 创建用 
        /// </summary>
        public NewTopic(NewTopicType type)
        {
            this.Type = type;
            TopicBody = TopicBodyFactory.GetNewTopicExtBody(type);
        }

        /// <summary>
        /// 加载用
        /// </summary>
        public NewTopic(NewTopicType type,string json)
        {
            // Type must be set before InitExtBody runs, because the factory reads this.Type to
            // choose which body class parses the json.
            this.Type = type;
            
            TopicBody = InitExtBody(json);
        }
        public string Id { get; set; }
        public int TaskId { get; set; }
        public string Title { get; set; }

        public NewTopicType Type { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public int SeqNo { get; set; }
        /// <summary>
        /// 是否为必填项
        /// </summary>
        public bool IsFillNeccssery { get; set; }
        /// <summary>
        /// 仅主办方可见
        /// </summary>
        public bool OnlyManagerCanSee { get; set; }
        public ExtBodyBase TopicBody { get; set; }
        private ExtBodyBase InitExtBody(string json)
        {
            ExtBodyBase  baseObj= TopicBodyFactory.GetNewTopicExtBody(this.Type);
            return baseObj.ToObject(json);
        }
        /// <summary>
        /// 获得ExtBody的Json
        /// </summary>
        public string GetJson()
        {
            // Serializes only the type-specific body, not Title, SeqNo or the other topic fields.
            return this.TopicBody.ToJson();
        }

    }

}
