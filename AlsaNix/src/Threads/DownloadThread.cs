/*
 * Keeps local plate-list files in step with a remote LPR web service on a background loop. Start
 * builds one client, with transport security when the configured URL begins with HTTPS, and starts
 * WorkerThread. Every 30 seconds, outside the configured sleep window, the worker either runs a
 * full sync or fetches incremental changes. A full sync runs when none has succeeded yet today: it
 * purges old backup folders, empties the export folder, fetches the zones and all items, and
 * rewrites every file. An incremental sync replaces only the lines of each changed item. The
 * static fields carry state between passes, and a zone change found by the five-minute check
 * clears last_full_sync to force a rebuild.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using VALNERA;
using VALNERA.Logging;
using AlsaNix.Data.Genetec;
using AlsaNix.LPR;

namespace AlsaNix.Threads
{
	class DownloadThread
	{
		/// <summary>
		/// Null until a full sync succeeds; a value from an earlier calendar day, or a reset to
		/// null after a zone change, makes the next pass a full sync.
		/// </summary>
		public static DateTime? last_full_sync = null;
		/// <summary>
		/// Time of the last successful sync of either kind; a full sync sets it too.
		/// </summary>
		public static DateTime? last_sync = null;
		/// <summary>
		/// Zone list from the last full sync or zone check; it is null before the first one, which
		/// ZonesDifferent treats as no change.
		/// </summary>
		static string[] lastZones = null;
		/// <summary>
		/// Starts at the time the type is first used, so the first zone check is at least five
		/// minutes away.
		/// </summary>
		static DateTime lastZonesCheck = DateTime.Now;

		/// <summary>
		/// Created once in Start and then used only by the worker thread.
		/// </summary>
		private LPRClient client;

		public void Start()
		{
			try
			{
				BasicHttpBinding binding;
				// A URL beginning with https in any letter case gets transport (TLS) security; any
				// other URL is sent unsecured.
				if (MainService.lorleno_url.ToUpper().StartsWith("HTTPS"))
				{
					binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
				}
				else
				{
					binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
				}

				// Both limits are raised so that a full sync can return a very large item array in
				// one message; with buffered transfer the two values must match.
				binding.MaxReceivedMessageSize = int.MaxValue;
				binding.MaxBufferSize = int.MaxValue;

				var endpointAddress = new System.ServiceModel.EndpointAddress(MainService.lorleno_url);

				client = new LPRClient(binding, endpointAddress);


				var thread = new Thread(new ThreadStart(WorkerThread));
				// A background thread does not keep the process alive when it exits.
				thread.IsBackground = true;
				thread.Start();
				SOLRAZOMessage.Throw("LORLENO LPR Sync download worker thread started");
			}
			catch (Exception ex)
			{
				// On failure the error is logged and no worker runs.
				SOLRAZOError.Throw("Error starting the download worker thread", ex);
			}
		}

		private void WorkerThread()
		{
			try
			{
				// Shutdown is only checked between passes, so it can wait up to 30 seconds, or
				// five minutes after an error.
				while (!AppInfo.ShuttingDown)
				{
					try
					{
						// Inside the sleep window the whole pass is skipped, but the 30-second
						// wait below still applies.
						if (!Sleep())
						{
							// Starts empty so that the item count in the log works even when
							// neither mode is set.
							ApiVehicleItem[] items = new ApiVehicleItem[0];
							// Compares dates only. For example, a full sync at 23:59 makes the
							// first pass after midnight another full sync.
							if (last_full_sync == null || last_full_sync.Value.Date < DateTime.Now.Date)
							{
								// A purge_days of zero or less turns off the purge of backup
								// folders.
								if (MainService.purge_days > 0)
								{
									//remove old backup files
									DirectoryInfo backup_dir_info = new DirectoryInfo(MainService.hits_reads_backup_directory);
									DirectoryInfo[] backup_date_folders = backup_dir_info.GetDirectories();
									foreach (DirectoryInfo directory in backup_date_folders)
									{
										try
										{
											// With purge_days 7, each folder last written more
											// than seven days ago is deleted with its contents; a
											// folder that fails is logged and left.
											if (directory.LastWriteTime < DateTime.Now.AddDays(-1 * MainService.purge_days))
											{
												directory.Delete(true);
											}
										}
										catch (Exception ex)
										{
											SOLRAZOError.Throw("Error purging backup directory, skipping " + directory.Name, ex);
										}
									}
								}
								
								SOLRAZOMessage.Throw("Performing full sync...");

								//purge the folder
								PurgeDirectory(MainService.export_dir);

								// When neither mode is set, the list stays empty and no zone files
								// are built.
								string[] zones = new string[0];
								if (MainService.GenetecMode)
								{
									//call the zone list web service
									zones = client.GetLPRZoneListing(MainService.lorleno_api_key);
								}
								else if (MainService.SenSenMode)
								{
									//call the zone list web service
									zones = client.GetSenSenLPRZoneListing(MainService.lorleno_api_key);
								}

								//create the appropriate text files for each zone
								if (!MainService.file_plugin)
								{
									// Each zone gets an empty file before the item fetch, so a
									// failed fetch leaves the zones empty until the retry.
									BuildPlaceholderFiles(zones);
								}

								if (MainService.GenetecMode)
								{
									//call the LORLENO web service
									items = client.InitializeLPRSyncAPI(MainService.lorleno_api_key);
								}
								else if (MainService.SenSenMode)
								{
									//call the LORLENO web service
									items = client.InitializeSenSenLPRSyncAPI(MainService.lorleno_api_key);
								}

								//write the records to the appropriate files
								if (!MainService.file_plugin)
								{
									ProcessVehicleItemInitialize(zones, items);
								}
								else
								{
									ProcessVehicleItemInitializePlugin(items);
								}

								SOLRAZOMessage.Throw("Full sync completed. Fetched " + items.Count().ToString() + " items.");
								// Set only after all files are written; any earlier exception
								// leaves it unchanged, so the full sync runs again after the
								// five-minute wait.
								last_full_sync = DateTime.Now;
								last_sync = last_full_sync;

								// Gives the five-minute zone check a baseline to compare against.
								lastZones = zones;
								lastZonesCheck = DateTime.Now;
							}
							else
							{
								SOLRAZOMessage.Throw("Performing sync...");
								if (MainService.GenetecMode)
								{
									//call the LORLENO web service
									items = client.GetLPRSyncData(MainService.lorleno_api_key);
								}
								else if (MainService.SenSenMode)
								{
									//call the LORLENO web service
									items = client.GetSenSenLPRSyncData(MainService.lorleno_api_key);
								}

								//write the updates to the appropriate files
								if (!MainService.file_plugin)
								{
									ProcessVehicleItemUpdates(items);
								}
								else
								{
									ProcessVehicleItemUpdatesPlugin(items);
								}

								SOLRAZOMessage.Throw("Sync completed. Fetched " + items.Count().ToString() + " items.");
								last_sync = DateTime.Now;

							}

							//check for new zones every five minutes
							if (lastZonesCheck < DateTime.Now.AddMinutes(-5))
							{
								// Runs after either kind of sync once lastZonesCheck is more than
								// five minutes old.
								string[] zones = new string[0];
								if (MainService.GenetecMode)
								{
									//call the zone list web service
									zones = client.GetLPRZoneListing(MainService.lorleno_api_key);
								}
								else if (MainService.SenSenMode)
								{
									//call the zone list web service
									zones = client.GetSenSenLPRZoneListing(MainService.lorleno_api_key);
								}
								if (ZonesDifferent(lastZones, zones))
								{
									// Only clears the marker; the rebuild happens on the next
									// pass, about 30 seconds later.
									last_full_sync = default(DateTime?);
								}
								lastZonesCheck = DateTime.Now;
								lastZones = zones;
							}
						}

						Thread.Sleep(30000);
					}
					catch (Exception ex)
					{
						// Any failure in a pass, including a web service error, waits five
						// minutes; fields set only on success keep their old values.
						SOLRAZOError.Throw("Error running download worker thread, retrying in 5 minutes", ex);
						Thread.Sleep(300000);
					}
				}
			}
			catch (Exception ex)
			{
				// Reached only if something escapes the inner handler, such as an error while
				// logging; the loop then stops for good.
				SOLRAZOError.Throw("Error running download worker thread", ex);
			}
		}

		/// <summary>
		/// Compares the lists as sets, ignoring order, and treats null on either side as no change.
		/// Because duplicates are not counted, ["A","A","B"] and ["A","B","B"] compare equal: both
		/// have length 3 and each member appears in the other.
		/// </summary>
		private bool ZonesDifferent(string[] lastZones, string[] zones)
		{
			if (lastZones == null || zones == null)
				return false;

			if (lastZones.Length != zones.Length)
				return true;

			foreach (var item in lastZones)
			{
				if (!zones.Contains(item))
					return true;
			}

			foreach (var item in zones)
			{
				if (!lastZones.Contains(item))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Creates the folder if it is missing, then deletes each top-level file; subfolders are
		/// left alone. An IO or access error on one file is logged and that file is kept, while any
		/// other exception is rethrown and ends the pass.
		/// </summary>
		private void PurgeDirectory(string filepath)
		{
			DirectoryInfo dirInfo = new DirectoryInfo(filepath);
			if (dirInfo.Exists == false)
				dirInfo.Create();

			FileInfo[] files = dirInfo.GetFiles();
			foreach (var file in files)
			{
				try
				{
					file.Delete();
				}
				catch (IOException ex)
				{
					SOLRAZOError.Throw("Error Deleting file, skipping file " + file.FullName, ex);
				}
				catch (UnauthorizedAccessException ex)
				{
					SOLRAZOError.Throw("Error Deleting file, skipping file " + file.FullName, ex);
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// The path is export_dir joined directly to the zone name, so export_dir must end with a
		/// separator. FileInfo.Create truncates an existing file, and Dispose releases the handle
		/// at once.
		/// </summary>
		private void BuildPlaceholderFiles(string[] zones)
		{
			foreach (var zone in zones)
			{
				var file = MainService.export_dir + zone + ".txt";
				try
				{
					FileInfo fileInfo = new FileInfo(file);
					fileInfo.Create().Dispose();
				}
				catch (IOException ex)
				{
					SOLRAZOError.Throw("Error Creating file, skipping "+file, ex);
				}
				catch (UnauthorizedAccessException ex)
				{
					SOLRAZOError.Throw("Error Creating file, skipping " + file, ex);
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Writes each zone's file from scratch, keeping only items whose zoneCode matches exactly.
		/// Items for zones not in the list are dropped. A file that cannot be written is skipped, and
		/// the full sync then fails, so it runs again.
		/// </summary>
		private void ProcessVehicleItemInitialize(string[] zones, ApiVehicleItem[] items)
		{
			// Lets the remaining zones still be written before the failure is raised at the end.
			bool failed = false;
			foreach (var zone in zones)
			{
				var file = MainService.export_dir + zone + ".txt";
				try
				{
					FileInfo fileInfo = new FileInfo(file);

					int counter = 0;
					using (StreamWriter sw = new StreamWriter(fileInfo.FullName))
					{
						// Filters the whole item array once per zone, so the work grows with zones
						// times items.
						foreach (var item in items.Where(x => x.zoneCode == zone))
						{
							++counter;
							// An item with none of the four flags leaves this null, and WriteLine
							// then writes an empty line.
							string itemInfo = null;
							if (item.isPass)
							{
								// The line is zone;state;plate;active;expiry;permit. The "u"
								// format prints the stored value as sortable date-time with a
								// trailing Z and does not convert it to UTC. Warning lines omit
								// the permit field.
								itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")};{item.permitNumber}";
							}
							else if (item.isPermit)
							{
								itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")};{item.permitNumber}";
							}
							else if (item.isWarning)
							{
								itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")}";
							}
							else if (item.isWarnPerm)
							{
								itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")};{item.permitNumber}";
							}
							sw.WriteLine(itemInfo);

							// Pushes buffered lines to disk every 5000 lines: at 5000, 10000, and
							// so on.
							if (counter >= 5000)
							{
								sw.Flush();
								counter = 0;
							}
						}
						sw.Flush();
					}
				}
				catch (IOException ex)
				{
					SOLRAZOError.Throw("Error Accessing file, skipping "+file, ex);
					failed = true;
				}
				catch (UnauthorizedAccessException ex)
				{
					SOLRAZOError.Throw("Error Accessing file, skipping " + file, ex);
					failed = true;
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
			// Reaches the worker's catch, so last_full_sync is not set and the full sync repeats
			// after five minutes.
			if (failed)
				throw new IOException("Not every zone file was written");
		}

		/// <summary>
		/// Writes every item, whatever its zone, into two shared files that are overwritten on each
		/// call. Warnings go to Warnings.txt, and passes, permits and warn-perms go to Permits.txt;
		/// the warning flag is checked first, and items with no flag are dropped. Errors are not
		/// caught here, so they fail the full sync.
		/// </summary>
		private void ProcessVehicleItemInitializePlugin(ApiVehicleItem[] items)
		{
			FileInfo permsFileInfo = new FileInfo(MainService.export_dir + "Permits.txt");
			FileInfo warnFileInfo = new FileInfo(MainService.export_dir + "Warnings.txt");

			int permCounter = 0;
			int warnCounter = 0;
			using (StreamWriter permSW = new StreamWriter(permsFileInfo.FullName))
			{
				using (StreamWriter warnSW = new StreamWriter(warnFileInfo.FullName))
				{
					foreach (var item in items)
					{
						//for each zone item
						string itemInfo = null;
						if (item.isWarning)
						{
							++warnCounter;
							itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")}";
							warnSW.WriteLine(itemInfo);
							//try flushing the file after 5000 lines
							if (warnCounter >= 5000)
							{
								warnSW.Flush();
								warnCounter = 0;
							}
						}
						else if (item.isPass || item.isPermit || item.isWarnPerm)
						{
							++permCounter;
							itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")};{item.permitNumber}";
							permSW.WriteLine(itemInfo);
							//try flushing the file after 5000 lines
							if (permCounter >= 5000)
							{
								permSW.Flush();
								permCounter = 0;
							}
						}
					}
					permSW.Flush();
					warnSW.Flush();
				}
			}
		}

		/// <summary>
		/// For each changed item, removes its old lines from its zone file and appends the new
		/// line. The file is read and rewritten once per item, so a later item for the same plate
		/// replaces an earlier one. IO and access errors skip only that item, and the incremental
		/// sync still counts as done.
		/// </summary>
		private void ProcessVehicleItemUpdates(ApiVehicleItem[] items)
		{
			foreach (var item in items)
			{
				//for each zone item
				string itemInfo = null;
				// The file is chosen from the item's own zone code, so a zone without a file gets
				// one here.
				FileInfo fileInfo = new FileInfo(MainService.export_dir + item.zoneCode + ".txt");

				try
				{
					if (item.isPass)
					{
						itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")};{item.permitNumber}";
					}
					else if (item.isPermit)
					{
						itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")};{item.permitNumber}";
					}
					else if (item.isWarning)
					{
						itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")}";
					}
					else if (item.isWarnPerm)
					{
						itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")};{item.permitNumber}";
					}

					//need to remove previous info

					if (File.Exists(fileInfo.FullName))
					{
						// GetTempFileName also creates the empty temp file that the lines are
						// written to.
						string tempfilepath = Path.GetTempFileName();
						string[] lines = new string[0];

						//filter the strings to return based on the current item
						var zoneCodePrefix = item.zoneCode.Substring(0, 2);
						// Zones with these prefixes can hold several lines per plate, one per
						// permit number. Other zones hold at most one line per zone, state and
						// plate.
						if (zoneCodePrefix == "DC" || zoneCodePrefix == "PL" || zoneCodePrefix == "PT")
						{
							// A line is kept unless it matches the prefix and also has the same
							// permit number as its sixth field, which a warning line lacks. Example:
							// "Z;S;ABC;...;12" is removed for permit "12", but "...;112" is kept.
							lines = File.ReadLines(fileInfo.FullName).Where(l => !l.StartsWith(string.Format("{0};{1};{2};", item.zoneCode, item.stateCode, item.plateNumber)) || (l.Split(';').ElementAtOrDefault(5) ?? "") != (item.permitNumber ?? "")).ToArray();
						}
						else
						{
							// The trailing semicolon in the prefix keeps plate "AB" from matching
							// a line for "ABC".
							lines = File.ReadLines(fileInfo.FullName).Where(l => !l.StartsWith(string.Format("{0};{1};{2};", item.zoneCode, item.stateCode, item.plateNumber))).ToArray();
						}

						try
						{
							File.WriteAllLines(tempfilepath, lines);

							File.Delete(fileInfo.FullName);
							// Checks up to eleven times, 100 ms apart, for the deleted file to be
							// gone before the temp file is moved onto its name; if it remains,
							// Move throws an IOException that is logged below.
							for (int i = 0; i <= 10; i++)
							{
								if (!File.Exists(fileInfo.FullName))
									break;
								System.Threading.Thread.Sleep(100);
							}

							File.Move(tempfilepath, fileInfo.FullName);
						}
						finally
						{
							// Nothing is left behind in the temp folder, even when the move fails.
							File.Delete(tempfilepath);
						}
						fileInfo.IsReadOnly = false;
					}
					else
					{
						// A missing file is created empty, so an item that is not re-added, such
						// as an expired warning, still leaves an empty zone file.
						fileInfo.Create().Dispose();
					}

					//add the new data to the end of the file
					if (item.isPermit || item.isPass || item.isWarnPerm)
					{
						// Passes, permits and warn-perms are always re-added; an item with no flag
						// only has its old lines removed.
						File.AppendAllLines(fileInfo.FullName, new[] { itemInfo });
					}
					else if (item.isWarning)
					{
						// The expiry value is compared with the current UTC time. A warning that
						// has already expired is removed and not written back.
						if (item.expiryDate > DateTime.Now.ToUniversalTime())
						{
							File.AppendAllLines(fileInfo.FullName, new[] { itemInfo });
						}
					}
					
				}
				catch (IOException ex)
				{
					SOLRAZOError.Throw("Error accessing file, skipping file " + fileInfo.FullName, ex);
				}
				catch (UnauthorizedAccessException ex)
				{
					SOLRAZOError.Throw("Error Accessing file, skipping file " + fileInfo.FullName, ex);
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Applies the same remove-then-append update to the two shared files. An item with no flag
		/// goes to Permits.txt, so its lines are removed and nothing is added. There is no catch
		/// here, so one failure skips the rest of the batch and goes to the worker's five-minute
		/// retry.
		/// </summary>
		private void ProcessVehicleItemUpdatesPlugin(ApiVehicleItem[] items)
		{
			foreach (var item in items)
			{
				FileInfo fileInfo;
				if (item.isWarning)
				{
					fileInfo = new FileInfo(MainService.export_dir + "Warnings.txt");
				}
				else
				{
					fileInfo = new FileInfo(MainService.export_dir + "Permits.txt");
				}

				//for each zone item
				string itemInfo = null;
				if (item.isPass || item.isPermit || item.isWarnPerm)
				{
					itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")};{item.permitNumber}";
				}
				else if (item.isWarning)
				{
					itemInfo = $"{item.zoneCode};{item.stateCode};{item.plateNumber};{item.activeDate.ToString("u")};{item.expiryDate.ToString("u")}";
				}

				//need to remove previous info

				if (File.Exists(fileInfo.FullName))
				{
					string tempfilepath = Path.GetTempFileName();
					string[] lines;

					//filter the strings to return based on the current item
					var zoneCodePrefix = item.zoneCode.Substring(0, 2);
					if (zoneCodePrefix == "DC" || zoneCodePrefix == "PL" || zoneCodePrefix == "PT")
					{
						// Same filter as in the per-zone update: a line is dropped only when it
						// starts with this zone, state and plate and its sixth field equals this
						// permit number.
						lines = File.ReadLines(fileInfo.FullName).Where(l => !l.StartsWith(string.Format("{0};{1};{2};", item.zoneCode, item.stateCode, item.plateNumber)) || (l.Split(';').ElementAtOrDefault(5) ?? "") != (item.permitNumber ?? "")).ToArray();
					}
					else
					{
						lines = File.ReadLines(fileInfo.FullName).Where(l => !l.StartsWith(string.Format("{0};{1};{2};", item.zoneCode, item.stateCode, item.plateNumber))).ToArray();
					}

					try
					{
						File.WriteAllLines(tempfilepath, lines);

						File.Delete(fileInfo.FullName);
						for (int i = 0; i <= 10; i++)
						{
							if (!File.Exists(fileInfo.FullName))
								break;
							System.Threading.Thread.Sleep(100);
						}

						File.Move(tempfilepath, fileInfo.FullName);
					}
					finally
					{
						// Nothing is left behind in the temp folder, even when the move fails.
						File.Delete(tempfilepath);
					}
					fileInfo.IsReadOnly = false;
				}
				else
				{
					fileInfo.Create().Dispose();
				}

				//add the new data to the end of the file
				if (item.isWarning)
				{
					if (item.expiryDate > DateTime.Now.ToUniversalTime())
					{
						File.AppendAllLines(fileInfo.FullName, new[] { itemInfo });
					}
				}
				else if (item.isPermit || item.isPass || item.isWarnPerm)
				{
					File.AppendAllLines(fileInfo.FullName, new[] { itemInfo });
				}
			}
		}

		/// <summary>
		/// Returns true when the local time falls within the sleep window, using only the hour and
		/// minute of each configured time, inclusive at both ends to the minute. If either time is
		/// unset, it never sleeps.
		/// </summary>
		private bool Sleep()
		{
			bool sleep = false;

			var startTime = MainService.sleep_start_time;
			var endTime = MainService.sleep_end_time;
			DateTime now = DateTime.Now;

			if (startTime.HasValue && endTime.HasValue)
			{
				// Within a single hour, 14:10 to 14:40 sleeps from 14:10:00 through 14:40:59.
				// Equal times, or a start minute after the end minute such as 14:40 to 14:10,
				// never sleep.
				if (startTime.Value.Hour == endTime.Value.Hour)
				{
					if (startTime.Value.Minute < endTime.Value.Minute)
					{
						if (now.Hour == startTime.Value.Hour && now.Minute >= startTime.Value.Minute && now.Minute <= endTime.Value.Minute)
						{
							sleep = true;
						}
					}
				}
				else if (startTime.Value.Hour < endTime.Value.Hour)
				{
					// Same-day window: with 08:30 to 17:15, it sleeps from 08:30 until 17:15 is
					// over.
					if (startTime.Value.Hour < now.Hour || (startTime.Value.Hour == now.Hour && startTime.Value.Minute <= now.Minute))
					{
						if (endTime.Value.Hour > now.Hour || (endTime.Value.Hour == now.Hour && endTime.Value.Minute >= now.Minute))
						{
							sleep = true;
						}
					}
				}
				else if (startTime.Value.Hour > endTime.Value.Hour)
				{
					// The window spans midnight: with 22:00 to 06:00, it sleeps from 22:00 onward
					// and until 06:00 is over.
					if (startTime.Value.Hour < now.Hour || (startTime.Value.Hour == now.Hour && startTime.Value.Minute <= now.Minute) || (endTime.Value.Hour > now.Hour || (endTime.Value.Hour == now.Hour && endTime.Value.Minute >= now.Minute)))
					{
						sleep = true;
					}
				}
			}

			return sleep;
		}
	}
}
