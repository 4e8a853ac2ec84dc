/*
 * One step of the scripted preview battle: what happens (auto), who talks, what is created and where.
 */
namespace Core.CSV
{
    public class TemplatePreview
    {
        public string id;
        public int auto;
        public string gameObject;
        public string talk;
        public string create;
        public string postion;
    }
}
