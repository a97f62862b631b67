using System.IO;

namespace Zenvavan.TalvaVel.SetupRes
{
    /// <summary>
    /// Where setup puts the add-in's parts.
    /// </summary>
    public static class Res
    {
        /// <summary>
        /// The folder that setup installs the application into: the add-in's own folder.
        /// </summary>
        public static string AppFolder => Path.GetDirectoryName(typeof(Res).Assembly.Location);
    }
}
