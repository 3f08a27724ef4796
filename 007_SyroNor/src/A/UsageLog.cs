/*
 * Collects session details (user, operating system, screen, entry assembly and runtime versions,
 * start and end times), a list of timed trace entries and a property table, and moves them to and
 * from an XML form. Traces are added through AddPoint, StartTrace and EndTrace, each of which
 * first refreshes the session times via UpdateEndTime. Save writes a root element with the session
 * attributes, then one child per property and one per trace, through RIY wrapping the caller's
 * stream; Load reads that layout back through JHY. Send requires Product to be set, saves into
 * memory and hands the bytes to Post, which expects the byte count echoed back.
 */
#define TRACE
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;


namespace A
{
	/// <summary>
		/// Holds session details and timed traces of the running application.
		/// </summary>
	internal class UsageLog
	{
		/// <summary>
		/// EHY entries in the order they were added; EndTrace searches from the end, so the newest
		/// matching entry wins.
		/// </summary>
		internal ArrayList traces;
		/// <summary>
		/// Key/value pairs that Save writes as child elements using each value's ToString; Load
		/// refills them with string values.
		/// </summary>
		internal Hashtable properties;
		/// <summary>
		/// Assigned in Load to a new Guid string each time a log is read, not taken from the XML.
		/// </summary>
		internal String id;
		private String userName = String.Empty;
		private String operatingSystem = String.Empty;
		/// <summary>
		/// MinValue means the start has not been recorded yet; UpdateEndTime replaces it with the
		/// current UTC time on the first trace or save.
		/// </summary>
		private DateTime startTime = DateTime.MinValue;
		private DateTime endTime = DateTime.MinValue;
		private int monitorCount;
		internal String productVersion = String.Empty;
		private String resolution = String.Empty;
		private String assemblyName = String.Empty;
		private float assemblyVersion = 0f;
		private float frameworkVersion = 0f;

		/// <summary>
		/// End time given to traces opened by StartTrace; EndTrace treats a trace as still open
		/// when its end time equals this value.
		/// </summary>
		internal static DateTime openTraceEnd;
		internal DXY product;

		/// <summary>Initialises a new instance of <see cref="UsageLog"/>.</summary>
		public UsageLog()
		{
			// Every instance, including those made by Load, first captures the current machine's
			// details; Load then overwrites those fields from the XML.
			this.Initialize();
		}

		public ArrayList Traces
		{
			get { return this.traces; }
		}

		public String Id
		{
			get { return this.id; }
		}

		/// <summary>Gets or sets the name of the user.</summary>
		public String UserName
		{
			get { return this.userName; }
			set { this.userName = value; }
		}

		/// <summary>Gets or sets the operating system in use.</summary>
		public String OperatingSystem
		{
			get { return this.operatingSystem; }
			set { this.operatingSystem = value; }
		}

		/// <summary>Gets or sets the start time of the application.</summary>
		public DateTime StartTime
		{
			get { return this.startTime; }
			set { this.startTime = value; }
		}

		/// <summary>Gets or sets the end time of the application.</summary>
		public DateTime EndTime
		{
			get { return this.endTime; }
			set { this.endTime = value; }
		}

		/// <summary>Gets or sets the number of monitors that are attached to the system.</summary>
		public int MonitorCount
		{
			get { return this.monitorCount; }
			set { this.monitorCount = value; }
		}

		/// <summary>Gets or sets the resolution of the user's system.</summary>
		public String Resolution
		{
			get { return this.resolution; }
			set { this.resolution = value; }
		}

		/// <summary>Gets or sets the name of the assembly being monitored.</summary>
		public String AssemblyName
		{
			get { return this.assemblyName; }
			set { this.assemblyName = value; }
		}

		/// <summary>Gets or sets the version of the assembly being monitored.</summary>
		public float AssemblyVersion
		{
			get { return this.assemblyVersion; }
			set { this.assemblyVersion = value; }
		}

		/// <summary>Gets or sets the version of the .NET Framework in use.</summary>
		public float FrameworkVersion
		{
			get { return this.frameworkVersion; }
			set { this.frameworkVersion = value; }
		}

