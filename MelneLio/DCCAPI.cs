using System.IO;

namespace MelneLio
{
    public class DCCAPI
    {
        /// <summary>
        /// Folder of the library's data files (errors.ini, szSortTable.txt): the folder of this assembly.
        /// </summary>
        public static string mstrPath = Path.GetDirectoryName(typeof(DCCAPI).Assembly.Location);

        /// <summary>
        /// Response messages indexed by response number, filled from errors.ini.
        /// </summary>
        public static string[] arrErrorList = new string[1000];

        static DCCAPI()
        {
            // Load the list of possible responses when it is first used
            Utility.errLoader();
        }
    }
}
