/*
 * Builds a license record from the running environment, keeps it as XML, and sends it to a license
 * service. The constructor fills user, resource id, code count, screen size and two
 * version-derived numbers from helper calls. Load then overwrites those fields from a saved
 * licensePackage element, and Save writes them back with the loose key/value nodes and the
 * LicenseGroup entries. RequestLicense, ApplyLicense and CheckLicense append or stamp groups
 * through UpdateGroup. Every Send overload ends in SendData, which needs Service set and passes
 * the XML text to the service's ResolveDrive call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

namespace SyroNor.Utility
{
    internal class LicensePackage
    {
        
        /// <summary>
        /// LicenseGroup entries in the order added; Save writes them in this order and CheckLicense
        /// searches them from the end.
        /// </summary>
        internal ArrayList groups;
        /// <summary>
        /// Loose key/value pairs saved as node elements; a duplicate key read back by Load throws
        /// inside its try, so the whole Load returns null.
        /// </summary>
        internal Hashtable values;
        internal string id;
        private string resourceId = string.Empty;
        private string user = string.Empty;
        /// <summary>
        /// MinValue marks a package that has never been touched; Touch replaces it with the current
        /// time once and leaves it fixed afterwards.
        /// </summary>
        private DateTime registered = DateTime.MinValue;
        private DateTime updated = DateTime.MinValue;
        internal string typeId = string.Empty;
        private string companyName = string.Empty;
        private string licenseVersion = string.Empty;
        private int numCodesRequested;
        private float trialExtendCost = 3.5f;
        private float codeExtendCost = 1.5f;
        /// <summary>
        /// Marks a group's codeRequested as applied but not yet checked; ApplyLicense sets it and
        /// CheckLicense looks for it.
        /// </summary>
        internal static DateTime unsetDate;
        public LicensePackage()
        {
            this.groups = new ArrayList();
            this.values = new Hashtable();
            // Each value set here is only a starting point: Load builds a package through this
            // constructor and then replaces these fields with the saved attributes.
            this.user = ReferenceEventArgs.ExtractActivator(DockingPaneSerializer.ExtractActivator());
            this.resourceId = ComponentTree.ExtractActivator();
            // When the lookup keyed by resourceId yields a non-empty byte array, the id is
            // replaced by the text SymbolInfo.ExtractActivator makes of those bytes, the same
            // conversion SendData uses; null or empty leaves the id as it was.
            byte[] xmlBytes = StreamList.ExtractActivator(this.resourceId, 2u);
            if(xmlBytes != null)
            {
                if(xmlBytes.Length > 0)
                {
                    this.resourceId = SymbolInfo.ExtractActivator(xmlBytes);
                }
            }
            // Both steps share one try, so if the count lookup throws, companyName keeps its empty
            // default; the screen size is stored as width, "x", height, for example "1920x1080".
            try
            {
                this.numCodesRequested = (int)BookmarkStream.ExtractActivator();
                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                this.companyName = string.Concat(bounds.Width.ToString(), "x", bounds.Height.ToString());
            }
            catch
            {
            }
            // Unlike the steps around it this call is not guarded, so an exception here leaves the
            // constructor, and Load turns it into a null result.
            this.codeExtendCost = ToVersionNumber(ControlTree.ExtractActivator());
            // A failure anywhere in this block leaves each field not yet assigned at its default,
            // an empty licenseVersion or a trialExtendCost of 3.5.
            try
            {
                Assembly assembly = Queue.ExtractActivator();
                AssemblyName assemblyName = assembly.GetName();
                this.licenseVersion = PaneEventArgs.ExtractActivator(assemblyName);
                this.trialExtendCost = ToVersionNumber(assemblyName.Version);
            }
            catch
            {
            }
        }
        
        private float ToVersionNumber(Version version)
        {
            float x = version.Build;
            if(version.Revision <= 0)
            {
                x = x + (version.Revision / 999f);
            }
            else
            {
                x = x + (version.Revision / 32767f);
            }
            return x;
        }
        
        static LicensePackage()
        {
            LicensePackage.unsetDate = new DateTime(1753, 1, 1);
        }

        public ArrayList Groups
        {
            get { return this.groups; }
        }

        public string Id
        {
            get { return this.id; }
        }

        public string ResourceId
        {
            get { return this.resourceId; }
            set { this.resourceId = value; }
        }

        public string User
        {
            get { return this.user; }
            set { this.user = value; }
        }

        public DateTime Registered
        {
            get { return this.registered; }
            set { this.registered = value; }
        }

        public DateTime Updated
        {
            get { return this.updated; }
            set { this.updated = value; }
        }

        public int NumCodesRequested
        {
            get { return this.numCodesRequested; }
            set { this.numCodesRequested = value; }
        }

        public string CompanyName
        {
            get { return this.companyName; }
            set { this.companyName = value; }
        }

        public string LicenseVersion
        {
            get { return this.licenseVersion; }
            set { this.licenseVersion = value; }
        }

        public float TrialExtendCost
        {
            get { return this.trialExtendCost; }
            set { this.trialExtendCost = value; }
        }

        public float CodeExtendCost
        {
            get { return this.codeExtendCost; }
            set { this.codeExtendCost = value; }
        }

        public IDictionary Values
        {
            get { return this.values; }
        }

        /// <summary>
        /// Writes the package as one UTF-8 licensePackage element without a byte-order mark;
        /// numbers and tick counts use the invariant culture, so the text does not depend on the
        /// current locale. Any exception is swallowed and reported as false.
        /// </summary>
        public bool Save(Stream stream)
        {
            try
            {
                // Touch runs first so the regToken and codeRequested written below hold the
                // registration time, set once, and this save's time.
                this.Touch();
                BufferedStream bufferedStream = new BufferedStream(stream);
                XmlWriter settingsWriter = new XmlTextWriter(bufferedStream, new UTF8Encoding(false));
                settingsWriter.WriteStartElement("licensePackage");
                settingsWriter.WriteAttributeString("resourceId", this.resourceId);
                settingsWriter.WriteAttributeString("typeId", this.typeId);
                settingsWriter.WriteAttributeString("user", this.user);
                // Dates are stored as raw tick counts; the package's updated time goes under the
                // name codeRequested, which Load reads back into updated.
                settingsWriter.WriteAttributeString("regToken", this.registered.Ticks.ToString(CultureInfo.InvariantCulture));
                settingsWriter.WriteAttributeString("codeRequested", this.updated.Ticks.ToString(CultureInfo.InvariantCulture));
                settingsWriter.WriteAttributeString("numCodesRequested", this.numCodesRequested.ToString(CultureInfo.InvariantCulture));
                settingsWriter.WriteAttributeString("companyName", this.companyName);
                settingsWriter.WriteAttributeString("licenseVersion", this.licenseVersion);
                settingsWriter.WriteAttributeString("trialExtendCost", this.trialExtendCost.ToString(CultureInfo.InvariantCulture));
                settingsWriter.WriteAttributeString("codeExtendCost", this.codeExtendCost.ToString(CultureInfo.InvariantCulture));
                // Hashtable enumeration order is not defined, so node elements may come out in a
                // different order between saves.
                foreach (DictionaryEntry entry in this.values)
                {
                    settingsWriter.WriteStartElement("node");
                    settingsWriter.WriteAttributeString("key", entry.Key.ToString());
                    string value;
                    // A null value is written as an empty value attribute rather than being left
                    // out.
                    if(entry.Value != null)
                    {
                        value = entry.Value.ToString();
                    }
                    else
                    {
                        value = string.Empty;
                    }
                    settingsWriter.WriteAttributeString("value", value);
                    settingsWriter.WriteEndElement();
                }
                foreach (LicenseGroup licenseItem in this.groups)
                {
                    settingsWriter.WriteStartElement("licenseGroup");
                    settingsWriter.WriteAttributeString("key", licenseItem.key);
                    settingsWriter.WriteAttributeString("regToken", licenseItem.Registered.Ticks.ToString(CultureInfo.InvariantCulture));
                    settingsWriter.WriteAttributeString("codeRequested", licenseItem.codeRequested.Ticks.ToString(CultureInfo.InvariantCulture));
                    // Checking HasProperties avoids reading Properties, which would create an
                    // empty table on a group that has none.
                    if(licenseItem.HasProperties)
                    {
                        foreach (DictionaryEntry field in licenseItem.Properties)
                        {
                            // For group properties a null value omits the value attribute
                            // entirely, unlike the root nodes above, which write an empty one.
                            string fieldValue = field.Value != null ? field.Value.ToString() : null;
                            settingsWriter.WriteStartElement("node");
                            settingsWriter.WriteAttributeString("key", field.Key.ToString());
                            if(fieldValue != null)
                            {
                                settingsWriter.WriteAttributeString("value", fieldValue);
                            }
                            settingsWriter.WriteEndElement();
                        }
                    }
                    settingsWriter.WriteEndElement();
                }
                settingsWriter.WriteEndElement();
                settingsWriter.Flush();
                settingsWriter.Close();
                return true;
            }
            catch
            {
            }
            return false;
        }
        
        /// <summary>
        /// Rebuilds a package from XML written by Save and returns null on any failure, such as
        /// malformed XML, a DTD in the input (prohibited by these settings) or a duplicate key.
        /// </summary>
        internal static LicensePackage Load(Stream stream)
        {
            try
            {
                // Constructing runs the environment lookups first; the fields are then overwritten
                // from the root element's attributes below.
                LicensePackage licenseData = new LicensePackage();
                BufferedStream bufferedStream = new BufferedStream(stream);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                XmlReader previewReader = XmlReader.Create(bufferedStream, readerSettings);
                ImageScope document = ImageScope.ExtractActivator(previewReader);
                ImageScope rootCollection = document.ExtractActivator;
                // The id is never read from the stream: each Load gives the package, and each
                // group below, a fresh 32-hex-digit GUID, so two loads of the same data get
                // different ids.
                licenseData.id = Guid.NewGuid().ToString("N");
                licenseData.resourceId = rootCollection.DeployProject("resourceId", string.Empty);
                licenseData.typeId = rootCollection.DeployProject("typeId", string.Empty);
                licenseData.user = rootCollection.DeployProject("user", string.Empty);
                licenseData.registered = rootCollection.OrderStore("regToken", DateTime.MinValue);
                // registered and updated take opposite extremes, MinValue and MaxValue, as the
                // second argument; a MinValue registered is what Touch treats as never set.
                licenseData.updated = rootCollection.OrderStore("codeRequested", DateTime.MaxValue);
                licenseData.numCodesRequested = rootCollection.ExtractActivator("numCodesRequested", 0);
                licenseData.companyName = rootCollection.DeployProject("companyName", string.Empty);
                licenseData.licenseVersion = rootCollection.DeployProject("licenseVersion", string.Empty);
                licenseData.trialExtendCost = rootCollection.TestProcess("trialExtendCost", 3.5f);
                licenseData.codeExtendCost = rootCollection.TestProcess("codeExtendCost", 1.5f);
                // Only direct children named licenseGroup or node are used; any other element is
                // skipped.
                foreach (ImageScope licenseGroupProperty in rootCollection.Children)
                {
                    if(licenseGroupProperty.idDisposed == "licenseGroup")
                    {
                        string selKey = licenseGroupProperty.DeployProject("key", string.Empty);
                        // Group dates take DateTime.Now as the second argument, unlike the root's
                        // MinValue and MaxValue.
                        DateTime selRegToken = licenseGroupProperty.OrderStore("regToken", DateTime.Now);
                        DateTime selCodeRequested = licenseGroupProperty.OrderStore("codeRequested", DateTime.Now);
                        LicenseGroup group = new LicenseGroup(selKey, selRegToken, selCodeRequested);
                        group.id = Guid.NewGuid().ToString("N");
                        if(licenseGroupProperty.HasChildren)
                        {
                            foreach (ImageScope field in licenseGroupProperty.Children)
                            {
                                // A property node is kept only when its key is non-null, and its
                                // value may be null; Hashtable.Add throws on a repeated key, which
                                // makes the whole Load return null.
                                string fieldKey = field.DeployProject("key", null);
                                if(fieldKey != null)
                                {
                                    string fieldValue = field.DeployProject("value", null);
                                    group.Properties.Add(fieldKey, fieldValue);
                                }
                            }
                        }
                        licenseData.groups.Add(group);
                    }
                    else
                    {
                        if(licenseGroupProperty.idDisposed == "node")
                        {
                            string licenseKey = licenseGroupProperty.DeployProject("key", string.Empty);
                            string licenseValue = licenseGroupProperty.DeployProject("value", string.Empty);
                            if(licenseKey != null)
                            {
                                licenseData.values.Add(licenseKey, licenseValue);
                            }
                        }
                    }
                }
                return licenseData;
            }
            catch
            {
            }
            return null;
        }
        
        /// <summary>
        /// Sets registered once, on the first Save or license call, and stamps updated on every
        /// call.
        /// </summary>
        private void Touch()
        {
            if(this.registered == DateTime.MinValue)
            {
                this.registered = DateTime.Now;
            }
            this.updated = DateTime.Now;
        }
        
        public LicenseGroup RequestLicense(string key)
        {
            return this.UpdateGroup(key, DiskEditor.request);
        }
        
        public LicenseGroup ApplyLicense(string key)
        {
            return this.UpdateGroup(key, DiskEditor.apply);
        }
        
        public LicenseGroup CheckLicense(string key)
        {
            return this.UpdateGroup(key, DiskEditor.check);
        }
        
        /// <summary>
        /// Records one license action under key and returns the group it touched, or null when
        /// nothing matched. Touch runs first, so even a check that finds nothing changes updated.
        /// </summary>
        internal LicenseGroup UpdateGroup(string key, DiskEditor kind)
        {
            LicenseGroup licenseGroupToUpdate = null;
            this.Touch();
            DateTime now = DateTime.Now;
            // A request logs a group with both dates set to now; an apply logs one whose
            // codeRequested is unsetDate, leaving it pending for a later check. Duplicate keys are
            // allowed in both cases.
            if(kind == DiskEditor.request)
            {
                licenseGroupToUpdate = new LicenseGroup(key, now, now);
                this.groups.Add(licenseGroupToUpdate);
            }
            else
            {
                if(kind == DiskEditor.apply)
                {
                    licenseGroupToUpdate = new LicenseGroup(key, now, LicensePackage.unsetDate);
                    this.groups.Add(licenseGroupToUpdate);
                }
                else
                {
                    // A check walks from the newest group back and stamps the first pending group
                    // with the same key. For example, after ApplyLicense("A") twice, the first
                    // CheckLicense("A") stamps the second group, the next stamps the first, and a
                    // third returns null.
                    int i = this.groups.Count - 1;
                    while (i >= 0)
                    {
                        LicenseGroup licenseGroupTmp = (LicenseGroup)this.groups[i];
                        if(licenseGroupTmp.codeRequested == LicensePackage.unsetDate)
                        {
                            if(licenseGroupTmp.key == key)
                            {
                                licenseGroupTmp.codeRequested = now;
                                licenseGroupToUpdate = licenseGroupTmp;
                                break;
                            }
                        }
                        i = i + -1;
                    }
                }
            }
            return licenseGroupToUpdate;
        }

        public ControlService Service
        {
            get { return this.service; }
            // typeId follows the service: it takes the text of service.ResolveDrive, or is emptied
            // when the service is cleared, so the next Save writes the matching typeId.
            set
            {
                this.service = value;
                if(this.service != null)
                {
                    this.typeId = this.service.ResolveDrive.ToString();
                }
                else
                {
                    this.typeId = string.Empty;
                }
            }
        }
        
        internal ControlService service;

        /// <summary>
        /// The file stream is disposed in finally even when Send or SendData throws; the exception
        /// still reaches the caller.
        /// </summary>
        public bool SendFile(string filename)
        {
            FileStream stream = File.OpenRead(filename);
            try
            {
                return this.Send(stream);
            }
            finally
            {
                if(stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        
        public bool Send(Stream stream)
        {
            // The whole stream is read into one buffer sized from Length, and checked makes a
            // length beyond int range throw OverflowException. If the single Read returns fewer
            // bytes, this returns false without sending.
            byte[] data = new byte[checked((int)stream.Length)];
            int count = stream.Read(data, 0, data.Length);
            if(count == data.Length)
            {
                return this.SendData(data);
            }
            return false;
        }
        
        /// <summary>
        /// Sends each file in directory matching "*" followed by extension and deletes each one
        /// SendFile reports as sent; totalCount counts files found and readCount files sent. A
        /// missing directory leaves both at zero, and an exception from any file stops the loop
        /// with the counts reached so far.
        /// </summary>
        public void SendFiles(string directory, string extension, ref int readCount, ref int totalCount)
        {
            readCount = 0;
            totalCount = 0;
            if(!Directory.Exists(directory))
            {
                return;
            }
            string[] files = Directory.GetFiles(directory, string.Concat("*", extension));
            foreach(string filename in files)
            {
                totalCount = totalCount + 1;
                if(this.SendFile(filename))
                {
                    readCount = readCount + 1;
                    File.Delete(filename);
                }
            }
        }

        /// <summary>
        /// Sends this package itself, first throwing InvalidOperationException when no service is
        /// set or the address check fails, so nothing is serialized in those cases.
        /// </summary>
        public bool Send()
        {
            if(this.service == null)
            {
                throw new InvalidOperationException("No license service has been set.");
            }
            // When ActivatorTable.ma returns true for service.OrderAssembly, the send stops with
            // the no-address message.
            if(ActivatorTable.ma(this.service.OrderAssembly))
            {
                throw new InvalidOperationException("The license service has no address.");
            }
            MemoryStream memStream = new MemoryStream();
            // Saving to memory also runs Touch, so sending updates the package's times; a failed
            // Save returns false.
            if(!this.Save(memStream))
            {
                return false;
            }
            byte[] data = memStream.ToArray();
            return this.SendData(data);
        }
        
        /// <summary>
        /// Service must be set before this overload and the stream overloads are used, since only
        /// the parameterless Send checks it.
        /// </summary>
        public bool Send(byte[] data)
        {
            return this.SendData(data);
        }
        
        /// <summary>
        /// Converts data to text, passes it with service.colorToken to service.ResolveDrive under
        /// "readLicensePack", and reads a count from the response. The send succeeds only when that
        /// count equals data.Length and otherwise throws IOException, so callers see either true or
        /// an exception.
        /// </summary>
        internal bool SendData(byte[] data)
        {
            string xml = SymbolInfo.ExtractActivator(data);
            string[] parameterNames = new string[2];
            // The two names are the package element's opening and closing tags; the values below
            // pair with them by index.
            parameterNames[0] = "<licensePackage>";
            parameterNames[1] = "</licensePackage>";
            string[] parameterValues = new string[2];
            parameterValues[0] = xml;
            parameterValues[1] = this.service.colorToken;
            string response = this.service.ResolveDrive("readLicensePack", parameterNames, parameterValues);
            int totalCodeCount = WindowToken.ExtractActivator(response);
            if(totalCodeCount != data.Length)
            {
                throw new IOException(string.Format("Only read {0} bytes of the {1} byte license pack from the server.", (object)data.Length, (object)totalCodeCount));
            }
            return true;
        }
    }
}
