using System;
using System.Linq;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Security;

namespace raldeLia {

    /// <summary>
    ///     The Aldeto data object
    /// </summary>
    public class pwAPIData {

        /// <summary>
        ///     Flag to indicate if it Epic request or API request
        /// </summary>
        public bool IsEpic;

        /// <summary>
        ///     X-option
        ///     By pass the restriction of not able to capture againts non visa or mastercard.
        /// </summary>
        public bool XOPTION = true;

        /// <summary>
        ///     SOURCE 
        ///     It is the software tracking code like Cerner, Millinium
        /// </summary>
        public string SOURCE = "";

        /// <summary>
        ///     Source software version
        /// </summary>
        public string SOURCEVERSION = "";

        /// <summary>
        ///     Device serial number
        /// </summary>
        public string DEVICESN = "";

        /// <summary>
        ///     Aldeto client ID
        /// </summary>
        public string PWCLIENTID = "";

        /// <summary>
        ///     Aldeto client key
        /// </summary>
        public string PWKEY = "";

        /// <summary>
        ///     Aldeto user.
        /// </summary>
        public string PWUSER = "";

        /// <summary>
        ///     Aldeto password
        /// </summary>
        public string PWPASS = "";

        /// <summary>
        ///     Transaction type
        ///     PREAUTH, SALE
        /// </summary>
        public string TransactionType = "";

        /// <summary>
        ///     Invoice number of the associated transaction
        /// </summary>
        public string INVOICE = "";

        /// <summary>
        ///     aldeto traction number
        /// </summary>
        public string PWTRACE = "";

        /// <summary>
        ///     Payment amount
        /// </summary>
        public string AMOUNT = "";

        /// <summary>
        ///     Amount of sales tax
        /// </summary>
        public string TAXAMOUNT = "";

        /// <summary>
        ///     Adjustment amount
        /// </summary>
        public string ADJAMOUNT = "";

        /// <summary>
        ///     Flag to indicate if it is a keyed transaction
        ///     The default value is true.
        /// </summary>
        public bool IsKeyed = true;

        /// <summary>
        ///     Track 1
        /// </summary>
        public string TRACK1 = "";

        /// <summary>
        ///     Track 2
        /// </summary>
        public string TRACK2 = "";

        /// <summary>
        ///     Track 3
        /// </summary>
        public string TRACK3 = "";

        /// <summary>
        ///     card number
        /// </summary>
        public string CARDNUMBER = "";

        /// <summary>
        ///     Expire date, MMYY
        /// </summary>
        public string EXPDATE = "";

        /// <summary>
        ///     CVV 2 value
        /// </summary>
        public string CVV2 = "";

        /// <summary>
        ///     Encryption type of the track data
        /// </summary>
        public string ENCTYPE = "";

        /// <summary>
        ///     Debit card pin number
        /// </summary>
        public string DEBITPIN = "";

        /// <summary>
        ///     Debit card key serial number
        /// </summary>
        public string DEBITKSN = "";

        /// <summary>
        ///     EMV tag
        ///     Base64 encode data with tag value as key and actual value
        /// </summary>
        public string EMVTAG = "";

        /// <summary>
        ///     Device EMV tag
        /// </summary>
        public string EMVTag3305 = "";

        /// <summary>
        ///     Flag to indicate is EMV fall back.
        ///     This is used to inform that this transaction was EMV failed back to be swiped.
        /// </summary>
        public bool ISEMVFALLBACK;

        /// <summary>
        ///     Detail information for level 2/3
        /// </summary>
        public string DETAILITEMS = "";

        /// <summary>
        ///     Detail information for level 2/3
        /// </summary>
        public string DETAILRECORDS = "";

        /// <summary>
        ///     Customer name.
        /// </summary>
        public string CUSTOMERNAME = "";

        /// <summary>
        ///     Medical record number
        /// </summary>
        public string MRN = "";

        /// <summary>
        ///     Transaction description
        /// </summary>
        public string DESCRIPTION = "";

        /// <summary>
        ///     Custom ID 1
        /// </summary>
        public string PWCUSTOMID1 = "";

        /// <summary>
        ///     Custom ID 2
        /// </summary>
        public string PWCUSTOMID2 = "";

        /// <summary>
        ///     Custom ID 3
        /// </summary>
        public string PWCUSTOMID3 = "";

