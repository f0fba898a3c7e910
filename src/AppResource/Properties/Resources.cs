using System.Drawing;
using System.IO;

namespace Solredex.CC.AppResource.Properties
{
    /// <summary>
    /// 程序资源
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// 程序图标: AppResource/Logo.ico, a blank placeholder, embedded in the program.
        /// </summary>
        internal static Icon Logo
        {
            get
            {
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("Solredex.CC.AppResource.Logo.ico"))
                {
                    return new Icon(stream);
                }
            }
        }
    }
}
