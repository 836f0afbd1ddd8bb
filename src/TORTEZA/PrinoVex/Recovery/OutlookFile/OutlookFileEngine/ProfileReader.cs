/*
 * Collects file paths for each mail profile under the current user's Windows Messaging Subsystem
 * Profiles registry key. ReadRegisteryForOutlookProfiles lists the profile subkeys and passes each
 * one to GetProfile. GetProfile scans that profile's subkeys for the 001f6700 value, decodes it as
 * UTF-16 text and keeps paths whose file exists. A second chain, GetPSTsForProfile, reads a binary
 * list of 16-byte subkey names and filters them with IsAPST. It then follows PSTlocation to
 * another subkey and reads that subkey's name with PSTFileName. Each method catches and logs
 * exceptions and returns a default result instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.IO;
using log4net;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace TORTEZA.PrinoVex.Recovery.OutlookFile.OutlookFileEngine
{
    public class ProfileReader
    {
        #region Fields

        /// <summary>
        /// Shared logger; every caught exception is written at Fatal level with its message and
        /// then its stack trace.
        /// </summary>
        private static readonly ILog m_objLogFile = LogManager.GetLogger("EmailRecoveryPSTUI");

        #endregion Fields



        #region Public Methods

        //The function used to get all the profiles

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Profile[] ReadRegisteryForOutlookProfiles()
        {
            // Stays null unless at least one profile yields a Profile, so callers get null rather
            // than an empty array when nothing is found.
            Profile[] f_OutlookProfileWrappers = null;
            ArrayList objArrOfProfileWrappers = new ArrayList();
            try
            {
                // The open key is kept in the instance field so the finally block can close it; if
                // the Profiles key is absent OpenSubKey returns null, the next call throws into
                // the outer catch, and the method returns null.
                key = Registry.CurrentUser.OpenSubKey(m_strRegisteryPath);

                //reading the profile names
                string[] f_strProfiles = key.GetSubKeyNames();

                if (f_strProfiles != null)
                {
                    Profile objProfileWrapper;
                    foreach (string strProfileName in f_strProfiles)
                    {

                        
                        // Per-profile try: a failure while reading one profile is logged under
                        // "Looping" and the loop moves on to the next name.
                        try
                        {
                            objProfileWrapper = GetProfile(strProfileName);
                            // GetProfile returns null for a profile with no subkey holding the
                            // 001f6700 value, so such profiles are left out of the result.
                            if (objProfileWrapper != null)
                            {
                                objArrOfProfileWrappers.Add(objProfileWrapper);
                            }
                        }

                        catch (Exception exp)
                        {
                            m_objLogFile.Fatal("Looping");
                            m_objLogFile.Fatal(exp.Message);
                            m_objLogFile.Fatal(exp.StackTrace);
                        }
                    }
                }

                //converting arraylist to arrays with capacity
                if (objArrOfProfileWrappers.Count > 0)
                {
                    // ToArray with the element type builds a typed Profile[] that the cast can
                    // accept; only Profile objects are ever added to the list.
                    f_OutlookProfileWrappers = (Profile[])objArrOfProfileWrappers.ToArray(typeof(Profile));
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.Fatal(exp.Message);
                m_objLogFile.Fatal(exp.StackTrace);
            }
            finally
            {
                // key is null here when the Profiles key could not be opened, so it is checked
                // before closing.
                if (key != null)
                    key.Close();
            }
            return f_OutlookProfileWrappers;
        }

        #endregion Public Methods



        #region Private Methods

        // Gets PSTs and details for a profile.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Profile GetProfile(string p_strProfileName)
        {
            // Created lazily on the first subkey that has the value, so a profile without one
            // returns null, while a profile whose paths all fail the existence check returns a
            // Profile with nothing added to PSTFiles.
            Profile objProfileWrapper = null;
            RegistryKey objProfileKey = null;
            try
            {
                //open the profile key
                string strKey = m_strRegisteryPath + "\\" + p_strProfileName;

                objProfileKey = Registry.CurrentUser.OpenSubKey(strKey);

                // Each subkey of the profile is examined on its own; one that fails to open or
                // read is logged under "Outer Loop" and the scan continues with the next.
                string[] Strprofileguid = objProfileKey.GetSubKeyNames();

                foreach (string guid in Strprofileguid)
                {
                    Console.WriteLine(guid);
                    try
                    {

                        // The using wraps the following if statement, so the subkey is disposed
                        // when that statement ends, including when a read inside it throws.
                        using (RegistryKey objProfileGUIDKey = objProfileKey.OpenSubKey(guid))
                        if (objProfileGUIDKey != null)
                        {
                            string[] Strprofilevalues = objProfileGUIDKey.GetValueNames();

                            // Only subkeys that carry the 001f6700 value contribute a path.
                            if (Strprofilevalues != null && Strprofilevalues.Contains("001f6700"))
                            {
                                Console.WriteLine("found");
                                byte[] value = (byte[])objProfileGUIDKey.GetValue("001f6700");
                                if (objProfileWrapper == null)
                                {
                                    objProfileWrapper = new Profile();
                                    objProfileWrapper.ProfileName = p_strProfileName;
                                }
                                if (value != null)
                                {
                                    string strPSTPath = "";
                                    try
                                    {
                                        // The binary value is decoded as UTF-16 text and embedded
                                        // NUL characters such as the terminator are removed; for
                                        // example, bytes 43 00 3A 00 00 00 become "C:".
                                        strPSTPath = new UnicodeEncoding().GetString(value);
                                        strPSTPath = strPSTPath.Replace("\0", "");
                                    }
                                    catch (Exception exp)
                                    {
                                        m_objLogFile.Fatal(exp.Message);
                                        m_objLogFile.Fatal(exp.StackTrace);
                                    }
                                    // Empty strings and paths that do not exist on disk are
                                    // dropped, so PSTFiles lists only files present at scan time.
                                    if (strPSTPath != "" && File.Exists(strPSTPath))
                                    {
                                        objProfileWrapper.PSTFiles.Add(strPSTPath);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_objLogFile.Fatal("Outer Loop");
                        m_objLogFile.Fatal(e.Message);
                        m_objLogFile.Fatal(e.StackTrace);
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.Fatal(exp.Message);
                m_objLogFile.Fatal(exp.StackTrace);
            }
            finally
            {
                if (objProfileKey != null)
                    objProfileKey.Close();
            }
            return objProfileWrapper;
        }


        // Gets PST file path for a profile.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetPSTsForProfile(object profileName)
        {
            // Walks a binary list of 16-byte subkey names stored in a fixed subkey of the profile
            // and returns the file name for the first entry IsAPST accepts, or null when none is
            // accepted or any step throws.
            m_objLogFile.Debug("IN GetPSTsForProfile() ");
            RegistryKey objProfileKey = null;
            string objPSTFile = null;
            string strProfileRegPath;
            string strProfilePSTNoPath;
            string strPSTValueName;
            try
            {
                strProfileRegPath = m_strRegisteryPath;
                strProfilePSTNoPath = "9207f3e0a3b11019908b08002b2a56c2";
                strPSTValueName = "01023d0e"; //PST GUIDs Subkey

                m_objLogFile.Debug("profiel name:" + profileName);
                objProfileKey = Registry.CurrentUser.OpenSubKey(strProfileRegPath + @"\" + profileName + @"\" + strProfilePSTNoPath);
                // GetValue returns 0 when the value is missing; the as cast then yields null, the
                // Length access throws into the catch, and the method returns null.
                object objPSTValues = objProfileKey.GetValue(strPSTValueName, 0);
                string strValue = "";
                string newvalue = "";
                byte[] oBytes = objPSTValues as byte[];
                for (int i = 0; i < oBytes.Length; i++)
                {
                    // Each byte becomes two uppercase hex digits, with a single digit padded by a
                    // leading zero: 0x0A gives "0A" and 0xB1 stays "B1".
                    string strHexNumber = oBytes[i].ToString("X");
                    if (strHexNumber.Length == 1)
                    {
                        try
                        {
                            strValue = "0" + strHexNumber;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Fatal(ex.Message);
                            m_objLogFile.Fatal(ex.StackTrace);                            
                        }
                    }
                    else
                        strValue = strHexNumber;

                    newvalue += strValue;

                    // REGDATA should be a GUID, 16 bytes and therefore 32 hex digits long.
                    if (newvalue.Length == 32)
                    {
                        // Every 32 digits form one subkey name under the profile; a rejected name
                        // is discarded and accumulation restarts for the next 16 bytes, so a
                        // 32-byte value yields two candidates tried in order.
                        if ((bool)IsAPST(strProfileRegPath + @"\" + profileName + @"\" + newvalue))
                        {
                            // The accepted subkey names a second subkey through PSTlocation, and
                            // the file name is read from that second subkey; it is returned even
                            // when PSTFileName yields an empty string.
                            objPSTFile = PSTFileName(strProfileRegPath + @"\" + profileName + @"\" + PSTlocation(strProfileRegPath + @"\" + profileName + @"\" + newvalue));
                            return objPSTFile;
                        }
                        newvalue = "";
                    }
                }
                m_objLogFile.Debug("f_strFilePath" + objPSTFile);
            }
            catch (Exception e)
            {
                m_objLogFile.Fatal(e.Message);
                m_objLogFile.Fatal(e.StackTrace);
            }
            m_objLogFile.Debug("f_strFilePath" + objPSTFile);
            m_objLogFile.Debug("OUT GetPSTsForProfile() ");
            return objPSTFile;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private object IsAPST(object PSTGuid)
        {
            m_objLogFile.Debug("IN IsAPST() ");
            // Defaults to false, which is also the result when the key, the 00033009 value or the
            // parse fails.
            object blnRetVal = false;
            try
            {
                RegistryKey objProfileKey = null;
                string strPSTValueName = "00033009";

                objProfileKey = Registry.CurrentUser.OpenSubKey(PSTGuid.ToString());
                object objPSTValues = objProfileKey.GetValue(strPSTValueName, 0);


                byte[] oBytes = objPSTValues as byte[];

                // Digits are accumulated as text: the decimal form of iSum is followed by the
                // byte's hex digits and parsed back as a decimal Int16. For bytes 02 00 this gives
                // "02" = 2, then "20" = 20. A hex letter, as in 0x1A, or a total above 32767
                // throws, and the result stays false.
                short iSum = 0;

                for (int i = 0; i < oBytes.Length; i++)
                {
                    string strHexNumber = oBytes[i].ToString("X");
                    iSum = Int16.Parse(iSum + strHexNumber);
                }
                // Only an exact accumulated value of 20000 makes the method return true.
                if(iSum == 20000)
                    blnRetVal = true;
            }
            catch (Exception e)
            {
                m_objLogFile.Fatal(e.Message);
                m_objLogFile.Fatal(e.StackTrace);
            }
            m_objLogFile.Debug("OUT IsAPST() ");
            return blnRetVal;
        }
        // Gets the hex key name stored for a PST GUID.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object PSTlocation(object PSTGuid)
        {
            // Returns the 01023d00 binary value of the given key as an uppercase hex string, which
            // GetPSTsForProfile uses as a subkey name; for example, bytes 0A FF give "0AFF". A
            // missing value makes the loop throw, and the empty string is returned.
            m_objLogFile.Debug("IN PSTlocation() ");
            object strLocation = null;

            try
            {
                strLocation = "";
                RegistryKey objProfileKey = null;
                string strPSTLocationValueName = "01023d00";

                objProfileKey = Registry.CurrentUser.OpenSubKey(PSTGuid.ToString());
                object objPSTLocationValues = objProfileKey.GetValue(strPSTLocationValueName, 0);
                byte[] oBytes = objPSTLocationValues as byte[];
                for (int i = 0; i < oBytes.Length; i++)
                {
                    string strHexNumber = oBytes[i].ToString("X");
                    // Single hex digits are zero-padded so every byte adds exactly two characters
                    // and the string length is twice the byte count.
                    if (strHexNumber.Length == 1)
                    {
                        try
                        {
                            strHexNumber = "0" + strHexNumber;
                            // strLocation is typed object, so + here performs string concatenation
                            // and the result is again a string.
                            strLocation = strLocation + strHexNumber;
                            continue;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Fatal(ex.Message);
                            m_objLogFile.Fatal(ex.StackTrace);  
                            continue;
                        }
                    }
                    strLocation = strLocation + strHexNumber;
                }
                m_objLogFile.Debug("OUT PSTlocation() ");
            }
            catch (Exception e)
            {
                m_objLogFile.Fatal(e.Message);
                m_objLogFile.Fatal(e.StackTrace);
            }
            return strLocation;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private string PSTFileName(object PSTGuid)
        {
            // Builds a string from the 001f6700 value of the given key by turning each nonzero
            // element into one char. This drops the zero high bytes of UTF-16 text whose
            // characters are all below 256; for example, 43 00 3A 00 gives "C:".
            m_objLogFile.Debug("IN PSTFileName() ");
            string strString = "";
            string strPSTNameValueName = "001f6700";

            RegistryKey objProfileKey = null;
            try
            {
                objProfileKey = Registry.CurrentUser.OpenSubKey(PSTGuid.ToString());

                object objPSTNameValues = objProfileKey.GetValue(strPSTNameValueName, 0);
                // The value is enumerated as a collection; the 0 default returned for a missing
                // value is not enumerable, so the cast throws and the empty string is returned.
                foreach (object ch in (IEnumerable)objPSTNameValues)
                {
                    if (Convert.ToInt32(ch) > 0)
                        strString = strString + Convert.ToChar(ch);
                }

                // An existing file returns early; otherwise the same string is logged and returned
                // below, so a caller gets the text whether or not the file exists.
                if (File.Exists(strString))
                {
                    m_objLogFile.Debug("strString:" + strString);
                    return strString;
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Fatal(e.Message);
                m_objLogFile.Fatal(e.StackTrace);
            }
            m_objLogFile.Debug("strString:" + strString);
            m_objLogFile.Debug("OUT PSTFileName() ");
            return strString;
        }
        #endregion Private Methods
        #region Other Fields
        /// <summary>
        /// Holds the Profiles key only while ReadRegisteryForOutlookProfiles runs; that method's
        /// finally block closes it.
        /// </summary>
        private RegistryKey key;
        private string f_strDefaultProfileName = null;
        /// <summary>
        /// Root of per-user profile subkeys.
        /// </summary>
        private static string m_strRegisteryPath = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
        private static string m_strProfile = "DefaultProfile";
        private string P_Type;
        #endregion Other Fields
    }
}
