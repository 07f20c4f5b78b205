/*
 * COM surface of the Buchungssatz-Anzeige control: the default interface a host calls, the event
 * source it listens to and the delegates of the control's five events.
 */
using System;
using System.Runtime.InteropServices;

namespace Beleginfo
{
    #region Delegates

    public delegate void InitializedDelegate(int iError, string sText);
    public delegate void TerminatedDelegate(int iError, string sText);
    public delegate void BelegInfoDelegate(string guid, bool status, string sText);
    public delegate void BelegInfoErrorDelegate(int iError, string sText);
    public delegate void BelegInfoChangedDelegate(string lastGuid, int anzahlBuchungen);

    #endregion

    /// <summary>
    /// Default interface of COMControl: the methods it implements explicitly and the properties
    /// a host sets before a call.
    /// </summary>
    [Guid("0F1C2D3E-4B5A-4C6D-8E7F-90A1B2C3D4E5"),
     InterfaceType(ComInterfaceType.InterfaceIsDual),
     ComVisible(true)]
    public interface ICOMControlInterface
    {
        [DispId(1)]
        string getVersion();
        [DispId(2)]
        bool isInit();
        [DispId(3)]
        void Terminate();
        [DispId(4)]
        string DoGuidInfo(string guid, string datum);
        [DispId(5)]
        void check(string guids, string dates, string startGuid);
        [DispId(6)]
        string getNotFoundGuids(string guids, string dates, bool deviceChangeRequired);
        [DispId(7)]
        bool isTracing { get; set; }
        [DispId(8)]
        string strTraceFilename { get; set; }
        [DispId(9)]
        string Berater { get; set; }
        [DispId(10)]
        string Mandant { get; set; }
        [DispId(11)]
        string ExtentX { get; set; }
        [DispId(12)]
        string ExtentY { get; set; }
        [DispId(13)]
        string BasisUrl { get; set; }
        [DispId(14)]
        string Server { get; set; }
    }

    /// <summary>
    /// Event source of COMControl; COM connects each method to the public event of the same name.
    /// </summary>
    [Guid("1A2B3C4D-5E6F-4A7B-8C9D-0E1F2A3B4C5D"),
     InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
     ComVisible(true)]
    public interface ICOMControlEvent
    {
        [DispId(1)]
        void EventInitialized(int iError, string sText);
        [DispId(2)]
        void EventTerminated(int iError, string sText);
        [DispId(3)]
        void EventBelegInfo(string guid, bool status, string sText);
        [DispId(4)]
        void EventBelegInfoError(int iError, string sText);
        [DispId(5)]
        void EventBelegInfoChanged(string lastGuid, int anzahlBuchungen);
    }
}
