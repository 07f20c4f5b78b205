using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="IbwWSServiceImpSoapBinding", Namespace="http://xml.torderel.de/ibwws2/v01/BEDI")]
public class IbwWSServiceImpService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback executeOperationCompleted;
    
    private System.Threading.SendOrPostCallback getBelegMandantenOperationCompleted;
    
    private System.Threading.SendOrPostCallback getBelegOperationCompleted;
    
    private System.Threading.SendOrPostCallback getBelegTypenOperationCompleted;
    
    private System.Threading.SendOrPostCallback setBelegOperationCompleted;
    
    private System.Threading.SendOrPostCallback getNichtvorhandeneBelegIdsOperationCompleted;
    
    private System.Threading.SendOrPostCallback checkGebuchteBelegeOperationCompleted;
    
    private System.Threading.SendOrPostCallback getTOBelegTypenOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAblageStrukturOperationCompleted;
    
    private System.Threading.SendOrPostCallback getDllVersionOperationCompleted;
    
    private System.Threading.SendOrPostCallback checkDllVersionOperationCompleted;
    
    private System.Threading.SendOrPostCallback getImportProtokollOperationCompleted;
    
    private System.Threading.SendOrPostCallback getVersionInfoOperationCompleted;

    public IbwWSServiceImpService()
    {
        this.Url = "http://www.secure.torderel.de:80/ibwWS2/services/IbwWSService";
    }

    public event executeCompletedEventHandler executeCompleted;

    public event getBelegMandantenCompletedEventHandler getBelegMandantenCompleted;

    public event getBelegCompletedEventHandler getBelegCompleted;

    public event getBelegTypenCompletedEventHandler getBelegTypenCompleted;

    public event setBelegCompletedEventHandler setBelegCompleted;

    public event getNichtvorhandeneBelegIdsCompletedEventHandler getNichtvorhandeneBelegIdsCompleted;

    public event checkGebuchteBelegeCompletedEventHandler checkGebuchteBelegeCompleted;

    public event getTOBelegTypenCompletedEventHandler getTOBelegTypenCompleted;

    public event getAblageStrukturCompletedEventHandler getAblageStrukturCompleted;

    public event getDllVersionCompletedEventHandler getDllVersionCompleted;

    public event checkDllVersionCompletedEventHandler checkDllVersionCompleted;

    public event getImportProtokollCompletedEventHandler getImportProtokollCompleted;

    public event getVersionInfoCompletedEventHandler getVersionInfoCompleted;

    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("execute", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute("executeReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string[] execute([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int funktion, [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string[] @params) {
        object[] results = this.Invoke("execute", new object[] {
                    funktion,
                    @params});
        return ((string[])(results[0]));
    }
    
    public System.IAsyncResult Beginexecute(int funktion, string[] @params, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("execute", new object[] {
                    funktion,
                    @params}, callback, asyncState);
    }
    
    public string[] Endexecute(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string[])(results[0]));
    }
    
    public void executeAsync(int funktion, string[] @params) {
        this.executeAsync(funktion, @params, null);
    }
    
    public void executeAsync(int funktion, string[] @params, object userState) {
        if ((this.executeOperationCompleted == null)) {
            this.executeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexecuteOperationCompleted);
        }
        this.InvokeAsync("execute", new object[] {
                    funktion,
                    @params}, this.executeOperationCompleted, userState);
    }
    
    private void OnexecuteOperationCompleted(object arg) {
        if ((this.executeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.executeCompleted(this, new executeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getBelegMandanten", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute("getBelegMandantenReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public TOBelegMandant[] getBelegMandanten() {
        object[] results = this.Invoke("getBelegMandanten", new object[0]);
        return ((TOBelegMandant[])(results[0]));
    }
    
    public System.IAsyncResult BegingetBelegMandanten(System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getBelegMandanten", new object[0], callback, asyncState);
    }
    
    public TOBelegMandant[] EndgetBelegMandanten(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((TOBelegMandant[])(results[0]));
    }
    
    public void getBelegMandantenAsync() {
        this.getBelegMandantenAsync(null);
    }
    
    public void getBelegMandantenAsync(object userState) {
        if ((this.getBelegMandantenOperationCompleted == null)) {
            this.getBelegMandantenOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBelegMandantenOperationCompleted);
        }
        this.InvokeAsync("getBelegMandanten", new object[0], this.getBelegMandantenOperationCompleted, userState);
    }
    
    private void OngetBelegMandantenOperationCompleted(object arg) {
        if ((this.getBelegMandantenCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getBelegMandantenCompleted(this, new getBelegMandantenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getBeleg", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute("getBelegReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public TOWSBeleg[] getBeleg([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string berater, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string mandant, [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string[] guids) {
        object[] results = this.Invoke("getBeleg", new object[] {
                    berater,
                    mandant,
                    guids});
        return ((TOWSBeleg[])(results[0]));
    }
    
    public System.IAsyncResult BegingetBeleg(string berater, string mandant, string[] guids, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getBeleg", new object[] {
                    berater,
                    mandant,
                    guids}, callback, asyncState);
    }
    
    public TOWSBeleg[] EndgetBeleg(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((TOWSBeleg[])(results[0]));
    }
    
    public void getBelegAsync(string berater, string mandant, string[] guids) {
        this.getBelegAsync(berater, mandant, guids, null);
    }
    
    public void getBelegAsync(string berater, string mandant, string[] guids, object userState) {
        if ((this.getBelegOperationCompleted == null)) {
            this.getBelegOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBelegOperationCompleted);
        }
        this.InvokeAsync("getBeleg", new object[] {
                    berater,
                    mandant,
                    guids}, this.getBelegOperationCompleted, userState);
    }
    
    private void OngetBelegOperationCompleted(object arg) {
        if ((this.getBelegCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getBelegCompleted(this, new getBelegCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getBelegTypen", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute("getBelegTypenReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string[] getBelegTypen([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string berater, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string mandant) {
        object[] results = this.Invoke("getBelegTypen", new object[] {
                    berater,
                    mandant});
        return ((string[])(results[0]));
    }
    
    public System.IAsyncResult BegingetBelegTypen(string berater, string mandant, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getBelegTypen", new object[] {
                    berater,
                    mandant}, callback, asyncState);
    }
    
    public string[] EndgetBelegTypen(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string[])(results[0]));
    }
    
    public void getBelegTypenAsync(string berater, string mandant) {
        this.getBelegTypenAsync(berater, mandant, null);
    }
    
    public void getBelegTypenAsync(string berater, string mandant, object userState) {
        if ((this.getBelegTypenOperationCompleted == null)) {
            this.getBelegTypenOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBelegTypenOperationCompleted);
        }
        this.InvokeAsync("getBelegTypen", new object[] {
                    berater,
                    mandant}, this.getBelegTypenOperationCompleted, userState);
    }
    
    private void OngetBelegTypenOperationCompleted(object arg) {
        if ((this.getBelegTypenCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getBelegTypenCompleted(this, new getBelegTypenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("setBeleg", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("setBelegReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool setBeleg([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string berater, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string mandant, [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] TOWSBeleg[] beleg) {
        object[] results = this.Invoke("setBeleg", new object[] {
                    berater,
                    mandant,
                    beleg});
        return ((bool)(results[0]));
    }
    
    public System.IAsyncResult BeginsetBeleg(string berater, string mandant, TOWSBeleg[] beleg, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("setBeleg", new object[] {
                    berater,
                    mandant,
                    beleg}, callback, asyncState);
    }
    
    public bool EndsetBeleg(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
    
    public void setBelegAsync(string berater, string mandant, TOWSBeleg[] beleg) {
        this.setBelegAsync(berater, mandant, beleg, null);
    }
    
    public void setBelegAsync(string berater, string mandant, TOWSBeleg[] beleg, object userState) {
        if ((this.setBelegOperationCompleted == null)) {
            this.setBelegOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetBelegOperationCompleted);
        }
        this.InvokeAsync("setBeleg", new object[] {
                    berater,
                    mandant,
                    beleg}, this.setBelegOperationCompleted, userState);
    }
    
    private void OnsetBelegOperationCompleted(object arg) {
        if ((this.setBelegCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.setBelegCompleted(this, new setBelegCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getNichtvorhandeneBelegIds", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute("getNichtvorhandeneBelegIdsReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string[] getNichtvorhandeneBelegIds([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string berater, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string mandant, [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string[] guids) {
        object[] results = this.Invoke("getNichtvorhandeneBelegIds", new object[] {
                    berater,
                    mandant,
                    guids});
        return ((string[])(results[0]));
    }
    
    public System.IAsyncResult BegingetNichtvorhandeneBelegIds(string berater, string mandant, string[] guids, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getNichtvorhandeneBelegIds", new object[] {
                    berater,
                    mandant,
                    guids}, callback, asyncState);
    }
    
    public string[] EndgetNichtvorhandeneBelegIds(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string[])(results[0]));
    }
    
    public void getNichtvorhandeneBelegIdsAsync(string berater, string mandant, string[] guids) {
        this.getNichtvorhandeneBelegIdsAsync(berater, mandant, guids, null);
    }
    
    public void getNichtvorhandeneBelegIdsAsync(string berater, string mandant, string[] guids, object userState) {
        if ((this.getNichtvorhandeneBelegIdsOperationCompleted == null)) {
            this.getNichtvorhandeneBelegIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetNichtvorhandeneBelegIdsOperationCompleted);
        }
        this.InvokeAsync("getNichtvorhandeneBelegIds", new object[] {
                    berater,
                    mandant,
                    guids}, this.getNichtvorhandeneBelegIdsOperationCompleted, userState);
    }
    
    private void OngetNichtvorhandeneBelegIdsOperationCompleted(object arg) {
        if ((this.getNichtvorhandeneBelegIdsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getNichtvorhandeneBelegIdsCompleted(this, new getNichtvorhandeneBelegIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("checkGebuchteBelege", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("checkGebuchteBelegeReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public TOWSPruefErgebnis checkGebuchteBelege([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string berater, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string mandant, [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string[] gebuchteGuids) {
        object[] results = this.Invoke("checkGebuchteBelege", new object[] {
                    berater,
                    mandant,
                    gebuchteGuids});
        return ((TOWSPruefErgebnis)(results[0]));
    }
    
    public System.IAsyncResult BegincheckGebuchteBelege(string berater, string mandant, string[] gebuchteGuids, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("checkGebuchteBelege", new object[] {
                    berater,
                    mandant,
                    gebuchteGuids}, callback, asyncState);
    }
    
    public TOWSPruefErgebnis EndcheckGebuchteBelege(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((TOWSPruefErgebnis)(results[0]));
    }
    
    public void checkGebuchteBelegeAsync(string berater, string mandant, string[] gebuchteGuids) {
        this.checkGebuchteBelegeAsync(berater, mandant, gebuchteGuids, null);
    }
    
    public void checkGebuchteBelegeAsync(string berater, string mandant, string[] gebuchteGuids, object userState) {
        if ((this.checkGebuchteBelegeOperationCompleted == null)) {
            this.checkGebuchteBelegeOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckGebuchteBelegeOperationCompleted);
        }
        this.InvokeAsync("checkGebuchteBelege", new object[] {
                    berater,
                    mandant,
                    gebuchteGuids}, this.checkGebuchteBelegeOperationCompleted, userState);
    }
    
    private void OncheckGebuchteBelegeOperationCompleted(object arg) {
        if ((this.checkGebuchteBelegeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.checkGebuchteBelegeCompleted(this, new checkGebuchteBelegeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getTOBelegTypen", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute("getTOBelegTypenReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public TOBelegtyp[] getTOBelegTypen([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string berater, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string mandant) {
        object[] results = this.Invoke("getTOBelegTypen", new object[] {
                    berater,
                    mandant});
        return ((TOBelegtyp[])(results[0]));
    }
    
    public System.IAsyncResult BegingetTOBelegTypen(string berater, string mandant, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getTOBelegTypen", new object[] {
                    berater,
                    mandant}, callback, asyncState);
    }
    
    public TOBelegtyp[] EndgetTOBelegTypen(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((TOBelegtyp[])(results[0]));
    }
    
    public void getTOBelegTypenAsync(string berater, string mandant) {
        this.getTOBelegTypenAsync(berater, mandant, null);
    }
    
    public void getTOBelegTypenAsync(string berater, string mandant, object userState) {
        if ((this.getTOBelegTypenOperationCompleted == null)) {
            this.getTOBelegTypenOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTOBelegTypenOperationCompleted);
        }
        this.InvokeAsync("getTOBelegTypen", new object[] {
                    berater,
                    mandant}, this.getTOBelegTypenOperationCompleted, userState);
    }
    
    private void OngetTOBelegTypenOperationCompleted(object arg) {
        if ((this.getTOBelegTypenCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getTOBelegTypenCompleted(this, new getTOBelegTypenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getAblageStruktur", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute("getAblageStrukturReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public TOWSAblagestruktur[] getAblageStruktur([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string berater, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string mandant) {
        object[] results = this.Invoke("getAblageStruktur", new object[] {
                    berater,
                    mandant});
        return ((TOWSAblagestruktur[])(results[0]));
    }
    
    public System.IAsyncResult BegingetAblageStruktur(string berater, string mandant, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAblageStruktur", new object[] {
                    berater,
                    mandant}, callback, asyncState);
    }
    
    public TOWSAblagestruktur[] EndgetAblageStruktur(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((TOWSAblagestruktur[])(results[0]));
    }
    
    public void getAblageStrukturAsync(string berater, string mandant) {
        this.getAblageStrukturAsync(berater, mandant, null);
    }
    
    public void getAblageStrukturAsync(string berater, string mandant, object userState) {
        if ((this.getAblageStrukturOperationCompleted == null)) {
            this.getAblageStrukturOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAblageStrukturOperationCompleted);
        }
        this.InvokeAsync("getAblageStruktur", new object[] {
                    berater,
                    mandant}, this.getAblageStrukturOperationCompleted, userState);
    }
    
    private void OngetAblageStrukturOperationCompleted(object arg) {
        if ((this.getAblageStrukturCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAblageStrukturCompleted(this, new getAblageStrukturCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getDllVersion", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute("getDllVersionReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string[] getDllVersion([System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string[] dllName) {
        object[] results = this.Invoke("getDllVersion", new object[] {
                    dllName});
        return ((string[])(results[0]));
    }
    
    public System.IAsyncResult BegingetDllVersion(string[] dllName, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getDllVersion", new object[] {
                    dllName}, callback, asyncState);
    }
    
    public string[] EndgetDllVersion(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string[])(results[0]));
    }
    
    public void getDllVersionAsync(string[] dllName) {
        this.getDllVersionAsync(dllName, null);
    }
    
    public void getDllVersionAsync(string[] dllName, object userState) {
        if ((this.getDllVersionOperationCompleted == null)) {
            this.getDllVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDllVersionOperationCompleted);
        }
        this.InvokeAsync("getDllVersion", new object[] {
                    dllName}, this.getDllVersionOperationCompleted, userState);
    }
    
    private void OngetDllVersionOperationCompleted(object arg) {
        if ((this.getDllVersionCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getDllVersionCompleted(this, new getDllVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("checkDllVersion", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("checkDllVersionReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool checkDllVersion([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string dllName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string verionsID) {
        object[] results = this.Invoke("checkDllVersion", new object[] {
                    dllName,
                    verionsID});
        return ((bool)(results[0]));
    }
    
    public System.IAsyncResult BegincheckDllVersion(string dllName, string verionsID, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("checkDllVersion", new object[] {
                    dllName,
                    verionsID}, callback, asyncState);
    }
    
    public bool EndcheckDllVersion(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
    
    public void checkDllVersionAsync(string dllName, string verionsID) {
        this.checkDllVersionAsync(dllName, verionsID, null);
    }
    
    public void checkDllVersionAsync(string dllName, string verionsID, object userState) {
        if ((this.checkDllVersionOperationCompleted == null)) {
            this.checkDllVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckDllVersionOperationCompleted);
        }
        this.InvokeAsync("checkDllVersion", new object[] {
                    dllName,
                    verionsID}, this.checkDllVersionOperationCompleted, userState);
    }
    
    private void OncheckDllVersionOperationCompleted(object arg) {
        if ((this.checkDllVersionCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.checkDllVersionCompleted(this, new checkDllVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getImportProtokoll", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("getImportProtokollReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public TOImportProtokoll getImportProtokoll([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string berater, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string mandant, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string auftragsID, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] bool mitProtokollSaetze) {
        object[] results = this.Invoke("getImportProtokoll", new object[] {
                    berater,
                    mandant,
                    auftragsID,
                    mitProtokollSaetze});
        return ((TOImportProtokoll)(results[0]));
    }
    
    public System.IAsyncResult BegingetImportProtokoll(string berater, string mandant, string auftragsID, bool mitProtokollSaetze, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getImportProtokoll", new object[] {
                    berater,
                    mandant,
                    auftragsID,
                    mitProtokollSaetze}, callback, asyncState);
    }
    
    public TOImportProtokoll EndgetImportProtokoll(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((TOImportProtokoll)(results[0]));
    }
    
    public void getImportProtokollAsync(string berater, string mandant, string auftragsID, bool mitProtokollSaetze) {
        this.getImportProtokollAsync(berater, mandant, auftragsID, mitProtokollSaetze, null);
    }
    
    public void getImportProtokollAsync(string berater, string mandant, string auftragsID, bool mitProtokollSaetze, object userState) {
        if ((this.getImportProtokollOperationCompleted == null)) {
            this.getImportProtokollOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetImportProtokollOperationCompleted);
        }
        this.InvokeAsync("getImportProtokoll", new object[] {
                    berater,
                    mandant,
                    auftragsID,
                    mitProtokollSaetze}, this.getImportProtokollOperationCompleted, userState);
    }
    
    private void OngetImportProtokollOperationCompleted(object arg) {
        if ((this.getImportProtokollCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getImportProtokollCompleted(this, new getImportProtokollCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getVersionInfo", RequestNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", ResponseNamespace="http://xml.torderel.de/ibwws2/v01/BEDI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("getVersionInfoReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public string getVersionInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string berater, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string mandant, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int typ, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string oldVersionID) {
        object[] results = this.Invoke("getVersionInfo", new object[] {
                    berater,
                    mandant,
                    typ,
                    oldVersionID});
        return ((string)(results[0]));
    }
    
    public System.IAsyncResult BegingetVersionInfo(string berater, string mandant, int typ, string oldVersionID, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getVersionInfo", new object[] {
                    berater,
                    mandant,
                    typ,
                    oldVersionID}, callback, asyncState);
    }
    
    public string EndgetVersionInfo(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    public void getVersionInfoAsync(string berater, string mandant, int typ, string oldVersionID) {
        this.getVersionInfoAsync(berater, mandant, typ, oldVersionID, null);
    }
    
    public void getVersionInfoAsync(string berater, string mandant, int typ, string oldVersionID, object userState) {
        if ((this.getVersionInfoOperationCompleted == null)) {
            this.getVersionInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetVersionInfoOperationCompleted);
        }
        this.InvokeAsync("getVersionInfo", new object[] {
                    berater,
                    mandant,
                    typ,
                    oldVersionID}, this.getVersionInfoOperationCompleted, userState);
    }
    
    private void OngetVersionInfoOperationCompleted(object arg) {
        if ((this.getVersionInfoCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getVersionInfoCompleted(this, new getVersionInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}
