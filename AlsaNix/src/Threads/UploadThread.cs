/*
 * Uploads hit, read and occupancy files dropped into a folder to the remote LPR service. Start
 * creates Backup and Error subfolders and a client under the same binding rules as the download
 * side, then starts a background scan. The scan runs once, then every two seconds, passing each
 * file older than two seconds to ProcessFile. ProcessFile checks the service with GetVersion,
 * parses the file in Genetec or SenSen mode, sends the result, and moves the file into a dated
 * backup or error folder. A file stays in place when the service check fails or neither mode is
 * set, so a later scan retries it.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using VALNERA;
using VALNERA.Logging;
using AlsaNix.Data.Genetec;
using AlsaNix.LPR;
using AlsaNix.Parsing;

namespace AlsaNix.Threads
{
	class UploadThread
	{
		private LPRClient client;
		/// <summary>
		/// These two are used only to create the folders in Start; ProcessFile moves files to the
		/// configured hits_reads_backup_directory and hits_reads_error_directory instead.
		/// </summary>
		private FileInfo backup;
		private FileInfo error;

		public void Start()
		{
			try
			{
				// The directory setting is joined by plain concatenation, so it must end with a
				// separator.
				backup = new FileInfo(MainService.hits_reads_directory + "Backup\\");
				Directory.CreateDirectory(backup.FullName);

				error = new FileInfo(MainService.hits_reads_directory + "Error\\");
				Directory.CreateDirectory(error.FullName);

				BasicHttpBinding binding;
				if (MainService.lorleno_url.ToUpper().StartsWith("HTTPS"))
				{
					binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
				}
				else
				{
					binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
				}

				binding.MaxReceivedMessageSize = int.MaxValue;
				binding.MaxBufferSize = int.MaxValue;

				var endpointAddress = new System.ServiceModel.EndpointAddress(MainService.lorleno_url);

				client = new LPRClient(binding, endpointAddress);


				var thread = new Thread(new ThreadStart(WorkerThread));
				// A background thread does not keep the process alive when it exits.
				thread.IsBackground = true;
				thread.Start();
				SOLRAZOMessage.Throw("LORLENO LPR Sync upload worker thread started");
			}
			catch (Exception ex)
			{
				SOLRAZOError.Throw("Error starting the upload worker thread", ex);
			}
		}

		private void WorkerThread()
		{
			try
			{
				DirectoryInfo dirInfo = new DirectoryInfo(MainService.hits_reads_directory);

				//perform a one off return and run any files that have not been processed
				try
				{
					foreach (FileInfo file in dirInfo.GetFiles())
					{
						if (!Directory.Exists(file.FullName))
						{
							// Skips files written in the last two seconds, which are likely still
							// being written.
							if (file.LastWriteTime < DateTime.Now.AddSeconds(-2))
							{
								ProcessFile(file);
							}
						}
					}
				}
				catch (Exception ex)
				{
					// A failed first pass leaves the rest to the passes below.
					SOLRAZOError.Throw("Error running upload worker thread", ex);
				}

				while (!AppInfo.ShuttingDown)
				{
					try
					{
						// Only top-level files are scanned, so files moved into dated subfolders
						// are not picked up again.
						foreach (FileInfo file in dirInfo.GetFiles())
						{
							if (!Directory.Exists(file.FullName))
							{
								if (file.LastWriteTime < DateTime.Now.AddSeconds(-2))
								{
									ProcessFile(file);
								}
							}
						}

						System.Threading.Thread.Sleep(2000);
					}
					catch (Exception ex)
					{
						SOLRAZOError.Throw("Error running upload worker thread, retrying in 30 seconds", ex);
						// A failed scan waits 30 seconds; the remaining files are retried on the
						// next scan.
						Thread.Sleep(30000);
					}
				}
			}
			catch (Exception ex)
			{
				SOLRAZOError.Throw("Error running the upload worker thread", ex);
			}
		}

		/// <summary>
		/// A handler shaped for file-created events: it ignores folders and sends the file through
		/// the same ProcessFile path.
		/// </summary>
		private void OnFileCreated(object source, FileSystemEventArgs e)
		{
			if (Directory.Exists(e.FullPath))
				return;
			FileInfo info = new FileInfo(e.FullPath);
			ProcessFile(info);
		}

		private void ProcessFile(FileInfo info)
		{
			int versionNumber;

			//ping the API to confirm that it is online
			try
			{
				// The returned version is passed to the parser. Any failure waits 60 seconds on
				// the scanning thread, pausing the whole scan, and leaves the file for a later
				// scan.
				versionNumber = client.GetVersion(MainService.lorleno_api_key);
			}
			catch (Exception)
			{
				System.Threading.Thread.Sleep(TimeSpan.FromSeconds(60));
				return;
			}

			try
			{
				if (MainService.GenetecMode)
				{
					object parsed = GenetecParsing.ParseFile(info, versionNumber);
					if (parsed != null)
					{
						if (parsed is VehicleHitInfo)
						{
							if (MainService.process_hits)
							{
								// The hit detail is created with the first read's username, so a
								// hit needs at least one read. Each read is then sent, and its
								// images follow only if it gets an id above zero.
								VehicleHitInfo theHit = parsed as VehicleHitInfo;

								//create detail
								var hitId = client.CreateHitDetail(MainService.lorleno_api_key, theHit.reads[0].username, VehicleHitInfo.ConvertToLPRHitItem(theHit));

								//loop through reads
								foreach (var read in theHit.reads)
								{
									var readId = client.CreateReadDetail(MainService.lorleno_api_key, hitId, VehicleHitReadInfo.ConvertToLPRHitRead(read));
									if(readId > 0)
									{
										//loop through photos for this read
										foreach (VehicleHitReadAttachmentInfo attach in read.attachments)
										{
											client.SendLPRImageContent(MainService.lorleno_api_key, readId, attach.data, attach.attachment_type, read.readDate);
										}
									}
								}

								// Compared in any letter case; a rejected hit is uploaded but
								// never finalized.
								if (theHit.Custom1.ToUpper() != "REJECTED")
								{
									client.FinalizeHit(MainService.lorleno_api_key, hitId);
								}
							}
						}
						else if (parsed is VehicleHitReadInfo)
						{
							if (MainService.process_reads)
							{
								var theRead = parsed as VehicleHitReadInfo;

								// A standalone read is sent with no hit id, and its images are
								// sent whether or not the read id is positive.
								var readId = client.CreateReadDetail(MainService.lorleno_api_key, null, VehicleHitReadInfo.ConvertToLPRHitRead(theRead));

								if (MainService.process_read_images)
								{
									//loop through photos
									foreach (VehicleHitReadAttachmentInfo attach in theRead.attachments)
									{
										client.SendLPRImageContent(MainService.lorleno_api_key, readId, attach.data, attach.attachment_type, theRead.readDate);
									}
								}
							}
						}
						else if (parsed is Occupancy[] && MainService.process_occupancy)
						{
							var occList = parsed as Occupancy[];
							// Sends in batches of num_occupancies_to_send, with the remainder sent
							// on the last item. For example, 7 entries with a size of 3 go out as
							// 3, 3 and 1.
							int idx = 0;
							System.Collections.Generic.List<ApiOccupancyDetail> batch = new System.Collections.Generic.List<ApiOccupancyDetail>();
							while (idx < occList.Length)
							{
								var occ = new ApiOccupancyDetail();
								occ.name = occList[idx].Name;
								occ.capacity = occList[idx].capacity;
								occ.vehicles = occList[idx].vehicles;
								occ.violations = occList[idx].violations;
								batch.Add(occ);
								if(batch.Count >= MainService.num_occupancies_to_send || idx+1 >= occList.Length)
								{
									client.SendOccupancyData(MainService.lorleno_api_key, batch.ToArray());
									batch.Clear();
								}

								++idx;
							}
						}
						// The time prefix, to the millisecond, keeps files of the same name apart.
						string newdir = MainService.hits_reads_backup_directory + DateTime.Now.ToString("yyyy-MM-dd") + "\\";
						string newfilename = DateTime.Now.ToString("HHmmssfff_") + info.Name;
						Directory.CreateDirectory(newdir);
						// Files whose content was skipped by the process_ flags are still moved to
						// backup, so they are never sent on a later scan.
						info.MoveTo(newdir + newfilename);
					}
					else
					{
						// In Genetec mode an unparsed file goes to backup; SenSen mode sends it to
						// the error folder instead.
						string newdir = MainService.hits_reads_backup_directory + DateTime.Now.ToString("yyyy-MM-dd") + "\\";
						string newfilename = DateTime.Now.ToString("HHmmssfff_") + info.Name;
						Directory.CreateDirectory(newdir);
						info.MoveTo(newdir + newfilename);
					}
				}
				else if (MainService.SenSenMode)
				{
					var parsed = SenSenParsing.ParseFile(info, versionNumber);
					if (parsed != null)
					{
						if (parsed is ApiSenSenHit)
						{
							if (MainService.process_hits)
							{
								client.CreateSenSenHit(MainService.lorleno_api_key,parsed as ApiSenSenHit);
							}
						}
						else if (parsed is ApiSenSenRead)
						{
							if (MainService.process_reads)
							{
								client.CreateSenSenRead(MainService.lorleno_api_key, parsed as ApiSenSenRead);
							}
						}

						string newdir = MainService.hits_reads_backup_directory + DateTime.Now.ToString("yyyy-MM-dd") + "\\";
						string newfilename = DateTime.Now.ToString("HHmmssfff_") + info.Name;
						Directory.CreateDirectory(newdir);
						info.MoveTo(newdir + newfilename);
					}
					else
					{
						string newdir = MainService.hits_reads_error_directory + DateTime.Now.ToString("yyyy-MM-dd") + "\\";
						string newfilename = DateTime.Now.ToString("HHmmssfff_") + info.Name;
						Directory.CreateDirectory(newdir);
						info.MoveTo(newdir + newfilename);
					}
				}
			}
			catch (Exception ex)
			{

				// A failure in parsing, sending or the backup move sends the file to the error
				// folder, and uploads already made, such as a created hit detail, stay on the
				// service. If this move also throws, the error reaches the scan loop's 30-second
				// retry.
				SOLRAZOError.Throw("Error uploading record", ex);
				string newdir = MainService.hits_reads_error_directory + DateTime.Now.ToString("yyyy-MM-dd") + "\\";
				string newfilename = DateTime.Now.ToString("HHmmssfff_") + info.Name;
				Directory.CreateDirectory(newdir);
				info.MoveTo(newdir + newfilename);
			}
		}
	}
}
