/*
 * STAND-IN for the host's interop assembly TORDEREL.Interop.ANWKMPSRV (a COM server of the
 * accounting host that is not available here). It names the host's basis component, whose entry
 * the configuration database (stand-in Torderel.ConfigDB) holds.
 */
namespace TORDEREL.Interop.ANWKMPSRV
{
    public class KrwInfoClass
    {
        /// <summary>
        /// Component ID of the installed accounting host.
        /// </summary>
        public string BasisComponentID => "KRW00001";
    }
}
