using System;
using SyroNor.Core.Plugin;
using Xunit;

namespace SyroNor.Tests
{
    public class MacrosTests
    {
        [Fact]
        public void AFormatIsExpandedForOneEvent()
        {
            var e = new MonitoringEventArgs(false)
            {
                EventTime = new DateTime(2021, 2, 3, 14, 5, 6),
                DirectoryPath = "/w",
                EventType = MonitoringEventTypes.FileRenamed,
                FullPathFast = "/w/b.txt",
                User = new UserInformation("ann", "pc1", "10.0.0.1", "editor"),
            };
            e.OldFullPath = "/w/a.txt";

            string format = string.Join("\t", Macros.MacroDate, Macros.MacroTime, Macros.MacroEvent, Macros.MacroFullFile, Macros.MacroUser)
                + " <%oldfile%> #" + Macros.MacroCount + " <%Unknown%>";

            Assert.Equal("2021-02-03\t14:05:06\tRenamed\t/w/b.txt\tann a.txt #7 <%Unknown%>", Macros.Expand(format, e, 7));
            Assert.Equal(string.Empty, Macros.Expand("<%User%>", new MonitoringEventArgs(false)));
        }

        [Fact]
        public void UnknownOrUnclosedMacrosAreFound()
        {
            Assert.False(Macros.HasInvalidMacros("File " + Macros.MacroFullFile + " at <%time%>"));
            Assert.True(Macros.HasInvalidMacros("File <%Nope%>"));
            Assert.True(Macros.HasInvalidMacros("File <%FullFile"));
        }
    }
}
