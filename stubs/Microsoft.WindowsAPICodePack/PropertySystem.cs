// Stand-in for the namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem (Windows API Code
// Pack), which the code imports without using any of its members.
namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    public class PropertyKey
    {
    }
}
