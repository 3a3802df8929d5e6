/*
 * Wraps native calls into two DLLs and adds helpers that read and write string values under
 * HKCU\Software\MelneLio, pull a tag's text out of an XML string by plain substring search, and
 * build a numeric trace number from the clock. The REG_ fields hold the value names passed to the
 * registry helpers. The helpers catch every exception and return false, an empty string or nothing
 * instead.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MelneLio
{
    public class AldetoLibrary
    {
        /// <summary>
        /// Each native entry point uses the cdecl convention and takes one ANSI string; the
        /// Ingenico ones also return one.
        /// </summary>
        [DllImport(@"Library\pwIngenico.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        public static extern string Ext_Ingenico_ProcessOnDemand(string param);

        [DllImport(@"Library\pwIngenico.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        public static extern string Ext_Ingenico_ProcessCardRead(string param);

        [DllImport(@"Library\pwIngenico.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        public static extern string Ext_Ingenico_PwCustom(string param);

        [DllImport(@"Library\pwCitrixVcCom.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Ext_CitrixVCCom_Service_Run(string param);


        //Registry Key
        public static string REG_USER_LEVEL = "userlevel";
        public static string REG_CITRIX_SERV = "activeServer";
        public static string REG_VPOS_SERV = "isVPOS";
        public static string REG_ALLOW_ZIP = "allowzip";
        public static string REG_EMV_FALLBACK = "isEmvfallback";
        public static string REG_ALLOW_ACH = "isACH";
        public static string REG_ALLOW_DEBIT = "isDebit";
        public static string REG_SERVICE_CONTROL = "serviceControl";
        public static string REG_PW_COM = "pwCom";
        public static string REG_ALLOW_CVV = "allowcvv";

        public static bool GetRegistryKey(string key) 
        {
            try
            {
                using (Microsoft.Win32.RegistryKey registry = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\MelneLio"))
                {
                    // If the subkey is missing, OpenSubKey gives null and this call throws, so the
                    // catch returns false; a missing value gives null, which is also false.
                    string callResult = (string)registry.GetValue(key);
                    // Only the exact string "1" counts as true.
                    return callResult == "1";
                }
            }
            catch 
            {
                return false;
            }
        }

        public static string GetRegistryKeyStr(string key) 
        {
            try
            {
                using (Microsoft.Win32.RegistryKey registry = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\MelneLio"))
                {
                    // A missing subkey yields "" through the catch, but a missing value returns
                    // null, so callers can get either.
                    return (string)registry.GetValue(key);
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// OpenSubKey does not create the key, so nothing is written until Software\MelneLio
        /// exists. Failures are ignored.
        /// </summary>
        public static void SetRegistryKey(string key, string value) 
        {
            try
            {
                using (Microsoft.Win32.RegistryKey registry = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\MelneLio", true))
                {
                    // A string value is stored as REG_SZ, which matches the string casts in the
                    // readers.
                    registry.SetValue(key, value);
                }
            }
            catch
            {
                
            }
        }

        public static string GetXmlValue(string xml, string tagName)
        {
            string value = "";            
            try
            {
                int pos = xml.IndexOf("<" + tagName + ">"); 

                int posEndTag = xml.IndexOf("</" + tagName + ">");
                // Only the exact form <tag> matches, so a tag with attributes returns "".
                if (pos >= 0 && posEndTag > pos)
                {
                    // The offset skips the opening tag itself, whose length is the tag name plus
                    // two. For "<a><id>42</id></a>" and tag "id", pos is 3 and the remainder is
                    // "42</id></a>".
                    value = xml.Substring(pos + 2 + tagName.Length);
                    // The end tag is searched for again because the earlier index counts from the
                    // start of the whole string. In the example it is 2, which gives "42".
                    posEndTag = value.IndexOf("</" + tagName + ">");
                    value = value.Substring(0, posEndTag);
                }
            }            
            catch
            {

            }
            return value;
        }

        public static string GenerateAldetoTraceNumber(int sequence)
        {
            string newTraceNumber = "";
            try
            {
                // Values over 99 wrap to 0 so the sequence stays two digits.
                sequence = sequence > 99 ? 0 : sequence;
                DateTime date = DateTime.Now;

                //Reduced day of year to its last digit
                string day = date.DayOfYear.ToString().PadLeft(3, '0').Substring(2);
                string time = date.ToString("HHmmss");
                string seq = sequence.ToString().PadLeft(2, '0');
                
                // The result has ten characters. For example, day 123 at 14:05:09 with sequence 7
                // gives "9" + "3" + "140509" + "07" = "9314050907".
                newTraceNumber = "9" + day + time + seq;
            }
            catch 
            { 
            }
            return newTraceNumber;
        }


    }
}
