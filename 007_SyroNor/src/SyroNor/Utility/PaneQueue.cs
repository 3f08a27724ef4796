namespace SyroNor.Utility
{
    using System.Diagnostics.CodeAnalysis;

    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Reviewed. Suppression is OK here.")]
    internal class PaneQueue
    {
        private const int idDisposed = 16;
        private static readonly int timerPosition = StreamLoader.ExtractActivator(12164);
        private static readonly int activeAddress = StreamLoader.ExtractActivator(12168);
        private static readonly int lineCount = StreamLoader.ExtractActivator(12172);
        private static readonly int urlDisposed = StreamLoader.ExtractActivator(12176);
        private static readonly int colorToken = StreamLoader.ExtractActivator(12180);
        private static readonly int activeSyncObject = StreamLoader.ExtractActivator(12184);
        private static readonly int options = StreamLoader.ExtractActivator(12188);
        private static readonly int firstManager = StreamLoader.ExtractActivator(12192);
        private static readonly int versionInstance = StreamLoader.ExtractActivator(12196);
        private static readonly int namePosition = StreamLoader.ExtractActivator(12200);
        private static readonly int timerID = StreamLoader.ExtractActivator(12204);
        private static readonly int queryDisposed = StreamLoader.ExtractActivator(12208);
        private static readonly int firstData = StreamLoader.ExtractActivator(12212);
        private static readonly int userDataList = StreamLoader.ExtractActivator(12216);
        private static readonly int names = StreamLoader.ExtractActivator(12220);
        private static readonly int currentTimer = StreamLoader.ExtractActivator(12224);

        private byte[] wordBuffer;
        private int rootLock;
        private long byteCount;
        private int syncObjectHandle;
        private int previousCancel;
        private int userDataSet;
        private int wrapperCollection;
        private int namesHandle;
        private int[] words = ConditionConverter.ExtractActivator(StreamLoader.ExtractActivator(12156));

        internal PaneQueue()
        {
            wordBuffer = ToolboxManager.ExtractActivator(StreamLoader.ExtractActivator(12160));
            DetachIcon();
        }

        internal void ExtractActivator(byte e)
        {
            byte[] x = wordBuffer;
            int y;
            rootLock = (y = rootLock) + StreamLoader.ExtractActivator(11412);
            x[y] = e;

            if (rootLock == (int)DiskContext.ExtractActivator(wordBuffer))
            {
                ExtractActivator(wordBuffer, StreamLoader.ExtractActivator(11416));
                rootLock = StreamLoader.ExtractActivator(11420);
            }

            byteCount += StreamLoader.ExtractActivator(11424);
        }

        internal void ExtractActivator(byte[] e, int x, int y)
        {
            while (rootLock != 0 && y > StreamLoader.ExtractActivator(11436))
            {
                ExtractActivator(e[x]);
                x += StreamLoader.ExtractActivator(11428);
                y -= StreamLoader.ExtractActivator(11432);
            }

            while (y > (int)DiskContext.ExtractActivator(wordBuffer))
            {
                ExtractActivator(e, x);
                x += (int)DiskContext.ExtractActivator(wordBuffer);
                y -= (int)DiskContext.ExtractActivator(wordBuffer);
                byteCount += (int)DiskContext.ExtractActivator(wordBuffer);
            }

            for (; y > StreamLoader.ExtractActivator(11448); y -= StreamLoader.ExtractActivator(11444))
            {
                ExtractActivator(e[x]);
                x += StreamLoader.ExtractActivator(11440);
            }
        }

        internal void ExtractActivator()
        {
            long popCount = byteCount << StreamLoader.ExtractActivator(11452);

            ExtractActivator((byte)StreamLoader.ExtractActivator(11456));

            while (rootLock != 0)
            {
                ExtractActivator((byte)StreamLoader.ExtractActivator(11460));
            }

            ExtractActivator(popCount);

            TestProcess();
        }

        internal void ExtractActivator(byte[] e, int x)
        {
            int[] y = words;
            int z;
            namesHandle = (z = namesHandle) + StreamLoader.ExtractActivator(11464);
            y[z] = e[x]
                   & StreamLoader.ExtractActivator(11468)
                   | (e[x + StreamLoader.ExtractActivator(11472)] & StreamLoader.ExtractActivator(11476)) << StreamLoader.ExtractActivator(11480)
                   | (e[x + StreamLoader.ExtractActivator(11484)] & StreamLoader.ExtractActivator(11488)) << StreamLoader.ExtractActivator(11492)
                   | (e[x + StreamLoader.ExtractActivator(11496)] & StreamLoader.ExtractActivator(11500)) << StreamLoader.ExtractActivator(11504);

            if (namesHandle == StreamLoader.ExtractActivator(11508))
            {
                TestProcess();
            }
        }

        internal void ExtractActivator(long e)
        {
            if (namesHandle > StreamLoader.ExtractActivator(11512))
            {
                TestProcess();
            }

            words[StreamLoader.ExtractActivator(11516)] = (int)(e & (long)(ulong)(uint)StreamLoader.ExtractActivator(11520));
            words[StreamLoader.ExtractActivator(11524)] = (int)((ulong)e >> StreamLoader.ExtractActivator(11528));
        }

        private void DetachIcon(int e, byte[] x, int y)
        {
            x[y] = (byte)e;
            x[y + StreamLoader.ExtractActivator(11532)] = (byte)((uint)e >> StreamLoader.ExtractActivator(11536));
            x[y + StreamLoader.ExtractActivator(11540)] = (byte)((uint)e >> StreamLoader.ExtractActivator(11544));
            x[y + StreamLoader.ExtractActivator(11548)] = (byte)((uint)e >> StreamLoader.ExtractActivator(11552));
        }

        internal int mm(byte[] e, int x)
        {
            ExtractActivator();
            DetachIcon(syncObjectHandle, e, x);
            DetachIcon(previousCancel, e, x + StreamLoader.ExtractActivator(11556));
            DetachIcon(userDataSet, e, x + StreamLoader.ExtractActivator(11560));
            DetachIcon(wrapperCollection, e, x + StreamLoader.ExtractActivator(11564));
            DetachIcon();
            return StreamLoader.ExtractActivator(11568);
        }

        internal void DetachIcon()
        {
            byteCount = StreamLoader.ExtractActivator(11572);
            rootLock = StreamLoader.ExtractActivator(11576);
            ControlInfo.ExtractActivator(wordBuffer, StreamLoader.ExtractActivator(11580), (int)DiskContext.ExtractActivator(wordBuffer));

            syncObjectHandle = StreamLoader.ExtractActivator(11584);
            previousCancel = StreamLoader.ExtractActivator(11588);
            userDataSet = StreamLoader.ExtractActivator(11592);
            wrapperCollection = StreamLoader.ExtractActivator(11596);

            namesHandle = StreamLoader.ExtractActivator(11600);

            for (int i = StreamLoader.ExtractActivator(11604); i != (int)ControlInvoker.ExtractActivator(words); i += StreamLoader.ExtractActivator(11612))
            {
                words[i] = StreamLoader.ExtractActivator(11608);
            }
        }

        private int ExtractActivator(int e, int x)
        {
            return e << (x & StreamLoader.ExtractActivator(11616)) | (int)((uint)e >> (StreamLoader.ExtractActivator(11620) - x & StreamLoader.ExtractActivator(11624)));
        }

        private int ExtractActivator(int e, int x, int y)
        {
            return e & x | ~e & y;
        }

        private int DetachIcon(int e, int x, int y)
        {
            return e & y | x & ~y;
        }

        private int TestProcess(int e, int x, int y)
        {
            return e ^ x ^ y;
        }

        private int OrderStore(int e, int x, int y)
        {
            return x ^ (e | ~y);
        }

        internal void TestProcess()
        {
            int e = syncObjectHandle;
            int x = previousCancel;
            int y = userDataSet;
            int z = wrapperCollection;

            e = ExtractActivator(e + ExtractActivator(x, y, z) + words[StreamLoader.ExtractActivator(11628)] + StreamLoader.ExtractActivator(11632), timerPosition) + x;
            z = ExtractActivator(z + ExtractActivator(e, x, y) + words[StreamLoader.ExtractActivator(11636)] + StreamLoader.ExtractActivator(11640), activeAddress) + e;
            y = ExtractActivator(y + ExtractActivator(z, e, x) + words[StreamLoader.ExtractActivator(11644)] + StreamLoader.ExtractActivator(11648), lineCount) + z;
            x = ExtractActivator(x + ExtractActivator(y, z, e) + words[StreamLoader.ExtractActivator(11652)] + StreamLoader.ExtractActivator(11656), urlDisposed) + y;
            e = ExtractActivator(e + ExtractActivator(x, y, z) + words[StreamLoader.ExtractActivator(11660)] + StreamLoader.ExtractActivator(11664), timerPosition) + x;
            z = ExtractActivator(z + ExtractActivator(e, x, y) + words[StreamLoader.ExtractActivator(11668)] + StreamLoader.ExtractActivator(11672), activeAddress) + e;
            y = ExtractActivator(y + ExtractActivator(z, e, x) + words[StreamLoader.ExtractActivator(11676)] + StreamLoader.ExtractActivator(11680), lineCount) + z;
            x = ExtractActivator(x + ExtractActivator(y, z, e) + words[StreamLoader.ExtractActivator(11684)] + StreamLoader.ExtractActivator(11688), urlDisposed) + y;
            e = ExtractActivator(e + ExtractActivator(x, y, z) + words[StreamLoader.ExtractActivator(11692)] + StreamLoader.ExtractActivator(11696), timerPosition) + x;
            z = ExtractActivator(z + ExtractActivator(e, x, y) + words[StreamLoader.ExtractActivator(11700)] + StreamLoader.ExtractActivator(11704), activeAddress) + e;
            y = ExtractActivator(y + ExtractActivator(z, e, x) + words[StreamLoader.ExtractActivator(11708)] + StreamLoader.ExtractActivator(11712), lineCount) + z;
            x = ExtractActivator(x + ExtractActivator(y, z, e) + words[StreamLoader.ExtractActivator(11716)] + StreamLoader.ExtractActivator(11720), urlDisposed) + y;
            e = ExtractActivator(e + ExtractActivator(x, y, z) + words[StreamLoader.ExtractActivator(11724)] + StreamLoader.ExtractActivator(11728), timerPosition) + x;
            z = ExtractActivator(z + ExtractActivator(e, x, y) + words[StreamLoader.ExtractActivator(11732)] + StreamLoader.ExtractActivator(11736), activeAddress) + e;
            y = ExtractActivator(y + ExtractActivator(z, e, x) + words[StreamLoader.ExtractActivator(11740)] + StreamLoader.ExtractActivator(11744), lineCount) + z;
            x = ExtractActivator(x + ExtractActivator(y, z, e) + words[StreamLoader.ExtractActivator(11748)] + StreamLoader.ExtractActivator(11752), urlDisposed) + y;

            e = ExtractActivator(e + DetachIcon(x, y, z) + words[StreamLoader.ExtractActivator(11756)] + StreamLoader.ExtractActivator(11760), colorToken) + x;
            z = ExtractActivator(z + DetachIcon(e, x, y) + words[StreamLoader.ExtractActivator(11764)] + StreamLoader.ExtractActivator(11768), activeSyncObject) + e;
            y = ExtractActivator(y + DetachIcon(z, e, x) + words[StreamLoader.ExtractActivator(11772)] + StreamLoader.ExtractActivator(11776), options) + z;
            x = ExtractActivator(x + DetachIcon(y, z, e) + words[StreamLoader.ExtractActivator(11780)] + StreamLoader.ExtractActivator(11784), firstManager) + y;
            e = ExtractActivator(e + DetachIcon(x, y, z) + words[StreamLoader.ExtractActivator(11788)] + StreamLoader.ExtractActivator(11792), colorToken) + x;
            z = ExtractActivator(z + DetachIcon(e, x, y) + words[StreamLoader.ExtractActivator(11796)] + StreamLoader.ExtractActivator(11800), activeSyncObject) + e;
            y = ExtractActivator(y + DetachIcon(z, e, x) + words[StreamLoader.ExtractActivator(11804)] + StreamLoader.ExtractActivator(11808), options) + z;
            x = ExtractActivator(x + DetachIcon(y, z, e) + words[StreamLoader.ExtractActivator(11812)] + StreamLoader.ExtractActivator(11816), firstManager) + y;
            e = ExtractActivator(e + DetachIcon(x, y, z) + words[StreamLoader.ExtractActivator(11820)] + StreamLoader.ExtractActivator(11824), colorToken) + x;
            z = ExtractActivator(z + DetachIcon(e, x, y) + words[StreamLoader.ExtractActivator(11828)] + StreamLoader.ExtractActivator(11832), activeSyncObject) + e;
            y = ExtractActivator(y + DetachIcon(z, e, x) + words[StreamLoader.ExtractActivator(11836)] + StreamLoader.ExtractActivator(11840), options) + z;
            x = ExtractActivator(x + DetachIcon(y, z, e) + words[StreamLoader.ExtractActivator(11844)] + StreamLoader.ExtractActivator(11848), firstManager) + y;
            e = ExtractActivator(e + DetachIcon(x, y, z) + words[StreamLoader.ExtractActivator(11852)] + StreamLoader.ExtractActivator(11856), colorToken) + x;
            z = ExtractActivator(z + DetachIcon(e, x, y) + words[StreamLoader.ExtractActivator(11860)] + StreamLoader.ExtractActivator(11864), activeSyncObject) + e;
            y = ExtractActivator(y + DetachIcon(z, e, x) + words[StreamLoader.ExtractActivator(11868)] + StreamLoader.ExtractActivator(11872), options) + z;
            x = ExtractActivator(x + DetachIcon(y, z, e) + words[StreamLoader.ExtractActivator(11876)] + StreamLoader.ExtractActivator(11880), firstManager) + y;

            e = ExtractActivator(e + TestProcess(x, y, z) + words[StreamLoader.ExtractActivator(11884)] + StreamLoader.ExtractActivator(11888), versionInstance) + x;
            z = ExtractActivator(z + TestProcess(e, x, y) + words[StreamLoader.ExtractActivator(11892)] + StreamLoader.ExtractActivator(11896), namePosition) + e;
            y = ExtractActivator(y + TestProcess(z, e, x) + words[StreamLoader.ExtractActivator(11900)] + StreamLoader.ExtractActivator(11904), timerID) + z;
            x = ExtractActivator(x + TestProcess(y, z, e) + words[StreamLoader.ExtractActivator(11908)] + StreamLoader.ExtractActivator(11912), queryDisposed) + y;
            e = ExtractActivator(e + TestProcess(x, y, z) + words[StreamLoader.ExtractActivator(11916)] + StreamLoader.ExtractActivator(11920), versionInstance) + x;
            z = ExtractActivator(z + TestProcess(e, x, y) + words[StreamLoader.ExtractActivator(11924)] + StreamLoader.ExtractActivator(11928), namePosition) + e;
            y = ExtractActivator(y + TestProcess(z, e, x) + words[StreamLoader.ExtractActivator(11932)] + StreamLoader.ExtractActivator(11936), timerID) + z;
            x = ExtractActivator(x + TestProcess(y, z, e) + words[StreamLoader.ExtractActivator(11940)] + StreamLoader.ExtractActivator(11944), queryDisposed) + y;
            e = ExtractActivator(e + TestProcess(x, y, z) + words[StreamLoader.ExtractActivator(11948)] + StreamLoader.ExtractActivator(11952), versionInstance) + x;
            z = ExtractActivator(z + TestProcess(e, x, y) + words[StreamLoader.ExtractActivator(11956)] + StreamLoader.ExtractActivator(11960), namePosition) + e;
            y = ExtractActivator(y + TestProcess(z, e, x) + words[StreamLoader.ExtractActivator(11964)] + StreamLoader.ExtractActivator(11968), timerID) + z;
            x = ExtractActivator(x + TestProcess(y, z, e) + words[StreamLoader.ExtractActivator(11972)] + StreamLoader.ExtractActivator(11976), queryDisposed) + y;
            e = ExtractActivator(e + TestProcess(x, y, z) + words[StreamLoader.ExtractActivator(11980)] + StreamLoader.ExtractActivator(11984), versionInstance) + x;
            z = ExtractActivator(z + TestProcess(e, x, y) + words[StreamLoader.ExtractActivator(11988)] + StreamLoader.ExtractActivator(11992), namePosition) + e;
            y = ExtractActivator(y + TestProcess(z, e, x) + words[StreamLoader.ExtractActivator(11996)] + StreamLoader.ExtractActivator(12000), timerID) + z;
            x = ExtractActivator(x + TestProcess(y, z, e) + words[StreamLoader.ExtractActivator(12004)] + StreamLoader.ExtractActivator(12008), queryDisposed) + y;

            e = ExtractActivator(e + OrderStore(x, y, z) + words[StreamLoader.ExtractActivator(12012)] + StreamLoader.ExtractActivator(12016), firstData) + x;
            z = ExtractActivator(z + OrderStore(e, x, y) + words[StreamLoader.ExtractActivator(12020)] + StreamLoader.ExtractActivator(12024), userDataList) + e;
            y = ExtractActivator(y + OrderStore(z, e, x) + words[StreamLoader.ExtractActivator(12028)] + StreamLoader.ExtractActivator(12032), names) + z;
            x = ExtractActivator(x + OrderStore(y, z, e) + words[StreamLoader.ExtractActivator(12036)] + StreamLoader.ExtractActivator(12040), currentTimer) + y;
            e = ExtractActivator(e + OrderStore(x, y, z) + words[StreamLoader.ExtractActivator(12044)] + StreamLoader.ExtractActivator(12048), firstData) + x;
            z = ExtractActivator(z + OrderStore(e, x, y) + words[StreamLoader.ExtractActivator(12052)] + StreamLoader.ExtractActivator(12056), userDataList) + e;
            y = ExtractActivator(y + OrderStore(z, e, x) + words[StreamLoader.ExtractActivator(12060)] + StreamLoader.ExtractActivator(12064), names) + z;
            x = ExtractActivator(x + OrderStore(y, z, e) + words[StreamLoader.ExtractActivator(12068)] + StreamLoader.ExtractActivator(12072), currentTimer) + y;
            e = ExtractActivator(e + OrderStore(x, y, z) + words[StreamLoader.ExtractActivator(12076)] + StreamLoader.ExtractActivator(12080), firstData) + x;
            z = ExtractActivator(z + OrderStore(e, x, y) + words[StreamLoader.ExtractActivator(12084)] + StreamLoader.ExtractActivator(12088), userDataList) + e;
            y = ExtractActivator(y + OrderStore(z, e, x) + words[StreamLoader.ExtractActivator(12092)] + StreamLoader.ExtractActivator(12096), names) + z;
            x = ExtractActivator(x + OrderStore(y, z, e) + words[StreamLoader.ExtractActivator(12100)] + StreamLoader.ExtractActivator(12104), currentTimer) + y;
            e = ExtractActivator(e + OrderStore(x, y, z) + words[StreamLoader.ExtractActivator(12108)] + StreamLoader.ExtractActivator(12112), firstData) + x;
            z = ExtractActivator(z + OrderStore(e, x, y) + words[StreamLoader.ExtractActivator(12116)] + StreamLoader.ExtractActivator(12120), userDataList) + e;
            y = ExtractActivator(y + OrderStore(z, e, x) + words[StreamLoader.ExtractActivator(12124)] + StreamLoader.ExtractActivator(12128), names) + z;
            x = ExtractActivator(x + OrderStore(y, z, e) + words[StreamLoader.ExtractActivator(12132)] + StreamLoader.ExtractActivator(12136), currentTimer) + y;

            syncObjectHandle += e;
            previousCancel += x;
            userDataSet += y;
            wrapperCollection += z;

            namesHandle = StreamLoader.ExtractActivator(12140);

            for (int i = StreamLoader.ExtractActivator(12144); i != (int)ControlInvoker.ExtractActivator(words); i += StreamLoader.ExtractActivator(12152))
            {
                words[i] = StreamLoader.ExtractActivator(12148);
            }
        }
    }
}
