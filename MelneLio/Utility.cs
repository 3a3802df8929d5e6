using System.Windows.Forms;
using System.IO;

namespace MelneLio
{
    class Utility
    {
        /// <summary>
        /// Retrieves the list of possible responses
        /// </summary>
        public static void errLoader()
        {
            // INITIAL VARIABLE DECLARATIONS
            string s = string.Empty;
            string message = string.Empty;

            int commaPosition = 0;
            int i = 0;
            // END DECLARATIONS

            // See if the file exists
            if (File.Exists(DCCAPI.mstrPath + "\\" + "errors.ini"))
            {
                // Variable for the file
                using (StreamReader objReader = new StreamReader(DCCAPI.mstrPath + "\\" + "errors.ini"))
                {
                    // Read the entire table
                    while (objReader.Peek() > 0)
                    {
                        s = objReader.ReadLine();
                        // Each line is "message,number", and commaPosition is one past the comma.
                        // A line with no comma makes the Substring calls below throw, and nothing
                        // here catches it.
                        commaPosition = s.IndexOf(',') + 1;
                        message = s.Substring(0, commaPosition - 1);
                        // For "Declined,51" the message is "Declined" and the index is 51.
                        i = int.Parse(s.Substring(commaPosition).Trim());
                        // A repeated number keeps the message from the later line. The number must be
                        // a valid index into arrErrorList.
                        DCCAPI.arrErrorList[i] = message;
                    }

                    // Close the file
                    objReader.Close();
                }
            }
        }

        /// <summary>
        /// Checks to verify the existence of a directory.
        /// </summary>
        /// <param name="sPath">The directory you wish to detect.</param>
        /// <returns>True or false based on the existence of a directory</returns>
        public static bool DirExists(string sPath)
        {
            return Directory.Exists(sPath);
        }

        /// <summary>
        /// Checks to verify a file exists
        /// </summary>
        /// <param name="lsFilename">Name of File</param>
        /// <returns>True or false based on the existence of the file</returns>
        public static bool FileExists(string lsFilename)
        {
            return File.Exists(lsFilename);
        }

       
        /// <summary>
        /// Loads the sorting table.
        /// </summary>
        /// <returns>The sorting table as a string (all parts must be in the same directory.</returns>
        public static string SortTblLoader()
        {
            // INITIAL VARIABLE DECLARATIONS
            string s = string.Empty;
            string sortString = string.Empty;
            // END DECLARATIONS

            // See if the file of the part is available
            if (File.Exists(DCCAPI.mstrPath + "\\" + "szSortTable.txt"))
            {
                StreamReader objReader = new StreamReader(DCCAPI.mstrPath + "\\" + "szSortTable.txt");

                // Read the entire table
                while (objReader.Peek() > 0)
                {
                    s = objReader.ReadLine();
                    // Lines are joined with no separator between them.
                    sortString += s;
                }

                // Close the file
                objReader.Close();

                // An empty file gives "", while a missing file gives the literal "error", which
                // callers must test for.
                return sortString;
            }
            else
            {
                // Problem
                return "error";
            }
        }

        /// <summary>
        /// Truncates or pads a string with nulls to a fixed length.
        /// </summary>
        /// <param name="value">string value to adjust</param>
        /// <param name="length">Length of the result</param>
        /// <returns>string value with padded nulls</returns>
        public static string FixedLength(string value, int length)
        {
            if (value == null) value = string.Empty;
            // Null counts as empty. ("ABCDE", 3) gives "ABC" and ("AB", 4) gives "AB\0\0".
            if (value.Length > length)
                value = value.Remove(length, value.Length - length);
            else
                value = value.PadRight(length, '\0');
            return value;
        }
    }
}
