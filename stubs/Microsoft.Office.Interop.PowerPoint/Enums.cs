// Stand-in for the enumerations of Microsoft.Office.Interop.PowerPoint that the stand-in uses.
namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSlideShowState
    {
        ppSlideShowRunning = 1,
        ppSlideShowPaused = 2,
        ppSlideShowBlackScreen = 3,
        ppSlideShowWhiteScreen = 4,
        ppSlideShowDone = 5
    }

    /// <summary>
    /// This stub lacks the library's vertical title, body and object members (5, 6, 17).
    /// </summary>
    public enum PpPlaceholderType
    {
        ppPlaceholderMixed = -2,
        ppPlaceholderTitle = 1,
        ppPlaceholderBody = 2,
        ppPlaceholderCenterTitle = 3,
        ppPlaceholderSubtitle = 4,
        ppPlaceholderObject = 7,
        ppPlaceholderChart = 8,
        ppPlaceholderBitmap = 9,
        ppPlaceholderMediaClip = 10,
        ppPlaceholderOrgChart = 11,
        ppPlaceholderTable = 12,
        ppPlaceholderSlideNumber = 13,
        ppPlaceholderHeader = 14,
        ppPlaceholderFooter = 15,
        ppPlaceholderDate = 16,
        ppPlaceholderPicture = 18
    }

    public enum PpMouseActivation
    {
        ppMouseClick = 1,
        ppMouseOver = 2
    }
}
