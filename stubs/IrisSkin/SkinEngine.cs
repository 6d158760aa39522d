// Stand-in for Sunisoft.IrisSkin.SkinEngine (the IrisSkin skin engine DLL), written for this
// build because the library is not available here. It keeps the settings the forms give it and
// draws nothing, so the forms keep the normal Windows Forms look.
using System.ComponentModel;

namespace Sunisoft.IrisSkin
{
    /// <summary>
    /// Skin engine component placed on the main forms by their designers.
    /// </summary>
    public class SkinEngine : Component
    {
        /// <summary>
        /// The owner is the form the engine would skin; nothing is done with it.
        /// </summary>
        public SkinEngine(Component owner)
        {
        }

        /// <summary>
        /// Path of the .ssk skin file. Kept only; no skin is applied.
        /// </summary>
        public string SkinFile { get; set; }

        /// <summary>
        /// Licence serial number. Kept only.
        /// </summary>
        public string SerialNumber { get; set; }
    }
}
