// Stand-in for Microsoft.Office.Core (office.dll): the shared Office types that the add-in and the
// PowerPoint stand-in use.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        msoTriStateMixed = -2
    }

    public enum RibbonControlSize
    {
        RibbonControlSizeRegular = 0,
        RibbonControlSizeLarge = 1
    }

    /// <summary>
    /// The COM add-ins known to the application. Office fills it from the registered add-ins; the
    /// PowerPoint stand-in adds the one it loads (Add is not in the real library).
    /// </summary>
    public class COMAddIns
    {
        private readonly List<COMAddIn> addIns = new List<COMAddIn>();

        /// <summary>Index: 1-based position or ProgId.</summary>
        public COMAddIn Item(ref object Index)
        {
            if (Index is string)
            {
                foreach (COMAddIn addIn in addIns)
                    if (string.Equals(addIn.ProgId, (string)Index, StringComparison.OrdinalIgnoreCase))
                        return addIn;
                throw new COMException("COMAddIns.Item : no add-in " + Index);
            }
            int i = Convert.ToInt32(Index);
            if (i < 1 || i > addIns.Count)
                throw new COMException("COMAddIns.Item : index out of range");
            return addIns[i - 1];
        }

        public COMAddIn Add(string ProgId)
        {
            COMAddIn addIn = new COMAddIn(ProgId);
            addIns.Add(addIn);
            return addIn;
        }
    }

    public class COMAddIn
    {
        internal COMAddIn(string progId)
        {
            ProgId = progId;
        }

        public string ProgId { get; private set; }

        /// <summary>The object the add-in offers to other programs.</summary>
        public object Object { get; set; }
    }
}
