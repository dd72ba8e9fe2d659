/*
 * Starts and tracks the self-hosted web services. Start builds one HTTP host for the LPRSync
 * contract on localhost port 14100 under /AlsaNix, and it logs failures instead of throwing. Every
 * host that opens is kept in a shared list. Stop closes every tracked host and empties the list,
 * and Restart runs Stop and then Start.
 */
using VALNERA.Logging;
using System;
using System.Collections.Generic;
using System.Net;

namespace AlsaNix.WebService {
    class WebService {
        public class WCFWebServices {
            private static List<SelfHostedWebService> running_services = new List<SelfHostedWebService>();

            internal static void Start() {
                try {
                    string hostname = Dns.GetHostEntry(@"localhost").HostName;

                    // HTTP
                    string http_base_uris = @"http://localhost:14100";

                    // LORLENO LPR Webservice
                    try {
                        StartService(http_base_uris, @"/AlsaNix", typeof(ILPRSync), typeof(LPRSync));
                    } catch(Exception ex) {
                        SOLRAZOError.Throw(@"Error launching LORLENO LPR Sync web service", ex);
                    }
                } catch(Exception ex) {
                     SOLRAZOError.Throw(@"Error starting web services", ex);
                }
            }

            static void StartService(string base_http_uris, string path, Type contract, Type implementation) {
                // Build our address list
                List<Uri> uris = new List<Uri>();
                if (!String.IsNullOrEmpty(base_http_uris)) {
                    string[] uris_split = base_http_uris.Split(new[] { ';' });
                    foreach (string u in uris_split) {
                        uris.Add(new Uri(new Uri(u), path));
                    }
                }

                // Launch
                if (uris.Count > 0) {
                    // The lock serialises starting and stopping, so a Stop on another thread never
                    // walks a list that is half built.
                    lock(running_services) {
                        foreach (Uri u in uris) {
                            try {
                                SelfHostedWebService s = new SelfHostedHTTPWebService(contract, implementation, u);
                                s.Start();

                                // Only hosts that opened successfully are tracked, so Stop closes
                                // only hosts that are running.
                                running_services.Add(s);
                            } catch(Exception ex) {
                                SOLRAZOError.Throw(@"Error starting service at " + u, ex);
                            }
                        }
                    }
                }

            }

            internal static void Stop() {
                lock(running_services) {
                    foreach(SelfHostedWebService s in running_services) {
                        s.Stop();
                    }
                    running_services.Clear();
                }
            }

            internal static void Restart() {
                Stop();
                Start();
            }
        }
    }
}
