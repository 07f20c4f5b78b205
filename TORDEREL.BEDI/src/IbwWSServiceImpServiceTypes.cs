/*
 * The wsdl types of IbwWSServiceImpService (namespace http://xml.torderel.de/ibwws2/v01/BEDI,
 * members unqualified like the operations' parameters) and the event arguments of its *Async
 * calls. TOBelegtyp, TOWSAblagestruktur and TOImportProtokoll belong to operations that nothing
 * calls; their members are not known and they stay empty.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

/// <summary>
/// XmlSerializer maps this class to the schema type of the same name in the namespace given in
/// XmlType; its three fields are written as child elements without a namespace, and IsNullable=true
/// writes a null field as an element with xsi:nil="true" instead of leaving it out.
/// </summary>
[XmlType(Namespace="http://xml.torderel.de/ibwws2/v01/BEDI")]
public class TOBelegMandant {
    [XmlElement(Form=XmlSchemaForm.Unqualified, IsNullable=true)]
    public string berater;
    [XmlElement(Form=XmlSchemaForm.Unqualified, IsNullable=true)]
    public string mandant;
    [XmlElement(Form=XmlSchemaForm.Unqualified, IsNullable=true)]
    public string name;
}

/// <summary>
/// Same element rules as TOBelegMandant: guid, belegtyp and status are plain strings, so the
/// serializer does no check on their content.
/// </summary>
[XmlType(Namespace="http://xml.torderel.de/ibwws2/v01/BEDI")]
public class TOWSBeleg {
    [XmlElement(Form=XmlSchemaForm.Unqualified, IsNullable=true)]
    public string guid;
    [XmlElement(Form=XmlSchemaForm.Unqualified, IsNullable=true)]
    public string belegtyp;
    [XmlElement(Form=XmlSchemaForm.Unqualified, IsNullable=true)]
    public string status;
}

[XmlType(Namespace="http://xml.torderel.de/ibwws2/v01/BEDI")]
public class TOWSPruefErgebnis {
    /// <summary>
    /// XmlArray puts the strings inside a wrapper element named after the field; with no
    /// ElementName on XmlArrayItem each entry is an element named string, and a null array is
    /// written as a nil wrapper element.
    /// </summary>
    [XmlArray(Form=XmlSchemaForm.Unqualified, IsNullable=true)]
    [XmlArrayItem(Form=XmlSchemaForm.Unqualified)]
    public string[] geloeschteGuids;
    [XmlArray(Form=XmlSchemaForm.Unqualified, IsNullable=true)]
    [XmlArrayItem(Form=XmlSchemaForm.Unqualified)]
    public string[] papierkorbGuids;
    [XmlArray(Form=XmlSchemaForm.Unqualified, IsNullable=true)]
    [XmlArrayItem(Form=XmlSchemaForm.Unqualified)]
    public string[] ungebuchteGuids;
}

/// <summary>
/// With no members, deserializing an element of this type yields an empty instance: the serializer
/// skips its child elements, as it does with any element it has no member for.
/// </summary>
[XmlType(Namespace="http://xml.torderel.de/ibwws2/v01/BEDI")]
public class TOBelegtyp {
}

[XmlType(Namespace="http://xml.torderel.de/ibwws2/v01/BEDI")]
public class TOWSAblagestruktur {
}

[XmlType(Namespace="http://xml.torderel.de/ibwws2/v01/BEDI")]
public class TOImportProtokoll {
}

/// <summary>
/// Pattern for all the CompletedEventArgs classes below: the caller passes the operation's result
/// values as results, and Result reads element 0 after RaiseExceptionIfNecessary.
/// </summary>
public class executeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    /// <summary>
    /// Only results[0] is read; the array is kept as passed, not copied.
    /// </summary>
    private object[] results;
    /// <summary>
    /// Internal, so instances are made only inside this assembly; exception, cancelled and
    /// userState go to AsyncCompletedEventArgs, which keeps them for Error, Cancelled and
    /// UserState.
    /// </summary>
    internal executeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    public string[] Result {
        get {
            // RaiseExceptionIfNecessary throws a TargetInvocationException wrapping Error when the
            // call failed and an InvalidOperationException when it was cancelled, so Error and
            // Cancelled are the things to check before reading Result.
            this.RaiseExceptionIfNecessary();
            return ((string[])(this.results[0]));
        }
    }
}

public class getBelegMandantenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal getBelegMandantenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// An array of TOBelegMandant; a null in results[0] passes through the cast as a null array.
    /// </summary>
    public TOBelegMandant[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((TOBelegMandant[])(this.results[0]));
        }
    }
}

public class getBelegCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal getBelegCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// Cast to TOWSBeleg[]; an element of another type in results[0] throws InvalidCastException
    /// here.
    /// </summary>
    public TOWSBeleg[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((TOWSBeleg[])(this.results[0]));
        }
    }
}

public class getBelegTypenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal getBelegTypenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// Same shape as executeCompletedEventArgs.Result: a string array taken from results[0].
    /// </summary>
    public string[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string[])(this.results[0]));
        }
    }
}

public class setBelegCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal setBelegCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// bool is a value type, so the cast unboxes: a null results[0] throws NullReferenceException
    /// instead of giving false.
    /// </summary>
    public bool Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((bool)(this.results[0]));
        }
    }
}

public class getNichtvorhandeneBelegIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal getNichtvorhandeneBelegIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// String array from results[0]; a null array comes back as null.
    /// </summary>
    public string[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string[])(this.results[0]));
        }
    }
}

public class checkGebuchteBelegeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal checkGebuchteBelegeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// A single TOWSPruefErgebnis, not an array; its three Guid lists can each be null, as
    /// IsNullable allows.
    /// </summary>
    public TOWSPruefErgebnis Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((TOWSPruefErgebnis)(this.results[0]));
        }
    }
}

public class getTOBelegTypenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal getTOBelegTypenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// Elements are empty TOBelegtyp instances, so only the array's length carries information.
    /// </summary>
    public TOBelegtyp[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((TOBelegtyp[])(this.results[0]));
        }
    }
}

public class getAblageStrukturCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal getAblageStrukturCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// As with TOBelegtyp, the TOWSAblagestruktur elements carry no data.
    /// </summary>
    public TOWSAblagestruktur[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((TOWSAblagestruktur[])(this.results[0]));
        }
    }
}

public class getDllVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal getDllVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// String array from results[0], read the same way as the other string[] results.
    /// </summary>
    public string[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string[])(this.results[0]));
        }
    }
}

public class checkDllVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal checkDllVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// Unboxes to bool like setBeleg's Result, with the same NullReferenceException on a null
    /// value.
    /// </summary>
    public bool Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((bool)(this.results[0]));
        }
    }
}

public class getImportProtokollCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal getImportProtokollCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// A single empty TOImportProtokoll; a null results[0] gives null.
    /// </summary>
    public TOImportProtokoll Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((TOImportProtokoll)(this.results[0]));
        }
    }
}

public class getVersionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal getVersionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    /// <summary>
    /// A single string rather than an array, unlike the other string results in this file.
    /// </summary>
    public string Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[0]));
        }
    }
}
