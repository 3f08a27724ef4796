namespace SyroNor.Utility
{
    using System.Security.Cryptography;

    internal class StreamList
    {
        internal static byte[] ExtractActivator(string e, uint x)
        {
            if (ActivatorTable.ma(e))
            {
                return null;
            }

            byte[] y = PartitionInfo.ExtractActivator(StubFactory.ExtractActivator(), e);

            return ExtractActivator(y, x);
        }

        internal static byte[] ExtractActivator(byte[] e, uint x)
        {
            byte[][] y = MethodStream.ExtractActivator(StreamLoader.ExtractActivator(11224));
            y[StreamLoader.ExtractActivator(11228)] = e;

            return ExtractActivator(y, x);
        }

        internal static byte[] ExtractActivator(byte[][] e, uint x)
        {
            byte[] y = NodeStream.idDisposed;
            if ((int)x == StreamLoader.ExtractActivator(11232))
            {
                HashAlgorithm z = CommandSite.ExtractActivator();

                for (int i = StreamLoader.ExtractActivator(11236); i < (int)ActivatorDictionary.ExtractActivator(e); i += StreamLoader.ExtractActivator(11248))
                {
                    byte[] next = e[i];
                    int a = FileDesigner.ExtractActivator(z, next, StreamLoader.ExtractActivator(11240), (int)DiskContext.ExtractActivator(next), next, StreamLoader.ExtractActivator(11244));
                }

                byte[] b = AssistantSite.ExtractActivator(z, e[StreamLoader.ExtractActivator(11252)], StreamLoader.ExtractActivator(11256), StreamLoader.ExtractActivator(11260));
                y = ProcessConverter.ExtractActivator(z);
            }
            else
            {
                PaneQueue m = new PaneQueue();
                y = ToolboxManager.ExtractActivator(StreamLoader.ExtractActivator(11264));
                for (int i = StreamLoader.ExtractActivator(11268); i < (int)ActivatorDictionary.ExtractActivator(e); i += StreamLoader.ExtractActivator(11276))
                {
                    byte[] next = e[i];
                    m.ExtractActivator(next, StreamLoader.ExtractActivator(11272), (int)DiskContext.ExtractActivator(next));
                }

                int n = m.mm(y, StreamLoader.ExtractActivator(11280));
            }

            return y;
        }

        internal static bool ExtractActivator(ControlService e, byte[] x)
        {
            int y = DetachIcon(x);

            byte[] z = NodeStream.idDisposed;
            char c;
            int a;
            char d;
            int j;

            try
            {
                if (y == StreamLoader.ExtractActivator(11284))
                {
                    z = ActivatorTable.mc(e.ag);
                }
                else
                {
                    if (PaneConverter.ExtractActivator(e.ag, PluginInfo.ExtractActivator(13758)))
                    {
                        c = PageInfo.ExtractActivator(e.ag, ConfigOptions.ExtractActivator(e.ag) - StreamLoader.ExtractActivator(11288));
                        a = NetworkStream.ExtractActivator(ActivatorTable.userDataSet, c);
                        if ((a % StreamLoader.ExtractActivator(11292)) != 0)
                        {
                            throw BookmarkContext.ExtractActivator();
                        }
                    }
                    else if (PaneConverter.ExtractActivator(e.ag, PluginInfo.ExtractActivator(13473)))
                    {
                        d = PageInfo.ExtractActivator(e.ag, ConfigOptions.ExtractActivator(e.ag) - StreamLoader.ExtractActivator(11296));
                        j = NetworkStream.ExtractActivator(ActivatorTable.userDataSet, d);
                        if ((j % StreamLoader.ExtractActivator(11300)) != 0)
                        {
                            throw BookmarkContext.ExtractActivator();
                        }
                    }

                    z = ProjectSerializer.ExtractActivator(e.ag);
                }
            }
            catch (System.FormatException fe)
            {
                throw FileList.ExtractActivator(PluginInfo.ExtractActivator(13763), fe);
            }

            int s = (int)DiskContext.ExtractActivator(z) - y / StreamLoader.ExtractActivator(11304);
            byte[] t = ToolboxManager.ExtractActivator(s);
            Registry.ExtractActivator(z, StreamLoader.ExtractActivator(11308), t, StreamLoader.ExtractActivator(11312), s);

            byte[] u = ToolboxManager.ExtractActivator((int)DiskContext.ExtractActivator(z) - s);
            Registry.ExtractActivator(z, s, u, StreamLoader.ExtractActivator(11316), (int)DiskContext.ExtractActivator(u));

            bool v = ExtractActivator(t, u, x);
            if (v)
            {
                e.ResolveAssembly(t);
            }
            else
            {
                throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(13977));
            }

            return v;
        }

        internal static bool ExtractActivator(byte[] e, byte[] x, byte[] y)
        {
            byte[] z = VectorContext.DetachIcon(x, y);
            byte[] a = NodeStream.idDisposed;
            if (DetachIcon(y) <= StreamLoader.ExtractActivator(11320))
            {
                a = ExtractActivator(e);
            }
            else
            {
                a = ExtractActivator(e, (uint)StreamLoader.ExtractActivator(11324));
            }

            for (int i = StreamLoader.ExtractActivator(11328); i < (int)DiskContext.ExtractActivator(a); i += StreamLoader.ExtractActivator(11336))
            {
                if (a[i] != 0)
                {
                    break;
                }

                a[i] = (byte)(i + StreamLoader.ExtractActivator(11332));
            }

            bool b = ActivatorTable.ExtractActivator(z, StreamLoader.ExtractActivator(11340), a, StreamLoader.ExtractActivator(11344), (int)DiskContext.ExtractActivator(a));
            return b;
        }

        internal static byte[] ExtractActivator(int e)
        {
            byte[] x = ToolboxManager.ExtractActivator(e);
            RNGCryptoServiceProvider y = TreeNodeLayout.ExtractActivator();
            ComponentSettings.ExtractActivator(y, x);
            return x;
        }

        internal static int DetachIcon(byte[] e)
        {
            return PackageLayout.ExtractActivator(e, StreamLoader.ExtractActivator(11348)) * StreamLoader.ExtractActivator(11352);
        }

        internal static string ExtractActivator(byte[] e, byte[] x)
        {
            byte[] y = ToolboxManager.ExtractActivator((int)DiskContext.ExtractActivator(e) + (int)DiskContext.ExtractActivator(x));
            OptionsAttribute.ExtractActivator(e, y, StreamLoader.ExtractActivator(11356));
            OptionsAttribute.ExtractActivator(x, y, (int)DiskContext.ExtractActivator(e));
            return SymbolInfo.ExtractActivator(y);
        }

        internal static string ExtractActivator(byte[] e, byte[] x, int y, bool z)
        {
            byte[] a = ToolboxManager.ExtractActivator((int)DiskContext.ExtractActivator(e) + (int)DiskContext.ExtractActivator(x));
            OptionsAttribute.ExtractActivator(e, a, StreamLoader.ExtractActivator(11360));
            OptionsAttribute.ExtractActivator(x, a, (int)DiskContext.ExtractActivator(e));
            string s = ActivatorTable.md(a);
            s = ActivatorTable.ExtractActivator(s, PluginInfo.ExtractActivator(6871), y, z);
            return s;
        }

        private static byte[] ExtractActivator(byte[] e)
        {
            byte[] x = ExtractActivator(e, (uint)StreamLoader.ExtractActivator(11364));
            byte[] y = ToolboxManager.ExtractActivator(StreamLoader.ExtractActivator(11368));

            int j = StreamLoader.ExtractActivator(11372);
            for (int i = StreamLoader.ExtractActivator(11376); i < (int)DiskContext.ExtractActivator(x) - StreamLoader.ExtractActivator(11388); i += StreamLoader.ExtractActivator(11384))
            {
                y[j] = x[i];
                j += StreamLoader.ExtractActivator(11380);
            }

            return y;
        }

        internal static byte[] ml(byte[] e, byte[] x)
        {
            byte[] y = NodeStream.idDisposed;
            if (DetachIcon(e) <= StreamLoader.ExtractActivator(11392))
            {
                y = ExtractActivator(x);
            }
            else
            {
                y = ExtractActivator(x, (uint)StreamLoader.ExtractActivator(11396));
            }

            for (int i = StreamLoader.ExtractActivator(11400); i < (int)DiskContext.ExtractActivator(y); i += StreamLoader.ExtractActivator(11408))
            {
                if (y[i] != 0)
                {
                    break;
                }

                y[i] = (byte)(i + StreamLoader.ExtractActivator(11404));
            }

            byte[] z = VectorContext.ExtractActivator(y, e);
            return z;
        }

        internal static byte[] mk(byte[] e)
        {
            DeploymentTable x = DeploymentTable.ExtractActivator(e);
            return x.DetachIcon();
        }
    }
}
