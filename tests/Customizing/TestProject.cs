/*
 * Derives from CrwProject with a fixed component name and exposes the start parameter's optional
 * trailing value for assertions.
 */
using TORDEREL.Customizing;

namespace Tests.Customizing
{
    /// <summary>
    /// Minimal CrwProject for the tests.
    /// </summary>
    internal class TestProject : CrwProject
    {
        public TestProject(string inKompID, string sParameter) : base(inKompID, sParameter)
        {
        }

        protected override string Komp_Name()
        {
            return "Test";
        }

        /// <summary>
        /// Exposes the protected _Parameter field, the fifth value of the start parameter or an
        /// empty string.
        /// </summary>
        public string Parameter => _Parameter;
    }
}
