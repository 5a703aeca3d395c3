namespace Fenletor.CalvaZa.Capture.DirectShow.WindowsMediaFormat
{
    /// <summary>
    /// An audio codec of the Windows Media Format runtime. Its identifier is its codec index (int).
    /// </summary>
    public class WindowsMediaFormatWM9AudioCodec : IWM9AudioCodec
    {
        private int index;
        private string name;

        public WindowsMediaFormatWM9AudioCodec(int index, string name)
        {
            this.index = index;
            this.name = name;
        }

        public string GetName()
        {
            return this.name;
        }

        public object GetIdentifier()
        {
            return this.index;
        }

        public override string ToString()
        {
            return this.name;
        }
    }
}
