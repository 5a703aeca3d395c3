namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// The window that plays an imported media during the slide show. The add-in holds it through
    /// this interface, so that the add-in loads where the window's UI framework does not.
    /// </summary>
    public interface IPlayerWindow
    {
        double Left { get; set; }
        double Top { get; set; }
        double Height { get; set; }
        double Width { get; set; }
        void Stop();
    }
}
