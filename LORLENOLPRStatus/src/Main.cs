/*
 * Shows the state of a local LPR sync service in a WinForms window and edits its settings through
 * that service's JSON-over-HTTP interface. RefreshData runs on a worker thread: it asks for
 * status, counters, dates, file statuses, log file names and settings through MakeAPICall, and
 * pushes each result to the controls through the Invoke helpers. Each settings editor's change
 * handler starts its own thread, which posts one UpdateSetting call with the control's value. The
 * refresh thread and the update threads all take one static lock. The updating flag, raised while
 * the refresh loads settings into the editors, stops those loaded values from being posted back.
 * The buttons start a refresh, request a forced full sync, or fetch the text of one log file and
 * show it.
 */
using System;
using System.Net;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using LORLENO_LPR_Status.Data;
using LORLENO_LPR_Status.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using VALNERA.Logging;

namespace LORLENO_LPR_Status
{
    public partial class Main : Form
    {
        /// <summary>
        /// Each delegate matches one marshalling helper below, so that helper can call itself again
        /// through Invoke on the control's UI thread when a worker thread calls it.
        /// </summary>
        private delegate void SetButtonEnabledCallback(Button button, bool enable);
        private delegate void SetLabelTextCallback(System.Windows.Forms.Label label, String text);
        private delegate void SetEditValueCallback(BaseEdit baseEdit, Object value);
        private delegate void SetComboValuesCallback(System.Windows.Forms.ComboBox comboEdit, Object[] values);
        private delegate void PopulateChartCallback(List<LPRFileInfo> file_statuses);

        /// <summary>
        /// Static, so every Main instance shares it. The refresh thread and every setting-update
        /// thread take it, so only one of them talks to the service at a time. Waiting updates post
        /// in the order they win the lock, which need not be the order of the edits.
        /// </summary>
        private static Object lock_mechanism = new Object();

        /// <summary>
        /// True only while the refresh thread loads the settings into the editors; the setting
        /// handlers read it when a value changes, so a loaded value is not posted back.
        /// </summary>
        private bool updating = false;

        public Main()
        {
            InitializeComponent();

            // Deferred to Load, when the form's window exists. If no handle existed yet,
            // InvokeRequired would return false and the worker would set control properties from
            // its own thread.
            Load += delegate { RefreshData(); };
        }

        /// <summary>
        /// Worker threads call this. When InvokeRequired is true, it calls itself again through
        /// Invoke, which blocks the worker until the UI thread has applied the change. On the UI
        /// thread it sets Enabled directly.
        /// </summary>
        private void EnableButton(Button button, bool enable)
        {
            if (button.InvokeRequired)
            {
                SetButtonEnabledCallback d = new SetButtonEnabledCallback(EnableButton);
                button.Invoke(d, new Object[] { button, enable });
            }
            else
            {
                button.Enabled = enable;
            }
        }

        /// <summary>
        /// Same marshalling pattern as EnableButton, for a label's text.
        /// </summary>
        private void ChangeLabelText(System.Windows.Forms.Label label, String text)
        {
            if (label.InvokeRequired)
            {
                SetLabelTextCallback d = new SetLabelTextCallback(ChangeLabelText);
                label.Invoke(d, new Object[] { label, text });
            }
            else
            {
                label.Text = text;
            }
        }

        /// <summary>
        /// Same marshalling pattern. Assigning EditValue on the UI thread raises the editor's
        /// EditValueChanged or CheckedChanged handler, which is why RefreshData raises updating
        /// before it loads settings.
        /// </summary>
        private void SetEditValue(BaseEdit baseEdit, Object value)
        {
            if (baseEdit.InvokeRequired)
            {
                SetEditValueCallback d = new SetEditValueCallback(SetEditValue);
                baseEdit.Invoke(d, new Object[] { baseEdit, value });
            }
            else
            {
                baseEdit.EditValue = value;
            }
        }

