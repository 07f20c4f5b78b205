using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Web.Services;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void getNichtvorhandeneBelegIdsCompletedEventHandler(object sender, getNichtvorhandeneBelegIdsCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void getTOBelegTypenCompletedEventHandler(object sender, getTOBelegTypenCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void getVersionInfoCompletedEventHandler(object sender, getVersionInfoCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void setBelegCompletedEventHandler(object sender, setBelegCompletedEventArgs e);
