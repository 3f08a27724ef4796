/*
 * Records one usage session: machine and application details taken at construction, free-form
 * properties, and a list of FQE feature records built by TrackEvent, StartFeature and StopFeature.
 * Save writes the session as one XML element with attributes and nested elements through an IQE
 * wrapper over the stream, and Load reads that layout back through XmlElementNode. The Send
 * overloads all end in Upload, which posts the bytes through Service and checks the byte count the
 * reply gives. Save and Track both call Touch, so the session's start is stamped once and its end
 * on every call.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;


namespace A
{
	internal class UsageSession
	{
		/// <summary>
		/// Holds FQE items in the order they were added; Track's stop search depends on that order
		/// because it scans from the end.
		/// </summary>
		internal ArrayList features;

		/// <summary>
		/// Written by Save as one child element per entry; after Load the values are strings.
		/// </summary>
		internal Hashtable properties;

		/// <summary>
		/// Set only by Load, to a new Guid each time, so it is never read from the stream.
		/// </summary>
		internal string id;

		private string userName = string.Empty;

		private string operatingSystem = string.Empty;

		private DateTime startTime = DateTime.MinValue;

		private DateTime endTime = DateTime.MinValue;

		internal string clientId = string.Empty;

		private int hardwareCode;

		private string screenResolution = string.Empty;

		private string applicationName = string.Empty;

		private float applicationVersion = 0f;

		private float frameworkVersion = 0f;

		/// <summary>
		/// End time that marks a feature as started but not yet stopped; Track uses it both to open
		/// a feature and to find one to close.
		/// </summary>
		internal static DateTime OpenEnd;

		internal DRE service;

		public ArrayList Features
		{
			get
			{
				return this.features;
			}
		}

		public string Id
		{
			get
			{
				return this.id;
			}
		}

		public string UserName
		{
			get
			{
				return this.userName;
			}
			set
			{
				this.userName = value;
			}
		}

		public string OperatingSystem
		{
			get
			{
				return this.operatingSystem;
			}
			set
			{
				this.operatingSystem = value;
			}
		}

		public DateTime StartTime
		{
			get
			{
				return this.startTime;
			}
			set
			{
				this.startTime = value;
			}
		}

		public DateTime EndTime
		{
			get
			{
				return this.endTime;
			}
			set
			{
				this.endTime = value;
			}
		}

		public int HardwareCode
		{
			get
			{
				return this.hardwareCode;
			}
			set
			{
				this.hardwareCode = value;
			}
		}

		public string ScreenResolution
		{
			get
			{
				return this.screenResolution;
			}
			set
			{
				this.screenResolution = value;
			}
		}

		public string ApplicationName
		{
			get
			{
				return this.applicationName;
			}
			set
			{
				this.applicationName = value;
			}
		}

		public float ApplicationVersion
		{
			get
			{
				return this.applicationVersion;
			}
			set
			{
				this.applicationVersion = value;
			}
		}

		public float FrameworkVersion
		{
			get
			{
				return this.frameworkVersion;
			}
			set
			{
				this.frameworkVersion = value;
			}
		}

		public IDictionary Properties
		{
			get
			{
				return this.properties;
			}
		}

		public DRE Service
		{
			get
			{
				return this.service;
			}
			set
			{
				this.service = value;
				// clientId follows the service: the string form of service.QO while a service is
				// set, empty when it is cleared to null.
				if (this.service != null)
				{
					this.clientId = this.service.QO.ToString();
					return;
				}
				this.clientId = string.Empty;
			}
		}

		public UsageSession()
		{
			this.Initialize();
		}

		private void Initialize()
		{
			this.features = new ArrayList();

			properties = new Hashtable();

			operatingSystem = Environment.OSVersion.ToString();

			userName = Environment.UserName;
			// The stored user name becomes the Base64 form of the bytes RQE.V returns; when it
			// returns null or no bytes, the plain name stays.
			byte[] array = RQE.V(userName, 32771u);

			if (array != null)
			{
				if (array.Length > 0)
				{
					userName = Convert.ToBase64String(array);
				}
			}

			// A failure here is swallowed, leaving hardwareCode at 0 and screenResolution empty,
			// or only the resolution empty if the failure comes after the hardware lookup.
			try
			{

				hardwareCode = (int)EHE.V();
				Rectangle bounds = Screen.PrimaryScreen.Bounds;
				screenResolution = bounds.Width.ToString() + LYE.V(21949) + bounds.Height.ToString();
			}
			catch
			{
			}

			frameworkVersion = this.ToNumber(Environment.Version);
			// GetEntryAssembly returns null when called from unmanaged code; the resulting
			// exception is swallowed, leaving the name empty and the version 0.
			try
			{

				Assembly entryAssembly = Assembly.GetEntryAssembly();

				AssemblyName name = entryAssembly.GetName();

				applicationName = name.Name;

				applicationVersion = this.ToNumber(name.Version);

			}
			catch
			{
			}

		}

		/// <summary>
		/// Adds Minor to Major as a fraction: minors up to 10 are divided by 10, larger ones by
		/// 100. Version 4.5 gives 4 + 0.5 = 4.5, and 4.72 gives 4 + 0.72 = 4.72. Build and revision
		/// are ignored.
		/// </summary>
		private float ToNumber(Version version)
		{
			float res = (float)version.Major;

			if (version.Minor <= 10)

				res += ((float)version.Minor) / 10f;

			else

				res += ((float)version.Minor) / 100f;

			return res;

		}

		/// <summary>
		/// Returns false on any exception instead of throwing, and the stream may already be partly
		/// written by then. Touch runs first so the saved end time is the moment of saving.
		/// </summary>
		public bool Save(Stream stream)
		{
			try
			{
				this.Touch();

				IQE wrapper = new IQE(stream);

				// UTF8Encoding(false) writes no byte order mark.
				XmlWriter xmlWriter = new XmlTextWriter(wrapper, new UTF8Encoding(false));

				xmlWriter.WriteStartElement(LYE.V(21956));

				xmlWriter.WriteAttributeString(LYE.V(21979), userName);

				xmlWriter.WriteAttributeString(LYE.V(21992), clientId);

				xmlWriter.WriteAttributeString(LYE.V(22031), operatingSystem);

				// Times are written as raw tick counts in the invariant culture, because Load's
				// GetDateTime parses them back as a long.
				xmlWriter.WriteAttributeString(LYE.V(22036), startTime.Ticks.ToString(CultureInfo.InvariantCulture.NumberFormat));

				xmlWriter.WriteAttributeString(LYE.V(22055), endTime.Ticks.ToString(CultureInfo.InvariantCulture.NumberFormat));

				xmlWriter.WriteAttributeString(LYE.V(22070), hardwareCode.ToString(CultureInfo.InvariantCulture.NumberFormat));

				xmlWriter.WriteAttributeString(LYE.V(22095), screenResolution);

				xmlWriter.WriteAttributeString(LYE.V(19462), applicationName);

				xmlWriter.WriteAttributeString(LYE.V(22128), applicationVersion.ToString(CultureInfo.InvariantCulture.NumberFormat));

				xmlWriter.WriteAttributeString(LYE.V(22149), frameworkVersion.ToString(CultureInfo.InvariantCulture.NumberFormat));

				IDictionaryEnumerator dictionaryEnumerator = properties.GetEnumerator();

				DictionaryEntry dictionaryEntry;

				FQE feature;

				DictionaryEntry dictionaryEntry2;

				string value;

				try
				{

					while (dictionaryEnumerator.MoveNext())
					{

						dictionaryEntry = (DictionaryEntry)dictionaryEnumerator.Current;

						xmlWriter.WriteStartElement(LYE.V(22170));

						xmlWriter.WriteAttributeString(LYE.V(447), dictionaryEntry.Key as string);

						// A null property value is written as the string from LYE.V(22190); a key
						// that is not a string becomes null through the as cast.
						xmlWriter.WriteAttributeString(LYE.V(22179), (dictionaryEntry.Value != null) ? dictionaryEntry.Value.ToString() : LYE.V(22190));

						xmlWriter.WriteEndElement();

					}
				}
				finally
				{

					IDisposable disposable = dictionaryEnumerator as IDisposable;

					if (disposable != null)
					{
						disposable.Dispose();
					}
				}


				// Each feature becomes one element holding its name and its start and end ticks,
				// with its own key/value pairs nested inside as property elements.
				IEnumerator enumerator = features.GetEnumerator();
				try
				{


					while (enumerator.MoveNext())
					{

						feature = (FQE)enumerator.Current;

						xmlWriter.WriteStartElement(LYE.V(22203));

						xmlWriter.WriteAttributeString(LYE.V(447), feature.km);

						xmlWriter.WriteAttributeString(LYE.V(22036), feature.V.Ticks.ToString(CultureInfo.InvariantCulture.NumberFormat));

						xmlWriter.WriteAttributeString(LYE.V(22055), feature.O.Ticks.ToString(CultureInfo.InvariantCulture.NumberFormat));

						if (feature.V)
						{

							dictionaryEnumerator = feature.V.GetEnumerator();

							try
							{

								while (dictionaryEnumerator.MoveNext())
								{

									dictionaryEntry2 = (DictionaryEntry)dictionaryEnumerator.Current;

									value = ((dictionaryEntry2.Value != null) ? dictionaryEntry2.Value.ToString() : null);

									xmlWriter.WriteStartElement(LYE.V(22170));

									xmlWriter.WriteAttributeString(LYE.V(447), dictionaryEntry2.Key.ToString());

									// The value attribute is left out when the value is null, so
									// on Load GetString returns its null default for that entry.
									if (value != null)
									{
										xmlWriter.WriteAttributeString(LYE.V(22179), value);
									}

									xmlWriter.WriteEndElement();
								}
							}
							finally
							{

								IDisposable disposable2 = dictionaryEnumerator as IDisposable;

								if (disposable2 != null)
								{
									disposable2.Dispose();
								}

							}
						}

						xmlWriter.WriteEndElement();
					}
				}
				finally
				{
					IDisposable disposable3 = enumerator as IDisposable;
					if (disposable3 != null)
					{
						disposable3.Dispose();
					}
				}

				// Closes the session element, then flushes before closing so buffered output
				// reaches the wrapper.
				xmlWriter.WriteEndElement();

				xmlWriter.Flush();

				xmlWriter.Close();

				return true;

			}
			catch
			{
				return false;
			}

		}

		/// <summary>
		/// Returns null on any failure instead of throwing. DTDs are prohibited and the resolver is
		/// null, so no external entities are loaded. The session is the first top-level element of
		/// the parsed tree.
		/// </summary>
		internal static UsageSession Load(Stream stream)
		{

			try
			{

				UsageSession session = new UsageSession();

				IQE wrapper = new IQE(stream);

				XmlTextReader xmlReader = new XmlTextReader(wrapper);
				xmlReader.DtdProcessing = DtdProcessing.Prohibit;
				xmlReader.XmlResolver = null;

				XmlElementNode document = XmlElementNode.Parse(xmlReader);

				XmlElementNode root = document.FirstChild;

				session.id = Guid.NewGuid().ToString(LYE.V(22218));

				session.userName = root.GetString(LYE.V(21979), string.Empty);

				session.clientId = root.GetString(LYE.V(21992), string.Empty);

				session.operatingSystem = root.GetString(LYE.V(22031), string.Empty);

				// Missing times default to MinValue for start and MaxValue for end; a missing
				// framework version defaults to 2.
				session.startTime = root.GetDateTime(LYE.V(22036), DateTime.MinValue);

				session.endTime = root.GetDateTime(LYE.V(22055), DateTime.MaxValue);

				session.hardwareCode = root.GetInt(LYE.V(22070), 0);

				session.screenResolution = root.GetString(LYE.V(22095), string.Empty);

				session.applicationName = root.GetString(LYE.V(19462), string.Empty);

				session.applicationVersion = root.GetFloat(LYE.V(22128), 0f);

				session.frameworkVersion = root.GetFloat(LYE.V(22149), 2f);

				IEnumerator enumerator2 = root.Children.GetEnumerator();

				IEnumerator enumerator;

				XmlElementNode node;

				try
				{


					while (enumerator2.MoveNext())
					{

						node = (XmlElementNode)enumerator2.Current;


						// Children with the feature element name become FQE records and children
						// with the property element name become properties entries; any other
						// child is ignored.
						if (node.name == LYE.V(22203))
						{

							string text = node.GetString(LYE.V(447), string.Empty);

							// A feature with no stored times gets the current UTC time for both.
							DateTime start = node.GetDateTime(LYE.V(22036), DateTime.UtcNow);
							DateTime end = node.GetDateTime(LYE.V(22055), DateTime.UtcNow);
							FQE feature = new FQE(text, start, end);
							feature.V = Guid.NewGuid().ToString(LYE.V(22218));



							if (node.HasChildren)
							{


								enumerator = node.Children.GetEnumerator();

								try
								{


									while (enumerator.MoveNext())
									{

										XmlElementNode child = (XmlElementNode)enumerator.Current;

										// A nested entry without a name attribute is skipped,
										// while a missing value is stored as null.
										text = child.GetString(LYE.V(447), null);

										if (text != null)
										{
											string text2 = child.GetString(LYE.V(22179), null);

											feature.V[text] = text2;

										}


									}
								}
								finally
								{

									IDisposable disposable2 = enumerator as IDisposable;

									if (disposable2 != null)
									{
										disposable2.Dispose();
									}
								}
							}

							session.features.Add(feature);

						}
						else if (node.name == LYE.V(22170))
						{


							string text3 = node.GetString(LYE.V(447), string.Empty);

							string obj = node.GetString(LYE.V(22179), string.Empty);

							if (text3 != null)
							{
								// A missing name is stored under the empty key, and a repeated
								// name overwrites the earlier value.
								session.properties[text3] = obj;
							}

						}
					}
				}
				finally
				{

					IDisposable disposable3 = enumerator2 as IDisposable;

					if (disposable3 != null)
					{
						disposable3.Dispose();
					}

				}


				return session;

			}
			catch
			{
				return null;
			}

		}

		/// <summary>
		/// startTime is stamped only while it still holds MinValue; endTime moves on every call.
		/// </summary>
		private void Touch()
		{
			if (this.startTime == DateTime.MinValue)
			{
				this.startTime = DateTime.UtcNow;
			}
			this.endTime = DateTime.UtcNow;
		}

		public FQE TrackEvent(string name)
		{
			return this.Track(name, XQE.V);
		}

		public FQE StartFeature(string name)
		{
			return this.Track(name, XQE.O);
		}

		public FQE StopFeature(string name)
		{
			return this.Track(name, XQE.E);
		}

		/// <summary>
		/// The event kind records a zero-length feature whose start and end are both now. The start
		/// kind records one ending at OpenEnd. Any other kind closes the newest open feature with
		/// the same name and returns null if there is none: after StartFeature("A") twice,
		/// StopFeature("A") closes the second.
		/// </summary>
		internal FQE Track(string name, XQE kind)
		{
			FQE feature = null;

			this.Touch();

			DateTime utcNow = DateTime.UtcNow;

			if (kind == XQE.V)

			{
				feature = new FQE(name, utcNow, utcNow);

				this.features.Add(feature);

			}
			else if (kind == XQE.O)
			{

				feature = new FQE(name, utcNow, UsageSession.OpenEnd);

				this.features.Add(feature);
			}
			else
			{

				for (int i = this.features.Count - 1; i >= 0; i--)
				{
					FQE candidate = this.features[i] as FQE;

					if (candidate.O == UsageSession.OpenEnd)
					{
						if (candidate.km == name)
						{
							candidate.O = utcNow;

							feature = candidate;

							break;
						}
					}
				}
			}
			return feature;
		}

		/// <summary>
		/// The file stream is disposed even when Send throws.
		/// </summary>
		public bool SendFile(string path)
		{
			FileStream fileStream = File.OpenRead(path);

			try
			{
				return this.Send(fileStream);
			}
			finally
			{
				if (fileStream != null)
				{

					((IDisposable)fileStream).Dispose();
				}
			}
		}

		/// <summary>
		/// Allocates the whole stream length, so the stream must support Length; if one Read
		/// returns fewer bytes, nothing is uploaded and the result is false.
		/// </summary>
		public bool Send(Stream stream)
		{

			byte[] array = new byte[stream.Length];

			if (stream.Read(array, 0, array.Length) == array.Length)
			{
				return this.Upload(array);
			}
			return false;
		}

		/// <summary>
		/// The counts are reset first and updated through the ref parameters as the loop runs, so
		/// the caller sees the counts so far if SendFile throws. A missing directory yields 0 of 0.
		/// Only files sent with a true result are deleted; the others stay for a later call.
		/// </summary>
		public void SendFiles(string path, string extension, ref int sent, ref int total)
		{
			sent = 0;
			total = 0;

			if (!Directory.Exists(path))
			{
				return;
			}

			string[] files = Directory.GetFiles(path, LYE.V(11361) + extension);

			string[] array = files;

			for (int i = 0; i < array.Length; i++)
			{
				string path2 = array[i];

				total++;

				if (this.SendFile(path2))
				{

					sent++;

					File.Delete(path2);
				}
			}
		}

		/// <summary>
		/// Throws when no service is set or when WQE.aid rejects the service's HO; a failed Save
		/// gives false.
		/// </summary>
		public bool Send()
		{
			if (this.service == null)
			{

				throw new InvalidOperationException(LYE.V(22221));
			}


			if (WQE.aid(this.service.HO))
			{

				throw new InvalidOperationException(LYE.V(22292));
			}


			MemoryStream memoryStream = new MemoryStream();

			if (this.Save(memoryStream))
			{

				byte[] array = memoryStream.ToArray();

				return this.Upload(array);
			}

			return false;

		}

		public bool Send(byte[] data)
		{

			return this.Upload(data);

		}

		/// <summary>
		/// Pairs the two parameter names with the Base64 text and service.dp by position, then
		/// calls service.QO. The reply must parse as an int equal to data.Length, otherwise an
		/// exception is thrown that names both counts. Nothing is caught here, and Service must
		/// already be set, since only the parameterless Send checks it.
		/// </summary>
		internal bool Upload(byte[] data)
		{

			string text = Convert.ToBase64String(data);

			string[] array = new string[]
			{
				LYE.V(22391),
				LYE.V(12269)
			};
			string[] array2 = new string[]
			{
				text,
				this.service.dp
			};
			string text2 = this.service.QO(LYE.V(22410), array, array2);
			int num = int.Parse(text2);

			if (num != data.Length)
			{
				throw new Exception(string.Format(LYE.V(22441), data.Length, num));
			}
			return true;
		}
	}
}
