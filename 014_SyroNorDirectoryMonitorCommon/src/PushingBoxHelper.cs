/*
 * Sends an error report to the PushingBox notification service as a form POST on a background
 * task, so the caller doesn't wait on the network. Web request failures are logged rather than
 * thrown.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Threading.Tasks;
using SyroNor.Core.Logging;

namespace SyroNor.DirectoryMonitor.Common
{
    public static class PushingBoxHelper
    {
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "PushingBox", Justification = "PushingBox is a service name.")]
        public static Task PushError(string version, string emailAddress, string title, Exception error)
        {
            // The upload runs on the default task scheduler. Only WebException is caught, so any
            // other exception faults the returned task, for example the one thrown when error is
            // null.
            return Task.Factory.StartNew(() =>
                {
                    try
                    {
                        var parameters = new NameValueCollection();
                        parameters.Add("devid", "YOUR_PUSHINGBOX_DEVICE_ID");
                        parameters.Add("name", title);
                        parameters.Add("version", version);
                        parameters.Add("details", error.ToString());
                        // A null or empty address is replaced with a fixed address, so the email
                        // field is always sent.
                        parameters.Add("email", string.IsNullOrEmpty(emailAddress) ? "zero.value.entered@mail.example" : emailAddress);

                        using (var client = new WebClient())
                        {
                            // Passes the logged-on user's network credentials to the proxy in case
                            // it requires authentication.
                            client.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                            client.UploadValues("http://api.pushingbox.com/pushingbox", parameters);
                        }
                    }
                    catch (WebException ex)
                    {
                        Log.Error(ex, "Error pushing error notification");
                    }
                });
        }
    }
}
