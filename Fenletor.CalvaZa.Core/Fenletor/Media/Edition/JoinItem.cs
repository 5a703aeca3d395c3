/*
 * Holds one piece of a join: a file name with a start time and a duration, both long values in a
 * unit the code does not fix, set by the constructor and changeable later through plain
 * properties.
 */
namespace Fenletor.Media.Edition
{
    public class JoinItem
    {
        private string filename;
        private long starttime;
        private long duration;

        public string Filename
        {
            get
            {
                return this.filename;
            }

            set
            {
                this.filename = value;
            }
        }

        public long Starttime
        {
            get
            {
                return this.starttime;
            }

            set
            {
                this.starttime = value;
            }
        }

        public long Duration
        {
            get
            {
                return this.duration;
            }

            set
            {
                this.duration = value;
            }
        }

        /// <summary>
        /// No checks are made, so a null name or a negative time is stored as given.
        /// </summary>
        public JoinItem(string filename, long starttime, long duration)
        {
            Filename = filename;
            Starttime = starttime;
            Duration = duration;
        }
    }
}