		void Initialize()
		{
			this.traces = new ArrayList();

			this.properties = new Hashtable();

			this.operatingSystem = System.Environment.OSVersion.ToString();
			this.userName = Environment.UserName;

			// When VIY.Y returns a non-empty byte array, the user name is kept as that array's
			// Base64 text; a null or empty result leaves the raw name.
			byte [] buffer = VIY.Y(this.userName, 32771);

			if (buffer != null)
			{
				if (buffer.Length > 0)
					this.userName = Convert.ToBase64String(buffer);
			}

			// Any exception here is swallowed, leaving whichever of monitorCount and resolution
			// was not yet assigned at 0 or empty.
			try
			{
				this.monitorCount = (int)LHY.Y();

				System.Drawing.Rectangle bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
				// Width and height are joined with the NZY.Y(21936) text between them.
				this.resolution = bounds.Width + NZY.Y(21936) + bounds.Height;
			}
			catch
			{
			}

			this.frameworkVersion = ToVersionNumber(Environment.Version);

			// GetEntryAssembly can return null in some hosts; the catch then leaves assemblyName
			// empty and assemblyVersion at 0.
			try
			{
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
				System.Reflection.AssemblyName an = assembly.GetName();
				this.assemblyName = an.Name;

				this.assemblyVersion = ToVersionNumber(an.Version);
			}
			catch {}
		}

		/// <summary>
		/// Packs major and minor into one float, dropping build and revision: a minor up to 10
		/// becomes tenths, a larger one hundredths. Example: 3.5 gives 3 + 0.5 = 3.5; 4.72 gives 4
		/// + 0.72 = 4.72.
		/// </summary>
		float ToVersionNumber(Version version)
		{
			float n;

			n = version.Major;

			if (version.Minor <= 10)
				n += (float)version.Minor / 10.0f;
			else
				n += (float)version.Minor / 100.0f;

			return n;
		}

		public IDictionary Properties
		{
			get { return this.properties; }
		}

