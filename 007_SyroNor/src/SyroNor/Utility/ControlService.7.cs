using System;
using System.Security;
using Microsoft.Win32;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace SyroNor.Utility
{
    partial class ControlService
    {
        // Events
        public event AssemblyOptions KeySaving
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.ch = (AssemblyOptions)Delegate.Combine(this.ch, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.ch = (AssemblyOptions)Delegate.Remove(this.ch, value);
            }
        }

        public event ActivityResolver StatusChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.ci = (ActivityResolver)Delegate.Combine(this.ci, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.ci = (ActivityResolver)Delegate.Remove(this.ci, value);
            }
        }

        public event EventHandler ResolveAssembly
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.cq = (EventHandler)Delegate.Combine(this.cq, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.cq = (EventHandler)Delegate.Remove(this.cq, value);
            }
        }

        // Methods
        protected internal virtual void CheckPartition(byte[] arr)
        {
            if (this.ch != null)
            {
                MethodConverter converter = new MethodConverter(arr);
                this.ch(this, converter);
                if (converter.da)
                {
                    return;
                }
            }
            RegistryKey registryKey = this.OrderAssembly(true);
            try
            {
                if (registryKey != null)
                {
                    registryKey.SetValue(null, arr);
                }
            }
            finally
            {
                if (registryKey != null)
                {
                    registryKey.Close();
                }
            }
        }

        private RegistryKey OrderAssembly(bool create)
        {
            string text = ActivatorTable.OrderStore(this.ag);
            RegistryKey registryKey = null;
            try
            {
                if (create)
                {
                    registryKey = Registry.ClassesRoot.CreateSubKey("CLSID\\" + text + "\\InprocServer32");
                }
                else
                {
                    registryKey = Registry.ClassesRoot.OpenSubKey("CLSID\\" + text + "\\InprocServer32", true);
                }
            }
            catch
            {
            }
            if (registryKey == null)
            {
                if (create)
                {
                    registryKey = Registry.CurrentUser.CreateSubKey("Software\\Classes\\CLSID\\" + text + "\\InprocServer32");
                }
                else
                {
                    registryKey = Registry.CurrentUser.OpenSubKey("Software\\Classes\\CLSID\\" + text + "\\InprocServer32", true);
                }
            }
            return registryKey;
        }

        public string get_DisableMenu()
        {
            this.ReduceToolbox();
            return this.activeSyncObject;
        }

        public void set_DisableMenu(string value)
        {
            if (!this.an)
            {
                throw new SecurityException("Setting a license property is not allowed.");
            }
            this.activeSyncObject = value;
            if (this.activeSyncObject != null)
            {
                if (this.activeSyncObject.Length > 0)
                {
                    this.aj |= VectorSet.idDisposed;
                    return;
                }
            }
            this.aj &= ~VectorSet.idDisposed;
        }

        public bool get_ClearActivity()
        {
            this.ReduceToolbox();
            return (this.aj & VectorSet.ExtractActivator) == VectorSet.ExtractActivator;
        }

        public string get_ListDomain()
        {
            this.ReduceToolbox();
            return this.options;
        }

        public bool get_SearchLine()
        {
            this.ReduceToolbox();
            return (this.al & ViewCollection.ExtractActivator) == ViewCollection.ExtractActivator;
        }

        public void set_SearchLine(bool value)
        {
            if (!this.an)
            {
                throw new SecurityException("Setting a license property is not allowed.");
            }
            if (value)
            {
                this.al |= ViewCollection.idDisposed;
                return;
            }
            this.al &= ~ViewCollection.idDisposed;
        }

        public bool get_BatchBuildClient()
        {
            this.ReduceToolbox();
            return (this.aj & VectorSet.idDisposition) == VectorSet.idDisposition;
        }

        public void set_BatchBuildClient(bool value)
        {
            if (!this.an)
            {
                throw new SecurityException("Setting a license property is not allowed.");
            }
            if (value)
            {
                this.aj |= VectorSet.idAttribute;
                return;
            }
            this.aj &= ~VectorSet.idAttribute;
        }

        public bool get_AddProcess()
        {
            this.ReduceToolbox();
            return (this.aj & VectorSet.disposition) == VectorSet.disposition;
        }

        public void set_AddProcess(bool value)
        {
            if (!this.an)
            {
                throw new SecurityException("Setting a license property is not allowed.");
            }
            if (value)
            {
                this.aj |= VectorSet.idDefinition;
                return;
            }
            this.aj &= ~VectorSet.idDefinition;
        }

        [ComVisible(false)]
        public bool CleanBuilder
        {
            get
            {
                this.ReduceToolbox();
                return (this.aj & VectorSet.idFile) == VectorSet.idFile;
            }
            set
            {
                if (!this.an)
                {
                    throw new SecurityException("Setting a license property is not allowed.");
                }
                if (!value)
                {
                    this.aj &= ~VectorSet.definition;
                    return;
                }
                this.aj |= VectorSet.idResult;
            }
        }

        public void la(string name, string path)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            this.get_ResolveDrive().en.SetValue(name, path);
            this.get_ResolveDrive().FindIcon();
        }

        public bool ResolveDrive(string name, out string path)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            path = null;
            if (this.get_ResolveDrive().en.GetValue(name) != null)
            {
                path = (string)this.get_ResolveDrive().en.GetValue(name);
                return true;
            }
            return false;
        }

        public void kx(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            this.get_ResolveDrive().en.DeleteValue(name, false);
            this.get_ResolveDrive().FindIcon();
        }

        public void lb()
        {
            foreach (string valueName in this.get_ResolveDrive().en.GetValueNames())
            {
                this.get_ResolveDrive().en.DeleteValue(valueName, false);
            }
            this.get_ResolveDrive().FindIcon();
        }

        internal void ResolveDrive(ConfigProvider e)
        {
            if (this.ci != null)
            {
                this.ci(this, e);
            }
        }

        public int get_InsertVector()
        {
            this.ReduceToolbox();
            return this.cj;
        }

        public void set_InsertVector(int value)
        {
			if (!this.an)
			{
				throw new SecurityException("Setting a license property is not allowed.");
			}
			if (value <= 0 && value > -1)
			{
				throw new ArgumentException("The value of this property may be zero or positive. Use DisableRemoting instead to stop registration.", "für");
			}
			this.cj = value;
			if (this.cj == 0)
			{
				this.aj &= ~VectorSet.idIcon;
				return;
			}
			this.aj |= VectorSet.idName;
        }

        public bool get_FreeAddin()
        {
            this.ReduceToolbox();
            return (this.aj & VectorSet.idAppBar) == VectorSet.idAppBar;
        }

        private void lc()
        {
            if (this.ck != null)
            {
                this.ck.Set();
                this.cl.Join();
                this.ck = null;
                this.cl = null;
            }
        }

        private void ld()
        {
            ConfigProvider configProvider = new ConfigProvider();
            int num = this.cj * 1000;
            num *= 60;
            DateTime now = DateTime.UtcNow;
            Random value = new Random(now.Second);
            int num2 = num / 4;
            configProvider.dp = DateTime.UtcNow;
            configProvider.rootLock = DateTime.UtcNow;
            ReferenceService referenceService = this.cm;
            while (true)
            {
                try
                {
                    int num3 = num + value.Next(-num2, num2);
                    if (this.ck.WaitOne(num3, false))
                    {
                        break;
                    }
                    if (!this.RemoveAddin())
                    {
                        throw new ApplicationException("Addin could not be disabled according to policy.");
                    }
                    configProvider.idDisposed = null;
                    configProvider.dn = ReferenceService.ExtractActivator;
                    configProvider.rootLock = DateTime.UtcNow;
                }
                catch (Exception ex)
                {
                    configProvider.idDisposed = ex;
                    configProvider.dn = ReferenceService.ExtractActivator;
                    configProvider.dp = DateTime.UtcNow;
                }
                try
                {
                    if (referenceService != configProvider.dn || configProvider.dn == ReferenceService.ExtractActivator)
                    {
                        referenceService = configProvider.dn;
                        this.ResolveDrive(configProvider);
                    }
                }
                catch
                {
                }
            }
        }

        public bool get_UpdateMenuItem()
        {
            this.ReduceToolbox();
            return (this.al & ViewCollection.idServer) == ViewCollection.idServer;
        }

        public void set_UpdateMenuItem(bool value)
        {
            if (!this.an)
            {
                throw new SecurityException("Setting a license property is not allowed.");
            }
            if (value)
            {
                this.al |= ViewCollection.idConstructor;
                return;
            }
            this.al &= ~ViewCollection.idConstructor;
        }

        private void ReduceToolbox(bool especiallyTheThread)
        {
            if (this.cr != null)
            {
                this.cr.Set();
                if (especiallyTheThread)
                {
                    this.cs.Join();
                }
                this.cr.Close();
                this.cr = null;
                this.cs = null;
            }
        }

        internal void le()
        {
            if (this.cq != null)
            {
                this.cq(this, EventArgs.Empty);
            }
        }

        public Window kf()
        {
            this.co = true;
            try
            {
                this.OrderAssembly();
                return this.get_BatchBuildDatabase();
            }
            finally
            {
                this.co = false;
            }
        }

        public bool FindPlugin()
        {
            this.cp = true;
            try
            {
                try
                {
                    this.DetachIcon();
                    return true;
                }
                catch (Exception ex)
                {
                    this.be[Window.idDisposed] = ex;
                }
            }
            finally
            {
                this.cp = false;
            }
            return false;
        }

        private void ResolveOptions()
        {
            while (true)
            {
                try
                {
                    int num = 17;
                    num *= 1000;
                    if (this.RebuildControl())
                    {
                        this.ReduceToolbox(true);
                        this.OrderAssembly();
                        this.le();
                        break;
                    }
                    TimeSpan timeSpan = this.cn.Subtract(DateTime.UtcNow);
                    if (timeSpan.TotalMilliseconds < num)
                    {
                        num = (int)timeSpan.TotalMilliseconds;
                    }
                    if (this.cr.WaitOne(num, false))
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public DateTime get_ExpirationTime()
        {
            this.ReduceToolbox();
            return this.cn;
        }

        public void set_ExpirationTime(DateTime value)
        {
            if (!this.an)
            {
                throw new SecurityException("Setting a license property is not allowed.");
            }
            this.cn = value;
            if (this.cn < DateTime.MaxValue)
            {
                this.al |= ViewCollection.idAssembly;
                return;
            }
            this.al &= ~ViewCollection.disposition;
        }

        public bool get_ToggleTemplate()
        {
            this.ReduceToolbox();
            return (this.al & ViewCollection.idSerializer) == ViewCollection.idSerializer;
        }

        internal bool get_ConnectActivity()
        {
            this.ReduceToolbox();
            return (this.al & ViewCollection.rootLock) == ViewCollection.rootLock;
        }

        internal void set_ConnectActivity(bool value)
        {
            if (!this.an)
            {
                throw new SecurityException("Setting a license property is not allowed.");
            }
            if (value)
            {
                this.al |= ViewCollection.ag;
                return;
            }
            this.al &= ~ViewCollection.ag;
        }

        internal bool RebuildControl()
        {
            return this.get_ExpirationTime() < DateTime.UtcNow;
        }

        public byte[] get_Signature()
        {
            this.ReduceToolbox();
            return this.ct;
        }

        public void set_Signature(byte[] value)
        {
            if (!this.an)
            {
                throw new SecurityException("Setting a license property is not allowed.");
            }
            if (value == null || value.Length == 0)
            {
                this.ct = null;
                this.al &= ~ViewCollection.ExtractActivator;
                return;
            }
            this.ct = value;
            this.al |= ViewCollection.idLink;
        }

        public string get_AddLine()
        {
            this.ReduceToolbox();
            if (this.get_PrintSymbol())
            {
                return Convert.ToBase64String(this.ct);
            }
            return string.Empty;
        }

        public void set_AddLine(string value)
        {
            if (!this.an)
            {
                throw new SecurityException("Setting a license property is not allowed.");
            }
            if (value == null || value.Length == 0)
            {
                return;
            }
            byte[] value2 = Convert.FromBase64String(value);
            this.set_Signature(value2);
        }

        public bool get_PrintSymbol()
        {
            this.ReduceToolbox();
            return (this.al & ViewCollection.idWindow) == ViewCollection.idWindow;
        }

        public virtual bool DisposeAssistant()
        {
            try
            {
                byte[] array = this.OrderStore();
                if (this.ct.Length != array.Length)
                {
                    return false;
                }
                int diff = 0;
                int num = 0;
                while (num < this.ct.Length)
                {
                    diff |= array[num] ^ this.ct[num];
                    num++;
                }
                return diff == 0;
            }
            catch
            {
                return false;
            }
        }

        public string SearchAssistant()
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 1; i <= 4; i *= 2)
            {
                if ((i & (int)this.get_BatchBuildDatabase()) != 0)
                {
                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder.Append(';');
                    }
                    stringBuilder.Append(Enum.GetName(typeof(Window), i));
                    stringBuilder.Append('=');
                    Exception definition = this.ResolveDrive((Window)i);
                    if (definition != null)
                    {
                        if (!ActivatorTable.ma(definition.Message))
                        {
                            stringBuilder.Append(definition.Message);
                            continue;
                        }
                    }
                    stringBuilder.Append('0');
                }
            }
            return stringBuilder.ToString();
        }
    }
}
