/*
 * Implements the Encrypt members on top of the SuperDog API. The constructor logs into feature 1
 * with an empty dogscope element, and the shared status field holds the result of the latest dog
 * or file call. CheckDog, run by IsPlug, reads the key clock into dogDate and logs in again when
 * that read fails. Data lives in file 2, where 16-bit big-endian values sit at offsets 16, 18, 48,
 * 50 and 52 and a 9-byte block starts at 32.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Xml;

namespace HtbTransform
{
    public class SuperEntry : Encrypt
    {
        private const string VendorCodeString = "VENDOR_CODE_PLACEHOLDER";

        private const string defaultScope = "<dogscope />";
        /// <summary>
        /// Selects the first dogid element below a dog element below dog_info, at any depth.
        /// </summary>
        private const string dogIdPath = "//dog_info//dog//dogid";
        /// <summary>
        /// Virtual and read by the constructor, so a subclass override takes effect at login.
        /// </summary>
        public virtual string VendorCode
        {
            get
            {
                return VendorCodeString;
            }
        }

        private SuperDog.Dog dog;
        private SuperDog.DogStatus status;
        private DateTime dogDate;
        /// <summary>
        /// Static, shared by every SuperEntry; each constructor replaces it.
        /// </summary>
        private static MD5 md5;

        public SuperEntry()
        {
            dog = new SuperDog.Dog(SuperDog.DogFeature.FromFeature(1));
            status = dog.Login(VendorCode, defaultScope);
            md5 = MD5.Create();
        }

        public bool IsPlug
        {
            get
            {
                lock (this)
                {
                    CheckDog();
                    // After a failed GetTime, CheckDog logs in again and status holds the Login
                    // result, so this can still be true once the re-login succeeds.
                    return dog.IsLoggedIn() && status == SuperDog.DogStatus.StatusOk;
                }
            }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        private bool CheckDog()
        {
            status = dog.GetTime(ref dogDate);
            if (status == SuperDog.DogStatus.StatusOk)
            {
                return true;
            }
            
            // Logout's status is overwritten at once; only the new Login result is kept.
            status = dog.Logout();
            status = dog.Login(VendorCode, defaultScope);
            return false;
        }

        public string CurrentNo
        {
            get
            {
                lock (this)
                {
                    try
                    {
                        String info = "";
                        // The XML is parsed before status is checked; unparsable info, or a
                        // missing dogid node on success, throws, and the catch turns that into an
                        // empty string.
                        status = dog.GetSessionInfo(SuperDog.Dog.KeyInfo, ref info);
                        XmlDocument xmlDoc = new XmlDocument();
                        // With no resolver, external resources named in the info text are not
                        // fetched.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(info);
                        XmlNode node = xmlDoc.SelectSingleNode(dogIdPath);
                        if (status == SuperDog.DogStatus.StatusOk)
                        {
                            return node.InnerText;
                        }
                        else
                        {
                            return "";
                        }


                    }
                    catch (Exception)
                    {
                        return "";
                    }
                }
            }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public String Convert(String data)
        {
            byte[] inData = Encoding.Default.GetBytes(data);
            // Inputs shorter than 16 bytes are zero-padded to 16: "abc" becomes 61 62 63 followed
            // by 13 zero bytes.
            if (inData.Length < 16)
            {
                byte[] bytes = new byte[16];
                for (int i = 0; i < inData.Length; i++)
                {
                    bytes[i] = inData[i];
                }
                inData = bytes;
            }
            //加密
            status = dog.Encrypt(inData);
            // Hashes inData as it stands after Encrypt; the hash is returned only when Encrypt
            // reported StatusOk.
            byte[] by = md5.ComputeHash(inData);
            if (status == SuperDog.DogStatus.StatusOk)
            {
                return BitConverter.ToString(by).Replace("-", "");
            }
            return "";
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public int GetStatus()
        {
            SuperDog.DogFile file = dog.GetFile(2);
            // A result of 0 means either the file is not logged in or the stored value is 0;
            // callers cannot tell these apart.
            if (!file.IsLoggedIn()) return 0;
            byte[] bytes = new byte[2];
            file.FilePos = 16;
            status = file.Read(bytes, 0, 2);
            if (status == SuperDog.DogStatus.StatusOk)
            {
                // Big-endian: bytes 0x01 0x11 give 273; the next three getters use the same layout
                // at offsets 48, 50 and 52.
                return (bytes[0] << 8) + bytes[1];
            }
            return 0;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public int GetNewImpMainStatus()
        {
            SuperDog.DogFile file = dog.GetFile(2);
            if (!file.IsLoggedIn()) return 0;
            byte[] bytes = new byte[2];
            file.FilePos = 48;
            status = file.Read(bytes, 0, 2);
            if (status == SuperDog.DogStatus.StatusOk)
            {
                return (bytes[0] << 8) + bytes[1];
            }
            return 0;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public int GetNewImpMainAppendStatus()
        {
            SuperDog.DogFile file = dog.GetFile(2);
            if (!file.IsLoggedIn()) return 0;
            byte[] bytes = new byte[2];
            file.FilePos = 50;
            status = file.Read(bytes, 0, 2);
            if (status == SuperDog.DogStatus.StatusOk)
            {
                return (bytes[0] << 8) + bytes[1];
            }
            return 0;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public int GetEdeTaxStatus()
        {
            SuperDog.DogFile file = dog.GetFile(2);
            if (!file.IsLoggedIn()) return 0;
            byte[] bytes = new byte[2];
            file.FilePos = 52;
            status = file.Read(bytes, 0, 2);
            if (status == SuperDog.DogStatus.StatusOk)
            {
                return (bytes[0] << 8) + bytes[1];
            }
            return 0;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public int GetBrimeniaNo()
        {
            SuperDog.DogFile file = dog.GetFile(2);
            if (!file.IsLoggedIn()) return 0;
            byte[] bytes = new byte[2];
            file.FilePos = 18;
            status = file.Read(bytes, 0, 2);
            if (status == SuperDog.DogStatus.StatusOk)
            {
                return (bytes[0] << 8) + bytes[1];
            }
            return 0;
        }

        public int GetLimitedType()
        {
            return 2;
        }

        public byte[] GetLimitedData()
        {
            SuperDog.DogFile file = dog.GetFile(2);
            // The 9 bytes are returned whatever the read status, so a failed read gives the array
            // as Read left it.
            if (!file.IsLoggedIn()) return null;
            byte[] bytes = new byte[9];
            file.FilePos = 32;
            status = file.Read(bytes, 0, 9);
            return bytes;
        }

        public DateTime GetDogTime()
        {
            // Holds the time from the last GetTime in CheckDog; only IsPlug refreshes it.
            return dogDate;
        }

        public bool SetLimite(byte[] data)
        {
            SuperDog.DogStatus st;
            // There is no IsLoggedIn check here; the Write status alone decides the result.
            SuperDog.DogFile file = dog.GetFile(2);
            // Writes start at offset 16: bytes 0 to 1 land on GetStatus's value, 2 to 3 on
            // GetBrimeniaNo's, and 16 to 24 on GetLimitedData's. Null data throws.
            file.FilePos = 16;
            st = file.Write(data, 0, data.Length);
            if (st == SuperDog.DogStatus.StatusOk)
            {
                return true;
            }
            return false;

        }

        public String GetC2V()
        {
            string sessionInfo = "";
            // A static call that does not use the logged-in session; its status is discarded, so a
            // failure shows only in what sessionInfo holds, starting from empty.
            SuperDog.Dog.GetInfo("<?xml version=\"1.0\" encoding=\"UTF-8\" ?><dogscope/>", "<dogformat format=\"updateinfo\"/>", VendorCode, ref sessionInfo);
            return sessionInfo;
        }

        public int SetV2C(string updateData)
        {
            string strAppliedUpdateInfo = ""; // Returns the dogInfo
            // This local status shadows the field, so the instance's status is left unchanged.
            SuperDog.DogStatus status = SuperDog.Dog.Update(updateData, ref strAppliedUpdateInfo);
            return (int)status;
        }
    }
}
