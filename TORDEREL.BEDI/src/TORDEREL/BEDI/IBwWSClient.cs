/*
 * Wraps the generated SOAP proxy for the receipt service and turns its failures into
 * BEDIHttpException. Every public call first runs Init, which creates the proxy once, resolves the
 * fixed endpoint through HttpRedirectionManager and attaches the client certificate. Each call
 * then invokes one service operation and retries once with the stored User and Password when a
 * WebException reports 407. SOAP faults coded BelegWSException go to handleWSException, and
 * everything else is wrapped. Three calls also install a process-wide server certificate check
 * before calling.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web;

namespace TORDEREL.BEDI {
    public class IBwWSClient {
        /// <summary>
        /// Set by Init(proxy, user, pw), used as credentials for the single retry after a 407 and
        /// cleared to empty when that retry fails.
        /// </summary>
        private String User = "";
        private String Password = "";
        private IbwWSServiceImpService ws;
        /// <summary>
        /// Set at the end of whichever Init completes first. Both overloads return at once when it
        /// is true, so the proxy settings of Init(proxy, user, pw) apply only if it is the first
        /// Init on this instance; its user and password are kept for the 407 retry either way.
        /// </summary>
        private Boolean isInit = false;
        public void Init() {
            if(this.isInit) return;
            Uri uri = new Uri("http://ws.vendor.example/ibwWS2/services/IbwWSService");
            this.ws = new IbwWSServiceImpService();
            // The redirect is resolved before the URL is assigned: after a 307 the proxy calls the
            // Location address, otherwise the fixed address. If resolving throws, isInit stays
            // false and the next call runs Init again.
            HttpRedirectionManager.GetHttpRedirection(ref uri);
            this.ws.Url = uri.AbsoluteUri;
            LogFile.getLogger().Log(this.ws.Url);
            // Sets the system default proxy, automatic redirects, a five minute timeout and the
            // client certificate on the SOAP proxy.
            WebUtils.SetDefaultHttpSettings(this.ws);
            this.isInit = true;
        }
        public void Init(String proxy, String user, String pw) {
            this.User = user;
            this.Password = pw;
            if(this.isInit) return;
            Uri uri = new Uri("http://ws.vendor.example/ibwWS2/services/IbwWSService");
            if(this.ws == null) {
                this.ws = new IbwWSServiceImpService();
            }
            NetworkCredential cred = new NetworkCredential(user, pw);
            // The proxy address is whatever the system proxy settings give for the service URI.
            // UseDefaultCredentials is set first, and the explicit credentials assigned next
            // replace the default ones, so the proxy receives the given user and password.
            WebProxy webProxy = new WebProxy(WebRequest.DefaultWebProxy.GetProxy(uri).AbsoluteUri);
            webProxy.UseDefaultCredentials = true;
            this.ws.Proxy = webProxy;
            this.ws.Proxy.Credentials = cred;
            HttpRedirectionManager.GetHttpRedirection(ref uri, webProxy);
            this.ws.Url = uri.AbsoluteUri;
            LogFile.getLogger().Log(this.ws.Url);
            // Unlike Init(), this leaves timeout and redirect flag at the SOAP proxy's own values
            // and only adds the certificate.
            WebUtils.SetCertificate(ws);
            this.isInit = true;
        }
        public TOBelegMandant[] getBelegMandanten() {
            try {
                this.Init();
                LogFile.getLogger().Log(this.ws.Url + "--> getBelegMandanten()");
                return this.ws.getBelegMandanten();
            }
            catch(WebException ex) {
                // A 407 means the proxy wants authentication. The call is repeated once with the
                // stored credentials; if that also fails, they are cleared and the second failure
                // is rethrown as is.
                if((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.ProxyAuthenticationRequired) {
                    try {
                        if(this.ws.Proxy != null) {
                            this.ws.Proxy.Credentials = new NetworkCredential(this.User, this.Password);
                        }
                        return this.ws.getBelegMandanten();
                    }
                    catch(Exception e) {
                        this.User = "";
                        this.Password = "";
                        throw e;
                    }

                }

                throw new BEDIHttpException("Exception: " + ex.Message);
            }
            catch(System.Web.Services.Protocols.SoapException ex) {
                // Faults whose code name is BelegWSException carry "code,text" in their detail.
                // handleWSException throws for them unless the code is 0, in which case execution
                // falls through to the final return.
                if(ex.Code.Name.Equals("BelegWSException")) {
                    this.handleWSException(ex.Detail.InnerText);
                }
                else {
                    throw new BEDIHttpException(ex.Message);
                }
            }
            catch(Exception ex) {
                throw new BEDIHttpException("Exception: " + ex.Message);
            }
            // Reached only when a BelegWSException fault carried code 0.
            return null;
        }
        public String[] getBelegTypen(String berater, String mandant) {
            try {
                this.Init();
                return this.ws.getBelegTypen(berater, mandant);
            }
            catch(WebException ex) {
                if((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.ProxyAuthenticationRequired) {
                    try {
                        if(this.ws.Proxy != null) {
                            this.ws.Proxy.Credentials = new NetworkCredential(this.User, this.Password);
                        }
                        return this.ws.getBelegTypen(berater, mandant);
                    }
                    catch(Exception e) {
                        this.User = "";
                        this.Password = "";
                        throw e;
                    }

                }

                throw new BEDIHttpException("Exception: " + ex.Message);
            }
            catch(System.Web.Services.Protocols.SoapException ex) {
                if(ex.Code.Name.Equals("BelegWSException")) {
                    this.handleWSException(ex.Detail.InnerText);
                }
                else {
                    throw new BEDIHttpException(ex.Message);
                }
            }
            catch(Exception ex) {
                throw new BEDIHttpException("RemoteException: " + ex.Message);
            }
            return null;
        }
        public String[] getNichtvorhandeneBelegIds(String berater, String mandant, String[] guids) {
            String[] ret = null;
            try {
                this.Init();
                // Replaces the process-wide server certificate callback, which then accepts a
                // certificate only when SslPolicyErrors is None. This affects every later HTTPS
                // connection in the application domain, not just this client.
                ServicePointManager.ServerCertificateValidationCallback = (obj, certificate, chain, errors) => errors == SslPolicyErrors.None;
                ret = this.ws.getNichtvorhandeneBelegIds(berater, mandant, guids);
                // A reply of exactly one empty string means no IDs and is returned as null. Any
                // other array is returned as received.
                if(ret.Length == 1 && ret[0] == "") {
                    return null;
                }
            }
            catch(WebException ex) {
                if((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.ProxyAuthenticationRequired) {
                    try {
                        if(this.ws.Proxy != null) {
                            this.ws.Proxy.Credentials = new NetworkCredential(this.User, this.Password);
                        }
                        return this.ws.getNichtvorhandeneBelegIds(berater, mandant, guids);
                    }
                    catch(Exception e) {
                        this.User = "";
                        this.Password = "";
                        throw e;
                    }

                }

                throw new BEDIHttpException("Exception: " + ex.Message);
            }
            catch(System.Web.Services.Protocols.SoapException ex) {
                if(ex.Code.Name.Equals("BelegWSException")) {
                    this.handleWSException(ex.Detail.InnerText);
                }
                else {
                    throw new BEDIHttpException(ex.Message);
                }
            }
            catch(Exception ex) {
                throw new BEDIHttpException("RemoteException: " + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// Sends the given receipt GUIDs to the service and returns its verdict under three keys.
        /// GELOESCHT holds geloeschteGuids, UNGEBUCHT holds ungebuchteGuids and PAPIERKORB holds
        /// papierkorbGuids.
        /// </summary>
        public Dictionary<String, String[]> getCheckedBelege(String berater, String mandant, String[] guids) {
            Dictionary<String, String[]> ret = new Dictionary<String, String[]>();

            String[] geloeschteGuids = null;
            String[] papierkorbGuids = null;
            String[] ungebuchteGuids = null;
            try {

                this.Init();
                ServicePointManager.ServerCertificateValidationCallback = (obj, certificate, chain, errors) => errors == SslPolicyErrors.None;
                TOWSPruefErgebnis result = this.ws.checkGebuchteBelege(berater, mandant, guids);

                // Each array is read through its Length, so a null array in the result raises
                // NullReferenceException. The last catch turns that into a BEDIHttpException.
                geloeschteGuids = new String[result.geloeschteGuids.Length];
                geloeschteGuids = result.geloeschteGuids;

                papierkorbGuids = new String[result.papierkorbGuids.Length];
                papierkorbGuids = result.papierkorbGuids;

                ungebuchteGuids = new String[result.ungebuchteGuids.Length];
                ungebuchteGuids = result.ungebuchteGuids;

                ret.Add("GELOESCHT", geloeschteGuids);
                ret.Add("UNGEBUCHT", ungebuchteGuids);
                ret.Add("PAPIERKORB", papierkorbGuids);

                return ret;
            }
            catch(WebException ex) {
                if((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.ProxyAuthenticationRequired) {
                    try {
                        if(this.ws.Proxy != null) {
                            this.ws.Proxy.Credentials = new NetworkCredential(this.User, this.Password);
                        }
                        // The dictionary is still empty here because the first attempt failed at
                        // the service call, before any Add. The same keys can therefore be added
                        // without a duplicate-key error.
                        TOWSPruefErgebnis result = this.ws.checkGebuchteBelege(berater, mandant, guids);

                        geloeschteGuids = new String[result.geloeschteGuids.Length];
                        geloeschteGuids = result.geloeschteGuids;

                        papierkorbGuids = new String[result.papierkorbGuids.Length];
                        papierkorbGuids = result.papierkorbGuids;

                        ungebuchteGuids = new String[result.ungebuchteGuids.Length];
                        ungebuchteGuids = result.ungebuchteGuids;

                        ret.Add("GELOESCHT", geloeschteGuids);
                        ret.Add("UNGEBUCHT", ungebuchteGuids);
                        ret.Add("PAPIERKORB", papierkorbGuids);

                        return ret;
                    }
                    catch(Exception e) {
                        this.User = "";
                        this.Password = "";
                        throw e;
                    }
                }

                throw new BEDIHttpException("Exception: " + ex.Message);
            }
            catch(System.Web.Services.Protocols.SoapException ex) {
                if(ex.Code.Name.Equals("BelegWSException")) {
                    this.handleWSException(ex.Detail.InnerText);
                }
                else {
                    throw new BEDIHttpException(ex.Message);
                }
            }
            catch(Exception ex) {
                throw new BEDIHttpException("RemoteException: " + ex.Message);
            }
            return ret;

        }

        public TOWSBeleg[] getBelegInfo(String berater, String mandant, String[] guids) {
            TOWSBeleg[] ret = null;
            try {
                this.Init();
                ret = this.ws.getBeleg(berater, mandant, guids);
                // A reply of one null element is returned as null.
                if(ret.Length == 1 && ret[0] == null) {
                    return null;
                }
            }
            catch(WebException ex) {
                if((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.ProxyAuthenticationRequired) {
                    try {
                        if(this.ws.Proxy != null) {
                            this.ws.Proxy.Credentials = new NetworkCredential(this.User, this.Password);
                        }
                        // The retry returns the service array as received, without mapping a
                        // single null element to null.
                        return this.ws.getBeleg(berater, mandant, guids);
                    }
                    catch(Exception e) {
                        this.User = "";
                        this.Password = "";
                        throw e;
                    }
                }

                throw new BEDIHttpException("Exception: " + ex.Message);
            }
            catch(System.Web.Services.Protocols.SoapException ex) {
                if(ex.Code.Name.Equals("BelegWSException")) {
                    this.handleWSException(ex.Detail.InnerText);
                }
                else {
                    throw new BEDIHttpException(ex.Message);
                }
            }
            catch(Exception ex) {
                throw new BEDIHttpException("RemoteException: " + ex.Message);
            }
            return ret;
        }
        public Boolean setBelegInfo(String berater, String mandant, TOWSBeleg[] toBelege) {
            Boolean ret = false;
            try {
                this.Init();
                ret = this.ws.setBeleg(berater, mandant, toBelege);
            }
            catch(WebException ex) {
                if((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.ProxyAuthenticationRequired) {
                    try {
                        if(this.ws.Proxy != null) {
                            this.ws.Proxy.Credentials = new NetworkCredential(this.User, this.Password);
                        }
                        return this.ws.setBeleg(berater, mandant, toBelege);
                    }
                    catch(Exception e) {
                        this.User = "";
                        this.Password = "";
                        throw e;
                    }
                }
                throw new BEDIHttpException("Exception: " + ex.Message);
            }
            catch(System.Web.Services.Protocols.SoapException ex) {
                if(ex.Code.Name.Equals("BelegWSException")) {
                    this.handleWSException(ex.Detail.InnerText);
                }
                else {
                    throw new BEDIHttpException(ex.Message);
                }
            }
            catch(Exception ex) {
                throw new BEDIHttpException("RemoteException: " + ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// Parses a fault detail of the form "code,text". For example, "12,some text" throws "some
        /// text Fehlercode: 12", while "0,some text" returns without throwing. "x,some text" fails
        /// Int32.Parse and throws the whole detail. A detail with no comma, or one starting with a
        /// comma, also throws the whole detail.
        /// </summary>
        private void handleWSException(String errText) {
            try {
                Int32 commaIndex = errText.IndexOf(",");
                if(commaIndex > 0) {
                    Int32 code = Int32.Parse(errText.Substring(0, commaIndex));
                    if(code != 0) {
                        throw new BEDIHttpException(errText.Substring(commaIndex + 1) + " Fehlercode: " + code);
                    }
                }
                else {
                    throw new BEDIHttpException(errText);
                }
            }
            catch(BEDIHttpException e) {
                // Rethrown directly so the general catch below does not wrap it a second time and
                // log it again.
                throw e;
            }
            catch(Exception) {
                throw new BEDIHttpException(errText);
            }
        }
        /// <summary>
        /// Returns true when Init(proxy, usr, pw) completes, including when the instance was
        /// already initialized and Init returns at once. Any exception from redirect resolution or
        /// certificate lookup yields false.
        /// </summary>
        public Boolean checkProxy(String proxy, String usr, String pw) {
            try {
                this.Init(proxy, usr, pw);
                return true;
            }
            catch(Exception) {
                return false;
            }
        }
        public Boolean checkVersion(String version) {
            Boolean ret = false;
            try {
                this.Init();
                ServicePointManager.ServerCertificateValidationCallback = (obj, certificate, chain, errors) => errors == SslPolicyErrors.None;
                // Asks the service about the fixed name beleglinkpruefung with the caller's
                // version string and returns its boolean answer.
                ret = this.ws.checkDllVersion("beleglinkpruefung", version);
            }
            catch(WebException e) when((e.Response as HttpWebResponse)?.StatusCode != HttpStatusCode.ProxyAuthenticationRequired) {
                // A WebException other than 407 leaves this method unwrapped, while the other
                // calls wrap it.
                throw e;
            }
            catch(WebException ex) {
                if((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.ProxyAuthenticationRequired) {
                    try {
                        if(this.ws.Proxy != null) {
                            this.ws.Proxy.Credentials = new NetworkCredential(this.User, this.Password);
                        }
                        return this.ws.checkDllVersion("beleglinkpruefung", version);
                    }
                    catch(Exception e) {
                        this.User = "";
                        this.Password = "";
                        throw e;
                    }
                }

                throw new BEDIHttpException("Exception: " + ex.Message);
            }
            catch(System.Web.Services.Protocols.SoapException ex) {
                if(ex.Code.Name.Equals("BelegWSException")) {
                    this.handleWSException(ex.Detail.InnerText);
                }
                else {
                    throw new BEDIHttpException(ex.Message);
                }
            }
            catch(Exception ex) {
                throw new BEDIHttpException("RemoteException: " + ex.Message);
            }
            return ret;
        }
    }
}
