/*
 * Holds static, process-wide values: the current product and build mode, and a relative tools
 * folder path. The empty constructor adds nothing.
 */
using Fenletor.CalvaZa.Core.Media.Edition.Output;
using Fenletor.CalvaZa.Core.Resource;
using Fenletor.CalvaZa.Core.Enum;
using System.Windows.Forms;

namespace Fenletor.CalvaZa.Core
{
    public class Configurer
    {
        public static Enums.AddonProductName currentProduct = Enums.AddonProductName.FenletorMaker;
        public static Enums.AddonBuildMode currentBuild = Enums.AddonBuildMode.Production;

        public static string exeFolderPath = @"\..\..\..\tools\";
        
        public Configurer()
        {
        }
    }
}
