using SyroNor.Core.UI;

using SYSALIN.Controls.Grid;
using SyroNor.Core.Plugin;
using SYSALIN.Controls.Grid.Cells;
using SYSALIN.Controls.Grid.Data;

using Alphaleonis.Win32.Filesystem;
using SYSALIN.Controls.Grid.Filter;
using SyroNor.DirectoryMonitor.Plugin.GridLog.UI;

namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Controls
{
}