        /// <summary>
        ///     Aldeto customer ID
        /// </summary>
        public string PWCID = "";

        /// <summary>
        ///     Flag to indicate need to add the customer or not
        /// </summary>
        public bool ADDCUSTOMER;

        /// <summary>
        ///     Flag to indicate need to request token or nut
        /// </summary>
        public bool REQUESTTOKEN;

        /// <summary>
        ///     Flag to indicate a consumer fee
        /// </summary>
        public bool HASCONSUMERFEE;

        /// <summary>
        ///     Flag to disable the convenience fee.
        /// </summary>
        public bool DISABLECF;

        /// <summary>
        ///     Adjusted tax rate in percentage
        /// </summary>
        public string ADJTAXRATE = "";

        /// <summary>
        ///     Custom data
        /// </summary>
        public string CUSTOMDATA = "";
        public string URL = "";
        //API also pass following data to Device's NodeJs driver.
        public string APP = "";
        public string CASHDRAWERID = "";
        public string DEPTNAME = "";
        public string GUARACCTID = "";
        public string PATID = "";
        public string PATNAME = "";
        public string USERID = "";
        public string USERNAME = "";
        public string WORKSTATIONID = "";

        public string ADDRESS1 = "";
        public string ADDRESS2 = "";
        public string CITY = "";
        public string COUNTRY = "";
        public string STATE = "";
        public string ZIP = "";
        public string ACCHOLDERNAME = "";
        public string EMAIL = "";
        public string PHONE = "";
    }

    public class raldeLia {
        /// <summary>
        /// Main entrance.
        /// Parse the parameters and call corresponding API to send data
        /// </summary>
        /// <param name="readerParameter">Parameter string</param>
        /// <returns>
        /// XML | Epic string with result data        
        /// </returns>
        public static string SendTransaction(string readerParameter) {
            //Parse the input parameter
            pwAPIData apiData = ParseInputParameter(readerParameter);
            //Get URL
            string URL = GetPostURLFromIndicator(apiData.URL);

            string resString = "";
            if (apiData.IsEpic) {
                resString = SendToAPIEpic(GenerateXMLForAPIEpic(apiData), URL);                
            } else {
                resString = SendToAPIV3(GenerateXMLForAPIV3(apiData), URL);
            }

            return resString;
        }

