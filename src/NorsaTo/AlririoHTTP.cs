/*
 * Builds hashed header strings and fetches XML text over HTTP GET. The two BuildStr methods each
 * join their input with random hex and the first five bytes of a SHA-1 computed over a related
 * string. GetPlatformInfo_V2 sends such strings as headers and, according to the ALURC response
 * header, returns the UTF-8 body (gunzipped if needed), a local file's text, or an error code.
 * GetDriverXML does the same with a fixed header set. Both share the static HttpWResponse: a call
 * that finds it already set closes it and fails without sending, so calls must not overlap.
 */
using System;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Net;
using GlacialComponents.Controls;
using SolneRen;

namespace NorsaTo
{
	internal class AlririoHTTP
	{
		public AlririoHTTP()
		{
		}

		/// <summary>
		/// Caps each Read in ReadAllBytesFromStream at 100 bytes.
		/// </summary>
		private const int buffer_size = 100;

		/// <summary>
		/// Joined into the user agent string and into the text it hashes.
		/// </summary>
		public const string szClientVersion = "1";

		/// <summary>
		/// Shared by both fetch methods; a non-null value at entry is taken to mean a request is
		/// still open.
		/// </summary>
		public static System.Net.HttpWebResponse HttpWResponse = null;

		/// <summary>
		/// Returns version + "_1" + 8 random uppercase hex digits + 10 hex digits of hash: "5.0"
		/// becomes "ALU_5.0", then with randoms 00A1 and 1F3C gives "ALU_5.0_100A11F3C" plus the
		/// hash of "ALU_5.0_100A11F3C*ALU". The "*ALU" suffix is hashed but not sent.
		/// </summary>
		public static string BuildStr_UserAgent_V2(string _szCurrentVersion)
		{
			// A version already starting with "ALU", such as "ALU5", is left unprefixed.
			if (!_szCurrentVersion.StartsWith("ALU"))
			{
				_szCurrentVersion = "ALU_" + _szCurrentVersion;
			}
			Random rndm = new Random();
			// Next(65535) yields 0 to 65534, which "X4" always formats as exactly four digits.
			Int32 iBoundary = ushort.MaxValue;
			string szCAB_Random_X4L = string.Format("{0:X4}", rndm.Next(iBoundary));
			string szCAB_Random_X4U = string.Format("{0:X4}", rndm.Next(iBoundary));
			string szCAB_Random_X8U = szCAB_Random_X4L + szCAB_Random_X4U;
			byte[] hashdata_szCAB_Random_X8U_SHA1_20bytes = Common.GetStringSHA1HashCode(_szCurrentVersion + "_" + szClientVersion + szCAB_Random_X8U + "*ALU");
			string szCAB_Random_X8U_SHA1_20bytesX = string.Empty;
			// Only the first five hash bytes are kept, as ten hex characters.
			for (int i = 0; i < 5; i++)
			{
				szCAB_Random_X8U_SHA1_20bytesX += string.Format("{0:X2}", hashdata_szCAB_Random_X8U_SHA1_20bytes[i]);
			}
			return _szCurrentVersion + "_" + szClientVersion + szCAB_Random_X8U + szCAB_Random_X8U_SHA1_20bytesX;
		}

		/// <summary>
		/// Returns "1" + file hash + 7 random hex digits + 10 hash hex digits; _szSN enters the
		/// hashed text but not the result.
		/// </summary>
		public static string BuildStr_Alririo_V2(string _szXmlFileHash, string _szSN)
		{
			Random rndm = new Random();
			Int32 iBoundary = ushort.MaxValue;
			string szRandom_X4L = string.Format("{0:X4}", rndm.Next(iBoundary));
			string szRandom_X4U = string.Format("{0:X4}", rndm.Next(iBoundary));
			string szRandom_X8U = szRandom_X4L + szRandom_X4U;
			// Dropping the first character leaves seven random digits, e.g. "00A11F3C" becomes
			// "0A11F3C".
			szRandom_X8U = szRandom_X8U.Substring(1);
			string szX4SHA1 = "1" + _szXmlFileHash + szRandom_X8U + _szSN + "1";
			byte[] hashdata_XmlHash = Common.GetStringSHA1HashCode(szX4SHA1);
			string szHashData = string.Empty;

			for (int i = 0; i < 5; i++)
			{
				szHashData += string.Format("{0:X2}", hashdata_XmlHash[i]);
			}
			return "1" + _szXmlFileHash + szRandom_X8U + szHashData;
		}

