/*
 * Carries a crossword's settings and metadata: name, dates, status, grid width and height, max
 * char, pool and word values, and a dropSimilar value.
 */
namespace pridelix.Models.Crosswords
{
    public class InfoCrosswordModel
    {
        int id;
        string name;
        string datePublic;
        int status;
        string created;
        string updated;
        int width;
        int height;
        int maxChar;
        int maxPool;
        int maxWords;
        /// <summary>
        /// Start and end dates are kept as raw strings, and nothing here parses them.
        /// </summary>
        string dateStart;
        string dateEnd;
        int dropSimilar;
        /// <summary>
        /// Every property is setter-only, so the stored values cannot be read outside the class.
        /// </summary>
        public int Id { set => id = value; }
        public string Name { set => name = value; }
        public string DatePublic { set => datePublic = value; }
        public int Status { set => status = value; }
        public string Created { set => created = value; }
        public string Updated { set => updated = value; }
        public int Width { set => width = value; }
        public int Height { set => height = value; }
        public int MaxChar { set => maxChar = value; }
        public int MaxPool { set => maxPool = value; }
        public int MaxWords { set => maxWords = value; }
        public string DateStart { set => dateStart = value; }
        public string DateEnd { set => dateEnd = value; }
        public int DropSimilar { set => dropSimilar = value; }
    }
}
