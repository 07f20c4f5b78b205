/*
 * Resolves the final address of a service URL by sending one request with automatic redirects
 * turned off and reading the Location header when the server answers 307 Temporary Redirect. Each
 * public GetHttpRedirection overload turns the Uri into a string and calls the matching private
 * GetHttpRedirectionAsString. It replaces the Uri only when a redirect was found. All three paths
 * share one static cache, so each URL is probed over the network at most once per process,
 * whichever proxy is used. Later calls are answered from the cache.
 */
using System;
using System.Collections;
using System.Net;

namespace TORDEREL.BEDI {
    public class HttpRedirectionManager {
        /// <summary>
        /// Maps a requested absolute URL to its resolved URL. A URL without a redirect maps to
        /// itself, which is how a later cache hit knows that no redirect applies.
        /// </summary>
        private static Hashtable uriRedirections = new Hashtable();

        private HttpRedirectionManager() { }
        public static Boolean GetHttpRedirection(ref Uri uri) {
            String redirUrl = uri.AbsoluteUri;
            Boolean ret = GetHttpRedirectionAsString(ref redirUrl);
            if(ret) {
                uri = new Uri(redirUrl);
            }
            return ret;
        }
        private static Boolean GetHttpRedirectionAsString(ref String url) {
            Boolean ret = false;
            String redirUrl = url;
            if(uriRedirections.ContainsKey(url)) {
                redirUrl = (String)uriRedirections[url];
                ret = !url.Equals(redirUrl);
            }
            else {
                try {
                    HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
                    WebUtils.SetDefaultHttpSettings(httpRequest);
                    // Redirects must stay off here, or HttpWebRequest would follow the 307 itself
                    // and the Location header would never be seen. The 60 second timeout overrides
                    // the five minute one that the shared settings call just set.
                    httpRequest.AllowAutoRedirect = false;
                    httpRequest.Timeout = 60000;
                    // Only 307 with a Location counts as a redirect; any other successful status
                    // leaves redirUrl equal to the input. A relative Location is resolved against
                    // the input. Error statuses make GetResponse throw a WebException, which
                    // passes out unwrapped and caches nothing, so the next call probes again.
                    using(HttpWebResponse httpResponse = httpRequest.GetResponse() as HttpWebResponse) {
                        if(httpResponse != null && httpResponse.StatusCode == HttpStatusCode.TemporaryRedirect && httpResponse.Headers["Location"] != null) {
                            redirUrl = new Uri(new Uri(url), httpResponse.Headers["Location"]).AbsoluteUri;
                            ret = true;
                        }
                    }
                    uriRedirections[url] = redirUrl;
                }
                catch(WebException e) {
                    throw e;
                }
                catch(SmartCardException sce) {
                    // A SmartCardException raised during request setup or the call is rewrapped
                    // with its message unchanged. Any other error gets the method-name prefix.
                    throw new BEDIHttpException(sce.Message);
                }
                catch(Exception e) {
                    throw new BEDIHttpException("Exception GetHttpRedirectionAsString(): " + e.Message);
                }
            }
            url = redirUrl;
            return ret;
        }

        public static Boolean GetHttpRedirection(ref Uri uri, String proxy, NetworkCredential cred) {
            String redirUrl = uri.AbsoluteUri;
            Boolean ret = GetHttpRedirectionAsString(ref redirUrl, proxy, cred);
            if(ret) {
                uri = new Uri(redirUrl);
            }
            return ret;
        }
        public static Boolean GetHttpRedirection(ref Uri uri, WebProxy proxy) {
            String redirUrl = uri.AbsoluteUri;
            Boolean ret = GetHttpRedirectionAsString(ref redirUrl, proxy);
            if(ret) {
                uri = new Uri(redirUrl);
            }
            return ret;
        }
        private static Boolean GetHttpRedirectionAsString(ref String url, String proxy, NetworkCredential cred) {
            Boolean ret = false;
            String redirUrl = url;
            if(uriRedirections.ContainsKey(url)) {
                redirUrl = (String)uriRedirections[url];
                ret = !url.Equals(redirUrl);
            }
            else {
                try {
                    HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
                    // Builds a proxy from the given address and credentials. The cache key ignores
                    // the proxy, so a URL already resolved through another overload is not probed
                    // again.
                    WebProxy webProx = new WebProxy(proxy);
                    webProx.Credentials = cred;

                    httpRequest.Proxy = webProx;
                    // The variant without proxy handling keeps the proxy assigned just above.
                    // SetDefaultHttpSettings would replace it with the system default.
                    WebUtils.SetSettingsWithoutProxy(httpRequest);

                    httpRequest.AllowAutoRedirect = false;
                    httpRequest.Timeout = 60000;
                    using(HttpWebResponse httpResponse = httpRequest.GetResponse() as HttpWebResponse) {
                        if(httpResponse != null && httpResponse.StatusCode == HttpStatusCode.TemporaryRedirect && httpResponse.Headers["Location"] != null) {
                            redirUrl = new Uri(new Uri(url), httpResponse.Headers["Location"]).AbsoluteUri;
                            ret = true;
                        }
                    }
                    uriRedirections[url] = redirUrl;
                }
                catch(WebException e) {
                    throw e;
                }
                catch(Exception e) {
                    throw new BEDIHttpException("Exception GetHttpRedirectionAsString(): " + e.Message);
                }
            }
            url = redirUrl;
            return ret;
        }
        private static Boolean GetHttpRedirectionAsString(ref String url, WebProxy proxy) {
            Boolean ret = false;
            String redirUrl = url;
            if(uriRedirections.ContainsKey(url)) {
                redirUrl = (String)uriRedirections[url];
                ret = !url.Equals(redirUrl);
            }
            else {
                try {
                    HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
                    httpRequest.Proxy = proxy;
                    WebUtils.SetSettingsWithoutProxy(httpRequest);

                    httpRequest.AllowAutoRedirect = false;
                    httpRequest.Timeout = 60000;
                    using(HttpWebResponse httpResponse = httpRequest.GetResponse() as HttpWebResponse) {
                        if(httpResponse != null && httpResponse.StatusCode == HttpStatusCode.TemporaryRedirect && httpResponse.Headers["Location"] != null) {
                            redirUrl = new Uri(new Uri(url), httpResponse.Headers["Location"]).AbsoluteUri;
                            ret = true;
                        }
                    }
                    uriRedirections[url] = redirUrl;
                }
                catch(WebException e) {
                    throw e;
                }
                catch(Exception e) {
                    throw new BEDIHttpException("Exception GetHttpRedirectionAsString(): " + e.Message);
                }
            }
            url = redirUrl;
            return ret;
        }

    }
}