		/// <summary>
		/// Returns the XML text or an empty string; on failure _szErrMsg holds the reason, and
		/// _szReSeq is set only for an ALURC value containing "302".
		/// </summary>
		public static string GetPlatformInfo_V2(string _szUrl, string _szUserAgent, string _szAlririo, string _szSN, string _szReqType, string _szLocalXmlInfoPath, string _FUBDLR, out string _szErrMsg, out string _szReSeq)
		{
			Uri uriAddr = new Uri(_szUrl);
			System.Net.HttpWebRequest WebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(uriAddr);
			string stringXml = string.Empty;
			_szErrMsg = string.Empty;
			_szReSeq = string.Empty;
			WebRequest.UserAgent = _szUserAgent;
			WebRequest.Headers.Set("Alririo", _szAlririo);
			WebRequest.Headers.Set("SN", _szSN);
			WebRequest.Headers.Set("RT", _szReqType);
			WebRequest.KeepAlive = true;
			WebRequest.Headers.Set("Pragma", "no-cache");
			WebRequest.Timeout = (30 * 1000);
			WebRequest.Method = "GET";
			// Refuses to start while a previous response is still held.
			if (HttpWResponse != null)
			{
				HttpWResponse.Close();
				HttpWResponse = null;
				_szErrMsg = "Fail to connect to server.";
				return stringXml;
			}

			// Only these three exception types become an error message; the WebException branch,
			// which also covers the 30 second timeout and non-success HTTP statuses, appends the
			// status.
			try
			{
				HttpWResponse = (System.Net.HttpWebResponse)WebRequest.GetResponse();
			}
			catch (System.Net.ProtocolViolationException ex)
			{
				if (HttpWResponse != null)
				{
					HttpWResponse.Close();
				}
				LogNRegistry.Log2File("", ex, "AlririoGetDriverXML.GetDriverXML()");
				_szErrMsg = ex.Message + "\r\n";
				return stringXml;
			}
			catch (System.NotSupportedException ex)
			{
				if (HttpWResponse != null)
				{
					HttpWResponse.Close();
				}
				LogNRegistry.Log2File("", ex, "AlririoGetDriverXML.GetDriverXML()");
				_szErrMsg = ex.Message + "\r\n";
				return stringXml;
			}
			catch (System.Net.WebException ex)
			{
				if (HttpWResponse != null)
				{
					HttpWResponse.Close();
				}
				_szErrMsg = ex.Message + "\r\n";
				_szErrMsg = _szErrMsg + "Status = " + ex.Status;
				return stringXml;
			}
			// A success status other than 200 skips to cleanup and returns an empty string with no
			// message.
			if (HttpWResponse.StatusCode == HttpStatusCode.OK)
			{
				string szHeader_ALURC = string.Empty;
				// Without an ALURC header the body is ignored and the result is empty with no
				// message.
				if ((szHeader_ALURC = HttpWResponse.Headers.Get("ALURC")) != null)
				{
					LogNRegistry.Log2File("", "ALURC = " + szHeader_ALURC, "GetPlatformInfo_V2");
					if (HttpWResponse.Headers["ALURC"] == "0" || HttpWResponse.Headers["ALURC"] == "2")
					{
						// ContentLength is -1 when unknown, so only an explicit zero skips
						// reading.
						int iContent_Length = (int)HttpWResponse.ContentLength;
						if (iContent_Length == 0)
						{
							HttpWResponse.Close();
							HttpWResponse = null;
							return stringXml;
						}

						System.Text.Encoding enc = System.Text.Encoding.UTF8;
						System.IO.Stream respStm = HttpWResponse.GetResponseStream();
						byte[] buffer = ReadStreamToEnd(respStm);
						// Lowercasing with a fixed culture makes the "gzip" match
						// case-insensitive.
						if (HttpWResponse.ContentEncoding.ToLower(Common.stCultureInfo_enUS) == "gzip")
						{
							try
							{
								System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer);
								System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Decompress);

								byte[] decompbyte = ReadStreamToEnd(gzip);
								gzip.Close();
								// A leading 239, 187 is taken as a UTF-8 byte order mark and three
								// bytes are skipped: 100 decompressed bytes decode as 97 from
								// index 3. The uncompressed branch does not strip it.
								if (decompbyte.Length >= 3 && decompbyte[0] == 239 && decompbyte[1] == 187)
								{
									int iLen = decompbyte.Length - 3;
									// For UTF8 with BOM
									stringXml = enc.GetString(decompbyte, 3, iLen);
								}
								else
								{
									// For UTF8 without BOM
									stringXml = enc.GetString(decompbyte);
								}
							}
							catch (System.Exception ex)
							{
								// A decompression failure is logged and returns an empty string
								// with the exception message.
								LogNRegistry.Log2File("", ex, "AlririoGetDriverXML.GetDriverXML()");
								_szErrMsg = ex.Message + "\r\n";
								HttpWResponse.Close();
								HttpWResponse = null;
								return stringXml;
							}
						}
						else
						{
							stringXml = enc.GetString(buffer);
						}
					}
					else if (HttpWResponse.Headers["ALURC"] == "1")
					{
						// For ALURC "1" the result is the file at _szLocalXmlInfoPath, not the
						// body; a missing file gives an empty string and no message.
						string szPath = _szLocalXmlInfoPath;
						string szData = string.Empty;
						if (!System.IO.File.Exists(szPath))
						{
							stringXml = string.Empty;
							HttpWResponse.Close();
							HttpWResponse = null;
							return stringXml;
						}

						System.IO.FileStream fs = null;
						System.IO.StreamReader sr = null;
						try
						{
							//Xml读入File流中；
							fs = new System.IO.FileStream(szPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

							//把File流中的Xml写入StreamReader中；
							sr = new System.IO.StreamReader(fs);

							//把StreamReader中的Xml转为String并返回；
							szData = sr.ReadToEnd();
						}
						catch
						{
							// Read errors are swallowed, so an unreadable file yields an empty
							// result.
							szData = string.Empty;
						}
						finally
						{
							// Runs whether reading succeeded or not, so the result is the file
							// text or empty.
							stringXml = szData;
							if (sr != null)
								sr.Close();
							if (fs != null)
								fs.Close();
						}
					}
					else
					{
						// Any other ALURC value is handed back as the error message, with the body
						// unread.
						_szErrMsg = HttpWResponse.Headers["ALURC"];
						if (_szErrMsg.Contains("302"))
						{
							// Only values containing "302" also return the RSEQ header.
							_szReSeq = HttpWResponse.Headers["RSEQ"].ToString();
						}
					}
				}
			}