        private void SetComboValues(System.Windows.Forms.ComboBox comboEdit, Object[] values)
        {
            if (comboEdit.InvokeRequired)
            {
                SetComboValuesCallback d = new SetComboValuesCallback(SetComboValues);
                comboEdit.Invoke(d, new Object[] { comboEdit, values });
            }
            else
            {
                // Clears the list first, so a null or empty result leaves no stale entries.
                comboEdit.Items.Clear();

                if (values != null && values.Length > 0)
                {
                    comboEdit.Enabled = true;
                    comboEdit.Items.AddRange(values);
                    // The first entry is selected, so View Logs always has a filename whenever the
                    // combo is enabled.
                    comboEdit.SelectedIndex = 0;
                }
                else
                {
                    comboEdit.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Thread to refresh the status information from the server.
        /// </summary>
        private void RefreshData()
        {
            // Runs on its own thread so the HTTP calls never block the window; loading the window
            // calls this too, so the form appears before any data arrives.
            Thread thread = new Thread(delegate ()
            {
                // The lock is held for the whole refresh. A second refresh waits for it, and
                // setting threads cannot post until the editors are loaded.
                lock (lock_mechanism)
                {
                    // Re-enabled only after the try/catch, so a failed refresh still gives the
                    // button back.
                    EnableButton(btnRefresh, false);

                    this.ChangeLabelText(lblServiceResult, "Connecting...");

                    try
                    {
                        // The service must answer true to Status before anything else is asked. A
                        // false answer clears the log list and throws into the catch, which skips
                        // every later query, so the other labels keep what they last showed.
                        if (MakeAPICall<bool>("Status"))
                        {
                            ChangeLabelText(lblServiceResult, "LORLENO LPR Sync Service is running.");
                        }
                        else
                        {
                            ChangeLabelText(lblServiceResult, "LORLENO LPR Sync Service is down.");

                            SetComboValues(cboLogFiles, null);
                            EnableButton(btnViewLogs, false);

                            throw new Exception("LORLENO LPR Service is unrechable. Make sure the service is running.");
                        }

                        // Counts are shown as plain integers; a count the call could not fetch
                        // shows as 0.
                        ChangeLabelText(lblNumReadsResult, MakeAPICall<int>("GetNumReads").ToString());
                        DateTime? last_read_date = MakeAPICall<DateTime?>("GetLastRead");
                        // A null date shows "N/A". Otherwise the UTC value is converted to local
                        // time: 14:05 UTC in a zone at UTC+2 is shown with its date and 16:05, in
                        // 24-hour form.
                        ChangeLabelText(lblLastReadResult, last_read_date.HasValue ? last_read_date.Value.ToLocalTime().ToString("MM/dd/yyyy HH:mm") : "N/A");

                        ChangeLabelText(lblNumHitsResult, MakeAPICall<int>("GetNumHits").ToString());
                        DateTime? last_hit_date = MakeAPICall<DateTime?>("GetLastHit");
                        ChangeLabelText(lblLastHitResult, last_hit_date.HasValue ? last_hit_date.Value.ToLocalTime().ToString("MM/dd/yyyy HH:mm") : "N/A");

                        DateTime? last_sync_date = MakeAPICall<DateTime?>("GetLastSync");
                        ChangeLabelText(lblLastSyncResult, last_sync_date.HasValue ? last_sync_date.Value.ToLocalTime().ToString("MM/dd/yyyy HH:mm") : "N/A");

                        DateTime? last_full_sync_date = MakeAPICall<DateTime?>("GetLastFullSync");
                        ChangeLabelText(lblLastFullSyncResult, last_full_sync_date.HasValue ? last_full_sync_date.Value.ToLocalTime().ToString("MM/dd/yyyy HH:mm") : "N/A");

                        List<LPRFileInfo> file_statuses = MakeAPICall<List<LPRFileInfo>>("GetFileStatuses");
                        // populateChart marshals itself onto the chart's thread, so it is safe to
                        // call from here.
                        populateChart(file_statuses);

                        String[] log_file_listing = MakeAPICall<String[]>("GetLogFileListing");
                        SetComboValues(cboLogFiles, log_file_listing);

                        // View Logs is enabled under the same condition SetComboValues uses to
                        // enable the combo: at least one filename.
                        if (log_file_listing != null && log_file_listing.Length > 0)
                        {
                            EnableButton(btnViewLogs, true);
                        }
                        else
                        {
                            EnableButton(btnViewLogs, false);
                        }

                        Setting[] settings = MakeAPICall<Setting[]>("GetSettings");

                        // Raised before the loop, so every handler that SetEditValue triggers on
                        // the UI thread sees true and starts no thread. It stays raised until
                        // after the catch, even when settings is null.
                        this.updating = true;
                        if (settings != null)
                        {
                            foreach (Setting setting in settings)
                            {
                                // Names are matched exactly and case-sensitively. An unknown name
                                // is skipped, and an editor with no matching setting keeps its
                                // current value.
                                if (setting.name == "lpr_mode")
                                {
                                    SetEditValue(cboLPRMode, setting.value);
                                }
                                else if (setting.name == "lorleno_server_url")
                                {
                                    SetEditValue(txtServerURL, setting.value);
                                }
                                else if (setting.name == "lorleno_server_api_key")
                                {
                                    SetEditValue(txtApiKey, setting.value);
                                }
                                else if (setting.name == "purge_days")
                                {
                                    SetEditValue(speRetainData, setting.value);
                                }
                                else if (setting.name == "hits_reads_directory")
                                {
                                    SetEditValue(txtHitsDir, setting.value);
                                }
                                else if (setting.name == "export_directory")
                                {
                                    SetEditValue(txtScoffDir, setting.value);
                                }
                                else if (setting.name == "process_reads")
                                {
                                    SetEditValue(chkProcessReads, setting.value);
                                }
                                else if (setting.name == "process_read_images")
                                {
                                    SetEditValue(chkProcessReadImages, setting.value);
                                }
                                else if (setting.name == "process_hits")
                                {
                                    SetEditValue(chkProcessHits, setting.value);
                                }
                                else if (setting.name == "process_occupancy")
                                {
                                    SetEditValue(chkProcessOccupancy, setting.value);
                                }
                                else if (setting.name == "num_occupancies_to_send")
                                {
                                    SetEditValue(speOccupancyToSend, setting.value);
                                }
                                else if (setting.name == "sleep_start_time")
                                {
                                    SetEditValue(tmeStartSleep, setting.value);
                                }
                                else if (setting.name == "sleep_end_time")
                                {
                                    SetEditValue(tmeEndSleep, setting.value);
                                }
                                else if (setting.name == "ignore_camera")
                                {
                                    SetEditValue(txtIgnoreCamera, setting.value);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Reached by the throw for a down service and by anything else thrown in
                        // the body after the first labels were set.
                        SOLRAZOError.Throw("Error connecting to LPR Sync service", ex);

                        MessageBox.Show("Error connecting to LPR Sync Service: " + ex.Message);
                    }

                    EnableButton(btnRefresh, true);

                    // Lowered while the lock is still held, so every loaded value has been applied
                    // before any waiting thread can run.
                    this.updating = false;
                }
            });

            thread.Start();
        }

        /// <summary>
        /// Sends a GET to the local service, reads the whole body and deserializes it as T. This
        /// gives false, 0 or null for the types used in this file when nothing is read.
        /// </summary>
        private T MakeAPICall<T>(String method, String[] parameters = null)
        {
            // Starts as default(T), so a null stream, a bare null body or an exception all leave
            // this value to be returned.
            T deserialized_object = default(T);

            try
            {
                // Fixed host and port. The method name is appended without escaping, so it must be
                // a plain path segment.
                StringBuilder url = new StringBuilder("http://localhost:14100/AlsaNix/json/" + method);

                if (parameters != null)
                {
                    // Parameters are name/value pairs: names at even indexes, values at odd ones.
                    // Only values are escaped.
                    url.Append("?");

                    // For example, { "setting", "lpr_mode", "value", "SENSEN" } becomes
                    // "?setting=lpr_mode&value=SENSEN"; each value is URL-encoded, so "A&B" is
                    // sent as "A%26B". An empty array adds only "?". An odd
                    // length indexes past the end, which the catch turns into default(T).
                    for (int i = 0; i < parameters.Length; i = i + 2)
                    {
                        url.Append(parameters[i] + "=" + Uri.EscapeDataString(parameters[i + 1]));

                        // "&" goes only between pairs, so the URL never ends with a separator.
                        if (i + 2 < parameters.Length)
                        {
                            url.Append("&");
                        }
                    }
                }

                HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(url.ToString());
                // GetResponse throws a WebException for an unreachable service or an error status,
                // which goes to the catch.
                HttpWebResponse httpWebResponse = (HttpWebResponse)webRequest.GetResponse();

                // Under Mono a response that is not disposed keeps its connection, and once two
                // are kept every later call waits until it times out.
                using (httpWebResponse)
                using (Stream httpResponseStream = httpWebResponse.GetResponseStream())
                {
                    if (httpResponseStream != null)
                    {
                        String json_data = null;

                        // Reads the whole body as one string before any parsing.
                        using (StreamReader streamReader = new StreamReader(httpResponseStream))
                        {
                            json_data = streamReader.ReadToEnd();
                        }

                        // WCF writes a date as "\/Date(ms+0000)\/" with the offset of a local time;
                        // the milliseconds are UTC. Mono's JavaScriptSerializer throws on the offset,
                        // so it is dropped, as .NET's serializer ignores it.
                        json_data = System.Text.RegularExpressions.Regex.Replace(json_data, @"\\/Date\((-?\d+)[+-]\d{4}\)\\/", @"\/Date($1)\/");

                        // By this point "\/Date(1000+0200)\/" reads "\/Date(1000)\/", which is
                        // 1000 ms after the epoch in UTC. A date with no offset passes through
                        // unchanged.
                        JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                        // JavaScriptSerializer turns JSON dates into UTC DateTime values, which is
                        // why RefreshData calls ToLocalTime. A bare null stays default(T): Mono's
                        // serializer throws on it, where .NET's reads it as null.
                        if (json_data != "null")
                            deserialized_object = jsonSerializer.Deserialize<T>(json_data);
                    }
                }
            }
            catch (Exception ex)
            {
                // The report names the service method, so a failed call can be traced to its
                // endpoint.
                SOLRAZOError.Throw("Error calling " + method + " on the LPR Sync service", ex);
            }

            return deserialized_object;
        }

        /// <summary>
        /// Rebuilds the chart's first series from the file statuses. Each file becomes one point:
        /// its name and last change time ("MM/dd/yyyy HH:mm") as the argument, and its record count
        /// as the value. For example, a file with 42 records becomes a bar of height 42.
        /// </summary>
        private void populateChart(List<LPRFileInfo> file_statuses)
        {
            if (chrtFileStatuses.InvokeRequired)
            {
                PopulateChartCallback d = new PopulateChartCallback(populateChart);
                chrtFileStatuses.Invoke(d, new Object[] { file_statuses });
                // Returns after the marshalled call, so the rest of the method runs only on the UI
                // thread.
                return;
            }

            List<SeriesPoint> points = new List<SeriesPoint>();

            if (file_statuses != null)
            {
                foreach (LPRFileInfo file_status in file_statuses)
                {
                    // The modify date is formatted as received, without the local-time conversion
                    // that the status labels apply.
                    SeriesPoint point = new SeriesPoint(file_status.name + " (" + file_status.last_modify_date.ToString("MM/dd/yyyy HH:mm") + ")", new double[] { file_status.record_count });
                    points.Add(point);
                }
            }

            // The designer adds exactly one series, "File Statuses". This guard keeps the method
            // from indexing an empty series array.
            if (chrtFileStatuses.SeriesSerializable.Length > 0)
            {
                Series series = chrtFileStatuses.SeriesSerializable[0];

                if (series != null)
                {
                    // Cleared before any points are added, so a null or empty list leaves an empty
                    // chart rather than the previous points.
                    series.Points.Clear();

                    if (points.Count > 0)
                    {
                        series.Points.AddRange(points.ToArray());
                    }
                }
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Starts another background refresh. While one runs, the button is disabled.
            RefreshData();
        }

        private void btnFullSync_Click(object sender, EventArgs e)
        {
            // Runs on the UI thread, so the window waits for the HTTP call. The result is
            // discarded, and the labels change only on the next refresh.
            MakeAPICall<bool>("ForceFullSync");
        }

        private void btnViewLogs_Click(object sender, EventArgs e)
        {
            String selected_filename = (String)cboLogFiles.SelectedItem;
            // Sent as the query "filename=<name>", with the name escaped.
            String[] selected = new String[2] { "filename", selected_filename };

            // Also runs on the UI thread. The returned text is null if the call failed.
            String data = MakeAPICall<String>("GetLogFileContent", selected);

            SimpleLogViewer.ShowDialog(data, selected_filename, this);
        }

        private void cboLPRMode_EditValueChanged(object sender, EventArgs e)
        {
            // Every setting handler follows this pattern: a new thread waits for the lock and then
            // posts one "UpdateSetting" call with the control's current value. No thread is
            // started for a value that the refresh is loading.
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // EditValue is read when this thread runs, not when the event fired, so a
                        // later value may be sent. Convert.ToString turns a null EditValue into an
                        // empty string.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "lpr_mode", "value", Convert.ToString(cboLPRMode.EditValue) });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void txtServerURL_EditValueChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // The URL value is escaped as a whole, so ":" and "/" travel as %3A and
                        // %2F.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "lorleno_server_url", "value", Convert.ToString(txtServerURL.EditValue) });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void txtApiKey_EditValueChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // Sent as typed, in the query string of a plain GET like every other
                        // setting.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "lorleno_server_api_key", "value", Convert.ToString(txtApiKey.EditValue) });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void txtHitsDir_EditValueChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // Backslashes in a Windows path travel as %5C and are decoded by the
                        // receiving side.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "hits_reads_directory", "value", Convert.ToString(txtHitsDir.EditValue) });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void txtScoffDir_EditValueChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // Same escaping as the hits directory. The value comes from the editor
                        // labelled "Export Directory".
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "export_directory", "value", Convert.ToString(txtScoffDir.EditValue) });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void tmeStartSleep_EditValueChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // Only the time of day is sent, in 24-hour "HH:mm" form: 10:30 PM becomes
                        // "22:30". The date part of EditValue is dropped.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "sleep_start_time", "value", tmeStartSleep.Time.ToString("HH:mm")});
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void tmeEndSleep_EditValueChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // Same "HH:mm" form as the start time. The values are sent separately, so
                        // each edit posts only its own bound.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "sleep_end_time", "value", tmeEndSleep.Time.ToString("HH:mm")});
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The log file is closed before Environment.Exit ends the process.
            Program.LogFile.Close();

            //Running threads linger even when exiting the app.
            Environment.Exit(1);
        }

        private void chkProcessReads_CheckedChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // bool.ToString sends "True" or "False", capitalized.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "process_reads", "value", chkProcessReads.Checked.ToString() });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void chkProcessReadImages_CheckedChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // Same "True"/"False" form as the other checkboxes.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "process_read_images", "value", chkProcessReadImages.Checked.ToString() });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void chkProcessHits_CheckedChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // Checked is read on the worker thread when the lock is won, not at the
                        // moment of the click.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "process_hits", "value", chkProcessHits.Checked.ToString() });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void speRetainData_EditValueChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // Sends the displayed text. The designer's integer-only mask and MaxValue
                        // of 365 make it a plain number such as "30".
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "purge_days", "value", speRetainData.Text });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void chkProcessOccupancy_CheckedChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // Same "True"/"False" form as the other checkboxes.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "process_occupancy", "value", chkProcessOccupancy.Checked.ToString() });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void speOccupancyToSend_EditValueChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // Like purge_days, sent as the displayed text and capped by the designer
                        // at 365.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "num_occupancies_to_send", "value", speOccupancyToSend.Text });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }

        private void txtIgnoreCamera_EditValueChanged(object sender, EventArgs e)
        {
            Thread thread = new Thread(delegate ()
            {
                lock (lock_mechanism)
                {
                    if (!this.updating)
                    {
                        // The text is sent as one value. For example, "CamA;CamB" is sent as
                        // "CamA%3BCamB", and splitting it into camera names is left to the
                        // receiving side.
                        MakeAPICall<bool>("UpdateSetting", new string[4] { "setting", "ignore_camera", "value", Convert.ToString(txtIgnoreCamera.EditValue) });
                    }
                }
            });

            if (!this.updating)
                thread.Start();
        }
    }
}
