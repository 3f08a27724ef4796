namespace SyroNor.DirectoryMonitor.Common { } // TEMP until 014 compiles