        /// <summary>
        /// Send API to Aldeto to check the credential is valid or not
        /// </summary>
        /// <param name="urlInd">Aldeto Gateway URL indicator</param>
        /// <param name="username">The Aldeto username</param>
        /// <param name="password">The Aldeto password</param>
        /// <returns> True if good, false when failed</returns>
        public static bool SendUserAuth(string urlInd, string username, string password) {
            if (urlInd == "") {
                return false;
            }
            if (username == "") {
                return false;
            }
            if (password == "") {
                return false;
            }
            //Generate the XML
            string sendXml = "";
            sendXml = sendXml + "<PAYMENTREQUEST>";
            sendXml = sendXml + "<TRANSACTIONHEADER>";
            sendXml = sendXml + "<SOURCE>PWRECEIVER</SOURCE>";
            sendXml = sendXml + "<PWUSER>" + SecurityElement.Escape(username) + "</PWUSER>";
            sendXml = sendXml + "<PWPASS>" + SecurityElement.Escape(password) + "</PWPASS>";
            sendXml = sendXml + "<PWTRANSACTIONTYPE>USERAUTH</PWTRANSACTIONTYPE>";
            sendXml = sendXml + "<PWVERSION>3</PWVERSION>";
            sendXml = sendXml + "</TRANSACTIONHEADER>";
            sendXml = sendXml + "</PAYMENTREQUEST>";

            //Get URL for HTTP post
            string URL = GetPostURLFromIndicator(urlInd);

            //Send api to Aldeto API
            string resString = SendToAPIV3(sendXml, URL);

            //Check Error
            if (resString.Contains("<RESULT>SUCCESS</RESULT>") || resString.Contains("NEED MERCHANT")) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Generate XML data string by data object
        /// </summary>
        /// <param name="pwData">pwAPIData object with all valid API data</param>
        /// <returns>XML data string</returns>
        private protected static string GenerateXMLForAPIV3(pwAPIData pwData) {
            string sendXml = "";

            if (pwData.TransactionType == "SALE" || pwData.TransactionType == "PREAUTH" || pwData.TransactionType == "STORETOKEN" || pwData.TransactionType == "VERIFICATION") {
                sendXml += "<PAYMENTREQUEST>";
                sendXml += "<TRANSACTIONHEADER>";
                sendXml += "<PWVERSION>3</PWVERSION>";
                sendXml = sendXml.AppendXML("PWUSER", pwData.PWUSER);
                sendXml = sendXml.AppendXML("PWPASS", pwData.PWPASS);
                sendXml = sendXml.AppendXML("PWCLIENTID", pwData.PWCLIENTID);
                sendXml = sendXml.AppendXML("PWKEY", pwData.PWKEY);
                sendXml = sendXml.AppendXML("PWTRANSACTIONTYPE", pwData.TransactionType);
                sendXml = sendXml.AppendXML("PWSALEAMOUNT", pwData.AMOUNT);
                sendXml = sendXml.AppendXML("PWINVOICENUMBER", pwData.INVOICE);
                sendXml = sendXml.AppendXML("PWTRACE", pwData.PWTRACE);
                sendXml = sendXml.AppendXML("ADJTAXRATE", pwData.ADJTAXRATE);
                sendXml = sendXml.AppendXML("DISABLECF", pwData.DISABLECF ? "TRUE" : "");
                sendXml = sendXml.AppendXML("SOURCE", pwData.SOURCE);
                sendXml = sendXml.AppendXML("SOURCEVERSION", pwData.SOURCEVERSION);
                sendXml = sendXml.AppendXML("DEVICESN", pwData.DEVICESN);
                sendXml += "</TRANSACTIONHEADER>";

                sendXml += "<CUSTOMER>";
                sendXml += "<PWMEDIA>CC</PWMEDIA>";
                sendXml = sendXml.AppendXML("ENCTYPE", pwData.ENCTYPE);
                sendXml = sendXml.AppendXML("TRACK1", pwData.TRACK1);
                sendXml = sendXml.AppendXML("TRACK2", pwData.TRACK2);
                sendXml = sendXml.AppendXML("TRACK3", pwData.TRACK3);
                sendXml = sendXml.AppendXML("PWCID", pwData.PWCID);
                sendXml = sendXml.AppendXML("ADDCUSTOMER", pwData.ADDCUSTOMER ? "TRUE" : "");
                sendXml = sendXml.AppendXML("REQUESTTOKEN", pwData.REQUESTTOKEN ? "TRUE" : "");
                sendXml = sendXml.AppendXML("ACCHOLDERNAME", pwData.ACCHOLDERNAME);
                sendXml = sendXml.AppendXML("CUSTOMERNAME", pwData.CUSTOMERNAME);
                sendXml = sendXml.AppendXML("ADDRESS1", pwData.ADDRESS1);
                sendXml = sendXml.AppendXML("ADDRESS2", pwData.ADDRESS2);
                sendXml = sendXml.AppendXML("CITY", pwData.CITY);
                sendXml = sendXml.AppendXML("COUNTRY", pwData.COUNTRY);
                sendXml = sendXml.AppendXML("STATE", pwData.STATE);
                sendXml = sendXml.AppendXML("ZIP", pwData.ZIP);
                sendXml = sendXml.AppendXML("EMAIL", pwData.EMAIL);
                sendXml = sendXml.AppendXML("PRIMARYPHONE", pwData.PHONE);
                sendXml = sendXml.AppendXML("DESCRIPTION", pwData.DESCRIPTION);
                sendXml = sendXml.AppendXML("MRN", pwData.MRN);
                sendXml = sendXml.AppendXML("PWCUSTOMID1", pwData.PWCUSTOMID1);
                sendXml = sendXml.AppendXML("PWCUSTOMID2", pwData.PWCUSTOMID2);
                sendXml = sendXml.AppendXML("PWCUSTOMID3", pwData.PWCUSTOMID3);
                sendXml = sendXml.AppendXML("CUSTOMDATA", pwData.CUSTOMDATA);
                sendXml += "</CUSTOMER>";
                sendXml += "</PAYMENTREQUEST>";
            } else {
                sendXml = "";
            }

            return sendXml;
        }

        /// <summary>
        /// Generate Epic data string by data object
        /// </summary>
        /// <param name="pwData">pwAPIData object with all valid data</param>
        /// <returns>Epic data string</returns>
        private protected static string GenerateXMLForAPIEpic(pwAPIData pwData) {
            string sendXml = "";
            sendXml = sendXml.AppendValuePair("e_transactiontype", pwData.TransactionType.ToLower());
            sendXml = sendXml.AppendValuePair("e_gatewayidentifier1", pwData.PWCLIENTID);
            sendXml = sendXml.AppendValuePair("e_gatewayidentifier2", pwData.PWKEY);
            sendXml = sendXml.AppendValuePair("e_gatewayidentifier3", pwData.PWUSER);
            sendXml = sendXml.AppendValuePair("e_gatewayidentifier4", pwData.PWPASS);
            sendXml = sendXml.AppendValuePair("e_pw_tracenumber", pwData.PWTRACE);
            sendXml = sendXml.AppendValuePair("e_ordernumber", pwData.INVOICE);
            sendXml = sendXml.AppendValuePair("SOURCE", pwData.SOURCE);
            sendXml = sendXml.AppendValuePair("SOURCEVERSION", pwData.SOURCEVERSION);
            sendXml = sendXml.AppendValuePair("DEVICESN", pwData.DEVICESN);
            sendXml = sendXml.AppendValuePair("e_amount", pwData.AMOUNT);
            sendXml = sendXml.AppendValuePair("e_pw_media", "CC");
            sendXml = sendXml.AppendValuePair("e_encryptedtrack", pwData.TRACK3);
            sendXml = sendXml.AppendValuePair("ENCTYPE", pwData.ENCTYPE);
            sendXml = sendXml.AppendValuePair("e_requesttoken", pwData.REQUESTTOKEN ? "true" : "");

            sendXml = sendXml.AppendValuePair("e_name", pwData.ACCHOLDERNAME);
            sendXml = sendXml.AppendValuePair("e_address1", pwData.ADDRESS1);
            sendXml = sendXml.AppendValuePair("e_address2", pwData.ADDRESS2);
            sendXml = sendXml.AppendValuePair("e_city", pwData.CITY);
            sendXml = sendXml.AppendValuePair("e_country", pwData.COUNTRY);
            sendXml = sendXml.AppendValuePair("e_state", pwData.STATE);
            sendXml = sendXml.AppendValuePair("e_zip", pwData.ZIP);
            sendXml = sendXml.AppendValuePair("e_email", pwData.EMAIL);
            sendXml = sendXml.AppendValuePair("e_phone", pwData.PHONE);

            sendXml = sendXml.AppendValuePair("APP", pwData.APP);
            sendXml = sendXml.AppendValuePair("CASHDRAWERID", pwData.CASHDRAWERID);
            sendXml = sendXml.AppendValuePair("DEPTNAME", pwData.DEPTNAME);
            sendXml = sendXml.AppendValuePair("GUARACCTID", pwData.GUARACCTID);
            sendXml = sendXml.AppendValuePair("PATID", pwData.PATID);
            sendXml = sendXml.AppendValuePair("PATNAME", pwData.PATNAME);
            sendXml = sendXml.AppendValuePair("USERID", pwData.USERID);
            sendXml = sendXml.AppendValuePair("USERNAME", pwData.USERNAME);
            sendXml = sendXml.AppendValuePair("WORKSTATIONID", pwData.WORKSTATIONID);

            sendXml = sendXml.AppendValuePair("CUSTOMERNAME", pwData.CUSTOMERNAME);
            sendXml = sendXml.AppendValuePair("DESCRIPTION", pwData.DESCRIPTION);
            sendXml = sendXml.AppendValuePair("EPICPMTID", pwData.PWCUSTOMID1);
            sendXml = sendXml.AppendValuePair("PWCUSTOMID2", pwData.PWCUSTOMID2);
            sendXml = sendXml.AppendValuePair("PWCUSTOMID3", pwData.PWCUSTOMID3);
            sendXml = sendXml.AppendValuePair("CUSTOMDATA", pwData.CUSTOMDATA);

            return sendXml;
        }

        /// <summary>
        /// Send API in HTTP POST to Aldeto API 
        /// </summary>
        /// <param name="requestXML">XML API string to send</param>
        /// <param name="url">URL to post to</param>
        /// <returns>Aldeto XML string</returns>
        private protected static string SendToAPIV3(string requestXML, string url) {
            try {
                string resXML = "";

                if (requestXML.IsNullOrEmpty()) {
                    return SetXMLErrorResponse("Invalid Request");
                }

                //HTTP POST
                resXML = HTTPPost(requestXML, url);

                //Check the response XML
                if (resXML == "") {
                    return SetXMLErrorResponse("Unable to connect to Aldeto Gateway");
                }

                return resXML;
            } catch (Exception ex) {
                if (ex.Message == "") {
                    return SetXMLErrorResponse("Unable to connect to Aldeto Gateway");
                } else {
                    return SetXMLErrorResponse(ex.Message);
                }
            }
        }

        /// <summary>
        /// Create error XML string
        /// </summary>
        /// <param name="message">Error description</param>
        /// <returns>Error XML string</returns>
        private protected static string SetXMLErrorResponse(string message) {
            return "<PAYMENTRESPONSE><RESULT>ERROR</RESULT><RESTEXT>" + SecurityElement.Escape(message) + "</RESTEXT></PAYMENTRESPONSE>";
        }

        /// <summary>
        /// Send API in Https POST to Aldeto API
        /// </summary>
        /// <param name="requestXML">Epic data string</param>
        /// <param name="url">URL to post to</param>
        /// <returns>Response string</returns>
        private protected static string SendToAPIEpic(string requestXML, string url) {
            try {
                string resXML = "";

                if (requestXML.IsNullOrEmpty()) {
                    return SetEpicErrorResponse("Invalid Request");
                }

                //HTTP POST
                resXML = HTTPPost(requestXML, url);

                //Check the response XML
                if (resXML == "") {
                    return SetEpicErrorResponse("Unable to connect to Aldeto Gateway");
                }

                return resXML;
            } catch (Exception ex) {
                if (ex.Message == "") {
                    return SetEpicErrorResponse("Unable to connect to Aldeto Gateway");
                } else {
                    return SetEpicErrorResponse(ex.Message);
                }
            }
        }

        /// <summary>
        /// Create the error Epic response string
        /// </summary>
        /// <param name="message">Error description</param>
        /// <returns>Error Epic response string</returns>
        private protected static string SetEpicErrorResponse(string message) {
            string br = "\n";
            return "e_status=error" + br + "e_message=" + message + br;
        }

        /// <summary>
        /// HTTP POST
        /// Send HTTP post to server
        /// </summary>
        /// <param name="content">Post data</param>
        /// <param name="url">URL to post</param>
        /// <returns>Post result</returns>
        private protected static string HTTPPost(string content, string url) {
            WebRequest req = WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "text/xml";
            ((HttpWebRequest)req).UserAgent = "Aldeto API V3";

            StreamWriter stOut = new StreamWriter(req.GetRequestStream());
            stOut.WriteLine(content);
            stOut.Close();

            using (WebResponse res = req.GetResponse())
            using (StreamReader stIn = new StreamReader(res.GetResponseStream())) {
                return stIn.ReadToEnd();
            }
        }

        /// <summary>
        /// Get Aldeto's URL by indicator
        /// </summary>
        /// <param name="URLInd">Aldeto's URL indicator</param>
        /// <returns>The URL</returns>
        private protected static string GetPostURLFromIndicator(string URLInd) {
            switch (URLInd) {
                case "1":
                    return "https://stage.gateway.example/API/gwapi.aspx";

                case "2":
                    return "http://localhost:60214/API/gwapi.aspx";

                case "3":
                    return "https://live.gateway.example/API/gwapi.aspx";

                default:
                    return "https://" + URLInd.Replace(".", "_") + ".gateway.example/API/gwapi.aspx";
            }
        }

        /// <summary>
        /// Parse the payment information string
        /// </summary>
        /// <param name="readerParameter">Parameter string</param>
        /// <returns>pwData object with API data</returns>
        private static pwAPIData ParseInputParameter(string readerParameter) {
            //Create the object
            pwAPIData pwData = new pwAPIData();

            pwData.TransactionType = readerParameter.GetXmlValue("TRANSTYPE");
            pwData.INVOICE = readerParameter.GetXmlValue("INVOICE");
            pwData.PWTRACE = readerParameter.GetXmlValue("PWTRACE");
            pwData.IsEpic = readerParameter.GetXmlValue("PWTYPE").ToUpper() == "EPIC";

            pwData.SOURCE = readerParameter.GetXmlValue("SOURCE");
            pwData.SOURCEVERSION = readerParameter.GetXmlValue("SOURCEVERSION");

            pwData.DETAILITEMS = readerParameter.GetXmlValue("DETAILITEMS");
            pwData.DETAILRECORDS = readerParameter.GetXmlValue("DETAILRECORDS");

            pwData.MRN = readerParameter.GetXmlValue("MRN");
            pwData.DESCRIPTION = readerParameter.GetXmlValue("DESCRIPTION");
            pwData.CUSTOMDATA = readerParameter.GetXmlValue("CUSTOMDATA");
            pwData.PWCUSTOMID1 = readerParameter.GetXmlValue("PWCUSTOMID1");
            pwData.PWCUSTOMID2 = readerParameter.GetXmlValue("PWCUSTOMID2");
            pwData.PWCUSTOMID3 = readerParameter.GetXmlValue("PWCUSTOMID3");

            pwData.PWCLIENTID = readerParameter.GetXmlValue("PWCLIENTID");
            pwData.PWKEY = readerParameter.GetXmlValue("PWKEY");
            pwData.PWUSER = readerParameter.GetXmlValue("PWUSER");
            pwData.PWPASS = readerParameter.GetXmlValue("PWPASS");

            pwData.AMOUNT = readerParameter.GetXmlValue("AMOUNT");
            pwData.TAXAMOUNT = readerParameter.GetXmlValue("TAXAMOUNT");
            pwData.ADJAMOUNT = readerParameter.GetXmlValue("ADJAMOUNT");
            pwData.ADJTAXRATE = readerParameter.GetXmlValue("ADJTAXRATE");

            pwData.URL = readerParameter.GetXmlValue("URL");

            //EMV related
            pwData.ISEMVFALLBACK = readerParameter.GetXmlValue("ISEMVFALLBACK").ToUpper().In("1", "TRUE");
            pwData.ENCTYPE = readerParameter.GetXmlValue("ENCTYPE");
            //Card related
            pwData.TRACK1 = readerParameter.GetXmlValue("TRACK1");
            pwData.TRACK2 = readerParameter.GetXmlValue("TRACK2");
            pwData.TRACK3 = readerParameter.GetXmlValue("TRACK3");
            pwData.CARDNUMBER = readerParameter.GetXmlValue("CARDNUMBER");
            pwData.EXPDATE = readerParameter.GetXmlValue("EXPDATE");
            pwData.CVV2 = readerParameter.GetXmlValue("CVV2");

            //Custom information
            pwData.PWCID = readerParameter.GetXmlValue("PWCID");
            pwData.ADDCUSTOMER = readerParameter.GetXmlValue("ADDCUSTOMER").ToUpper().In("1", "TRUE");
            pwData.REQUESTTOKEN = readerParameter.GetXmlValue("e_requesttoken").ToUpper().In("1", "TRUE");
            pwData.HASCONSUMERFEE = readerParameter.GetXmlValue("HASCONSUMERFEE").ToUpper().In("1", "TRUE");
            pwData.DISABLECF = readerParameter.GetXmlValue("DISABLECF").ToUpper().In("1", "TRUE");
            pwData.CUSTOMERNAME = readerParameter.GetXmlValue("CUSTOMERNAME");

            //Address and contact data
            if (pwData.IsEpic) {
                pwData.ADDRESS1 = readerParameter.GetXmlValue("e_address1");
                pwData.ADDRESS2 = readerParameter.GetXmlValue("e_address2");
                pwData.CITY = readerParameter.GetXmlValue("e_city");
                pwData.COUNTRY = readerParameter.GetXmlValue("e_country");
                pwData.STATE = readerParameter.GetXmlValue("e_state");
                pwData.ZIP = readerParameter.GetXmlValue("e_zip");
                pwData.ACCHOLDERNAME = readerParameter.GetXmlValue("e_name");
                pwData.EMAIL = readerParameter.GetXmlValue("e_email");
                pwData.PHONE = readerParameter.GetXmlValue("e_phone");
            } else {
                pwData.ADDRESS1 = readerParameter.GetXmlValue("ADDRESS1");
                pwData.ADDRESS2 = readerParameter.GetXmlValue("ADDRESS2");
                pwData.CITY = readerParameter.GetXmlValue("CITY");
                pwData.COUNTRY = readerParameter.GetXmlValue("COUNTRY");
                pwData.STATE = readerParameter.GetXmlValue("STATE");
                pwData.ZIP = readerParameter.GetXmlValue("ZIP");
                pwData.ACCHOLDERNAME = readerParameter.GetXmlValue("NAME");
                pwData.EMAIL = readerParameter.GetXmlValue("EMAIL");
                pwData.PHONE = readerParameter.GetXmlValue("PHONE");
            }
            //Epic related data
            pwData.APP = readerParameter.GetXmlValue("APP");
            pwData.CASHDRAWERID = readerParameter.GetXmlValue("CASHDRAWERID");
            pwData.DEPTNAME = readerParameter.GetXmlValue("DEPTNAME");
            pwData.GUARACCTID = readerParameter.GetXmlValue("GUARACCTID");
            pwData.PATID = readerParameter.GetXmlValue("PATID");
            pwData.PATNAME = readerParameter.GetXmlValue("PATNAME");
            pwData.USERID = readerParameter.GetXmlValue("USERID");
            pwData.USERNAME = readerParameter.GetXmlValue("USERNAME");
            pwData.WORKSTATIONID = readerParameter.GetXmlValue("WORKSTATIONID");

            return pwData;
        }
    }

