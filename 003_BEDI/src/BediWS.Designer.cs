using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

// 
// Dieser Quellcode wurde automatisch generiert von Microsoft.VSDesigner, Version 2.0.50727.3038.
// 
#pragma warning disable 1591

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="IbwWSServiceImpServiceSoapBinding", Namespace="http://ws.beleg.torderel.de")]
public class IbwWSServiceImpService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://ws.beleg.torderel.de", ResponseNamespace="http://ws.beleg.torderel.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute("beleg", IsNullable=true)]
    public TOBelegMandant[] getBelegMandanten() {
        object[] results = this.Invoke("getBelegMandanten", new object[0]);
        return ((TOBelegMandant[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetBelegMandanten(System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getBelegMandanten", new object[0], callback, asyncState);
    }
    
    /// <remarks/>
    [return: System.Xml.Serialization.XmlArrayItemAttribute("beleg", IsNullable=true)]
    public TOBelegMandant[] EndgetBelegMandanten(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((TOBelegMandant[])(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://ws.beleg.torderel.de", ResponseNamespace="http://ws.beleg.torderel.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute("belegTyp", IsNullable=true)]
    public string[] getBelegTypen(string berater, string mandant) {
        object[] results = this.Invoke("getBelegTypen", new object[] {
                    berater,
                    mandant});
        return ((string[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetBelegTypen(string berater, string mandant, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getBelegTypen", new object[] {
                    berater,
                    mandant}, callback, asyncState);
    }
    
    /// <remarks/>
    [return: System.Xml.Serialization.XmlArrayItemAttribute("belegTyp", IsNullable=true)]
    public string[] EndgetBelegTypen(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string[])(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://ws.beleg.torderel.de", ResponseNamespace="http://ws.beleg.torderel.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute("guid", IsNullable=true)]
    public string[] getNichtvorhandeneBelegIds(string berater, string mandant, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=true)] string[] guids) {
        object[] results = this.Invoke("getNichtvorhandeneBelegIds", new object[] {
                    berater,
                    mandant,
                    guids});
        return ((string[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetNichtvorhandeneBelegIds(string berater, string mandant, string[] guids, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getNichtvorhandeneBelegIds", new object[] {
                    berater,
                    mandant,
                    guids}, callback, asyncState);
    }
    
    /// <remarks/>
    [return: System.Xml.Serialization.XmlArrayItemAttribute("guid", IsNullable=true)]
    public string[] EndgetNichtvorhandeneBelegIds(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string[])(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://ws.beleg.torderel.de", ResponseNamespace="http://ws.beleg.torderel.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public TOWSPruefErgebnis checkGebuchteBelege(string berater, string mandant, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=true)] string[] guids) {
        object[] results = this.Invoke("checkGebuchteBelege", new object[] {
                    berater,
                    mandant,
                    guids});
        return ((TOWSPruefErgebnis)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegincheckGebuchteBelege(string berater, string mandant, string[] guids, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("checkGebuchteBelege", new object[] {
                    berater,
                    mandant,
                    guids}, callback, asyncState);
    }
    
    /// <remarks/>
    public TOWSPruefErgebnis EndcheckGebuchteBelege(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((TOWSPruefErgebnis)(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://ws.beleg.torderel.de", ResponseNamespace="http://ws.beleg.torderel.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute("beleg", IsNullable=true)]
    public TOWSBeleg[] getBeleg(string berater, string mandant, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=true)] string[] guids) {
        object[] results = this.Invoke("getBeleg", new object[] {
                    berater,
                    mandant,
                    guids});
        return ((TOWSBeleg[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetBeleg(string berater, string mandant, string[] guids, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getBeleg", new object[] {
                    berater,
                    mandant,
                    guids}, callback, asyncState);
    }
    
    /// <remarks/>
    [return: System.Xml.Serialization.XmlArrayItemAttribute("beleg", IsNullable=true)]
    public TOWSBeleg[] EndgetBeleg(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((TOWSBeleg[])(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://ws.beleg.torderel.de", ResponseNamespace="http://ws.beleg.torderel.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public bool setBeleg(string berater, string mandant, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=true)] TOWSBeleg[] belegArray) {
        object[] results = this.Invoke("setBeleg", new object[] {
                    berater,
                    mandant,
                    belegArray});
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSoBEDIBeleg(string berater, string mandant, string[] guids, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("setBeleg", new object[] {
                    berater,
                    mandant,
                    guids}, callback, asyncState);
    }
    
    /// <remarks/>
    public bool EndsetBeleg(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://ws.beleg.torderel.de", ResponseNamespace="http://ws.beleg.torderel.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public bool checkDllVersion(string dllName, string version) {
        object[] results = this.Invoke("checkDllVersion", new object[] {
                    dllName,
                    version});
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegincheckDllVersion(string dllName, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("checkDllVersion", new object[] {
                    dllName,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public bool EndcheckDllVersion(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://ws.beleg.torderel.de", ResponseNamespace="http://ws.beleg.torderel.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string getDllVersion(string functionName) {
        object[] results = this.Invoke("getDllVersion", new object[] {
                    functionName});
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetDllVersion(string functionName, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getDllVersion", new object[] {
                    functionName}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndgetDllVersion(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://ws.beleg.torderel.de", ResponseNamespace="http://ws.beleg.torderel.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string getImportProtokoll(string guid) {
        object[] results = this.Invoke("getImportProtokoll", new object[] {
                    guid});
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetImportProtokoll(string guid, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getImportProtokoll", new object[] {
                    guid}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndgetImportProtokoll(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://ws.beleg.torderel.de", ResponseNamespace="http://ws.beleg.torderel.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string getAblageStruktur(string berater, string mandant, string art) {
        object[] results = this.Invoke("getAblageStruktur", new object[] {
                    berater,
                    mandant,
                    art});
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAblageStruktur(string berater, string mandant, string art, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAblageStruktur", new object[] {
                    berater,
                    mandant,
                    art}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndgetAblageStruktur(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://ws.beleg.torderel.de", ResponseNamespace="http://ws.beleg.torderel.de", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string execute(string cmd) {
        object[] results = this.Invoke("execute", new object[] {
                    cmd});
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult Beginexecute(string cmd, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("execute", new object[] {
                    cmd}, callback, asyncState);
    }
    
    /// <remarks/>
    public string Endexecute(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void checkDllVersionCompletedEventHandler(object sender, checkDllVersionCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void checkGebuchteBelegeCompletedEventHandler(object sender, checkGebuchteBelegeCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void executeCompletedEventHandler(object sender, executeCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void getAblageStrukturCompletedEventHandler(object sender, getAblageStrukturCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void getBelegCompletedEventHandler(object sender, getBelegCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void getBelegMandantenCompletedEventHandler(object sender, getBelegMandantenCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void getBelegTypenCompletedEventHandler(object sender, getBelegTypenCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void getDllVersionCompletedEventHandler(object sender, getDllVersionCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void getImportProtokollCompletedEventHandler(object sender, getImportProtokollCompletedEventArgs e);

#pragma warning restore 1591
