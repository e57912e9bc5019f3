/*
 * Creates the starting extended body for a new topic, with BlankFillingType left at its default
 * value.
 */
using System.Collections.Generic;

namespace ValroZo.Models.Topic
{
    public static class TopicBodyFactory
    {
        /// <summary>
        /// 选择题带空的选项列表，其余题型只有填空类型
        /// </summary>
        public static ExtBodyBase GetNewTopicExtBody(NewTopicType type)
        {
            var body = new ExtBodyBase();
            // Non-choice types keep Options null rather than empty, so callers must check before
            // adding options.
            if (type == NewTopicType.SingleChoice || type == NewTopicType.MultiChoice)
                body.Options = new List<ChoiceOption>();
            return body;
        }
    }
}