    /// <summary>
    /// String extension
    /// </summary>
    public static class StringExtension {
        /// <summary>
        /// Check a string if it is null or empty
        /// </summary>
        /// <typeparam name="T">Element type</typeparam>
        /// <param name="enumerable">Type T</param>
        /// <returns>True if null or empty</returns>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable) {
            if (enumerable == null) {
                return true;
            }

            ICollection<T> collection = enumerable as ICollection<T>;
            if (collection != null) {
                return collection.Count < 1;
            }

            return (!enumerable.Any());
        }

        /// <summary>
        /// Append the value to input string with tag as XML.
        /// <TAG>Value</TAG>
        /// </summary>
        /// <param name="input">XML string</param>
        /// <param name="Tag">XML tag</param>
        /// <param name="Value">XML value</param>
        /// <returns>XML String</returns>
        public static string AppendXML(this string input, string Tag, string Value) {
            if (!Value.IsNullOrEmpty()) {
                return (input + "<" + Tag + ">" + SecurityElement.Escape(Value) + "</" + Tag + ">");
            } else {
                return input;
            }
        }

        /// <summary>
        /// Get the value of tag in a XML string
        /// </summary>
        /// <param name="xml">XML string</param>
        /// <param name="tagName">Tag name</param>
        /// <returns>Value</returns>
        public static string GetXmlValue(this string xml, string tagName) {
            string resValue = "";
            try {
                int posStart = xml.IndexOf("<" + tagName + ">");
                int posEnd = xml.IndexOf("</" + tagName + ">");

                if (posStart >= 0 && posEnd > posStart) {
                    resValue = xml.Substring(posStart + 2 + tagName.Length);

                    posEnd = resValue.IndexOf("</" + tagName + ">");
                    resValue = resValue.Substring(0, posEnd);
                }
            } catch {
            }

            return resValue;
        }

        /// <summary>
        /// Append Tag = Value and '&amp;' to input string
        /// e.g. input => input Tag=Value&amp;
        /// </summary>
        /// <param name="input">Input string</param>
        /// <param name="Tag">Tag </param>
        /// <param name="Value">Value</param>
        /// <returns>Updated input string</returns>
        public static string AppendValuePair(this string input, string Tag, string Value) {
            if (!Value.IsNullOrEmpty()) {
                return input + Tag + "=" + Uri.EscapeDataString(Value) + "&";
            } else {
                return input;
            }
        }

        /// <summary>
        /// Check a string with list of string
        /// </summary>
        /// <param name="source">Source string</param>
        /// <param name="list">List of string</param>
        /// <returns>True if contains, false if not</returns>
        public static bool In(this string source, params string[] list) {
            if (source == null) {
                return false;
            }
            return list.Contains(source);
        }

        /// <summary>
        /// Base64 string encode
        /// </summary>
        /// <param name="data">String to encode</param>
        /// <returns>Base64 string, empty on failure</returns>
        public static string Base64Encode(this string data) {
            try {
                return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(data));
            } catch (Exception) {
                return "";
            }
        }
    }
}
