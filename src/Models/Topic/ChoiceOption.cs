/*
 * Plain data holder for one choice option, including a hidden flag.
 */
namespace ValroZo.Models.Topic
{
    public class ChoiceOption
    {
        public string Key { get; set; }
        public string Title { get; set; }
        public bool Hiden { get; set; }
    }
}
