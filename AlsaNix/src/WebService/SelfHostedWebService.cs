/*
 * Wraps a WCF ServiceHost for one implementation type at one address. The base class builds the
 * host and makes sure it has a ServiceDebugBehavior with exception details kept out of faults.
 * Each subclass then adds one endpoint: either a WebHttpBinding at the relative address "json", or
 * a transport-secured BasicHttpBinding with a server certificate and HTTPS metadata. Endpoints
 * have to be added before Start opens the host.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Description;
using Microsoft.Win32.SafeHandles;

namespace AlsaNix.WebService
{
    public abstract class SelfHostedWebService
    {
        /// <summary>
        /// 22 MiB, that is 23,068,672 bytes, used both as the message size limit and as the string
        /// content quota.
        /// </summary>
        protected const int MAX_INPUT_SIZE = (1024 * 1024) * 22;

        protected readonly Uri uri;
        protected readonly ServiceHost service_host;

        protected SelfHostedWebService(Type implementation, Uri uri)
        {
            this.uri = uri;
            this.service_host = new ServiceHost(implementation, uri);

            // The host may already carry a debug behavior, for example from configuration. That
            // one is updated in place, because adding a second behavior of the same type to the
            // collection would throw.
            var debug_behaviors = service_host.Description.Behaviors.FindAll<ServiceDebugBehavior>();
            if (debug_behaviors.Count > 0)
            {
                debug_behaviors[0].IncludeExceptionDetailInFaults = false;
            }
            else
            {
                var debug = new ServiceDebugBehavior();
                debug.IncludeExceptionDetailInFaults = false;
                service_host.Description.Behaviors.Add(debug);
            }
        }

        public void Start()
        {
            service_host.Open();
        }

        public void Stop()
        {
            service_host.Close();
        }
    }

    public class SelfHostedHTTPWebService : SelfHostedWebService
    {
        public SelfHostedHTTPWebService(Type contract, Type implementation, Uri uri)
          : base(implementation, uri)
        {
            var binding = new WebHttpBinding();
            binding.MaxReceivedMessageSize = MAX_INPUT_SIZE;
            binding.ReaderQuotas.MaxStringContentLength = MAX_INPUT_SIZE;

            var endpoint = service_host.AddServiceEndpoint(contract, binding, "json");
            var behavior = new WebHttpBehavior();
            endpoint.Behaviors.Add(behavior);
        }
    }

    public class SelfHostedHTTPSWebService : SelfHostedWebService
    {
        public SelfHostedHTTPSWebService(Type contract, Type implementation, Uri uri, X509Certificate2 certificate)
          : base(implementation, uri)
        {
            var binding = new BasicHttpBinding();
            binding.MaxReceivedMessageSize = MAX_INPUT_SIZE;
            binding.ReaderQuotas.MaxStringContentLength = MAX_INPUT_SIZE;
            binding.Security.Mode = BasicHttpSecurityMode.Transport;

            service_host.Credentials.ServiceCertificate.Certificate = certificate;

            service_host.AddServiceEndpoint(contract, binding, string.Empty); // string.Empty == "/"

            var metadata_behavior = new ServiceMetadataBehavior();
            // Publishes the service metadata over HTTPS GET at the service's own address.
            metadata_behavior.HttpsGetEnabled = true;
            metadata_behavior.HttpsGetUrl = uri;
            service_host.Description.Behaviors.Add(metadata_behavior);
        }
    }
}