		/// <summary>Writes the object state to the specified <see cref="Stream"/>.</summary>
		public bool Save(Stream stream)
		{
			// Any exception is swallowed and reported as false; the end time is refreshed first so
			// the saved span reaches up to now.
			try
			{
				this.UpdateEndTime();

				//
				// Create an XmlWriter to populate.
				//

				RIY outStream = new RIY(stream);

				// UTF8Encoding(false) emits no byte-order mark, and no XML declaration is written,
				// so the output begins with the root element.
				XmlTextWriter xwriter = new XmlTextWriter(outStream, new UTF8Encoding(false));

				xwriter.WriteStartElement(NZY.Y(21943));
				xwriter.WriteAttributeString(NZY.Y(21966), this.userName);
				xwriter.WriteAttributeString(NZY.Y(21979), productVersion);
				xwriter.WriteAttributeString(NZY.Y(22018), this.operatingSystem);
				// Times are stored as tick counts formatted with the invariant culture, so the
				// text does not depend on the machine's number format.
				xwriter.WriteAttributeString(NZY.Y(22023), this.startTime.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
				xwriter.WriteAttributeString(NZY.Y(22042), this.endTime.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
				xwriter.WriteAttributeString(NZY.Y(22057), this.monitorCount.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
				xwriter.WriteAttributeString(NZY.Y(22082), this.resolution);
				xwriter.WriteAttributeString(NZY.Y(19449), this.assemblyName);
				xwriter.WriteAttributeString(NZY.Y(22115), this.assemblyVersion.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
				xwriter.WriteAttributeString(NZY.Y(22136), this.frameworkVersion.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
				
				// A null property value is written as the NZY.Y(22177) text, whereas in trace data
				// below a null value simply omits the value attribute.
				IDictionaryEnumerator ide = this.properties.GetEnumerator();
				while (ide.MoveNext())
				{
					System.Collections.DictionaryEntry de;
					
					de = (System.Collections.DictionaryEntry)ide.Current;
					xwriter.WriteStartElement(NZY.Y(22157));
					xwriter.WriteAttributeString(NZY.Y(434), de.Key as String);
					xwriter.WriteAttributeString(NZY.Y(22166), (de.Value == null) ? NZY.Y(22177) : de.Value.ToString());
					xwriter.WriteEndElement();
				}

				IEnumerator e;
				
				e = this.traces.GetEnumerator();
				while (e.MoveNext())
				{
					EHY ntrace;
					
					ntrace = (EHY)e.Current;
					xwriter.WriteStartElement(NZY.Y(22190));
					xwriter.WriteAttributeString(NZY.Y(434), ntrace.kh);
					xwriter.WriteAttributeString(NZY.Y(22023), ntrace.Y.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
					xwriter.WriteAttributeString(NZY.Y(22042), ntrace.T.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));

					// Per-trace data is written only when ntrace.Y tests true; each entry becomes
					// a child element nested inside the trace element.
					if (ntrace.Y)
					{
						ide = ntrace.Y.GetEnumerator();
						while (ide.MoveNext())
						{
							System.Collections.DictionaryEntry de;
							String val;

							de = (System.Collections.DictionaryEntry)ide.Current;
							val = (de.Value == null) ? null : de.Value.ToString();

							xwriter.WriteStartElement(NZY.Y(22157));
							xwriter.WriteAttributeString(NZY.Y(434), de.Key.ToString());
							if (val != null)
								xwriter.WriteAttributeString(NZY.Y(22166), val);
							xwriter.WriteEndElement();
						}
					}

					xwriter.WriteEndElement();
				}

				// Closing the root, then flushing and closing the writer, finishes the document;
				// Close also closes the writer's underlying RIY stream.
				xwriter.WriteEndElement();
				xwriter.Flush();
				xwriter.Close();

				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Returns null on any failure, including malformed XML. Missing attributes fall back to
		/// defaults: end time MaxValue, framework version 2.0, other fields empty or zero.
		/// </summary>
		internal static UsageLog Load(Stream stream)
		{
			try
			{
				UsageLog usageLog;
				
				usageLog = new UsageLog();

				RIY inStream=new RIY(stream);
				XmlTextReader reader = new XmlTextReader(inStream);

				JHY root = JHY.Y(reader);
				JHY log_node = root.Y;

				//
				// Read objects from the log.
				//

				usageLog.id = Guid.NewGuid().ToString(NZY.Y(22205));
				
				usageLog.userName = log_node.C(NZY.Y(21966), String.Empty);
				usageLog.productVersion = log_node.C(NZY.Y(21979), String.Empty);
				usageLog.operatingSystem = log_node.C(NZY.Y(22018), String.Empty);
				usageLog.startTime = log_node.M(NZY.Y(22023), DateTime.MinValue);
				usageLog.endTime = log_node.M(NZY.Y(22042), DateTime.MaxValue);
				usageLog.monitorCount = log_node.Y(NZY.Y(22057), 0);
				usageLog.resolution = log_node.C(NZY.Y(22082), String.Empty);
				usageLog.assemblyName = log_node.C(NZY.Y(19449), String.Empty);
				usageLog.assemblyVersion = log_node.I(NZY.Y(22115), 0f);
				usageLog.frameworkVersion = log_node.I(NZY.Y(22136), 2.0f);

				// Children are dispatched by element name: trace elements become EHY entries,
				// property elements fill the property table, and any other name is ignored.
				foreach (JHY child in log_node.Y)
				{

					if (child.kv == NZY.Y(22190))
					{
						EHY thisTrace;
						String msg;
						DateTime dtStart, dtEnd;
						
						msg = child.C(NZY.Y(434), String.Empty);
						// A trace missing its start or end attribute falls back to the current UTC
						// time for that value.
						dtStart = child.M(NZY.Y(22023), DateTime.UtcNow);
						dtEnd = child.M(NZY.Y(22042), DateTime.UtcNow);

						thisTrace = new EHY(msg, dtStart, dtEnd);
						// Each loaded trace gets its own new Guid string, just as the log's id
						// does.
						thisTrace.Y = Guid.NewGuid().ToString(NZY.Y(22205));

						if (child.Y)
						{
							foreach (JHY gchild in child.Y)
							{
								String key, val;
								
								// Data entries without a key attribute are skipped; a missing
								// value attribute is stored as null.
								key = gchild.C(NZY.Y(434), null);

								if (key != null)
								{
									val = gchild.C(NZY.Y(22166), null);
									thisTrace.Y[key] = val;
								}
							}
						}
						
						usageLog.traces.Add(thisTrace);
					}
					else if (child.kv == NZY.Y(22157))
					{
						String key, val;
							
						key = child.C(NZY.Y(434), String.Empty);
						val = child.C(NZY.Y(22166), String.Empty);
						if (key != null)
							usageLog.properties[key] = val;
					}
				}

				return usageLog;

			}
			catch {}
			return null;
		}

		/// <summary>
		/// Runs before every trace and every save: the first call also fixes startTime, and each
		/// call moves endTime to now.
		/// </summary>
		void UpdateEndTime()
		{
			if (this.startTime == DateTime.MinValue)
				this.startTime = DateTime.UtcNow;

			this.endTime = DateTime.UtcNow;
		}

		/// <summary>Creates a new trace for the specified message.</summary>
		public EHY AddPoint(String message)
		{
			return AddTrace(message, OHY.Y);
		}

		/// <summary>Marks the start of a trace.</summary>
		public EHY StartTrace(String message)
		{
			return AddTrace(message, OHY.T);
		}

		/// <summary>Marks the end of a trace.</summary>
		public EHY EndTrace(String message)
		{
			return AddTrace(message, OHY.I);
		}

		/// <summary>
		/// A point trace starts and ends at the same instant; a start trace gets openTraceEnd as
		/// its end; any other type closes the newest still-open trace whose message matches
		/// exactly, setting its end to now. If none matches, null is returned and nothing is added.
		/// Example: StartTrace("Load"), StartTrace("Load"), EndTrace("Load") closes only the
		/// second.
		/// </summary>
		internal EHY AddTrace(String message, OHY type)
		{
			EHY ntrace = null;

			//
			// Update the application end time.
			//

			this.UpdateEndTime();

			//
			// Now create and start the trace.
			//

			DateTime now;
			now = DateTime.UtcNow;

			if (type == OHY.Y)
			{
				ntrace = new EHY(message, now, now);

				this.traces.Add(ntrace);
			}
			else if (type == OHY.T)
			{
				ntrace = new EHY(message, now, openTraceEnd);

				this.traces.Add(ntrace);
			}
			else
			{
				for (int i = this.traces.Count-1; i >= 0; i--)
				{
					EHY def;

					def = this.traces[i] as EHY;
					if (def.T == openTraceEnd)
					{
						if (def.kh == message)
						{
							def.T = now;
							ntrace = def;
							break;
						}
					}
				}
			}

			return ntrace;
		}

		/// <summary>Gets or sets the product information; setting it also updates the product version.</summary>
		public DXY Product
		{
			get { return product; }

			set
			{
				// Keeps productVersion in step with the product so Save writes the current value;
				// clearing the product empties it.
				product = value;

				if (product != null)
					this.productVersion = product.MG.ToString();
				else
					this.productVersion = String.Empty;
			}
		}

		public bool SendFile(string path)
		{
			using (FileStream stream = File.OpenRead(path))
				return SendStream(stream);
		}

		public bool SendStream(Stream stream)
		{
			// The buffer is sized from stream.Length and filled by a single Read; if fewer bytes
			// come back, nothing is posted and false is returned.
			Byte[] bytes = new Byte[stream.Length];
			if (stream.Read(bytes, 0, bytes.Length) == bytes.Length)
				return Post(bytes);
			return false;
		}

		public void SendFiles(string dir, string specs, ref int sent, ref int total)
		{
			// Both counters are reset first, so a missing directory reports 0 sent of 0.
			sent = 0;
			total = 0;

			if (!Directory.Exists(dir))
				return;

			// The file pattern is NZY.Y(11348) followed by specs; each file that sends
			// successfully is deleted, and failed ones stay for a later call.
			String[] reports = Directory.GetFiles(dir, NZY.Y(11348) + specs);

			foreach (string report in reports)
			{
				++total;
				if (this.SendFile(report))
				{
					++sent;
					File.Delete(report);
				}
			}
		}

		/// <summary>Serializes the log and sends it.</summary>
		public bool Send()
		{
			// Both checks run before anything is serialised, so a missing or rejected product
			// throws instead of returning false.
			if (this.product == null)
				throw new InvalidOperationException(NZY.Y(22208));

			if (BIY.ahi(this.product.PG))
				throw new InvalidOperationException(NZY.Y(22279));

			MemoryStream mstream=new MemoryStream();


			if(Save(mstream))
			{
				Byte[]bytes=mstream.ToArray();
				return Post(bytes);
			}
			return false;
		}

		/// <summary>Sends the message.</summary>
		public bool Send(byte [] inBytes)
		{
			return Post(inBytes);
		}

		internal bool Post(byte [] inBytes)
		{
			// The placeholders in pMatches are replaced by the Base64 payload and product.dj, and
			// product.MG is called with NZY.Y(22397); its reply must parse as an integer equal to
			// the payload's byte count, or an exception is thrown. Example: posting 1024 bytes
			// succeeds only if the reply is "1024".
			String base64=Convert.ToBase64String(inBytes);
			
			String[] pMatches = { NZY.Y(22378), NZY.Y(12256) };
			String[] pReplacements = { base64, product.dj };
			
			String result = product.MG(NZY.Y(22397), pMatches, pReplacements);
			
			int p = int.Parse(result);
			
			if(p!=inBytes.Length)
				throw new Exception(string.Format(NZY.Y(22428), inBytes.Length,p));
			
			return true;
		}
	}
}
