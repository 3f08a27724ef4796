/*
 * Keeps a usage record (database path, working folder, environment and version details, free-form
 * properties and a list of file sessions) and moves it to and from XML and to a remote account.
 * Construction fills in the machine details. TrackSession and its three wrappers append or close
 * sessions, and a session still open carries the static openSessionEnd value as its end date. Save
 * writes a root element with property and session children, and Load reads that same layout back
 * through AddinSettings. Upload and Send post saved bytes through the assigned account, which must
 * be set first.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SyroNor.Core.Logging;

namespace SyroNor.Utility
{
	/// <summary>
	/// Summary description for StoreLoader.
	/// </summary>
	internal class StoreLoader
	{
		/// <summary>
		/// Holds TextFileTree entries; TrackSession appends to it and Save and Load round-trip it.
		/// </summary>
		internal ArrayList sessions;
		/// <summary>
		/// Key/value pairs written by Save as child elements of the root and read back by Load.
		/// </summary>
		internal Hashtable properties;
		/// <summary>
		/// Load gives each loaded record a fresh Guid, and Save does not write this value.
		/// </summary>
		internal string id;
		string databasePath = string.Empty, workingFolder = string.Empty;
		DateTime createdDate = DateTime.MinValue;
		DateTime modifiedDate = DateTime.MinValue;
		private int environmentCode;
		/// <summary>
		/// Shared end-date marker: a session whose optionsSet equals this value is treated as still
		/// open by TrackSession.
		/// </summary>
		internal static DateTime openSessionEnd;
		internal ResourceOptions account;
		/// <summary>
		/// Kept in step with account by the Account setter and written by Save.
		/// </summary>
		internal string accountId = string.Empty;
		string screenResolution = string.Empty, applicationName = string.Empty;
		float applicationVersion = WindowSettings.ji(13472), osVersion = WindowSettings.ji(13476);

		public StoreLoader()
		{
			Initialize();
		}

		static StoreLoader()
		{
			// Sets openSessionEnd once per process, before any instance can open or close a
			// session.
			StreamProvider.GenerateCondition(ref openSessionEnd, WindowSettings.GenerateCondition(13480), WindowSettings.GenerateCondition(13484), WindowSettings.GenerateCondition(13488));
		}

		public ArrayList Sessions{
			get{ return sessions; }
		}

		public string Id{
			get{ return id; }
		}

		public string DatabasePath{
			get{ return databasePath; }
			set{ databasePath = value; }
		}

		public string WorkingFolder{
			get{ return workingFolder; }
			set{ workingFolder = value; }
		}

		public DateTime CreatedDate{
			get{ return createdDate; }
			set{ createdDate = value; }
		}

		public DateTime ModifiedDate{
			get{ return modifiedDate; }
			set{ modifiedDate = value; }
		}

		public int EnvironmentCode{
			get{ return environmentCode; }
			set{ environmentCode = value; }
		}

		public string ScreenResolution{
			get{ return screenResolution; }
			set{ screenResolution = value; }
		}

		public string ApplicationName{
			get{ return applicationName; }
			set{ applicationName = value; }
		}

		public float ApplicationVersion{
			get{ return applicationVersion; }
			set{ applicationVersion = value; }
		}

		public float OsVersion{
			get{ return osVersion; }
			set{ osVersion = value; }
		}

		void Initialize()
		{
			sessions = new ArrayList();
			properties = new Hashtable();
			workingFolder = LineSet.GenerateCondition(ComponentFactory.GenerateCondition());
			databasePath = PageOptions.GenerateCondition();

			//See if we're using the local usage database or the shared.
			byte[] buffer = ProcessSite.GenerateCondition(databasePath, (uint)WindowSettings.GenerateCondition(13336));
			// Only a buffer longer than the WindowSettings threshold replaces the path, so a null
			// or short read keeps the value from PageOptions.
			if(buffer != null)
			{
				if(buffer.Length > WindowSettings.GenerateCondition(13340))
				{
					databasePath = CommandLoader.GenerateCondition(buffer);
				}
			}
			// A failure here leaves environmentCode at 0 and screenResolution empty. osVersion is
			// set outside any try, so an exception there escapes the constructor.
			try
			{
				environmentCode = (int)Template.GenerateCondition();
				Rectangle screenBounds = DirectoryLayout.GenerateCondition(PaneList.GenerateCondition());
				screenResolution = screenBounds.Width.ToString() + TextFileDictionary.GenerateCondition(17971) + screenBounds.Height.ToString();
			}
			catch{}
			osVersion = ToVersionNumber(QueueInfo.GenerateCondition());
			try
			{
				AssemblyName asmName = OutlineEditor.GenerateCondition(DriveProvider.GenerateCondition());
				applicationName = GroupSite.GenerateCondition(asmName);
				applicationVersion = ToVersionNumber(PartitionSerializer.GenerateCondition(asmName));
			}
			catch{}
		}

		float ToVersionNumber(Version itemLoader)
		{
			// Starts from one part of the Version and adds another part scaled by one of two
			// WindowSettings divisors, chosen by comparing that part with a threshold.
			float result = ActivatorDictionary.GenerateCondition(itemLoader);
			if(DeploymentSettings.GenerateCondition(itemLoader) <= WindowSettings.GenerateCondition(13344))
				result += DeploymentSettings.GenerateCondition(itemLoader) / WindowSettings.ji(13348);
			else
				result += DeploymentSettings.GenerateCondition(itemLoader) / WindowSettings.ji(13352);
			return result;
		}

		public IDictionary Properties{
			get{ return properties; }
		}

		public bool Save(Stream eventBuilder)
		{
			try
			{
				// Touch runs first so the written dates include this save.
				Touch();
				ReferenceOptions setSerializer = new ReferenceOptions(eventBuilder);
				XmlWriter xmlTW = QueueEventArgs.GenerateCondition(setSerializer, AspectLoader.GenerateCondition(WindowSettings.GenerateCondition(13356) != 0));
				xmlTW.WriteStartElement(TextFileDictionary.GenerateCondition(17978));
				xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18001), databasePath);
				xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18014), accountId);
				xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18053), workingFolder);
				xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18058), createdDate.Ticks.ToString(SelectionStream.GenerateCondition(ActivityEditor.GenerateCondition())));
				xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18077), modifiedDate.Ticks.ToString(SelectionStream.GenerateCondition(ActivityEditor.GenerateCondition())));
				xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18092), environmentCode.ToString(SelectionStream.GenerateCondition(ActivityEditor.GenerateCondition())));
				xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18117), screenResolution);
				xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(15484), applicationName);
				xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18150), applicationVersion.ToString(SelectionStream.GenerateCondition(ActivityEditor.GenerateCondition())));
				xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18171), osVersion.ToString(SelectionStream.GenerateCondition(ActivityEditor.GenerateCondition())));
				// Each property becomes one child element of the root. A null value is written as
				// a fixed TextFileDictionary string so the attribute is never omitted.
				IDictionaryEnumerator miscEn = properties.GetEnumerator();
				try{
					while(miscEn.MoveNext())
					{
						DictionaryEntry entry = (DictionaryEntry)miscEn.Current;
						xmlTW.WriteStartElement(TextFileDictionary.GenerateCondition(18192));
						xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18201), ClientSettings.GenerateCondition(entry.Key));
						xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18210), (entry.Value != null ? ProcessTable.GenerateCondition(entry.Value) : TextFileDictionary.GenerateCondition(18221)));
						xmlTW.WriteEndElement();
					}
				}finally{
					IDisposable disposable = miscEn as IDisposable;
					if(disposable != null)disposable.Dispose();
				}

				// Each session element carries its name and its start and end ticks, plus nested
				// property elements when it has any.
				IEnumerator enumerator = sessions.GetEnumerator();
				try{
					while(enumerator.MoveNext())
					{
						TextFileTree session = (TextFileTree)enumerator.Current;
						xmlTW.WriteStartElement(TextFileDictionary.GenerateCondition(18234));
						xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18201), session.fo);
						xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18058), session.StartDate.Ticks.ToString(SelectionStream.GenerateCondition(ActivityEditor.GenerateCondition())));
						xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18077), session.optionsSet.Ticks.ToString(SelectionStream.GenerateCondition(ActivityEditor.GenerateCondition())));
						if(session.HasProperties)
						{
							miscEn = session.Properties.GetEnumerator();
							try{
								while(miscEn.MoveNext())
								{
									DictionaryEntry entryValue = (DictionaryEntry)(miscEn.Current);
									// Here a null value falls back to
									// SymbolToken.timerInitialized, and the value attribute is
									// skipped entirely if that is null too.
									string strValue = ((entryValue.Value!=null) ? ProcessTable.GenerateCondition(entryValue.Value) : SymbolToken.timerInitialized);
									xmlTW.WriteStartElement(TextFileDictionary.GenerateCondition(18192));
									xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18201), ProcessTable.GenerateCondition(entryValue.Key));
									if(strValue != null)xmlTW.WriteAttributeString(TextFileDictionary.GenerateCondition(18210), strValue);
									xmlTW.WriteEndElement();
								}
							}finally{
								IDisposable disposable = miscEn as IDisposable;
								if(disposable!=null)disposable.Dispose();
							}
						}
						xmlTW.WriteEndElement();
					}
				}finally{
					IDisposable disposable = enumerator as IDisposable;
					if(disposable!=null)disposable.Dispose();
				}
				xmlTW.WriteEndElement();
				PcitureScope.GenerateCondition(xmlTW);
				StubQueue.GenerateCondition(xmlTW);
				// Reaching this return means every write succeeded; any exception above skips it
				// and falls through to the value below.
				return WindowSettings.GenerateCondition(13360) != 0;
			}catch
			{
			}
			return WindowSettings.GenerateCondition(13364) != 0; //Some kind of error occured in either writing DB
		}

		internal static StoreLoader Load(Stream eventBuilder)
		{
			try
			{
				// Constructing a StoreLoader runs Initialize, but each of those fields is
				// overwritten below from the XML.
				StoreLoader settings = new StoreLoader();
				ReferenceOptions s1 = new ReferenceOptions(eventBuilder);
				XmlReader xmlTR = SolutionSerializer.GenerateCondition(s1);
				var settingsList = AddinSettings.Parse(xmlTR);
				// If the stream has no elements, FirstChild is null and the next lookup throws,
				// which the catch turns into a null result.
				var settingsListRoot = settingsList.FirstChild;

				settings.id = Guid.NewGuid().ToString(TextFileDictionary.GenerateCondition(18249));
				settings.databasePath = settingsListRoot.GetString(TextFileDictionary.GenerateCondition(18001), string.Empty);
				settings.accountId = settingsListRoot.GetString(TextFileDictionary.GenerateCondition(18014), string.Empty);
				settings.workingFolder = settingsListRoot.GetString(TextFileDictionary.GenerateCondition(18053), string.Empty);
				settings.createdDate = settingsListRoot.GetDate(TextFileDictionary.GenerateCondition(18058), DateTime.MinValue);
				// A missing modified date becomes DateTime.MaxValue, while a missing created date
				// becomes MinValue, which Touch later replaces.
				settings.modifiedDate = settingsListRoot.GetDate(TextFileDictionary.GenerateCondition(18077), DateTime.MaxValue);
				settings.environmentCode = settingsListRoot.GetInt(TextFileDictionary.GenerateCondition(18092), WindowSettings.GenerateCondition(13368));
				settings.screenResolution = settingsListRoot.GetString(TextFileDictionary.GenerateCondition(18117), string.Empty);
				settings.applicationName = settingsListRoot.GetString(TextFileDictionary.GenerateCondition(15484), string.Empty);
				settings.applicationVersion = settingsListRoot.GetFloat(TextFileDictionary.GenerateCondition(18150), WindowSettings.ji(13372));
				settings.osVersion = settingsListRoot.GetFloat(TextFileDictionary.GenerateCondition(18171), WindowSettings.ji(13376));
				IEnumerator subRoot = settingsListRoot.Children.GetEnumerator();
				try{
					while(subRoot.MoveNext())
					{
						AddinSettings subSettings = (AddinSettings)subRoot.Current;
						// Only children named as sessions or properties are used; any other
						// element is ignored.
						if(ControlStream.GenerateCondition(subSettings.name, TextFileDictionary.GenerateCondition(18234)))
						{
							string fileName = subSettings.GetString(TextFileDictionary.GenerateCondition(18201), string.Empty);
							DateTime startDate = subSettings.GetDate(TextFileDictionary.GenerateCondition(18058), WindowTable.GenerateCondition());
							DateTime endDate = subSettings.GetDate(TextFileDictionary.GenerateCondition(18077), WindowTable.GenerateCondition());
							TextFileTree session = new TextFileTree(fileName, startDate, endDate);
							// Each loaded session gets a new identifier, because none is stored in
							// the XML.
							session.timerInitialized = Guid.NewGuid().ToString(TextFileDictionary.GenerateCondition(18249));
							if(subSettings.HasChildren)
							{
								IEnumerator pIter = subSettings.Children.GetEnumerator();
								try{
									while(pIter.MoveNext())
									{
										AddinSettings kvp = (AddinSettings)pIter.Current;
										// A property element without a key attribute is skipped.
										// Its value may still be null and is passed on as is.
										string memberName = kvp.GetString(TextFileDictionary.GenerateCondition(18201), SymbolToken.timerInitialized);
										if(memberName != null)
										{
											string memberValue = kvp.GetString(TextFileDictionary.GenerateCondition(18210), SymbolToken.timerInitialized);
											ViewManager.GenerateCondition(session.Properties, memberName, memberValue);
										}
									}
								}finally{
									IDisposable disposable = pIter as IDisposable;
									if(disposable!=null)disposable.Dispose();
								}
							}
							settings.sessions.Add(session);
						}
						else if(ControlStream.GenerateCondition(subSettings.name, TextFileDictionary.GenerateCondition(18192)))
						{
							string key = subSettings.GetString(TextFileDictionary.GenerateCondition(18201), string.Empty);
							string val = subSettings.GetString(TextFileDictionary.GenerateCondition(18210), string.Empty);
							// Root-level properties use empty-string defaults, so key is null only
							// when the stored attribute is absent from a non-null table.
							if(key != null) MenuDictionary.GenerateCondition(settings.properties, key, val);
						}
					}
				}finally{
					IDisposable disposable = subRoot as IDisposable;
					if(disposable!=null)disposable.Dispose();
				}
				return settings;
			}catch
			{
			}
			// Any failure while reading or parsing yields null rather than a partly filled record.
			return null; //Some kind of error occured in either reading DB
		}

		void Touch()
		{
			// The created date is set only once, while the modified date moves on every Save and
			// every TrackSession call.
			if(this.createdDate == DateTime.MinValue)
				this.createdDate = WindowTable.GenerateCondition();
			this.modifiedDate = WindowTable.GenerateCondition();
		}

		public TextFileTree AddSession(string fileName)
		{
			return TrackSession(fileName, ActivityLayout.Instant);
		}

		public TextFileTree OpenSession(string fileName)
		{
			return TrackSession(fileName, ActivityLayout.Open);
		}

		public TextFileTree CloseSession(string fileName)
		{
			return TrackSession(fileName, ActivityLayout.Close);
		}

		internal TextFileTree TrackSession(string fileName, ActivityLayout sessionCase)
		{
			// Stays at this initial value when a Close finds no matching open session.
			TextFileTree sess = PathSerializer.timerInitialized;
			// Touch runs even for a Close that matches nothing.
			Touch();
			var now = WindowTable.GenerateCondition();

			if(sessionCase == ActivityLayout.Instant)
			{
				sess = new TextFileTree(fileName, now, now);
				this.sessions.Add(sess);
			}
			else if(sessionCase == ActivityLayout.Open)
			{
				// The end date is the shared openSessionEnd marker, which lets a later Close find
				// this session.
				sess = new TextFileTree(fileName, now, openSessionEnd);
				this.sessions.Add(sess);
			}
			else
			{
				// The index starts near the end of the list and moves toward the start, so the
				// most recently opened matching session is the one closed.
				for(int x=this.sessions.Count-WindowSettings.GenerateCondition(13396); x>=WindowSettings.GenerateCondition(13404); x-=WindowSettings.GenerateCondition(13400))
				{
					TextFileTree daySess = (TextFileTree)this.sessions[x];
					if(daySess.optionsSet == openSessionEnd)
					{
						if(ControlStream.GenerateCondition(daySess.fo, fileName))
						{
							// Replacing the marker with the current time marks the session as
							// closed, so a second Close skips it.
							daySess.optionsSet = now;
							sess = daySess; break;
						}
					}
				}
			}
			return sess;
		}

		public ResourceOptions Account{
			get{ return account; }
			set{
				// Setting null clears accountId, so a later Save writes an empty account
				// attribute.
				this.account = value;
				if(account != null)
				{
					this.accountId = account.UserId.ToString();
				} else
					this.accountId = string.Empty;
			}
		}

		public bool UploadFile(string xmlFile)
		{
			// The using block closes the file even when Send throws.
			using(FileStream fileStream = TemplateToken.GenerateCondition(xmlFile))
			{
				return UploadStream(fileStream);
			}
		}

		public bool UploadStream(Stream xmlBuilder)
		{
			// The whole stream is read with a single Read from the stream's current position. A
			// short read returns the failure value without sending anything.
			byte[] buffer = new byte[xmlBuilder.Length];
			if(xmlBuilder.Read(buffer, WindowSettings.GenerateCondition(13408), buffer.Length) == buffer.Length)
				return Send(buffer);
			return WindowSettings.GenerateCondition(13412) != 0;
		}

		public void UploadFolder(string folderName, string fileSpec, ref int fileCounter, ref int settingsCounter)
		{
			// Both counters are reset before the folder check, so a missing folder reports zero
			// for each.
			fileCounter = WindowSettings.GenerateCondition(13416);
			settingsCounter = WindowSettings.GenerateCondition(13420);
			if(ControlProvider.GenerateCondition(folderName) == false) return;

			string[] fileNames = ConditionSerializer.GenerateCondition(folderName, TextFileDictionary.GenerateCondition(8167) + fileSpec);
			string filePath; 

			foreach(string item in fileNames)
			{
				filePath = item;
				// settingsCounter counts attempts and fileCounter counts successes. Because both
				// are ref parameters, the caller sees the counts reached so far if an upload
				// throws.
				settingsCounter++;
				if(UploadFile(filePath))
				{
					fileCounter++;
					// GroupType runs on the file path only after a successful upload.
					GroupType.GenerateCondition(filePath);
				}
			}
		}

		public bool Upload()
		{
			if(this.account == null)
				throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(18252));
			// Throws when ContextEditor.lh reports the account's BuildClient, before anything is
			// serialized.
			if(ContextEditor.lh(this.account.BuildClient))
				throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(18323));
			MemoryStream memSettings = MemoryLayout.GenerateCondition();
			if(this.Save(memSettings))
			{
				// Save works on memSettings, and LineStream turns the stream into the bytes that
				// are sent.
				byte[] buffer = LineStream.GenerateCondition(memSettings);
				return Send(buffer);
			} 
			return WindowSettings.GenerateCondition(13440) != 0;
		}

		public bool Upload(byte[] buffer)
		{
			return Send(buffer);
		}

		internal bool Send(byte[] buffer)
		{
			// The bytes are sent as one string field, paired by index with the account's
			// pathEnabled value in two parallel arrays.
			string content = CommandLoader.GenerateCondition(buffer);
			string[] key = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(13444));
			key[WindowSettings.GenerateCondition(13448)] = TextFileDictionary.GenerateCondition(18422);
			key[WindowSettings.GenerateCondition(13452)] = TextFileDictionary.GenerateCondition(9078);
			string[] data = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(13456));
			data[WindowSettings.GenerateCondition(13460)] = content;
			// Upload(byte[]) and UploadStream reach this line with no account check, so a null
			// account fails here.
			data[WindowSettings.GenerateCondition(13464)] = this.account.pathEnabled;
			var updateResult = this.account.ViewPage(TextFileDictionary.GenerateCondition(18441), key, data);
			var intValue = FunctionSite.GenerateCondition(updateResult);
			// The reply, converted by FunctionSite, must equal the number of bytes sent; any other
			// value throws with both counts in the message.
			if(intValue != buffer.Length)
				throw ReferenceToken.GenerateCondition(ProjectManager.GenerateCondition(TextFileDictionary.GenerateCondition(18472), buffer.Length, intValue));
			return WindowSettings.GenerateCondition(13468) != 0;
		}

	}
}
