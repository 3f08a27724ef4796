namespace SyroNor.Core.Monitoring
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.Win32.SafeHandles;

    internal static class SymbolProvider
    {
        public const Int32 idDisposed = 0x1;
        public const Int32 rootLock = 0x1;
        public const Int32 syncObjectHandle = 0x2;
        public const Int32 previousCancel = 0x2;
        public const Int32 userDataSet = 0x4;
        public const Int32 wrapperCollection = 0x4;
        public const Int32 namesHandle = 0x4;
        public const Int32 timerPosition = 0x8;
        public const Int32 activeAddress = 0x10;
        public const Int32 lineCount = 0x20;
        public const Int32 urlDisposed = 0x20;
        public const Int32 colorToken = 0x40;
        public const Int32 activeSyncObject = 0x80;
        public const Int32 options = 0x100;
        public const Int32 firstManager = 0x1;
        public const Int32 versionInstance = 0x2;
        public const Int32 namePosition = 0x4;
        public const Int32 timerID = 0x1;
        public const Int32 queryDisposed = 0x2;
        public const Int32 firstData = 0x4;
        public const Int32 userDataList = 0x10;
        public const Int32 names = 0x20;
        public const Int32 currentTimer = 0x80;
        public const Int32 urlHeader = 0x100;
        public const Int32 firstVersion = 0x800;
        public const Int32 keywordsMap = 0x1000;
        public const Int32 parentColor = 0x1;
        public const Int32 rootSession = 0x2;
        public const Int32 variableHandle = 0x4;
        public const Int32 lockList = 0x8;
        public const Int32 optionsMap = 0x10;
        public const Int32 captionLength = 0x20;
        public const Int32 keywordsLength = 0x40;
        public const Int32 timerMap = 0x100;
        public const Int32 windowID = 0x1;
        public const Int32 timerInitialized = 0x2;
        public const Int32 font = 0x3;
        public const Int32 previousPropStore = 0x4;
        public const Int32 firstWindow = 0x5;
        public const Int32 nameList = 0x1;
        public const Int32 filterHeader = 0x2;
        public const Int32 activeNames = 0x4;
        public const Int32 currentLine = 0x8;
        public const Int32 sessionHeader = 0x10;
        public const Int32 fontHeader = 0x3;
        public const Int32 userDataHeader = 0x4;
        public const Int32 activeQuery = unchecked((Int32)0x80000000);
        public const Int32 previousWrapper = 0x40000000;
        public const Int32 rootCancel = 0x20000000;
        public const Int32 messageToken = 0x10000000;
        public const Int32 fontSet = 0x8000000;
        public const Int32 outputCount = 0x4000000;
        public const Int32 rootData = 0x2000000;
        public const Int32 parentOutput = 0x1000000;
        public const Int32 address = 0x0;
        public const Int32 captionList = 0x1;
        public const Int32 rootNode = 0x2;
        public const Int32 wrapperAvailable = 0x3;
        public const Int32 cancelPosition = 0x8000;
        public const Int32 categoryID = 0x8000;

        [DllImport("kernel32.dll", EntryPoint = "ReadDirectoryChangesW", SetLastError = true, CharSet = CharSet.Auto)]
        [System.CodeDom.Compiler.GeneratedCode(".NET Framework", "4.5.2")]
        public static unsafe extern Boolean ExtractActivator(SafeFileHandle p0, System.Runtime.InteropServices.HandleRef p1, Int32 p2, Int32 p3, Int32 p4, out Int32 p5, System.Threading.NativeOverlapped* p6, System.Runtime.InteropServices.HandleRef p7);
    }
}
