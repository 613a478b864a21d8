/*
 * Fetches update XML from a remote server and posts data back to it, signing each request with
 * random, hash-based header strings. Public entry points load the shared Config, build a
 * server-info URL or take one from the caller, and compute a User-Agent value and an Alririo
 * value. They then pass these to GetPlatformInfo_V2/V3 or send a POST themselves. Each request
 * uses the static HttpWResponse slot, which must be null when a request starts and is closed and
 * cleared on the normal paths. V3 also writes the received payload to a caller-given file.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using Microsoft.Win32;

namespace SolneRen
{
    /// <summary>
    /// Static helper with no instance state; all shared state lives in the static fields below, so
    /// concurrent callers share one Config and one response slot.
    /// </summary>
    public static class AlririoHTTP
    {
        /// <summary>
        /// Shared by every method; most entry points call LoadConfig(BrandName.ALRIRIO) on it
        /// before reading serial number, model, culture or server fields.
        /// </summary>
        private static Config oConfig = new Config();
        //UAT Registry settings
        private static RegistryKey UatKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Alririo\SolneRen");
        /// <summary>
        /// Name of the registry value looked up under UatKey. Only the value's existence matters:
        /// when the key and value are present, URL builders use the alternate ServerInfo base, and
        /// the value's contents are never read.
        /// </summary>
        private static string UAT_VALUE = "UAT";
        /// <summary>
        /// Sent at the start of every Alririo string and also placed at both ends of the text it
        /// signs.
        /// </summary>
        public const string szClientVersion = "1";
        /// <summary>
        /// One response slot shared by all request methods. A request that finds it non-null closes
        /// it, clears it and reports a failure instead of sending.
        /// </summary>
        private static HttpWebResponse HttpWResponse;
        /// <summary>
        /// Chunk size for ReadAllBytesFromStream; each Read asks for at most this many bytes.
        /// </summary>
        private const int buffer_size = 100;

        /// <summary>
        /// Returns the download server address from freshly loaded configuration; the value comes
        /// straight from Config with no URL building here.
        /// </summary>
        public static string GetGDUrl()
        {
            oConfig.LoadConfig(BrandName.ALRIRIO);
            return oConfig.sAlririoDownloadServer;
        }

        /// <summary>
        /// Hex-encodes a SHA-1 digest for use as the hash part of the Alririo string, built by
        /// BuildAlririoStr.
        /// </summary>
        private static string BuildServerHash()
        {
            string szResult = "";
            byte[] hashBytes = Common.GetStringSHA1HashCode("");//不要做任何Byte Reverse. 直接轉Byte Array to string
            foreach (byte hashPart in hashBytes)
            {
                // Each byte becomes two uppercase hex digits in array order, for example 0x0A then
                // 0xF3 gives "0AF3".
                szResult += String.Format("{0:X2}", hashPart);
            }
            return szResult;
        }

        /// <summary>
        /// Builds the server-info XML URL from the loaded model, OS code and culture. Model text is
        /// trimmed in both places it appears.
        /// </summary>
        private static string BuildUrl()
        {
            oConfig.LoadConfig(BrandName.ALRIRIO);

            string szUrl = "";
            string szBaseUrlWithModelName = "";

            // UatKey is null when the registry key is missing, so both null checks are needed
            // before the value can select the alternate base.
            if (UatKey != null && UatKey.GetValue(UAT_VALUE) != null)
            {
                szBaseUrlWithModelName = System.IO.Path.Combine("http://203.0.113.10/ServerInfo", string.Format("{0}/{1}", oConfig.sCulture_T, oConfig.sSystemModel.Trim()));
            } 
            else 
            {
                szBaseUrlWithModelName = System.IO.Path.Combine(@"http://updates.example/ServerInfo", string.Format("{0}/{1}", oConfig.sCulture_T, oConfig.sSystemModel.Trim()));
            }
            // The file name repeats the model and culture after the directory part. With model
            // "M1", OS code "W10" and culture "EN", "/M1_W10_EN.xml" is added to the base ending
            // in the EN/M1 directories.
            szUrl = string.Format("{0}/{1}_{2}_{3}.xml", szBaseUrlWithModelName, oConfig.sSystemModel.Trim(), oConfig.GetOSCode(), oConfig.sCulture_T);

            return szUrl;
        }

        /// <summary>
        /// Same layout as BuildUrl, but the model, OS SKU and language come from the caller and are
        /// not trimmed. LoadConfig is still called, which also prepares oConfig for the caller's
        /// later serial-number reads.
        /// </summary>
        private static string BuildUrlByMSN(string _modelName, string _osSKU, string _lang)
        {
            oConfig.LoadConfig(BrandName.ALRIRIO);

            string szUrl = "";
            string szBaseUrlWithModelName = "";

            if (UatKey != null && UatKey.GetValue(UAT_VALUE) != null)
            {
                szBaseUrlWithModelName = System.IO.Path.Combine("http://203.0.113.10/ServerInfo", string.Format("{0}/{1}", _lang, _modelName));
            }
            else
            {
                szBaseUrlWithModelName = System.IO.Path.Combine(@"http://updates.example/ServerInfo", string.Format("{0}/{1}", _lang, _modelName));
            }
            // For example, model "M2", SKU "S1" and language "FR" give a file name of
            // "M2_S1_FR.xml".
            szUrl = string.Format("{0}/{1}_{2}_{3}.xml", szBaseUrlWithModelName, _modelName, _osSKU, _lang);

            return szUrl;
        }

        /// <summary>
        /// The serial number is passed in to be signed; it does not appear in the returned string.
        /// </summary>
        private static string BuildAlririoStr(string _szSN)
        {
            return BuildStr_Alririo_V2(BuildServerHash(), _szSN);
        }

        /// <summary>
        /// Builds the User-Agent value: a version prefixed with "ALU_" unless it already starts
        /// with "ALU", then "_1", eight random hex digits, and a ten-digit hex signature over those
        /// parts.
        /// </summary>
        private static string BuildStr_UserAgent_V2(string _szCurrentVersion)
        {
            // The check is for "ALU" without the underscore, so any version already starting with
            // "ALU" is kept as it is.
            if (!_szCurrentVersion.StartsWith("ALU"))
                _szCurrentVersion = "ALU_" + _szCurrentVersion;

            Random r = new Random();
            int iUpperBound2Byte = ushort.MaxValue;

            // Next(65535) yields 0 to 65534, and X4 pads it to four uppercase hex digits, so the
            // two parts always join into eight characters.
            string szRandomNumberPart1 = String.Format("{0:X4}", r.Next(iUpperBound2Byte));
            string szRandomNumberPart2 = String.Format("{0:X4}", r.Next(iUpperBound2Byte));
            string szRandomNumber = szRandomNumberPart1 + szRandomNumberPart2;
            // Text signed for "99.99.9999" with random "00A1FF02": "ALU_99.99.9999_100A1FF02*ALU".
            // The "*ALU" suffix is hashed but not sent.
            byte[] hashBytes = Common.GetStringSHA1HashCode(_szCurrentVersion + "_1" + szRandomNumber + "*ALU");

            string szSignStr = string.Empty;
            // Only the first five hash bytes are used, giving ten hex characters; the hash must
            // therefore return at least five bytes.
            for (int i = 0; i < 5; i++)
            {
                szSignStr += String.Format("{0:X2}", hashBytes[i]);
            }


            // Result for the example above: "ALU_99.99.9999_100A1FF02" followed by the ten
            // signature characters.
            return _szCurrentVersion + "_1" + szRandomNumber + szSignStr;
        }

        /// <summary>
        /// Builds the Alririo header value: client version, the given hash string, seven random hex
        /// digits, and a ten-digit signature that also covers the serial number.
        /// </summary>
        private static string BuildStr_Alririo_V2(string _szXmlFileHash, string _szSN)
        {
            Random r = new Random();
            int iUpperBound2Byte = ushort.MaxValue;
            string szRandomNumberPart1 = String.Format("{0:X4}", r.Next(iUpperBound2Byte));
            string szRandomNumberPart2 = String.Format("{0:X4}", r.Next(iUpperBound2Byte));
            string szRandomNumber = szRandomNumberPart1 + szRandomNumberPart2;
            // Dropping the first character leaves seven hex digits, for example "00A1FF02" becomes
            // "0A1FF02".
            szRandomNumber = szRandomNumber.Substring(1);
            // Signed text is "1" + hash + seven random digits + serial number + "1". The receiver
            // needs the serial number from the separate SN header to check the signature.
            byte[] hashBytes = Common.GetStringSHA1HashCode(szClientVersion + _szXmlFileHash + szRandomNumber + _szSN + szClientVersion);

            string szSignStr = string.Empty;

            for (int i = 0; i < 5; i++)
            {
                szSignStr += String.Format("{0:X2}", hashBytes[i]);
            }

            // The trailing client version and the serial number appear only inside the signature,
            // not in the returned text.
            return szClientVersion + _szXmlFileHash + szRandomNumber + szSignStr;
        }

        /// <summary>
        /// Arguments are evaluated left to right, so BuildUrl runs first and loads oConfig before
        /// sSerialNo is read for the Alririo string and SN header.
        /// </summary>
        public static string GetXmlData(out string _szErrorMsg)
        {
            return GetUpdateXml(BuildUrl(), BuildAlririoStr(oConfig.sSerialNo), oConfig.sSerialNo, out _szErrorMsg);
        }

        /// <summary>
        /// Fetches from a caller-given URL through the V3 path, which also saves the payload to
        /// path. LoadConfig runs here because no URL builder runs before sSerialNo is read.
        /// </summary>
        public static string GetXmlData(string url, out string _szErrorMsg, string path)
        {
            oConfig.LoadConfig(BrandName.ALRIRIO);
            return GetUpdateXml2(url, BuildAlririoStr(oConfig.sSerialNo), oConfig.sSerialNo, out _szErrorMsg,path);
        }

        /// <summary>
        /// BuildUrlByMSN is evaluated first and loads oConfig, so the serial number read afterwards
        /// is current.
        /// </summary>
        public static string GetXmlDataByModelSkuLang(string _modelName, string _osSKU, string _lang, out string _errorMsg)
        {
            return GetUpdateXml(BuildUrlByMSN(_modelName, _osSKU, _lang), BuildAlririoStr(oConfig.sSerialNo), oConfig.sSerialNo, out _errorMsg);
        }
        /// <summary>
        /// Uses a fixed User-Agent version and request type "1". The empty local-file path means an
        /// ALURC of "1" yields an empty result, and the RSEQ value returned through szReSeq is
        /// discarded.
        /// </summary>
        private static string GetUpdateXml2(string _szUrl, string _szAlririo, string _szSN, out string _szErrorMsg, string path)
        {
            string szReSeq = "";
            string szUserAgent = BuildStr_UserAgent_V2("99.99.9999");
            string szRT = "1";
            string szLocalXmlFile = "";
            return GetPlatformInfo_V3(_szUrl, szUserAgent, _szAlririo, _szSN, szRT, szLocalXmlFile, out _szErrorMsg, out szReSeq,path);
        }

        /// <summary>
        /// Same as GetUpdateXml2 but calls V2, which returns the text without writing a file.
        /// </summary>
        private static string GetUpdateXml(string _szUrl, string _szAlririo, string _szSN, out string _szErrorMsg)
        {
            string szReSeq = "";
            string szUserAgent = BuildStr_UserAgent_V2("99.99.9999");
            string szRT = "1";
            string szLocalXmlFile = "";
            return GetPlatformInfo_V2(_szUrl, szUserAgent, _szAlririo, _szSN, szRT, szLocalXmlFile, out _szErrorMsg, out szReSeq);
        }

        /// <summary>
        /// Sends _data as a POST body with the same signed headers as the GET requests. Returns -1
        /// with a message when sending fails. Otherwise it returns 0, and _szErrMsg is "0" when
        /// ALURC is "0", "506" when ALURC is missing, and empty in other cases.
        /// </summary>
        public static int PostData(string _szUrl, byte[] _data, out string _szErrMsg)
        {
            oConfig.LoadConfig(BrandName.ALRIRIO);
            string szUserAgent = BuildStr_UserAgent_V2("99.99.9999");
            string szAlririo = BuildAlririoStr(oConfig.sSerialNo);
            string szSN = oConfig.sSerialNo;

            System.Uri Url = new System.Uri(_szUrl);
            System.Net.HttpWebRequest WebReq;
            WebReq = (HttpWebRequest)HttpWebRequest.Create(Url);
            _szErrMsg = string.Empty;
            WebReq.UserAgent = szUserAgent;
            WebReq.Headers.Set("Alririo", szAlririo);
            WebReq.Headers.Set("SN", szSN);
            WebReq.Headers.Set("RT", "1");

            WebReq.KeepAlive = true;
            WebReq.Headers.Set("Pragma", "no-cache");
            WebReq.Timeout = 30000;
            WebReq.Method = "POST";

            // A response still held from another call blocks this request: it is closed and
            // cleared, and -1 is returned without sending.
            if (HttpWResponse != null)
            {
                HttpWResponse.Close();
                HttpWResponse = null;
                _szErrMsg = "Fail to connect to server.";
                return -1;
            }

            try
            {
                // The body must be fully written and its stream closed by the using block before
                // GetResponse is called.
                using (Stream PostData = WebReq.GetRequestStream())
                    PostData.Write(_data, 0, _data.Length);
                HttpWResponse = (HttpWebResponse)WebReq.GetResponse();
            }
            catch (ProtocolViolationException pe)
            {
                if (HttpWResponse != null)
                    HttpWResponse.Close();
                _szErrMsg = pe.Message + "\r\n";
                return -1;
            }
            catch (NotSupportedException ne)
            {
                if (HttpWResponse != null)
                    HttpWResponse.Close();
                _szErrMsg = ne.Message + "\r\n";
                return -1;
            }
            catch (WebException e)
            {
                if (HttpWResponse != null)
                    HttpWResponse.Close();
                _szErrMsg = e.Message + "\r\n";
                _szErrMsg = _szErrMsg + "Status = " + e.Status;
                return -1;
            }

            // GetResponse throws WebException for HTTP error statuses, so only non-error statuses
            // reach this check. Any status other than OK leaves _szErrMsg empty.
            if (HttpWResponse.StatusCode == HttpStatusCode.OK)
            {
                if (HttpWResponse.Headers.Get("ALURC") != null)
                {
                    if (HttpWResponse.Headers["ALURC"] == "0")
                    {
                        _szErrMsg = "0";
                    }
                }
                else
                {
                    // A missing ALURC header is reported as "506", while the method still returns
                    // 0.
                    _szErrMsg = "506";
                }
            }

            if (HttpWResponse != null)
            {
                HttpWResponse.Close();
                HttpWResponse = null;
            }

            // Reaching here returns 0 even when ALURC was neither absent nor "0"; callers must
            // inspect _szErrMsg to tell the cases apart.
            return 0;
        }

        /// <summary>
        /// GETs _szUrl with the signed headers and returns the decoded body text. It also writes
        /// the payload bytes to path. Connection failures give an empty string and a message
        /// starting with "503 ". An ALURC header other than "0", "1" or "2" is returned in
        /// _szErrMsg.
        /// </summary>
        private static string GetPlatformInfo_V3(string _szUrl, string _szUserAgent, string _szAlririo, string _szSN
                                            , string _szReqType, string _szLocalXmlInfoPath, out string _szErrMsg, out string _szReSeq, string path)
        {
            System.Uri Url = new System.Uri(_szUrl);
            System.Net.HttpWebRequest WebReq;
            WebReq = (HttpWebRequest)HttpWebRequest.Create(Url);
            string szResultString = string.Empty;
            _szErrMsg = string.Empty;
            _szReSeq = string.Empty;

            WebReq.UserAgent = _szUserAgent;
            WebReq.Headers.Set("Alririo", _szAlririo);
            WebReq.Headers.Set("SN", _szSN);
            WebReq.Headers.Set("RT", _szReqType);

            WebReq.KeepAlive = true;
            WebReq.Headers.Set("Pragma", "no-cache");
            WebReq.Timeout = 30000;
            WebReq.Method = "GET";

            // Same guard as in PostData: a leftover response aborts this request with a "503"
            // message.
            if (HttpWResponse != null)
            {
                HttpWResponse.Close();
                HttpWResponse = null;
                _szErrMsg = "503 Fail to connect to server.";
                return szResultString;
            }

            try
            {
                HttpWResponse = (HttpWebResponse)WebReq.GetResponse();
            }
            catch (ProtocolViolationException pe)
            {
                if (HttpWResponse != null)
                    HttpWResponse.Close();
                _szErrMsg = "503 " + pe.Message + "\r\n";
                return szResultString;
            }
            catch (NotSupportedException ne)
            {
                if (HttpWResponse != null)
                    HttpWResponse.Close();
                _szErrMsg = "503 " + ne.Message + "\r\n";
                return szResultString;
            }
            catch (WebException e)
            {
                if (HttpWResponse != null)
                    HttpWResponse.Close();
                _szErrMsg = e.Message + "\r\n";
                _szErrMsg = "503 " + _szErrMsg + "Status = " + e.Status;
                return szResultString;
            }

            // Without an OK status or an ALURC header, the result stays empty and _szErrMsg stays
            // empty too.
            if (HttpWResponse.StatusCode == HttpStatusCode.OK)
            {
                if (HttpWResponse.Headers.Get("ALURC") != null)
                {
                    // Values "0" and "2" both deliver a body; "1" means the local copy is used,
                    // and anything else is an error code.
                    if (HttpWResponse.Headers["ALURC"] == "0" || HttpWResponse.Headers["ALURC"] == "2")
                    {
                        // Only an explicit zero length returns early. An unknown length, reported
                        // as -1, still reads the stream.
                        int ContentLength = (int)HttpWResponse.ContentLength;
                        if (ContentLength == 0)
                        {
                            HttpWResponse.Close();
                            HttpWResponse = null;
                            return szResultString;
                        }
                        Encoding EncodeType = Encoding.UTF8;
                        Stream ResultStream = HttpWResponse.GetResponseStream();
                        byte[] ResultByteArray = ReadStreamToEnd(ResultStream);
                        int totallength = ResultByteArray.Length;

                        // The body is read fully before decompressing, so ContentEncoding decides
                        // how the raw bytes are read.
                        if (HttpWResponse.ContentEncoding.ToLower(Common.stCultureInfo_enUS) == "gzip")
                        {
                            try
                            {
                                MemoryStream ms = new MemoryStream(ResultByteArray);
                                GZipStream unZipStream = new GZipStream(ms, CompressionMode.Decompress);
                                byte[] UnZipByteArray = ReadStreamToEnd(unZipStream);
                                totallength = UnZipByteArray.Length;
                                unZipStream.Close();

                                //用於Remove BOM
                                if (UnZipByteArray.Length >= 3 && UnZipByteArray[0] == 0xef && UnZipByteArray[1] == 0xbb)
                                {
                                    // When the first two bytes are EF BB, the first three bytes
                                    // are skipped as a UTF-8 BOM. For 10 decompressed bytes, 7 are
                                    // decoded from offset 3.
                                    int iOffsetBOM = UnZipByteArray.Length - 3;
                                    szResultString = EncodeType.GetString(UnZipByteArray, 3, iOffsetBOM);
                                }
                                else
                                {
                                    szResultString = EncodeType.GetString(UnZipByteArray);
                                }
                                //寫入文件
                                System.IO.FileStream streamWriter = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                                // The full decompressed bytes, BOM included, are written, and an
                                // existing file at path is overwritten.
                                streamWriter.Write(UnZipByteArray, 0, totallength);
                                streamWriter.Close();
                            }
                            catch (Exception e)
                            {
                                // A failure while writing the file lands here after szResultString
                                // was set, so the caller gets the text together with an error
                                // message that has no "503" prefix.
                                _szErrMsg = e.Message + "\r\n";
                                HttpWResponse.Close();
                                HttpWResponse = null;
                                return szResultString;
                            }
                        }
                        else
                        {
                            // The raw bytes are both decoded and saved as they are; no BOM is
                            // stripped on this path.
                            szResultString = EncodeType.GetString(ResultByteArray);
                            File.WriteAllBytes(path, ResultByteArray);
                        }
                    }
                    else if (HttpWResponse.Headers["ALURC"] == "1")
                    {
                        #region Handle 304
                        // The path is provided by the caller; when no file exists there, the
                        // result is empty and _szErrMsg stays empty.
                        string sLocalXmlInfo = _szLocalXmlInfoPath;
                        string szResultVal = string.Empty;
                        if (!System.IO.File.Exists(sLocalXmlInfo))
                        {
                            szResultString = string.Empty;
                            HttpWResponse.Close();
                            HttpWResponse = null;
                            return szResultString;
                        }
                        System.IO.FileStream streamReader = null;
                        System.IO.StreamReader reader = null;
                        try
                        {
                            streamReader = new System.IO.FileStream(sLocalXmlInfo, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                            reader = new System.IO.StreamReader(streamReader);
                            szResultVal = reader.ReadToEnd();
                        }
                        catch
                        {
                            szResultVal = string.Empty;
                        }
                        finally
                        {
                            // Runs on both success and read failure, so a read error gives an
                            // empty result rather than an exception.
                            szResultString = szResultVal;
                            if (reader != null)
                                reader.Close();
                            if (streamReader != null)
                                streamReader.Close();
                        }
                        #endregion Handle 304
                    }
                    else
                    {
                        // The ALURC value itself becomes the error text; when it contains "302",
                        // the RSEQ header is read and returned through _szReSeq.
                        _szErrMsg = HttpWResponse.Headers["ALURC"];
                        if (_szErrMsg.Contains("302"))
                            _szReSeq = HttpWResponse.Headers["RSEQ"].ToString();
                    }
                }
            }

            if (HttpWResponse != null)
            {
                HttpWResponse.Close();
                HttpWResponse = null;
            }

            // Removes NUL characters from both ends of the decoded text before returning.
            szResultString = szResultString.Trim(new char[] { '\0' });
            return szResultString;
        }

        /// <summary>
        /// Same request and ALURC handling as GetPlatformInfo_V3, but nothing is written to disk,
        /// so a gzip failure here can only come from decompressing or decoding.
        /// </summary>
        private static string GetPlatformInfo_V2(string _szUrl, string _szUserAgent, string _szAlririo, string _szSN
                                            , string _szReqType, string _szLocalXmlInfoPath, out string _szErrMsg, out string _szReSeq)
        {
            System.Uri Url = new System.Uri(_szUrl);
            System.Net.HttpWebRequest WebReq;
            WebReq = (HttpWebRequest)HttpWebRequest.Create(Url);
            string szResultString = string.Empty;
            _szErrMsg = string.Empty;
            _szReSeq = string.Empty;

            WebReq.UserAgent = _szUserAgent;
            WebReq.Headers.Set("Alririo", _szAlririo);
            WebReq.Headers.Set("SN", _szSN);
            WebReq.Headers.Set("RT", _szReqType);

            WebReq.KeepAlive = true;
            WebReq.Headers.Set("Pragma", "no-cache");
            WebReq.Timeout = 30000;
            WebReq.Method = "GET";

            if (HttpWResponse != null)
            {
                HttpWResponse.Close();
                HttpWResponse = null;
                _szErrMsg = "503 Fail to connect to server.";
                return szResultString;
            }

            try
            {
                HttpWResponse = (HttpWebResponse)WebReq.GetResponse();
            }
            catch (ProtocolViolationException pe)
            {
                if (HttpWResponse != null)
                    HttpWResponse.Close();
                _szErrMsg = "503 " + pe.Message + "\r\n";
                return szResultString;
            }
            catch (NotSupportedException ne)
            {
                if (HttpWResponse != null)
                    HttpWResponse.Close();
                _szErrMsg = "503 " + ne.Message + "\r\n";
                return szResultString;
            }
            catch (WebException e)
            {
                // The error response attached to the exception is closed so its connection is
                // released.
                if (e.Response != null)
                    e.Response.Close();
                if (HttpWResponse != null)
                    HttpWResponse.Close();
                _szErrMsg = e.Message + "\r\n";
                _szErrMsg = "503 " + _szErrMsg + "Status = " + e.Status;
                return szResultString;
            }
            
            if (HttpWResponse.StatusCode == HttpStatusCode.OK)
            {
                if (HttpWResponse.Headers.Get("ALURC") != null)
                {
                    if (HttpWResponse.Headers["ALURC"] == "0" || HttpWResponse.Headers["ALURC"] == "2")
                    {
                        int ContentLength = (int)HttpWResponse.ContentLength;
                        if (ContentLength == 0)
                        {
                            HttpWResponse.Close();
                            HttpWResponse = null;
                            return szResultString;
                        }
                        Encoding EncodeType = Encoding.UTF8;                        
                        Stream ResultStream = HttpWResponse.GetResponseStream();
                        byte[] ResultByteArray = ReadStreamToEnd(ResultStream);
                        int totallength = ResultByteArray.Length;

                        if (HttpWResponse.ContentEncoding.ToLower(Common.stCultureInfo_enUS) == "gzip")
                        {
                            try
                            {
                                MemoryStream ms = new MemoryStream(ResultByteArray);
                                GZipStream unZipStream = new GZipStream(ms, CompressionMode.Decompress);
                                byte[] UnZipByteArray = ReadStreamToEnd(unZipStream);
                                totallength = UnZipByteArray.Length;
                                unZipStream.Close();

                                //用於Remove BOM
                                if (UnZipByteArray.Length >= 3 && UnZipByteArray[0] == 0xef && UnZipByteArray[1] == 0xbb)
                                {
                                    int iOffsetBOM = UnZipByteArray.Length - 3;
                                    szResultString = EncodeType.GetString(UnZipByteArray, 3, iOffsetBOM);
                                }
                                else
                                {
                                    szResultString = EncodeType.GetString(UnZipByteArray);                                    
                                }
                            }
                            catch (Exception e)
                            {
                                _szErrMsg = e.Message + "\r\n";
                                HttpWResponse.Close();
                                HttpWResponse = null;
                                return szResultString;
                            }
                        }
                        else
                        {
                            // Decodes the uncompressed body as UTF-8; a leading BOM in this case
                            // stays in the returned string.
                            szResultString = EncodeType.GetString(ResultByteArray);                            
                        }
                    }
                    else if (HttpWResponse.Headers["ALURC"] == "1")
                    {
                        #region Handle 304
                        string sLocalXmlInfo = _szLocalXmlInfoPath;
                        string szResultVal = string.Empty;
                        if (!System.IO.File.Exists(sLocalXmlInfo))
                        {
                            szResultString = string.Empty;
                            HttpWResponse.Close();
                            HttpWResponse = null;
                            return szResultString;
                        }
                        System.IO.FileStream streamReader = null;
                        System.IO.StreamReader reader = null;
                        try
                        {
                            streamReader = new System.IO.FileStream(sLocalXmlInfo, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                            reader = new System.IO.StreamReader(streamReader);
                            szResultVal = reader.ReadToEnd();
                        }
                        catch
                        {
                            szResultVal = string.Empty;
                        }
                        finally
                        {
                            szResultString = szResultVal;
                            if (reader != null)
                                reader.Close();
                            if (streamReader != null)
                                streamReader.Close();
                        }
                        #endregion Handle 304
                    }
                    else
                    {
                        _szErrMsg = HttpWResponse.Headers["ALURC"];
                        if (_szErrMsg.Contains("302"))
                            _szReSeq = HttpWResponse.Headers["RSEQ"].ToString();
                    }
                }
            }

            if (HttpWResponse != null)
            {
                HttpWResponse.Close();
                HttpWResponse = null;
            }

            // Same NUL trimming as V3, applied to both body text and local-file text.
            szResultString = szResultString.Trim(new char[] { '\0' });
            return szResultString;
        }

        /// <summary>
        /// Length less than 2**31
        /// </summary>
        private static int ReadAllBytesFromStream(System.IO.Stream stream, byte[] buffer)
        {
            // Fills buffer from the start in chunks of up to buffer_size bytes until the buffer is
            // full or Read returns 0. For a 250-byte buffer and a long stream the reads are 100,
            // 100 and 50, and 250 is returned.
            int offset = 0;
            int totalCount = 0;
            while (true)
            {
                // count reaches zero exactly when offset equals the buffer length, which ends the
                // loop without calling Read.
                int count = Math.Min(buffer_size, buffer.Length - offset);
                if (count <= 0)
                {
                    break;
                }
                int bytesRead = stream.Read(buffer, offset, count);
                if (bytesRead == 0)
                {
                    break;
                }
                offset += bytesRead;
                totalCount += bytesRead;
            }
            return totalCount;
        }

        /// <summary>
        /// Copies whatever remains in the stream into memory and returns it as an array; the source
        /// stream stays open and is closed by the caller.
        /// </summary>
        private static byte[] ReadStreamToEnd(System.IO.Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // CopyTo reads until the stream reports its end, so no length is needed, and a
                // response with no declared length still reads completely.
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