			// Closes and clears the shared response so the next call is not refused.
			if (HttpWResponse != null)
			{
				HttpWResponse.Close();
				HttpWResponse = null;
			}
			return stringXml;
		}

		/// <summary>
		/// Fills buffer in chunks of at most 100 bytes until it is full or Read returns 0, and
		/// returns the count: a 250-byte buffer on a 180-byte stream might read 100, 80, then 0,
		/// returning 180. An empty buffer returns 0 without reading.
		/// </summary>
		public static int ReadAllBytesFromStream(System.IO.Stream stream, byte[] buffer)
		{
			int offset = 0;
			int totalCount = 0;
			while (offset < buffer.Length)
			{
				int bytesRead = stream.Read(buffer, offset, Math.Min(buffer_size, buffer.Length - offset));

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
		/// Copies the rest of the stream into memory; the stream itself is left open.
		/// </summary>
		private static byte[] ReadStreamToEnd(System.IO.Stream stream)
		{
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
			{
				stream.CopyTo(ms);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Same flow as GetPlatformInfo_V2 but with a 60 second timeout. Any AlririoCode header
		/// marks an error, and its value is returned in sError.
		/// </summary>
		public static string GetDriverXML(string sURL, string sSN, string sHashKey, out string sError)
		{
			Uri uriAddr = new Uri(sURL);
			System.Net.HttpWebRequest WebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(uriAddr);
			string stringXml = string.Empty;
			sError = string.Empty;
			// Unlike GetPlatformInfo_V2, the user agent is fixed and the serial number goes in the
			// "Alririo" header.
			WebRequest.UserAgent = "Alririo LiveUpdate Client";
			WebRequest.KeepAlive = true;
			WebRequest.Headers.Set("Pragma", "no-cache");
			WebRequest.Headers.Set("Alririo", sSN);
			WebRequest.Headers.Set("ACS", sHashKey);
			// Sent as a constant on every request.
			WebRequest.Headers.Set("STIP", "123.321.231.132");
			WebRequest.Timeout = (60 * 1000);
			WebRequest.Method = "GET";
			if (HttpWResponse != null)
			{
				HttpWResponse.Close();
				HttpWResponse = null;
				sError = "Fail to connect to server.";
				return stringXml;
			}

			try
			{
				HttpWResponse = (System.Net.HttpWebResponse)WebRequest.GetResponse();
			}
			catch (System.Net.ProtocolViolationException ex)
			{
				if (HttpWResponse != null)
				{
					HttpWResponse.Close();
				}
				LogNRegistry.Log2File("", ex, "AlririoGetDriverXML.GetDriverXML()");
				sError = ex.Message + "\r\n";
				return stringXml;
			}
			catch (System.NotSupportedException ex)
			{
				if (HttpWResponse != null)
				{
					HttpWResponse.Close();
				}
				LogNRegistry.Log2File("", ex, "AlririoGetDriverXML.GetDriverXML()");
				sError = ex.Message + "\r\n";
				return stringXml;
			}
			catch (System.Net.WebException ex)
			{
				if (HttpWResponse != null)
				{
					HttpWResponse.Close();
				}
				sError = ex.Message + "\r\n";
				sError = sError + "Status = " + ex.Status;
				return stringXml;
			}
			if (HttpWResponse.StatusCode == HttpStatusCode.OK)
			{
				// Success is signalled by the absence of AlririoCode rather than by an ALURC
				// value.
				if (HttpWResponse.Headers["AlririoCode"] == null)
				{
					int iContent_Length = (int)HttpWResponse.ContentLength;
					if (iContent_Length == 0)
					{
						HttpWResponse.Close();
						HttpWResponse = null;
						return stringXml;
					}

					System.Text.Encoding enc = System.Text.Encoding.UTF8;
					System.IO.Stream respStm = HttpWResponse.GetResponseStream();
					byte[] buffer = ReadStreamToEnd(respStm);
					if (HttpWResponse.ContentEncoding.ToLower(Common.stCultureInfo_enUS) == "gzip")
					{
						try
						{
							System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer);
							System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Decompress);

							byte[] decompbyte = ReadStreamToEnd(gzip);
							gzip.Close();
							if (decompbyte.Length >= 3 && decompbyte[0] == 239 && decompbyte[1] == 187)
							{
								int iLen = decompbyte.Length - 3;
								// For UTF8 with BOM
								stringXml = enc.GetString(decompbyte, 3, iLen);
							}
							else
							{
								// For UTF8 without BOM
								stringXml = enc.GetString(decompbyte);
							}
						}
						catch (System.Exception ex)
						{
							LogNRegistry.Log2File("", ex, "AlririoGetDriverXML.GetDriverXML()");
							sError = ex.Message + "\r\n";
							HttpWResponse.Close();
							HttpWResponse = null;
							return stringXml;
						}
					}
					else
					{
						stringXml = enc.GetString(buffer);
					}
				}
				else
				{
					// Any AlririoCode value is returned as the error, and the body is not read.
					sError = "Error Code Return = " + HttpWResponse.Headers["AlririoCode"];
					HttpWResponse.Close();
					HttpWResponse = null;
					return stringXml;
				}
			}

			// Reached after a decoded body or a non-200 success status; clears the shared
			// response.
			if (HttpWResponse != null)
			{
				HttpWResponse.Close();
				HttpWResponse = null;
			}
			return stringXml;
		}
	}
}
