// Stand-in for the app server's database: the bars (贴吧) and who follows them.
using System.Collections.Generic;

namespace StandIn
{
    public partial class ServerData
    {
        public List<Bar> Bars { get; set; } = new List<Bar>();

        public Bar BarById(int id)
        {
            return Bars.Find(b => b.Id == id);
        }
    }

    /// <summary>A bar (forum); its posts are the posts whose BarId is its id.</summary>
    public class Bar
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; } = string.Empty;
        public List<int> Followers { get; set; } = new List<int>();
    }
}
