/*
 * Writes queued messages to a timestamped text file in a per-application folder from a dedicated
 * worker thread. Each constructor picks the file path, starts a background purge of old files in
 * that folder, then starts a worker that issues startup lines, sets the started flag, and
 * repeatedly flushes a MessageHandler's pending messages at a fixed delay. Setting the stop flag
 * through Dispose or Close ends the loop after one final flush. XmlParser turns XML attribute,
 * element or text values into typed values with defaults, and the XML constructor uses it to read
 * the append setting.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;

namespace VALNERA.Logging
{
	public interface IMessageLog{
      void Close();
	}

	/// <summary>
	/// A log file for message logging.
	/// </summary>
	public class LogFile : IDisposable, IMessageLog
	{
		/// <summary>
		/// Purge age in months; the cutoff is local midnight of the same day two months back, so
		/// only files last written before that day are removed.
		/// </summary>
		private const int DELETE_LOGS_OLDER_THAN_MONTHS = 2;

		/// <summary>
		/// Set by the worker once its startup lines are issued and polled by WaitForStart, both
		/// under started_lock.
		/// </summary>
		private bool started;
		/// <summary>
		/// Set by Dispose or Close and checked by the worker after each flush, both under
		/// stop_lock.
		/// </summary>
		private bool stop;

		private readonly FilePath current_log_file;

		private object started_lock = new object();
		private object stop_lock = new object();

		public LogFile()
		{
			var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
			directory = Path.Combine(directory, AppInfo.AppName);
			Directory.CreateDirectory(directory);

			// Each instance gets a new file named from FilePaths.FileNameTimeStamp with a .txt
			// extension.
			current_log_file = new FilePath(directory, FilePaths.FileNameTimeStamp + ".txt");

			// Runs on its own background thread, so construction does not wait for the directory
			// scan.
			DeleteOldLogs(this.CurrentLogDirectory);

			WorkerThreadArgs args = new WorkerThreadArgs();
			args.Handler = new MessageHandler();
			args.Delay = TimeSpan.FromSeconds(1);

			var thread = new Thread(WorkerThread);
			thread.Start(args);
		}
      
		/// <summary>
		/// Same as the parameterless constructor, but the folder under Logs is named by base_name
		/// instead of AppInfo.AppName.
		/// </summary>
		public LogFile(string base_name)
		{
			var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
			directory = Path.Combine(directory, base_name);
			Directory.CreateDirectory(directory);

			current_log_file = new FilePath(directory, FilePaths.FileNameTimeStamp + ".txt");

			DeleteOldLogs(this.CurrentLogDirectory);

			WorkerThreadArgs args = new WorkerThreadArgs();
			args.Handler = new MessageHandler();
			args.Delay = TimeSpan.FromSeconds(1);

			var thread = new Thread(WorkerThread);
			thread.Start(args);
		}

		/// <summary>
		/// Uses the first path element as the file if present, otherwise a timestamped file under
		/// Debug; this worker flushes every ten seconds instead of every second.
		/// </summary>
		public LogFile(XmlElement xml)
		{
			if (xml.GetElementsByTagName("path").Count > 0)
			{
				this.current_log_file = new FilePath(xml.GetElementsByTagName("path")[0].InnerText);
				this.current_log_file.Directory.Create();
			}
			else
			{
				var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Debug");
				directory = Path.Combine(directory, AppInfo.AppName);
				Directory.CreateDirectory(directory);
				this.current_log_file = new FilePath(directory, FilePaths.FileNameTimeStamp + ".txt");
			}

			// Unless append is true, an existing file is removed so this run's log starts empty;
			// append may be an attribute or child element and defaults to false.
			if (XmlParser.GetValue<bool>(xml, "append", false) == false && current_log_file.Exists)
				current_log_file.Delete();

			DeleteOldLogs(this.CurrentLogDirectory);

			WorkerThreadArgs args = new WorkerThreadArgs();
			args.Handler = new MessageHandler();
			args.Delay = TimeSpan.FromSeconds(10);

			Thread thread = new Thread(WorkerThread);
			thread.Start(args);
		}

		public FilePath CurrentLogFile { get { return current_log_file; } }
		public DirectoryPath CurrentLogDirectory { get { return current_log_file.Directory; } }

		/// <summary>
		/// Checks every 10 ms and returns only after the worker has issued its startup lines.
		/// </summary>
		public void WaitForStart()
		{
			while (true)
			{
				lock (started_lock)
				{
					if (started) break;
				}
				Thread.Sleep(10);
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Disposes the log file.<para/>Call this as soon as possible to avoid
		/// thread leakage and to make sure the pending messages are written on exit.
		/// </summary>
		public void Dispose()
		{
			// Only sets the flag; the worker sees it after its current sleep, so the final flush
			// can lag by up to the delay.
			lock (stop_lock)
				stop = true;
		}

      public void Start()
      {
         
      }

      public void Close()
      {
         lock (stop_lock)
            stop = true;
      }

		/// <summary>
		/// Bundles handler and delay into the single object that Thread.Start can pass.
		/// </summary>
		private struct WorkerThreadArgs
		{
			public MessageHandler Handler;
			public TimeSpan Delay;
		}

		private void WorkerThread(object _args)
		{
			// The struct arrives boxed; the type check guards the unboxing cast.
			if (_args is WorkerThreadArgs)
			{
				WorkerThreadArgs args = (WorkerThreadArgs)_args;
				SOLRAZOMessage.Throw("Log file started at \"" + (string)current_log_file + "\"");
				SOLRAZOMessage.Throw("Machine Name: " + Environment.MachineName);
				SOLRAZOMessage.Throw("System OS: " + Environment.OSVersion.ToString());
				SOLRAZOMessage.Throw(".NET Version: " + Environment.Version.ToString());

				foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
					SOLRAZOMessage.Throw("Loaded Assembly: " + assembly.ToString());

				lock (started_lock)
					started = true;

				// Flush, then check stop, then sleep, so every pass writes before it can exit.
				while (true)
				{
					this.ProcessMessages(args.Handler);

					lock (stop_lock)
						if (stop)
							break;

					Thread.Sleep(args.Delay);
				}

				// Picks up messages queued during the last sleep.
				this.ProcessMessages(args.Handler);
			}
		}

		private void ProcessMessages(MessageHandler handler)
		{
			SOLRAZOMessage[] pending_messages = handler.PendingMessages;

			// An empty batch returns without touching the file.
			if (pending_messages.Length == 0)
				return;

			try
			{
				// The file is opened in append mode and closed again for each batch.
				using (StreamWriter sw = new StreamWriter((string)current_log_file, true))
				{
					foreach (var message in pending_messages)
					{
						// Messages whose Log flag is false are left out of the file.
						if (!message.Log)
							continue;

						sw.WriteLine(message.ToString());
					}
				}
			}
			catch (Exception)
			{
				// Any write exception is swallowed and the method simply returns.
				return;
			}
		}

		/// <summary>
		/// Starts a background thread on the private object overload, which does the actual scan.
		/// </summary>
		public void DeleteOldLogs(DirectoryPath directory)
		{
			Thread thread = new Thread(DeleteOldLogs);
			thread.IsBackground = true;
			thread.Start(directory);
		}

		private void DeleteOldLogs(object arg)
		{
			DirectoryPath directory = arg as DirectoryPath;
			DateTime cutoff_date = DateTime.Now.AddMonths(-DELETE_LOGS_OLDER_THAN_MONTHS).Date;

			SOLRAZOMessage.Throw("Deleting old logs in \"" + directory.FullName + "\" older than " + cutoff_date.ToShortDateString());

			int deleted_count = 0;
			try
			{
				// The outer try covers listing failures; the inner one lets a file that cannot be
				// deleted be skipped, and the count includes only successful deletes.
				foreach (FilePath file in directory.GetFiles())
				{
					FileInfo info = (FileInfo)file;

					try
					{
						if (info.LastWriteTime < cutoff_date)
						{
							info.Delete();
							deleted_count++;
						}
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
			}

			SOLRAZOMessage.Throw(deleted_count + " logs deleted");
		}

		#endregion
	}


	/// <summary>
	/// This class handles the parsing of Xml strings to C# values.
	/// </summary>
	public class XmlParser
	{
		public static T GetValue<T>(XmlNode node)
		{
			return GetValue<T>(node, default(T));
		}

		public static T GetValue<T>(XmlNode node, T default_value)
		{
			// Null or empty inner text yields the default instead of a conversion.
			if (node.InnerText == null || node.InnerText == string.Empty)
				return default_value;

			return GetValue<T>(node.InnerText);
		}

		public static T GetValue<T>(XmlNode parent, string childname)
		{
			return GetValue<T>(parent, childname, default(T));
		}

		/// <summary>
		/// Lookup order is an attribute named childname, then the first descendant element with
		/// that tag, then a direct child with that name; for example, an append="true" attribute
		/// yields true.
		/// </summary>
		public static T GetValue<T>(XmlNode parent, string childname, T default_value)
		{
			if (parent is XmlElement)
			{
				XmlElement node = parent as XmlElement;

				if (node.HasAttribute(childname))
					return GetValue<T>(node.GetAttribute(childname), default_value);
				else
					if (node.GetElementsByTagName(childname).Count > 0)
					return GetValue<T>(node.GetElementsByTagName(childname)[0].InnerText, default_value);
			}

			foreach (XmlNode child in parent.ChildNodes)
				if (child.Name == childname)
					return GetValue<T>(child, default_value);

			return default_value;
		}

		public static T GetValue<T>(string xmlstring)
		{
			return GetValue<T>(xmlstring, default(T));
		}

		public static T GetValue<T>(string xmlstring, T default_value)
		{
			if (xmlstring == null || xmlstring == string.Empty)
				return default_value;

			// For a Nullable type such as int?, the text is converted to the underlying type,
			// because Convert.ChangeType cannot target Nullable directly.
			Type nullable = Nullable.GetUnderlyingType(typeof(T));

			if (nullable != null)
			{
				return (T)Convert.ChangeType(xmlstring, nullable);
			}

			return (T)Convert.ChangeType(xmlstring, typeof(T));
		}

		public static T GetAttributeValue<T>(XmlNode node, string attribute_name)
		{
			return GetAttributeValue<T>(node, attribute_name, default(T));
		}

		/// <summary>
		/// Matches attributes by exact name; the first match is converted and an absent attribute
		/// gives the default.
		/// </summary>
		public static T GetAttributeValue<T>(XmlNode node, string attribute_name, T default_value)
		{
			foreach (XmlAttribute attr in node.Attributes)
				if (attr.Name == attribute_name)
					return GetValue<T>(attr.Value, default_value);

			return default_value;
		}
	}
}
